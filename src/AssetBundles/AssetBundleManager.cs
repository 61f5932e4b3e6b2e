using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// The game's art comes in asset bundles; none ship here, so the bundles hold nothing and the
	/// sprites and textures asked for are blank placeholders.
	/// </summary>
	public static class AssetBundleManager
	{
		public static bool DoesAssetBundleContainAsset(string inAssetBundleName, string inAssetName)
		{
			return false;
		}

		/// <summary>
		/// A blank texture for a texture, null for anything else.
		/// </summary>
		public static T LoadAsset<T>(string inAssetBundleName, string inAssetName, bool inIsAsync = false) where T : Object
		{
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
