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
		public bool loop;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] float startedAt;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || clip.length <= 0f || (float)Time.realNow - startedAt < clip.length); }
		}

		/// Plays the clip from its start; a source without a clip plays nothing.
		public void Play()
		{
			playing = clip != null;
			startedAt = (float)Time.realNow;
		}

		public void Stop() { playing = false; }
	}
}
