// Stand-in for UnityEngine.ColorUtility: parses HTML colour strings "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA".
using System.Globalization;

namespace UnityEngine
{
	public partial class ColorUtility
	{
		public static bool TryParseHtmlString(string inHtmlString, out Color outColor)
		{
			outColor = new Color(0, 0, 0, 1);
			// A name such as red fails here, while Unity also parses its named colours, which have
			// no leading '#'.
			if (string.IsNullOrEmpty(inHtmlString) || inHtmlString[0] != '#')
			{
				return false;
			}
			string hex = inHtmlString.Substring(1);
			if (hex.Length == 3 || hex.Length == 4)
			{
				string doubled = "";
				foreach (char c in hex)
				{
					doubled += new string(c, 2);
				}
				hex = doubled;
			}
			if (hex.Length == 6)
			{
				hex += "FF";
			}
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint rgba))
			{
				return false;
			}
			outColor = new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
			return true;
		}
	}
}
