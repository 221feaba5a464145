/*
 * Fades a full-screen overlay of two buttons in or out, and at the end of a fade-in either loads
 * the next level or resets the game. ShowPreLoad starts a fade to opaque, and ShowEndLoad starts a
 * fade back to clear. UpdateLoadingScreen must then be called each frame; each fade lasts overTime
 * seconds.
 */
using UnityEngine;

public class EZLoadingScreen : MonoBehaviour 
{
	
	public UIButton backgroundFade;
	public UIButton loadFade;
	public Camera cameraScale;
	
	// internal
	private bool _active;
	
	private bool preload;
	
	private float timer;
	private string next;
	private int calls;
	
	private float overTime = 1.0f;
	
	private Color startColor;
	private Color currentColor;
	
	public void Start()
	{
	}
	
	public void Init()
	{
		next = string.Empty;
		_active = false;
		backgroundFade.controlIsEnabled = true;
		loadFade.controlIsEnabled = true;
		
		// Starts from the background's colour with alpha cleared, so fades keep its tint.
		startColor = currentColor = backgroundFade.color;
		startColor.a = currentColor.a = 0;
		Hide(true);
	}
	
	public bool UpdateLoadingScreen(float timeDelta )
	{
		if( timeDelta == 0.0f )
		{
			// A zero delta, as when time is paused, falls back to the fixed step so the fade still
			// advances.
			timeDelta = Time.fixedDeltaTime;
		}
		
		timer -= timeDelta;
		
		if( timer <= 0.0f )
		{
			timer = 0.0f;
			
			if( true == preload )
			{
				// calls is 1 after ShowPreLoad, so the first frame at zero only decrements it and
				// the load or reset happens on the following frame, after a fully opaque frame has
				// been set.
				if( 0 >= calls )
				{
					_active = false;
					
					if( next != null )
					{
						LevelSpawnController.ChallengeTrackerInstance.Save();
						Debug.Log( "SAVE DATA" );
						Application.LoadLevel( next );
					}
					else
					{
						ShowEndLoad();
						Debug.Log( "RESET DATA" );
						LevelSpawnController.RestartSingeltons();
					}
				}
				
				
				calls--;
			}
			else
			{
				_active = false;					
				Hide(true);
				return true;
			}
		}
		
		if( true == preload )
		{
			// Example: with overTime 1 and timer 0.25, alpha is 0.75 while fading in and 0.25
			// while fading out.
			currentColor.a = (overTime - timer) / overTime;
		}
		else
		{
			currentColor.a = timer / overTime;
		}
		SetColor( currentColor );

		return false;
	}
	
	public bool IsActive()
	{
		return _active;
	}
	
	public void SetColor( Color color )
	{
		currentColor = color;
		backgroundFade.SetColor( color );
		loadFade.SetColor( color );
	}
	
	public void ShowPreLoad( string next )
	{
		if(next == null)
		{
			SetColor(new Color(0,0,0,0));
		}
		else
		{
			SetColor( startColor );
		}
		
		
		this.next = next;
		calls = 1;
		timer = overTime;
		preload = true;
		_active = true;
		Hide(false);
	}
	
	public void ShowEndLoad()
	{
		preload = false;
		_active = true;
		timer = overTime;
		Hide(false);
	}
	
	public void Hide( bool hide )
	{
		// Use this to disable loading background and keep fade enabled.
		if(loadFade.Color.r == 0 && loadFade.Color.g == 0 && loadFade.Color.b == 0)
		{
			backgroundFade.Hide(true);
		}
		else
		{
			backgroundFade.Hide( hide );	
		}
		loadFade.Hide( hide );
	}
}
