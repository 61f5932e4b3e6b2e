/*
 * Shows one daily reward tile: SetData sets the icon, picks the background and banner by rarity
 * and shows the sparkle animator only for mystery rewards. Each time the tile is enabled, OnEnable
 * restarts that sparkle if it is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardsObjectClass : MonoBehaviour
{
	[SerializeField] Image								_rewardImage				= null;
	[SerializeField] Image								_rewardBannerImage			= null;
	[SerializeField] Image								_rewardBackgroundImage		= null;
	[SerializeField] Text								_rewardPeriodTypeLabel		= null;
	[SerializeField] Animator							_sparkleEffect				= null;
	/// <summary>
	/// Hashed once, so SetTrigger does not hash the trigger name on every enable.
	/// </summary>
	private static readonly int SPACED_SPARKLE = Animator.StringToHash("SparkleAnimationSpaced");
	public void OnEnable(){
		if(_sparkleEffect != null && _sparkleEffect.isActiveAndEnabled == true){
			_sparkleEffect.SetTrigger(SPACED_SPARKLE);
			
		}
	}
	public void SetData(Sprite inSprite, DailyRewardsRarity inRarity, string inDaysLeft = null){
		_rewardImage.sprite = inSprite;
		
		// The banner shows for any rarity except NONE. Only SPECIAL and MYSTERY set its sprite and
		// label below, so any other rarity keeps whatever label and banner sprite were there
		// before.
		_rewardBannerImage.gameObject.SetActive(inRarity != DailyRewardsRarity.NONE);
		
		if(inRarity == DailyRewardsRarity.MYSTERY){
			_rewardBackgroundImage.sprite = AssetBundles.AssetBundleManager.LoadSprite("zkassets",  "prizeIconOrangeBG");
		}
		else{
			_rewardBackgroundImage.sprite = AssetBundles.AssetBundleManager.LoadSprite("zkassets",  "prizeIconBlueBG");
		}
		
		if(_sparkleEffect != null){
			_sparkleEffect.gameObject.SetActive(inRarity == DailyRewardsRarity.MYSTERY);
		}
		
		if(inRarity == DailyRewardsRarity.SPECIAL){
			_rewardPeriodTypeLabel.text = lib.locale.Loc.T("Special","IDS_SPECIAL_LABEL");
			_rewardBannerImage.sprite = AssetBundles.AssetBundleManager.LoadSprite("zkassets",  "shop-BlueBanner");
		}
		else if(inRarity == DailyRewardsRarity.MYSTERY){
			_rewardPeriodTypeLabel.text = lib.locale.Loc.T("Mystery","IDS_MYSTERY_LABEL");
			_rewardBannerImage.sprite = AssetBundles.AssetBundleManager.LoadSprite("zkassets",  "shop-OrangeBanner");
		}
	}
}
