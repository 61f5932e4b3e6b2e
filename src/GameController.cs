using System;
using System.Collections;
using System.Text;
using lib.locale;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The scene root: creates the game's classes, loads what the game needs from the server and the
/// CDN, makes the screens and shows the main menu. Also holds the input block after taps.
/// </summary>
public class GameController : MonoBehaviour
{
	private const string POND_DATA_FILE = "ponddata.json";
	public const string DECORATION_DATA_FILE = "decorations.json";
	/// <summary>
	/// The long block after any tap; a button's ripple ends it sooner.
	/// </summary>
	private const float GENERIC_CLICK_BLOCK_SECONDS = 2f;

	public static GameController Obj { get; private set; }

	public ScreenNavigator screenNavigator;

	/// <summary>
	/// True once loading has finished and the main menu is shown.
	/// </summary>
	public bool IsLoaded { get; private set; }
	/// <summary>
	/// False while taps are blocked.
	/// </summary>
	public bool InputEnabled { get; private set; } = true;
	public PondColourController MainPondColourController { get; private set; }
	public PondColourController MyPondColourController { get; private set; }

	private Transform _canvas;
	private Coroutine _inputBlock;
	private bool _loadFailed;
	private int _ticks;

	private void Awake()
	{
		Obj = this;
	}

	private void Start()
	{
		// The camera shows the zen pond at full zoom; the event system takes the touches.
		new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>().orthographicSize = ZenPondTouchHandlerClass.CameraMinimumScaleValue;
		new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem));
		new GameObject("GameServer").AddComponent<GameServerClass>();
		new GameClass();
		new GameObject("PrefabInstantiator").AddComponent<PrefabInstantiator>();

		GameObject pond = Instantiate(BlankPrefab.Make(typeof(PondClass)));
		pond.name = "MainPond";
		MainPondColourController = AddPondColourController(pond);
		MyPondColourController = AddPondColourController(new GameObject("MyPond"));

		_canvas = new GameObject("Canvas", typeof(RectTransform)).transform;

		StartCoroutine(Load());
	}

	private void Update()
	{
		if (ZenPondClass.Obj != null)
		{
			ZenPondClass.Obj.FrameUpdate(Time.deltaTime, _ticks++);
		}
	}

	private static PondColourController AddPondColourController(GameObject inPond)
	{
		inPond.AddComponent<MeshRenderer>();
		return inPond.AddComponent<PondColourController>();
	}

	private IEnumerator Load()
	{
		Debug.Log("Loading: " + LoadingPhase.GAME_CONTROLLER_AWAKE);
		OfflineLoc.Initialise();

		Debug.Log("Loading: " + LoadingPhase.LOADING_SERVER_ASSETS);
		JSONNode cacheTable = null;
		JSONNode playerData = null;
		GameServerClass.Obj.GetCacheTable(delegate(JSONNode inAnswer) { cacheTable = inAnswer; });
		GameServerClass.Obj.GetPlayerData(delegate(JSONNode inAnswer) { playerData = inAnswer; });
		while (cacheTable == null || playerData == null)
		{
			yield return null;
		}
		WWWCacheLoader.ProcessCacheTableData(cacheTable[WWWCacheLoader.CLIENT_VERSIONS_KEY].AsObject);
		// Cached files unused for the table's cacheExpiryInDays are cleared; a table without it clears nothing.
		if (cacheTable.ContainsKey(WWWCacheLoader.CACHE_EXPIRY_IN_DAYS_KEY))
		{
			NORRATRACache.ClearExpiredFilesInNORRATRACache(cacheTable[WWWCacheLoader.CACHE_EXPIRY_IN_DAYS_KEY].AsInt);
		}
		GameClass.Obj.SetPlayerData(playerData);

		Debug.Log("Loading: " + LoadingPhase.DOWNLOADING_PONDDATA_JSON);
		yield return Download(POND_DATA_FILE, GameClass.Obj.SetPondData);

		Debug.Log("Loading: " + LoadingPhase.DOWNLOADING_LOC);
		Loc.Load(delegate(WWWCacheLoader.FileLoadOutcome inOutcome, string inMsg)
		{
			_loadFailed = inOutcome != WWWCacheLoader.FileLoadOutcome.SUCCESS;
			return !_loadFailed;
		});
		while (!Loc.Loaded && !_loadFailed)
		{
			yield return null;
		}

		Debug.Log("Loading: " + LoadingPhase.DOWNLOADING_ITEMDATA_JSON);
		yield return Download(DECORATION_DATA_FILE, GameClass.Obj.SetZenPondDecorationData);

		Debug.Log("Loading: " + LoadingPhase.DOWNLOADING_GAMESERVICESDATA_JSON);
		yield return Download(ListCollectionAchievementsClass.DATA_FILE, ListCollectionAchievementsClass.SetGameServicesData);

		Debug.Log("Loading: " + LoadingPhase.LOADING_ASSET_BUNDLE);
		yield return Download(AssetBundles.AssetBundleManager.CONTENTS_FILE, AssetBundles.AssetBundleManager.SetContents);

		if (_loadFailed)
		{
			GameClass.HandleError("Loading stopped: " + Loc.T("Cannot connect to game server. Please check your internet connection and retry.", "IDS_CONNECTION_RETRY"), true);
			yield break;
		}

		Color[] pondColours = PondColourController.TryParsePondColours(GameClass.Obj.PondData["pondColors"].AsArray);
		if (pondColours != null)
		{
			MainPondColourController.ColourSet(pondColours, true);
			MyPondColourController.ColourSet(pondColours, true);
		}
		SpecialEventManager.SetEvent(playerData["player"]["event"].Value);

		CreateScreens();
		screenNavigator.Push(typeof(ScreenMainMenuClass));
		IsLoaded = true;
	}

	/// <summary>
	/// Loads a CDN JSON file through the cache; a failure is reported and stops loading.
	/// </summary>
	private IEnumerator Download(string inFilename, Action<JSONNode> inOnLoaded)
	{
		bool done = _loadFailed;
		WWWCacheLoader.LoadFromCacheOrDownload(inFilename, delegate(string inName, byte[] inBytes, WWWCacheLoader.FileLoadOutcome inOutcome, string inMsg)
		{
			if (inOutcome == WWWCacheLoader.FileLoadOutcome.SUCCESS)
			{
				inOnLoaded(JSONNode.Parse(Encoding.UTF8.GetString(inBytes)));
			}
			else
			{
				GameClass.HandleError(inOutcome + ": " + inMsg, true);
				_loadFailed = true;
			}
			done = true;
		});
		while (!done)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Makes the navigator and every screen and popup, hidden, under the canvas.
	/// </summary>
	private void CreateScreens()
	{
		screenNavigator = _canvas.gameObject.AddComponent<ScreenNavigator>();
		MakeUnderCanvas<InfoPanelControllerClass>(true);
		AddScreen<ScreenMainMenuClass>();
		// The awards screen's blank list is swapped for an awards list.
		ScreenAchievementsClass awards = AddScreen<ScreenAchievementsClass>();
		ListCollectionBaseClass blankList = awards.ListCollection;
		awards.ListCollection = blankList.gameObject.AddComponent<ListCollectionAchievementsClass>();
		DestroyImmediate(blankList);
		AddScreen<ScreenCollectionPatternsClass>();
		AddScreen<ScreenCollectionColoursClass>();
		AddScreen<ScreenCreditsClass>();
		AddScreen<ScreenDragonsPatternsClass>();
		// The dragon colours' buttons have an image, the awaken one a label.
		ScreenDragonsColoursClass dragonColours = AddScreen<ScreenDragonsColoursClass>();
		dragonColours.transform.Find("_shareButton").gameObject.AddComponent<UnityEngine.UI.Image>();
		dragonColours.transform.Find("_awakenButton").gameObject.AddComponent<UnityEngine.UI.Image>();
		new GameObject("Label", typeof(UnityEngine.UI.Text)).transform.SetParent(dragonColours.transform.Find("_awakenButton"), false);
		AddScreen<ScreenInboxClass>();
		AddScreen<ScreenShopClass>();
		AddScreen<ScreenDragonPondClass>();
		// Facebook sign-in; the friends screen's connect button has a label, and its
		// headings sit in a bar of their own (hidden while not connected). The screen is set up now,
		// while its connect button is shown: its Initialise reads the button's label.
		gameObject.AddComponent<FacebookClass>();
		ScreenFriendsClass friendsScreen = AddScreen<ScreenFriendsClass>();
		Transform friends = friendsScreen.transform;
		new GameObject("Label", typeof(UnityEngine.UI.Text)).transform.SetParent(friends.Find("_connectFbButton"), false);
		Transform headingBar = new GameObject("HeadingBar", typeof(RectTransform)).transform;
		headingBar.SetParent(friends, false);
		friends.Find("_headingLabel").SetParent(headingBar, false);
		friendsScreen.SetActive(true, ScreenPanelBaseClass.Mode.BOTH);
		friendsScreen.SetActive(false, ScreenPanelBaseClass.Mode.BOTH);
		AddScreen<PopupAddFriendsClass>();
		AddScreen<PopupAccountLoginClass>();
		// The zen pond carries its decoration manager and touch handler; the editing parts sit in the
		// hidden editing panel (the preview label in a holder of its own, the buy label on its button);
		// the shop's item prefab is a decoration row.
		Transform zenPond = AddScreen<ScreenZenPondClass>().transform;
		GameObject myPond = zenPond.GetComponentInChildren<ZenPondClass>(true).gameObject;
		myPond.AddComponent<ZenPondDecorationManagerClass>();
		myPond.AddComponent<ZenPondTouchHandlerClass>();
		Transform editPanel = zenPond.Find("_decorationButtonPanel");
		foreach (string part in new string[] { "_cancelButton", "_removeDecorationButton", "_placeAnotherButton", "_confirmButton", "_buyButton", "_priceText", "_essencePriceIcon", "_uniqueGroupInfoText" })
		{
			zenPond.Find(part).SetParent(editPanel, false);
		}
		zenPond.Find("_buyText").SetParent(editPanel.Find("_buyButton"), false);
		Transform previewLabel = new GameObject("PreviewLabel").transform;
		previewLabel.SetParent(editPanel, false);
		zenPond.Find("_previewText").SetParent(previewLabel, false);
		editPanel.gameObject.SetActive(false);
		GameObject decorationItemPrefab = AddScreen<ScreenShopDecorationClass>().transform.Find("_listItemPrefab").gameObject;
		decorationItemPrefab.SetActive(false);
		BlankPrefab.AddTo(decorationItemPrefab, typeof(ListItemDecorationClass));
		AddScreen<ScreenShopGetEssencesClass>();
	}

	/// <summary>
	/// A screen or popup made hidden under the canvas and given to the navigator.
	/// </summary>
	private T AddScreen<T>() where T : ScreenPanelBaseClass
	{
		T screen = MakeUnderCanvas<T>(false);
		screenNavigator.AddScreen(screen);
		return screen;
	}

	/// <summary>
	/// A live copy of T's blank prefab under the canvas, named after T.
	/// </summary>
	private T MakeUnderCanvas<T>(bool inActive) where T : Component
	{
		GameObject prefab = BlankPrefab.Make(typeof(T));
		prefab.SetActive(inActive);
		GameObject made = Instantiate(prefab, _canvas);
		made.name = typeof(T).Name;
		return made.GetComponent<T>();
	}

	public T GetScreen<T>() where T : ScreenPanelBaseClass
	{
		return screenNavigator.GetScreen<T>();
	}

	public T GetPopup<T>() where T : PopupBaseClass
	{
		return screenNavigator.GetScreen<T>();
	}

	/// <summary>
	/// Blocks taps for inSeconds, replacing any block already running.
	/// </summary>
	public void DisableInput(float inSeconds)
	{
		InputEnabled = false;
		if (_inputBlock != null)
		{
			StopCoroutine(_inputBlock);
		}
		_inputBlock = StartCoroutine(EnableInputAfter(inSeconds));
	}

	public void EnableInput()
	{
		if (_inputBlock != null)
		{
			StopCoroutine(_inputBlock);
			_inputBlock = null;
		}
		InputEnabled = true;
	}

	/// <summary>
	/// Every button's click handler: the long block, which a ripple's end lifts.
	/// </summary>
	public void GenericButtonClickHandler()
	{
		DisableInput(GENERIC_CLICK_BLOCK_SECONDS);
	}

	private IEnumerator EnableInputAfter(float inSeconds)
	{
		yield return new WaitForSeconds(inSeconds);
		_inputBlock = null;
		InputEnabled = true;
	}
}
