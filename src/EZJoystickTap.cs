/// <summary>
/// Adds nothing to EZJoystick; it is a separate type with the same behaviour.
/// </summary>
public class EZJoystickTap : EZJoystick
{
	
}
