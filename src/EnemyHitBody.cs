/*
 * Scores a bullet hit on the body collider. It may double the damage as a critical, forwards
 * damage and score to EnemyStatus and plays the hit particles at the impact point.
 */
using System;
using UnityEngine;

/// <summary>
/// Enemy hit body mono.
/// </summary>
public class EnemyHitBody : MonoBehaviour 
{
	public EnemyStatus enemyStatus;

	public CapsuleCollider centerRigid;
	SpeedObject speedObject;

	PlayerInformation playerInformation;
	AudioController audioController;

	void Start () 
	{
		centerRigid = gameObject.GetComponent<CapsuleCollider>();
		playerInformation = LevelSpawnController.PlayerInformationInstance;
		audioController = LevelSpawnController.AudioControllerInstance;
	}

	/// <summary>
	/// Retruns the amount of damage the enemy can take... no more, no less
	/// </summary>
	public int EvaluateHit(int damage, int criticalChance, Vector3 hitPoint)
	{
		int retVal;
		int score = enemyStatus.Score;


		// Already-dead enemies take nothing and give no score.
		if(enemyStatus.Health <= 0)
		{
			return 0;
		}

		if(UnityEngine.Random.Range(0,100) < criticalChance)
		{
			damage *= 2;
			playerInformation.AddMessageHit("CRITICAL HIT");
			audioController.PlayCriticalHitBodyYell();
			score += 150;
		}

		// The return is capped at remaining health: with health 30 and damage 50 it returns 30,
		// while the full 50 is still applied.
		if(enemyStatus.Health - damage <= 0)
		{
			retVal = enemyStatus.Health;
		}
		else
		{
			retVal = damage;
		}
	
		enemyStatus.HitByBullet(damage,score);
		enemyStatus.HitEmitter.transform.position = hitPoint;
		enemyStatus.HitEmitter.Emit();

		return retVal;
	}
}
