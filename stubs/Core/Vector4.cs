// Stand-in for the PSM runtime (Sce.PlayStation.Core): Vector4 as used by src/, real arithmetic.
namespace Sce.PlayStation.Core
{
	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		// Colour names of X, Y, Z, W.
		public float R
		{
			get { return X; }
			set { X = value; }
		}

		public float G
		{
			get { return Y; }
			set { Y = value; }
		}

		public float B
		{
			get { return Z; }
			set { Z = value; }
		}

		public float A
		{
			get { return W; }
			set { W = value; }
		}

		public static Vector4 operator +(Vector4 v, float s)
		{
			return new Vector4(v.X + s, v.Y + s, v.Z + s, v.W + s);
		}

		public static Vector4 operator -(Vector4 v, float s)
		{
			return new Vector4(v.X - s, v.Y - s, v.Z - s, v.W - s);
		}
	}
}
