/*
 * Animates a camera falling to the ground. SetEndPosition captures the start pose and a target
 * height of 0.5. Update, called repeatedly, slerps the rotation toward looking straight up with a
 * small twist, lerps the position down, and returns true only on the call that finishes.
 */
using UnityEngine;

public class CameraRotation
{
  private Vector3 startPosition;
	private Vector3 endPosition;
	private Quaternion toRotation;
	private Quaternion toRotationTwist;
	private Quaternion toRotationTwistLeft;
	private Quaternion fromRotation;
  private bool finished;
	private float fallTime;

	public void SetEndPosition(Transform start, Vector3 end)
	{
		finished = false;
		fallTime = 0f;
		fromRotation = start.rotation;

		toRotationTwist = Quaternion.LookRotation(Vector3.right);
		toRotationTwistLeft = Quaternion.LookRotation(-Vector3.right);
		toRotation = Quaternion.LookRotation(Vector3.up);

		startPosition = start.position;
		endPosition = start.position;
		endPosition.y = 0.5f;
	}

	public bool Update(Transform transform)
	{
		if (!finished)
		{
			// percent is read before fallTime grows, and fallTime gains twice the fixed step, so
			// percent rises by one fixed step per call. Slerp and Lerp clamp at 1, so the pose
			// stops changing after one second's worth of steps, while finished waits until percent
			// exceeds 2.
			float percent = fallTime / 2f;
			fallTime += Time.fixedDeltaTime * 2f;

			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, percent);
			transform.rotation *= Quaternion.Slerp(fromRotation, toRotationTwist, percent * 0.25f) * Quaternion.Slerp(fromRotation, toRotationTwistLeft, percent * 0.25f);
			transform.position = Vector3.Lerp(startPosition, endPosition, percent);

			if (percent > 2f)
			{
				finished = true;
				return true;
			}
		}

		return false;
	}
}
