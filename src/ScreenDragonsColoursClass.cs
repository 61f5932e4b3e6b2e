/*
 * Shows one dragon pattern's colour variants as a horizontal snap-scrolling list, with page
 * indicators, and Share and Awaken buttons for the variant on screen. A caller picks the pattern
 * with one of the SetContext overloads before activation. SetActive(true) then works out the
 * variant count, and RefreshListItems builds the list, sizes the snap scroll and sets
 * _listItemsPopulated. After that, Update follows the snapped page, moves the indicator selection
 * and fades the buttons while scrolling. Colour indices use 8 slots per base colour: spots 0–3 are
 * normal and spots 4–7 are rare.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using lib.locale;
using lib.utils;

public class ScreenDragonsColoursClass : ScreenPanelListClass
{
	[SerializeField]
	private Button _shareButton;

	[SerializeField]
	private List<ToggleIndicator> _pageToggleIndicator;

	[SerializeField]
	private GameObject _toggleGroup;

	[Header("ZK2 Fields")]
	[SerializeField]
	private Button _awakenButton;

	// ---------------------------------------

	private SnapScrollViewClass _snapScroll;
	private ScrollRect _scrollRect;

	private int _patternIndex;
	/// <summary>
	/// One bit for each colour index (base*8 + spot); a set bit means that koi colour is unlocked.
	/// </summary>
	private uint _patternMask;
	private bool _rare;

	private int _maxColourCombos;
	private bool _collectionRecentlyCompleted;

	/// <summary>
	/// _positionIndex is the list position to snap to once the list is filled;
	/// _currentListItemIndex tracks the page that is snapped now.
	/// </summary>
	private int _currentListItemIndex, _positionIndex;
	private bool _listItemsPopulated;

	private List<Image> _buttonImages;
	private List<Text> _buttonText;
	
	// Set at the begining of showing the screen
	private void SetContext(int inPatternIndex, uint inPatternMask, bool inRare, int inPositionalIndex)
	{
		_patternIndex	= inPatternIndex;
		_patternMask	= inPatternMask;
		_rare			= inRare;
		_positionIndex	= inPositionalIndex;
	}

	public void SetContext(int inPatternIndex, uint inPatternMask, bool inRare, int inBaseColorIndex, int inSpotColorIndex)
	{
		int position = 0;

		if (inRare)
		{
			// Rare spots start at 4, so they are shifted down to 0–3 within the four slots of each
			// base. For example, rare base 2 with spot 5 gives 2*4+1 = 9, and normal base 1 with
			// spot 3 gives 7.
			position = inBaseColorIndex * 4 + (inSpotColorIndex - 4);
		}
		else
		{
			position = inBaseColorIndex * 4 + inSpotColorIndex;
		}

		if (position < 0)
		{
			GameClass.HandleError("[ScreenDragonColoursClass.SetContext] Trying to set position to a negative value, this should not happen. " + inBaseColorIndex + ", " + inSpotColorIndex + ", " + inRare, true);
			// A negative position is reported and then clamped to the first item.
			position = 0;
		}

		SetContext(inPatternIndex, inPatternMask, inRare, position);
	}

	public void SetContext(ListItemDataPatternClass inContext, int inPositionalIndex)
	{
		if (inContext == null)
		{
			// A null context falls back to pattern 0 with an empty mask and the normal colour set.
			SetContext(0, 0, false, inPositionalIndex);
		}
		else
		{
			SetContext(inContext.Index, inContext.PatternMask, inContext.Rare, inPositionalIndex);
		}
	}

	public override void SetActive(bool inActive, Mode inMode)
	{
		base.SetActive(inActive, inMode);

		if (inActive)
		{
			RectTransform list = ListCollection.GetComponent<RectTransform>();
			// The list content is moved back to the origin before it is refilled, so an old scroll
			// offset is not carried over.
			list.anchoredPosition3D = Vector3.zero;

			_snapScroll.RunTimeReset();
			PopulateUsingContext();

			// The header text is set again here because PopulateUsingContext has only just updated
			// _headerTitle for this pattern.
			if (_headerProperties != null)
			{
				_headerProperties.text = _headerTitle;
			}

			DragThresholdAdjusterClass.Override(1);
			
			for(int i = _pageToggleIndicator.Count - 1; i >= 0; i--)
			{
				_pageToggleIndicator[i].isSelected = false;
				_pageToggleIndicator[i].isCollected = false;
			}

			// The Share and Awaken buttons stay hidden until a selected page calls UpdateButtons
			// with a collected entry.
			_pageToggleIndicator[0].isSelected = true;
			_shareButton.gameObject.SetActive(false);
			_awakenButton.gameObject.SetActive(false);
		}
		else
		{
			DragThresholdAdjusterClass.Restore();
			// Clearing this flag stops Update from driving the snap scroll while the screen is
			// inactive.
			_listItemsPopulated = false;
		}
	}
	
	#region UI Callback Methods
	private void TouchHandler(object o, EventArgs e)
	{
		ToggleIndicator toggleIndicator = (ToggleIndicator)o;
		// Each indicator's Index was set in Initialise from its position in _pageToggleIndicator.
		_snapScroll.AccelerateToIndex(toggleIndicator.Index);
	}
	#endregion

	protected override void Initialise()
	{
		base.Initialise();

		_shareButton.onClick.AddListener(ShareButtonTriggeredHandler);
		_scrollRect = GetComponentInChildren<ScrollRect>();
		_snapScroll = _scrollRect.gameObject.AddComponent<SnapScrollViewClass>();

		_awakenButton.GetComponentInChildren<Text>().text = Loc.T("Awaken", "IDS_AWAKEN");

		_awakenButton.onClick.AddListener(() => 
		{
			if(GameClass.Obj.GameData.Awakens > 0)
			{
				ListItemDataColourClass colourData = ListCollection.GetItem(_currentListItemIndex).Data as ListItemDataColourClass;

				// This decodes the packed colour index with 8 slots per base: for example, 13
				// gives base 1 and spot 5.
				var baseColorIndex = Mathf.Floor(colourData.ColourIndex/8);
				var spotColorIndex = colourData.ColourIndex % 8;

				ScreenDragonPondClass screen = GameController.Obj.GetScreen<ScreenDragonPondClass>();
				screen.PlayAwakenDragonCutscene(colourData.PatternIndex, (int)baseColorIndex, (int)spotColorIndex);
			}
			else
			{
				string message = Loc.T("You do not have an Awaken Orb to wake your dragon, you get more Awaken Orbs over time, and by ascending your koi.", "IDS_INSUFFICIENT_AWAKEN_ORB");

				AlertManager.ShowAlertOk(message, Loc.T("You need more Awaken Orbs", "IDS_INSUFFICIENT_AWAKEN_ORB_TITLE"), AlertClass.Type.ALERT_STOP);
			}
		});

		for(int i = _pageToggleIndicator.Count - 1; i >= 0; i--)
		{
			_pageToggleIndicator[i].Initialise(i);
			_pageToggleIndicator[i].TouchEvent += new EventHandler(TouchHandler);
		}

		_buttonText = new List<Text>(_awakenButton.GetComponentsInChildren<Text>());
		// Images from both buttons are collected, but text only from the Awaken button; all of
		// them are faded in UpdateAwakenAndShareButtonsStatus.
		_buttonImages = new List<Image>(_awakenButton.GetComponentsInChildren<Image>());
		_buttonImages.AddRange(_shareButton.GetComponentsInChildren<Image>());
	}

	protected override IEnumerator RefreshListItems(float inDelayTime)
	{
		_currentListItemIndex = 0;
		_nextAddListItemIndex = 0;

		// Existing list items are reused through ReplaceData, and a new prefab is made only when
		// the index reaches the current Count.
		while (_nextAddListItemIndex < _maxColourCombos)
		{
			int baseColorIndex = (int)Mathf.Floor(_nextAddListItemIndex / GeneticsClass.NUMBER_BASE_COLOR);
			int spotColorIndex = (_nextAddListItemIndex % GeneticsClass.NUMBER_BASE_COLOR) + (_rare ? 4 : 0);
			// Packs the base and spot into one colour index that addresses a bit in _patternMask;
			// for example, base 1 with spot 5 gives bit 13.
			int colourIndex = baseColorIndex * 8 + spotColorIndex;

			bool colourUnlocked = (_patternMask & (1 << colourIndex)) != 0;

			bool awakened = GameClass.Obj.GameData.HasKoiPatternBeenAscendedToDragonBefore(_patternIndex, baseColorIndex, spotColorIndex);

			var statusToSave = ListItemDataColourClass.CollectionStatus.NONE;

			// An awakened dragon takes precedence, so an entry that is both awakened and unlocked
			// is marked DRAGON_COLLECTED.
			if (awakened)
			{
				statusToSave = ListItemDataColourClass.CollectionStatus.DRAGON_COLLECTED;
			}
			else if (colourUnlocked)
			{
				statusToSave = ListItemDataColourClass.CollectionStatus.KOI_COLLECTED;
			}

			ListItemDataColourClass data = new ListItemDataColourClass(_patternIndex, colourIndex, statusToSave);

			if (_nextAddListItemIndex == ListCollection.Count)
			{
				ListItemDragonColourClass listItem = PrefabInstantiator.Obj.MakeListItemDragonColour().GetComponent<ListItemDragonColourClass>();
				listItem.transform.SetParent(ListCollection.transform);
				listItem.Data = data;
				ListCollection.AddItem(listItem);
			}
			else
			{
				ListCollection.ReplaceData(_nextAddListItemIndex, data);
				ListCollection.ShowItem(_nextAddListItemIndex);
			}

			// Indicators are indexed by list position, so _pageToggleIndicator needs at least
			// _maxColourCombos entries.
			_pageToggleIndicator[_nextAddListItemIndex].isCollected = colourUnlocked;
			UpdatePageToggleIndicator(_nextAddListItemIndex, _nextAddListItemIndex == 0);

			_nextAddListItemIndex++;
		}

		// Waiting until the end of the frame lets layout give the items their real widths before
		// the scroll is measured.
		yield return new WaitForEndOfFrame();

		int lastAddedItemIndex = _nextAddListItemIndex - 1;

		ListItemDragonColourClass firstItem = (ListItemDragonColourClass)ListCollection.GetItem(0);
		RectTransform rectTransform = firstItem.transform.GetComponent<RectTransform>();

		// The scroll span covers one fewer item than the count; for example, 4 items 200 wide give
		// a width of 600.
		_snapScroll.ScrollWidth = rectTransform.rect.width * (float)lastAddedItemIndex;
		_snapScroll.ScrollCount = _nextAddListItemIndex;

		_snapScroll.SnapToX(ListCollection.GetItem(_positionIndex).transform.localPosition.x - rectTransform.rect.width / 2);

		_listItemsPopulated = true;
	}

	private void Update()
	{
		if (_listItemsPopulated)
		{
			bool moving;
			int scrollPointIndex = _snapScroll.FrameUpdate(out moving);

			// A negative index from FrameUpdate means there is no snapped page this frame, so the
			// selection stays as it is.
			if (scrollPointIndex >= 0 && _currentListItemIndex != scrollPointIndex)
			{
				UpdatePageToggleIndicator(_currentListItemIndex, false);
				_currentListItemIndex = scrollPointIndex;
				UpdatePageToggleIndicator(_currentListItemIndex, true);
			}

			UpdateAwakenAndShareButtonsStatus(moving);
		}
	}

	private void UpdateAwakenAndShareButtonsStatus(bool inIsMoving)
	{
		// While scrolling, the buttons are disabled and drawn at half opacity.
		float alpha = inIsMoving ? 0.5f : 1.0f;

		_awakenButton.enabled = !inIsMoving;
		_shareButton.enabled = !inIsMoving;

		// Every image and text takes the first image's RGB, with only the alpha changed.
		Color color = _buttonImages[0].color;
		color.a = alpha;

		for (int i = _buttonImages.Count - 1; i >= 0; i--)
		{
			_buttonImages[i].color = color;
		}

		for(int i = _buttonText.Count - 1; i >= 0; i--)
		{
			_buttonText[i].color = color;
		}
	}

	private void UpdatePageToggleIndicator(int inIndex, bool inSelected)
	{
		if (inIndex >= 0 && inIndex < _pageToggleIndicator.Count)
		{
			_pageToggleIndicator[inIndex].isSelected = inSelected;

			if (inSelected)
			{
				UpdateButtons(inIndex);
			}
		}
	}

	private void PopulateUsingContext()
	{
		_headerTitle = FishNamesClass.PatternName(_patternIndex);

		// Recently completed collections are keyed as pattern*2, plus 1 for the rare set; for
		// example, rare pattern 3 gives 7. A match is removed, so the flag is used once only.
		int limitedIndex = GameClass.Obj.GameData.DragonCollectionsRecentlyCompleted.IndexOf((_patternIndex * 2) + (_rare ? 1 : 0));
		_collectionRecentlyCompleted = limitedIndex >= 0;

		if (_collectionRecentlyCompleted)
		{
			GameClass.Obj.GameData.DragonCollectionsRecentlyCompleted.RemoveAt(limitedIndex);
		}

		int numberOfOmniSpots = 4;
		int numberOfLimitedSpots = GeneticsClass.NUMBER_SPOT_COLOR - 4;

		// Normal patterns get 4 spots per base colour, and rare ones get the remaining
		// NUMBER_SPOT_COLOR - 4.
		_maxColourCombos = GeneticsClass.NUMBER_BASE_COLOR * (_rare ? numberOfLimitedSpots : numberOfOmniSpots);
	}

	public void UpdateButtons(int inIndex)
	{
		// The buttons are shown for any entry whose status is not NONE, whether koi or dragon.
		bool status = ((ListItemDataColourClass)ListCollection.GetItem(inIndex).Data).CollectStatus != ListItemDataColourClass.CollectionStatus.NONE;
		_shareButton.gameObject.SetActive(status);
		_awakenButton.gameObject.SetActive(status);
	}

	private void ShareButtonTriggeredHandler()
	{
		ListItemDataColourClass itemData = ListCollection.GetItem(_currentListItemIndex).Data as ListItemDataColourClass;

		if (itemData.CollectStatus != ListItemDataColourClass.CollectionStatus.NONE)
		{
			var baseColorIndex = Mathf.Floor (itemData.ColourIndex/8);
			var spotColorIndex = itemData.ColourIndex % 8;

			ZKNativeShare.Obj.ShareDragon(_patternIndex, (int)baseColorIndex, (int)spotColorIndex, false, "ScreenDragonColours");
		}
	}
}
