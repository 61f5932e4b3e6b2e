// Stand-in for UnityEngine.Mathf: float maths (rounding to even at .5, as Unity).
using System;

namespace UnityEngine
{
	public partial struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float inF) { return Math.Abs(inF); }
		public static float Sqrt(float inF) { return (float)Math.Sqrt(inF); }
		public static float Sin(float inF) { return (float)Math.Sin(inF); }
		public static float Cos(float inF) { return (float)Math.Cos(inF); }
		public static float Acos(float inF) { return (float)Math.Acos(inF); }
		public static float Atan2(float inY, float inX) { return (float)Math.Atan2(inY, inX); }
		public static float Pow(float inF, float inP) { return (float)Math.Pow(inF, inP); }
		public static float Floor(float inF) { return (float)Math.Floor(inF); }
		public static float Round(float inF) { return (float)Math.Round(inF); }
		public static int FloorToInt(float inF) { return (int)Math.Floor(inF); }
		public static int RoundToInt(float inF) { return (int)Math.Round(inF); }
		public static float Max(float inA, float inB) { return inA > inB ? inA : inB; }
		public static int Max(int inA, int inB) { return inA > inB ? inA : inB; }

		public static float Clamp(float inValue, float inMin, float inMax)
		{
			return inValue < inMin ? inMin : inValue > inMax ? inMax : inValue;
		}

		public static int Clamp(int inValue, int inMin, int inMax)
		{
			return inValue < inMin ? inMin : inValue > inMax ? inMax : inValue;
		}

		public static float Clamp01(float inValue)
		{
			return Clamp(inValue, 0f, 1f);
		}

		/// <summary>
		/// inT is clamped to [0, 1].
		/// </summary>
		public static float Lerp(float inA, float inB, float inT)
		{
			return inA + (inB - inA) * Clamp01(inT);
		}
	}
}
