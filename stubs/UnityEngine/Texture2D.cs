// Stand-in for UnityEngine.Texture2D and ImageConversion: LoadImage reads only the size from PNG or JPEG bytes.
namespace UnityEngine
{
	public partial class Texture2D : Texture
	{
		public Texture2D(int inWidth, int inHeight)
		{
			width = inWidth;
			height = inHeight;
		}

		internal void Resize(int inWidth, int inHeight)
		{
			width = inWidth;
			height = inHeight;
		}
	}

	public static partial class ImageConversion
	{
		/// <summary>
		/// True for PNG or JPEG bytes, whose header size the texture then takes; false (texture unchanged) otherwise.
		/// </summary>
		public static bool LoadImage(this Texture2D inTexture, byte[] inData)
		{
			if (inData.Length >= 24 && BigEndian(inData, 0, 4) == unchecked((int)0x89504E47) && BigEndian(inData, 4, 4) == 0x0D0A1A0A)
			{
				inTexture.Resize(BigEndian(inData, 16, 4), BigEndian(inData, 20, 4));
				return true;
			}
			if (inData.Length >= 4 && inData[0] == 0xFF && inData[1] == 0xD8)
			{
				// Walks the segments to the first start-of-frame marker (C0-CF except C4, C8, CC).
				int i = 2;
				while (i + 9 <= inData.Length && inData[i] == 0xFF)
				{
					byte marker = inData[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						inTexture.Resize(BigEndian(inData, i + 7, 2), BigEndian(inData, i + 5, 2));
						return true;
					}
					i += 2 + BigEndian(inData, i + 2, 2);
				}
			}
			return false;
		}

		private static int BigEndian(byte[] inData, int inStart, int inCount)
		{
			int value = 0;
			for (int i = 0; i < inCount; i++)
			{
				value = (value << 8) | inData[inStart + i];
			}
			return value;
		}
	}
}
