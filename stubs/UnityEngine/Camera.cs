// Stand-in for the Unity engine's Camera: the view settings the scripts set and read; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
	}
}
