// Stand-in for the Unity engine's immediate-mode GUI and GUISkin: nothing is drawn; what an OnGUI pass
// shows is listed in Engine.GuiShown, a button returns true in the frame the host clicked its caption
// (Engine.ClickGui) and a text field returns what the host typed into it (Engine.TypeGui).
namespace UnityEngine
{
	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		/// Reset to true before each script's OnGUI, as the engine does; a disabled control takes no input.
		public static bool enabled = true;

		/// The game sets it; nothing is drawn with it.
		public static GUISkin skin;

		public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }

		/// An image button: its caption is the texture's name.
		public static bool Button(Rect position, Texture image) { return Engine.GuiButton(image != null ? image.name : ""); }
		public static string TextField(Rect position, string text) { return Engine.GuiTextField(text); }

		public static void Label(Rect position, string text) { Engine.GuiShown.Add(text); }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
			{
				Engine.GuiShown.Add(image.name);
			}
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		public static void EndScrollView()
		{
		}
	}
}
