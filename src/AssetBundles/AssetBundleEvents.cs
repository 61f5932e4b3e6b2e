/*
 * Callback signatures for sprite dictionary build progress and for finished asset bundle loads.
 */
using UnityEngine;

namespace AssetBundles
{
	public delegate void ABBuildSpriteDictionaryEventHandler(float progress);

	public delegate void OnAssetBundleLoadedHandler(AssetBundle inAssetBundle, string inError);
}
