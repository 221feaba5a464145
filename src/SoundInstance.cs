/// <summary>
/// Enemy sound slots for attack, move, death and hit, plus Count.
/// </summary>
public enum SoundInstance
{
	EnemyAttack,
	EnemyMove,
	EnemyDeath,
	EnemyHit,
	Count
};
