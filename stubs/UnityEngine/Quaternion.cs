// Stand-in for UnityEngine.Quaternion: a rotation (Unity's Euler order: z, then x, then y).
using System;

namespace UnityEngine
{
	public partial struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float inX, float inY, float inZ, float inW)
		{
			x = inX;
			y = inY;
			z = inZ;
			w = inW;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float inX, float inY, float inZ)
		{
			float half = Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion(Mathf.Sin(inX * half), 0, 0, Mathf.Cos(inX * half));
			Quaternion qy = new Quaternion(0, Mathf.Sin(inY * half), 0, Mathf.Cos(inY * half));
			Quaternion qz = new Quaternion(0, 0, Mathf.Sin(inZ * half), Mathf.Cos(inZ * half));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 inEuler)
		{
			return Euler(inEuler.x, inEuler.y, inEuler.z);
		}

		/// <summary>
		/// Angles in degrees, each in [0, 360).
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				float sinX = Math.Clamp(2f * (w * x - y * z), -1f, 1f);
				float ax = (float)Math.Asin(sinX);
				float ay = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
				float az = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
			}
		}

		private static float Wrap(float inDegrees)
		{
			float wrapped = inDegrees % 360f;
			return wrapped < 0 ? wrapped + 360f : wrapped;
		}

		public static Quaternion Inverse(Quaternion inRotation)
		{
			return new Quaternion(-inRotation.x, -inRotation.y, -inRotation.z, inRotation.w);
		}

		public static Quaternion operator *(Quaternion inA, Quaternion inB)
		{
			return new Quaternion(
				inA.w * inB.x + inA.x * inB.w + inA.y * inB.z - inA.z * inB.y,
				inA.w * inB.y + inA.y * inB.w + inA.z * inB.x - inA.x * inB.z,
				inA.w * inB.z + inA.z * inB.w + inA.x * inB.y - inA.y * inB.x,
				inA.w * inB.w - inA.x * inB.x - inA.y * inB.y - inA.z * inB.z);
		}

		public static Vector3 operator *(Quaternion inRotation, Vector3 inPoint)
		{
			// v' = v + 2w(q x v) + 2 q x (q x v)
			Vector3 q = new Vector3(inRotation.x, inRotation.y, inRotation.z);
			Vector3 t = Cross(q, inPoint) * 2f;
			return inPoint + t * inRotation.w + Cross(q, t);
		}

		private static Vector3 Cross(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.y * inB.z - inA.z * inB.y, inA.z * inB.x - inA.x * inB.z, inA.x * inB.y - inA.y * inB.x);
		}
	}
}
