// Stand-in for the EZ GUI asset's drawn elements (sprites, texts, controls): a colour and a hidden flag.
using System.Globalization;
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public bool hidden;

	public virtual void Hide(bool tf)
	{
		hidden = tf;
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	// What the host's Describe prints for this element.
	internal abstract string Describe();

	internal string DescribeColor()
	{
		return string.Format(CultureInfo.InvariantCulture, "color ({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", color.r, color.g, color.b, color.a);
	}

	internal string DescribeHidden()
	{
		return hidden ? ", hidden" : string.Empty;
	}
}
