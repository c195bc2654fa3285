// Stand-in for the PSM runtime (Sce.PlayStation.Core): Vector2 as used by src/, real arithmetic.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float xy)
		{
			X = xy;
			Y = xy;
		}

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Length is private in this stub, so callers outside Vector2 cannot use it, whereas the
		/// PSM Vector2 exposes Length() publicly.
		/// </summary>
		private float Length()
		{
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		// Returns a unit vector; the vector itself is not changed.
		public Vector2 Normalize()
		{
			float length = Length();
			return new Vector2(X / length, Y / length);
		}

		public float Dot(Vector2 v)
		{
			return X * v.X + Y * v.Y;
		}

		public float Distance(Vector2 v)
		{
			return (this - v).Length();
		}

		public Vector2 Lerp(Vector2 v, float t)
		{
			return this + (v - this) * t;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X + b.X, a.Y + b.Y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X - b.X, a.Y - b.Y);
		}

		public static Vector2 operator +(Vector2 v, float s)
		{
			return new Vector2(v.X + s, v.Y + s);
		}

		public static Vector2 operator *(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X * b.X, a.Y * b.Y);
		}

		public static Vector2 operator *(Vector2 v, float s)
		{
			return new Vector2(v.X * s, v.Y * s);
		}

		public static Vector2 operator *(float s, Vector2 v)
		{
			return new Vector2(v.X * s, v.Y * s);
		}

		public static Vector2 operator /(Vector2 a, Vector2 b)
		{
			return new Vector2(a.X / b.X, a.Y / b.Y);
		}

		public static Vector2 operator /(Vector2 v, float s)
		{
			return new Vector2(v.X / s, v.Y / s);
		}
	}
}
