using UnityEngine;

public class DoorCrashing : MonoBehaviour 
{
	private ListObject listObjectBullet;
	private BulletManager bulletManager;
	
	void Start () 
	{
		bulletManager = LevelSpawnController.BulletManagerInstance;
	}
	
    //Destroy all the bullets hitting the door	
	void OnTriggerEnter(Collider other) 
	{
        //Bullets can still hit the door while it's falling, so check that it's a bullet first
		if (other.tag == "Bullet")
		{
			listObjectBullet = other.gameObject.GetComponent<ListObject>();
            bulletManager.InactivateBullet(listObjectBullet.Type, listObjectBullet.Index);
		}
	}
}
