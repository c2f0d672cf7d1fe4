// Stand-in for UnityEngine.Random: a seedable pseudo-random source.
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// Integer range: min inclusive, max exclusive (max returned when max <= min, as in Unity).
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
