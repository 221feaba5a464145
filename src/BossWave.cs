/*
 * A single-slot wave whose only content is one spawned boss object, ending once the boss has died
 * and no other enemies are active.
 */
using UnityEngine;
using System;

public class BossWave : Wave
{
    BossBase boss = null;
    GameObject bossInstance = null;

    public BossWave(GameObject bossPrefab):base(1)
    {
        bossInstance = UnityEngine.Object.Instantiate(bossPrefab) as GameObject;
        this.boss = bossInstance.GetComponent<BossBase>();
        this.boss.Init();
    }

    public override void Restart()
    {
        if (boss != null)
        {
            boss.Restart();
        }
    }

    public override bool Done()
    {
        return !boss.Alive() && base.Done();
    }

    /// <summary>
    /// Skips building a spawn list; setting the index to the end makes GetNextEnemy return false and
    /// WaveEmpty true at once.
    /// </summary>
    public override void Start()
    {
        boss.Spawn();
        _enemyIndex = _nrEnemies;
    }

    public override void End()
    {
    }

    public override string GetText(int wave)
    {
        return "BOSS STAGE";
    }
}
