/*
 * Unity component that drives a weapon model's animations, sounds, muzzle flash and bullet
 * spawning. WeaponContainer calls BringInWeapon, BringOutWeapon, FireMainGun, SetReload, EmptyClip
 * and SetDeath. FixedUpdate then keeps idle playing, hides the muzzle flash after 0.1 s, and
 * deactivates the object once the hide animation ends. Init must run first to cache the Animation
 * component and the bullet manager. The clips show, hide, shoot, reload, death and idle are looked
 * up by name.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

	private Animation weaponAnimation;

	public AudioSource reloadSound;
	public AudioSource emptySound;
	public AudioSource fireSound;

	public Animation GlockExtra;

	public PlayerInformation.Weapon type;

	public Transform DummyTransform;
	public ParticleEmitter fireEmitter;

	public GameObject MuzzleFlash;
	private float muzzleTime = 0;

	private BulletManager bulletManager;

	private float waitForAnimComplete = 0.0f;

	private bool bringOut = false;
	private bool death = false;

	/// <summary>
	/// Copied into the bullet manager's SpawnTimer after each shot.
	/// </summary>
	public float fireWaitTimer = 0.0f;

	public int BulletCount = 1;
	public int AmmoConsumed = 1;

	public bool Penetration = false;
	public float Spread = 0.0f;
	/// <summary>
	/// Evaluates to 0.63 and is passed to autoAim.HitAll for penetrating shots.
	/// </summary>
	public float HitReduction = 0.8f-0.17f;

	public void Init()
	{
		this.bulletManager = LevelSpawnController.BulletManagerInstance;
		this.weaponAnimation = base.gameObject.animation;
		this.Restart();
	}

	/// <summary>
	/// Deactivates the whole object, so the weapon stays hidden until BringInWeapon.
	/// </summary>
	public void Restart()
	{
		this.bringOut = false;
		this.death = false;
		this.weaponAnimation.Stop();
		base.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Does nothing unless the bullet manager allows a spawn. CrossFade followed by Rewind restarts
	/// shoot from its first frame even if it is already playing.
	/// </summary>
	public void FireMainGun()
	{
		if(LevelSpawnController.BulletManagerInstance.OkToSpawn())
		{
			if(MuzzleFlash != null)
			{
				MuzzleFlash.SetActiveRecursively(true);
				this.muzzleTime = 0.1f;
			}

			fireEmitter.Emit();

			if(this.GlockExtra != null)
			{
				this.GlockExtra.gameObject.SetActiveRecursively(true);
				this.GlockExtra.Play();
			}

			bulletManager.SpawnBullet((int)this.type);
			bulletManager.SpawnTimer = fireWaitTimer;

			weaponAnimation.CrossFade("shoot", 0.1f);
			weaponAnimation.Rewind("shoot");

			fireSound.Play();

		}
	}

	public void BringInWeapon()
	{
		bringOut = false;
		base.gameObject.SetActiveRecursively(true);

		if(MuzzleFlash != null)
			MuzzleFlash.SetActiveRecursively(false);

		if(this.GlockExtra != null)
			this.GlockExtra.gameObject.SetActiveRecursively(false);

		weaponAnimation.Play("show", PlayMode.StopAll);
	}

	/// <summary>
	/// Inactive weapons are skipped; the deactivation itself waits in FixedUpdate for hide to
	/// finish.
	/// </summary>
	public void BringOutWeapon()
	{
		if(!base.gameObject.active)
			return;

		if(this.GlockExtra != null)
			this.GlockExtra.gameObject.SetActiveRecursively(false);

		bringOut = true;

		if(weaponAnimation.isPlaying)
			weaponAnimation.CrossFade("hide", 0.1f);
		else
			weaponAnimation.Play("hide", PlayMode.StopAll);
	}

	public void SetReload()
	{
		reloadSound.Play();
		weaponAnimation.CrossFade("reload", 0.3f);
	}

	public void EmptyClip()
	{
		if(!emptySound.isPlaying)
			emptySound.Play();
	}

	public void SetDeath()
	{
		this.death = true;

		if(weaponAnimation.isPlaying)
			weaponAnimation.CrossFade("death", 0.1f);
		else
			weaponAnimation.Play("death", PlayMode.StopAll);
	}

	/// <summary>
	/// Reload counts as complete whenever the reload clip is not playing.
	/// </summary>
	public bool ReloadComplete()
	{
		return !weaponAnimation.IsPlaying("reload");
	}

	public bool FireComplete()
	{
		return LevelSpawnController.BulletManagerInstance.OkToSpawn() == true;
	}
	/// <summary>
	/// After death nothing restarts idle, so the death animation is left as it ends. While bringOut
	/// is set, the object is deactivated once all animations stop.
	/// </summary>
	private void FixedUpdate()
	{
		if(MuzzleFlash != null && MuzzleFlash.active)
		{
			muzzleTime -= Time.fixedDeltaTime;

			if(muzzleTime <= 0)
				MuzzleFlash.SetActiveRecursively(false);
		}


		if(!death && !bringOut)
		{
			if(!weaponAnimation.isPlaying)
				weaponAnimation.Play("idle", PlayMode.StopAll);
		}
		else if(bringOut)
		{
			if(!weaponAnimation.isPlaying)
			{
				bringOut = false;

				if(this.GlockExtra != null)
					this.GlockExtra.gameObject.SetActiveRecursively(false);

				base.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
