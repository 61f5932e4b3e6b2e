using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Reads the decoration catalogue (GameClass.ZenPondDecorationData, keyed by tid) and makes,
/// removes and saves the decorations of the pond it sits on.
/// </summary>
public class ZenPondDecorationManagerClass : MonoBehaviour
{
	private const string SPRITE_BUNDLE = "zenpond_decorations";
	private const int DEFAULT_LAYER_INDEX = 3;

	private readonly List<ZenPondDecorationClass> _decorations = new List<ZenPondDecorationClass>();

	/// <summary>
	/// A catalogue entry may be an array: the decoration followed by additional data; the first
	/// element is the decoration.
	/// </summary>
	public static JSONNode CheckForAdditionalArray( JSONNode inDecoData )
	{
		JSONArray array = inDecoData as JSONArray;
		return array != null ? array[0] : inDecoData;
	}

	/// <summary>
	/// A tid the catalogue does not hold reads as an empty entry: no group, price or name.
	/// </summary>
	private static JSONNode GetData( int inTid )
	{
		JSONNode data;
		return GameClass.Obj.ZenPondDecorationData.TryGetValue( inTid, out data ) ? CheckForAdditionalArray( data ) : new JSONClass();
	}

	/// <summary>
	/// The group of which the pond holds at most one decoration; null when it has none.
	/// </summary>
	public static string GetUniqueGroup( int inTid )
	{
		JSONNode data = GetData( inTid );
		return data.ContainsKey( "uniqueGroup" ) ? data["uniqueGroup"].Value : null;
	}

	/// <summary>
	/// An essence price makes it an essence decoration (even with a money price too), a money
	/// price alone an in-app one; with neither it cannot be bought.
	/// </summary>
	public static ZPDecoType GetDecoType( int inTid )
	{
		JSONNode data = GetData( inTid );
		if( data.ContainsKey( "essencePrice" ) )
			return ZPDecoType.ESSENCE;
		if( data.ContainsKey( "UsdEstimate" ) )
			return ZPDecoType.IAP;
		return ZPDecoType.NON_PURCHASABLE;
	}

	public static bool IsSinglePurchase( int inTid )
	{
		JSONNode data = GetData( inTid );
		return data["singlePurchase"].AsBool;
	}

	public static string GetDecorationName( int inTid )
	{
		JSONNode data = GetData( inTid );
		return lib.locale.Loc.T( data["name"].Value, data["ids"].Value );
	}

	public static string GetEssencePrice( int inTid )
	{
		return GetEssencePriceAsInt( inTid ).ToString();
	}

	public static int? GetEssencePriceAsInt( int inTid )
	{
		JSONNode data = GetData( inTid );
		if( data.ContainsKey( "essencePrice" ) )
			return data["essencePrice"].AsInt;
		return null;
	}

	/// <summary>
	/// The store's localised price is not known while it is closed, so the US dollar estimate is shown.
	/// </summary>
	public static string GetIapLocalisedPrice( int inTid )
	{
		JSONNode data = GetData( inTid );
		return data.ContainsKey( "UsdEstimate" ) ? "$" + data["UsdEstimate"].Value : string.Empty;
	}

	/// <summary>
	/// Adds the placement to the player's game data; false when it was already there.
	/// </summary>
	public static bool SavePlacedDecorationToGameData( ZenPondDecorationDataClass inData )
	{
		List<ZenPondDecorationDataClass> placements = GameClass.Obj.GameData.ZenPondDecorationPlacements;
		if( placements.Contains( inData ) )
			return false;

		placements.Add( inData );
		return true;
	}

	/// <summary>
	/// Makes a decoration under the pond from a blank prefab with placeholder sprites (its drop
	/// effect prefabs carry a particle system); a new one goes on top of the others. A tid the
	/// catalogue does not hold is reported and makes none (null); pond colours that do not parse are
	/// reported and give no colour changer.
	/// </summary>
	public ZenPondDecorationClass MakeDecoration( ZenPondDecorationDataClass inData, bool inIsNew )
	{
		if( !GameClass.Obj.ZenPondDecorationData.ContainsKey( inData.tid ) )
		{
			GameClass.HandleError( "ZenPond contained decoration tid " + inData.tid + " which is not in the decoration catalogue" );
			return null;
		}
		JSONNode decoData = GetData( inData.tid );

		GameObject prefab = BlankPrefab.Make( typeof( ZenPondDecorationClass ) );
		foreach( string particlePrefab in new string[] { "_rippleParticlePrefab", "_smokeParticlePrefab" } )
			prefab.transform.Find( particlePrefab ).gameObject.AddComponent<ParticleSystem>();
		if( decoData.ContainsKey( "pondColours" ) )
		{
			Color[] pondColours = PondColourController.TryParsePondColours( decoData["pondColours"].AsArray );
			if( pondColours == null )
			{
				GameClass.HandleError( "Decoration " + inData.tid + " has pondColours that do not parse; it does not recolour the pond" );
			}
			else
			{
				// The decoration finds its colour changer among its children when it wakes.
				PondColourChanger changer = BlankPrefab.Make<PondColourChanger>();
				changer.transform.SetParent( prefab.transform );
				changer.PondColours = pondColours;
			}
		}

		ZenPondDecorationClass decoration = Instantiate( prefab, transform ).GetComponent<ZenPondDecorationClass>();
		decoration.name = "Decoration_" + inData.tid;

		if( inIsNew )
		{
			int topIndex = 0;
			foreach( ZenPondDecorationClass other in _decorations )
			{
				topIndex = System.Math.Max( topIndex, other.Data.z + 1 );
			}
			inData.z = topIndex;
		}

		int layerIndex = decoData.ContainsKey( "layer" ) ? decoData["layer"].AsInt : DEFAULT_LAYER_INDEX;
		Sprite sprite = AssetBundles.AssetBundleManager.LoadSprite( SPRITE_BUNDLE, "deco_" + inData.tid );
		decoration.Initialise( inData, layerIndex, new Sprite[] { sprite, null, null }, null, null );

		_decorations.Add( decoration );
		return decoration;
	}

	public void RemoveDecoration( ZenPondDecorationClass inDecoration )
	{
		_decorations.Remove( inDecoration );
		Destroy( inDecoration.gameObject );
	}

	public void ClearAllDecorations()
	{
		foreach( ZenPondDecorationClass decoration in _decorations )
			Destroy( decoration.gameObject );
		_decorations.Clear();
	}
}
