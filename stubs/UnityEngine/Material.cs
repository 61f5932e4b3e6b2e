// Stand-in for UnityEngine.Material: named colour and texture properties, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A material's properties by name; copying gives an independent instance.
	/// </summary>
	public partial class Material : Object
	{
		private const string MAIN_TEXTURE = "_MainTex";

		private readonly Dictionary<string, Color> _colours = new Dictionary<string, Color>();
		private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public Material()
		{
		}

		/// <summary>
		/// A copy of inSource with its own property values.
		/// </summary>
		public Material(Material inSource)
		{
			name = inSource.name;
			_colours = new Dictionary<string, Color>(inSource._colours);
			_textures = new Dictionary<string, Texture>(inSource._textures);
		}

		public Texture mainTexture
		{
			get { return GetTexture(MAIN_TEXTURE); }
			set { SetTexture(MAIN_TEXTURE, value); }
		}

		/// <summary>
		/// An unset property reads as (0, 0, 0, 0).
		/// </summary>
		public Color GetColor(string inName)
		{
			Color colour;
			_colours.TryGetValue(inName, out colour);
			return colour;
		}

		public void SetColor(string inName, Color inValue)
		{
			_colours[inName] = inValue;
		}

		private Texture GetTexture(string inName)
		{
			Texture texture;
			_textures.TryGetValue(inName, out texture);
			return texture;
		}

		public void SetTexture(string inName, Texture inValue)
		{
			_textures[inName] = inValue;
		}
	}
}
