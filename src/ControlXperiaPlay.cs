/*
 * Reads the Xperia Play's physical sticks, analog pad, shoulder and circle button into the shared
 * ControllerBase values, using settings row 1. Activate only fetches the device and settings
 * references, and Deactivate does nothing, so this component leaves its object's active state
 * alone and updates every frame. Both sticks ramp their output up over time instead of jumping
 * straight to the stick's force.
 */
using UnityEngine;

internal class ControlXperiaPlay : ControllerBase 
{
	private AndroidInputManager androidInputManager = null;
	private XperiaPlay xperiaPlay = null;	
	
	private PauseController pauseController = null;
	private BezierCurve aimCurve = null;	
	private Options.Controls.Thumbstick[] thumbsticks = null;
	
	private Vector2 lastDirectionLeft = Vector2.zero;
	private Vector2 lastDirectionRight = Vector2.zero;
	private float speedRight = 0.0f;
	private float speedLeft = 0.0f;
	
	private float acc = 1.5f;
	private float deadZoneLeft = 0.2f;
	
	// Use this for initialization
	override public void Awake() 
	{
		ID = 1;
		
		aimCurve = new BezierCurve();
		Vector2[] curvePath = new Vector2[]{Vector2.zero, 
											new Vector2(0.1f, 0.0f),
											new Vector2(0.5f, 0.3f),
											Vector2.one};
		aimCurve.SetPath(curvePath);
		pauseController = LevelSpawnController.PauseControllerInstance;
		
		base.Awake();
		Activate();
	} 
	
	override public void Activate()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		xperiaPlay = androidInputManager.XperiaPlayInstace;
		thumbsticks = LevelSpawnController.OptionsInstance.controls.thumbsticks;
	}
	
	override public void Deactivate()
	{
	}
	
	override public bool Fire
	{
		get
		{
			if(pauseController.Paused)
				return false;
			return xperiaPlay.RShoulderDown;
		}
	}
	
	/// <summary>
	/// Removes the dead zone, rescales the rest toward 0..1 and caps the result at 1. Example:
	/// force 0.6 with dead zone 0.2 gives 0.4 / 0.7999, about 0.5; any force under 0.2 gives 0.
	/// </summary>
	private float GetForce(float force, float deadZone)
	{
		force -= deadZone;
		if(force < 0.0f)
		{
			force = 0.0f;	
		}
		else
		{
			force /= (1.0f - (deadZone + 0.0001f));
		}
		return Mathf.Min(1.0f, force);
	}
	
	private void CalculateForceB()
	{
		if(xperiaPlay.LeftStickDown)
		{
			speedLeft += acc * Time.deltaTime;
			// Force grows by 1.5 per second while the stick is held, so even a full push takes
			// about two thirds of a second to reach 1.
			_movementForce = Mathf.Min(GetForce(xperiaPlay.LeftStickForce * 1.4f, deadZoneLeft), speedLeft);
			_movementDirection = xperiaPlay.LeftStickDirection;
		}
		else
		{
			speedLeft = 0.0f;
			_movementDirection = Vector2.zero;
			_movementForce = 0;
			// With the left stick released, any non-zero analog pad direction moves at full force.
			Vector2 analogDirection = xperiaPlay.AnalogStickDirection;
			if(analogDirection.sqrMagnitude == 0.0f)
			{
				_movementDirection = Vector2.zero;
				_movementForce = 0.0f;
			}
			else
			{
				_movementDirection = analogDirection;
				_movementForce = 1.0f;
			}
		}
		
		if(xperiaPlay.RightStickDown)
		{
			// Reversing direction restarts the ramp, so the aim does not keep its old speed.
			if(Vector2.Dot(lastDirectionRight, xperiaPlay.RightStickDirection) < 0.0f)
			{
				speedRight = 0.0f;
			}
			
			lastDirectionRight = xperiaPlay.RightStickDirection;
			
			speedRight += (0.2f + thumbsticks[1].GetData(ID, 0) * 1.8f) * Time.deltaTime;
			speedRight = Mathf.Min(aimCurve.Interpolate(GetForce(xperiaPlay.RightStickForce * 1.1f, thumbsticks[1].GetData(ID, 3) * 0.2f)).y * 1.1f, speedRight);
			_rotationVector = lastDirectionRight * speedRight;
			
			_rotationVector.x *= (50.0f + thumbsticks[1].GetData(ID, 1) * 250.0f) ;
			_rotationVector.y *= (50.0f + thumbsticks[1].GetData(ID, 2) * 250.0f) ;
		}
		else
		{
			speedRight = 0.0f;
			lastDirectionRight = Vector2.zero;
			_rotationVector = Vector2.zero;
		}
	}
	
	// Update is called once per frame
	private void Update()
	{	
		_fastTurn = xperiaPlay.CircleDown ? 1 : 0;
		
		CalculateForceB();
	}
}
