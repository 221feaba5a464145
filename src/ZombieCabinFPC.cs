using UnityEngine;

/// <summary>
/// The first-person controller under the player: moves and turns the player, pitches the view and
/// fires, all from the current controller
/// </summary>
public class ZombieCabinFPC : MonoBehaviour
{
	public float Speed = 3.0f;
	public float MaxPitch = 60.0f;
	public float FastTurnTime = 0.4f;
	
	// Distance kept from walls
	public float Radius = 0.4f;
	
	private ControlManager controlManager;
	private PlayerInformation playerInformation;
	private PauseController pauseController;
	
	private Transform player;
	private Transform view;
	private Quaternion viewRotation;
	private float pitch;
	
	private int lastFastTurn;
	private int fastTurnDirection;
	private float fastTurnLeft;
	
	private void Start()
	{
		this.controlManager = FindObjectOfType(typeof(ControlManager)) as ControlManager;
		this.playerInformation = LevelSpawnController.PlayerInformationInstance;
		this.pauseController = LevelSpawnController.PauseControllerInstance;
		
		this.player = this.playerInformation.transform;
		
		// The view pitches: this object, or the main camera when this sits on the player itself
		this.view = this.transform != this.player ? this.transform : this.playerInformation.mainCamera.transform;
		this.viewRotation = this.view.localRotation;
	}
	
	/// <summary>
	/// Back to the start: level view, no fast turn, the controllers' sticks let go
	/// </summary>
	public void Reset()
	{
		this.pitch = 0.0f;
		this.lastFastTurn = 0;
		this.fastTurnLeft = 0.0f;
		
		if(this.controlManager != null)
		{
			this.view.localRotation = this.viewRotation;
			this.controlManager.Reset();
		}
	}
	
	private void Update()
	{
		if(this.pauseController.Paused || this.playerInformation.CurrentHealth <= 0)
		{
			return;
		}
		
		ControllerBase controller = this.controlManager.CurrentController;
		float timeDelta = Time.deltaTime;
		
		Move(controller.MovementDirection * controller.MovementForce * this.Speed * timeDelta);
		
		// A fast turn starts when the controller asks for one and turns the player around
		int fastTurn = controller.FastTurn;
		if(fastTurn != 0 && this.lastFastTurn == 0 && this.fastTurnLeft <= 0.0f)
		{
			this.fastTurnDirection = fastTurn;
			this.fastTurnLeft = 180.0f;
		}
		this.lastFastTurn = fastTurn;
		
		Vector2 rotation = controller.Rotation;
		float yaw = rotation.x * timeDelta;
		if(this.fastTurnLeft > 0.0f)
		{
			float step = Mathf.Min(this.fastTurnLeft, 180.0f / this.FastTurnTime * timeDelta);
			this.fastTurnLeft -= step;
			yaw += step * this.fastTurnDirection;
		}
		this.player.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * this.player.rotation;
		
		this.pitch = Mathf.Clamp(this.pitch - rotation.y * timeDelta, -this.MaxPitch, this.MaxPitch);
		this.view.localRotation = this.viewRotation * Quaternion.Euler(this.pitch, 0.0f, 0.0f);
		
		if(controller.Fire)
		{
			this.playerInformation.Fire();
		}
	}
	
	/// <summary>
	/// Moves the player on the floor by the given sideways (x) and forward (y) distance, unless a wall is in the way
	/// </summary>
	private void Move(Vector2 distance)
	{
		if(distance.sqrMagnitude == 0.0f)
		{
			return;
		}
		
		Vector3 forward = this.player.forward;
		forward.y = 0.0f;
		forward.Normalize();
		Vector3 right = new Vector3(forward.z, 0.0f, -forward.x);
		Vector3 step = right * distance.x + forward * distance.y;
		
		RaycastHit[] hits = Physics.RaycastAll(this.player.position, step, step.magnitude + this.Radius);
		for(int i = 0; i < hits.Length; ++i)
		{
			if(!hits[i].collider.isTrigger && !hits[i].transform.IsChildOf(this.player))
			{
				return;
			}
		}
		
		this.player.position += step;
	}
}
