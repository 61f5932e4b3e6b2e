using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// A decoration shop row: the decoration's tid, found from its catalogue entry. Its text is the
/// decoration's name and price (a promoted item is not marked: nothing is drawn).
/// </summary>
public class ListItemDataDecorationClass : ListItemDataBaseClass
{
	public int Tid { get; private set; }

	public ListItemDataDecorationClass( JSONNode inDecoData, bool inIsPromotion )
	{
		// The catalogue is keyed by tid; the entry itself does not carry it.
		foreach( KeyValuePair<int, JSONNode> entry in GameClass.Obj.ZenPondDecorationData )
		{
			if( ReferenceEquals( ZenPondDecorationManagerClass.CheckForAdditionalArray( entry.Value ), inDecoData ) )
				Tid = entry.Key;
		}
	}

	public override string ToString()
	{
		string price = ZenPondDecorationManagerClass.GetEssencePrice( Tid );
		if( ZenPondDecorationManagerClass.GetDecoType( Tid ) == ZPDecoType.ESSENCE )
			price = lib.locale.Loc.T( price + " essence", "IDS_ESSENCE_PRICE", price );
		else
			price = ZenPondDecorationManagerClass.GetIapLocalisedPrice( Tid );
		return ZenPondDecorationManagerClass.GetDecorationName( Tid ) + " " + price;
	}
}
