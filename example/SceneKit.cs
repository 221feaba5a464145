// Small shapes the scene builders repeat: an object under a parent, a button with its caption, a text,
// a blank sprite, a panel, an audio source. Usable from any builder (`using static SceneKit;`).
using UnityEngine;

public static class SceneKit
{
	/// <summary>
	/// An empty object under parent (or at the root when parent is null), at the parent's place
	/// </summary>
	public static GameObject Object(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}
	
	/// <summary>
	/// An object under parent carrying a component of type T, which is returned
	/// </summary>
	public static T Object<T>(string name, Transform parent) where T : Component
	{
		return Object(name, parent).AddComponent<T>();
	}
	
	/// <summary>
	/// A UIButton; its caption (if any) is a SpriteText on a child called NAME + "Text"
	/// </summary>
	public static UIButton Button(string name, string caption, Transform parent)
	{
		UIButton button = Object<UIButton>(name, parent);
		if(caption != null)
		{
			button.caption = Text(name + "Text", caption, button.transform);
		}
		return button;
	}
	
	public static SpriteText Text(string name, string text, Transform parent)
	{
		SpriteText spriteText = Object<SpriteText>(name, parent);
		spriteText.Text = text;
		return spriteText;
	}
	
	/// <summary>
	/// A blank picture (the art is not here)
	/// </summary>
	public static SimpleSprite Sprite(string name, Transform parent)
	{
		return Object<SimpleSprite>(name, parent);
	}
	
	public static UIPanel Panel(string name, Transform parent)
	{
		return Object<UIPanel>(name, parent);
	}
	
	/// <summary>
	/// An audio source with a blank clip
	/// </summary>
	public static AudioSource Audio(string name, Transform parent)
	{
		AudioSource source = Object<AudioSource>(name, parent);
		source.clip = new AudioClip();
		return source;
	}
	
	/// <summary>
	/// No objects, for the PlacementContainers and similar arrays the scripts walk
	/// </summary>
	public static GameObject[] None()
	{
		return new GameObject[0];
	}
}
