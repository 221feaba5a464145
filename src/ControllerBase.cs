/*
 * Base for the control schemes: subclasses write the movement, rotation and fast-turn fields in
 * their own Update, and other code reads them through the properties. Awake deactivates the
 * scheme, so it stays idle until Activate switches its object on.
 */
using UnityEngine;

internal class ControllerBase : MonoBehaviour
{
	protected Options.Controls ControlInstance = null;
	protected Vector2 _movementDirection = Vector2.zero;
	protected Vector2 _rotationVector = Vector2.zero;
	protected float _movementForce = 0;
	protected int _fastTurn = 0;
	protected int ID;
	
	
	// Use this for initialization
	virtual public void Awake()
	{
		Deactivate();
	}
	
	virtual public void Activate()
	{
		ControlInstance = LevelSpawnController.OptionsInstance.controls;
		gameObject.active = true;
	}
	
	virtual public void Deactivate()
	{
		gameObject.active = false;
	}
	
	/// <summary>
	/// Clears the output so a reactivated scheme starts with no leftover input.
	/// </summary>
	virtual public void Reset()
	{
		_movementDirection = Vector2.zero;
		_rotationVector = Vector2.zero;
		_movementForce = 0;
		_fastTurn = 0;
	}
	
	public Vector2 MovementDirection
	{
		get
		{
			return _movementDirection;
		}
	}
	
	public float MovementForce
	{
		get
		{
			return _movementForce;
		}
	}
	
	virtual public Vector2 Rotation
	{
		get
		{
			return _rotationVector;
		}
	}
	
	virtual public bool Fire
	{
		get
		{ 
			return false;
		}
	}
	
	virtual public int FastTurn
	{
		get
		{
			return _fastTurn;
		}
	}
}
