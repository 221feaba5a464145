using UnityEngine;

public class RoomTrigger : MonoBehaviour {
	private static string playerName = "Player";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{	
		if(other.tag == playerName)
			LevelSpawnController.PlayerInformationInstance.InRoom = transform.name;
	}
}
