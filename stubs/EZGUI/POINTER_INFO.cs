// Stand-in for the EZ GUI asset's POINTER_INFO: one pointer event as a control's input delegates see it.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	public INPUT_EVENT evt;

	// Where the pointer went down, where it is now, and how far it moved since the last event.
	public Vector3 origPos;

	public Vector3 devicePos;

	public Vector3 inputDelta;

	public AutoSpriteControlBase targetObj;
}
