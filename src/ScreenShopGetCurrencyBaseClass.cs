/// <summary>
/// A shop screen selling one currency; the subclass names it in the header.
/// </summary>
public abstract class ScreenShopGetCurrencyBaseClass : ScreenPanelBaseClass
{
	protected override void Initialise()
	{
		_headerTitle = GetLocalisedHeader();

		base.Initialise();
	}

	protected abstract string GetLocalisedHeader();
}
