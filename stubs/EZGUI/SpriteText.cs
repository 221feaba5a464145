// Stand-in for the EZ GUI asset's SpriteText: a line (or lines) of text with a colour.
using UnityEngine;

public class SpriteText : SpriteRoot
{
	public string text = string.Empty;

	// World units one character takes across; TotalWidth counts the longest line in these.
	public float characterWidth = 0.5f;

	public string Text
	{
		get { return text; }
		set { text = value ?? string.Empty; }
	}

	public float TotalWidth
	{
		get
		{
			int longest = 0;
			foreach (string line in text.Split('\n'))
			{
				if (line.Length > longest)
				{
					longest = line.Length;
				}
			}
			return longest * characterWidth;
		}
	}

	internal override string Describe()
	{
		return "text \"" + EZInput.Escape(text) + "\", " + DescribeColor() + DescribeHidden();
	}
}
