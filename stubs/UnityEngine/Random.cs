// Stand-in for the Unity engine: Random, the engine's seedable xorshift128 generator.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static uint s_X, s_Y, s_Z, s_W;

		static Random() { InitState(Environment.TickCount); }

		/// <summary>Seeds the generator; the same seed gives the same sequence.</summary>
		public static void InitState(int seed)
		{
			s_X = (uint)seed;
			s_Y = s_X * 1812433253u + 1u;
			s_Z = s_Y * 1812433253u + 1u;
			s_W = s_Z * 1812433253u + 1u;
		}

		static uint Next()
		{
			uint t = s_X ^ (s_X << 11);
			s_X = s_Y; s_Y = s_Z; s_Z = s_W;
			return s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
		}

		/// <summary>0..1, both inclusive.</summary>
		public static float value => (Next() & 0x007FFFFFu) / 8388607f;

		/// <summary>min..max, both inclusive.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>min inclusive, max exclusive; min when they are equal; (max, min] when min is the greater.</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + (long)(Next() % (uint)((long)max - min)));
			if (min > max) return (int)(min - (long)(Next() % (uint)((long)min - max)));
			return min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float radius = (float)Math.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
