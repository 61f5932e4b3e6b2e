/// <summary>
/// The shop.
/// </summary>
public class ScreenShopClass : ScreenPanelBaseClass
{
	protected override void Initialise()
	{
		// Set before base.Initialise, which copies _headerTitle into the header text.
		_headerTitle = lib.locale.Loc.T("Shop", "IDS_SHOP_HEADER");

		base.Initialise();
	}
}
