/*
 * Couples one weapon's ammo bookkeeping with its WeaponScript animations. Init binds the script
 * and the player, and InitAmmo records the start values that Restart restores. Fire casts rays
 * from the camera toward the crosshair, one per bullet with optional random spread, and turns into
 * a reload attempt when the clip is empty. ReloadWeapon moves reserve ammo into the clip, and
 * AddDrop tops up the reserve or the clip from pickups. Ammo counts sit in SafeInt fields behind
 * plain int properties.
 */
using UnityEngine;

public class WeaponContainer
{
	public WeaponScript activeGunScript;
	public PlayerInformation playerInformation;

	public GameObject ThisObject;

	public string PickupText;

	/// <summary>
	/// CurrentClip is the loaded amount and CurrentAmmo the reserve; TotalAmmo adds the two.
	/// </summary>
	public class AmmoInfo
	{
		private SafeInt maxAmmo = new SafeInt();
		private SafeInt clipSize = new SafeInt();
		private SafeInt addEachDrop = new SafeInt();
		private SafeInt currentClip = new SafeInt();
		private SafeInt currentAmmo = new SafeInt();

		public void SetStartValues(int clip, int current, int clipSize, int maxAmmo, int addEachDrop)
		{
			this.CurrentClip = clip;
			this.CurrentAmmo = current;
			this.ClipSize = clipSize;
			this.MaxAmmo = maxAmmo;
			this.AddEachDrop = addEachDrop;
		}

		public int TotalAmmo()
		{
			return this.CurrentAmmo + this.CurrentClip;
		}

		public int MaxAmmo
		{
			get{return this.maxAmmo.Value;}
			set{this.maxAmmo.Value = value;}
		}

		public int ClipSize
		{
			get{return this.clipSize.Value;}
			set{this.clipSize.Value = value;}
		}
		public int AddEachDrop
		{
			get{return this.addEachDrop.Value;}
			set{this.addEachDrop.Value = value;}
		}
		public int CurrentClip
		{
			get{return this.currentClip.Value;}
			set{this.currentClip.Value = value;}
		}

		public int CurrentAmmo
		{
			get{return this.currentAmmo.Value;}
			set{this.currentAmmo.Value = value;}
		}


	};

	public AmmoInfo Ammo = new AmmoInfo();
	private Ray ray;
	/// <summary>
	/// Kept so Restart can refill the ammo without the other InitAmmo arguments.
	/// </summary>
	private int startClip;
	private int startCurrent;

	/// <summary>
	/// Must precede all other calls; go needs a WeaponScript, and that script's Init deactivates
	/// the object.
	/// </summary>
	public void Init(GameObject go, PlayerInformation playerInfo)
	{
		this.activeGunScript = go.GetComponent<WeaponScript>();
		this.activeGunScript.Init();
		this.playerInformation = playerInfo;
		this.ThisObject = go;
	}

	public void Restart()
	{
		this.Ammo.CurrentClip = this.startClip;
		this.Ammo.CurrentAmmo = this.startCurrent;
		this.activeGunScript.Restart();
	}

	public void InitAmmo(int clip, int current, int clipSize, int maxAmmo, int addEachDrop, string pickupText)
	{
		this.startClip = clip;
		this.startCurrent = current;
		this.Ammo.SetStartValues(clip, current, clipSize, maxAmmo, addEachDrop);
		this.PickupText = pickupText;
	}

	public void Activate()
	{
		this.activeGunScript.BringInWeapon();
		LevelSpawnController.ChallengeTrackerInstance.RegisterWeaponChange(this.activeGunScript.type.ToString());
	}

	public void SetInactive()
	{
		this.activeGunScript.BringOutWeapon();
	}

	public void LoseAmmo()
	{
		// With AmmoConsumed 2 and a clip of 1, the result is -1, which the check below clamps.
		this.Ammo.CurrentClip -= this.activeGunScript.AmmoConsumed;

		if(this.Ammo.CurrentClip <= 0)
		{
			this.Ammo.CurrentClip = 0; // do not make negative
		}
	}

	/// <summary>
	/// Returns whether the pickup was used. When the reserve is full, only the clip is refilled,
	/// and false is returned if the clip is already full. Otherwise the reserve grows by
	/// AddEachDrop, capped at MaxAmmo: reserve 90 plus 20 with max 100 gives 100.
	/// </summary>
	public bool AddDrop()
	{
		if(this.Ammo.CurrentAmmo >= this.Ammo.MaxAmmo)
		{
			//refill only clip
			if(this.Ammo.CurrentClip != this.Ammo.ClipSize)
			{
				this.Ammo.CurrentClip = this.Ammo.ClipSize;
				return true;
			}

			return false;
		}


		this.Ammo.CurrentAmmo += this.Ammo.AddEachDrop;

		if(this.Ammo.CurrentAmmo > this.Ammo.MaxAmmo)
			this.Ammo.CurrentAmmo = this.Ammo.MaxAmmo;

		// if true do add drop
		return true;
	}

	/// <summary>
	/// Fires only with a loaded clip, no reload animation playing and the bullet manager allowing a
	/// spawn. Ammo is not deducted here; LoseAmmo does that.
	/// </summary>
	public void Fire()
	{
		if(this.Ammo.CurrentClip > 0)
		{
			if(!this.activeGunScript.ReloadComplete())
				return;

			if(!this.activeGunScript.FireComplete())
				return;

			LevelSpawnController.ChallengeTrackerInstance.FireStart();

			this.playerInformation.HasFired = true;
			Vector3 crossHairPos = this.playerInformation.autoAim.GetCrosshairPosition();

			// Unit direction from the camera to the crosshair's world position, shared by every
			// ray of this shot.
			Vector3 dir = (crossHairPos - this.playerInformation.mainCamera.transform.position);
			dir.Normalize();

			// Casts BulletCount rays, each with its own random offset when Spread exceeds 0.01.
			for(int i = 0; i < this.activeGunScript.BulletCount; i++)
			{
				//if no spread, the adding will make it not equal that is the ultimate torture
				if(this.activeGunScript.Spread <= 0.01f)
					this.FireInDirection(dir);
				else
					this.FireInDirection(RandomOffset(dir, activeGunScript.Spread));
			}

			this.activeGunScript.FireMainGun();


			LevelSpawnController.ChallengeTrackerInstance.FireEnd();
		}
		else
		{

			ReloadWeapon();
		}
	}


	void FireInDirection(Vector3 direction)
	{
		this.ray.origin = this.playerInformation.mainCamera.transform.position;
		this.ray.direction = direction;

		// Penetrating guns pass HitReduction to HitAll; others call HitSomething with the single
		// ray.
		if(this.activeGunScript.Penetration)
		{
			this.playerInformation.autoAim.HitAll(this.ray, this.activeGunScript.HitReduction);
		}
		else
		{
			this.playerInformation.autoAim.HitSomething(this.ray);
		}

		Debug.DrawRay(ray.origin, ray.direction);
	}

	/// <summary>
	/// Tilts org by 0..angle degrees about the axis perpendicular to it and up, then spins the
	/// result a whole 0..359 degrees around org. This gives a direction within a cone of half-angle
	/// angle.
	/// </summary>
	private Vector3 RandomOffset(Vector3 org, float angle)
	{
		Vector3 temp = Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, angle), Vector3.Cross(org, Vector3.up)) * org;
		return Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), org) * temp;
	}

	/// <summary>
	/// Does nothing during a reload animation or with a full clip. With clip 3, reserve 40 and size
	/// 12, the total is 43, leaving reserve 31 and clip 12. With clip 3 and reserve 5, the clip
	/// becomes 8 and the reserve 0. A total exactly equal to the clip size takes the second branch,
	/// which does not clear CannotFire.
	/// </summary>
	public void ReloadWeapon()
	{
		if(!this.activeGunScript.ReloadComplete())
			return;

		int current = Ammo.CurrentAmmo + Ammo.CurrentClip;
		int clipSize = Ammo.ClipSize;

		if(clipSize == Ammo.CurrentClip)
			return;

		if(current - clipSize > 0)
		{
			current -= clipSize;

			Ammo.CurrentAmmo = current;
			Ammo.CurrentClip = clipSize;
			playerInformation.HasReloaded = true;
			playerInformation.CannotFire = false;

			this.activeGunScript.SetReload();

		}
		else if(current > 0)
		{
			Ammo.CurrentClip = current;
			Ammo.CurrentAmmo = 0;
			playerInformation.HasReloaded = true;

			this.activeGunScript.SetReload();
		}
		else
		{
			// Nothing left anywhere, so only the empty sound plays.
			this.activeGunScript.EmptyClip();
		}
	}

	public void SetDeath()
	{
		this.activeGunScript.SetDeath();
	}

}
