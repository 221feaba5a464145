// Stand-in for the Unity engine's Camera: a perspective or orthographic view over the whole screen,
// mapping between screen, viewport and world points from its transform.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		/// The first enabled camera of an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.camera;
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		/// Half the view's height and width at distance 1 (perspective) or in units (orthographic).
		Vector2 HalfExtents()
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector2 half = HalfExtents();
			float x = (position.x * 2f - 1f) * half.x, y = (position.y * 2f - 1f) * half.y;
			Transform t = transform;
			if (orthographic)
			{
				return new Ray(t.position + t.rotation * new Vector3(x, y, nearClipPlane), t.forward);
			}
			Vector3 dir = t.rotation * new Vector3(x, y, 1f);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewport(position)); }

		/// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfExtents();
			float scale = orthographic ? 1f : local.z;
			if (scale == 0f)
			{
				scale = 1e-6f;
			}
			return new Vector3((local.x / (scale * half.x) + 1f) * 0.5f, (local.y / (scale * half.y) + 1f) * 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			Vector2 half = HalfExtents();
			float scale = orthographic ? 1f : position.z;
			Vector3 local = new Vector3((v.x * 2f - 1f) * half.x * scale, (v.y * 2f - 1f) * half.y * scale, position.z);
			return transform.position + transform.rotation * local;
		}

		static Vector3 ScreenToViewport(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}
}
