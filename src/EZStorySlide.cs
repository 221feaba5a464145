/*
 * One story slide made of a picture, typed-out text and a background plane, run by a FadeIn,
 * ShowStory, FadeOut, Done state machine that its owner advances by calling Update each frame.
 * Init prepares the slide fully transparent and hidden, and BringIn makes it visible and tappable.
 * The text is then revealed character by character while an audio queue plays. A tap finishes the
 * text at once, and a second tap or three seconds after printing starts the fade-out; IsDone
 * reports when the slide can be removed with Delete.
 */
using UnityEngine;
using System;

public class EZStorySlide  
{
	enum SlideState
	{
		FadeIn,
		ShowStory,
		FadeOut,
		Done,
	}

	/// <summary>
	/// Shared by both fade directions and running from 0 to 3, so a fade-out begun during the
	/// fade-in starts from the current opacity.
	/// </summary>
	float fadeInTimer;
	float alpha;
	float textSpeed;
	float textTimer;
	string slideText;
	Renderer textBackgroundRenderer;
	float originalTextBackgroundAlpha;
	float waitToSeeStory;
	
	int sumText;

	
	SlideState current = SlideState.FadeIn;
	
	UIButton slideGraphics;
	Color color;

	bool textHasPrinted = false;
	bool playerHasTouched = false;

    AudioPlayQueue audioQueue;

	public void Init(float speed, string text, UIButton graphics, GameObject textPlane, AudioPlayQueue audioQueue)
	{
		textBackgroundRenderer = textPlane.renderer;

        this.audioQueue = audioQueue;

		textSpeed = speed;
		slideText = text;
		sumText = text.Length;
		textTimer = 0;
		waitToSeeStory = 3;
		
		current = SlideState.FadeIn;
		originalTextBackgroundAlpha = textBackgroundRenderer.material.color.a;
		
		Color col = textBackgroundRenderer.material.color;
		col.a = 0;
		textBackgroundRenderer.material.color = col;
		textBackgroundRenderer.enabled = false;	
		
		slideGraphics = graphics;
		
		textHasPrinted = false;
		playerHasTouched = false ;
		
		slideGraphics.enabled = false;
		slideGraphics.controlIsEnabled = false;
		slideGraphics.Hide(true);
		
		color = slideGraphics.color;
		color.a = 0;
		slideGraphics.color = color;
		
		slideGraphics.AddInputDelegate(PlayerHasPressedPicture);
	}

	void Fade(bool fadeIn, float timeDelta)
	{
		if(fadeIn)
		{
			Color col = textBackgroundRenderer.material.color;
			// The timer advances at twice real time toward 3, so a full fade takes 1.5 seconds.
			fadeInTimer += timeDelta * 2;
			alpha = fadeInTimer / 3;
			// Background alpha is scaled to its original value, e.g. an original 0.8 at timer 1.5
			// gives 0.4, while the picture's alpha goes up to 1.
			col.a = originalTextBackgroundAlpha * fadeInTimer/3;
			if(fadeInTimer > 3)
			{
				fadeIn = false;
				fadeInTimer = 3;				
				current = SlideState.ShowStory;
			}
			
			color.a = alpha;
			slideGraphics.SetColor(color);
			
			slideGraphics.spriteText.SetColor(color);
			textBackgroundRenderer.material.color = col;	
			
		} else
		{
			Color col = textBackgroundRenderer.material.color;
			fadeInTimer -= timeDelta * 2;
			alpha = fadeInTimer / 3;
			if(fadeInTimer < 0)
			{
				fadeInTimer = 0;
				alpha = 0;
				slideGraphics.Hide(true);
				textBackgroundRenderer.enabled = false;	
				current = SlideState.Done;
			}
			col.a = originalTextBackgroundAlpha * fadeInTimer/3;
			
			color.a = alpha;
			slideGraphics.SetColor(color);
			
			slideGraphics.spriteText.SetColor(color);			
			textBackgroundRenderer.material.color = col;	
		}
		
	}

	public bool IsDone()
	{
		return (current == SlideState.Done);
	}

	public bool IsShowingStory()
	{
		return (SlideState.ShowStory == current);
	}
	
	public void Update(float storyGraphicsSpeed, float timeDelta)
	{
		switch(current)
		{
			case SlideState.FadeIn:
				Fade(true, timeDelta);
					break;
			case SlideState.ShowStory:
						if(textHasPrinted)
				{
                    waitToSeeStory -= timeDelta;
					if(waitToSeeStory < 0)
					{
						waitToSeeStory = 3;				
						current = SlideState.FadeOut;
					}
					if(playerHasTouched)
					{
						waitToSeeStory = 3;				
						current = SlideState.FadeOut;
						playerHasTouched = false;
					}
				}
				else //print text
				{
					if(!audioQueue.IsPlaying)
					{
						audioQueue.Play();
					} else
					{
						audioQueue.Update();
					}

                    if (playerHasTouched)
                    {
                        audioQueue.Stop();
                        
                        // Jumping the timer to textSpeed makes the count reach or pass the full
                        // length on this frame, so the whole text appears.
                        textTimer = textSpeed;
                        
                        playerHasTouched = false;
                    }

                    textTimer += timeDelta;

                    // The number of characters shown grows linearly, e.g. textSpeed 4 and 20
                    // characters give 5 characters after 1 second.
                    int aantal = (int)((textTimer / textSpeed) * sumText);

					// Printing only counts as done once the count goes strictly past the length;
					// the count is then clamped so Substring stays in range.
					if(aantal > sumText)
					{
						textHasPrinted = true;
						aantal = sumText;
					}

                    string newText = slideText.Substring(0, aantal);
					slideGraphics.spriteText.Text =	newText;	
				}
					break;
			case SlideState.FadeOut:
					// Any narration still playing is cut before fading out.
					if(audioQueue.IsPlaying)
                    {
                        audioQueue.Stop();
                    }
					Fade(false, timeDelta);
					break;
			case SlideState.Done:
					break;
		}
	}

	public void Delete()
	{
		slideGraphics.Delete();
		UnityEngine.Object.Destroy(slideGraphics.gameObject);
		UnityEngine.Object.Destroy(textBackgroundRenderer.gameObject);
	}
	
	public void HideSlide(bool status)
	{
		slideGraphics.Hide(status);
		textBackgroundRenderer.enabled = !status;	
	}
	
	public void BringIn()
	{
		color = slideGraphics.color;
		alpha = 0;
		color.a = alpha;
		slideGraphics.SetColor(color);		
		slideGraphics.spriteText.SetColor(color);			
		slideGraphics.Hide(false);
		textBackgroundRenderer.enabled = true;	
		
		slideGraphics.enabled = true;
		slideGraphics.controlIsEnabled = true;
	}
	
	public void PlayerSkipped()
	{
		// A finished slide stays Done; otherwise skipping goes straight to fading out from the
		// current opacity.
		if(current != SlideState.Done)
			current = SlideState.FadeOut;	
	}
	
	void PlayerHasPressedPicture(ref POINTER_INFO ptr)
	{
        // Only PRESS is recorded; Update consumes the flag and clears it.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			playerHasTouched = true;	
		}
	}
}
