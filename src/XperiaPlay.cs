using UnityEngine;

/// <summary>
/// The Xperia Play's game pad. Its buttons arrive as joystick buttons, the d-pad as the arrow keys;
/// the two touch pads are read as four keys each.
/// </summary>
public class XperiaPlay
{
	private const KeyCode Cross = KeyCode.JoystickButton0;
	private const KeyCode Circle = KeyCode.JoystickButton1;
	private const KeyCode LShoulder = KeyCode.JoystickButton4;
	private const KeyCode RShoulder = KeyCode.JoystickButton5;
	
	// Up, down, left, right
	private static readonly KeyCode[] DPad = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
	private static readonly KeyCode[] LeftPad = { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D };
	private static readonly KeyCode[] RightPad = { KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L };
	
	public bool XUp
	{
		get { return Input.GetKeyUp(Cross); }
	}
	
	public bool CircleDown
	{
		get { return Input.GetKey(Circle); }
	}
	
	public bool LShoulderDown
	{
		get { return Input.GetKey(LShoulder); }
	}
	
	public bool RShoulderDown
	{
		get { return Input.GetKey(RShoulder); }
	}
	
	public Vector2 AnalogStickDirection
	{
		get { return GetDirection(DPad).normalized; }
	}
	
	public bool LeftStickDown
	{
		get { return LeftStickForce > 0.0f; }
	}
	
	public Vector2 LeftStickDirection
	{
		get { return GetDirection(LeftPad).normalized; }
	}
	
	public float LeftStickForce
	{
		get { return Mathf.Min(1.0f, GetDirection(LeftPad).magnitude); }
	}
	
	public bool RightStickDown
	{
		get { return RightStickForce > 0.0f; }
	}
	
	public Vector2 RightStickDirection
	{
		get { return GetDirection(RightPad).normalized; }
	}
	
	public float RightStickForce
	{
		get { return Mathf.Min(1.0f, GetDirection(RightPad).magnitude); }
	}
	
	/// <summary>
	/// Whether any key of the pad is held
	/// </summary>
	public bool AnyKey
	{
		get
		{
			return Input.GetKey(Cross) || Input.GetKey(Circle) || LShoulderDown || RShoulderDown ||
				GetDirection(DPad).sqrMagnitude > 0.0f || LeftStickDown || RightStickDown;
		}
	}
	
	private Vector2 GetDirection(KeyCode[] keys)
	{
		Vector2 direction = Vector2.zero;
		if(Input.GetKey(keys[0]))
			direction.y += 1.0f;
		if(Input.GetKey(keys[1]))
			direction.y -= 1.0f;
		if(Input.GetKey(keys[2]))
			direction.x -= 1.0f;
		if(Input.GetKey(keys[3]))
			direction.x += 1.0f;
		return direction;
	}
}
