/*
 * Turns touch drags on a UI button into an on-screen joystick: a unit direction plus a force from
 * 0 to 1, with the stick mesh and image moved to match. TouchHandler receives pointer events from
 * the button. Drags measure the offset from where the touch began, scaled to the screen size. Most
 * other events snap the stick back to its saved start position. Tap reports each tap to one
 * reader, and the optional flags add a dead zone and a time limit for taps.
 */
using System;
using UnityEngine;

public class EZJoystick : MonoBehaviour 
{
	public UIButton joystick;	
	
	[NonSerialized]  public Vector2 savedStartPos;
	[NonSerialized]  public float force;

	[NonSerialized]  public Transform joyMeshTransform;	
	[NonSerialized]  public Transform joystickImage;
	
	public float distanceAllowed = 4.0f;
	
	public Vector3 tempPos = Vector3.zero;
  	
	public Vector2 direction;
	[NonSerialized] public Vector2 modifier;
	
	private bool tap;
	private float tapTimer;
	private bool isXperiaPlay;
		
	/// <summary>
	/// Reading Tap clears it, so each tap is seen by only one reader.
	/// </summary>
	public bool Tap 
	{ 
		get 
		{ 
			bool tmpTap = tap; 
			tap = false;
			return tmpTap; 
		}
	}
	
	public bool Dragging;
	[NonSerialized] public bool initialized;
	
	public float TapTime = 0.33f;
	
	public float DeadZone = 0.1f;
	
	[Flags()]
	public enum FlagTypes
	{
		FromTouch = 1,
		DeadZone = 2,
		TapTimer = 4,
	}
	public FlagTypes Flags;
	
	private void Start()
	{
		// A drag across the full screen width maps to 30 units; on a 960-pixel-wide screen a
		// 64-pixel drag gives 2 units, half of the default distanceAllowed of 4.
		modifier = new Vector2( 30.0f/Screen.width, 20.0f/Screen.height );
		Dragging = false;
		tap = false;
		tapTimer = 0;
	}
	
	private void Awake()
	{
		modifier = new Vector2( 30.0f/Screen.width, 20.0f/Screen.height );
		joystick.AddInputDelegate( TouchHandler );
		// Reads joyMeshTransform, so it has to be assigned before Awake runs.
		savedStartPos = new Vector2(joyMeshTransform.position.x, joyMeshTransform.position.y);
		initialized = false;
		isXperiaPlay = LevelSpawnController.AndroidInputManagerInstance.IsXperiaPlay;
	}
	
	public void Reset()
	{
		Dragging = false;
		force = 0;
		direction *= 0;

		// Until the first touch has recorded the start position, the transforms are left where
		// they are.
		if(initialized == true)
		{	
			tempPos.x = savedStartPos.x;
			tempPos.y = savedStartPos.y;
			tempPos.z = joyMeshTransform.position.z;

			joyMeshTransform.position = tempPos;
			tempPos.z = joystickImage.position.z;
			joystickImage.position = tempPos;
		}
	}
	
	public void SetStartPos()
	{
		// Call after moving the stick mesh so later resets return it to its new place.
		savedStartPos = new Vector2(joyMeshTransform.position.x, joyMeshTransform.position.y);
		Reset();
	}
	
	private void Update()
	{
		if( ( Flags & FlagTypes.TapTimer ) != 0 )
		{
			// Counts down and clamps at zero; a PRESS sets it back to TapTime.
			tapTimer = Mathf.Max( 0, tapTimer - Time.deltaTime );
		}
	}
	
	public void TouchHandler( ref POINTER_INFO ptr )
	{
		if(initialized == false)
		{		
			savedStartPos = new Vector2(joyMeshTransform.position.x, joyMeshTransform.position.y);
			initialized = true;
		}
		
		// Idle events during a drag are ignored so the stick isn't snapped back between moves.
		if( Dragging == true && ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE )
		{
			return;
		}
		
		switch( ptr.evt )
		{
			case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.MOVE:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			{
				// Releases, moves off, and non-drag events recenter the stick and zero direction
				// and force.
				Reset();
			}
			break;
			case POINTER_INFO.INPUT_EVENT.PRESS:
			{
				if( ( Flags & FlagTypes.TapTimer ) != 0 )
				{
					tapTimer = TapTime;
				}
			}
			break;
			case POINTER_INFO.INPUT_EVENT.DRAG:
			{
				Vector2 vec = Vector2.zero;
				
				// On Xperia Play the start of a drag is ignored until the finger has moved at
				// least 16 units across or 12 up or down from where it began.
				if( isXperiaPlay == true && 
				    Dragging == false && 
				    Mathf.Abs( ptr.devicePos.x - ptr.origPos.x ) < 16 &&
				    Mathf.Abs( ptr.devicePos.y - ptr.origPos.y ) < 12 )
				{
					return;
				}
				
				vec = new Vector2((ptr.devicePos.x - ptr.origPos.x) * modifier.x, (ptr.devicePos.y - ptr.origPos.y) * modifier.y);
				
				// The length is clamped to distanceAllowed, so force tops out at 1 however far the
				// finger goes.
				float mag = Mathf.Min(vec.magnitude, distanceAllowed);

				if(mag != 0)
				{
					vec.Normalize();
				}
				
				direction = vec;
				mag = Mathf.Min(mag, distanceAllowed);
				force = mag/distanceAllowed;
				
				// handle the dead zone by mapping linearly to the edges
				if( ( Flags & FlagTypes.DeadZone ) != 0 )
				{
					// Example: with DeadZone 0.1, force 0.55 becomes (0.55 - 0.1) / 0.9 = 0.5, and
					// anything below 0.1 becomes 0.
					if( force < DeadZone )
					{
						direction = Vector2.zero;
						mag = 0;
						force = 0;
					}
					else
					{
						
						force -= DeadZone;
						force *= ( 1 / (1.0f - DeadZone) );
					}
				}
				
				// vec is unit length here, so the stick moves distanceAllowed * force from its
				// start, e.g. 4 * 0.5 = 2 units.
				vec *= distanceAllowed * force;
				SetJoystickPositions(new Vector2(savedStartPos.x, savedStartPos.y) + vec);
				Dragging = true;
			}
			break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			{
				if( ( Flags & FlagTypes.TapTimer ) != 0 )
				{
					// With TapTimer set, a tap counts only if it comes within TapTime seconds of
					// the PRESS.
					if( tapTimer > 0 )
					{
						tap = true;
					}
				}
				else
				{
					tap = true;
				}
				Reset();
			}
			break;
		}
	}	
	
	protected void SetJoystickPositions(Vector2 pos)
	{
		// Each transform keeps its own z, so only x and y follow the drag.
		tempPos.x = pos.x;
		tempPos.y = pos.y;
		tempPos.z = joyMeshTransform.position.z;
		
		joyMeshTransform.position = tempPos;
		tempPos.z = joystickImage.position.z;
		joystickImage.position = tempPos;
	
	}	
	
}
