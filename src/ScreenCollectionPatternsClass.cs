/*
 * Lists collected koi patterns as separate common and rare entries, filtered by a three-way
 * category toggle, and restores the scroll position when the screen returns. Leaving the screen
 * saves the scrollbar value and the index of the item at the top. A toggle change resets both to
 * the top and refills the list with height adjustment. A refill clears the list, builds the
 * filtered data, then adds one item per delay step, starting at the saved top item so the visible
 * rows fill first.
 */
using lib.locale;
using lib.utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenCollectionPatternsClass : ScreenPanelListClass
{
	/// <summary>
	/// The values follow the order of the labels given to the toggle group in Initialise, because
	/// the toggle index is cast to this enum.
	/// </summary>
	private enum PatternCategory{
		ALL = 0,
		INCOMPLETE = 1,
		COMPLETED = 2
	}
	
	[SerializeField] private UnityEngine.UI.Scrollbar 			_patternListScrollBar		= null;
	[SerializeField] private RectTransform 						_patternListScrollContent	= null;
	[SerializeField] private ListItemCategoryToggleGroup 		_categoryToggleGroup		= null;
	[SerializeField] private UnityEngine.UI.Text				_emptyListText				= null;
	[SerializeField] private UnityEngine.UI.Text[] 				_categoryTexts				= null;
	[SerializeField] private UnityEngine.Color 					_activeCategoryTextColor;
	[SerializeField] private UnityEngine.Color 					_inactiveCategoryTextColor;
	
	private float	_lastKnownScrollPos					= 0;
	private int 	_indexOfCollectionItemAtTopOfScreen	= 0;

	public override void SetActive (bool inActive, Mode inMode = Mode.BOTH)
	{
		if (!inActive)
		{
			if(_patternListScrollBar == null)
			{
				_patternListScrollBar = GetComponentInChildren<UnityEngine.UI.Scrollbar>();
			}
			// Saved only on deactivation. RefreshListItems restores this scroll value, and the top
			// index sets where population starts.
			_lastKnownScrollPos = _patternListScrollBar.value;
			_indexOfCollectionItemAtTopOfScreen = this.GetIndexOfItemAtTopOfScreenInTheList(_patternListScrollContent);
		}
		
		base.SetActive (inActive, inMode);
	}
	
	protected override void Initialise ()
	{
		_headerTitle = Loc.T("Patterns", "IDS_COLLECTION_PATTERNS_HEADER");
		
		base.Initialise ();

		// PopulateListItems is handed over as the toggle callback. It ignores its index argument,
		// because RefreshListItems reads the current toggle itself.
		_categoryToggleGroup.Initialise (PopulateListItems, new string[] { 
			Loc.T("All", "IDS_ALL"), 
			Loc.T("Incomplete", "IDS_INCOMPLETE"), 
			Loc.T("Completed", "IDS_COMPLETED"), 
		});
	}
	private const int TARGET_NUM_OF_UI_ITEMS_ON_SCREEN = 7;
	
	private IEnumerator PopulateListItems (int inCurrentToggleIndex)
	{
		StopListCoroutine ();

		// Scroll to top
		_lastKnownScrollPos = 1;
		_indexOfCollectionItemAtTopOfScreen = 0;

		yield return RefreshListItems (_initialDelay, true);
	}
	
	protected override IEnumerator RefreshListItems(float inDelayTime){
		yield return RefreshListItems (inDelayTime, false);
	}

	private IEnumerator RefreshListItems(float inDelayTime, bool inAdjustHeight)
	{
		// Existing items are hidden and cleared here, then refilled by index through
		// AddCollectionPatternListItem.
		_listCollection.HideListAndClearData();//used for transition.
		
		int currentToggleIndex = _categoryToggleGroup.GetCurrentToggleIndex ();
		
		for (int index = 0; index < _categoryTexts.Length; index++)
		{
			_categoryTexts[index].color = index == currentToggleIndex ? _activeCategoryTextColor : _inactiveCategoryTextColor;
		}
		
		PatternCategory category = (PatternCategory)currentToggleIndex;
		var collectedPatterns = GetFilteredPatternsData (GameClass.Obj.GameData, category);
		
		bool emptyList = collectedPatterns.Count == 0;
		if (emptyList)
		{
			// ALL has no message of its own and keeps whatever text is already set.
			switch (category)
			{
				case PatternCategory.INCOMPLETE:
					_emptyListText.text = Loc.T("You have no incomplete patterns.", "IDS_NO_INCOMPLETE_PATTERNS");
					break;
				case PatternCategory.COMPLETED:
					_emptyListText.text = Loc.T("You have no completed patterns.", "IDS_NO_COMPLETED_PATTERNS");
					break;
				default:
					break;
			}
		}
		_emptyListText.gameObject.SetActive (emptyList);
		
		JumpToLastKnownPositionInList (_patternListScrollBar, _lastKnownScrollPos);
		
		if (inAdjustHeight)
		{
			_listCollection.AdjustHeight (_listCollection.NumItemsWithData);
		}
		
		yield return new WaitForSeconds (inDelayTime-CONSTANTDELAY);//inDelayTime should always be greater than or equal to CONSTANTDELAY.
		
		//These 2 pointers will iterate to keep the list render near the top of the screen.
		int forwardPointerAlongList = _indexOfCollectionItemAtTopOfScreen;
		int backwardPointerAlongList = _indexOfCollectionItemAtTopOfScreen-1;
		//Populate one item at a time. Go down the list until we have just enough items to fill the screen. Then go up the list until we hit the top. Then continue going down the whole list.
		bool populateForwardAlongList = true;
		// Runs until both pointers leave the list. With no entries and a top index of 0, it adds
		// nothing.
		while(forwardPointerAlongList <collectedPatterns.Count||backwardPointerAlongList>=0)
		{
			if(forwardPointerAlongList >= collectedPatterns.Count)
			{
				populateForwardAlongList = false;
			}
			else if(backwardPointerAlongList < 0)
			{
				populateForwardAlongList = true;
			}
			else if((forwardPointerAlongList - _indexOfCollectionItemAtTopOfScreen)>=TARGET_NUM_OF_UI_ITEMS_ON_SCREEN)
			{
				populateForwardAlongList = false;
			}
			else
			{
				populateForwardAlongList = true;
			}
			
			int popIndex;
			if(populateForwardAlongList)
			{
				popIndex = forwardPointerAlongList;
				forwardPointerAlongList ++;
			}
			else
			{
				popIndex = backwardPointerAlongList;
				backwardPointerAlongList--;
			}	  
			this.AddCollectionPatternListItem(ListCollection, collectedPatterns[popIndex], popIndex);
			// After a toggle change, the list height is grown after each item as well as once
			// before the wait.
			if(inAdjustHeight)
			{
				_listCollection.AdjustHeight (_listCollection.NumItemsWithData);
			}
			
			yield return new WaitForSeconds(CONSTANTDELAY);
		}
	}
	
	private List<ListItemDataPatternClass> GetFilteredPatternsData (GameDataClass inGameData, PatternCategory inCategory)
	{
		List<ListItemDataPatternClass> returnData = new List<ListItemDataPatternClass>();
		
		uint[] fishMask = inGameData.FishCollection;
		for(int index=0; index<fishMask.Length; index++)
		{
			uint mask = fishMask[index];
			// Patterns with no collected colour get no entries. Other patterns add a common entry
			// and then a rare entry, subject to the category.
			if(mask != 0)
			{
				// The recent-completion flags use pattern*2 for common and pattern*2+1 for rare,
				// matching the colours screen.
				bool normalRecentlyCompleted = (inGameData.CollectionsRecentlyCompleted.IndexOf (index * 2) >= 0);
				bool rareRecentlyCompleted = (inGameData.CollectionsRecentlyCompleted.IndexOf (index * 2 + 1) >= 0);
				
				ListItemDataPatternClass normalData = new ListItemDataPatternClass(index, mask, false, normalRecentlyCompleted);
				ListItemDataPatternClass rareData   = new ListItemDataPatternClass(index, mask, true, rareRecentlyCompleted);
				
				int normalCollectionCount = Common.NumberOfSetBits(mask & 0x0F0F0F0Fu); // AND'ed to select only the common bits.
				int normalCollectionTotal = GeneticsClass.NUMBER_BASE_COLOR * 4;
				// The common list counts as complete only when the count equals NUMBER_BASE_COLOR
				// times four.
				bool normalComplete = normalCollectionCount == normalCollectionTotal;
				
				int rareCollectionCount = Common.NumberOfSetBits(mask & 0xF0F0F0F0u); // AND'ed to select only the rare bits.
				int rareCollectionTotal = GeneticsClass.NUMBER_BASE_COLOR * (GeneticsClass.NUMBER_SPOT_COLOR - 4);
				bool rareComplete = rareCollectionCount == rareCollectionTotal;
				
				// ALL adds both entries. INCOMPLETE and COMPLETED each add only the entries whose
				// completion state matches.
				if(inCategory == PatternCategory.ALL || (inCategory == PatternCategory.INCOMPLETE && !normalComplete) || (inCategory == PatternCategory.COMPLETED && normalComplete) )
				{
					returnData.Add(normalData);
				}
				if(inCategory == PatternCategory.ALL || (inCategory == PatternCategory.INCOMPLETE && !rareComplete) || (inCategory == PatternCategory.COMPLETED && rareComplete) )
				{
					returnData.Add(rareData);
				}
			}
		}
		
		return returnData;
	}
	
	private void JumpToLastKnownPositionInList(UnityEngine.UI.Scrollbar inScrollBar, float lastKnownScrollValue)
	{
		inScrollBar.value = lastKnownScrollValue;
	}
	
	private void AddCollectionPatternListItem (ListCollectionBaseClass inListCollection, ListItemDataPatternClass data, int inNextAddListItemIndex)
	{
		// An index at or past the count makes a new item. Otherwise, the existing item at that
		// index receives the data and is shown.
		if(inNextAddListItemIndex >= inListCollection.Count)
		{
			ListItemCollectionPatternClass newItem = PrefabInstantiator.Obj.MakeListItemCollectionPattern ().GetComponent<ListItemCollectionPatternClass>();
			newItem.transform.SetParent (inListCollection.transform, false);
			newItem.Data = data;
			
			inListCollection.AddItem (newItem, false, true, inListCollection.Count + 1);
		}
		else
		{
			inListCollection.ReplaceData (inNextAddListItemIndex, data);
			inListCollection.ShowItem(inNextAddListItemIndex, false);
		}
	}
	
	private int GetIndexOfItemAtTopOfScreenInTheList (RectTransform inScrollBox)
	{
		if(inScrollBox!=null && inScrollBox.childCount>0)
		{
			float curScrollPositionA = inScrollBox.anchoredPosition.y;
			float itemHeight = inScrollBox.GetChild(0).GetComponent<RectTransform>().sizeDelta.y;
			if(itemHeight>0)
			{
				// Divides the scroll offset by the first child's height and truncates, so an
				// offset of 250 with items 100 high gives 2. Returns 0 when there is no content,
				// no children, or a height of zero or less.
				return (int)(curScrollPositionA/itemHeight);
			}
		}
		return 0;
	}
}
