// Stand-in for the Unity engine's object copying behind Instantiate (not a Unity type): a deep copy of
// an object, its children and components, with references into the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		/// Copies the original object (the game copies only whole objects) with its children into the scene
		/// and returns the copy; the copy's scripts get Awake when it is active.
		internal static GameObject Clone(Object original)
		{
			if (!Object.Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			Engine.makingAsset = true;
			GameObject root;
			try
			{
				root = CopyObject(source.transform, null, map, pairs, made);
			}
			finally
			{
				Engine.makingAsset = false;
			}
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
				pair.Value.CopiedFrom(pair.Key);
			}
			foreach (GameObject go in made)
			{
				go.inScene = true;
				Engine.objects.Add(go);
			}
			Engine.version++;
			Engine.Wake(made);
			return root;
		}

		static GameObject CopyObject(Transform from, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject src = from.gameObject;
			GameObject go = new GameObject(src.name);
			made.Add(go);
			map[src] = go;
			map[from] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			go.transform.CopyLocal(from, parent == null);
			if (parent != null)
			{
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in from.children)
			{
				CopyObject(child, go.transform, map, pairs, made);
			}
			return go;
		}

		/// Copies the fields of the component's classes (public and private, skipping [NonSerialized]
		/// and delegates); engine objects inside the copied hierarchy are replaced by their copies, arrays
		/// and lists are copied; other objects are shared, except where the copy's own constructor already
		/// made one (a field initializer), which it keeps, as the engine does for unsaved fields.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					object value = f.GetValue(from);
					if (value != null && !(value is string) && !(value is Object) && !(value is IList) && !f.FieldType.IsValueType && f.GetValue(to) != null)
					{
						continue;
					}
					f.SetValue(to, Remap(value, map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1)
				{
					for (int i = 0; i < copy.Length; i++)
					{
						copy.SetValue(Remap(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			return value;
		}
	}
}
