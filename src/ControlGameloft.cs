/*
 * Drives movement from a single on-screen joystick, using settings row 2. Dragging sets direction
 * and force, and a tap on the same stick raises a fast turn for each frame Tap reports true. It
 * provides no aim and never fires.
 */
using UnityEngine;

internal class ControlGameloft : ControllerBase
{
	public EZJoystick moveStick;
	
	private Options.Controls.Thumbstick[] thumbsticks = null;
	
	// Use this for initialization
	override public void Awake() 
	{
		ID = 2;
		thumbsticks = LevelSpawnController.OptionsInstance.controls.thumbsticks;
		base.Awake();
	} 
	
	override public void Reset()
	{
		base.Reset();
		
		moveStick.Reset();
	}
	
	override public void Activate()
	{
		base.Activate();
		
		moveStick.Flags = EZJoystick.FlagTypes.FromTouch | EZJoystick.FlagTypes.DeadZone;	
		moveStick.Flags |= EZJoystick.FlagTypes.TapTimer;
		// A setting of 0 allows a drag distance of 5 and a setting of 1 allows 1; the dead zone is
		// half the stored value.
		moveStick.distanceAllowed = (1.0f - thumbsticks[0].GetData(ID, 0)) * 4.0f + 1.0f;
		moveStick.DeadZone = thumbsticks[0].GetData(ID, 3) * 0.5f;
	
		moveStick.gameObject.SetActiveRecursively(true);
	}
	
	override public void Deactivate()
	{
		base.Deactivate();
		
		moveStick.gameObject.SetActiveRecursively(false);
	}
	
	override public bool Fire
	{
		get
		{
			return false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{		
		if(moveStick.Tap)
		{
			_fastTurn = 1;
		}
		else
		{
			_fastTurn = 0;
		}
		
		if(moveStick.Dragging)
		{
			_movementDirection = moveStick.direction;
			_movementForce = moveStick.force;
		}
		else
		{
			_movementDirection = Vector2.zero;
			_movementForce = 0;	
		}
	}
}
