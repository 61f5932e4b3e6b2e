using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// The game's art comes in asset bundles; none ship here. Sprites and textures asked for are
	/// blank placeholders, and a bundle contains only what was put into it with AddAsset.
	/// </summary>
	public static class AssetBundleManager
	{
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static void AddAsset(string inAssetBundleName, string inAssetName, Object inAsset)
		{
			_assets[inAssetBundleName + "/" + inAssetName] = inAsset;
		}

		public static bool DoesAssetBundleContainAsset(string inAssetBundleName, string inAssetName)
		{
			return _assets.ContainsKey(inAssetBundleName + "/" + inAssetName);
		}

		/// <summary>
		/// The asset put into the bundle; otherwise a blank texture for a texture, null for anything else.
		/// </summary>
		public static T LoadAsset<T>(string inAssetBundleName, string inAssetName, bool inIsAsync = false) where T : Object
		{
			Object asset;
			if (_assets.TryGetValue(inAssetBundleName + "/" + inAssetName, out asset))
			{
				return asset as T;
			}
			if (typeof(T).IsAssignableFrom(typeof(Texture2D)))
			{
				return new Texture2D(1, 1) { name = inAssetName } as T;
			}
			return null;
		}

		/// <summary>
		/// The sprite put into the bundle, otherwise a blank 128x128 placeholder.
		/// </summary>
		public static Sprite LoadSprite(string inAssetBundleName, string inSpriteName)
		{
			Sprite sprite = LoadAsset<Sprite>(inAssetBundleName, inSpriteName);
			if (sprite == null)
			{
				sprite = new Sprite { name = inSpriteName, rect = new Rect(0, 0, 128, 128) };
			}
			return sprite;
		}
	}
}
