// Stand-in for UnityEngine.Texture: a blank texture.
namespace UnityEngine
{
	public partial class Texture : Object
	{
	}
}
