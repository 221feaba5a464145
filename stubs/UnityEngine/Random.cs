// Stand-in for the Unity engine's Random: a seeded System.Random under Unity's calls.
namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed;
		static System.Random rng = new System.Random(0);

		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				rng = new System.Random(value);
			}
		}

		/// An int from min (inclusive) to max (exclusive); min when the range is empty.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// A float from min to max, both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return (float)rng.Next(0, (1 << 24) + 1) / (1 << 24); } }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
				{
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				}
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do
				{
					v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				}
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
