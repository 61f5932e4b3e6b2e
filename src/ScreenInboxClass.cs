/// <summary>
/// The inbox, where bought koi are delivered.
/// </summary>
public class ScreenInboxClass : ScreenPanelBaseClass
{
	protected override void Initialise()
	{
		_headerTitle = lib.locale.Loc.T("Inbox", "IDS_INBOX_HEADER");

		base.Initialise();
	}
}
