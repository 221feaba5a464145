/*
 * A node of the navigation path, placed in the scene. NavigationScript numbers the nodes, and
 * each knows the nodes that follow it clockwise and counter-clockwise.
 */
using UnityEngine;

public class NavigationNode : MonoBehaviour
{
	public int id;

	public NavigationNode[] neighborsCW;
	public NavigationNode[] neighborsCCW;

	public Vector3 position
	{
		get { return transform.position; }
	}

	/// <summary>
	/// 0 goes clockwise, 1 counter-clockwise. Where the path forks one of the next nodes is taken
	/// at random; at a dead end the path turns back, and a node without neighbours returns itself.
	/// </summary>
	public NavigationNode GetNextNode(int forwardOrBackward)
	{
		NavigationNode[] next = forwardOrBackward == 0 ? neighborsCW : neighborsCCW;

		if(next.Length == 0)
		{
			next = forwardOrBackward == 0 ? neighborsCCW : neighborsCW;
		}

		if(next.Length == 0)
		{
			return this;
		}

		return next[Random.Range(0, next.Length)];
	}
}
