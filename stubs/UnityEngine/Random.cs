// Stand-in for the Unity engine: Random, with Unity's ranges (int max exclusive, float max inclusive).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		// A number in [min, max): max is never returned; when max <= min, min is returned.
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			lock (s_random)
				return s_random.Next(min, max);
		}

		// A number in [min, max], both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// A number in [0, 1], both ends included.
		public static float value
		{
			get
			{
				lock (s_random)
					return (float)(s_random.Next(0, 0x1000001) / (double)0x1000000);
			}
		}
	}
}
