using UnityEngine;

/// <summary>
/// Medic kit rotation
/// </summary>
public class RotatingItem : MonoBehaviour {
	
	// Update
	private void FixedUpdate()
	{
		if(this.gameObject.active)
			this.gameObject.transform.Rotate(new Vector3(0, Time.deltaTime * 50, 0));
	}	
}
