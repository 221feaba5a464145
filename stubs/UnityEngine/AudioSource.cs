// Stand-in for the Unity engine's AudioSource and AudioClip: a source "plays" its clip for the clip's
// length in unscaled time (or until stopped when looping or when the clip has no length).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] bool paused;
		[System.NonSerialized] float startedAt;
		[System.NonSerialized] float pausedAt;

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || clip.length <= 0f || time < clip.length); }
		}

		/// Seconds into the clip.
		public float time { get { return playing ? (paused ? pausedAt : Time.realtimeSinceStartup - startedAt) * pitch : 0f; } }

		/// Plays the clip from its start (or resumes it after Pause); a source without a clip plays nothing.
		public void Play()
		{
			if (clip == null)
			{
				playing = false;
				return;
			}
			if (playing && paused)
			{
				startedAt = Time.realtimeSinceStartup - pausedAt;
			}
			else
			{
				startedAt = Time.realtimeSinceStartup;
			}
			playing = true;
			paused = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (playing && !paused)
			{
				pausedAt = Time.realtimeSinceStartup - startedAt;
				paused = true;
			}
		}

		/// Plays a clip over whatever the source plays; it does not change the source's own clip or state.
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }

		/// The last clip PlayOneShot played, for the host to see.
		[System.NonSerialized] public AudioClip lastOneShot;
	}
}
