// Stand-in for UnityEngine.Vector3: a 3D vector.
namespace UnityEngine
{
	public partial struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float inX, float inY, float inZ)
		{
			x = inX;
			y = inY;
			z = inZ;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1E-05f ? this / length : zero;
			}
		}

		public void Set(float inX, float inY, float inZ)
		{
			x = inX;
			y = inY;
			z = inZ;
		}

		public static Vector3 Scale(Vector3 inA, Vector3 inB)
		{
			return new Vector3(inA.x * inB.x, inA.y * inB.y, inA.z * inB.z);
		}

		public static Vector3 ClampMagnitude(Vector3 inVector, float inMaxLength)
		{
			return inVector.sqrMagnitude > inMaxLength * inMaxLength ? inVector.normalized * inMaxLength : inVector;
		}

		public static Vector3 operator +(Vector3 inA, Vector3 inB) { return new Vector3(inA.x + inB.x, inA.y + inB.y, inA.z + inB.z); }
		public static Vector3 operator -(Vector3 inA, Vector3 inB) { return new Vector3(inA.x - inB.x, inA.y - inB.y, inA.z - inB.z); }
		public static Vector3 operator -(Vector3 inA) { return new Vector3(-inA.x, -inA.y, -inA.z); }
		public static Vector3 operator *(Vector3 inA, float inD) { return new Vector3(inA.x * inD, inA.y * inD, inA.z * inD); }
		public static Vector3 operator /(Vector3 inA, float inD) { return new Vector3(inA.x / inD, inA.y / inD, inA.z / inD); }
	}
}
