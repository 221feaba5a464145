// Stand-in for the Unity engine's phone calls: iPhoneUtils (vibration, logged) and AndroidJavaObject,
// which here wraps a .NET object: a list answers "size" and "get", any other object hands out its fields.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class iPhoneUtils
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	/// A Java object stands for a .NET object; results asked for as AndroidJavaObject are wrapped.
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(object target) { this.target = target; }

		/// "size" is the list's Count, "get" its indexer.
		public T Call<T>(string methodName, params object[] args)
		{
			IList list = target as IList;
			if (list != null && methodName == "get" && args.Length == 1)
			{
				return Convert<T>(list[System.Convert.ToInt32(args[0])]);
			}
			if (list != null && methodName == "size" && args.Length == 0)
			{
				return Convert<T>(list.Count);
			}
			throw new MissingMethodException(target.GetType().Name, methodName);
		}

		public T Get<T>(string fieldName)
		{
			FieldInfo f = target.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f == null)
			{
				throw new MissingFieldException(target.GetType().Name, fieldName);
			}
			return Convert<T>(f.GetValue(target));
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(value);
			}
			return (T)value;
		}
	}
}
