// Stand-in for the Unity engine's Component and Behaviour: parts attached to a GameObject, with the
// shortcuts to the object's other parts; a Behaviour can be enabled or disabled. A destroyed component's
// gameObject throws MissingReferenceException.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get
			{
				if (destroyed)
				{
					throw new MissingReferenceException("The " + GetType().Name + " has been destroyed but is still accessed.");
				}
				return owner;
			}
		}
		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		/// Called on the copy made by Instantiate after its fields were copied, for engine parts that
		/// keep state of their own (animation clips).
		internal virtual void CopiedFrom(Component original)
		{
		}
	}

	public class MissingReferenceException : System.Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
