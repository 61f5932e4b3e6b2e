/// <summary>
/// The main menu, the bottom of the screen stack.
/// </summary>
public class ScreenMainMenuClass : ScreenPanelBaseClass
{
	protected override void Initialise()
	{
		_headerTitle = lib.locale.Loc.T("Menu", "IDS_MAIN_MENU_HEADER");

		base.Initialise();
	}
}
