/*
 * Wraps a bullet object and its SpeedObject and keeps the object's active state and the mover's
 * state in step. Init must run first, and it leaves the bullet inactive until Activate.
 */
using UnityEngine;


public class BulletClass
{
    public GameObject bulletObject;
    private SpeedObject speedObject;

    public void Init(GameObject bullet, int type, int index)
    {
        this.bulletObject = bullet;
        bulletObject.SetActiveRecursively(false);
        this.speedObject = bullet.GetComponent<SpeedObject>();
		speedObject.Init(type, index);
    }

    public void Activate(Vector3 position, Vector3 direction)
    {
        bulletObject.SetActiveRecursively(true);
        speedObject.Activate(position, direction);
    }

    public void Inactivate()
    {
        bulletObject.SetActiveRecursively(false);
        speedObject.Reset();
    }

}
