// Stand-in for UnityEngine.Texture: a blank texture with a size.
namespace UnityEngine
{
	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
