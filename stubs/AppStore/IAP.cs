// Stand-in for the app store's in-app purchase service: the store is closed on this machine.

/// <summary>
/// The in-app purchase service; its products are never available here.
/// </summary>
public class IAP
{
	public static IAP Obj { get; } = new IAP();

	public bool StoreOpen
	{
		get { return false; }
	}
}
