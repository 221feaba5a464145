/*
 * Pairs an enemy type with its spawn share; Compare orders rules by ascending percent and fits
 * Comparison delegates.
 */
using UnityEngine;

public struct WaveRuleEnemyPercent
{
	public WaveRuleEnemyPercent(short enemyType, float percent)
	{
		this.type = enemyType;
		this.percent = percent;
	}

	public static int Compare(WaveRuleEnemyPercent a, WaveRuleEnemyPercent b)
	{
		if(a.percent < b.percent)
			return -1;

		if(a.percent > b.percent)
			return 1;

		return 0;
	}

	public short type;
	public float percent;
};
