/*
 * Holds an enemy's health, score value and death flag, and turns hits into WasHit or Death
 * messages on its own object. Initialize must run first. It leaves the enemy dead, so hits do
 * nothing until RestartEnemy rescales health for the current round and difficulty and restores the
 * normal materials.
 */
using System;
using UnityEngine;

/// <summary>
/// this is the data mono behavior associated with an enemy.
/// </summary>
public class EnemyStatus : MonoBehaviour 
{
	ListObject listObject;
	
	public int Score;
	public int Health;

	public String UnitName;

	int savedHealth;

	bool dead;
	
	public Material[] DiffuseMat;
	public Material[] TransMat;
	
	Color fadeColor;

	SkinnedMeshRenderer skinnedMeshRenderer;
	MeshRenderer meshRenderer;

	ListObject listObjectBullet;
	
	BulletManager bulletManager;
	LevelGlobalSettings globalSettings;

	GameObject myGameObject;
	
	public ParticleEmitter HitEmitter;
	
	public void Awake()
	{}
	
	public void Initialize()
	{
		myGameObject = base.gameObject;

		listObject = myGameObject.GetComponent<ListObject>();
		bulletManager = LevelSpawnController.BulletManagerInstance;
		globalSettings = LevelSpawnController.GlobalLevelInstance;

		dead = true;

		// Inspector health is the baseline that every RestartEnemy scales from.
		savedHealth = Health;
		InitMaterials();
	}	
	
	public void SetStartHealth(int health)
	{
		savedHealth = health;
		Health = health;
	}
	
	
	void InitMaterials()
	{
		skinnedMeshRenderer= myGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		// The mesh renderer is only looked up when a second diffuse material exists for it.
		if(DiffuseMat.Length > 1)
		{
			meshRenderer= myGameObject.GetComponentInChildren<MeshRenderer>();
		}
	}
	
	void ResetMaterials()
	{
		for(int i = 0; i < TransMat.Length; ++i)
		{
			fadeColor = TransMat[i].color;
			fadeColor.a = 1.0f;
			TransMat[i].color = fadeColor;
		}

		if( skinnedMeshRenderer != null)
		{
			skinnedMeshRenderer.material = DiffuseMat[0];
		}
		
		if( meshRenderer != null)
		{
			meshRenderer.material = DiffuseMat[1];
		}
	
	}
	
	public bool IsDead()
	{
		return dead;
	}
	
	public void RestartEnemy()
	{
		dead = false;
		
		// Health grows with the round and scales with difficulty. Base 100 at round 9 gives 100 ×
		// (log10 10 + 1) = 200. Difficulty 1 keeps 200, and difficulty 0 halves it to 100.
		Health = Mathf.RoundToInt(savedHealth * (Mathf.Log10(globalSettings.CurrentRound + 1) + 1) );
		Health = Mathf.RoundToInt(Health * (0.5f + (globalSettings.Difficulty * 0.5f) ));

		if(listObject != null)
		{
			listObject.DroppableItemType = DropTypes.None;
		}

		ResetMaterials();
	}

	public void SetListIndex(int enemyType, int index)
	{
		listObject.Index = index;
		listObject.Type = enemyType;
		listObject.DroppableItemType = DropTypes.None;
	}

	public int GetEnemyType()
	{
		return listObject.Type;
	}

	public int GetEnemyIndex()
	{
		return listObject.Index;
	}
	
	public void SetDroppableItemType(DropTypes type)
	{
		listObject.DroppableItemType = type;
	}
	
	public void EnemyWasHit(int damage)
	{
		if(!dead)
		{
			Health -= damage;
			
			// On death the renderers switch to the transparent materials before Death is sent.
			if(Health <= 0) 
			{ 
				 skinnedMeshRenderer.material = TransMat[0];
				if(TransMat.Length > 1)
				{
					meshRenderer.material = TransMat[1];
				}
	     		Kill();
			} 
			else 
			{ 
				myGameObject.SendMessage("WasHit");
			}				
		}
	}
	
	public void Kill()
	{	
		// Death is sent before dead is set, so handlers still see IsDead return false.
		myGameObject.SendMessage("Death");
		dead = true;
	}

	public void HitByBullet(int damage, int score)
	{
		EnemyWasHit(damage);

		bulletManager.ChangeScore(score);
	}
}
