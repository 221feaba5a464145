/*
 * Decides when killed enemies leave pickups, and keeps fixed pools of pickup objects to show them.
 * Start creates MaxActive instances per drop type plus single special pickups, then Restart clears
 * everything. Drop compares the drop share achieved this wave with dropRate, rolls a chance, takes
 * the next type from a shuffled list and rerolls ammo for weapons the player lacks. FixedUpdate
 * lowers dropRate on each new wave and, every 30 seconds, offers a player with no ammo a special
 * ammo pickup at a fixed spot.
 */
using UnityEngine;

public class DropManager : MonoBehaviour
{
	const int MaxActive = 5;
			
	public GameObject dropLargeHealth;
	
	public GameObject key;
	
	//THe order of these drops matter, the droplist contains indexes to this array
	public GameObject[] drops;
	/// <summary>
	/// For each type, this is the slot where the next search for an inactive pool item starts.
	/// </summary>
	private int[] currentActive = new int[(int)DropTypes.Count];
	/// <summary>
	/// Start requires drops to hold at least one prefab per DropTypes entry, in enum order.
	/// </summary>
	private Drop[,] dropItems = new Drop[(int)DropTypes.Count,MaxActive];
	
	private Drop largeHealthPack = new Drop();
	private Drop dropAmmoRifle = new Drop();
	private Drop dropAmmoGlock = new Drop();
	private Drop dropAmmoNailgun = new Drop();
	private Drop dropKey = new Drop();
	
	public int[] DropTypesInWaves;
	private int[] dropList;
	
	public float DropRateStart;
	public float dropRateWave;
	
	private float dropRate;
	
	private int currentWave;

	private int droppedItems;
	private int currentDropped;
	private int dropTries;
	private int failedDrops;
	private int dropModifier;
	
	private float spawnExtraTimer;
	
	public Transform DropPosLargeHealth;
	public Transform DropPosGlock;
	public Transform DropPosRifle;
	public Transform DropPosNailgun;
	public Transform DropPosKey;
	
	private int rndFailSafeCounter = 0;
	private const int rndFailSafeCap = 5;
	
	private PlayerInformation playerInformation;
	private LevelGlobalSettings globalSettings;
	void Awake ()
	{
		playerInformation = LevelSpawnController.PlayerInformationInstance;
		globalSettings = LevelSpawnController.GlobalLevelInstance;
	}
	
	void Start ()
	{
		for(int dropType = 0; dropType < (int)DropTypes.Count; dropType++)
		{
			for(int dropItem = 0; dropItem < MaxActive; dropItem++)
			{
				dropItems[dropType, dropItem] = new Drop();
				dropItems[dropType, dropItem].Init((GameObject)Instantiate(drops[dropType]), (DropTypes)dropType, dropItem);
			}
			currentActive[dropType] = 0;
		}
		
		largeHealthPack.Init((GameObject)Instantiate(dropLargeHealth), DropTypes.LargeHealth, 0);
		dropAmmoRifle.Init((GameObject)Instantiate(drops[(int)DropTypes.AmmoRifle]), DropTypes.DropRifleSpecial, 0);
		dropAmmoGlock.Init((GameObject)Instantiate(drops[(int)DropTypes.AmmoGlock]), DropTypes.DropGlockSpecial, 0);
		dropAmmoNailgun.Init((GameObject)Instantiate(drops[(int)DropTypes.AmmoNailgun]), DropTypes.DropNailgunSpecial, 0);
		dropKey.Init((GameObject)Instantiate(key), DropTypes.DropKey, 0);
				
		Restart();
	}
	
	public void Restart()
	{
		spawnExtraTimer = 30.0f;
		currentDropped = 0;
		dropTries = 0;
		failedDrops = 0;
		dropModifier = 0;
		dropRate = DropRateStart;
		
		GenerateNewDropList();

		for(int i = 0; i < currentActive.Length; i++)
		{
			currentActive[i] = 0;
		}
		InactivateAmmoGlock();
		InactivateAmmoRifle();
		InactivateAmmoNailgun();
		InactivateKey();
		InactivateLargeHealth();
		for(int dropType = 0; dropType < (int)DropTypes.Count; dropType++)
		{
			for(int dropItem = 0; dropItem < MaxActive; dropItem++)
			{
				InactivateItem(dropType, dropItem);
			}
		}
		// If the level's wave is not zero, the next FixedUpdate treats it as a new wave and lowers
		// dropRate.
		currentWave = 0;
	}
	
	private void GenerateNewDropList()
	{
		// Gives each of the first four types five copies; the list length is their sum, 20, and it
		// is fixed on first use.
		int[] tempGeneratedDrop = new int[(int)DropTypes.Count];
		tempGeneratedDrop[0] = 5;
		tempGeneratedDrop[1] = 5;
		tempGeneratedDrop[2] = 5;
		tempGeneratedDrop[3] = 5;
		
		if(dropList == null)
		{
			int totalDrops = 0;
			for(int i = 0; i < (int)DropTypes.Count; i++)
			{
				totalDrops += tempGeneratedDrop[i];
			}
			dropList = new int[totalDrops];
		}
		
		for(int i = 0; i < dropList.Length; i++)
		{
		    int dropFailSafe = 0;
			// Random.Range with ints excludes 12, so the start index is 0..11 folded into the type
			// range. When that type is used up, the loop steps to the next type, at most five
			// times.
			int dropIndex = Random.Range(0, 12);
			dropIndex %= (int)DropTypes.Count;
			while(tempGeneratedDrop[dropIndex] <= 0  && dropFailSafe++ <= 4)
			{
				dropIndex += 1;
				dropIndex %= (int)DropTypes.Count;
			}
			tempGeneratedDrop[dropIndex] -= 1;
			dropList[i] = dropIndex;
		}
		droppedItems = 0;
	}
	
	/// <summary>
	/// Resets to a fixed rate of 70 rather than DropRateStart, and leaves dropModifier and
	/// failedDrops as they are.
	/// </summary>
	public void RestartWaves()
	{
		dropRate = 70.0f;
		currentDropped = 0;
		dropTries = 0;
		
		GenerateNewDropList();
	}
	
	public void InactivateAmmoGlock()
	{
		dropAmmoGlock.Inactivate();
	}
	
	public void InactivateAmmoRifle()
	{
		dropAmmoRifle.Inactivate();

	}
	
	public void InactivateAmmoNailgun()
	{
		dropAmmoNailgun.Inactivate();
	}
	
	public void InactivateKey()
	{
		dropKey.Inactivate();	
	}
	
	public void InactivateLargeHealth()
	{
		largeHealthPack.Inactivate();
	}
	
	public void InactivateItem(int type, int index)
	{
        dropItems[type, index].Inactivate();
        currentActive[type] = 0;
 
	}
	
	public void Drop(Vector3 dropPosition, int increase)
	{
		int rand = Random.Range(0, 100);
	
		// This is the share of tries that dropped, in percent. Example: 3 drops from 10 tries
		// gives 30.
		float actual = currentDropped * 100f / Mathf.Max(1, dropTries);
		
		if(actual < dropRate)
		{
			// Each try below target raises the chance by 10 until a drop succeeds.
			dropModifier += 10;
		}
		
		// Example: dropRate 50, increase 3 and a modifier of 10 give 50 + 10 + 10 = 70; difficulty
		// 2 takes 5 off.
		int dropPercentage = (int)dropRate + Mathf.Max(0, (increase - 1) * 5) + dropModifier;
		if(globalSettings.Difficulty == 2)
		{
			dropPercentage -= 5;	
		}
		// No drop happens while the achieved share is at or above dropRate, whatever the roll.
		if(rand < dropPercentage && actual < dropRate)
		{	
			currentDropped++;
			if(droppedItems >= dropList.Length)
			{
				GenerateNewDropList();	
			}
			int dropIndex = dropList[droppedItems];
			droppedItems++;
			
			dropModifier = 0;
			failedDrops = 0;
			// Ammo for a weapon the player lacks is rerolled among indices 0 to 2; canUseDrop's
			// counter ends the loop after at most six checks.
			while(!canUseDrop(dropIndex))
			{
				dropIndex = convertDrop(dropIndex);
			}
			// Skips pool slots that are still showing. If all slots are busy from the cursor on,
			// no pickup appears, although the drop was counted.
			while(currentActive[dropIndex] < MaxActive && dropItems[dropIndex, currentActive[dropIndex]].IsActive())
			{
				currentActive[dropIndex]++;
			}

			if(currentActive[dropIndex] < MaxActive)
			{
				dropItems[dropIndex, currentActive[dropIndex]].Activate(dropPosition);
				currentActive[dropIndex]++;
			}
		}
		else
		{
			failedDrops++;
		}
		dropTries++;
	}
	
	private bool canUseDrop(int dropIndex)
	{
		// After five rejected checks in a row, the sixth is accepted whatever the weapon, so the
		// callers' reroll loops always end.
		if(++rndFailSafeCounter > rndFailSafeCap)
		{
			rndFailSafeCounter = 0;
			return true;//when all else fails, cap it at rndFailSafeCap rerolls
		}

		if(dropIndex == 0 && !playerInformation.HaveWeapon(PlayerInformation.Weapon.Glock))
		{
			return false;	
		}
		if(dropIndex == 1 && !playerInformation.HaveWeapon(PlayerInformation.Weapon.Rifle))
		{
			return false;	
		}
		if(dropIndex == 2 && !playerInformation.HaveWeapon(PlayerInformation.Weapon.Nailgun))
		{
			return false;	
		}
		rndFailSafeCounter = 0;
		return true;
	}
	
	private int convertDrop(int dropIndex)
	{
		// Picks 0, 1 or 2 at random and recurses until the pick differs from dropIndex; with an
		// input of 3 or more, the first pick always returns.
		int randomIndex = Random.Range(0, 3);
		int newIndex = dropIndex;
		switch(randomIndex)//remember to change Random.Range if you change the amount of possible drops
		{
		case 0:	newIndex = 0;break;
		case 2:	newIndex = 1;break;
		case 1:	newIndex = 2;break;
		default:	Debug.Log("Faulty number recieved: " + randomIndex);	newIndex = 0;break;
		}
		
		if(newIndex == dropIndex)
		{
			return convertDrop(newIndex);
		}
		else
		{
			return newIndex;
		}
	}
	
	public void ForceDrop(DropTypes type, Vector3 position)
	{
		int index = (int)type;
		// The key bypasses the pools and uses its single dedicated pickup.
		if(type == DropTypes.DropKey)
		{
			dropKey.Activate(position);
			return;
		}

		if(isDropAmmo(type))
		{
			while(!canUseDrop(index))
			{
				index = convertDrop(index);
			}
		}
		while(currentActive[index] < MaxActive && dropItems[index, currentActive[index]].IsActive())
		{
			currentActive[index]++;
		}

		if(currentActive[index] >= MaxActive)
		{
			return;
		}
		dropItems[index, currentActive[index]].Activate(position);
		currentActive[index]++;
	}
	
	private bool isDropAmmo(DropTypes type)
	{
		if(type == DropTypes.AmmoGlock)
		{
			return true;	
		}
		else if(type == DropTypes.AmmoNailgun)
		{
			return true;	
		}
		else if(type == DropTypes.AmmoRifle)
		{
			return true;	
		}
		return false;
	}
	
	public void SpawnExtraBullet()
	{
		if(LevelSpawnController.PlayerInformationInstance.NoAmmo())
		{
			// Starting at 3, which convertDrop never returns, lets the first pick be any of 0 to
			// 2.
			int dropIndex = 3;
			do
			{
				dropIndex = convertDrop(dropIndex);
			}
			while(!canUseDrop(dropIndex));
			// Indices 0 and 2 map to the Glock and nailgun pickups, and anything else maps to the
			// rifle; a pickup that is already visible is left in place.
			if(dropIndex == 0)
			{
				if(!dropAmmoGlock.IsActive())
					dropAmmoGlock.Activate(DropPosGlock.position);
			}
			else if(dropIndex == 2)
			{
				if(!dropAmmoNailgun.IsActive())
					dropAmmoNailgun.Activate(DropPosNailgun.position);
			}
			else
			{
				if(!dropAmmoRifle.IsActive())
					dropAmmoRifle.Activate(DropPosRifle.position);
			}
		}
	}
	
	public void SpawnKey()
	{
		if(!dropKey.IsActive())
			dropKey.Activate(DropPosKey.position);
	}
	
	public void SpawnLargeHealth()
	{
		if(!largeHealthPack.IsActive())
			largeHealthPack.Activate(DropPosLargeHealth.position);
	}
	public void FixedUpdate()
	{
		spawnExtraTimer -= Time.fixedDeltaTime;
		if(spawnExtraTimer < 0.0f)
		{
			spawnExtraTimer = 30.0f;
			
			SpawnExtraBullet();
		}
		
		// On a new wave, the drop counters restart and dropRate falls by dropRateWave, but not
		// below 30. Example: 70 with a step of 10 gives 60, 50, 40, then stays at 30.
		if(globalSettings.CurrentWave != currentWave)
		{
			currentWave = globalSettings.CurrentWave;
			currentDropped = 0;
			dropTries = 0;
			dropModifier = 0;
			dropRate -= dropRateWave;
			dropRate = Mathf.Max(dropRate, 30.0f);
		}
	}
}
