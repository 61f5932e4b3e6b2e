// Stand-in for UnityEngine.Texture2D and ImageConversion: LoadImage only recognises PNG or JPEG bytes.
using System;

namespace UnityEngine
{
	public partial class Texture2D : Texture
	{
		public Texture2D(int inWidth, int inHeight)
		{
		}
	}

	public static partial class ImageConversion
	{
		private static readonly byte[] PNG_SIGNATURE = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		private static readonly byte[] JPEG_SIGNATURE = { 0xFF, 0xD8, 0xFF };

		/// <summary>
		/// True for PNG or JPEG bytes (by their signature), false otherwise; nothing is decoded.
		/// </summary>
		public static bool LoadImage(this Texture2D inTexture, byte[] inData)
		{
			return inData.AsSpan().StartsWith(PNG_SIGNATURE) || inData.AsSpan().StartsWith(JPEG_SIGNATURE);
		}
	}
}
