// Stands in for UnityEngine.Random: seedable, repeatable.
namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// Starts from seed 0, so every run gives the same sequence; Unity seeds randomly at
		/// startup.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int s;
		public static int seed { get => s; set { s = value; rng = new System.Random(value); } }
		public static void InitState(int value) => seed = value;
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
