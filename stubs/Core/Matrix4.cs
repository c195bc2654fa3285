// Stand-in for the PSM runtime (Sce.PlayStation.Core): Matrix4 as used by src/, real arithmetic.
// Mcr is column c, row r; points are column vectors, so translation sits in M41..M43
// and (a * b) applied to a point applies b first, then a.
using System;

namespace Sce.PlayStation.Core
{
	public struct Matrix4
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix4 Identity
		{
			get
			{
				Matrix4 m = new Matrix4();
				m.M11 = 1.0f;
				m.M22 = 1.0f;
				m.M33 = 1.0f;
				m.M44 = 1.0f;
				return m;
			}
		}

		public Vector4 ColumnW
		{
			get { return new Vector4(M41, M42, M43, M44); }
			set
			{
				M41 = value.X;
				M42 = value.Y;
				M43 = value.Z;
				M44 = value.W;
			}
		}

		public static Matrix4 Translation(Vector3 t)
		{
			Matrix4 m = Identity;
			m.M41 = t.X;
			m.M42 = t.Y;
			m.M43 = t.Z;
			return m;
		}

		public static Matrix4 Scale(Vector3 s)
		{
			return Scale(s.X, s.Y, s.Z);
		}

		public static Matrix4 Scale(float x, float y, float z)
		{
			Matrix4 m = new Matrix4();
			m.M11 = x;
			m.M22 = y;
			m.M33 = z;
			m.M44 = 1.0f;
			return m;
		}

		public static Matrix4 RotationX(float radians)
		{
			float c = (float)Math.Cos(radians);
			float s = (float)Math.Sin(radians);
			Matrix4 m = Identity;
			m.M22 = c;
			m.M23 = s;
			m.M32 = -s;
			m.M33 = c;
			return m;
		}

		public static Matrix4 RotationY(float radians)
		{
			float c = (float)Math.Cos(radians);
			float s = (float)Math.Sin(radians);
			Matrix4 m = Identity;
			m.M11 = c;
			m.M13 = -s;
			m.M31 = s;
			m.M33 = c;
			return m;
		}

		public static Matrix4 RotationZ(float radians)
		{
			float c = (float)Math.Cos(radians);
			float s = (float)Math.Sin(radians);
			Matrix4 m = Identity;
			m.M11 = c;
			m.M12 = s;
			m.M21 = -s;
			m.M22 = c;
			return m;
		}

		// Rotates about X first, then Y, then Z.
		public static Matrix4 RotationXyz(float x, float y, float z)
		{
			return RotationZ(z) * RotationY(y) * RotationX(x);
		}

		public static Matrix4 RotationXyz(Vector3 radians)
		{
			return RotationXyz(radians.X, radians.Y, radians.Z);
		}

		// Right-handed, clip z in -1..1 (OpenGL style).
		public static Matrix4 Perspective(float fovy, float aspect, float near, float far)
		{
			float f = 1.0f / (float)Math.Tan(fovy * 0.5f);
			Matrix4 m = new Matrix4();
			m.M11 = f / aspect;
			m.M22 = f;
			m.M33 = (far + near) / (near - far);
			m.M34 = -1.0f;
			m.M43 = (2.0f * far * near) / (near - far);
			return m;
		}

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 m = Identity;
			m.M11 = 2.0f / (right - left);
			m.M22 = 2.0f / (top - bottom);
			m.M33 = -2.0f / (far - near);
			m.M41 = -(right + left) / (right - left);
			m.M42 = -(top + bottom) / (top - bottom);
			m.M43 = -(far + near) / (far - near);
			return m;
		}

		// View matrix: the eye at the origin looking down -Z, up along +Y.
		public static Matrix4 LookAt(Vector3 eye, Vector3 center, Vector3 up)
		{
			Vector3 f = (center - eye).Normalize();
			Vector3 s = f.Cross(up).Normalize();
			Vector3 u = s.Cross(f);
			Matrix4 m = Identity;
			m.M11 = s.X;
			m.M21 = s.Y;
			m.M31 = s.Z;
			m.M12 = u.X;
			m.M22 = u.Y;
			m.M32 = u.Z;
			m.M13 = -f.X;
			m.M23 = -f.Y;
			m.M33 = -f.Z;
			m.M41 = -s.Dot(eye);
			m.M42 = -u.Dot(eye);
			m.M43 = f.Dot(eye);
			return m;
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			Matrix4 m;
			m.M11 = a.M11 * b.M11 + a.M21 * b.M12 + a.M31 * b.M13 + a.M41 * b.M14;
			m.M12 = a.M12 * b.M11 + a.M22 * b.M12 + a.M32 * b.M13 + a.M42 * b.M14;
			m.M13 = a.M13 * b.M11 + a.M23 * b.M12 + a.M33 * b.M13 + a.M43 * b.M14;
			m.M14 = a.M14 * b.M11 + a.M24 * b.M12 + a.M34 * b.M13 + a.M44 * b.M14;
			m.M21 = a.M11 * b.M21 + a.M21 * b.M22 + a.M31 * b.M23 + a.M41 * b.M24;
			m.M22 = a.M12 * b.M21 + a.M22 * b.M22 + a.M32 * b.M23 + a.M42 * b.M24;
			m.M23 = a.M13 * b.M21 + a.M23 * b.M22 + a.M33 * b.M23 + a.M43 * b.M24;
			m.M24 = a.M14 * b.M21 + a.M24 * b.M22 + a.M34 * b.M23 + a.M44 * b.M24;
			m.M31 = a.M11 * b.M31 + a.M21 * b.M32 + a.M31 * b.M33 + a.M41 * b.M34;
			m.M32 = a.M12 * b.M31 + a.M22 * b.M32 + a.M32 * b.M33 + a.M42 * b.M34;
			m.M33 = a.M13 * b.M31 + a.M23 * b.M32 + a.M33 * b.M33 + a.M43 * b.M34;
			m.M34 = a.M14 * b.M31 + a.M24 * b.M32 + a.M34 * b.M33 + a.M44 * b.M34;
			m.M41 = a.M11 * b.M41 + a.M21 * b.M42 + a.M31 * b.M43 + a.M41 * b.M44;
			m.M42 = a.M12 * b.M41 + a.M22 * b.M42 + a.M32 * b.M43 + a.M42 * b.M44;
			m.M43 = a.M13 * b.M41 + a.M23 * b.M42 + a.M33 * b.M43 + a.M43 * b.M44;
			m.M44 = a.M14 * b.M41 + a.M24 * b.M42 + a.M34 * b.M43 + a.M44 * b.M44;
			return m;
		}
	}
}
