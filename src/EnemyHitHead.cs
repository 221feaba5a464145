/*
 * Scores a bullet hit on the head collider the same way as the body, with headshot bonuses and
 * messages.
 */
using System;
using UnityEngine;

public class EnemyHitHead : MonoBehaviour 
{

	public EnemyStatus enemyStatus;
	
	public SphereCollider centerRigid;
	SpeedObject speedObject;

	PlayerInformation playerInformation;
	AudioController audioController;

	void Start () 
	{
		centerRigid = gameObject.GetComponent<SphereCollider>();
		playerInformation = LevelSpawnController.PlayerInformationInstance;
		audioController = LevelSpawnController.AudioControllerInstance;
	}

	/// <summary>
	/// Returns the amount of damage dealt.
	/// </summary>
	public int EvaluateHit(int damage, int criticalChance, Vector3 hitPoint)
	{
		int retVal;
		int score = enemyStatus.Score;

		// Head hits always double the damage, and a critical doubles it again: base 10 becomes 20,
		// or 40 on a critical.
		damage *= 2;

		if(enemyStatus.Health <= 0)
		{
			return 0;
		}

		if(UnityEngine.Random.Range(0,100) < criticalChance)
		{
			damage *= 2;
			playerInformation.AddMessageHit("CRITICAL HIT");
			audioController.PlayCriticalHitHeadYell();
			score += 150;
		}
		else
		{
			playerInformation.AddMessageHit("HEADSHOT");
		}

		// A killing blow doubles the score, including any critical bonus; otherwise 100 is added.
		// The return is capped at remaining health.
		if(enemyStatus.Health - damage <= 0)
		{
			score*= 2;
			retVal = enemyStatus.Health;
		}
		else
		{
			score += 100;
			retVal = damage;
		}
		
		enemyStatus.HitByBullet(damage,score);
		enemyStatus.HitEmitter.transform.position = hitPoint;
		enemyStatus.HitEmitter.Emit();

		return retVal;
	}
}
