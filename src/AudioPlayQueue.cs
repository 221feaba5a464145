using UnityEngine;

/// <summary>
/// Plays its clips one after another on its object's audio source
/// </summary>
public class AudioPlayQueue : MonoBehaviour
{
	public AudioClip[] Clips;
	
	// Index of the clip playing, -1 when the queue is not playing
	private int current = -1;
	
	public bool IsPlaying
	{
		get
		{
			return this.current >= 0;
		}
	}
	
	public void Play()
	{
		this.current = -1;
		PlayNext();
	}
	
	public void Stop()
	{
		this.current = -1;
		audio.Stop();
	}
	
	/// <summary>
	/// Goes on with the next clip when one ends
	/// </summary>
	public void Update()
	{
		if(this.current >= 0 && !audio.isPlaying)
		{
			PlayNext();
		}
	}
	
	private void PlayNext()
	{
		this.current++;
		if(this.current >= this.Clips.Length)
		{
			this.current = -1;
			return;
		}
		
		audio.clip = this.Clips[this.current];
		audio.Play();
	}
}
