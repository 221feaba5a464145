/*
 * Moves a boss projectile that damages the player once on trigger contact, and holds a nested pool
 * that hands projectiles out round-robin. Controller.Add registers a projectile, hides its model
 * and subscribes to its private collision event. ActivateNext shows the next pooled model and
 * launches it. ShootProjectile clears the one-hit flag, and the first player contact sets it again
 * through Collide, so a shot deals damage at most once. Collide then fires the event, and the pool
 * marks the container dead and hides the model.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSpitProjectile : MonoBehaviour
{
	public class Controller
	{
		public class ProjectileContainer
		{
			public GameObject Projectile;
			public bool IsAlive;
			/// <summary>
			/// Seconds counted down by Controller.Update while the container is not alive. It is
			/// reset to 2 on restart and on collision.
			/// </summary>
			public float GurgleTimer;
			public ProjectileContainer()
			{
				
			}
			
			public void Restart()
			{
				IsAlive = false;
				GurgleTimer = 2f;
				if (Projectile)
				{
					Projectile.GetComponent<BossSpitProjectile>().Restart();
				}
			}
		}
		
		/// <summary>
		/// Index of the next container to launch; it wraps modulo the list size.
		/// </summary>
		private int current;
		private List<ProjectileContainer> list = new List<ProjectileContainer>();
		
		public Controller() {}
		
		public void Restart()
		{
			for(int i = 0; i < list.Count; i++)
			{
				if (list[i].Projectile != null)
				{
					list[i].Restart();
					EnableModel(list[i].Projectile, false);
				}
			}
		}
		
		public void Add(GameObject projectile)
		{
			ProjectileContainer container = new ProjectileContainer();
			
			container.Projectile = projectile;
			container.IsAlive = false;
			list.Add(container);
			EnableModel(projectile, false);
			BossSpitProjectile proj = projectile.GetComponent<BossSpitProjectile>();
			// The nested Controller can subscribe to this private event because nested types can
			// reach the outer class's private members.
			proj.CollisionEvent += new CollisionDelegate(ProjectileCollision);
		}
		
		private void EnableModel(GameObject gameObject, bool enable)
		{
			gameObject.GetComponent<BossSpitProjectile>().Model.renderer.enabled = enable;
		}
		
		private void ProjectileCollision(GameObject gameObject)
		{
			for(int i = 0; i < list.Count; i++)
			{
				if (list[i].Projectile == gameObject)
				{
					list[i].IsAlive = false;
					list[i].GurgleTimer = 2f; //set value of timer so we show a cloud in 2 seconds
					EnableModel(gameObject, false);
					return;
				}
			}
		}
		
		public void ActivateNextTarget(Vector3 start, Vector3 target)
		{
			// Example: a target 10 units away gives speedScale (min(4,2)/8)+1 = 1.25. The distance
			// is clamped to 5.5, divided by 10 to 0.55 and squared to 0.3025, which becomes the y
			// of the unit direction before renormalizing. Farther targets up to 5.5 units get a
			// steeper arc; beyond 8 units shots get faster, reaching 1.5 at 12 units.
			float dist = (target - start).magnitude;
			Vector3 dir = (target - start).normalized;
			
			float speedScale = 1f;
			if (dist > 8)
			{
				speedScale = (Mathf.Min(4, dist-8)/8) + 1;
			}
		
			dist = Mathf.Min(5.5f, dist) / 10f;
			dist *= dist;
		
			dir.y = dist;
			
			dir.Normalize();
		
			ActivateNext(start, dir, speedScale); 
		}
		
		public void ActivateNext(Vector3 start, Vector3 shootDirection, float speedScale)
		{
			// With an empty pool no shot is fired, which also keeps list[current] and the modulo
			// below from running on zero items.
			if (list.Count == 0)
			{
				return; //no projectiles needed
			}
			
			// The next container is reused whether or not its projectile is still in flight, which
			// relaunches it from start.
			ProjectileContainer c = list[current];
			GameObject g = c.Projectile;
			c.IsAlive = true;
			EnableModel(g, true);
			BossSpitProjectile proj = g.GetComponent<BossSpitProjectile>();
			proj.SpeedScale = speedScale;
			proj.ShootProjectile(start, shootDirection);
			current = (current += 1) % list.Count; //increase current projectile
		}
		
		public void Update(float dt)
		{
			// Only containers that are not alive tick their timer, and it is clamped at zero.
			foreach (ProjectileContainer c in list)
			{
				if (!c.IsAlive)
				{
					c.GurgleTimer = Mathf.Max(0, c.GurgleTimer - dt);
					if (c.GurgleTimer == 0f)
					{
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Base launch speed, multiplied by SpeedScale per shot.
	/// </summary>
	public const float speed = 11f;
	public GameObject TravelParticleSystem;
	public GameObject HitParticleSystem;
	public GameObject Model;
	
	private delegate void CollisionDelegate(GameObject gameObject);
	private event CollisionDelegate CollisionEvent;
	/// <summary>
	/// While true the projectile cannot hurt the player. Restart and Collide set it, and
	/// ShootProjectile clears it.
	/// </summary>
	private bool hitOnce;
	private PlayerInformation player;
	private Vector3 shootDirection;

	public float SpeedScale = 1f;
	
	void Start()
	{
		player = LevelSpawnController.PlayerInformationInstance;
	}


	public void Restart()
	{
		hitOnce = true;

		// disable particle systems
		TravelParticleSystem.particleEmitter.renderer.enabled = false;
		HitParticleSystem.particleEmitter.renderer.enabled = false;
		TravelParticleSystem.particleEmitter.emit = false;
		HitParticleSystem.particleEmitter.emit = false;
	}
	
	public void ShootProjectile(Vector3 startPosition, Vector3 shootDirection)
	{
		shootDirection.Normalize();
		
		gameObject.transform.position = startPosition;
		
		// Velocity is also multiplied by the rigidbody's mass, so a mass other than 1 changes the
		// launch speed.
		gameObject.rigidbody.velocity = gameObject.rigidbody.mass * shootDirection * (speed * SpeedScale);

		TravelParticleSystem.particleEmitter.renderer.enabled = true;
		TravelParticleSystem.particleEmitter.emit = true;

		// Only the flattened copy is stored for knockback; the velocity above keeps its upward
		// component.
		shootDirection.y = 0;
		shootDirection.Normalize();
		
		// Points the transform's forward axis straight down, with its up axis along the flattened
		// shot direction.
		transform.LookAt(transform.position + new Vector3(0f, -1f, 0f), shootDirection);

		this.shootDirection = shootDirection;
		hitOnce = false;
	}

	void OnCollisionEnter (Collision collision)
	{
	}
	
	private void Collide()
	{
		hitOnce = true;
		TravelParticleSystem.particleEmitter.emit = false;
		HitParticleSystem.particleEmitter.renderer.enabled = true;
		// Emits one burst of hit particles and leaves continuous emission off.
		HitParticleSystem.particleEmitter.Emit();
		HitParticleSystem.particleEmitter.emit = false;
		if (CollisionEvent != null)
		{
			// Notifies the owning Controller, which hides the model and marks the container dead.
			CollisionEvent(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only the first contact with the player in each shot counts; other colliders do not end
		// the shot through this path.
		if (!hitOnce && other.tag == "Player")
		{
			player.TakeDamage(20, shootDirection); //since the boss is on the floor, cast the spit vector to 2dim
			Collide();
		}
	}
}
