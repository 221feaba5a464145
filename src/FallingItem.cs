/*
 * Drops an item to a rest height of 0.15, accelerating by 20 units per second squared.
 */
using UnityEngine;

public class FallingItem : MonoBehaviour 
{
	float fallSpeed = 0f;
	
	void FixedUpdate ()
	{
		if(this.gameObject.active)
		{
			if(this.gameObject.transform.position.y > 0.15f)
			{
				fallSpeed += 20f * Time.fixedDeltaTime;
				
				float distance = Time.fixedDeltaTime * fallSpeed;
				// Clamps the last step so the item lands exactly at 0.15, and resets its speed.
				if(this.gameObject.transform.position.y - 0.15f < distance)
				{
					distance = this.gameObject.transform.position.y - 0.15f;
					fallSpeed = 0f;
				}
				
				this.gameObject.transform.Translate(0,-distance,0);
			}
		}
	}
}
