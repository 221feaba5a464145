using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aims the player's shots: the point under the crosshair is pulled onto the nearest enemy inside
/// the hit box, and the rays of the shots hand their hits to the enemies' heads and bodies
/// </summary>
public class AutoAim
{
	private Camera crosshairCamera;
	private Camera mainCamera;
	private Transform player;
	
	private UIButton crosshair;
	private Transform hitBox;
	private Transform weaponDummy;
	private Quaternion weaponDummyRotation;
	
	private int weaponDamage;
	private int criticalChance;
	
	private ChallengeTracker challengeTracker;
	private RaycastDepthSorter depthSorter = new RaycastDepthSorter();
	
	public void Init(Camera crosshairCamera, Camera mainCamera, Transform player)
	{
		this.crosshairCamera = crosshairCamera;
		this.mainCamera = mainCamera;
		this.player = player;
		this.challengeTracker = LevelSpawnController.ChallengeTrackerInstance;
	}
	
	/// <summary>
	/// The crosshair drawn by the crosshair camera, the box in front of the player where enemies are
	/// aimed at, and the weapon's dummy that turns to the aimed point
	/// </summary>
	public void SetCrosshair(UIButton crosshair, Transform hitBox, Transform weaponDummy)
	{
		this.crosshair = crosshair;
		this.hitBox = hitBox;
		this.weaponDummy = weaponDummy;
		this.weaponDummyRotation = weaponDummy.localRotation;
	}
	
	public void SetWeaponDamage(int damage, int criticalChance)
	{
		this.weaponDamage = damage;
		this.criticalChance = criticalChance;
	}
	
	public void Restart()
	{
		this.weaponDummy.localRotation = this.weaponDummyRotation;
	}
	
	/// <summary>
	/// The world point the shots go to: the enemy head or body closest to the crosshair's line inside
	/// the hit box and in sight, or else the crosshair's point at the hit box's distance
	/// </summary>
	public Vector3 GetCrosshairPosition()
	{
		Vector3 origin = this.mainCamera.transform.position;
		Vector3 direction = GetCrosshairDirection();
		Vector3 target = origin + direction * Vector3.Distance(origin, this.hitBox.position);
		float bestDot = 0.0f;
		
		EnemyHitHead[] heads = Object.FindObjectsOfType(typeof(EnemyHitHead)) as EnemyHitHead[];
		for(int i = 0; i < heads.Length; ++i)
		{
			AimAt(heads[i].collider, heads[i].enemyStatus, origin, direction, ref target, ref bestDot);
		}
		
		EnemyHitBody[] bodies = Object.FindObjectsOfType(typeof(EnemyHitBody)) as EnemyHitBody[];
		for(int i = 0; i < bodies.Length; ++i)
		{
			AimAt(bodies[i].collider, bodies[i].enemyStatus, origin, direction, ref target, ref bestDot);
		}
		
		// The weapon turns to an aimed enemy
		if(bestDot > 0.0f)
		{
			this.weaponDummy.rotation = Quaternion.LookRotation(target - this.weaponDummy.position);
		}
		else
		{
			this.weaponDummy.localRotation = this.weaponDummyRotation;
		}
		return target;
	}
	
	/// <summary>
	/// Hits the first enemy along the ray, unless something else is in the way
	/// </summary>
	public void HitSomething(Ray ray)
	{
		RaycastHit[] hits = GetHits(ray.origin, ray.direction, Mathf.Infinity);
		for(int i = 0; i < hits.Length; ++i)
		{
			EnemyStatus status = GetEnemy(hits[i].collider);
			
			// The dead let the shot through
			if(status != null && status.IsDead())
			{
				continue;
			}
			
			if(status != null)
			{
				Hit(hits[i], this.weaponDamage);
			}
			return;
		}
	}
	
	/// <summary>
	/// Hits every enemy along the ray in depth order, each once, the damage lowered by the reduction
	/// from one to the next, until something else is in the way
	/// </summary>
	public void HitAll(Ray ray, float reduction)
	{
		List<EnemyStatus> hitEnemies = new List<EnemyStatus>();
		float damage = this.weaponDamage;
		
		RaycastHit[] hits = GetHits(ray.origin, ray.direction, Mathf.Infinity);
		for(int i = 0; i < hits.Length; ++i)
		{
			EnemyStatus status = GetEnemy(hits[i].collider);
			if(status == null)
			{
				return;
			}
			
			if(status.IsDead() || hitEnemies.Contains(status))
			{
				continue;
			}
			
			hitEnemies.Add(status);
			Hit(hits[i], Mathf.RoundToInt(damage));
			damage *= reduction;
		}
	}
	
	/// <summary>
	/// The crosshair's offset from the crosshair camera's centre, in half screen heights, is the same
	/// offset on the main camera's view
	/// </summary>
	private Vector3 GetCrosshairDirection()
	{
		Vector3 offset = this.crosshairCamera.transform.InverseTransformPoint(this.crosshair.transform.position);
		float scale = Mathf.Tan(this.mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) / this.crosshairCamera.orthographicSize;
		Vector3 view = new Vector3(offset.x * scale, offset.y * scale, 1.0f);
		
		return this.mainCamera.transform.TransformDirection(view).normalized;
	}
	
	private void AimAt(Collider target, EnemyStatus status, Vector3 origin, Vector3 direction, ref Vector3 aimPoint, ref float bestDot)
	{
		if(target == null || !target.enabled || status == null || status.IsDead())
		{
			return;
		}
		
		Vector3 center = target.bounds.center;
		Vector3 local = this.hitBox.InverseTransformPoint(center);
		if(Mathf.Abs(local.x) > 0.5f || Mathf.Abs(local.y) > 0.5f || Mathf.Abs(local.z) > 0.5f)
		{
			return;
		}
		
		Vector3 toTarget = center - origin;
		float dot = Vector3.Dot(toTarget.normalized, direction);
		if(dot <= bestDot)
		{
			return;
		}
		
		// In sight: nothing else in front of it
		RaycastHit[] hits = GetHits(origin, toTarget, toTarget.magnitude + 0.01f);
		for(int i = 0; i < hits.Length; ++i)
		{
			if(hits[i].collider == target)
			{
				aimPoint = center;
				bestDot = dot;
				return;
			}
			
			EnemyStatus other = GetEnemy(hits[i].collider);
			if(other == null || !other.IsDead())
			{
				return;
			}
		}
	}
	
	private void Hit(RaycastHit hit, int damage)
	{
		int totalDamage = damage + this.challengeTracker.GetDamageBonus(damage);
		int totalCritical = this.criticalChance + this.challengeTracker.GetCritBonus();
		
		EnemyHitHead head = hit.collider.GetComponent<EnemyHitHead>();
		EnemyStatus status;
		int dealt;
		if(head != null)
		{
			status = head.enemyStatus;
			dealt = head.EvaluateHit(totalDamage, totalCritical, hit.point);
		}
		else
		{
			EnemyHitBody body = hit.collider.GetComponent<EnemyHitBody>();
			status = body.enemyStatus;
			dealt = body.EvaluateHit(totalDamage, totalCritical, hit.point);
		}
		
		this.challengeTracker.RegisterShoot(status.UnitName, dealt, head != null, status.IsDead());
	}
	
	/// <summary>
	/// The enemy a head or body collider belongs to, null for any other collider
	/// </summary>
	private EnemyStatus GetEnemy(Collider collider)
	{
		EnemyHitHead head = collider.GetComponent<EnemyHitHead>();
		if(head != null)
		{
			return head.enemyStatus;
		}
		
		EnemyHitBody body = collider.GetComponent<EnemyHitBody>();
		if(body != null)
		{
			return body.enemyStatus;
		}
		return null;
	}
	
	/// <summary>
	/// The colliders along a line, nearest first; triggers other than the enemies' and the player's own
	/// colliders are left out
	/// </summary>
	private RaycastHit[] GetHits(Vector3 origin, Vector3 direction, float distance)
	{
		List<RaycastHit> hits = new List<RaycastHit>(Physics.RaycastAll(origin, direction, distance));
		hits.RemoveAll(delegate(RaycastHit hit)
		{
			return (hit.collider.isTrigger && GetEnemy(hit.collider) == null) || hit.transform.IsChildOf(this.player);
		});
		
		RaycastHit[] sorted = hits.ToArray();
		System.Array.Sort(sorted, this.depthSorter);
		return sorted;
	}
}
