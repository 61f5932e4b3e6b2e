/*
 * Lists every colour combination of one koi pattern, either common or rare. Each entry is marked
 * as not collected, collected as a koi, or also ascended to a dragon, and the player can buy a
 * clone of a collected one. SetContext stores the chosen pattern, SetActive unpacks it into the
 * pattern fields and header, and RefreshListItems builds or reuses list items from those fields. A
 * clone click stores its colour index in a field, because the alert callbacks take no arguments.
 * It then asks for confirmation, sends a purchase through GameShopClass and waits for either a
 * server response or a timeout.
 */
using System;
using System.Collections;
using lib.locale;
using UnityEngine;

public class ScreenCollectionColoursClass : ScreenPanelListClass
{
	private int _patternIndex;
	private int _cloneColourIndex;
	/// <summary>
	/// A bit mask of collected colours, where each colour is bit base*8+spot. Common spots use the
	/// low four bits of each byte and rare spots the high four.
	/// </summary>
	private uint _patternMask;
	private bool _rare;
	private int _maxColourCombos;
	private bool _collectionRecentlyCompleted;

	private ListItemDataPatternClass _context;
	private QueuedServerMessageClass _serverMessage;

	public ScreenCollectionColoursClass(){}

	/// <summary>
	/// Must be called before SetActive(true), which reads the context. A null context gives pattern
	/// index -1, an empty mask and an empty header.
	/// </summary>
	public void SetContext (ListItemDataPatternClass inContext)
	{
		_context = inContext;
	}

	public override void SetActive (bool inActive, Mode inMode = Mode.BOTH)
	{
		if (inActive)
		{
			// Runs before base.SetActive, so the pattern fields and header are set by the time the
			// base class acts on activation.
			PopulateUsingContext ();
			
			if (_headerProperties != null)
			{
				_headerProperties.text = _headerTitle;
			}
		}

		base.SetActive (inActive, inMode);
	}
	
	protected override void Initialise ()
	{
		base.Initialise ();
	}
	
	protected override IEnumerator RefreshListItems (float inDelayTime)
	{
		yield return new WaitForSeconds (inDelayTime - CONSTANTDELAY);
		
		// Reset on each refresh, so existing list items are overwritten starting from the first
		// one.
		_nextAddListItemIndex = 0;
		
		// Update List
		while (_nextAddListItemIndex < _maxColourCombos)
		{
			yield return new WaitForSeconds (CONSTANTDELAY);
			
			// With the spot offset of 4 for rare, base 2 and spot 1 become spot 5 and bit 2*8+5 =
			// 21 on a rare list. The same spot on a common list gives bit 17.
			int baseColour = (int)Mathf.Floor (_nextAddListItemIndex / GeneticsClass.NUMBER_BASE_COLOR);
			int spotColour = (_nextAddListItemIndex % (GeneticsClass.NUMBER_BASE_COLOR) ) + (_rare ? 4 : 0);
			int colourIndex = (baseColour * 8) + spotColour; 
			
			// Check if pattern is collected
			bool koiCollected = ((_patternMask & (uint)1 << colourIndex) != 0);
			bool dragonCollected = GameClass.Obj.GameData.HasKoiPatternBeenAscendedToDragonBefore (_patternIndex, baseColour, spotColour);

			ListItemDataColourClass.CollectionStatus cStatus;
			// DRAGON_COLLECTED also requires the koi bit. A dragon record without the koi bit
			// gives NONE.
			if(koiCollected && dragonCollected){
				cStatus = ListItemDataColourClass.CollectionStatus.DRAGON_COLLECTED;
			}
			else if(koiCollected){
				cStatus = ListItemDataColourClass.CollectionStatus.KOI_COLLECTED;
			}
			else{
				cStatus = ListItemDataColourClass.CollectionStatus.NONE;
			}
			ListItemDataColourClass data = new ListItemDataColourClass (_patternIndex, colourIndex, cStatus);
			
			// Items are reused in order, so a new item is made only when the index reaches the
			// current count.
			if(_nextAddListItemIndex == ListCollection.Count){	// Create new item
				CreateListItem(data);
			}
			else{	// Update existing list item
				ListCollection.ReplaceData(_nextAddListItemIndex, data);
				ListCollection.ShowItem(_nextAddListItemIndex, true);
			}
			
			_nextAddListItemIndex++;
		}
	}
	
	private void CreateListItem (ListItemDataColourClass inData)
	{
		ListItemCollectionColourClass newItem = PrefabInstantiator.Obj.MakeListItemCollectionColour ().GetComponent<ListItemCollectionColourClass>();
		newItem.transform.SetParent(ListCollection.transform, false);
		newItem.Data = inData;
		
		// The handler reads the item's Data when the button is clicked, not the data passed in
		// here.
		newItem.CloneButton.onClick.AddListener(() => { ButtonTriggeredHandler(newItem); });
		
		ListCollection.AddItem (newItem);
	}
	
	private void PopulateUsingContext ()
	{
		ListItemDataPatternClass context = _context;
		if (context != null)
		{
			// Create header title
			_patternIndex = context.Index;
			_patternMask = context.PatternMask;
			_rare = context.Rare;
			_headerTitle = FishNamesClass.PatternName(_patternIndex);
			
			// Create recent indicator cue
			int indexOfPatternInRecentCollectionsCompleted = GameClass.Obj.GameData.CollectionsRecentlyCompleted.IndexOf(_patternIndex * 2 + (_rare ? 1 : 0) );
			_collectionRecentlyCompleted = (indexOfPatternInRecentCollectionsCompleted >= 0);
			
			// Sometimes the info panel may linger around when there are multiple pattens to discover, remove if its there.
			if(_collectionRecentlyCompleted)
			{
				GameClass.Obj.GameData.CollectionsRecentlyCompleted.RemoveAt (indexOfPatternInRecentCollectionsCompleted);

				//Notification
				if(InfoPanelControllerClass.Obj != null)
				{
					var allInfoPanels = InfoPanelControllerClass.Obj.GetAllInfoPanelsOfType(typeof(InfoPanelCollectionAlertClass));
					//We iterate the list backwards because each iteration check might delete his position in the infoPanelList.  
					for(int directListIndex=(allInfoPanels.Count-1);directListIndex>=0;directListIndex--)
					{
						var directInfoPaneInList = allInfoPanels[directListIndex] as InfoPanelCollectionAlertClass;
						if(directInfoPaneInList.PatternIndex == _patternIndex && directInfoPaneInList.Rare == _rare )
						{
							InfoPanelControllerClass.Obj.RemoveInfoPanel(directInfoPaneInList);
						}
					}
				}  
			}
		}
		else
		{
			_patternIndex = -1;
			_patternMask = 0;
			_headerTitle = string.Empty;
		}
		
		int totalSpotColours = 4;
		int totalRareSpotColours = GeneticsClass.NUMBER_SPOT_COLOR - 4;
		
		// Common lists have four spot colours per base and rare lists have NUMBER_SPOT_COLOR minus
		// four. RefreshListItems stops at this count.
		_maxColourCombos = GeneticsClass.NUMBER_BASE_COLOR * (_rare ? totalRareSpotColours : totalSpotColours);
	}
	
	#region Cloning flows
	private void ButtonTriggeredHandler(ListItemCollectionColourClass inItem)
	{
		ListItemDataColourClass data = (ListItemDataColourClass)inItem.Data;
		// Clicks on uncollected colours are ignored.
		if(data.CollectStatus != ListItemDataColourClass.CollectionStatus.NONE)
		{
			int currentPatternIndex = data.PatternIndex;
			_cloneColourIndex = data.ColourIndex;
			
			// Reverses the bit index. For example, 21 gives base 2 and spot 5.
			int colorBaseIndex = (int)Mathf.Floor (_cloneColourIndex / 8);
			int colorSpotIndex = _cloneColourIndex % 8;
			bool isRare = GeneticsClass.IsRareColour(colorSpotIndex);
			
			var fishList = GameClass.Obj.GameData.FishList;
			bool isReplicated = false;
			// Any non-ascended koi with the same base, spot and pattern switches to the warning
			// alert. Both alerts lead to the same yes handler.
			for(int index = 0; index < fishList.Count; index++)
			{
				var fish = fishList[index];
				if(fish.ColourBaseIndex == colorBaseIndex && fish.ColourSpotIndex == colorSpotIndex && fish.SkinPatternIndex == currentPatternIndex && fish.Ascended == false)
				{
					isReplicated = true;
					break;
				}
			}
			if(isReplicated == true)
			{
				AlertManager.ShowAlertYesNo(Loc.T("You already have a Koi of this pattern and colour in your Koi list, are you sure you wish to buy another?", "IDS_CLONE_KOI_ALREADY_HAVE_ONE"), null, AlertClass.Type.ALERT_WARNING,
				                            new UnityEngine.Events.UnityAction(yesCloneFishButton_triggeredHandler));
			}
			else
			{
				AlertManager.ShowAlertYesNo(Loc.T("Clone this Koi?", "IDS_CLONE_KOI_COMFIRMATION"), isRare ? Loc.T("Clone rare Koi", "IDS_ITEM_LABEL_CLR") : Loc.T("Clone common Koi", "IDS_ITEM_LABEL_CLC"), AlertClass.Type.ALERT_INFO,
				                            new UnityEngine.Events.UnityAction(yesCloneFishButton_triggeredHandler));
			}
		}
	}
	
	protected void yesCloneFishButton_triggeredHandler()
	{
		int colorBaseIndex = (int)Mathf.Floor (_cloneColourIndex / 8);
		int colorSpotIndex = _cloneColourIndex % 8;
		
		int cloneCost = GameShopClass.ClonePrice(_rare);
		
		// When offline, only the no-internet alert is shown and nothing is sent.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			GameController.Obj.screenNavigator.ShowNoInternetReachabilityAlert(null);
		}
		else
		{
			// The item code depends on the list's rarity. The argument is pipe-separated: pattern
			// 3, base 2 and spot 5 give "|3|2|5".
			_serverMessage = GameShopClass.BuyItem(_rare ? "CLR" : "CLC", "|"+_patternIndex+"|"+colorBaseIndex+"|"+colorSpotIndex, cloneCost);
			
			if(_serverMessage != null)
			{
				_serverMessage.ServerResponseForQueuedMessage += new QueuedServerMessageClass.ServerResponseEventHandler (KoiCloneCompleteHandler);
				
				// Waits for the server response. If the timeout callback runs first, the
				// delivery-later message is shown instead.
				AlertManager.ShowWaitingForServerAlert(null, new lib.utils.BasicCallback(KoiCloneTimeoutHandler));
			}
		}
	}
	
	private void KoiCloneTimeoutHandler ()
	{
		// Unsubscribing stops a later response from also raising the inbox alert after this
		// timeout message.
		_serverMessage.ServerResponseForQueuedMessage -= new QueuedServerMessageClass.ServerResponseEventHandler (KoiCloneCompleteHandler);
		_serverMessage = null;
		AlertManager.ShowAlertOk(Loc.T("There is no connection to the Server at the moment. Your new Koi will be delivered as soon as we get a connection again.", "IDS_BUY_KOI_NO_CONNECTION_MESSAGE"), null,AlertClass.Type.ALERT_INFO);
	}
	
	private void KoiCloneCompleteHandler (object sender, EventArgs e)
	{
		// Unsubscribes and clears the message, so this response is handled only once.
		_serverMessage.ServerResponseForQueuedMessage -= new QueuedServerMessageClass.ServerResponseEventHandler (KoiCloneCompleteHandler);
		_serverMessage = null;
		AlertManager.ShowAlertYesNo(Loc.T("Your new koi will be delivered to your Inbox. Would you like to go to your Inbox now?", "IDS_BUY_KOI_GOTO_INBOX_MESSAGE"),
		                            null, AlertClass.Type.ALERT_SUCCESS,
		                            new UnityEngine.Events.UnityAction(yesGotoInboxButton_triggeredHandler));
	}
	
	protected void yesGotoInboxButton_triggeredHandler()
	{
		GameController.Obj.screenNavigator.Push(typeof(ScreenInboxClass));
		// Clear the stack to make sure the Inbox is the new Stack Head.
		GameController.Obj.screenNavigator.RewriteStack(new Type[] {
				typeof(ScreenMainMenuClass),
				typeof(ScreenInboxClass)
		});
	}
	#endregion
}
