// Stand-in for UnityEngine.Random; not the real UnityEngine. Seeded by EngineHost.Reset so a run repeats.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// Called by EngineHost.Reset.
		internal static void Seed(int seed) { rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }

		// The upper bound is excluded.
		public static int Range(int min, int max) { return min < max ? min + rng.Next(max - min) : min; }

		// Both bounds included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int RandomRange(int min, int max) { return Range(min, max); }

		public static float RandomRange(float min, float max) { return Range(min, max); }
	}
}
