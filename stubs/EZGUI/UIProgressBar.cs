// Stand-in for the EZ GUI asset's UIProgressBar: a bar filled from 0 to 1.
using System.Globalization;
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase
{
	public float val;

	public float Value
	{
		set { val = Mathf.Clamp01(value); }
	}

	internal override string Describe()
	{
		return "progress bar " + val.ToString("0.###", CultureInfo.InvariantCulture) + DescribeState();
	}
}
