// Stand-in for the app store's purchase flow: the store is closed, so no purchase succeeds on its own.

/// <summary>
/// Buys consumable products from the app store. Here nothing is bought; a success is raised only
/// by an explicit call to CompletePurchase (a test standing in for the store).
/// </summary>
public static class InAppPurchaseStore
{
	public delegate void PurchaseEventHandler( URLVariables inData );

	public static event PurchaseEventHandler PurchaseSuccessEvent;

	public static void BuyConsumable( string inProductId, string inProductType )
	{
		UnityEngine.Debug.Log( "[InAppPurchaseStore] The store is closed: " + inProductId + " (" + inProductType + ") not bought." );
	}

	/// <summary>
	/// Raises PurchaseSuccessEvent as the store would after a purchase.
	/// </summary>
	public static void CompletePurchase( URLVariables inData )
	{
		if( PurchaseSuccessEvent != null )
			PurchaseSuccessEvent( inData );
	}
}
