// Stand-in for the Unity engine's Random: a seeded System.Random under Unity's calls.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);

		/// Set by the host; nothing reads it back.
		public static int seed { set { rng = new System.Random(value); } }

		/// An int from min (inclusive) to max (exclusive); min when the range is empty.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// A float from min to max, both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)rng.Next(0, (1 << 24) + 1) / (1 << 24); } }
	}
}
