using UnityEngine;

/// <summary>
/// A page of the dragon colours carousel, one page wide, showing one colour of the collection.
/// </summary>
public class ListItemDragonColourClass : ListItemBaseClass
{
	private const float PAGE_WIDTH = 640f;
	private const float PAGE_HEIGHT = 640f;

	private void Awake()
	{
		GetComponent<RectTransform>().sizeDelta = new Vector2(PAGE_WIDTH, PAGE_HEIGHT);
	}
}
