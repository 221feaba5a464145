// Stand-in for the Unity engine's phone calls: iPhoneUtils and Handheld (vibration, logged) and
// AndroidJavaObject, which here wraps a .NET object and calls its members by name.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class iPhoneUtils
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	/// A Java object stands for a .NET object: "get" on a list is its indexer, "size" its Count, any other
	/// name a method, property or field of that name; results asked for as AndroidJavaObject are wrapped.
	public class AndroidJavaObject : IDisposable
	{
		readonly object target;

		public AndroidJavaObject(object target) { this.target = target; }

		/// The .NET object behind it.
		public object Target { get { return target; } }
		public void Call(string methodName, params object[] args) { Member(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Member(methodName, args)); }
		public T Get<T>(string fieldName) { return Convert<T>(Member(fieldName, new object[0])); }

		public void Dispose()
		{
		}

		object Member(string name, object[] args)
		{
			IList list = target as IList;
			if (list != null && name == "get" && args.Length == 1)
			{
				return list[System.Convert.ToInt32(args[0])];
			}
			if (list != null && name == "size" && args.Length == 0)
			{
				return list.Count;
			}
			Type type = target.GetType();
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				if (m.Name == name && m.GetParameters().Length == args.Length)
				{
					return m.Invoke(target, args);
				}
			}
			PropertyInfo p = args.Length == 0 ? type.GetProperty(name, flags) : null;
			FieldInfo f = args.Length == 0 ? type.GetField(name, flags) : null;
			if (p == null && f == null)
			{
				throw new MissingMemberException(type.Name, name);
			}
			return p != null ? p.GetValue(target) : f.GetValue(target);
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)(value == null ? null : value as AndroidJavaObject ?? new AndroidJavaObject(value));
			}
			return value == null || value is T ? (T)value : (T)System.Convert.ChangeType(value, typeof(T));
		}
	}
}
