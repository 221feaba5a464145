/*
 * Places an enemy type, optionally as a mini-boss, at a position within a given round.
 */
using UnityEngine;

public struct WaveRuleEnemyPosition
{
	public bool miniBoss;
	public short type;
	public int position;
	public int round;

	public WaveRuleEnemyPosition(bool miniBoss, short enemyType, int position, int round)
	{
		this.miniBoss = miniBoss;
		this.type = enemyType;
		this.position = position;
		this.round = round;
	}
};
