using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop screen selling one currency; the subclass names it in the header. While the store is
/// closed it says so, as the decoration shop's premium category does.
/// </summary>
public abstract class ScreenShopGetCurrencyBaseClass : ScreenPanelBaseClass
{
	[SerializeField] private Text _storeClosedText;

	protected override void Initialise()
	{
		_headerTitle = GetLocalisedHeader();
		_storeClosedText.text = lib.locale.Loc.T( "In App Purchase data not available. Please try again in a few minutes.", "IDS_IAP_DATA_NOT_AVAILABLE_MESSAGE" );

		base.Initialise();
	}

	public override void SetActive(bool inActive, Mode inMode = Mode.BOTH)
	{
		base.SetActive(inActive, inMode);
		_storeClosedText.gameObject.SetActive(!IAP.Obj.StoreOpen);
	}

	protected abstract string GetLocalisedHeader();
}
