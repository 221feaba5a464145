/*
 * Breaks a door in two stages as enemies hit it. The first hit drops the top piece and its
 * collider, and the second drops the bottom piece. Half a second after the second hit, FixedUpdate
 * sets DoorActive to false.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{
	private enum DoorFallingState
	{
		Whole,
		OnePieceGone,
		TwoPiecesGone,
		Done,
		Count
	};
	
	public GameObject door;
	public GameObject doorCollisionTop;
	public GameObject doorCollisionBottom;
	public int direction;
	public AudioSource BreakDoor1;
	public AudioSource BreakDoor2;

	private DoorFallingState current;
	private int collidersSize;
	private float waitForAnimToFinish;
	private bool lastHit;
	
	public bool DoorActive;
		
	void Start()
	{
		current = DoorFallingState.Whole;
		lastHit = false;
	}
	
	public void IsHitByEnemy()
	{
		// Later hits keep advancing past TwoPiecesGone, where no case matches, so they trigger
		// nothing.
		current = (DoorFallingState)((int)current + 1);
	
		switch(current)
		{
		case DoorFallingState.OnePieceGone:
			door.animation.CrossFade("fall1",0.3f);
			doorCollisionTop.SetActiveRecursively(false);
			BreakDoor1.Play();
			break;
		case DoorFallingState.TwoPiecesGone:
			door.animation.CrossFade("fall2",0.3f);
			doorCollisionBottom.SetActiveRecursively(false);
			lastHit = true;
			waitForAnimToFinish = 0.5f;
			BreakDoor2.Play();
			break;
		}
	}
	
	public void FixedUpdate()
	{
		if(lastHit)
		{
			waitForAnimToFinish -= Time.fixedDeltaTime;
			
			if(waitForAnimToFinish < 0.0f)
			{
				lastHit = false;
				DoorActive = false;
			}
		}
	}	
}
