// Stand-in for the Unity engine's Time: a fixed frame step scaled by timeScale, fixed steps of
// fixedDeltaTime (0.02 s) catching up with the scaled time, frame counting.
namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		static double now;
		static double fixedNow;
		/// Unscaled seconds since the start, for the audio stand-in.
		internal static double realNow;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static int frameCount { get; private set; }

		/// The frame's scaled step; inside FixedUpdate the fixed step, as the engine reports it there.
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : frameDelta; } }
		public static float time { get { return (float)(Engine.inFixed ? fixedNow : now); } }

		internal static void Reset()
		{
			frameDelta = 0f;
			now = fixedNow = realNow = 0.0;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void BeginFrame(float step)
		{
			frameCount++;
			frameDelta = step * timeScale;
			now += frameDelta;
			realNow += step;
		}

		/// Moves the fixed clock one step when it is behind the scaled time; false when it has caught up.
		internal static bool NextFixedStep()
		{
			if (fixedNow + fixedDeltaTime > now + 1e-6)
			{
				return false;
			}
			fixedNow += fixedDeltaTime;
			return true;
		}
	}
}
