using SimpleJSON;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// The game's art comes in asset bundles; none ship here. What each bundle holds is listed in the
	/// CDN file CONTENTS_FILE; a listed prefab is a blank placeholder carrying the component the list
	/// names for it, and the sprites and textures asked for are blank placeholders.
	/// </summary>
	public static class AssetBundleManager
	{
		public const string CONTENTS_FILE = "assetbundles.json";

		private static JSONNode _contents = new JSONClass();

		/// <summary>Takes the bundles' contents from CONTENTS_FILE: {bundle: {prefab name: component type name}}.</summary>
		public static void SetContents(JSONNode inContents)
		{
			_contents = inContents;
		}

		public static bool DoesAssetBundleContainAsset(string inAssetBundleName, string inAssetName)
		{
			return _contents[inAssetBundleName].ContainsKey(inAssetName);
		}

		/// <summary>
		/// A blank prefab for a listed prefab, a blank texture for a texture, null for anything else.
		/// </summary>
		public static T LoadAsset<T>(string inAssetBundleName, string inAssetName, bool inIsAsync = false) where T : Object
		{
			if (typeof(T) == typeof(GameObject) && DoesAssetBundleContainAsset(inAssetBundleName, inAssetName))
			{
				GameObject prefab = BlankPrefab.Make(System.Type.GetType(_contents[inAssetBundleName][inAssetName].Value));
				prefab.name = inAssetName;
				return prefab as T;
			}
			if (typeof(T).IsAssignableFrom(typeof(Texture2D)))
			{
				return new Texture2D(1, 1) { name = inAssetName } as T;
			}
			return null;
		}

		/// <summary>
		/// A blank 128x128 placeholder.
		/// </summary>
		public static Sprite LoadSprite(string inAssetBundleName, string inSpriteName)
		{
			return new Sprite { name = inSpriteName, rect = new Rect(0, 0, 128, 128) };
		}
	}
}
