using UnityEngine;

public class RoomTrigger : MonoBehaviour {
	private static string playerTag = "Player";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{	
		if(other.tag == playerTag)
			LevelSpawnController.PlayerInformationInstance.InRoom = transform.name;
	}
}
