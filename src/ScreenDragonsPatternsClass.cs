using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using lib.utils;

public class ScreenDragonsPatternsClass : ScreenPanelListClass {

	private enum PatternCategory
	{
		ALL = 0,
		INCOMPLETE = 1,
		COMPLETED = 2
	}

	private bool HasAtLeastOneDragonAscended
	{
		get
		{
			uint[] dragonCollection = GameClass.Obj.GameData.DragonCollection;

			for (int i = 0; i < dragonCollection.Length; i++)
			{
				if (dragonCollection[i] != 0u)
				{
					return true;
				}
			}

			return false;
		}
	}

	private const int TARGET_NUM_OF_UI_ITEMS_ON_SCREEN = 4;

    [SerializeField]
    private Scrollbar _patternListScrollBar;

    [SerializeField]
    private RectTransform _patternListScrollContent;

	[SerializeField]
	private ListItemCategoryToggleGroup _categoryToggleGroup;

	[SerializeField]
	private Text _emptyListText;

	[SerializeField]
	private Text[] _categoryTexts;

	[SerializeField]
	private Color _activeCategoryTextColor;

	[SerializeField]
	private Color _inactiveCategoryTextColor;

	private float _lastKnownScrollPos;
	private int _indexOfCollectionItemAtTopOfScreen;

	public override void SetActive(bool inActive, Mode inMode)
	{ 
		// Remember the scroll position on hide so the list reopens at the same place.
		if (!inActive)
		{
			if (_patternListScrollBar == null)
			{
				_patternListScrollBar = GetComponentInChildren<Scrollbar>();
			}

			_lastKnownScrollPos = _patternListScrollBar.value;
			_indexOfCollectionItemAtTopOfScreen = GetIndexOfItemAtTopOfScreenInTheList(_patternListScrollContent);
		}

		// Set before base.SetActive so the empty message is right when the panel appears.
		_emptyListText.gameObject.SetActive(!HasAtLeastOneDragonAscended);
		base.SetActive(inActive, inMode);
	}

	protected override void Initialise()
	{
		_headerTitle = lib.locale.Loc.T("Patterns", "IDS_DRAGONS_PATTERNS_HEADER");
		_emptyListText.text = lib.locale.Loc.T("You do not have any Dragons yet.\nAscend a Koi to attain a Dragon.", "IDS_SCREEN_DRAGONS_PATTERNS_NO_DRAGONS");

		base.Initialise();

		_categoryToggleGroup.Initialise(PopulateListItems, new string[]
		{
			lib.locale.Loc.T("All", "IDS_ALL"), 
			lib.locale.Loc.T("Incomplete", "IDS_INCOMPLETE"), 
			lib.locale.Loc.T("Completed", "IDS_COMPLETED")
		});
    }

	/// <summary>
	/// Callback methods for the ListItemCategoryToggleGroup to call when a toggle is pressed
	/// </summary>
	private IEnumerator PopulateListItems(int inCurrentToggleIndex)
	{
		// Stop whatever coroutine is running before we submit a new one
		StopListCoroutine();

        // Changing category starts again from the top, where a scrollbar value of 1 is the top.
        _lastKnownScrollPos = 1;
        _indexOfCollectionItemAtTopOfScreen = 0; 

		yield return RefreshListItems(_initialDelay, true);
    }

	protected override IEnumerator RefreshListItems(float inDelayTime)
	{
        yield return RefreshListItems(inDelayTime, adjustHeight: false);
	}

	/// <summary>
	/// Populate the list items in a async manner. 
	/// The coroutine loops until either the colleciton list reaches the top of the screen OR at least the first 4 entries are loaded, whichever that comes first.
	/// Details - There are a total of _list items for each pettern assuming the player has complete collected every single one. (6 base, 8 aligned, 12 flipped, 12 doubled, 24 limited)
	/// But the collection list is designed to show only the amount of entries currently collected.
	/// Unlike the color collection list, it is not possible to jump straight to a sepcific list by clicking on a category. This is because the temporary patterns can be collected
	/// at anyMoment when the player is viewing this screen.
	/// </summary>
	/// <returns>The list items.</returns>
    private IEnumerator RefreshListItems(float inDelayTime, bool adjustHeight = false)
    {
        _listCollection.HideListAndClearData();

        // This is very costly for the frame rate, instead of disabling and re-enabling it basically collapses the layout group to a 0x0 size and then uses that size to
        // increment by ones making the mask bigger and smaller.This is happening because the when the row gets disabled the layout calculation may 
        // calculate the rect  size of the item row and upon re-enabling the layout calculation thinks that the element  start greowing from size 0 to the actual item height.
        // Adjust the height of the list to be fixed at the for the number of unlocked colors that we have
        if(adjustHeight) 
        {
            // Fix the height up front so rows aren't re-laid out from zero size while the list
            // refills.
            _listCollection.AdjustHeight(_listCollection.NumItemsWithData);
        }

		// On activation, we need to update all listCollectionItems that has already been created.
		int currentToggleIndex = _categoryToggleGroup.GetCurrentToggleIndex();

		for (int i = 0; i < _categoryTexts.Length; i++)
		{
			// Categories rely on the text order matching the toggle order and the enum values.
			_categoryTexts[i].color = i == currentToggleIndex ? _activeCategoryTextColor : _inactiveCategoryTextColor;
		}

		if (!HasAtLeastOneDragonAscended)
		{
			// We don't have any dragons yet
			yield break;
		}

		var category = (PatternCategory)currentToggleIndex;

		List<ListItemDataPatternClass> collectedPatterns = GetFilteredPatternsData(GameClass.Obj.GameData, category);

		bool emptyList = collectedPatterns.Count == 0;

		if (emptyList)
		{
			switch (category)
			{
			case PatternCategory.INCOMPLETE:
				_emptyListText.text = lib.locale.Loc.T("You have no incomplete patterns.", "IDS_NO_INCOMPLETE_PATTERNS");
				break;

			case PatternCategory.COMPLETED:
				_emptyListText.text = lib.locale.Loc.T("You have no completed patterns.", "IDS_NO_COMPLETED_PATTERNS");
				break;
			}
		}

		_emptyListText.gameObject.SetActive(emptyList);

		// <TJL-3039> Better to do this instead of calling on togglegroup to 1 item below which will have repercussions in the code
		JumpToLastKnownPositionInList(_patternListScrollBar, _lastKnownScrollPos);

		// All the following code is based on assumption that the scrollBar is at either top or bottom. It doesnt work in the middle because the order we populate the itmes will be off
		// The top - budge back to current scroll top - budge forward to fill up with enough items for display
		yield return new WaitForSeconds(inDelayTime - CONSTANTDELAY);
		// Filling begins at the item that was at the top of the screen, working forward and then
		// backward, so the visible rows show first.
		int forwardPointerAlongList = _indexOfCollectionItemAtTopOfScreen;
		int backwardPointerAlongList = _indexOfCollectionItemAtTopOfScreen - 1;
		bool populateForwardAlongList = true;

		while (forwardPointerAlongList < collectedPatterns.Count || backwardPointerAlongList >= 0)
		{
			// Switch between forward and backward logic with some caveats
			// Populate backward pointer along list first because the scroll bar offset going to shift and we need to buy time for another frame for the offst to be recalculated and corrected
			// But the count is limited to be the target num items on screen
			if (forwardPointerAlongList >= collectedPatterns.Count)
			{
				populateForwardAlongList = false;
			}
			// The count must be greater than 0, and entry 0 is always populated
			else if (backwardPointerAlongList < 0)
			{
				populateForwardAlongList = true;
			}
			// Only populate the backward list first iteration, if conditionread and backward iteration hasnt reach 0 yet
			else if ((forwardPointerAlongList - _indexOfCollectionItemAtTopOfScreen) >= TARGET_NUM_OF_UI_ITEMS_ON_SCREEN)
			{
				populateForwardAlongList = !populateForwardAlongList;
			}
			else
			{
				populateForwardAlongList = true;
			}

			int popIndex;

			if (populateForwardAlongList)
			{
				popIndex = forwardPointerAlongList;
				forwardPointerAlongList++;
			}
			else
			{
				popIndex = backwardPointerAlongList;
				backwardPointerAlongList--;
			}

			// popIndex doubles as the list slot, so items keep their place in the list whatever
			// order they load in.
			AddCollectionPatternListItem(ListCollection, collectedPatterns[popIndex], popIndex);

            // Adjust the height of the list for each insertion that we have just added
            if (adjustHeight)
            {
				_listCollection.AdjustHeight(_listCollection.NumItemsWithData);
            }

			// Spreads item creation over time to avoid a frame spike.
			yield return new WaitForSeconds(CONSTANTDELAY);
		}
	}

	/// <summary>
	/// Retrive the list of patterns from the inventory uint array as an array of list item data. This is for easier assigning to the listCollection
	/// to popuplate the list
	/// </summary>
	/// <returns>The filtered patterns data.</returns>
	/// <param name="inGameData">In game data.</param>
	/// <param name="inCategory">In category.</param>
	private List<ListItemDataPatternClass> GetFilteredPatternsData(GameDataClass inGameData, PatternCategory inCategory)
	{
		List<ListItemDataPatternClass> normalPatterns = new List<ListItemDataPatternClass>();
		uint[] dragonCollection = inGameData.DragonCollection;

		for (int i = 0; i < dragonCollection.Length; i++)
		{
			uint patternBitmask = dragonCollection[i];

			if (patternBitmask != 0u)
			{
				// Same pattern*2 (+1 limited) key as the colours screen, read from
				// DragonCollectionsRecentlyCompleted.
				bool recentlyCompletedMasked = inGameData.DragonCollectionsRecentlyCompleted.IndexOf((i * 2) + 0) >= 0;
				bool recentlyCompletedLimited = inGameData.DragonCollectionsRecentlyCompleted.IndexOf((i * 2) + 1) >= 0;
				ListItemDataPatternClass normalPattern = new ListItemDataPatternClass(i, patternBitmask, false, recentlyCompletedMasked);
				ListItemDataPatternClass limitedPattern = new ListItemDataPatternClass(i, patternBitmask, true, recentlyCompletedLimited);

				// Determine if this pattern is complete or incomplete
				int numMaskedSet = Common.NumberOfSetBits(patternBitmask & 0x0F0F0F0Fu);
				int numMaskedComplete = GeneticsClass.NUMBER_BASE_COLOR * 4;
				bool normaliseCompleted = numMaskedSet == numMaskedComplete;

				int numLimitedSet = Common.NumberOfSetBits(patternBitmask & 0xF0F0F0F0u);
				int numLimitedComplete = GeneticsClass.NUMBER_BASE_COLOR * (GeneticsClass.NUMBER_SPOT_COLOR - 4);
				bool limitedCompleted = numLimitedSet == numLimitedComplete;

				// Each collected pattern can add two rows, normal and limited, each filtered on
				// its own completion.
				if (inCategory == PatternCategory.ALL ||
				   (inCategory == PatternCategory.INCOMPLETE && !normaliseCompleted) ||
				   (inCategory == PatternCategory.COMPLETED && normaliseCompleted))
				{
					normalPatterns.Add(normalPattern);
				}

				if (inCategory == PatternCategory.ALL ||
					(inCategory == PatternCategory.INCOMPLETE && !limitedCompleted) ||
					(inCategory == PatternCategory.COMPLETED && limitedCompleted))
				{
					normalPatterns.Add(limitedPattern);
				}
			}
		}

		return normalPatterns;
	}

	private void AddCollectionPatternListItem(ListCollectionBaseClass inListCollection, ListItemDataPatternClass data, int inNextAddListItemIndex)
	{
		if (inNextAddListItemIndex >= inListCollection.Count)
		{
			ListItemDragonPatternClass listItem = PrefabInstantiator.Obj.MakeListItemDragonPattern().GetComponent<ListItemDragonPatternClass>();
			listItem.transform.SetParent(inListCollection.transform);
			listItem.Data = data;

			// New items go at the end of the grid.
			inListCollection.AddItem(listItem, insertIntoGrid: true, toIndex: inListCollection.Count + 1);
		}
		else
		{
			inListCollection.ReplaceData(inNextAddListItemIndex, data);
			inListCollection.ShowItem(inNextAddListItemIndex, false);
		}
	}

	private void JumpToLastKnownPositionInList(Scrollbar inScrollBar, float lastKnownScrollValue)
	{
		inScrollBar.value = lastKnownScrollValue;
	}

	private int GetIndexOfItemAtTopOfScreenInTheList(RectTransform inScrollBox)
	{
		if (inScrollBox != null && inScrollBox.childCount > 0)
		{
			// the top of the scoll box
			float viewTop = inScrollBox.anchoredPosition.y;

			// gets the height of our listItems
			float listItemSize = (inScrollBox.GetChild(0).GetComponent<RectTransform>().sizeDelta.y);

			if (listItemSize > 0)
			{
				// Divides the content offset by row height, so 250 over rows of 100 gives row 2.
				// This assumes equal row heights, with the first child as the measure.
				return (int)(viewTop / listItemSize);
			}

			return 0;
		}
		else
		{
			return 0;
		}
	}
}
