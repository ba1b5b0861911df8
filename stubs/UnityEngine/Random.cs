// Stand-in for the Unity engine (not Unity itself): Random, the engine's seedable random numbers.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s_seed = Environment.TickCount;
		static System.Random s_random = new System.Random(s_seed);

		/// Setting the seed restarts the sequence (the host sets it for repeatable runs).
		public static int seed
		{
			get { return s_seed; }
			set
			{
				s_seed = value;
				s_random = new System.Random(value);
			}
		}

		public static void InitState(int newSeed) { seed = newSeed; }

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

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = insideUnitSphere;
					if (v.sqrMagnitude > 1E-06f) return v.normalized;
				}
			}
		}
	}
}
