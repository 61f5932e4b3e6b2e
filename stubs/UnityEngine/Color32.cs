// Stand-in for UnityEngine.Color32: an RGBA colour with byte channels.
namespace UnityEngine
{
	public partial struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte inR, byte inG, byte inB, byte inA)
		{
			r = inR;
			g = inG;
			b = inB;
			a = inA;
		}

		public static implicit operator Color(Color32 inColor)
		{
			return new Color(inColor.r / 255f, inColor.g / 255f, inColor.b / 255f, inColor.a / 255f);
		}
	}
}
