/*
 * Marks the enemy dead and plays its death clip. Hits do nothing here. Once the clip has ended,
 * the transparent materials that EnemyStatus switched to on death fade out over FadeTime.
 */
using UnityEngine;

public class DeathState : FSMState
{
	public const float FadeTime = 1f;

	Material[] fadeMaterials;
	float fade;

	public override void LoadReferences()
	{
		base.LoadReferences();

		fadeMaterials = gameObject.GetComponent<EnemyStatus>().TransMat;
	}

	public override void Load()
	{
		Restart();

		fade = FadeTime;
		MyKnowledgeBase.IsDead = true;
		enemyAnimation.Play("death", PlayMode.StopAll);
	}

	public override void Hit()
	{}

	public override void Update(float timeDelta)
	{
		if(enemyAnimation.isPlaying || fade <= 0f) return;

		fade -= timeDelta;

		for(int i = 0; i < fadeMaterials.Length; ++i)
		{
			Color color = fadeMaterials[i].color;
			color.a = Mathf.Max(0f, fade / FadeTime);
			fadeMaterials[i].color = color;
		}
	}
}
