// Stand-in for UnityEngine.Color: an RGBA colour with float channels in [0, 1].
namespace UnityEngine
{
	public partial struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float inR, float inG, float inB, float inA)
		{
			r = inR;
			g = inG;
			b = inB;
			a = inA;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		/// <summary>
		/// inT is clamped to [0, 1].
		/// </summary>
		public static Color Lerp(Color inA, Color inB, float inT)
		{
			inT = Mathf.Clamp01(inT);
			return new Color(inA.r + (inB.r - inA.r) * inT, inA.g + (inB.g - inA.g) * inT, inA.b + (inB.b - inA.b) * inT, inA.a + (inB.a - inA.a) * inT);
		}

		/// <summary>
		/// Equal when closer than Unity's tolerance.
		/// </summary>
		public static bool operator ==(Color inA, Color inB)
		{
			float dr = inA.r - inB.r, dg = inA.g - inB.g, db = inA.b - inB.b, da = inA.a - inB.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator !=(Color inA, Color inB)
		{
			return !(inA == inB);
		}

		public static implicit operator Color32(Color inColor)
		{
			return new Color32(ToByte(inColor.r), ToByte(inColor.g), ToByte(inColor.b), ToByte(inColor.a));
		}

		private static byte ToByte(float inChannel)
		{
			return (byte)Mathf.Round(Mathf.Clamp01(inChannel) * 255f);
		}

		public override bool Equals(object inOther) { return inOther is Color other && r == other.r && g == other.g && b == other.b && a == other.a; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}
}
