using lib.locale;

/// <summary>
/// Buys items with the player's essence: the game takes the price at once and tells the game
/// server, which delivers the item (a clone to the inbox, a decoration to those owned).
/// </summary>
public static class GameShopClass
{
	private const int CLONE_PRICE_COMMON = 200;
	private const int CLONE_PRICE_RARE = 400;

	/// <summary>The player's essence as the game knows it (from the player's data at loading).</summary>
	public static int Essence { get; set; }

	public static int ClonePrice(bool inRare)
	{
		return inRare ? CLONE_PRICE_RARE : CLONE_PRICE_COMMON;
	}

	/// <summary>
	/// Queues the purchase of an item (code "CLC"/"CLR": a common/rare clone, payload
	/// "|pattern|base|spot"); null, after an alert, when the essence is not enough.
	/// </summary>
	public static QueuedServerMessageClass BuyItem(string inItemCode, string inPayload, int inPrice)
	{
		if (!Spend(inPrice))
		{
			return null;
		}

		QueuedServerMessageClass message = new QueuedServerMessageClass();
		GameServerClass.Obj.BuyItem(inItemCode, inPayload, inPrice, message.ResponseReceived);
		return message;
	}

	/// <summary>Buys an item (code "DCO": decoration inItemId) with essence; false, after an alert, when there is not enough.</summary>
	public static bool BuyEssenceItem(string inItemCode, string inPayload, int inPrice, int inItemId)
	{
		if (!Spend(inPrice))
		{
			return false;
		}

		GameServerClass.Obj.BuyEssenceItem(inItemCode, inPrice, inItemId);
		return true;
	}

	private static bool Spend(int inPrice)
	{
		if (Essence < inPrice)
		{
			AlertManager.ShowAlertOk(Loc.T("You do not have enough essence.", "IDS_NOT_ENOUGH_ESSENCE"), null, AlertClass.Type.ALERT_STOP);
			return false;
		}

		Essence -= inPrice;
		return true;
	}
}
