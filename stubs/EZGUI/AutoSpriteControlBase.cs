// Stand-in for the EZ GUI asset's control base: input delegates and the enabled flag shared by its controls.
using System;
using UnityEngine;

public abstract class AutoSpriteControlBase : SpriteRoot
{
	public bool controlIsEnabled = true;

	[NonSerialized]
	private EZInputDelegate inputDelegate;

	// The pointer held on this control by the host (EZInput.Press until EZInput.Release).
	[NonSerialized]
	internal bool pressed;

	[NonSerialized]
	internal Vector3 pressOrigin;

	[NonSerialized]
	internal Vector3 pointerPos;

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegate += del;
	}

	internal void RemoveAllInputDelegates()
	{
		inputDelegate = null;
	}

	// Pointer input reaches a control only while its object is active, it is shown and enabled.
	internal bool IsReachable()
	{
		return this != null && gameObject.active && !hidden && controlIsEnabled;
	}

	// The control's own reaction to a pointer event, before its delegates see it.
	protected virtual void OnPointer(ref POINTER_INFO ptr)
	{
	}

	internal void Dispatch(ref POINTER_INFO ptr)
	{
		ptr.targetObj = this;
		OnPointer(ref ptr);
		if (inputDelegate != null)
		{
			inputDelegate(ref ptr);
		}
	}

	internal string DescribeState()
	{
		return DescribeHidden() + (controlIsEnabled ? string.Empty : ", disabled");
	}
}
