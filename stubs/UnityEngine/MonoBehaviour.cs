// Stand-in for the Unity engine's MonoBehaviour: the base of the game's scripts. The engine calls their
// Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI and messages by name; coroutines and Invoke
// are stepped once a frame after Update.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if (c.owner == this)
				{
					c.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time) { StartCoroutine(Delayed(methodName, time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Delayed(methodName, time, repeatRate));
		}

		public void CancelInvoke()
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if (c.owner == this && c.invoke != null)
				{
					c.done = true;
				}
			}
		}

		IEnumerator Delayed(string methodName, float time, float repeatRate)
		{
			Engine.coroutines[Engine.coroutines.Count - 1].invoke = methodName;
			yield return new WaitForSeconds(time);
			do
			{
				Engine.CallMessage(this, methodName, null);
				if (repeatRate >= 0f)
				{
					yield return new WaitForSeconds(repeatRate);
				}
			}
			while (repeatRate >= 0f);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// A running coroutine: resumed each frame, after a WaitForSeconds when the scaled time has passed,
	/// after a nested Coroutine when that one is done.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal string invoke;
		internal int lastFrame = -1;
		double resumeAt;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step()
		{
			if (done || Time.time < resumeAt || (waitFor != null && !waitFor.done))
			{
				return;
			}
			lastFrame = Time.frameCount;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.LogException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait != null ? Time.time + wait.seconds : 0.0;
			waitFor = routine.Current as Coroutine;
		}
	}
}
