/*
 * Owns a fixed pool of four larvae created from a prototype and decides when another may be
 * spewed. The constructor instantiates and initializes each larva, links it back here, stops its
 * colliders from colliding with the player's, and hides it. Restart must run before SpawnLarva,
 * because it fetches the wave controller used there. SpawnLarva revives the first larva that is
 * not alive. Update recounts the living larvae each frame and counts the cooldown down to zero,
 * and together these gate CanSpewLarva.
 */
using UnityEngine;
using System.Collections.Generic;

public class LarvaeController
{
	private const int maxLarvas = 4;
	private int livingLarvas;
	/// <summary>
	/// Spew cooldown in seconds. SetTimer sets it, and Update clamps it at zero.
	/// </summary>
	public float timer;
	private WaveController waveController;
	private List<GameObject> larvae = new List<GameObject>();
	
	public LarvaeController(GameObject prototype)
	{
		timer = 0;

		for(int i = 0; i < maxLarvas; i++)
		{
			larvae.Add(Object.Instantiate(prototype) as GameObject);
			larvae[i].GetComponent<Larva>().Initialize(i);
		}
		
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		
		for(int i = 0; i < maxLarvas; i++)
		{
			larvae[i].GetComponent<Larva>().controller = this;
			// Child colliders, not just the root collider, are excluded from collisions with the
			// player.
			Collider[] list = larvae[i].transform.GetComponentsInChildren<Collider>();
			foreach(Collider c in list)
			{
				Physics.IgnoreCollision(player.collider, c);
			}
			Physics.IgnoreCollision(player.collider, larvae[i].collider);
		}

		foreach(GameObject g in larvae)
		{
			g.SetActiveRecursively(false);
			ShowLarva(g, false);
		}		
	}
	
	public void Restart()
	{
		timer = 0;
		livingLarvas = 0;
		waveController = LevelSpawnController.WaveControllerInstance;

		foreach(GameObject g in larvae)
		{
			g.SetActiveRecursively(false);
			ShowLarva(g, false);
		}
	}

	public void ShowLarva(GameObject larva, bool show)
	{

		Renderer[] list = larva.GetComponents<Renderer>();
		
		foreach(Renderer r in list)
		{
			r.enabled = show;
		}
	}
	
	public bool SpawnLarva(Vector3 spawnPosition, Vector3 direction, bool dropHealth)
	{
		// livingLarvas is raised here as well as recounted in Update, so two spawns within one
		// frame still see each other.
		if (larvae.Count == livingLarvas)
		{
			return false;
		}
	
		direction.y = 0;
		direction.Normalize();
		
		//find the first dead Larva
		GameObject spawnLarva = null;
		foreach(GameObject g in larvae)
		{
			if(!g.GetComponent<Larva>().Alive)
			{
				spawnLarva = g;
				break;
			}
		}
		
		if(spawnLarva == null)
		{
				return false;
		}
		
		// Reuses ListObject.Index as a drop flag: 1 makes the larva drop health on death, 0 makes
		// it drop ammo.
		spawnLarva.GetComponent<ListObject>().Index = dropHealth ? 1 : 0;
		
		spawnLarva.SetActiveRecursively(true);
		ShowLarva(spawnLarva, true);
		// Adds the new larva to the wave's displayed total.
		waveController.AddOneToMaxText();
		spawnLarva.transform.position = spawnPosition;
		spawnLarva.transform.LookAt(spawnLarva.transform.position + direction);
		
		spawnLarva.GetComponent<Larva>().Spawn();
		livingLarvas++;
		
		return true;
	}
	
	public Vector3 GetAvoidanceVector(GameObject currentLarva)
	{
		Vector3 result = Vector3.zero;
		
		return result;
	}
	
	public List<GameObject> GetLarvas()
	{
		return larvae;
	}

	public bool AllLarvaDead()
	{
		return 0 == livingLarvas;
	}

	public void SetTimer(float time)
	{
		timer = time;
	}

	public bool HaveFreeLarvas()
	{
		return (larvae.Count != livingLarvas);
	}

	public bool CanSpewLarva()
	{
		// An exact comparison with zero works because Update clamps negative values to exactly 0.
		return (HaveFreeLarvas() && timer == 0.0f);
	}

	public void Update(float dt)
	{
		timer -= dt;
		
		if (timer < 0)
		{
			timer = 0;
		}
			
		// Recounted from each larva's own flag, so deaths are picked up without any callback.
		livingLarvas = 0;
		foreach( GameObject g in larvae)
		{
			if (g.GetComponent<Larva>().Alive)
			{
				livingLarvas++;
			}
		}
	}
}
