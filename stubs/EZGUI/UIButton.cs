// Stand-in for the EZ GUI asset's UIButton: a control with a colour and an optional caption text.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	// The caption; when the host leaves it unset, the first SpriteText on the button or its children.
	public SpriteText caption;

	public SpriteText spriteText
	{
		get
		{
			if (caption == null)
			{
				caption = GetComponentInChildren<SpriteText>();
			}
			return caption;
		}
	}

	public Color Color
	{
		get { return color; }
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
		{
			spriteText.Hide(tf);
		}
	}

	// Lets go of what the button holds before its object is destroyed.
	public void Delete()
	{
		RemoveAllInputDelegates();
		controlIsEnabled = false;
		Hide(true);
	}

	internal override string Describe()
	{
		string text = spriteText != null ? " \"" + EZInput.Escape(spriteText.Text) + "\"" : string.Empty;
		return "button" + text + ", " + DescribeColor() + DescribeState();
	}
}
