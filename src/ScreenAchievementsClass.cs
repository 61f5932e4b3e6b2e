/*
 * An awards list screen. Activating it clears the recently unlocked achievements. The list is
 * refilled one achievement at a time by a timed coroutine, and a button handler calls
 * GameServicesClass.ShowAchievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using lib.locale;

public class ScreenAchievementsClass : ScreenPanelListClass 
{
	#region Serialized fields
	[SerializeField] private GameObject		_gameCenterButtonGroup		= null;
	[SerializeField] private GameObject		_gpgsButtonGroup			= null;
	[SerializeField] private GameObject		_amzButtonGroup				= null;
	#endregion

	#region Public methods 
	public ScreenAchievementsClass()
	{
	}

	#endregion
	
	#region Private methods
	protected override void Initialise()
	{
		// Set before base.Initialise, so the header text is in place when the base class runs.
		_headerTitle = Loc.T("Awards", "IDS_AWARDS_HEADER");

		base.Initialise();
	}
	public override void SetActive (bool inActive, Mode inMode = Mode.BOTH){

		if (inActive)
		{
			// Clear recently unlocked achievements when screen is made active
			GameClass.Obj.GameData.ResetAchievementsRecentlyUnlocked ();
		}
		
		//Reset counter 
		_nextAddListItemIndex = 0;
		base.SetActive (inActive, inMode);
	}
	
	protected override IEnumerator RefreshListItems(float inDelayTime){
		if(InfoPanelControllerClass.Obj != null){
			InfoPanelControllerClass.Obj.RemoveAllInfoPanelOfType(typeof(InfoPanelNewAchievementClass));
		}
		// Waiting inDelayTime minus one step, then one step before each add, makes the first item
		// appear after exactly inDelayTime.
		yield return new WaitForSeconds(inDelayTime -CONSTANTDELAY);
					
		ListCollectionAchievementsClass listCollection = (ListCollectionAchievementsClass)(ListCollection);
		bool haveMoreAchievements;
		do {
			yield return new WaitForSeconds(CONSTANTDELAY);
			// The loop ends on the first call that returns false. The index is still incremented
			// after that call.
			haveMoreAchievements = listCollection.AddAchievementByDisplayIndex(_nextAddListItemIndex);
			_nextAddListItemIndex ++;
		}while(haveMoreAchievements);
	}
	#endregion
	
	#region Button handlers
	public void AchievementsButtonHandler(){
		GameServicesClass.ShowAchievements();
	}
	#endregion
}
