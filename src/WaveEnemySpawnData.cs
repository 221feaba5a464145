/*
 * One pending enemy spawn; Reset clears it to type -1 with no item.
 */
using UnityEngine;

public struct WaveEnemySpawnData
{
	public bool miniBoss;
	public int enemyType;
	public DropTypes itemType;

	public void Reset()
	{
		this.miniBoss = false;
		this.enemyType = -1;
		this.itemType = DropTypes.None;
	}
}
