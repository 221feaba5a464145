// Stand-in for the touch input that EZ GUI reads from the screen: the host's pointer on a control, by object.
using System.Collections.Generic;
using UnityEngine;

public static class EZInput
{
	// PRESS then TAP on the control of the target; false if it has none or none reachable.
	public static bool Tap(GameObject target)
	{
		AutoSpriteControlBase control = Reachable(target);
		if (control == null)
		{
			return false;
		}
		Down(control);
		if (control.IsReachable())
		{
			Send(control, POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero);
		}
		control.pressed = false;
		return true;
	}

	// PRESS; the pointer stays held on the control until Release.
	public static bool Press(GameObject target)
	{
		AutoSpriteControlBase control = Reachable(target);
		if (control == null)
		{
			return false;
		}
		Down(control);
		return true;
	}

	public static bool Release(GameObject target)
	{
		AutoSpriteControlBase control = Reachable(target);
		if (control == null)
		{
			return false;
		}
		if (!control.pressed)
		{
			control.pressOrigin = control.pointerPos = control.transform.position;
		}
		control.pressed = false;
		Send(control, POINTER_INFO.INPUT_EVENT.RELEASE, Vector3.zero);
		return true;
	}

	// PRESS (unless held already), then DRAG by (dx, dy) pixels; the pointer stays held on the control until Release.
	public static bool Drag(GameObject target, float dx, float dy)
	{
		AutoSpriteControlBase control = Reachable(target);
		if (control == null)
		{
			return false;
		}
		if (!control.pressed)
		{
			Down(control);
		}
		Vector3 delta = new Vector3(dx, dy, 0f);
		control.pointerPos += delta;
		if (control.IsReachable())
		{
			Send(control, POINTER_INFO.INPUT_EVENT.DRAG, delta);
		}
		return true;
	}

	// The text, value and colour of the EZ GUI elements on the target, or null if it has none.
	public static string Describe(GameObject target)
	{
		if (target == null)
		{
			return null;
		}
		List<string> parts = new List<string>();
		foreach (SpriteRoot element in target.GetComponents<SpriteRoot>())
		{
			parts.Add(element.Describe());
		}
		return parts.Count > 0 ? string.Join("; ", parts) : null;
	}

	internal static string Escape(string text)
	{
		return text == null ? string.Empty : text.Replace("\n", "\\n");
	}

	private static AutoSpriteControlBase Reachable(GameObject target)
	{
		if (target == null)
		{
			return null;
		}
		AutoSpriteControlBase control = target.GetComponent<AutoSpriteControlBase>();
		return control != null && control.IsReachable() ? control : null;
	}

	// The pointer goes down where the control is.
	private static void Down(AutoSpriteControlBase control)
	{
		control.pressOrigin = control.pointerPos = control.transform.position;
		control.pressed = true;
		Send(control, POINTER_INFO.INPUT_EVENT.PRESS, Vector3.zero);
	}

	private static void Send(AutoSpriteControlBase control, POINTER_INFO.INPUT_EVENT evt, Vector3 delta)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.origPos = control.pressOrigin;
		ptr.devicePos = control.pointerPos;
		ptr.inputDelta = delta;
		control.Dispatch(ref ptr);
	}
}
