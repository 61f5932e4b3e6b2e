/*
 * A popup that lets the player connect or disconnect Facebook and Google Play Games through two
 * toggles. It is shown in save or restore mode, chosen by a static flag that ShowInSaveMode and
 * ShowInRestoreMode set before calling Show. Initialise localises the text, sets each toggle to
 * the current connection state and subscribes to connection events, and Show picks the title and
 * image for the mode. Turning a toggle on starts a connect behind a waiting alert with a 10-second
 * timeout. The resulting events bring the toggles into line and, while the popup is active, either
 * confirm a save login or close the popup and fetch games for a restore.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.locale;
using AssetBundles;
using Assets.Scripts.PopupScreens;
using lib.utils;

public class PopupAccountLoginClass : PopupBaseClass {

    //--------------------------------------------------
    // Delegates & Events
    // 
    // -------------------------------------------------
    public delegate void OnFadeOutCompleteEvent();
    /// <summary>
    /// Static, so it fires after the fade-out of any instance, and only after the base fade-out
    /// handling has run.
    /// </summary>
    public static OnFadeOutCompleteEvent OnFadeOutCompleteHandler;


    //--------------------------------------------------
    // Class Variables
    // 
    // -------------------------------------------------
    [SerializeField] private Text _accountsText;
    [SerializeField] private CustomToggleButton _facebookToggle;
    [SerializeField] private CustomToggleButton _gameServicesToggle;
    [SerializeField] private Text _gameServicesNoticeText;
    [SerializeField] private Image _popupImage;

	[SerializeField] private GameObject _gameServicesHolder;
	[SerializeField] private Text _gameServicesConnectedText;
	[SerializeField] private Toggle _gameServicesQuestionMark;
	[SerializeField] private GameObject _gameServicesTooltipObject;
	[SerializeField] private Text _gameServicesTooltipText;
	[SerializeField] private Image _gameServicesLogo;

    private string _saveTitleText;
    private string _restoreTitleText;

    /// <summary>
    /// Static so the ShowIn methods can set it before fetching the popup instance; it keeps its
    /// value until the next of those calls.
    /// </summary>
    private static bool _savingMode;

    private Sprite _saveImage;
    private Sprite _restoreImage;


    //--------------------------------------------------
    // Variables methods
    // 
    // -------------------------------------------------
   	protected override void Initialise()
    {
        base.Initialise();

        _saveTitleText = Loc.T("Save Your Game", "IDS_LOGIN_POPUP_SAVE_TITLE");
        _restoreTitleText = Loc.T("Restore Your Game", "IDS_LOGIN_POPUP_RESTORE_TITLE");
        
        _accountsText.text = Loc.T("Social Accounts", "IDS_SOCIAL_ACCOUNTS");

        _facebookToggle.IsOn = FacebookClass.Obj.Connected;
        _facebookToggle.OnValueChangedByUser.AddListener(ToggleFacebookChangeHandler);
        // The first two Text children found are used as the On and Off labels in that order, so
        // each toggle needs at least two Text components.
        Text[] facebookToggleTexts = _facebookToggle.GetComponentsInChildren<Text>();
        facebookToggleTexts[0].text = Loc.T("On", "IDS_ON");
        facebookToggleTexts[1].text = Loc.T("Off", "IDS_OFF");

		// Of the game-services extras, only the logo stays visible; the connected text, the
		// tooltip and the question mark start hidden.
		_gameServicesHolder.gameObject.SetActive(false);
		_gameServicesConnectedText.gameObject.SetActive(false);
		_gameServicesTooltipObject.gameObject.SetActive(false);
		_gameServicesTooltipText.gameObject.SetActive(false);
		_gameServicesQuestionMark.gameObject.SetActive(false);
		_gameServicesLogo.gameObject.SetActive(true);

		_gameServicesNoticeText.text = Loc.T("Login using Google Play Games to save your progress. You can restore it if you lose your game.", "IDS_LOGIN_POPUP_GOOGLE_PLAY_INFO");
		_gameServicesToggle.gameObject.SetActive(true);
		_gameServicesToggle.IsOn = GameServicesClass.Authenticated;
		_gameServicesToggle.OnValueChangedByUser.AddListener(ToggleGameServicesChangeHandler);
		Text[] gameServicesToggleTexts = _gameServicesToggle.GetComponentsInChildren<Text>();
		gameServicesToggleTexts[0].text = Loc.T("On", "IDS_ON");
		gameServicesToggleTexts[1].text = Loc.T("Off", "IDS_OFF");

        _saveImage = AssetBundleManager.LoadSprite("zkassets", "Icon-SaveData");
        _restoreImage = AssetBundleManager.LoadSprite("zkassets", "Icon-RestoreData");


        // Both the connected and the failed events go to one handler, which tells them apart by
        // reading Authenticated.
        GameServicesClass.ServiceConnectedEvent += GameServicesEventHandler;
        GameServicesClass.ServiceConnectionFailedEvent += GameServicesEventHandler;
        GameServicesClass.ServiceDisconnectedEvent += DisconnectedEventHandler;


        // Cancelled, failed and connected all go to FacebookEventHandler, which reads Connected to
        // decide which case it is.
        FacebookClass.Obj.FacebookDisconnected += DisconnectedEventHandler;
        FacebookClass.Obj.FacebookConnectionCancelled += FacebookEventHandler;
        FacebookClass.Obj.FacebookConnectionFailedGeneric += FacebookEventHandler;
        FacebookClass.Obj.FacebookConnectedHandler += FacebookEventHandler;

    }

    public override void Show()
    {
        base.Show();

        // The mode is read on every Show, so the same instance switches between the save and
        // restore titles and images.
        if (_savingMode)
        {
            _title.text = _saveTitleText;
            _popupImage.sprite = _saveImage;
        }
        else
        {
            _title.text = _restoreTitleText;
            _popupImage.sprite = _restoreImage;
        }
    }

	public void HandleGameCenterQuestionMarkClicked()
	{
		// Flips the tooltip each click.
		_gameServicesTooltipObject.gameObject.SetActive(!_gameServicesTooltipObject.gameObject.activeSelf);
	}

    protected override void CloseButtonHandler()
    {
        if (_savingMode)
        {
            string message = Loc.T("We are not responsible for any loss of game progress. Logging in to your social accounts will allow us to save your game.", "IDS_LOGIN_POPUP_WARNING");
            // base.CloseButtonHandler is passed to the alert as its callback rather than called
            // here, so the popup stays open until the alert invokes it.
            AlertManager.ShowAlertOkCancel(message, null, AlertClass.Type.ALERT_WARNING, base.CloseButtonHandler);
        }
        else
        {
            base.CloseButtonHandler();
        }
    }
    protected override void OnFadeOutComplete(Mode inMode)
    {
        base.OnFadeOutComplete(inMode);
        
        if (OnFadeOutCompleteHandler != null)
        {
            OnFadeOutCompleteHandler();
        }
    }
    private void CheckLoginIfPopupIsActive(bool inIsConnected)
    {
        // Connection events that arrive while the popup's GameObject is inactive do nothing here.
        if (gameObject.activeSelf)
        {
            AlertManager.HideWaitingForServerAlert();
            if (inIsConnected)
            {
                // In save mode a success alert is shown and the popup closes from its callback; in
                // restore mode the popup closes at once and games are fetched for the logged-in
                // social IDs.
                if (_savingMode)
                {
                    AlertManager.ShowAlertOk(Loc.T("You have successfully signed in.", "IDS_LOGIN_POPUP_SUCCESS"), null, AlertClass.Type.ALERT_SUCCESS, ClosePopup);
                }
                else
                {
                    ClosePopup();//no need to thank them for this login
                    
                    GameClass.Obj.GetGamesFromLoggedInSocialIDs();
                }
                
            }
            else if(_savingMode)//won't need to say they failed to login if they are restoring
            {
                AlertManager.ShowAlertOk(Loc.T("Login failed.", "IDS_LOGIN_POPUP_FAILED"), null, AlertClass.Type.ALERT_ERROR);
            }
        }
    }
    private void DisconnectedEventHandler(object sender, System.EventArgs e)
    {
        // A sign-out is no failed login: the toggles follow it and no alert is shown.
        _facebookToggle.IsOn = FacebookClass.Obj.Connected;
        _gameServicesToggle.IsOn = GameServicesClass.Authenticated;
    }
    private void ClosePopup()
    {
        StartHide();
    }

    #region Facebook Related Methods
    private void FacebookEventHandler(object sender, System.EventArgs e)
    {
        bool facebookConnected = FacebookClass.Obj.Connected;
        // Bringing the toggle into line with the real state turns it back off after a cancelled or
        // failed connect.
        if (_facebookToggle.IsOn != facebookConnected)
        {
            _facebookToggle.IsOn = facebookConnected;
        }
        CheckLoginIfPopupIsActive(facebookConnected);
    }
    public void ToggleFacebookChangeHandler(bool inBool)
    {
        if (inBool)
        {
            // Attempt to connect.
            if (!FacebookClass.Obj.Connected)
            {
                // If Facebook is already connected, nothing happens and the toggle simply stays
                // on.
                AlertManager.ShowWaitingForServerAlert(Loc.T("Connecting to social account...", "IDS_WFS_SOCIAL"), SocialConnectionTimeoutHandler, 10f);
                FacebookClass.Obj.Connect();
            }
        }
        else
        {
            // The toggle is forced off straight away; the disconnect event later sets it again
            // from the real state.
            FacebookClass.Obj.Disconnect();
            _facebookToggle.IsOn = false;
        }
    }
    #endregion

    #region Game Services Related Methods
    private void GameServicesEventHandler(object sender, System.EventArgs e)
    {
        bool gameServicesConnected = GameServicesClass.Authenticated;
        if (_gameServicesToggle.IsOn != gameServicesConnected)
        {
            _gameServicesToggle.IsOn = gameServicesConnected;
        }
        CheckLoginIfPopupIsActive(gameServicesConnected);
    }
    private void ToggleGameServicesChangeHandler(bool inIsOn)
    {
        if (inIsOn)
        {
            // Attempt to connect.
            if (!GameServicesClass.Authenticated)
            {
                AlertManager.ShowWaitingForServerAlert(Loc.T("Connecting to social accounts...", "IDS_WFS_SOCIAL"), SocialConnectionTimeoutHandler, 10f);
                GameServicesClass.Connect();
            }
        }
        else
        {
            GameServicesClass.Disconnect();
            _gameServicesToggle.IsOn = false;
        }
    }
    #endregion

    /// <summary>
    /// Only the alerts change here, so the toggle stays on until a connection event corrects it.
    /// </summary>
    private void SocialConnectionTimeoutHandler()
    {
        AlertManager.HideWaitingForServerAlert();
        AlertManager.ShowAlertOk(Loc.T("Cannot connect to social account. Please try again later.", "IDS_SOCIAL_CONNECT_ERROR"), null, AlertClass.Type.ALERT_ERROR);
    }


    /// <summary>
    /// The flag must be set before Show, because Show reads it to pick the title and image.
    /// </summary>
    public static void ShowInSaveMode()
    {
        _savingMode = true;
        PopupAccountLoginClass popup = GameController.Obj.GetPopup<PopupAccountLoginClass>();
        popup.Show();
    }
    public static void ShowInRestoreMode()
    {
        _savingMode = false;
        PopupAccountLoginClass popup = GameController.Obj.GetPopup<PopupAccountLoginClass>();
        popup.Show();
    }


}
