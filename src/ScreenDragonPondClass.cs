using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dragon pond, where an awakened dragon is shown by its cutscene.
/// </summary>
public class ScreenDragonPondClass : ScreenPanelBaseClass
{
	[SerializeField] private Text _cutsceneText;

	protected override void Initialise()
	{
		_headerTitle = lib.locale.Loc.T("Dragon Pond", "IDS_DRAGON_POND_HEADER");

		base.Initialise();
	}

	/// <summary>Uses one Awaken Orb (the server is told), goes to the dragon pond and plays the awakening of that dragon.</summary>
	public void PlayAwakenDragonCutscene(int inPatternIndex, int inBaseColourIndex, int inSpotColourIndex)
	{
		GameClass.Obj.GameData.UseAwaken();
		GameServerClass.Obj.UseAwaken();
		GameController.Obj.screenNavigator.Push(typeof(ScreenDragonPondClass));
		_cutsceneText.text = lib.locale.Loc.T("Your dragon awakens!", "IDS_DRAGON_AWAKENS") + " "
			+ FishNamesClass.PatternName(inPatternIndex) + " " + (inBaseColourIndex + 1) + "-" + (inSpotColourIndex + 1);
	}
}
