// Stand-in for the Unity engine's Object: the base of every engine object, with its lifetime rules
// (destroyed objects compare equal to null) and the static find / copy / destroy calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = Alive(a), aliveB = Alive(b);
			if (!aliveA || !aliveB)
			{
				return aliveA == aliveB;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Cloner.Clone(original); }

		/// Destroys at the end of the current frame (at once outside a frame); the game destroys only whole objects.
		public static void Destroy(GameObject obj) { Engine.Destroy(obj); }

		/// Keeps the script's whole object (from its root) over level loads; the game keeps only scripts.
		public static void DontDestroyOnLoad(Component target) { target.transform.root.gameObject.kept = true; }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// The components of the type on active scene objects, in an array of that element type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.active || go.destroyed)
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
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }
	}
}
