// Stand-in for UnityEngine.AssetBundle: no bundles exist here; the type is only named by the game's loader events.
namespace UnityEngine
{
	public partial class AssetBundle : Object
	{
	}
}
