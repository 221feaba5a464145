using UnityEngine;

/// <summary>
/// The level's sounds: music and ambience that fade with the menus, the safe and the yells
/// </summary>
public class AudioController : MonoBehaviour
{
	public AudioSource Music;
	public AudioSource AmbientFire;
	public AudioSource SafeOpen;
	public AudioSource SafeLocked;
	public AudioSource CriticalHitBodyYell;
	public AudioSource CriticalHitHeadYell;
	
	private float musicVolume;
	private float ambientVolume;
	
	// Fade of music and ambience, 0 silent to 1 full
	private float fade = 1.0f;
	private float fadeTarget = 1.0f;
	private float fadeSpeed;
	
	private void Awake()
	{
		this.musicVolume = this.Music.volume;
		this.ambientVolume = this.AmbientFire.volume;
	}
	
	private void Start()
	{
		this.Music.Play();
	}
	
	/// <summary>
	/// Fades music and ambience in or out over the given seconds
	/// </summary>
	public void StartFade(bool fadeIn, float time)
	{
		this.fadeTarget = fadeIn ? 1.0f : 0.0f;
		this.fadeSpeed = time > 0.0f ? 1.0f / time : float.MaxValue;
	}
	
	/// <summary>
	/// Called by the scene manager every frame, paused or not
	/// </summary>
	public void Update(float timeDelta)
	{
		if(this.fade == this.fadeTarget)
		{
			return;
		}
		
		this.fade = Mathf.MoveTowards(this.fade, this.fadeTarget, this.fadeSpeed * timeDelta);
		this.Music.volume = this.musicVolume * this.fade;
		this.AmbientFire.volume = this.ambientVolume * this.fade;
	}
	
	/// <summary>
	/// The safe opening, or rattling while locked
	/// </summary>
	public void PlaySafeSound(bool open)
	{
		if(open)
		{
			this.SafeOpen.Play();
		}
		else if(!this.SafeLocked.isPlaying)
		{
			this.SafeLocked.Play();
		}
	}
	
	public void PlayAmbientFire(bool play)
	{
		if(!play)
		{
			this.AmbientFire.Stop();
		}
		else if(!this.AmbientFire.isPlaying)
		{
			this.AmbientFire.Play();
		}
	}
	
	public void PlayCriticalHitBodyYell()
	{
		this.CriticalHitBodyYell.Play();
	}
	
	public void PlayCriticalHitHeadYell()
	{
		this.CriticalHitHeadYell.Play();
	}
}
