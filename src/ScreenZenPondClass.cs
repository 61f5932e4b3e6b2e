/*
 * Runs the pond screen, which shows either the player's own pond or a friend's, and the panel for
 * editing decorations. SetContext stores whose pond to show and which decoration template is
 * pending. SetActive with Add mode reads that context, refills the pond only when its owner has
 * changed, and places the pending template once decoration population completes. Selection and
 * cancel events from the touch handler swap the main buttons for the editing panel and back again.
 * The panel's buttons cancel, remove, clone, confirm or buy, and a successful essence or in-app
 * purchase saves the placement to game data before confirming it in the pond.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ScreenZenPondClass : ScreenPanelBaseClass
{
    //Class constructor that will hold data passed in between screens.
    public class ScreenZenPondParameters
    {
        /// <summary>
        /// Null, or the player's own uid, selects the player's pond. Any other uid is treated as a
        /// friend's, and the header takes the name from GetFriend.
        /// </summary>
        public string Uid;
        /// <summary>
        /// Template id of the decoration waiting to be placed. UpdateDecorationEditingPanel also
        /// overwrites it with the selected decoration's tid, and the buy and remove handlers read
        /// it from there. Null means nothing is pending.
        /// </summary>
        public int? Tid;
        /// <summary>
        /// Read only for a friend's pond; the player's own pond is filled from the game data
        /// placements instead.
        /// </summary>
        public List<ZenPondDecorationDataClass> decoData;
        /// <summary>
        /// Read only for a friend's pond; the player's own pond uses the game data fish list.
        /// </summary>
        public List<GeneticsClass> fishData;
    }

    public delegate void RemovingPlacedDecorationEditEventHandler();
    /// <summary>
    /// Raised by RemoveTriggeredHandler after a confirmed placement has been removed from game data
    /// and before the pond drops it. Being static, listeners subscribe without a reference to the
    /// screen.
    /// </summary>
    public static RemovingPlacedDecorationEditEventHandler RemovedPlacedDecorationEditEvent = null;

	[SerializeField] private ZenPondClass _myPond;

	// Buttons for Main Pond screen context
	[SerializeField] private Transform _decorationButtonPanel;
    [SerializeField] private Button _decorationShopButton;
    [SerializeField] private Button _myKoiButton;       // Unimplemented button
    [SerializeField] private Button _cameraButton;

    // Buttons for Decoration Editing context
    [SerializeField] private RipplingButtonClass _cancelButton;
    [SerializeField] private RipplingButtonClass _removeDecorationButton;
    [SerializeField] private RipplingButtonClass _placeAnotherButton;
    [SerializeField] private RipplingButtonClass _confirmButton;
    [SerializeField] private RipplingButtonClass _buyButton;

    [SerializeField] private Text _priceText;
    [SerializeField] private Image _essencePriceIcon;
	[SerializeField] private Text _previewText;
	[SerializeField] private Text _buyText;
    [SerializeField] private Text _uniqueGroupInfoText;

    /// <summary>
    /// Static so that IsInUserPond can be read without the screen instance. It is reassigned on
    /// every activation in Add mode.
    /// </summary>
    private static bool _inUserPond;
    /// <summary>
    /// Set by UpdateDecorationEditingPanel. It decides which editing buttons show, and whether
    /// cancel discards edits or only cancels a preview.
    /// </summary>
    private bool _selectedDecorationOwned = false;
    /// <summary>
    /// Uid whose decorations are currently in the pond. Comparing against it lets a repeat visit to
    /// the player's own pond skip repopulating; null forces the next visit to repopulate.
    /// </summary>
    private string _currentUidDataInPond = null;
    /// <summary>
    /// Created lazily by SetContext and kept between activations, so its values carry over until
    /// they are overwritten or cleared.
    /// </summary>
    private ScreenZenPondParameters _currentParams;

    /// <summary>
    /// Overwrites all four fields, so passing nulls clears any earlier context. Call it before
    /// activating the screen in Add mode for the context to take effect.
    /// </summary>
    public void SetContext( string inUid, int? inTid, List<ZenPondDecorationDataClass> inDecoData, List<GeneticsClass> inFishData )
    {
        if( _currentParams == null )
        {
            _currentParams = new ScreenZenPondParameters();
        }

        _currentParams.Uid = inUid;
        _currentParams.Tid = inTid;
        _currentParams.decoData = inDecoData;
        _currentParams.fishData = inFishData;
    }

    /// <summary>
    /// Clearing the cached uid as well as the context means the next activation in Add mode
    /// repopulates the player's pond from game data.
    /// </summary>
    public void ResetPond()
    {
        _currentUidDataInPond = null;
        SetContext( null, null, null, null );
        _myPond.ResetPond();
    }


    public override void SetActive( bool inActive, Mode inMode )
    {
        GameDataClass gameData = GameClass.Obj.GameData;

        // The base screen is activated before the pond. The context logic below then runs only on
        // activation in Add mode.
        base.SetActive( inActive, inMode );
        if( _myPond != null )
        {
            // To deactive the pondobjects gameobject or renderers.
            //	Use _myPond.SetActive(false, mode); instead of OnScreenManagerTouchHandler.Instance.gameObject.SetActive

            _myPond.SetActive( inActive, inMode );
        }

        if( inActive )
        {
            if( inMode == Mode.Add )
            {
                // _currentParams is still null only when SetContext has never run. Null context
                // values fall through to the player's own pond below.
                if( _currentParams == null )
                {
                    // Is either FromAddFriend or ??? where you need to see a Pond but didn't come from Zen Pond.
                    // Default back to root user uid
                    SetContext(null, null, null, null);
                }

                if( _currentParams.Uid == null || _currentParams.Uid == gameData.PlayerProfile.Uid )
                {
                    // Local user his own pond
                    _inUserPond = true;

                    string uidForDataInPond = gameData.PlayerProfile.Uid;
                    // For example, after visiting a friend the cached uid is the friend's, so
                    // returning home repopulates with the player's placements. A repeat visit home
                    // keeps the existing decorations.
                    if( _currentUidDataInPond != uidForDataInPond )
                    {
                        // Refill pond with data. Wait for all the decorations to be placed before trying to place new decos, if there are any
                        _currentUidDataInPond = uidForDataInPond;

                        // Subscribed before PopulateDecorations so that a pending Tid is placed
                        // only after the existing decorations are in. TryPlaceNewDecoration
                        // unsubscribes itself after it runs.
                        ZenPondClass.DecorationPopulationCompleteHandler += TryPlaceNewDecoration;
                        _myPond.PopulateDecorations( gameData.ZenPondDecorationPlacements );
                    }
                    else
                    {
                        // Immediately try to place new decos, if there are any
                        TryPlaceNewDecoration();
                    }
                }
                else
                {
                    // Friend's pond
                    _inUserPond = false;

                    // No pending placement is attempted in a friend's pond; only their decorations
                    // are shown.
                    _currentUidDataInPond = _currentParams.Uid;
                    _myPond.PopulateDecorations( _currentParams.decoData );
                }

                // A friend's header shows the name that GetFriend returns for the context uid.
                _headerProperties.text = ( _inUserPond ) ? lib.locale.Loc.T( "My Pond", "IDS_ZENPOND_HEADER" ) : GameClass.Obj.GameData.GetFriend( _currentParams.Uid ).Name;

                // Enables correct buttons for pond context
                _cameraButton.gameObject.SetActive( _inUserPond && !_decorationButtonPanel.gameObject.activeSelf );
                // Both buttons stay hidden while the editing panel is open, and they are always
                // hidden in a friend's pond.
                _decorationShopButton.gameObject.SetActive( _inUserPond && !_decorationButtonPanel.gameObject.activeSelf );
                _currencyBox.gameObject.SetActive( _inUserPond );
            }

            // Runs on every activation, not only in Add mode. For a friend's pond it reuses the
            // last fish list stored in the context.
            _myPond.RefreshPondFishes( ( _inUserPond ) ? gameData.FishList : _currentParams.fishData );
        }
		else
        {
            // we want to do a specific reset when the screen exits (as we animate up)
            // but there could be other conditions that call SetActive( false, ..), so we need to protect those!
            if( _hasInit && inMode == Mode.Remove )
            {
                // gets serverTimestamp for decorations save
                if( _inUserPond )
				{
                    // Leaving the player's own pond saves any pending decoration edits to the
                    // server.
                    ZenPondTouchHandlerClass.TrySaveDecorationEditsToServer(1);
                }
                else
                {
                    // Clearing the friend's uid means a later activation without a new SetContext
                    // falls back to the player's own pond.
                    _currentParams.Uid = null;
                }

                // Clearing Tid keeps the same pending decoration from being placed again on the
                // next visit.
                _currentParams.Tid = null;
            }
        }
    }

	protected override void Initialise()
	{
		base.Initialise();

        // Pond Initialise
        _myPond.Initialise();

        // 'Main Pond' buttons
        _decorationShopButton.onClick.AddListener( delegate()
			{
				// When the shop is already in the navigator stack, the back handler returns to it.
				// Otherwise the decoration shop is pushed on top.
				ScreenShopClass shopScreen = GameController.Obj.screenNavigator.GetScreen<ScreenShopClass>();

				if( GameController.Obj.screenNavigator.IsInStack( shopScreen ) )
					BackButtonTriggeredHandler();
				else
					GameController.Obj.screenNavigator.Push( typeof( ScreenShopDecorationClass ) );
			} );

        // Plain assignment replaces any handler already set on each editing button.
        _cancelButton.RippleEndEvent = CancelTriggeredHandler;
        _removeDecorationButton.RippleEndEvent = RemoveTriggeredHandler;
        _placeAnotherButton.RippleEndEvent = PlaceAnotherTriggeredHandler;
        _confirmButton.RippleEndEvent = ConfirmButtonTriggeredHandler;
        _buyButton.RippleEndEvent = BuyButtonTriggeredHandler;

        _cameraButton.onClick.AddListener( CameraButtonHandler );

		_previewText.text = lib.locale.Loc.T( "Preview", "IDS_PREVIEW_LABEL" );
		_buyText.text = lib.locale.Loc.T( "Buy", "IDS_BUY_LABEL" );

        // The touch handler's selection event opens or refreshes the editing panel, and its cancel
        // event closes the panel.
        ZenPondTouchHandlerClass.OnDecorationSelectedEvent += UpdateDecorationEditingPanel;
        ZenPondTouchHandlerClass.OnCancelEditEvent += DeactivateDecorationEditingPanel;
	}

	/// <summary>
	/// While a decoration is being edited, back acts as cancel instead of leaving the screen.
	/// </summary>
	public override void BackButtonTriggeredHandler()
	{
		// In editing mode, back acts as cancel
		if( ZenPondTouchHandlerClass.IsEditing )
			CancelTriggeredHandler();
		else
			base.BackButtonTriggeredHandler();
	}

	public override void StartTransition( ScreenNavigator.Direction direction, Mode inMode, ref ScreenNavigator.OnTransitionUpdate outUpdateCallback, ref ScreenNavigator.OnTransitionComplete outCompleteCallback )
	{
		// deals with transitioning before/after animations
		base.StartTransition( direction, inMode, ref outUpdateCallback, ref outCompleteCallback );

		// Overrides whatever completion callback the base set. Touch input stays off during the
		// transition and comes back only when a forward transition completes.
		outCompleteCallback = TransitionCompleteHandler;
		_myPond.SetTouchHandlerActiveTo( false );
	}

	private void TransitionCompleteHandler( ScreenNavigator.Direction direction, Mode mode )
	{
		if( direction == ScreenNavigator.Direction.FORWARD )
			_myPond.SetTouchHandlerActiveTo( true );
	}

    /// <summary>
    /// Runs either directly or as the population-complete callback. It unsubscribes first, so it
    /// fires once per populate, and it does nothing when no Tid is pending.
    /// </summary>
    private void TryPlaceNewDecoration()
    {
        ZenPondClass.DecorationPopulationCompleteHandler -= TryPlaceNewDecoration;

        if(_currentParams.Tid != null)
        {
            _myPond.PlaceNewDecoration( (int)_currentParams.Tid );
        }
    }

    private void UpdateDecorationEditingPanel()
    {
        // The selected decoration becomes the current Tid, which the buy and essence handlers
        // later read.
        _currentParams.Tid = _myPond.SelectedDecorationData.tid;
        _selectedDecorationOwned = GameClass.Obj.GameData.HasMoreDecorationOfType( (int)_currentParams.Tid );

        // Possibility that selected decoration is already placed and confirmed in pond
        if( !_selectedDecorationOwned )
        {
            // A decoration counts as owned if the player holds more of its type, or if this
            // instance is already a confirmed placement in the pond.
            _selectedDecorationOwned = GameClass.Obj.GameData.ZenPondDecorationPlacements.Contains( _myPond.SelectedDecorationData );
        }

        ZPDecoType decoType = ZenPondDecorationManagerClass.GetDecoType( ( int )_currentParams.Tid );

        _removeDecorationButton.gameObject.SetActive( _selectedDecorationOwned );

        // Some decorations you are only allowed to buy one of (ex. backgrounds)
        _placeAnotherButton.gameObject.SetActive( _selectedDecorationOwned && decoType != ZPDecoType.NON_PURCHASABLE && !ZenPondDecorationManagerClass.IsSinglePurchase( (int)_currentParams.Tid ) );
        _confirmButton.gameObject.SetActive( _selectedDecorationOwned );
        _buyButton.gameObject.SetActive( !_selectedDecorationOwned );
        _previewText.transform.parent.gameObject.SetActive( !_selectedDecorationOwned );

        // Non-null when another placed decoration shares a unique group with the selection. Its
        // name is shown because confirming will swap it out.
        int? uniqueGroupConflict = _myPond.GetConflictingUniqueGroupDecoration( _myPond.SelectedDecorationData );
        _uniqueGroupInfoText.gameObject.SetActive( uniqueGroupConflict != null );
        if( uniqueGroupConflict != null )
        {
            string conflictName = ZenPondDecorationManagerClass.GetDecorationName( (int)uniqueGroupConflict );
            _uniqueGroupInfoText.text = lib.locale.Loc.T( conflictName + " will be switched out and stored away.", "IDS_UNIQUE_GROUP_INFO_TEXT", conflictName );
        }

        // Only unowned decorations show a price. In-app purchase items show a localised store
        // price, while essence items add the essence icon.
        if( !_selectedDecorationOwned )
        {
            switch( decoType )
            {
                case ZPDecoType.IAP:    // MONEY
                    _essencePriceIcon.gameObject.SetActive( false );
                    _priceText.gameObject.SetActive( true );
                    _priceText.text = ZenPondDecorationManagerClass.GetIapLocalisedPrice( (int)_currentParams.Tid );
                    break;
                case ZPDecoType.ESSENCE:    // ESSENCE + POSSIBLY MONEY
                    _essencePriceIcon.gameObject.SetActive( true );
                    _priceText.gameObject.SetActive( true );
                    _priceText.text = ZenPondDecorationManagerClass.GetEssencePrice( (int)_currentParams.Tid );
                    break;
                case ZPDecoType.NON_PURCHASABLE:    // NON BUYABLE DECORATIONS (should only be available to those who already own it)
                    _essencePriceIcon.gameObject.SetActive( false );
                    _priceText.gameObject.SetActive( false );
                    GameClass.HandleError( "Should not have come into ZenPond with a non-purchasable decoration if player does not own it.", true );
                    break;
            }
        }
        else
        {
            _essencePriceIcon.gameObject.SetActive( false );
            _priceText.gameObject.SetActive( false );
        }

        // The main buttons are swapped for the panel only on the first selection; later selections
        // just refresh the panel's contents.
        if( !_decorationButtonPanel.gameObject.activeSelf )
        {
            _decorationButtonPanel.gameObject.SetActive( true );

            _decorationShopButton.gameObject.SetActive( false );
            _cameraButton.gameObject.SetActive( false );
            _backButton.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Reverses the swap only if the panel is open, and it restores the shop, camera and back
    /// buttons.
    /// </summary>
    private void DeactivateDecorationEditingPanel()
    {
        if( _decorationButtonPanel.gameObject.activeSelf )
        {
            _decorationButtonPanel.gameObject.SetActive( false );

            _decorationShopButton.gameObject.SetActive( true );
            _cameraButton.gameObject.SetActive( true );
            _backButton.gameObject.SetActive( true );
        }
    }

    private void CancelTriggeredHandler()
    {
        // Edits are discarded only for an owned decoration that is already a confirmed placement.
        // Anything else is an unconfirmed preview, and it is removed.
        if( _selectedDecorationOwned && GameClass.Obj.GameData.ZenPondDecorationPlacements.Contains( _myPond.SelectedDecorationData ) )
        {
            _myPond.StopEditingAndDiscardChanges();
        }
        else
        {
            _myPond.CancelPreviewPlacement();
        }
    }

    private void RemoveTriggeredHandler()
    {
        // If this was confirmed before, we remove it from the Game Data decoration placements
        if( GameClass.Obj.GameData.ZenPondDecorationPlacements.Contains( _myPond.SelectedDecorationData ) )
        {
            // A confirmed placement leaves game data first, then the static event fires, and only
            // then does the pond drop the object.
            GameClass.Obj.GameData.RemoveDecoration( _myPond.SelectedDecorationData );

            if( RemovedPlacedDecorationEditEvent != null )
            {
                RemovedPlacedDecorationEditEvent();
            }

            _myPond.RemoveConfirmedPlacedDecorationFromPond();
        }
        else
        {
            _myPond.CancelPreviewPlacement();
        }

        AudioClass.Play( "Zen_SFX_Deco_Keep" );
    }

    private void PlaceAnotherTriggeredHandler()
    {
        ZenPondDecorationDataClass storedDecoData = _myPond.SelectedDecorationData;

        // Repeats the panel's visibility rule, so a single-purchase or non-purchasable template
        // raises an alert instead of being cloned.
        if( ZenPondDecorationManagerClass.IsSinglePurchase( storedDecoData.tid ) ||
            ZenPondDecorationManagerClass.GetDecoType( storedDecoData.tid ) == ZPDecoType.NON_PURCHASABLE )
        {
            AlertManager.ShowAlertOk( lib.locale.Loc.T("This is a non-purchasable decoration.\nYou cannot buy more.", "IDS_CANNOT_BUY_MORE"), lib.locale.Loc.T( "Non-purchasable decoration", "IDS_NON_PURCHASABLE_DECORATION" ), AlertClass.Type.ALERT_STOP );
        }
        else
        {
            // The current decoration is saved to game data before a copy is placed. The panel is
            // then refreshed for the new selection.
            ZenPondDecorationManagerClass.SavePlacedDecorationToGameData( storedDecoData );
            _myPond.PlaceAnotherCurrentDecoration();
            UpdateDecorationEditingPanel();

            AudioClass.Play( "Zen_SFX_Deco_Clone" );
        }
    }

    public void ConfirmButtonTriggeredHandler()
    {
        // The result of the save is passed to the pond, which completes the placement accordingly.
        bool placementSaveToGameSuccessful = ZenPondDecorationManagerClass.SavePlacedDecorationToGameData( _myPond.SelectedDecorationData );

        _myPond.ConfirmPlacement( placementSaveToGameSuccessful );
    }


    public void BuyButtonTriggeredHandler()
    {
        // Looks the template up by the current Tid, so a decoration must already be selected.
        JSONNode decoData = ZenPondDecorationManagerClass.CheckForAdditionalArray( GameClass.Obj.ZenPondDecorationData[ (int)_currentParams.Tid ] );
        int decoId = (int)_currentParams.Tid;
        ZPDecoType decoType = ZenPondDecorationManagerClass.GetDecoType( decoId );

        switch( decoType )
        {
            case ZPDecoType.IAP:    // MONEY
                // Unsubscribing before subscribing leaves a single handler even after repeated
                // taps on buy.
                InAppPurchaseStore.PurchaseSuccessEvent -= DecorationPurchaseSuccessHandler;
                InAppPurchaseStore.PurchaseSuccessEvent += DecorationPurchaseSuccessHandler;
                InAppPurchaseStore.BuyConsumable( decoData["id"].Value, "iapDeco" );
                break;
            case ZPDecoType.ESSENCE:    // ESSENCE + POSSIBLY MONEY
                {
                    string localisedDecoName = lib.locale.Loc.T( decoData["name"].Value, decoData["ids"].Value );
                    string essencePrice = ZenPondDecorationManagerClass.GetEssencePrice( decoId );
                    string localisedPriceMessage = lib.locale.Loc.T( essencePrice + " essence", "IDS_ESSENCE_PRICE", essencePrice );

                    // Essence purchases first ask for a yes or no; the purchase itself happens in
                    // ConfirmBuyWithEssenceHandler.
                    AlertManager.ShowAlertYesNo( lib.locale.Loc.T( "Buy " + localisedDecoName + " for " + localisedPriceMessage + "?", "IDS_PURCHASE_DECO_BODY", localisedDecoName, localisedPriceMessage ), lib.locale.Loc.T( "Confirmation", "IDS_PURCHASE_DECO_TITLE" ), AlertClass.Type.ALERT_INFO, ConfirmBuyWithEssenceHandler );
                }
                break;
            case ZPDecoType.NON_PURCHASABLE:    // NON BUYABLE DECORATIONS (should only be available to those who already own it)
                break;
        }

    }

    private void ConfirmBuyWithEssenceHandler()
    {
        int decoId = ( int )_currentParams.Tid;
        // The purchase goes ahead only when the essence price parses to an int. For example, Tid
        // 12 at a price of 300 builds the string "|12|300|essence".
        int? essencePrice = ZenPondDecorationManagerClass.GetEssencePriceAsInt( decoId );

        if( essencePrice.HasValue )
        {
            bool buyDecoAttempt = GameShopClass.BuyEssenceItem( "DCO", "|" + _currentParams.Tid + "|" + essencePrice.Value + "|essence", essencePrice.Value, decoId );

			if( buyDecoAttempt )
            {
				// On a successful purchase, ownership is incremented, then the placement is saved,
				// then it is confirmed in the pond.
				GameClass.Obj.GameData.IncrementDecorationOwned( (int)_currentParams.Tid );

                AddNewPlacedDecorationToGameData();

                _myPond.ConfirmPlacement( true );
            }
        }
    }

    private void CameraButtonHandler()
    {
        ZKNativeShare.Obj.ShareZenPond( Camera.main );
    }

    private void DecorationPurchaseSuccessHandler( URLVariables inData )
    {
        // The handler unsubscribes at once, so it runs once per purchase. Only the "iapDeco"
        // product type confirms the placement; anything else goes to error handling.
        InAppPurchaseStore.PurchaseSuccessEvent -= DecorationPurchaseSuccessHandler;

        string findString = null;
        if( inData.tryGetSingleValue( "productType", out findString ) && findString == "iapDeco" )
        {
            AddNewPlacedDecorationToGameData();
            _myPond.ConfirmPlacement( true );
        }
        else
        {
            GameClass.HandleError( "[ScreenZenPondClass.cs] Decoration Purchase ErrorData: " + inData.ToString(), false );
        }
    }

    public void AddNewPlacedDecorationToGameData()
    {
        // Nothing is saved when no decoration is selected.
        if( _myPond.SelectedDecorationData != null )
        {
            ZenPondDecorationManagerClass.SavePlacedDecorationToGameData( _myPond.SelectedDecorationData );
        }

    }

    public static bool IsInUserPond
    {
        get { return _inUserPond; }
    }
}
