// Stand-in for the Unity engine's player itself (not a Unity type): the host's handle on the stand-in.
// The host registers scene builders, makes prefabs, runs frames and feeds input; the player loop calls
// the scripts the way the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string CurrentScene;
		/// <summary>
		/// Each frame hands this same step to Time.BeginFrame, whereas the engine's frame time
		/// follows the real clock and changes from frame to frame.
		/// </summary>
		public static float FrameStep = 1f / 30f;
		public static bool QuitRequested;
		public static string DataPath = "save";
		public static string DeviceModel = "PC";
		public static Dictionary<string, int> ScriptOrder = new Dictionary<string, int>();
		public static List<string> GuiShown = new List<string>();
		public static Action<string> LogSink = Console.WriteLine;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int version;
		internal static bool inFrame;
		internal static bool inFixed;
		internal static bool building;
		internal static bool makingAsset;
		internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		internal static List<string> clicksNow = new List<string>();
		internal static Dictionary<int, string> typedNow = new Dictionary<int, string>();
		internal static int textFieldIndex;

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<GameObject> assets = new List<GameObject>();
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
		static List<string> clicksPending = new List<string>();
		static Dictionary<int, string> typedPending = new Dictionary<int, string>();
		static string levelPending;
		static bool loading;
		static List<MonoBehaviour> scriptCache = new List<MonoBehaviour>();
		static int scriptCacheVersion = -1;

		/// Destroys every object and asset and forgets scenes, input, time, GUI state and physics state.
		public static void Reset()
		{
			foreach (GameObject go in objects.Concat(assets).ToArray())
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			assets.Clear();
			toDestroy.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			CurrentScene = null;
			levelPending = null;
			loading = building = makingAsset = inFrame = inFixed = false;
			QuitRequested = false;
			keysPending.Clear();
			keysNow.Clear();
			keysBefore.Clear();
			clicksPending.Clear();
			clicksNow.Clear();
			typedPending.Clear();
			typedNow.Clear();
			GuiShown.Clear();
			Time.Reset();
			Random.seed = 0;
			GUI.enabled = true;
			LightmapSettings.lightmaps = new LightmapData[0];
			Physics.Reset();
			version++;
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
			{
				sceneOrder.Add(name);
			}
			scenes[name] = build;
		}

		/// An asset object: outside the scene (not found, not updated, no Awake) until Instantiate copies it.
		public static GameObject CreatePrefab(string name)
		{
			makingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				assets.Add(go);
				return go;
			}
			finally
			{
				makingAsset = false;
			}
		}

		public static GameObject[] SceneObjects() { return objects.Where(go => !go.destroyed).ToArray(); }
		public static void PressKey(KeyCode key) { keysPending.Add(key); }
		public static void ClickGui(string caption) { clicksPending.Add(caption); }
		public static void TypeGui(int index, string text) { typedPending[index] = text; }

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		/// One frame: input, time, Start, fixed steps (FixedUpdate and physics), Update, animation,
		/// LateUpdate, OnGUI, then the frame's destroys and a level load asked for during it.
		static void Frame()
		{
			inFrame = true;
			keysBefore = keysNow;
			keysNow = keysPending;
			keysPending = new HashSet<KeyCode>();
			clicksNow = clicksPending;
			clicksPending = new List<string>();
			typedNow = typedPending;
			typedPending = new Dictionary<int, string>();
			Time.BeginFrame(FrameStep);
			try
			{
				foreach (MonoBehaviour mb in Scripts())
				{
					if (Runs(mb))
					{
						EnsureStarted(mb);
					}
				}
				while (Time.NextFixedStep())
				{
					inFixed = true;
					CallAll("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
					inFixed = false;
				}
				CallAll("Update");
				foreach (GameObject go in objects.ToArray())
				{
					Animation anim = go.active && !go.destroyed ? go.GetComponent<Animation>() : null;
					if (anim != null && anim.enabled)
					{
						anim.Advance(Time.deltaTime);
					}
				}
				CallAll("LateUpdate");
				GuiShown.Clear();
				textFieldIndex = 0;
				// Each running script that has OnGUI gets one call per frame here, whereas the
				// engine calls OnGUI several times per frame, once for each GUI event such as
				// layout and repaint.
				foreach (MonoBehaviour mb in Scripts())
				{
					if (Runs(mb) && Method(mb.GetType(), "OnGUI", 0) != null)
					{
						GUI.enabled = true;
						Call(mb, "OnGUI");
					}
				}
				foreach (GameObject go in toDestroy.ToArray())
				{
					DestroyNow(go);
				}
				toDestroy.Clear();
			}
			finally
			{
				inFixed = false;
				inFrame = false;
			}
			LoadPending();
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame || loading)
			{
				levelPending = name;
				return;
			}
			levelPending = name;
			LoadPending();
		}

		static void LoadPending()
		{
			while (levelPending != null)
			{
				string name = levelPending;
				levelPending = null;
				Load(name);
			}
		}

		/// Destroys the objects not kept, builds the scene, wakes its scripts, tells the kept ones.
		static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			loading = true;
			try
			{
				List<GameObject> kept = new List<GameObject>();
				foreach (GameObject go in objects.ToArray())
				{
					if (go.transform.root.owner.kept)
					{
						kept.Add(go);
					}
					else if (go.transform.parent == null)
					{
						DestroyNow(go);
					}
				}
				toDestroy.Clear();
				CurrentScene = name;
				building = true;
				try
				{
					build();
				}
				finally
				{
					building = false;
				}
				Wake(objects.ToList());
				foreach (GameObject go in kept)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (c is MonoBehaviour && go.active && !c.destroyed)
						{
							CallMessage(c, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
						}
					}
				}
			}
			finally
			{
				loading = false;
			}
		}

		internal static void Register(GameObject go)
		{
			if (!makingAsset)
			{
				go.inScene = true;
				objects.Add(go);
				version++;
			}
		}

		internal static void SetInScene(GameObject root, bool inScene)
		{
			List<GameObject> all = new List<GameObject>();
			GameObject.Collect(root.transform, all);
			foreach (GameObject go in all)
			{
				go.inScene = inScene;
				objects.Remove(go);
				if (inScene)
				{
					objects.Add(go);
				}
			}
			version++;
			if (inScene)
			{
				Wake(all);
			}
		}

		/// Awake on the not yet woken scripts of the active scene objects given, in ScriptOrder order
		/// (then object order); nothing while a scene builder runs.
		internal static void Wake(List<GameObject> gos)
		{
			if (building)
			{
				return;
			}
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in gos)
			{
				if (go.active && go.inScene && !go.destroyed)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && !c.destroyed)
						{
							list.Add((MonoBehaviour)c);
						}
					}
				}
			}
			foreach (MonoBehaviour mb in list.OrderBy(Order).ToList())
			{
				if (!mb.awoken && Object.Alive(mb) && mb.gameObject.active)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
			}
		}

		static int Order(MonoBehaviour mb)
		{
			int order;
			return ScriptOrder != null && ScriptOrder.TryGetValue(mb.GetType().Name, out order) ? order : 0;
		}

		/// Every script of the scene, in ScriptOrder order, then object order.
		static List<MonoBehaviour> Scripts()
		{
			if (scriptCacheVersion != version)
			{
				scriptCache = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).OrderBy(Order).ToList();
				scriptCacheVersion = version;
			}
			return scriptCache;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.active && mb.gameObject.inScene;
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (!mb.started)
			{
				mb.started = true;
				Call(mb, "Start");
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (Runs(mb))
				{
					EnsureStarted(mb);
					if (Runs(mb))
					{
						Call(mb, method);
					}
				}
			}
		}

		/// The method of that name declared nearest the script's own class, public or not, taking
		/// exactly the given number of parameters (or, with -1, none or one).
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				methods[type] = byName;
			}
			string key = name + "/" + parameters;
			MethodInfo found;
			if (byName.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && (n == parameters || (parameters < 0 && n <= 1)))
					{
						found = m;
						break;
					}
				}
			}
			byName[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Method(mb.GetType(), method, 0);
			if (m != null)
			{
				Invoke(m, mb, null);
			}
		}

		/// SendMessage's call: false when the script has no such method.
		internal static bool CallMessage(Component target, string method, object value)
		{
			MethodInfo m = Method(target.GetType(), method, -1);
			if (m == null)
			{
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			Invoke(m, target, args);
			return true;
		}

		/// Runs a script's method; an exception is logged and the loop goes on, as the engine does.
		static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				string trace = e.StackTrace ?? "";
				int nl = trace.IndexOf('\n');
				// Only the exception's type, message and first stack line are logged, whereas the
				// engine's console shows the whole stack trace.
				Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (nl > 0 ? trace.Substring(0, nl) : trace).Trim());
			}
		}

		/// At the end of the current frame, at once outside a frame.
		internal static void Destroy(GameObject go)
		{
			if ((object)go == null)
			{
				return;
			}
			if (inFrame)
			{
				toDestroy.Add(go);
			}
			else
			{
				DestroyNow(go);
			}
		}

		/// Removes the object with its children now, calling OnDestroy on woken scripts.
		static void DestroyNow(GameObject go)
		{
			if (!Object.Alive(go))
			{
				return;
			}
			List<GameObject> all = new List<GameObject>();
			GameObject.Collect(go.transform, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
					{
						Call((MonoBehaviour)c, "OnDestroy");
					}
				}
			}
			go.transform.parent = null;
			foreach (GameObject g in all)
			{
				MarkDestroyed(g);
				objects.Remove(g);
				assets.Remove(g);
			}
			version++;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
		}

		internal static bool GuiButton(string caption)
		{
			GuiShown.Add(caption);
			if (GUI.enabled && clicksNow.Remove(caption))
			{
				return true;
			}
			return false;
		}

		internal static string GuiTextField(string text)
		{
			string typed;
			if (typedNow.TryGetValue(textFieldIndex++, out typed) && GUI.enabled)
			{
				typedNow.Remove(textFieldIndex - 1);
				text = typed;
			}
			GuiShown.Add(text);
			return text;
		}
	}
}
