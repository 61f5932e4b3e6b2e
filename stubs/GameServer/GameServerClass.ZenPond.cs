// Stands in for the game server's zen pond call: saving the player's decoration placements (part of the game server stand-in).
using System;
using SimpleJSON;

public partial class GameServerClass
{
	/// <summary>
	/// Keeps the placements ({tid, x, y, z, scale, rotation} each) as the player's
	/// `decorationsPlaced` and answers {}.
	/// </summary>
	public void SaveZenPondDecorations( JSONArray inPlacements, Action<JSONNode> inOnAnswer )
	{
		if( !Online )
			return;

		PlayerData["decorationsPlaced"] = Copy( inPlacements );
		Answer( inOnAnswer, new JSONClass() );
	}
}
