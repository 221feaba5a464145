/*
 * Base of the enemy states. The machine sets gameObject and MyKnowledgeBase and calls
 * LoadReferences once; Load and Unload run when the state is entered and left. A hit only sets
 * IsHit: states that react to hits call UpdateHit, which plays the hit clip and clears IsHit when
 * the clip has ended.
 */
using UnityEngine;

public class FSMState
{
	public GameObject gameObject;
	public FSMEnemyKnowledge MyKnowledgeBase;

	protected Animation enemyAnimation;
	protected AudioManager audioManager;
	protected float turnSpeed = 0.1f;

	bool isHit;
	bool hitStarted;

	public bool IsHit
	{
		get { return isHit; }
	}

	public virtual void LoadReferences()
	{
		enemyAnimation = gameObject.animation;
		audioManager = LevelSpawnController.AudioManagerInstance;
	}

	public virtual void Load()
	{
		Restart();
	}

	public virtual void Unload()
	{
	}

	public virtual void Restart()
	{
		isHit = false;
	}

	public virtual void Update(float timeDelta)
	{
	}

	public virtual void Hit()
	{
		isHit = true;
		hitStarted = false;
	}

	public void UpdateHit()
	{
		if(!hitStarted)
		{
			hitStarted = true;
			enemyAnimation.Play("hit", PlayMode.StopAll);
		}
		else if(!enemyAnimation.IsPlaying("hit"))
		{
			isHit = false;
		}
	}

	/// <summary>
	/// Moves flat along direction at EnemySpeed, never past its end, so a node is not overshot.
	/// </summary>
	public void UpdatePosition(Vector3 direction, float timeDelta)
	{
		direction.y = 0f;
		float step = Mathf.Min(MyKnowledgeBase.EnemySpeed * timeDelta, direction.magnitude);

		gameObject.transform.position += direction.normalized * step;
	}
}
