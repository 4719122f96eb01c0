// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity engine math; Random is seeded so runs repeat).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan(float f) => (float)Math.Atan(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Exp(float p) => (float)Math.Exp(p);
		public static float Log(float f, float p) => (float)Math.Log(f, p);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float PingPong(float t, float length)
		{
			t = Clamp(t - Floor(t / (length * 2f)) * length * 2f, 0f, length * 2f);
			return length - Math.Abs(t - length);
		}
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed repeats the same sequence on every run, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		static readonly System.Random s_rand = new System.Random(12345);

		// [0, 1], both ends included.
		public static float value => s_rand.Next(0x1000001) / (float)0x1000000;
		// float: min and max included.
		public static float Range(float min, float max) => min + (max - min) * value;
		// int: min included, max excluded (min when they are equal).
		public static int Range(int min, int max)
		{
			if (min < max) return min + s_rand.Next(max - min);
			return min > max ? min - s_rand.Next(min - max) : min;
		}
	}
}
