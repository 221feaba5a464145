/*
 * Pools enemies by type. StartupEnemyManager instantiates BufferSpawnMax copies of each prefab
 * into a [type, slot] grid. The ActivateEnemy overloads hand out the first inactive slot and count
 * the spawn in the level settings. Init must run before any other call, since the grid and the
 * per-type index array are created there. Restart and InactivateEnemy return slots to the pool.
 */
using System;
using UnityEngine;

/// <summary>
/// This is the factory class for enemies
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public enum EnemyTypes
	{
		FirstNormal = 0,
		SecondNormal = 1,
		Burned = 2,
		Ghoul = 3,
		Fat = 4,
		Count = 5,
	}
	
	/// <summary>
	/// Slots per enemy type, and also the number of instances created for each prefab.
	/// </summary>
	public const int BufferSpawnMax = 6;

	Enemy[,] enemies;
	int[] currentActive;
	
	public UnityEngine.Object[] enemyPrefabs;


	LevelGlobalSettings globalSettings;

	void Awake()
	{
		globalSettings = LevelSpawnController.GlobalLevelInstance;
	}

	// Use this for initialization
	void Start ()
	{}

	public void Restart()
	{
		for(int type = 0; type < (int)EnemyTypes.Count; ++type)
		{
			for(int enemyIndex = 0; enemyIndex < BufferSpawnMax; ++enemyIndex)
			{
				this.InactivateEnemy(type, enemyIndex);
			}
		}
	}

	public int EnemyCount
	{
		get
		{
			int totalCount = 1;
			for(int i = 0; i < enemies.Rank; ++i)
			{
				totalCount *= enemies.GetLength(i);
			}
			return totalCount;
		}
	}

	public Enemy GetEnemy(int index)
	{
		int x = index % enemies.GetLength(1);
		int y = index / enemies.GetLength(1);
		
		return enemies[y, x];
	}

	public void Init()
	{	
		this.StartupEnemyManager((int)EnemyTypes.Count);	
	}

	public void StartupEnemyManager(int enemyTypes)
	{

		//a matrix of status objects
		enemies = new Enemy[enemyPrefabs.Length, BufferSpawnMax];
		

		//index of current active enemy
		currentActive = new int[enemyTypes];

		//initalize the array
		for(int i = 0; i < enemyTypes; ++i)
		{
			for(int j = 0; j < BufferSpawnMax; ++j)
			{
				enemies[i,j] = new Enemy();
			}
			currentActive[i] = 0;
		}

		for(int i = 0; i < enemyPrefabs.Length; ++i)
		{
			AddEnemyType(i, enemyPrefabs[i], BufferSpawnMax);
		}
	}

	public void AddEnemyType(int enemyType, UnityEngine.Object obj, int count)
	{
		if(enemyType >= enemies.Length)
		{
			Debug.Log("type larger than array exit");
		}

		for(int i = 0; i < count; i++)
		{
			enemies[enemyType,i].Init( (GameObject)GameObject.Instantiate(obj), enemyType, i);
		}
	}

	public void SafetyCheck()
	{
	}
	
	public int ActiveEnemies()
	{
		// Derived from the level counters rather than the pool, and floored at zero: 12 spawned
		// and 9 killed gives 3.
		return Mathf.Max(0, globalSettings.TotalSpawned - globalSettings.TotalKilled);
	}
	
	/// <summary>
	/// Start the most current enemy...
	/// </summary>
	public Enemy ActivateEnemy(int enemyType, bool miniBoss)
	{
		for(int i = 0; i < BufferSpawnMax; ++i)
		{
			Enemy enemy = enemies[enemyType, i];

			// AddEnemyType fills slots from 0 upward, so the first uninitialized slot ends the
			// scan with null.
			if(!enemy.Initialized()) return null;

			// The first inactive slot is reused. With all six active the loop ends and null is
			// returned, so callers must handle a full pool.
			if(!enemy.IsActive())
			{
				enemies[enemyType, i].Activate(miniBoss);
				globalSettings.TotalSpawned++;
				return enemies[enemyType, i];
			}
		}

		return null;

	}
	
	/// <summary>
	/// Start the most current enemy...
	/// </summary>
	public Enemy ActivateEnemy(int enemyType, int startRoute, int direction)
	{
		for(int i = 0; i < BufferSpawnMax; ++i)
		{
			Enemy enemy = enemies[enemyType, i];

			if(!enemy.Initialized()) return null;

			if(!enemy.IsActive())
			{
				enemies[enemyType, i].Activate(startRoute, direction);
				globalSettings.TotalSpawned++;
				return enemies[enemyType, i];
			}
		}

		return null;
	}
	
	public void InactivateEnemy(int type, int index)
	{
		// Remembers the slot last freed for this type.
		currentActive[type] = index;
		enemies[type, index].Inactivate();
	}

	
	public void Cheat()
	{
		for(int i = 0; i < (int)EnemyTypes.Count; ++i)
		{
			for(int j = 0; j < BufferSpawnMax; ++j)
			{
				Enemy enemy = enemies[i, j];

				if(!enemy.Initialized()) continue;

				// Only active enemies are hit, with 10000 damage and no score.
				if( enemy.IsActive())
				{
					enemies[i, j].EnemyStatus.HitByBullet(10000,0);
				}
			}
		}
	}
}
