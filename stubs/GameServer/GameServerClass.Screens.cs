// Stands in for the game server's shop and dragon calls: purchases paid with the player's essence, awakenings paid with Awaken Orbs.
using System;
using SimpleJSON;

/// <summary>
/// The shop's and the dragons' server calls. A purchase takes the price from the player's essence and delivers the
/// item: a clone ("CLC"/"CLR", payload "|pattern|base|spot") to the inbox, a decoration ("DCO")
/// to those owned. Offline, the request never arrives.
/// </summary>
public partial class GameServerClass
{
	/// <summary>Answers {"success"}.</summary>
	public void BuyItem(string inItemCode, string inPayload, int inPrice, Action<JSONNode> inOnAnswer)
	{
		if (!Online)
		{
			return;
		}

		bool paid = Pay(inPrice);
		if (paid)
		{
			string[] parts = inPayload.Split('|');
			JSONClass item = new JSONClass();
			item.Add("item", inItemCode);
			item.Add("pattern", int.Parse(parts[1]));
			item.Add("base", int.Parse(parts[2]));
			item.Add("spot", int.Parse(parts[3]));
			PlayerData["inbox"].Add(item);
		}
		JSONClass answer = new JSONClass();
		answer.Add("success", paid);
		Answer(inOnAnswer, answer);
	}

	/// <summary>The game does not wait for this purchase, so no answer is sent.</summary>
	public void BuyEssenceItem(string inItemCode, int inPrice, int inItemId)
	{
		if (Online && Pay(inPrice) && inItemCode == "DCO")
		{
			JSONNode owned = PlayerData["decorationsOwned"][inItemId.ToString()];
			PlayerData["decorationsOwned"][inItemId.ToString()] = owned.AsInt + 1;
		}
	}

	/// <summary>An awakening uses one of the player's `awakens`; no answer is sent.</summary>
	public void UseAwaken()
	{
		if (Online)
		{
			PlayerData["awakens"] = PlayerData["awakens"].AsInt - 1;
		}
	}

	private bool Pay(int inPrice)
	{
		int essence = PlayerData["essence"].AsInt;
		if (essence < inPrice)
		{
			return false;
		}
		PlayerData["essence"] = essence - inPrice;
		return true;
	}
}
