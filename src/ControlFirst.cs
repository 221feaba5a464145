/*
 * Turns two on-screen joysticks and a swipe area into the movement, aim, fire and fast-turn values
 * that ControllerBase exposes. Awake builds the aim curve, reads the thumbstick settings and hooks
 * SwipeFastTurn to the swipe button. Activate applies those settings to both sticks each time this
 * scheme is chosen. Update copies stick state into the shared fields every frame, and it also ages
 * the swipe timer and the one-shot fast turn that SwipeFastTurn sets.
 */
using UnityEngine;

internal class ControlFirst : ControllerBase
{
	public EZJoystick moveStick;
	public EZJoystick rotateStick;
	public UIButton fastTurnSwipeButton;
	
	private BezierCurve aimCurve = null;
	private bool _startSwipe = false;
	private Options.Controls.Thumbstick[] thumbsticks = null;
	
	private PauseController pauseController = null;
	
	private int _fastCount = 0;
	private float _timer = 0.0f;
	private float _distance = 0.0f;
	
	/// <summary>
	/// Measures swipe speed as drag distance divided by _timer, which Update advances at five units
	/// per second. Example: 30 units dragged while _timer reaches 0.5 gives 60, which is enough to
	/// fire. A press restarts the measure, and a press fires at most one turn.
	/// </summary>
	private void SwipeFastTurn(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			_distance = 0.0f;
			_timer = 0.0f;
			_startSwipe = true;
		}				
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			_distance += ptr.inputDelta.magnitude;
			float force = _distance;
			if(_timer > 0.0f)
				force /= _timer;
			
			if(force >= 60.0f && _startSwipe)
			{
				if(ptr.inputDelta.x < 0.0f)
					_fastTurn = -1;
				else
					_fastTurn = 1;	
				
				_distance = 0.0f;
				_timer = 0.0f;
				_startSwipe = false;
				// Lets the turn outlive the next Update decrement; it is cleared on the one after.
				_fastCount = 1;
			}	
		}
	}	

	// Use this for initialization
	override public void Awake() 
	{
		ID = 0;
		aimCurve = new BezierCurve();
		Vector2[] curvePath = new Vector2[]{Vector2.zero, 
											new Vector2(0.1f, 0.0f),
											new Vector2(0.6f, 0.5f),
											new Vector2(0.8f, 1.0f),
											Vector2.one};
		aimCurve.SetPath(curvePath);
		thumbsticks = LevelSpawnController.OptionsInstance.controls.thumbsticks;
		pauseController = LevelSpawnController.PauseControllerInstance;
		fastTurnSwipeButton.AddInputDelegate(SwipeFastTurn);
		base.Awake();
	} 
	
	override public void Reset()
	{
		base.Reset();
		
		moveStick.Reset();
		rotateStick.Reset();
		
		_fastCount = 0;
		_fastTurn = 0;
	}
	
	override public void Activate()
	{
		base.Activate();

		moveStick.Flags = EZJoystick.FlagTypes.FromTouch | EZJoystick.FlagTypes.DeadZone;	
		moveStick.Flags |= EZJoystick.FlagTypes.TapTimer;
		// A setting of 0 allows a drag distance of 5, and a setting of 1 allows 1.
		moveStick.distanceAllowed = (1.0f - thumbsticks[0].GetData(ID, 0)) * 4.0f + 1.0f;
		moveStick.DeadZone = thumbsticks[0].GetData(ID, 3) * 0.5f;
	
		moveStick.gameObject.SetActiveRecursively(true);
		// The stick is switched on with its children, then hidden again while the game is paused.
		moveStick.gameObject.active = !pauseController.Paused;
		
		rotateStick.Flags = moveStick.Flags;
		rotateStick.DeadZone = thumbsticks[1].GetData(ID, 3) * 0.5f;
		rotateStick.distanceAllowed = (1.0f - thumbsticks[1].GetData(ID, 0)) * 4.0f + 1.0f;
		rotateStick.gameObject.SetActiveRecursively(true);
		rotateStick.gameObject.active = !pauseController.Paused;

		fastTurnSwipeButton.gameObject.SetActiveRecursively(true);
	}
	
	override public void Deactivate()
	{
		base.Deactivate();
		
		moveStick.gameObject.SetActiveRecursively(false);
		rotateStick.gameObject.SetActiveRecursively(false);
		fastTurnSwipeButton.gameObject.SetActiveRecursively(false);
	}
	
	override public bool Fire
	{
		get
		{
			return rotateStick.Tap;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		_timer += Time.deltaTime * 5.0f;
		if((_fastCount -= 1) < 0)
		{
			_fastCount = 0;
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

		if(rotateStick.Dragging)
		{
			// Stick force is mapped through the aim curve. Each axis is then scaled by 50 plus 250
			// times its sensitivity setting, so a setting of 0 gives 50 and a setting of 1 gives
			// 300.
			_rotationVector = rotateStick.direction * aimCurve.Interpolate(rotateStick.force).y;
			_rotationVector.x *= 50.0f + thumbsticks[1].GetData(ID, 1) * 250.0f;
			_rotationVector.y *= 50.0f + thumbsticks[1].GetData(ID, 2) * 250.0f;
		}
		else
		{
			_rotationVector = Vector2.zero;
		}
	}
}
