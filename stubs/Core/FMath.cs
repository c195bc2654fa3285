// Stand-in for the PSM runtime (Sce.PlayStation.Core): FMath, float math used by src/.
using System;

namespace Sce.PlayStation.Core
{
	public static class FMath
	{
		public const float PI = (float)Math.PI;

		public static float Radians(float degrees)
		{
			return degrees * (PI / 180.0f);
		}

		public static float Degrees(float radians)
		{
			return radians * (180.0f / PI);
		}

		public static float Acos(float x)
		{
			return (float)Math.Acos(x);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		public static float Clamp(float x, float min, float max)
		{
			if (x < min)
				return min;
			if (x > max)
				return max;
			return x;
		}
	}
}
