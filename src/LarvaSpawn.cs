/*
 * Holds a larva in its spawn animation: Load plays mouthfall and clears the flags, the first
 * Update marks it spawned, and Unload moves it to the Dummy01 child's position.
 */
using UnityEngine;

public class LarvaSpawn : FSMState
{
	//instance variables
	GameObject myGameObject;

	Transform dummy;

	public override void LoadReferences()
	{
		base.LoadReferences();

		dummy = gameObject.transform.Find("Dummy01");
	}


	public override void Load()
	{
		Restart();
		
		myGameObject = gameObject;
		enemyAnimation.Play("mouthfall");
		
		MyKnowledgeBase.HasSpawned = false;
		MyKnowledgeBase.IsDead = false;
	}

	public override void Unload()
	{
		myGameObject.animation.Play("walk");
		gameObject.transform.position = dummy.position;
	}

	/// <summary>
	/// Empty, so hits do nothing here.
	/// </summary>
	public override void Hit()
	{}

	public override void Update(float timeDelta)
	{
		
		if(!MyKnowledgeBase.HasSpawned)
		{
			MyKnowledgeBase.HasSpawned = true;
			MyKnowledgeBase.IsDead = false;
		}
	}
}
