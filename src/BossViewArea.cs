/*
 * Tracks whether an object tagged "Player" is inside this trigger volume, setting a flag on enter
 * and clearing it on exit.
 */
using UnityEngine;

public class BossViewArea : MonoBehaviour 
{
	private bool playerInside;

	public bool PlayerInside
	{
		get { return playerInside; }
	}

	// Use this for initialization
	void Awake () 
	{
		playerInside = false;
	}


	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{
			playerInside = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
			if(other.tag == "Player")
		{
			playerInside = false;
		}
	}
}
