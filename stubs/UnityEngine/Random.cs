// Stand-in for the Unity engine: Random (backed by System.Random; float Range includes its top, int Range excludes it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)s_Rng.NextDouble() * (maxInclusive - minInclusive);
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive == maxExclusive) return minInclusive;
			if (minInclusive < maxExclusive) return minInclusive + (int)(s_Rng.NextDouble() * ((long)maxExclusive - minInclusive));
			// Unity: with the bounds reversed, from max (exclusive) up to min (inclusive).
			return minInclusive - (int)(s_Rng.NextDouble() * ((long)minInclusive - maxExclusive));
		}
	}
}
