using UnityEngine;

public class PlayerInformation : MonoBehaviour {

	// Camera
	private CameraRotation cameraRotation = new CameraRotation();
	
	
	 // Leaderboards 
    public string[] Leaderboards =
	{
		"996596", // Prison outbreak Easy,
		"996606", // Prism outbreak Normal,
		"996616", // Prism outbreak Hard,
		"996596", // Prism upbreak Easy, 
		"996606", // Prism upbreak Normal,
		"996616"  // Prism upbreak Hard 
    };
		
	// Weapon Info
	public enum Weapon
	{
		Glock,
		Rifle,
		Nailgun,
		Count
	}	
	
	public static int GetWeaponFlag(Weapon type)
	{
		return (int)Mathf.Pow(2, (int)type);
	}
	
	
	public bool HaveWeapon(Weapon type)
	{
		return (this.ClaimedWeapons & GetWeaponFlag(type)) != 0;
	}
	
	// List Object - Player will get the script on the item collider 2D and get the items type with this class
	private ListObject listObject;
	
	public WeaponContainer[] container = new WeaponContainer[4];
	
	public Weapon currentWeapon;
	public int previousWeapon = -1;
	
	public bool GunHasBeenSwitched;
	public bool HasReloaded;
	public bool CannotFire;
	public bool HasFired;
	
	private SafeInt claimedWeapons = new SafeInt();
	public int ClaimedWeapons
	{
		get{ return claimedWeapons.Value; }
		set{ claimedWeapons.Value = value; }
	}
	
	private SafeInt currentHealth = new SafeInt();
	public int CurrentHealth
	{
		get{ return currentHealth.Value; }
		set{ currentHealth.Value = value; }
	}
	
	private SafeInt currentScore = new SafeInt();
	public int CurrentScore
	{
		get{ return currentScore.Value; }
		set{ currentScore.Value = value; }
	}
	
	private SafeInt key = new SafeInt();
	public int Key
	{
		get{ return key.Value; }
		set{ key.Value = value; }
	}
	
	// Tutorial Frases 
	public bool	UpdateWeaponInfo;
	public bool PlayerSpoke;
	public string frase;
	
	// Sounds
	public AudioSource pickupSound;
	
	// EZ GUI Stuff
	private EZGuiMessageHandler pickupHandler;
	private EZGuiMessageHandler hitHandler;
	
	// Player Hit Effect
	private PlayerHitEffects hitEffects;
	
	// Glboal Level Settings 
	private LevelGlobalSettings globalSettings;
	
	// Drop manager
	private DropManager dropManager;
	
	// Audio Manager
	private AudioManager audioManager;
	private AudioSource playerAudioSource;
	
	// Auto Aim
	public AutoAim autoAim;
	public Transform WeaponDummy;
	public Transform HitBox;
	
	// Cameras
	public Camera mainCamera;
	public Camera crosshairCamera;
	
	// Options
	public Options.General general;
	
	// Timer
	private bool	canChangeWeapon;
	private float	changeWeaponTimer;
	private const float ChangeTime = 0.5f;
	
	// Score Text 
	public SpriteText ScoreText;
	
	// Safe message
	private bool displaySafeMessage = true;
	
	// Constants 
	private const int DefaultHealth = 100;
	
	public string InRoom = string.Empty;
	
	// Various positions
	private Vector3 startPosition;
	private Quaternion startRotation;
	
	private Vector3 startPositionMainCam;
	private Quaternion startRotationMainCam;
	
	private Vector3 startPositionCrossCam;
	private Quaternion startRotationCrossCam;
	
	// Look
	public ZombieCabinFPC fpc;
	
	private AndroidInputManager androidInputManager;
	private XperiaPlay xperiaPlay;
	private PauseController pauseController;

	private bool playerIsDead;
	
	// Sync
	private bool syncCameras;
	
	/// Track the action in finger movements
	private bool fingerActionPerformed;
	
	/// <summary>
	/// Initializes the player component upon loading.
	/// </summary>
	public void Init()
	{
		// Grab singletons
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		xperiaPlay = androidInputManager.XperiaPlayInstace;
		pauseController = LevelSpawnController.PauseControllerInstance;
		
		// Grab the general options from the cabin script
		this.general = LevelSpawnController.OptionsInstance.general;
		
		ClaimedWeapons = GetWeaponFlag(Weapon.Glock);
		
		this.LoadWeaponry();
		
		this.globalSettings = LevelSpawnController.GlobalLevelInstance;
		this.dropManager = LevelSpawnController.DropManagerInstance;
		
		// Get Cameras 
		this.mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		this.crosshairCamera = GameObject.Find("CrosshairCamera").camera;
		
		// EZ GUI Stuff
		this.pickupHandler = new EZGuiMessageHandler();
		this.pickupHandler.Init(3, new Vector3(-13.9f, -18f, -9.09f),false);
		
		this.hitHandler = new EZGuiMessageHandler();
		this.hitHandler.Init(3, new Vector3(13.9f, -18f, -9.09f),true);
		
		// Hit effects
		this.hitEffects = new PlayerHitEffects();
		this.hitEffects.Init();
		
		// Auto Aim
		this.autoAim = new AutoAim();
		this.autoAim.Init(crosshairCamera, mainCamera, this.gameObject.transform);
		this.autoAim.SetCrosshair(LevelSpawnController.EZContentLoader.WeaponCrosshair[0] ,
												 HitBox.transform,
												 WeaponDummy);
		
		// Score Text
		this.ScoreText = LevelSpawnController.EZContentLoader.ScoreText;
		
		// Audio 
		this.audioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		
		// Player Audio Source
		GameObject playerBody = GameObject.FindGameObjectWithTag("Player");
		this.playerAudioSource = playerBody.audio; 
		
		// Grab positions
		this.startPosition = gameObject.transform.position;
		this.startRotation = gameObject.transform.rotation;
		
		// Cameras positions
		this.startPositionMainCam = this.mainCamera.transform.position;
		this.startRotationMainCam = this.mainCamera.transform.rotation;
		
		this.startPositionCrossCam = this.crosshairCamera.transform.position;
		this.startRotationCrossCam = this.crosshairCamera.transform.rotation;
		
		// Grab fpc
		this.fpc = this.gameObject.GetComponentInChildren<ZombieCabinFPC>();		
		
		Restart();
	}
	
	/// <summary>
	/// Restarts the player 
	/// </summary>
	public void Restart()
	{
		// Grab singletons
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		xperiaPlay = androidInputManager.XperiaPlayInstace;
		
		// The player always has the glock
		ClaimedWeapons = GetWeaponFlag(Weapon.Glock);
		
		// Load saved data
		if(SaveData.SaveOK())
		{
			GetDataFromSave();
		}
		else
		{
			Key = 0;
			CurrentScore = 0;
			CurrentHealth = DefaultHealth;
			currentWeapon = Weapon.Glock;
			ClaimedWeapons = GetWeaponFlag(Weapon.Glock);
			previousWeapon = -1;
			
			foreach(WeaponContainer container in this.container)
			{
				if(container != null)
				{
					container.Restart();
				}
			}	
		}
		
		// Reset fpc
		if(this.fpc != null)
		{
			this.fpc.Reset();
		}
		
		// Activate the crosshair camera
		this.crosshairCamera.enabled = true;
		
		ActivateGun();
		
		// Reset all the flags
		this.globalSettings.PlayerIsDead = false;
		this.playerIsDead = false;
		
		this.GunHasBeenSwitched = true;
		this.CannotFire = false;
		this.HasFired = false;
		this.HasReloaded = false;
		this.UpdateWeaponInfo = false;
		this.PlayerSpoke = false;
		
		// Get Damage of Weapon being used 
		SetWeaponDamage();
		
		// Update Score
		UpdateScore();
		
		// Reset EZ GUI messages
		if(pickupHandler != null)
		{
			pickupHandler.Restart();
		}
		if(hitHandler != null)
		{
			hitHandler.Restart();
		}
		if(hitEffects != null)
		{
			hitEffects.Restart();
		}
		
		GameObject playerBody = GameObject.FindGameObjectWithTag("Player");
		playerBody.active = true;
		
		SyncCameras();
		this.syncCameras = true;
	}
	
	void SyncCameras()
	{
		syncCameras = false;
		
		// Reset positions
		gameObject.transform.position 	= this.startPosition;
		gameObject.transform.rotation	= this.startRotation;
		
		// Cameras
		this.mainCamera.transform.position = this.startPositionMainCam;
		this.mainCamera.transform.rotation = this.startRotationMainCam;
		
		this.crosshairCamera.transform.position = this.startPositionCrossCam;
		this.crosshairCamera.transform.rotation = this.startRotationCrossCam;
		
		// Camera interpolation rotation
		cameraRotation = new CameraRotation();
		
		// Auto aim
		this.autoAim.Restart();
	}
	
	/// <summary>
	/// Stores the data in save.
	/// </summary>
	public void StoreDataInSave()
	{
		SaveData.claimedWeapons = this.ClaimedWeapons;
		SaveData.playerHealth = this.CurrentHealth;
		SaveData.playerScore = this.CurrentScore;
		SaveData.playerKey = this.Key;
		SaveData.playerCurrentWeapon = (int)this.currentWeapon;
		SaveData.playerPreviousWeapon = this.previousWeapon;
		
		if(SaveData.playerTotalAmmos == null)
		{
			SaveData.playerTotalAmmos = new int[(int)Weapon.Count];
		}
		
		for(int i = 0; i < (int)Weapon.Count; ++i)
		{
			SaveData.playerTotalAmmos[i] = this.container[i].Ammo.TotalAmmo();
		}
	}
	
	/// <summary>
	/// Gets the data from save.
	/// </summary>
	private void GetDataFromSave()
	{
		// Save OK
		if(!SaveData.SaveOK())
		{
			return;
		}
		
		this.ClaimedWeapons = SaveData.claimedWeapons;
		this.CurrentHealth = SaveData.playerHealth;
		this.CurrentScore = SaveData.playerScore;
		this.Key = SaveData.playerKey;
		this.currentWeapon = (Weapon)SaveData.playerCurrentWeapon;
		this.previousWeapon = SaveData.playerPreviousWeapon;
		
		for(int i = 0; i < (int)Weapon.Count; ++i)
		{
			int totalAmmo = SaveData.playerTotalAmmos[i];
			int clipBullets = Mathf.Min(totalAmmo, container[i].Ammo.ClipSize);
			int bullets = totalAmmo - clipBullets;
			
			this.container[i].Ammo.CurrentAmmo = bullets;
			this.container[i].Ammo.CurrentClip = clipBullets;
		}
	}

	/// <summary>
	/// Loads the weaponry.
	/// </summary>
	private void LoadWeaponry()
	{
		// Load WeaponInfo for each type of weapon available.
		// The container will contain a number of ammo and a weapon clip 
		// The ammo and the clip size depend of the type of weapon we have. 
		
		// Glock 
		this.container[0] = new WeaponContainer();
		this.container[0].InitAmmo(17, 17, 17, 120, 25, "9MM X25");
		
		// Rifle
		this.container[1] = new WeaponContainer();
		this.container[1].InitAmmo(8, 0, 8, 60, 12, "RIFLE X12");
		
		// Nailgun
		this.container[2] = new WeaponContainer();
		this.container[2].InitAmmo(50, 0, 50, 150, 50, "NAILGUN X50");
		
		
		// Find the weapons in the scene, the weapons run as game objects with a weapon collider tag
		GameObject[] weapons = GameObject.FindGameObjectsWithTag("Weapon");
		int containerIndex = 0;
		
		for(int i = 0; i < weapons.Length; ++i)
		{
			if(weapons[i].name == "Gun01")
			{
				containerIndex = 0;
			}
			else if(weapons[i].name == "Gun02")
			{
				containerIndex = 1;
			}
			else
			{
				containerIndex = 2;
			}
			
			// Weapon 0 is Glock 
			// Weapon 1 is Rifle
			// Weapon 2 is Nailgun
			this.container[containerIndex].Init(weapons[i], this);
		}
		
	}
	
	/// <summary>
	/// Activates the gun.
	/// </summary>
	private void ActivateGun()
	{
		// We set up the active weapon 
		this.container[(int)this.currentWeapon].Activate();
		
		// If we have a previous weapon we set that weapon to the backup and then deactivate the current weapon 
		if(this.previousWeapon != -1)
		{
			this.container[this.previousWeapon].SetInactive();
		}
		
	}
	
	/// <summary>
	/// Gets the weapon damage.
	/// </summary>
	public void SetWeaponDamage()
	{	
		// Get the weapon that we are currently using now and set the weapon damage.
		if(this.currentWeapon == Weapon.Glock)
		{
			this.autoAim.SetWeaponDamage(30, 5);
		}
		else if(this.currentWeapon == Weapon.Rifle)
		{
			this.autoAim.SetWeaponDamage(160, 20);
		}
		else if(this.currentWeapon == Weapon.Nailgun)
		{
			this.autoAim.SetWeaponDamage(8, 5);
		}

	}
	
	/// <summary>
	/// Changes to the next claimed weapon in the given direction (1 or -1).
	/// </summary>
	public void ChangeWeapon(int direction)
	{
		if(!canChangeWeapon)
		{
			return;
		}
		
		for(int i = 1; i < (int)Weapon.Count; ++i)
		{
			int newWeaponIndex = ((int)this.currentWeapon + i * direction) % (int)Weapon.Count;
			if(newWeaponIndex < 0)
			{
				newWeaponIndex += (int)Weapon.Count;
			}
			
			if(HaveWeapon((Weapon)newWeaponIndex))
			{
				ChangeWeapon((Weapon)newWeaponIndex);
				break;
			}
		}
	}
	
	public void ChangeWeapon(Weapon type)
	{
		canChangeWeapon = false;
		changeWeaponTimer = ChangeTime;
		
		this.previousWeapon = (int)this.currentWeapon;
		this.currentWeapon = type;
		
		ActivateGun();
		
		// Change the damage 
		SetWeaponDamage();
		
		this.GunHasBeenSwitched = true;
		
		// Register 
		LevelSpawnController.ChallengeTrackerInstance.RegisterWeaponChange(type.ToString());
	}
	
	/// <summary>
	/// This method will give the player the Input section of the player and there the player will get access
	/// to the finger gestures. Where there is a a far finger gesture movement on the screen the game will 
	/// consider this as a move over the screen hence the player will be able to reload a bullet or change
	/// the gun.
	/// </summary>
	/// <param name='ptr'>
	/// Ptr.
	/// </param>
	public void ButtonInput(ref POINTER_INFO ptr)
	{
		// If player is dead, don't take input
		if(playerIsDead)
		{
			return;
		}
					
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			// this variable will store the horizontal distance
			
			float deltaPos 		= ptr.devicePos.x - ptr.origPos.x;
			
			bool swipe 			= Vector3.Distance(ptr.origPos, ptr.devicePos) > 10;
				
			// if there was a swipe the player might want to change the 
			// gun here we check if the movement was to the left or to the right
			if (swipe)
			{					
				// check weather the swipe was left or right
				if (deltaPos < 0)
				{
					deltaPos = -1;
				}
				else
				{
					deltaPos = 1;
				}
						
				// change the current weapon to the left or right of the current gun
				ChangeWeapon((int)deltaPos);
				fingerActionPerformed = true;
			}			
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			ReloadWeapon();
			fingerActionPerformed = true;
		}
		
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			if(!fingerActionPerformed)
			{
				ReloadWeapon();
			}
			fingerActionPerformed = false;
		}
	}
		
	/// <summary>
	/// Takes the damage.
	/// </summary>
	/// <param name='amountToLose'>
	/// Amount to lose.
	/// </param>		
	public void TakeDamage(int amountToLose, Vector3 direction)
	{				
		// the player doesn't lose damage anymore if already dead.
		if(CurrentHealth <= 0)
		{
			return;
		}
		
		if(direction.sqrMagnitude != 0)
		{
			direction.Normalize();
		}
		
		Vector3 playerFront = Quaternion.AngleAxis(-12, Vector3.up) * transform.forward;
		
		playerFront.y = 0;
		if(playerFront.sqrMagnitude != 0)
		{
			playerFront.Normalize();
		}
		
		direction.y = 0;
		
		float frontDot = Vector3.Dot(playerFront, -direction);
		if(Mathf.Abs(frontDot) >= 0.5f)
		{
			// One of the heads, either front or back
			if(frontDot > 0)
			{
				playerFront = Vector3.back;
			}
			else
			{
				playerFront = Vector3.forward;
			}
		}
		else
		{
			// Find out of the direction is right or left
			float playerFrontAngle = Mathf.Atan2(playerFront.z, playerFront.x);
			float directionAngle = Mathf.Atan2(-direction.z, -direction.x);
			
			if(playerFrontAngle < 0)
			{
				playerFrontAngle += 2 * Mathf.PI;
			}
						
			if(directionAngle < 0)
			{
				directionAngle += 2 * Mathf.PI;
			}
			
			directionAngle -= playerFrontAngle;
			if(directionAngle < 0)
			{
				directionAngle += 2 * Mathf.PI;
			}
						
			if(directionAngle <= Mathf.PI)
			{
				playerFront = Vector3.left;
			}
			else
			{
				playerFront = Vector3.right;
			}
		}
		
		hitEffects.Hit(playerFront);
		
		if (general.Vibrate)
			iPhoneUtils.Vibrate();
		
		// if health becomes below 0 the player is out of the game
		CurrentHealth -= amountToLose;
		if(CurrentHealth <= 0)
		{
			this.playerIsDead = true;
			container[(int)currentWeapon].SetDeath();
			
			this.crosshairCamera.enabled = false;
			
			cameraRotation.SetEndPosition(gameObject.transform, new Vector3(0f, 1f, 0f));
			
			this.audioManager.PlayPackage("PlayerDeath", playerAudioSource);
			
			SendHighscore();
		}
		else
		{
			this.audioManager.PlayPackage("PlayerPain", playerAudioSource);
			
			// Register damage amount
			LevelSpawnController.ChallengeTrackerInstance.RegisterDamageTaken("Zombie", amountToLose);
			Debug.Log("Damage Recieved : " + amountToLose);
		}
	}
	
	/// <summary>
	/// Updates the score and shows in the UI component.
	/// </summary>
	public void UpdateScore()
	{
		string scoreString = this.CurrentScore.ToString();
		scoreString = scoreString.PadLeft(8, '0');
		
		// Update score in the EZ GUI text object
		ScoreText.Text = "SCORE: " + scoreString;
	}
	
	
	/// <summary>
	/// Sends the highscore.
	/// </summary>
	private void SendHighscore()
	{
		int leaderboardIndex = getLeaderboardIndex(globalSettings.LevelID, globalSettings.Difficulty);
		string leaderboardID = Leaderboards[leaderboardIndex];
		OpenFeint_Wrapper.UpdateScore(leaderboardID, this.CurrentScore);
	}
	
	private int getLeaderboardIndex(int level, int difficulty)
	{
		int index = difficulty;
		index += level * 3;
		
		return index;
	}
	
	/// <summary>
	/// Fire this instance from a current weapon.
	/// </summary>
	public void Fire()
	{
		int totalAmmo 	= this.container[(int)this.currentWeapon].Ammo.TotalAmmo();
		
		if (totalAmmo == 0)
		{
			int prevTotalAmmo = 0;
			if(previousWeapon != -1)
			{
				prevTotalAmmo = this.container[previousWeapon].Ammo.TotalAmmo();
			}

			if(prevTotalAmmo == 0)
			{
				// Iterate through all the weapons and get the non empty one
				for(int i = 1; i < (int)Weapon.Count; ++i)
				{
					int newWeaponIndex = ((int)this.currentWeapon + i) % (int)Weapon.Count;
					if(HaveWeapon((Weapon)newWeaponIndex) && this.container[newWeaponIndex].Ammo.TotalAmmo() > 0)
					{
						ChangeWeapon((Weapon)newWeaponIndex);
						break;
					}
				}
			}
			else
				ChangeWeapon((Weapon)this.previousWeapon);
		}
		else
		{
			this.container[(int)this.currentWeapon].Fire();
		}
	}
	
	/// <summary>
	/// Reloads the weapon.
	/// </summary>
	public void  ReloadWeapon()
	{
		this.container[(int)this.currentWeapon].ReloadWeapon();
	}
	
	/// <summary>
	/// Loses ammo.
	/// </summary>
	public void LoseAmmo(int type)
	{
		this.container[type].LoseAmmo();
	}
	
	/// <summary>
	/// Gets the current health.
	/// </summary>
	/// <returns>
	/// The current health.
	/// </returns>
	public int GetCurrentHealth()
	{
		return this.CurrentHealth;
	}

	/// <summary>
	/// Gets the current ammo.
	/// </summary>
	/// <returns>
	/// The current ammo.
	/// </returns>
	public int GetCurrentAmmo()
	{
		return this.container[(int)this.currentWeapon].Ammo.CurrentAmmo;
	}

	/// <summary>
	/// Gets the current clip.
	/// </summary>
	/// <returns>
	/// The current clip.
	/// </returns>
	public int GetCurrentClip()
	{
		return this.container[(int)this.currentWeapon].Ammo.CurrentClip;
	}
	
	/// <summary>
	/// Noes the ammo.
	/// </summary>
	/// <returns>
	/// No ammo in all containers.
	/// </returns>
	public bool NoAmmo()
	{
		// Go through all containers that you have, have ammo?
		// we either have it, have some bullets or we don't.
		for(int i = 0; i < (int) Weapon.Count; ++i)
		{
			if(HaveWeapon((Weapon)i) && this.container[i].Ammo.TotalAmmo() > 0)
			{
				return false;
			}
		}		
		return true;
	}
	
	/// <summary>
	/// Speaks the frase.
	/// </summary>
	/// <param name='frase'>
	/// Frase.
	/// </param>
	public void SpeakFrase(string frase)
	{
		this.PlayerSpoke = true;
		this.frase = frase;
	}
		
	/// <summary>
	/// Adds the message using Hit EZ GUI component and sets it where the player has 
	/// to lock the crosshair to get a pickup
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	public void AddMessageHit(string text)
	{
		hitHandler.AddMessage(text);
	}
	
	/// <summary>
	/// Adds the message using AddMessage EZ GUI component and sets it where the player can
	/// the object just by getting close and overlapping it.
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	public void AddMessage(string text)
	{
		pickupHandler.AddMessage(text);
	}
	
	/// <summary>
	/// Adds the special.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	public void AddSpecial(int type)
	{
		// Medium and small items
		if(type == (int)DropTypes.Health || type == (int)DropTypes.LargeHealth)
		{
			AddHealth(type);			
		}
		else if (type == (int)DropTypes.DropGlockSpecial)
		{
			PickupSpecial("9MM X20");
			this.container[0].AddDrop();
			dropManager.InactivateAmmoGlock();
		}
		else if(type == (int)DropTypes.DropRifleSpecial)
		{
			PickupSpecial("RIFLE X12");
			this.container[1].AddDrop();
			dropManager.InactivateAmmoRifle();
		}
		else if(type == (int)DropTypes.DropNailgunSpecial)
		{
			PickupSpecial("NAILGUN X50");
			this.container[2].AddDrop();
			dropManager.InactivateAmmoNailgun();
		}
		else if(type == (int)DropTypes.DropKey)
		{
			// Key 
			// Set Key to be 1 from 0 
			PickupSpecial("KEY PICKED UP");
			this.Key = 1;
			dropManager.InactivateKey();
		}
	}
	
	/// <summary>
	/// Adds the medikit health to the player
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	private void AddHealth(int type)
	{
		int maxHealth = DefaultHealth + LevelSpawnController.ChallengeTrackerInstance.GetHealthBonus(DefaultHealth);
		if(this.CurrentHealth < maxHealth)
		{
			if(type == (int)DropTypes.Health)
			{
				this.CurrentHealth += 30 + LevelSpawnController.ChallengeTrackerInstance.GetHealBonus(30);
				this.CurrentHealth = Mathf.Min(this.CurrentHealth, maxHealth);
				PickupSpecial("SMALL HEALTH PACK");
				
				dropManager.InactivateItem(listObject.Type, listObject.Index);
			}
			else
			{
				this.CurrentHealth = maxHealth;
				PickupSpecial("LARGE HEALTH PACK");
				
				LevelSpawnController.ChallengeTrackerInstance.RegisterItemUse("Large_MedKit", 1);
				
				dropManager.InactivateLargeHealth();
			}
			
			LevelSpawnController.ChallengeTrackerInstance.RegisterItemUse("MedKit", 1);
		}
	}
	
	/// <summary>
	/// Other code required for medic kit and special items once picked up
	/// </summary>
	/// <param name='itemText'>
	/// Item text.
	/// </param>
	private void PickupSpecial(string itemText)
	{
		if(!this.pickupSound.isPlaying)
		{
			this.pickupSound.Play();
		}
		
		this.UpdateWeaponInfo = true;
		pickupHandler.AddMessage(itemText);
	}	
	
	// Utilities
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Item")
		{
			// Grab item type
			this.listObject = other.gameObject.GetComponent<ListObject>();
			int type = listObject.Type;
			
			if(type > (int)DropTypes.AmmoNailgun)
			{
				this.AddSpecial(type);
			}
			else if(container[type].AddDrop())
			{
				PickupSpecial(container[type].PickupText);
				
				dropManager.InactivateItem(listObject.Type, listObject.Index);
			}
		}
		else if(other.tag == "Safe")
		{
			// Pickup rifle from case,...
			if(this.Key == 0 && !HaveWeapon(Weapon.Rifle))
			{
				LevelSpawnController.AudioControllerInstance.PlaySafeSound(false);
				
				// if player is close to the case and looking at it, the case opens
				Vector3 direction =  new Vector3(base.transform.forward.x, 0, base.transform.forward.z); 
				Vector3 safePos =  new Vector3(-1, 0, 0); 
				
				bool viewingSafe = Vector2.Dot(safePos, direction) > 0.7f;
				
				if(this.displaySafeMessage && viewingSafe)
				{
					pickupHandler.AddMessage("YOU NEED A KEY");
					this.displaySafeMessage = false;
				}
			}
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if(other.tag == "Untagged")
			return;
		
		else if (other.tag == "Safe" && !HaveWeapon(Weapon.Rifle))
		{
			SafeOpenYourself safeOpen = other.GetComponent<SafeOpenYourself>();
			
			// if player is close to the case and looking at it, the case opens
			Vector3 direction =  new Vector3(base.transform.forward.x, 0, base.transform.forward.z); 
			Vector3 safePos =  new Vector3(-1, 0, 0); 
			
			bool viewingSafe = Vector2.Dot(safePos, direction) > 0.7f;
			
			if(viewingSafe && this.Key > 0)
			{
				if(safeOpen.IsOpen)
				{
					this.Key = 0;
					this.ClaimedWeapons |= GetWeaponFlag(Weapon.Rifle);
	
					other.GetComponent<SafeOpenYourself>().Open();
					PickupSpecial("RIFLE CLAIMED");
					
					ChangeWeapon(Weapon.Rifle);
					
					// Close safe
					safeOpen.RemoveRifle();
				}
				else if(!safeOpen.OpenSafe)
				{
					safeOpen.Open();
				}
			}
		}
		else if(other.tag == "Nailgun" && !HaveWeapon(Weapon.Nailgun))
		{		
			Vector3 viewingVector = other.gameObject.transform.position - base.transform.position;

			bool viewingNailgun = Vector3.Dot(viewingVector.normalized, base.transform.forward) > 0.7f;
			
			if(viewingNailgun) // We are close to the nailgun
			{
				// Pickup nailgun 
				this.ClaimedWeapons |= GetWeaponFlag(Weapon.Nailgun);
				PickupSpecial("NAILGUN CLAIMED");
				
				ChangeWeapon(Weapon.Nailgun);
				
				// Remove nailgun 
				other.gameObject.active = false;
			}
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag == "Safe")
		{
			displaySafeMessage = true;
		}
	}
	
	// Update	
	private void FixedUpdate()
	{
		if(!canChangeWeapon)
		{
			changeWeaponTimer -= Time.deltaTime;
			if(changeWeaponTimer <= 0)
			{
				canChangeWeapon = true;
			}
		}
		
		float deltaTime = Time.fixedDeltaTime;
		
		if(this.syncCameras)
		{
			this.playerIsDead = false;
			
			SyncCameras();
		}
		
		if(this.playerIsDead && this.cameraRotation.Update(gameObject.transform))
		{
			LevelSpawnController.GlobalLevelInstance.PlayerIsDead = true; 
			LevelSpawnController.GlobalLevelInstance.ShowGameOver = true;
		}
		
		pickupHandler.UpdateMessages(deltaTime);
		hitHandler.UpdateMessages(deltaTime);
		hitEffects.Update();
	}
	
	void Update()
	{
		if(pauseController.Paused)
		{
			return;
		}
		
		if(androidInputManager.IsXperiaPlay && androidInputManager.IsNavigationVisible && xperiaPlay.LShoulderDown)
		{
			this.ChangeWeapon(1);
		}
		
		if(androidInputManager.IsXperiaPlay && androidInputManager.IsNavigationVisible && xperiaPlay.XUp)
		{
			this.ReloadWeapon();
		}
	}
}
