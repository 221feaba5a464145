using UnityEngine;

/// <summary>
/// The device's own input: the back key, and the game pad of an Xperia Play
/// </summary>
public class AndroidInputManager
{
	private const string XperiaPlayModel = "R800i";
	
	// The pad counts as slid out while it is used
	private const float NavigationTimeout = 5.0f;
	
	private XperiaPlay xperiaPlay = new XperiaPlay();
	private float lastPadUse = -NavigationTimeout;
	
	/// <summary>
	/// Android's back key arrives as Escape
	/// </summary>
	public bool BackDown
	{
		get
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}
	}
	
	public bool IsXperiaPlay
	{
		get
		{
			return SystemInfo.deviceModel == XperiaPlayModel;
		}
	}
	
	/// <summary>
	/// Whether the Xperia Play's game pad is slid out: a key of the pad was used in the last seconds
	/// </summary>
	public bool IsNavigationVisible
	{
		get
		{
			if(!IsXperiaPlay)
			{
				return false;
			}
			
			if(xperiaPlay.AnyKey)
			{
				lastPadUse = Time.time;
			}
			
			float idle = Time.time - lastPadUse;
			return idle >= 0.0f && idle < NavigationTimeout;
		}
	}
	
	public XperiaPlay XperiaPlayInstace
	{
		get
		{
			return xperiaPlay;
		}
	}
}
