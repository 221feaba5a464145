/*
 * Sizes the orthographic camera from the aspect ratio so the visible width stays at 30 world
 * units; for example, 16:9 gives a size of about 8.4.
 */
using UnityEngine;

public class CameraResizeScript : MonoBehaviour
{
	
	
	public void Start()
	{
		Camera c = gameObject.GetComponent<Camera>();
		
		float ratio = (float)Screen.width/Screen.height;
		c.orthographicSize = 30 / (ratio * 2);
	}
}
