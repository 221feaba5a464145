/*
 * Shows a text notification that fades in, waits four seconds, fades out, then deactivates itself.
 * Show sets the text, plays the sound, reactivates the object, restarts the wait and runs one
 * update at once.
 */
using UnityEngine;

public class EZNotification : MonoBehaviour
{
	public enum State
	{
		FadeIn,
		Wait,
		FadeOut
	}

	private const float TimeBeforeHide = 4.0f;
	private const float FadeTime = 0.25f;
	private State _state;

	private float fadeValue;
	private float waitTime;
	
	public UIButton background;
	public UIButton caption;
	public SpriteText text;
	public AudioSource notificationSound;
	
	
	public void Init()
	{
		_state = State.FadeOut;
		fadeValue = 0;
		waitTime = 0;
	}
	
	public void Show( string text )
	{
		this.text.Text = text;
		waitTime = 0;
		// A notification arriving while one is already showing keeps the current state and only
		// restarts the wait.
		if( _state == State.FadeOut )
		{
			_state = State.FadeIn;		
		}
		
		// Play sound..
		notificationSound.Play();
		
		if(gameObject.active == false)
		{
			gameObject.SetActiveRecursively( true );
		}
			
		Update();
	}
	
	public void Update()
	{
		float dt = Time.deltaTime;
		if( dt == 0 )
		{
			dt = Time.fixedDeltaTime;	
		}
		
		// Transparency is not touched while waiting, so the last fade-in alpha stays.
		if( _state == State.Wait )
		{
			waitTime += dt;
			if( waitTime > TimeBeforeHide )
			{
				_state = State.FadeOut;
			}
		}
		else
		{
				
			if( _state == State.FadeIn)
			{
				fadeValue += dt;
				// The fade-in runs about one second, though alpha reaches 1 after FadeTime; e.g.
				// fadeValue 0.5 gives alpha 0.5 / 0.25 = 2.
				if( fadeValue > 1 )
				{
					_state = State.Wait;
				}
			}
			else
			{
				fadeValue -= dt;
				if( fadeValue <= 0.0f)
				{
					gameObject.SetActiveRecursively( false );
					return;
				}
			}
			
			UpdateTrasparency();
		}
	}
	
	private void UpdateTrasparency()
	{
		float alpha = 0;
		if( fadeValue != 0 )
		{
			alpha = fadeValue / FadeTime;
		}
		
		// The text colour's alpha is applied to the background and caption too, so all three fade
		// together.
		text.color.a = alpha;
		text.SetColor(text.color);
		
		background.SetColor(text.color);
		caption.SetColor(text.color);
	}
}
