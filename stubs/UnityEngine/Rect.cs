// Stand-in for the Unity engine's Rect: a screen rectangle; only its size is read back.
namespace UnityEngine
{
	public struct Rect
	{
		public float width;
		public float height;

		public Rect(float left, float top, float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
