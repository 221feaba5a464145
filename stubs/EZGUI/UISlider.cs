// Stand-in for the EZ GUI asset's UISlider: a value from 0 to 1 that dragging its knob moves.
using System.Globalization;
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	// Pixels a drag must cover to move the value from 0 to 1.
	public float width = 200f;

	public float val;

	public float Value
	{
		get { return val; }
		set { val = Mathf.Clamp01(value); }
	}

	protected override void OnPointer(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && width > 0f)
		{
			Value += ptr.inputDelta.x / width;
		}
	}

	internal override string Describe()
	{
		return "slider " + val.ToString("0.###", CultureInfo.InvariantCulture) + DescribeState();
	}
}
