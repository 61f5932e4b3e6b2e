// Stand-in for UnityEngine.Material: named colour properties; textures are not kept, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A material's properties by name; copying gives an independent instance.
	/// </summary>
	public partial class Material : Object
	{
		private readonly Dictionary<string, Color> _colours = new Dictionary<string, Color>();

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
		}

		public Texture mainTexture
		{
			set { }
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

		public void SetTexture(string inName, Texture inValue)
		{
		}
	}
}
