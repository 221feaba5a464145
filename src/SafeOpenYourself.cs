/*
 * Animates a safe door opening and tracks its state. Open plays the safe sound when the safe is
 * not yet open and sets OpenSafe, and FixedUpdate then swings the door. Restart restores the door
 * rotation saved at Awake or Start and shows the Plane01 child again, which RemoveRifle hides.
 */
using UnityEngine;

public class SafeOpenYourself : MonoBehaviour
{
	public bool OpenSafe = false;

    public Transform SafeDoor;

    private float elapsedTime=0f;
    private bool isOpen = false;
    private Quaternion oriRotation;

    void Start()
    {
        elapsedTime = 0f;
        isOpen = false;
        oriRotation = SafeDoor.rotation;
    }

    void Awake()
    {
       oriRotation = SafeDoor.rotation;
    }

    public void Restart()
    {
        OpenSafe = false;
        elapsedTime = 0f;
        isOpen = false;
        SafeDoor.rotation = oriRotation;
        Transform rifle = transform.Find("Plane01");
        if (rifle != null)
        {
            rifle.gameObject.renderer.enabled = true;
        }
    }

	void FixedUpdate () 
	{
        // Handle Animation for opening safe without AnimationCurve
        if (OpenSafe == true)
        {
            elapsedTime += Mathf.Min(1,Time.fixedDeltaTime);

            // Rotates by -120 degrees times the elapsed time about world Y, on top of a fixed
            // 270-degree X base, so 0.5 seconds gives -60 and the end gives -120.
            SafeDoor.rotation =  Quaternion.AngleAxis(-120f*elapsedTime, new Vector3(0,1,0))*Quaternion.Euler(new Vector3(270,0,0));
       
            if (elapsedTime >= 1f)
            {
                OpenSafe = false;
                isOpen = true;
            }
        }
	}

    public void Open()
    {
        if (isOpen == true)
        {
            return;
        }

        LevelSpawnController.AudioControllerInstance.PlaySafeSound(true);

        OpenSafe = true;
    }

    public void RemoveRifle()
    {
        Transform rifle = transform.Find("Plane01");
        if (rifle != null)
        {
            rifle.gameObject.renderer.enabled = false;
        }
    }

    public bool IsOpen
    {
        get{return isOpen;}
    }
       
}
