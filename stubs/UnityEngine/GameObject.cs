// Stand-in for the Unity engine's GameObject: a named, tagged object holding a Transform and components,
// active or not (each object its own flag, as in Unity 3), found by name or tag among the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool kept;
		bool isActive = true;

		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		/// Unity 3's own flag of the object; making an object active wakes its scripts that have not had Awake.
		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value)
				{
					Engine.Wake(new List<GameObject> { this });
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(transform, all);
			foreach (GameObject go in all)
			{
				go.isActive = state;
			}
			if (state)
			{
				Engine.Wake(all);
			}
		}

		internal static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children)
			{
				Collect(child, into);
			}
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Engine.version++;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (c is MonoBehaviour && isActive)
			{
				Engine.Wake(new List<GameObject> { this });
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return (T[])(object)Gather(typeof(T), false); }

		public T GetComponentInChildren<T>()
		{
			Component[] all = Gather(typeof(T), true);
			return all.Length > 0 ? (T)(object)all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return (T[])(object)Gather(typeof(T), true); }

		/// The components of the type on this object (first) and, when asked, its active children depth
		/// first, in an array of that element type.
		Component[] Gather(Type type, bool children)
		{
			List<GameObject> objects = new List<GameObject>();
			if (children)
			{
				Collect(transform, objects);
			}
			else
			{
				objects.Add(this);
			}
			List<Component> found = new List<Component>();
			foreach (GameObject go in objects)
			{
				if (children && !go.isActive)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed)
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Component[])result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		/// Calls the method (public or not, with no parameter or one) on every script of the object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			int receivers = 0;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed && Engine.CallMessage(c, methodName, value))
				{
					receivers++;
				}
			}
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// The first active scene object with that name (or path "Parent/Child"), or null.
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (!go.isActive || go.destroyed || go.name != path[0] || (path.Length > 1 && go.transform.parent != null))
				{
					continue;
				}
				if (path.Length == 1)
				{
					return go;
				}
				Transform t = go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.isActive)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.isActive && !go.destroyed && go.tag == tag)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
