/*
 * Holds a spawn cooldown that counts down every physics step and reports readiness once it drops
 * below zero. It also spends player ammo and adds scores scaled by the round.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour
{
	public float SpawnTimer;

	private PlayerInformation playerInformation;
	private LevelGlobalSettings globalSettings;


	private void Awake ()
	{
	}
	
	private void Start()
	{
		Restart();
		
		playerInformation = LevelSpawnController.PlayerInformationInstance;
		globalSettings = LevelSpawnController.GlobalLevelInstance;
	}

	public void Restart()
	{
		SpawnTimer = 0.3f;
	}

	public void SpawnBullet(int type)
	{
		playerInformation.LoseAmmo (type);
	}

	public bool OkToSpawn()
	{
		// The check is strictly below zero, so after Restart a spawn is allowed only once 0.3
		// seconds have passed.
		return SpawnTimer < 0f ? true : false;
	}
	
	public void ChangeScore(int score)
	{
		// Example: 10 points in round 2 add 10 × 3 = 30, because the round is offset by one.
		playerInformation.CurrentScore += score * (globalSettings.CurrentRound+1);
		playerInformation.UpdateScore();
	}

	public void HitEnemy(int type, int index)
	{
	}

	public void InactivateBullet(int type, int index)
	{
	}

	void FixedUpdate()
	{
		//timer count down
		SpawnTimer -= Time.deltaTime;
	}
}
