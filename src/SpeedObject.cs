/*
 * Moves a pooled bullet: Init gives it its pool type and slot, Activate sends it from a position
 * along a direction at Speed units a second, and Reset stops it.
 */
using UnityEngine;

public class SpeedObject : MonoBehaviour
{
	public float Speed = 40f;

	Vector3 direction;

	public void Init(int type, int index)
	{
		ListObject listObject = GetComponent<ListObject>();
		listObject.Type = type;
		listObject.Index = index;

		Reset();
	}

	public void Activate(Vector3 position, Vector3 direction)
	{
		this.direction = direction.normalized;

		transform.position = position;
		transform.LookAt(position + this.direction);
	}

	public void Reset()
	{
		direction = Vector3.zero;
	}

	void Update()
	{
		transform.position += direction * Speed * Time.deltaTime;
	}
}
