using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An ordered list of list items under this object. Items are reused: their data is replaced and
/// shown by index, and hidden with their data cleared until reused.
/// </summary>
public class ListCollectionBaseClass : MonoBehaviour
{
	[SerializeField] private float _itemHeight = 100f;

	private readonly List<ListItemBaseClass> _items = new List<ListItemBaseClass>();
	private readonly List<ListItemBaseClass> _keptOnReset = new List<ListItemBaseClass>();

	public int Count
	{
		get { return _items.Count; }
	}

	public int NumItemsWithData
	{
		get { return _items.FindAll(item => item.Data != null).Count; }
	}

	/// <summary>Takes the list items already under this object as the list, in order.</summary>
	public void Initialise()
	{
		_items.Clear();
		_items.AddRange(GetComponentsInChildren<ListItemBaseClass>(true));
	}

	/// <summary>
	/// Adds a shown item, at the end or (insertIntoGrid) at toIndex. An item added with
	/// initialHideInsteadOfDelete is hidden rather than destroyed by RunTimeReset.
	/// </summary>
	public void AddItem(ListItemBaseClass inItem, bool initialHideInsteadOfDelete = false, bool insertIntoGrid = false, int toIndex = -1)
	{
		if (inItem.transform.parent != transform)
		{
			inItem.transform.SetParent(transform, false);
		}

		int index = insertIntoGrid && toIndex >= 0 && toIndex < _items.Count ? toIndex : _items.Count;
		_items.Insert(index, inItem);
		if (initialHideInsteadOfDelete)
		{
			_keptOnReset.Add(inItem);
		}

		NameItems();
		inItem.gameObject.SetActive(true);
	}

	/// <summary>Adds a new item of type T, from its blank prefab, showing inData.</summary>
	public void AddNewItem<T>(ListItemDataBaseClass inData) where T : ListItemBaseClass
	{
		T item = Instantiate(BlankPrefab.Make<T>());
		item.Data = inData;
		AddItem(item);
	}

	public ListItemBaseClass GetItem(int inIndex)
	{
		return _items[inIndex];
	}

	public void RemoveItem(ListItemBaseClass inItem)
	{
		_items.Remove(inItem);
		_keptOnReset.Remove(inItem);
		NameItems();
	}

	public void ReplaceData(int inIndex, ListItemDataBaseClass inData)
	{
		_items[inIndex].Data = inData;
	}

	public void ShowItem(int inIndex, bool ignoreListCollectionScrollPosition = false)
	{
		_items[inIndex].gameObject.SetActive(true);
	}

	public void HideListAndClearData()
	{
		foreach (ListItemBaseClass item in _items)
		{
			item.Data = null;
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>Sets the list's height for inNumItems items (by default those with data).</summary>
	public void AdjustHeight(int inNumItems = -1)
	{
		if (inNumItems < 0)
		{
			inNumItems = NumItemsWithData;
		}

		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, inNumItems * _itemHeight);
	}

	/// <summary>Empties the list: items are destroyed, or hidden with no data if kept on reset.</summary>
	public void RunTimeReset()
	{
		foreach (ListItemBaseClass item in _items)
		{
			if (_keptOnReset.Contains(item))
			{
				item.Data = null;
				item.gameObject.SetActive(false);
			}
			else
			{
				Destroy(item.gameObject);
			}
		}
		_items.Clear();
		_items.AddRange(_keptOnReset);
	}

	// Items are named by their place (Item0, Item1, ...) so a path can name one.
	private void NameItems()
	{
		for (int index = 0; index < _items.Count; index++)
		{
			_items[index].name = "Item" + index;
		}
	}
}
