using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// A decoration shop row: the decoration's catalogue entry, its tid, and whether it is the
/// promoted one. Its text is the decoration's name and price.
/// </summary>
public class ListItemDataDecorationClass : ListItemDataBaseClass
{
	public JSONNode DecoData { get; private set; }
	public bool IsPromotion { get; private set; }
	public int Tid { get; private set; }

	public ListItemDataDecorationClass( JSONNode inDecoData, bool inIsPromotion )
	{
		DecoData = inDecoData;
		IsPromotion = inIsPromotion;

		// The catalogue is keyed by tid; the entry itself does not carry it.
		foreach( KeyValuePair<int, JSONNode> entry in GameClass.Obj.ZenPondDecorationData )
		{
			if( ReferenceEquals( ZenPondDecorationManagerClass.CheckForAdditionalArray( entry.Value ), inDecoData ) )
				Tid = entry.Key;
		}
	}

	public override string ToString()
	{
		string price = ZenPondDecorationManagerClass.GetDecoType( Tid ) == ZPDecoType.ESSENCE ?
			lib.locale.Loc.T( ZenPondDecorationManagerClass.GetEssencePrice( Tid ) + " essence", "IDS_ESSENCE_PRICE", ZenPondDecorationManagerClass.GetEssencePrice( Tid ) ) :
			ZenPondDecorationManagerClass.GetIapLocalisedPrice( Tid );
		return ZenPondDecorationManagerClass.GetDecorationName( Tid ) + " " + price;
	}
}
