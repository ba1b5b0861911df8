// Stand-in for the Unity engine (not Unity itself): Random, the engine's random numbers.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();

		/// A whole number from min (included) to max (excluded); min when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_random.Next(min, max);
		}

		/// A number from min to max, both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// A number from 0 to 1, both included.
		public static float value
		{
			get { return (float)(s_random.Next(0, 0x1000001) / (double)0x1000000); }
		}
	}
}
