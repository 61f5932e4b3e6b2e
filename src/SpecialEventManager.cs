/*
 * Applies a named special event to the main pond. SetEvent builds an optional particle effect and,
 * when pond data lists exactly four valid hex colours for that event, keeps them beside the pond's
 * current colours. A setting stored in PlayerPrefs decides whether the effect and event colours
 * show. Changing that setting, or the main pond being added or removed, turns the particles on or
 * off and swaps between event and original colours. All state sits in static fields, so a later
 * SetEvent overwrites the earlier event's effect and colours.
 */
using UnityEngine;
using SimpleJSON;

public static class SpecialEventManager
{
	public static void SetEvent(string inEventName)
	{
		_eventName = inEventName;

		// A null or empty name only records the name; the effect, colours and pond subscription
		// are left as they were.
		if (!string.IsNullOrEmpty(_eventName))
		{
			_pondEffect = PondEffect.TryMakePondEffect(inEventName);
			
			if (_pondEffect != null)
			{
				_pondEffect.Init();
				
				// Particles start on only if the setting allows it and the main pond object exists
				// and is active.
				_pondEffect.SetParticleEffectOnOff(ShouldShowPondEffectAndColoursInMainPond && PondClass.Obj != null && PondClass.Obj.gameObject.activeSelf);
			}
			// From here on, main pond additions and removals reach OnMainPondAddedOrRemoved.
			PondClass.OnMainPondAddedOrRemoved += OnMainPondAddedOrRemoved;
			
			
			if(GameClass.Obj.PondData.ContainsKey("eventPondColors"))
			{
				JSONClass eventColors = GameClass.Obj.PondData["eventPondColors"].AsObject;
				if(eventColors.ContainsKey(inEventName))
				{
					JSONArray eventColorsArray = eventColors[inEventName].AsArray;
					int eventColorsArrayExpectedCount = 4;
					// if exactly four hex colour codes are supplied in the json array then we'll go ahead and change the pondcolours
					if(eventColorsArray != null && eventColorsArray.Count == eventColorsArrayExpectedCount)
					{
						bool didParseHexColorsSuccessfully = true;
						Color[] hexCodes = new Color[eventColorsArrayExpectedCount];
						// The && short-circuits, so after the first string TryParseHtmlString
						// rejects, later entries are skipped, the flag stays false and no colours
						// are applied.
						for (int i = 0; i < eventColorsArrayExpectedCount; i++) {
							didParseHexColorsSuccessfully = didParseHexColorsSuccessfully && ColorUtility.TryParseHtmlString(eventColorsArray[i].Value, out hexCodes[i]);
						}
						
						if(didParseHexColorsSuccessfully)
						{
							_originalPondColours = new Color[eventColorsArrayExpectedCount];
							// The current colours are captured before any change, so turning the
							// setting off or removing the pond can restore them.
							GameController.Obj.MainPondColourController.GetCurrentColours(_originalPondColours);
							_eventPondColours = hexCodes;
							if(ShouldShowPondEffectAndColoursInMainPond)
							{
								GameController.Obj.MainPondColourController.ColourSet(hexCodes, true);
							}
						}
						
					}
					else
					{
						// Reached when the entry is not an array or holds other than four items,
						// for example three colours.
						GameClass.HandleError("PondData contained the key eventPondColors but the json array is not correctly formatted.", false);
					}
				}
			}
		}
	}

	public static bool HasMainPondEffectOrColourChange
	{
		// True once SetEvent has built an effect or accepted a set of event colours.
		get { return _pondEffect != null || _eventPondColours != null; }
	}
	
	static void OnMainPondAddedOrRemoved(bool inAdded)
	{
		if(_pondEffect != null)
		{
			if(inAdded)
			{
				if(ShouldShowPondEffectAndColoursInMainPond)
				{
					_pondEffect.SetParticleEffectOnOff(true);
				}
			}
			else
			{
				// Removal always turns particles off, whatever the setting says.
				_pondEffect.SetParticleEffectOnOff(false);
			}	
		}
		
		if(_eventPondColours != null)
		{
			if(inAdded)
			{
				if(ShouldShowPondEffectAndColoursInMainPond)
				{
					GameController.Obj.MainPondColourController.ColourSet(_eventPondColours, true);
				}
			}
			else
			{
				// Removal puts back the colours saved in SetEvent, regardless of the setting.
				GameController.Obj.MainPondColourController.ColourSet(_originalPondColours, true);
			}
		}
	}

	public static bool ShouldShowPondEffectAndColoursInMainPond
	{
		get 
		{ 
			// With no stored key the setting counts as on; otherwise only a stored 1 counts as on.
			return !PlayerPrefs.HasKey(PLAYER_PREFS_IS_ON_KEY) || PlayerPrefs.GetInt(PLAYER_PREFS_IS_ON_KEY) == PLAYER_PREFS_TRUE;
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(PLAYER_PREFS_IS_ON_KEY, PLAYER_PREFS_TRUE);
				
			}
			else
			{
				PlayerPrefs.SetInt(PLAYER_PREFS_IS_ON_KEY, PLAYER_PREFS_FALSE);
			}
			// Save writes the preference immediately rather than waiting for the application to
			// quit.
			PlayerPrefs.Save();
			
			if(_pondEffect != null)
			{
				_pondEffect.SetParticleEffectOnOff(value && PondClass.Obj != null && PondClass.Obj.gameObject.activeSelf);
			}
			
			// Unlike the particles, the colours swap even when the main pond object is missing or
			// inactive.
			if(_eventPondColours != null)
			{
				// Switch the colours that the koiDisplayClass is showing (set the MeshGenerator's properties in the controller)
				GameController.Obj.MainPondColourController.ColourSet(value ? _eventPondColours : _originalPondColours, true);
			}		
		}
	}

	private const string PLAYER_PREFS_IS_ON_KEY = "ArePondParticlesOn";
	private const int PLAYER_PREFS_TRUE = 1;
	private const int PLAYER_PREFS_FALSE = 0;
	
	static string _eventName = null;
	static PondEffect _pondEffect = null;
	
	static Color[] _originalPondColours;
	static Color[] _eventPondColours;
}
