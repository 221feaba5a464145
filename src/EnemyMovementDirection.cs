/// <summary>
/// Enemy movement direction, forward or backward, followed by a Count member.
/// </summary>
public enum EnemyMovementDirection
{
	Forward,
	Backward,
	Count
};
