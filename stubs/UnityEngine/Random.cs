// Stand-in for UnityEngine's Random: one generator for the whole game, repeatable after InitState.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>From min up to max excluded; min when they are equal; a reversed range gives (max, min].</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? rng.Next(min, max) : min - rng.Next(0, min - max);
		}
	}
}
