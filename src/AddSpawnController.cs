/*
 * Spawns a boss's adds through EnemyManager. Each add comes in by the entry route whose door is
 * closest to the given room (any route when the room is not found), the adds following the path
 * clockwise and counter-clockwise in turn, each add raising the wave's kill target.
 */
using UnityEngine;

public class AddSpawnController : MonoBehaviour
{
	EnemyManager enemyManager;
	NavigationScript navigation;

	int spawnedAdds;

	public void Initialize()
	{
		enemyManager = LevelSpawnController.EnemyManagerInstance;
		navigation = LevelSpawnController.NavigationInstance;

		Restart();
	}

	public void Restart()
	{
		spawnedAdds = 0;
	}

	public void SpawnEnemy(int type, string room)
	{
		int route = Random.Range(0, NavigationScript.MaxStartRoutes);
		GameObject roomObject = room.Length > 0 ? GameObject.Find(room) : null;

		if(roomObject != null)
		{
			float bestDistance = float.MaxValue;

			for(int i = 0; i < NavigationScript.MaxStartRoutes; ++i)
			{
				float distance = (navigation.GetActiveDoorScript(i).transform.position - roomObject.transform.position).sqrMagnitude;
				if(distance < bestDistance)
				{
					bestDistance = distance;
					route = i;
				}
			}
		}

		if(enemyManager.ActivateEnemy(type, route, spawnedAdds++ % (int)EnemyMovementDirection.Count) != null)
		{
			LevelSpawnController.WaveControllerInstance.AddOneToMaxText();
		}
	}
}
