/*
 * Startup loading phases, numbered in order from asset bundle loading through the JSON and
 * localization downloads, plus a handler signature that reports one phase together with a float
 * progress value.
 */
using UnityEngine;
using UnityEngine.UI;
public enum LoadingPhase
{
    LOADING_ASSET_BUNDLE         = 0,
    LOAD_MAIN_SCENE              = 1,
    GAME_CONTROLLER_AWAKE        = 2,
    LOADING_AUDIO                = 3,
    LOADING_SERVER_ASSETS        = 4,
    DOWNLOADING_PONDDATA_JSON    = 5,
    DOWNLOADING_GEMSDATA_JSON    = 6, 
	DOWNLOADING_LOC              = 7,
	DOWNLOADING_ITEMDATA_JSON    = 8,
	DOWNLOADING_GAMESERVICESDATA_JSON = 9,
    PROGRESS_BAR_OFFSET          = 10
}
public delegate void LoadingScreenEventHandler(LoadingPhase inPhase, float inProgress);
