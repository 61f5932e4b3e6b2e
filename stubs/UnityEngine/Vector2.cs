// Stand-in for UnityEngine.Vector2: a 2D vector.
namespace UnityEngine
{
	public partial struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float inX, float inY)
		{
			x = inX;
			y = inY;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 left { get { return new Vector2(-1, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

		public Vector2 normalized
		{
			get
			{
				float length = magnitude;
				return length > 1E-05f ? this / length : zero;
			}
		}

		public void Set(float inX, float inY)
		{
			x = inX;
			y = inY;
		}

		public static Vector2 Scale(Vector2 inA, Vector2 inB)
		{
			return new Vector2(inA.x * inB.x, inA.y * inB.y);
		}

		public static Vector2 ClampMagnitude(Vector2 inVector, float inMaxLength)
		{
			return inVector.sqrMagnitude > inMaxLength * inMaxLength ? inVector.normalized * inMaxLength : inVector;
		}

		public static Vector2 operator +(Vector2 inA, Vector2 inB) { return new Vector2(inA.x + inB.x, inA.y + inB.y); }
		public static Vector2 operator -(Vector2 inA, Vector2 inB) { return new Vector2(inA.x - inB.x, inA.y - inB.y); }
		public static Vector2 operator *(Vector2 inA, float inD) { return new Vector2(inA.x * inD, inA.y * inD); }
		public static Vector2 operator *(float inD, Vector2 inA) { return new Vector2(inA.x * inD, inA.y * inD); }
		public static Vector2 operator /(Vector2 inA, float inD) { return new Vector2(inA.x / inD, inA.y / inD); }

		/// <summary>
		/// Equal when closer than Unity's tolerance.
		/// </summary>
		public static bool operator ==(Vector2 inA, Vector2 inB) { return (inA - inB).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 inA, Vector2 inB) { return !(inA == inB); }

		public override bool Equals(object inOther) { return inOther is Vector2 other && x == other.x && y == other.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
	}
}
