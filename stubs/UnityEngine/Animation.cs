// Stand-in for the Unity engine's Animation, AnimationState and AnimationClip: named clips with lengths
// that play, cross-fade (at once), stop and rewind; time advances each frame and a clip that does not
// loop stops at its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		[System.NonSerialized] List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		/// Adds (or replaces) the named clip; the first clip added becomes the default clip.
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
			if (this.clip == null)
			{
				this.clip = clip;
			}
		}

		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			AnimationState s = states.Find(x => x.clip == clip && clip != null);
			return s != null && Play(s.name, PlayMode.StopSameLayer);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// Starts the clip from its start (unless it is playing already) and stops the others on its layer,
		/// or all others; a clip that does not exist is logged and nothing plays.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
			{
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (!state.enabled)
			{
				state.time = 0f;
			}
			state.enabled = true;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.time = 0f;
			}
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
				{
					continue;
				}
				s.time += dt;
				if (s.wrapMode != WrapMode.Loop && s.time >= s.length)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}

		internal override void CopiedFrom(Component original)
		{
			states = ((Animation)original).states.ConvertAll(s => s.Copy());
		}
	}
}
