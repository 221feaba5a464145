// Stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts. The engine calls their
// Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI and messages by name; no coroutines run.
using System;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// Nothing starts coroutines, so there are none to stop.
		public void StopAllCoroutines()
		{
		}
	}
}
