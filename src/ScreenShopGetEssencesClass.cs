/*
 * Gives the inherited currency shop screen its localised Essence header.
 */
using UnityEngine;

public class ScreenShopGetEssencesClass : ScreenShopGetCurrencyBaseClass
{
	protected override string GetLocalisedHeader()
	{
		return lib.locale.Loc.T( "Essence", "IDS_SHOP_ESSENCE_BUTTON_LABEL" );
	}
}
