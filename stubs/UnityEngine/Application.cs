// Stand-in for the Unity engine's Application, SystemInfo, Screen and Resources: level loading through
// the host's scene builders, quitting, the data folder, the device, the screen and loadable assets.
namespace UnityEngine
{
	public static class Application
	{
		/// The level loads at once outside a frame, at the end of the frame inside one.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		public static string persistentDataPath { get { return Engine.DataPath; } }

		/// The stand-in plays the part of the device build, never the editor.
		public static bool isEditor { get { return false; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Engine.DeviceModel; } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		/// The game sets it; the stand-in has no screen to keep awake.
		public static float sleepTimeout;
	}

	public static class Resources
	{
		/// No assets are bundled: nothing is found.
		public static Object Load(string path) { return null; }
	}
}
