/*
 * Binds a drop type to the enemy at a position and round.
 */
using UnityEngine;

public struct WaveRuleItem
{
	public DropTypes type;
	public int position;
	public int round;

	public WaveRuleItem(DropTypes type, int position, int round)
	{
		this.type = type;
		this.position = position;
		this.round = round;
	}
}
