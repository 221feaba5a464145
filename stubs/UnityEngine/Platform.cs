// Stand-in for the Unity engine's phone calls: iPhoneUtils and Handheld (vibration, logged) and
// AndroidJavaObject / AndroidJavaClass, which here call members of a .NET object (or type) by name.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class iPhoneUtils
	{
		public static void Vibrate()
		{
			Debug.Log("Vibrate");
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Vibrate");
		}
	}

	/// A Java object stands for a .NET object: "get" on a list is its indexer, "size" its Count, any other
	/// name a method, property or field of that name; results asked for as AndroidJavaObject are wrapped.
	public class AndroidJavaObject : IDisposable
	{
		readonly object target;
		readonly Type type;

		public AndroidJavaObject(object target)
		{
			this.target = target;
			type = target != null ? target.GetType() : typeof(object);
		}

		/// Makes an instance of the .NET class of that full name with the arguments (logged when none).
		public AndroidJavaObject(string className, params object[] args)
		{
			type = Find(className);
			if (type == null)
			{
				Debug.LogError("AndroidJavaObject: class " + className + " not found");
				type = typeof(object);
				return;
			}
			target = Activator.CreateInstance(type, args);
		}

		protected AndroidJavaObject(Type type)
		{
			this.type = type;
		}

		/// The .NET object behind it.
		public object Target
		{
			get { return target; }
		}

		static Type Find(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		public void Call(string methodName, params object[] args)
		{
			Member(target, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Member(target, methodName, args));
		}

		public T Get<T>(string fieldName)
		{
			return Convert<T>(Member(target, fieldName, new object[0]));
		}

		public void Set<T>(string fieldName, T val)
		{
			FieldInfo f = type.GetField(fieldName);
			if (f != null)
			{
				f.SetValue(target, val);
			}
			else
			{
				type.GetProperty(fieldName).SetValue(target, val);
			}
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Member(null, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Convert<T>(Member(null, methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Convert<T>(Member(null, fieldName, new object[0]));
		}

		public void Dispose()
		{
		}

		object Member(object instance, string name, object[] args)
		{
			IList list = instance as IList;
			if (list != null && name == "get" && args.Length == 1)
			{
				return list[System.Convert.ToInt32(args[0])];
			}
			if (list != null && name == "size" && args.Length == 0)
			{
				return list.Count;
			}
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				if (m.Name == name && m.GetParameters().Length == args.Length)
				{
					return m.Invoke(instance, args);
				}
			}
			if (args.Length == 0)
			{
				PropertyInfo p = type.GetProperty(name, flags);
				if (p != null)
				{
					return p.GetValue(instance);
				}
				FieldInfo f = type.GetField(name, flags);
				if (f != null)
				{
					return f.GetValue(instance);
				}
			}
			throw new MissingMemberException(type.Name, name);
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)(value == null ? null : value as AndroidJavaObject ?? new AndroidJavaObject(value));
			}
			if (value == null || value is T)
			{
				return (T)value;
			}
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindType(className))
		{
		}

		static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null)
				{
					return t;
				}
			}
			Debug.LogError("AndroidJavaClass: class " + className + " not found");
			return typeof(object);
		}
	}
}
