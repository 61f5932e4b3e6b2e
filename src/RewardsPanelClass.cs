/*
 * Shows up to four reward icons, keyed d_points, pearls, awakens and essence in a JSON reward
 * node, and fades them together. UpdateRewardIcons shows each icon whose amount is above zero with
 * a "+amount" label and hides the rest. SetAlpha then applies one alpha across the icons and their
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using lib.locale;

public class RewardsPanelClass : MonoBehaviour
{
	[SerializeField] protected Image _rewardDragon = null;
	[SerializeField] protected Image _rewardPearl = null;
	[SerializeField] protected Image _rewardAwaken = null;
	[SerializeField] protected Image _rewardEssence = null;
	
	public void Initialise (JSONNode inRewardsData = null){
		
	}
	public void UpdateRewardIcons(JSONNode inRewardsData){
		// A null node changes nothing and leaves the icons as they were.
		if(inRewardsData != null){
			// Hiding is deferred through these flags. Each flag starts true and is cleared only
			// when its key holds a positive amount.
			bool disableDragon = true;
			bool disablePearl = true;
			bool disableAwaken = true;
			bool disableEssence = true;
			
			if(inRewardsData.ContainsKey ("d_points") && inRewardsData["d_points"].AsInt > 0){
				_rewardDragon.gameObject.SetActive(true);
				// The node's text is appended, so d_points of 25 shows "+25". A missing key, or a
				// value of zero or below, takes the hide path instead.
				_rewardDragon.GetComponentInChildren<Text>().text = "+"+inRewardsData["d_points"];
				disableDragon = false;
			}
			if(inRewardsData.ContainsKey ("pearls") && inRewardsData["pearls"].AsInt > 0){
				_rewardPearl.gameObject.SetActive(true);
				_rewardPearl.GetComponentInChildren<Text>().text = "+"+inRewardsData["pearls"];
				disablePearl = false;
			}
			
			if(inRewardsData.ContainsKey ("awakens") && inRewardsData["awakens"].AsInt > 0){
				_rewardAwaken.gameObject.SetActive(true);
				_rewardAwaken.GetComponentInChildren<Text>().text = "+"+inRewardsData["awakens"];
				disableAwaken = false;
			}
			
			if(inRewardsData.ContainsKey ("essence") && inRewardsData["essence"].AsInt > 0){
				_rewardEssence.gameObject.SetActive(true);
				_rewardEssence.GetComponentInChildren<Text>().text = "+"+inRewardsData["essence"];
				disableEssence = false;
			}
			
			if(disableDragon){
				DisableReward(_rewardDragon);
			}
			if(disablePearl){
				DisableReward(_rewardPearl);
			}
			if(disableAwaken){
				DisableReward(_rewardAwaken);
			}
			if(disableEssence){
				DisableReward(_rewardEssence);
			}
		}
	}
	private void DisableReward(Image inImage){
		if(inImage != null){
			inImage.gameObject.SetActive(false);
		}
	}
	public void SetAlpha(float value){
		// The pearl icon takes the dragon icon's colour rather than its own, with only the alpha
		// changed. For example, a value of 0.5 gives both icons the dragon's RGB at half alpha.
		Color oldColor = _rewardDragon.color;
		oldColor.a = value;
		_rewardDragon.color = oldColor;
		_rewardPearl.color = oldColor;
		
		// oldColor now holds the dragon label colour with the new alpha, and every label below
		// reuses it.
		oldColor = _rewardDragon.GetComponentInChildren<Text>().color;
		oldColor.a = value;
		_rewardDragon.GetComponentInChildren<Text>().color = oldColor;
		_rewardPearl.GetComponentInChildren<Text>().color = oldColor;
		
		// The awaken and essence icons keep their image colour with the new alpha; their labels take
		// the label colour.
		if(_rewardAwaken != null){
			Color imageColor = _rewardAwaken.color;
			imageColor.a = value;
			_rewardAwaken.color = imageColor;
			_rewardAwaken.GetComponentInChildren<Text>().color = oldColor;
		}
		if(_rewardEssence != null){
			Color imageColor = _rewardEssence.color;
			imageColor.a = value;
			_rewardEssence.color = imageColor;
			_rewardEssence.GetComponentInChildren<Text>().color = oldColor;
		}
	}
}
