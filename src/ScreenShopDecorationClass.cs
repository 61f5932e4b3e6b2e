using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Decoration shop: one list per category, filled item by item and highlighting an optional
/// promoted item.
/// </summary>
public class ScreenShopDecorationClass : ScreenPanelBaseClass
{
	/// <summary>
	/// The values must match the order of the labels passed to the toggle group, since toggle
	/// indices are cast to this enum.
	/// </summary>
	public enum DecoCategory
	{
		ESSENCE = 0,
		PREMIUM = 1,
		ROCK = 2,
		PLANT = 3,
		EFFECT = 4,
		CURIO = 5
	}

	[SerializeField] private Text _emptyCategoryText;
	[SerializeField] private ListItemCategoryToggleGroup _categoryToggleGroup;
	[SerializeField] private ListCollectionBaseClass _listCollection; // artifact scroll
	[SerializeField] private GameObject _listItemPrefab;

	/// <summary>
	/// Kept while moving forward and cleared on back navigation, so a promotion only applies to one
	/// visit.
	/// </summary>
	private string _promotionId = string.Empty;

	protected override void Initialise()
	{
		_headerTitle = lib.locale.Loc.T( "Decorations", "IDS_SHOP_DECORATION_TITLE" );

		base.Initialise();

		_listCollection.Initialise();

		_categoryToggleGroup.Initialise( PopulateListItems, new string[] {
			lib.locale.Loc.T( "Essence", "IDS_ESSENCE_LABEL" ),
			lib.locale.Loc.T( "Premium", "IDS_PREMIUM_LABEL" ),
			lib.locale.Loc.T( "Rocks", "IDS_ROCKS_LABEL" ),
			lib.locale.Loc.T( "Plants", "IDS_PLANTS_LABEL" ),
			lib.locale.Loc.T( "Effects", "IDS_EFFECTS_LABEL" ),
			lib.locale.Loc.T( "Curios", "IDS_CURIOS_LABEL" ),
		} );

		_emptyCategoryText.gameObject.SetActive( false );
	}

	// Will Automatically cause the OnActiveStateChanged call to occur which will populate the list
	public override void StartTransition( ScreenNavigator.Direction inDirection, Mode inMode, ref ScreenNavigator.OnTransitionUpdate _updateCallback, ref ScreenNavigator.OnTransitionComplete _completeCallback )
	{
		// Both callbacks are cleared first, so going back has no completion work.
		_updateCallback = null;
		_completeCallback = null;

		if( inDirection == ScreenNavigator.Direction.FORWARD )
		{
			_completeCallback = RefreshCategoryToggleGroup;
		}
		else
		{
			_promotionId = string.Empty;
		}
	}

	// Refreshes current toggle
	private void RefreshCategoryToggleGroup( ScreenNavigator.Direction inDirection, Mode inMode )
	{
		int? showCategoryIndex = null;

		if( !string.IsNullOrEmpty( _promotionId ) )
		{
			// A promotion always opens the premium category.
			showCategoryIndex = (int)DecoCategory.PREMIUM;
		}

		_categoryToggleGroup.ShowCategory( showCategoryIndex );
	}

	// Populates flattened list of decorations into list items depending on needed category
	private List<ListItemDataBaseClass> GetCategoryListItemDatas( int inCurrentIndex )
	{
		// Builds the list data for a category; the current category decides which fields or tags
		// qualify an entry.
		DecoCategory currentCategory = ( DecoCategory )inCurrentIndex;

		List<ListItemDataBaseClass> datas = new List<ListItemDataBaseClass>();

		Dictionary<int, JSONNode> decorationData = GameClass.Obj.ZenPondDecorationData;
		foreach( JSONNode baseDecoData in decorationData.Values )
		{
			JSONNode decoData = ZenPondDecorationManagerClass.CheckForAdditionalArray( baseDecoData );

			JSONArray tags = decoData["tag"].AsArray;
			// The loop runs over the tags (once for an entry with none) until one matches; an entry
			// is added once.
			for( int index = Mathf.Max( tags.Count, 1 ) - 1; index >= 0; index-- )
			{
				bool addToList = false;

				if( addToList == false )
				{
					switch( currentCategory )
					{
						case DecoCategory.ESSENCE:
							// ESSENCE and PREMIUM ignore the tag value.
							addToList = decoData.ContainsKey( "essencePrice" );
							break;

						case DecoCategory.PREMIUM:
							// Premium items are only listed while the store is open, which gives
							// an empty list and the IAP message when it is closed.
							addToList = IAP.Obj.StoreOpen && decoData.ContainsKey( "UsdEstimate" );
							break;

						default:
							string tag = tags[index].Value;
							// Tag categories match on the lowercased enum name, e.g. PLANT matches
							// the tag "plant".
							if( tag == currentCategory.ToString().ToLower() )
							{
								addToList = decoData.ContainsKey( "essencePrice" ) || IAP.Obj.StoreOpen;
							}
							break;
					}
				}

				if( addToList )
				{
					// Only items with a USD estimate can be the promoted item.
					bool isPromotionItem = decoData.ContainsKey( "UsdEstimate" ) &&
						decoData.ContainsKey( "id" ) && decoData["id"].Value == _promotionId;

					datas.Add( new ListItemDataDecorationClass( decoData, isPromotionItem ) );
					break;
				}
			}
		}

		return datas;
	}

	// Used to populate list item datas - called depending on category index
    private IEnumerator PopulateListItems( int inCurrentToggleIndex )
    {
		// Clears the previous category before filling, so rows beyond the new count stay hidden.
		_listCollection.HideListAndClearData();
		_emptyCategoryText.gameObject.SetActive( false );

		List<ListItemDataBaseClass> datas = GetCategoryListItemDatas( inCurrentToggleIndex );
		int numDatas = datas.Count;

		if( numDatas == 0 )
		{
			_listCollection.AdjustHeight();
		}
		else
		{
			int nextAddListItemIndex = 0;

			for( int i = 0; i < numDatas; i++ )
			{
				ListItemDataBaseClass data = datas[i];

				// A new row is created only when the index has passed the rows that already exist.
				if( _listCollection.Count == nextAddListItemIndex )
				{
					ListItemBaseClass listItem = Instantiate( _listItemPrefab ).GetComponent<ListItemBaseClass>();
					listItem.transform.SetParent( _listCollection.transform, false );
					listItem.Data = data;
					_listCollection.AddItem( listItem, initialHideInsteadOfDelete: true );
				}
				else
				{
					_listCollection.ReplaceData( nextAddListItemIndex, data );
					_listCollection.ShowItem( nextAddListItemIndex, ignoreListCollectionScrollPosition: true );
				}

				nextAddListItemIndex++;

				// This wait produces a nice effect of everything being added one after the other, obscuring the long
				//   time it might actually take to create all those objects, also makes the Loading Animation more useful
				yield return new WaitForSeconds( 0.05f );
			}
		}

		bool showEmptyCategoryText = numDatas == 0;
		if( showEmptyCategoryText )
		{
			// An empty premium category shows the IAP message, because the store may not
			// be open yet.
			_emptyCategoryText.text = inCurrentToggleIndex == (int)DecoCategory.PREMIUM ?
				lib.locale.Loc.T( "In App Purchase data not available. Please try again in a few minutes.", "IDS_IAP_DATA_NOT_AVAILABLE_MESSAGE" ) :
				lib.locale.Loc.T( "No items available", "IDS_NO_ITEMS_AVAILABLE" );
		}
		_emptyCategoryText.gameObject.SetActive( showEmptyCategoryText );
	}

	public void SetPromotionId( string inId )
	{
		_promotionId = inId;
	}
}
