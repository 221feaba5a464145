using UnityEngine;

/// <summary>
/// Save system so the player can pick from the main menu to load the previous details
/// that were loaded last time the player managed to complete a game.
/// 
/// Stored data:
/// 	Player health
/// 	Player weapons
/// 	Player ammo
/// 	Level 
/// </summary>
public class SaveData {
	
	private static bool initialized = false;
	private static bool loaded = false;
	
	// Player save data 
	public static bool playerHasRifle;
	public static int playerHealth;
	public static int playerScore;
	public static int playerKey;
	public static int playerCurrentWeapon;
	public static int playerPreviousWeapon;
	public static int claimedWeapons;
	public static int difficulty;
	public static int levelID;
	public static string levelName;
	
	// Ammo
	public static int[] playerTotalAmmos;
	
	// Level Save data
	public static int levelCurrentRound;
	public static int levelTotalSpawned;
	public static int levelTotalKilled;
	public static int levelCurrentWave;
	
	private static string saveFileName = string.Empty;
	
	// Save version	
	private static int SAVE_VERSION = 3;

	/// <summary>
	/// Init this instance.
	/// 
	/// Needs to be called before any other method gets called.
	/// </summary>
	public static void Init()
	{
		if(!initialized)
		{
			initialized = true;
			
			saveFileName = Application.persistentDataPath + "/saveData.bin";
			playerTotalAmmos = new int[(int)PlayerInformation.Weapon.Count];
			
			Load();
		}
	}
	
	private static void Reset()
	{
		// Level save data
		levelCurrentRound = 0;
		levelTotalSpawned = 0;
		levelTotalKilled = 0;
		levelCurrentWave = 0;
		
		loaded = false;
	}
	
	/// <summary>
	/// Determines whether this instance has a loaded save.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has a loaded save; otherwise, <c>false</c>.
	/// </returns>
	public static bool SaveOK()
	{
		return loaded;
	}
	
	/// <summary>
	/// Determines whether this instance has a save.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance has a save; otherwise, <c>false</c>.
	/// </returns>
	private static bool SaveExist()
	{
		if(loaded)
		{
			return true;
		}
		
		return System.IO.File.Exists(saveFileName);
	}
	
	/// <summary>
	/// Unloads the save.
	/// </summary>
	public static void UnloadSave()
	{
		if(SaveExist())
		{
			System.IO.File.Delete(saveFileName);
		}
		
		Reset();
	}
	
	/// <summary>
	/// Save this instance.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if save completed successfully <c>false</c> otherwise.
	/// </returns>
	public static bool Save()
	{
		// Save data
		try
		{
			// Check if the player is dead, if dead, delete the save file (don't save)
			if(playerHealth <= 0)
			{
				UnloadSave();
				return false;
			}
			
			using System.IO.FileStream fs = new System.IO.FileStream(saveFileName, System.IO.FileMode.Create);
			System.IO.BinaryWriter write = new System.IO.BinaryWriter(fs);
			
			// Save version
			write.Write(SAVE_VERSION);
			
			// Player stats
			write.Write(claimedWeapons);
			write.Write(playerHealth);
			write.Write(playerScore);
			write.Write(playerKey);
			write.Write(playerCurrentWeapon);
			write.Write(playerPreviousWeapon);
			
			// Ammo
			for(int i = 0; i < playerTotalAmmos.Length; ++i)
			{
				write.Write(playerTotalAmmos[i]);
			}

			// Level save data
			write.Write(difficulty);
			write.Write(levelID);
			write.Write(levelName);
			write.Write(levelCurrentRound);
			write.Write(levelTotalSpawned);
			write.Write(levelTotalKilled);
			write.Write(levelCurrentWave);
			
			write.Close();
			loaded = true;
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Load the save.
	/// </summary>
	/// <returns>
	/// <c>true</c> if we loaded a save file, <c>false</c> otherwise.
	/// </returns>
	public static bool Load()
	{
		// Save data
		try
		{
			using System.IO.FileStream fs = new System.IO.FileStream(saveFileName, System.IO.FileMode.Open);
			System.IO.BinaryReader read = new System.IO.BinaryReader(fs);
			
			int version = 0;
			bool loaded = false;
			
			// Save version
			version = read.ReadInt32();
			switch(version)
			{
				case 1:
					loaded = LoadV1_0(read);
				break;
				
				case 2:
					loaded = LoadV2_0(read);
				break;
				
				case 3:
					loaded = LoadV3_0(read);
				break;

				default:
					Debug.LogError("Couldn't find a loader for the saved data");
				break;
			}
			
			read.Close();
			
			SaveData.loaded = loaded;
		}
		catch 
		{
			Debug.LogError("Load failed");
			SaveData.loaded = false;
		}
		
		return loaded;
	}
	
	private static bool LoadV1_0(System.IO.BinaryReader reader)
	{
		// Player stats
		playerHasRifle = reader.ReadBoolean();
		
		claimedWeapons = PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Glock);
		if(playerHasRifle)
		{
			claimedWeapons |= PlayerInformation.GetWeaponFlag(PlayerInformation.Weapon.Rifle);
		}
		
		playerHealth = reader.ReadInt32();
		playerScore = reader.ReadInt32();
		playerKey = reader.ReadInt32();
		playerCurrentWeapon = reader.ReadInt32();
		playerPreviousWeapon = reader.ReadInt32();
		
		for(int i = 0; i < playerTotalAmmos.Length; ++i)
		{
			playerTotalAmmos[i] = reader.ReadInt32();
		}

		// Level save data
		levelCurrentRound = reader.ReadInt32();
		levelTotalSpawned = reader.ReadInt32();
		levelTotalKilled = reader.ReadInt32();
		levelCurrentWave = reader.ReadInt32();

		levelName = "Level1";
		levelID = 0;
		difficulty = 1;
		
		return true;
	}

	private static bool LoadV2_0(System.IO.BinaryReader reader)
	{
		// Player stats
		claimedWeapons = reader.ReadInt32();
		
		playerHealth = reader.ReadInt32();
		playerScore = reader.ReadInt32();
		playerKey = reader.ReadInt32();
		playerCurrentWeapon = reader.ReadInt32();
		playerPreviousWeapon = reader.ReadInt32();
		
		for(int i = 0; i < playerTotalAmmos.Length; ++i)
		{
			playerTotalAmmos[i] = reader.ReadInt32();
		}

		// Level save data
		levelCurrentRound = reader.ReadInt32();
		levelTotalSpawned = reader.ReadInt32();
		levelTotalKilled = reader.ReadInt32();
		levelCurrentWave = reader.ReadInt32();
		
		levelName = "Level1";
		levelID = 0;
		difficulty = 1;
		
		return true;
	}
	
	private static bool LoadV3_0(System.IO.BinaryReader reader)
	{
		// Player stats
		claimedWeapons = reader.ReadInt32();
		
		playerHealth = reader.ReadInt32();
		playerScore = reader.ReadInt32();
		playerKey = reader.ReadInt32();
		playerCurrentWeapon = reader.ReadInt32();
		playerPreviousWeapon = reader.ReadInt32();
		
		for(int i = 0; i < playerTotalAmmos.Length; ++i)
		{
			playerTotalAmmos[i] = reader.ReadInt32();
		}
		
		difficulty = reader.ReadInt32();
		levelID = reader.ReadInt32();
		levelName = reader.ReadString();
		
		// Level save data
		levelCurrentRound = reader.ReadInt32();
		levelTotalSpawned = reader.ReadInt32();
		levelTotalKilled = reader.ReadInt32();
		levelCurrentWave = reader.ReadInt32();

		return true;
	}
}
