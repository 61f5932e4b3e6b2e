using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes live copies of the game's prefabs; here each prefab is a blank one built for its
/// component.
/// </summary>
public class PrefabInstantiator : MonoBehaviour
{
	public static PrefabInstantiator Obj { get; private set; }

	private void Awake()
	{
		Obj = this;
	}

	private static GameObject Make(System.Type inComponentType)
	{
		return Instantiate(BlankPrefab.Make(inComponentType));
	}

	/// <summary>
	/// A bare koi object; the pond adds its fish component.
	/// </summary>
	public GameObject MakeKoi()
	{
		return new GameObject("Koi");
	}

	public GameObject MakeListItemCollectionColour()
	{
		return Make(typeof(ListItemCollectionColourClass));
	}

	public GameObject MakeListItemCollectionPattern()
	{
		return Make(typeof(ListItemCollectionPatternClass));
	}

	public GameObject MakeListItemDragonColour()
	{
		return Make(typeof(ListItemDragonColourClass));
	}

	public GameObject MakeListItemDragonPattern()
	{
		return Make(typeof(ListItemDragonPatternClass));
	}

	/// <summary>
	/// A UI image that can be moved and faded (RectTransform, Image, EasyMonoBehaviour).
	/// </summary>
	public GameObject MakeUiImage()
	{
		return new GameObject("UiImage", typeof(RectTransform), typeof(Image), typeof(EasyMonoBehaviour));
	}
}
