// Stand-in for the Unity engine's Application, SystemInfo, Screen and Resources: level loading through
// the host's scene builders, quitting, the data folder, the device, the screen and loadable assets.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		/// The level loads at once outside a frame, at the end of the frame inside one.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void LoadLevel(int index)
		{
			string name = Engine.LevelName(index);
			if (name == null)
			{
				Debug.LogError("Level " + index + " is not registered");
				return;
			}
			Engine.LoadLevel(name);
		}

		public static string loadedLevelName { get { return Engine.CurrentScene; } }
		public static int loadedLevel { get { return Engine.LevelIndex(Engine.CurrentScene); } }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		public static string persistentDataPath { get { return Engine.DataPath; } }

		/// The stand-in plays the part of the device build, never the editor.
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Engine.DeviceModel; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static float sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Resources
	{
		/// The asset the host registered under the path (Engine.ResourceAssets), or null.
		public static Object Load(string path)
		{
			Object asset;
			return Engine.ResourceAssets.TryGetValue(path, out asset) && asset ? asset : null;
		}

		public static Object Load(string path, System.Type type)
		{
			Object asset = Load(path);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
