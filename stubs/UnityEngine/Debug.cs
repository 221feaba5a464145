// Stand-in for the Unity engine's Debug: log lines go to Engine.LogSink.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }

		/// The engine draws this line only in the editor's scene view; a player shows nothing.
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

		static void Write(object message)
		{
			if (Engine.LogSink != null)
			{
				Engine.LogSink(message == null ? "Null" : message.ToString());
			}
		}
	}
}
