/// <summary>
/// Contract for one wave: add spawn rules, build the spawn list, then hand out enemies one at a
/// time while reporting completion, emptiness and display text.
/// </summary>
interface WaveBase
{
	void Restart();
	void Cheat();

	string GetText(int wave);
	int GetMaxEnemies();

	bool Done();
	void Start();
	void End();

	bool GetNextEnemy(ref WaveEnemySpawnData data);
	bool WaveEmpty();

	void AddRulePercentalEnemy(short enemyType, float percent);
	void AddRuleEnemyAtPosition(short enemyType, int position);
	void AddRuleMiniBossAtPosition(short enemyType, int position, int round);
	void AddRuleBindObjectToEnemy(int position, int round, DropTypes type);
	void GenerateSpawnList();

}
