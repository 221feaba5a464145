/*
 * Base of a boss that a BossWave spawns: Init once after it is instantiated, Restart with the
 * waves, Spawn when its wave starts, and Alive until it has died.
 */
using UnityEngine;

public abstract class BossBase : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	public abstract void Init();

	public abstract void Restart();

	public abstract void Spawn();

	public abstract bool Alive();

	public virtual void Update()
	{
	}
}
