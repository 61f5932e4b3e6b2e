using static TestGame;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ZenPondTests
{
	/// <summary>Starts the game and opens the player's pond, arriving with inTid to place (and owning one more inOwnedTid).</summary>
	private static ScreenZenPondClass OpenPond(int? inTid = null, int inOwnedTid = 0)
	{
		TestGame.Start();
		// Ownership is added after Start and before arriving, so the pond sees it when it opens.
		if (inOwnedTid != 0)
		{
			GameClass.Obj.GameData.IncrementDecorationOwned(inOwnedTid);
		}
		return ArriveAtPond(inTid);
	}

	private static ScreenZenPondClass ArriveAtPond(int? inTid, string inUid = null)
	{
		ScreenZenPondClass screen = Nav.GetScreen<ScreenZenPondClass>();
		// The context must be set before the push so the screen reads it when shown; a null uid
		// opens the player's own pond.
		screen.SetContext(inUid, inTid, null, null);
		Nav.Push(typeof(ScreenZenPondClass));
		EngineLoop.RunFor(1f);
		return screen;
	}

	private static List<ZenPondDecorationClass> Decorations()
	{
		// Unity's bool conversion is false for a destroyed component, so decorations already
		// destroyed but still returned here are dropped.
		return ZenPondClass.Obj.GetComponentsInChildren<ZenPondDecorationClass>().Where(d => d).ToList();
	}

	private static int[] PondTids()
	{
		// Sorted so comparisons ignore placement order; duplicates are kept, so two copies of a
		// tid count twice.
		return Decorations().Select(d => d.Data.tid).OrderBy(t => t).ToArray();
	}

	private static int[] PlacedTids()
	{
		return GameClass.Obj.GameData.ZenPondDecorationPlacements.Select(d => d.tid).OrderBy(t => t).ToArray();
	}

	private static Vector3 OnScreen(ZenPondDecorationClass inDecoration)
	{
		return Camera.main.WorldToScreenPoint(inDecoration.transform.position);
	}

	private static void Touch(Vector3 inAt)
	{
		// A drag that starts and ends on the same point with no steps acts as a touch; the half
		// second lets the selection settle.
		EngineLoop.RunDrag(inAt, inAt, 0);
		EngineLoop.RunFor(0.5f);
	}

	[Fact]
	public void OwnPondShowsPlacedDecorationsAndFish()
	{
		ScreenZenPondClass screen = OpenPond();

		Assert.Equal("My Pond", TextOf(screen, "_headerProperties"));
		Assert.Equal(new[] { 101, 106 }, PondTids());
		Assert.Equal(3, ZenPondClass.Obj.GetComponentsInChildren<ZenPondFishClass>().Length);
		Assert.True(Shown(screen, "_decorationShopButton") && Shown(screen, "_cameraButton"));
	}

	[Fact]
	public void ColourChangerRecoloursPondAndRestoresWhenDisabled()
	{
		TestGame.Start();
		// Colours are captured before arriving with 107, whose changer recolours the pond.
		Color[] original = new Color[4];
		GameController.Obj.MyPondColourController.GetCurrentColours(original);

		ArriveAtPond(107);
		// The extra time lets the colour change finish before the reading.
		EngineLoop.RunFor(1.5f);
		Color[] now = new Color[4];
		GameController.Obj.MyPondColourController.GetCurrentColours(now);
		Color sunset;
		ColorUtility.TryParseHtmlString("#FFB070", out sunset);
		Assert.Equal(sunset.ToString(), now[0].ToString());

		Decorations().First(d => d.Data.tid == 107).gameObject.SetActive(false);
		EngineLoop.RunFor(1.5f);
		GameController.Obj.MyPondColourController.GetCurrentColours(now);
		Assert.Equal(original[0].ToString(), now[0].ToString());
	}

	[Fact]
	public void DraggingTheWaterPansAndGlidesWithinThePondRadius()
	{
		OpenPond();
		Transform camera = Camera.main.transform;

		// A 200 pixel drag to the left moves the camera right; after release it keeps gliding,
		// then stops, so a later reading matches.
		EngineLoop.RunDrag(new Vector3(540, 500, 0), new Vector3(340, 500, 0), 10);
		float released = camera.position.x;
		EngineLoop.RunFor(3f);
		float settled = camera.position.x;
		EngineLoop.RunFor(0.5f);
		Assert.True(released > 100 && settled > released + 20);
		Assert.Equal(settled, camera.position.x);

		// This drag is far longer than the pond, so the camera must be clamped; 0.01 allows for
		// float error.
		EngineLoop.RunDrag(new Vector3(1000, 1900, 0), new Vector3(0, 0, 0), 10);
		EngineLoop.RunFor(3f);
		Vector2 offset = new Vector2(camera.position.x, camera.position.y);
		Assert.True(offset.magnitude <= ZenPondClass.CurrentWorldRadius + 0.01f);
	}

	[Fact]
	public void TouchPicksTheTopmostDecorationWithinItsRadiusDraggedItMovesAndConfirmedIsSavedOnLeaving()
	{
		ScreenZenPondClass screen = OpenPond();
		ZenPondDecorationClass rock = Decorations().First(d => d.Data.tid == 101);
		ZenPondDecorationClass bridge = Decorations().First(d => d.Data.tid == 106);
		// Ninety pixels from the rock is outside its touch radius, but the same offset from the
		// bridge is inside the bridge's.
		Touch(OnScreen(rock) + new Vector3(90, 0, 0));
		Assert.Null(ZenPondClass.Obj.SelectedDecorationData);

		Touch(OnScreen(bridge) + new Vector3(90, 0, 0));
		Assert.Same(bridge.Data, ZenPondClass.Obj.SelectedDecorationData);
		Assert.True(Shown(screen, "_confirmButton"));
		// Dragging the bridge onto the rock puts it at the rock's x of -120, so the next touch on
		// that point hits both and must pick the bridge on top.
		Assert.Contains("Zen_SFX_Deco_Place_Light", LogOf(() => EngineLoop.RunDrag(OnScreen(bridge), OnScreen(rock), 10)));
		Assert.Equal(-120, bridge.Data.x, 1);
		Tap(screen, "_confirmButton");

		Touch(OnScreen(rock));
		Assert.Same(bridge.Data, ZenPondClass.Obj.SelectedDecorationData);
		Tap(screen, "_confirmButton");
		Nav.Back();
		EngineLoop.RunFor(2f);
		// Entry 1 of the saved list is the bridge; the save happens only after leaving the pond.
		Assert.Equal(-120, GameServerClass.Obj.PlayerData["decorationsPlaced"][1]["x"].AsFloat, 1);
	}

	[Fact]
	public void PlacingAnOwnedDecorationIsConfirmedAndSavedOnLeaving()
	{
		TestGame.Start();
		ScreenZenPondClass screen = ArriveAtPond(104, GameClass.Obj.GameData.PlayerProfile.Uid);	// the own pond, by the player's uid
		Assert.Equal(new[] { 101, 104, 106 }, PondTids());
		Assert.True(Shown(screen, "_confirmButton") && !Shown(screen, "_buyButton"));

		Tap(screen, "_confirmButton");
		Assert.Equal(new[] { 101, 104, 106 }, PlacedTids());
		Assert.False(Shown(screen, "_decorationButtonPanel"));

		Nav.Back();
		EngineLoop.RunFor(2f);
		Assert.Equal(new[] { 101, 104, 106 }, JSONArrayTids(GameServerClass.Obj.PlayerData["decorationsPlaced"]));
	}

	private static int[] JSONArrayTids(SimpleJSON.JSONNode inPlacements)
	{
		List<int> tids = new List<int>();
		foreach (SimpleJSON.JSONNode placed in inPlacements.AsArray)
		{
			tids.Add(placed["tid"].AsInt);
		}
		// Sorted so the server order of placements does not matter.
		tids.Sort();
		return tids.ToArray();
	}

	[Fact]
	public void PlaceAnotherSavesTheCopyAndRemoveTakesAPlacedOneAway()
	{
		ScreenZenPondClass screen = OpenPond(101);
		// The preview is saved, and a fresh unowned copy is shown, so the pond holds one more 101
		// than the placements and offers to buy it.
		Tap(screen, "_placeAnotherButton");
		Assert.Equal(new[] { 101, 101, 106 }, PlacedTids());
		Assert.Equal(new[] { 101, 101, 101, 106 }, PondTids());
		Assert.True(Shown(screen, "_buyButton"));

		// Cancel drops the fresh copy before another decoration is selected.
		Tap(screen, "_cancelButton");
		Touch(OnScreen(Decorations().First(d => d.Data.tid == 106)));
		Tap(screen, "_removeDecorationButton");
		Assert.Equal(new[] { 101, 101 }, PlacedTids());
		Assert.Equal(new[] { 101, 101 }, PondTids());
	}

	[Fact]
	public void SinglePurchaseAndNonPurchasableCannotBePlacedAgain()
	{
		// Both are owned; 105 is single purchase and 108 cannot be bought.
		foreach (int tid in new[] { 105, 108 })
		{
			ScreenZenPondClass screen = OpenPond(tid, tid);
			Assert.False(Shown(screen, "_placeAnotherButton"));

			// Triggering the hidden button directly checks that the action itself refuses, not
			// only that it is hidden.
			Part(screen, "_placeAnotherButton").GetComponent<RipplingButtonClass>().TriggerWithoutRippleEffect();
			Assert.Contains("You cannot buy more", TextOf(Object.FindObjectOfType<AlertClass>(), "_message"));
		}
	}

	[Fact]
	public void CancelRemovesAPreviewOrPutsBackAnEditedDecoration()
	{
		ScreenZenPondClass screen = OpenPond(104);
		Tap(screen, "_cancelButton");
		Assert.Equal(new[] { 101, 106 }, PondTids());

		ZenPondDecorationClass rock = Decorations().First(d => d.Data.tid == 101);
		Touch(OnScreen(rock));
		// Cancel must restore both the data and the transform to the position from before the
		// drag.
		EngineLoop.RunDrag(OnScreen(rock), OnScreen(rock) + new Vector3(300, 0, 0), 10);
		Assert.True(rock.Data.x > 0);
		Tap(screen, "_cancelButton");
		Assert.Equal(-120, rock.Data.x);
		Assert.Equal(-120, rock.transform.localPosition.x);
	}

	[Fact]
	public void UniqueGroupDecorationIsHiddenNamedAndReplacedOnConfirm()
	{
		ScreenZenPondClass screen = OpenPond(105, 105);
		ZenPondDecorationClass stoneBridge = Decorations().First(d => d.Data.tid == 106);
		// The placed decoration sharing the preview's unique group is shown at half alpha until
		// confirm replaces it.
		Assert.Equal(0.5f, Part(stoneBridge, "_baseRenderer").GetComponent<SpriteRenderer>().color.a);
		Assert.Contains("Stone Bridge", TextOf(screen, "_uniqueGroupInfoText"));

		Tap(screen, "_confirmButton");
		Assert.Equal(new[] { 101, 105 }, PlacedTids());
		Assert.Equal(new[] { 101, 105 }, PondTids());
	}

	[Fact]
	public void BuyingWithEssenceConfirmsPriceSpendsAndPlaces()
	{
		ScreenZenPondClass screen = OpenPond(102);
		Assert.Equal("80", TextOf(screen, "_priceText"));

		Tap(screen, "_buyButton");
		AnswerAlert("YesButton");
		// The game starts with 450 essence and 102 costs 80, so 370 remain.
		Assert.Equal(450 - 80, GameShopClass.Essence);
		Assert.Equal(new[] { 101, 102, 106 }, PlacedTids());
	}

	[Fact]
	public void NotEnoughEssenceBuysNothing()
	{
		// 105 costs more than the starting 450 essence, so the purchase must leave essence and
		// placements unchanged.
		ScreenZenPondClass screen = OpenPond(105);
		Tap(screen, "_buyButton");
		AnswerAlert("YesButton");

		Assert.Equal(450, GameShopClass.Essence);
		Assert.Equal(new[] { 101, 106 }, PlacedTids());
		Assert.True(Shown(screen, "_buyButton"));
	}

	[Fact]
	public void InAppDecorationGoesToTheClosedStoreAndPlacesNothing()
	{
		ScreenZenPondClass screen = OpenPond(103);
		Assert.Equal("$1.99", TextOf(screen, "_priceText"));

		Tap(screen, "_buyButton");
		Assert.Equal(new[] { 101, 106 }, PlacedTids());
		Assert.True(Shown(screen, "_buyButton"));

		// The placement only happens once the store reports the purchase.
		InAppPurchaseStore.CompletePurchase(new URLVariables("productType=iapDeco"));
		EngineLoop.RunFor(0.5f);
		Assert.Equal(new[] { 101, 103, 106 }, PlacedTids());
	}

	[Fact]
	public void FriendsRowInTheRankingOpensTheirPondWhereTouchesSelectNothingAndBackReturns()
	{
		TestGame.Start();
		Friends.ConnectFacebook();
		Nav.Push(typeof(ScreenFriendsClass));
		EngineLoop.RunFor(1f);
		ScreenFriendsClass ranking = Nav.GetScreen<ScreenFriendsClass>();
		Tap(ranking.ListCollection.GetComponentsInChildren<ListItemRankingClass>().First(r => TextOf(r, "_label") == "2. Aiko"), "_button");

		ScreenZenPondClass screen = Nav.GetScreen<ScreenZenPondClass>();
		Assert.Equal("Aiko", TextOf(screen, "_headerProperties"));
		Assert.Equal(new[] { 102, 108 }, PondTids());
		Assert.Single(ZenPondClass.Obj.GetComponentsInChildren<ZenPondFishClass>());
		Assert.False(Shown(screen, "_decorationShopButton") || Shown(screen, "_cameraButton"));
		Touch(OnScreen(Decorations()[0]));
		Assert.Null(ZenPondClass.Obj.SelectedDecorationData);

		Tap(screen, "_backButton");
		Assert.True(ranking.gameObject.activeSelf);
		// Arriving with a null uid returns to the player's own pond.
		ArriveAtPond(null);
		Assert.Equal(new[] { 101, 106 }, PondTids());
	}

	[Fact]
	public void PlacedDecorationMissingFromTheCatalogueIsReportedAndLeftOut()
	{
		TestGame.Start();
		// Inserted first so the unknown tid is met before the valid placements, which must still
		// load.
		GameClass.Obj.GameData.ZenPondDecorationPlacements.Insert(0, new ZenPondDecorationDataClass(999));
		Assert.Contains("tid 999 which is not in the decoration catalogue", LogOf(() => ArriveAtPond(null)));
		Assert.Equal(new[] { 101, 106 }, PondTids());
	}

	[Fact]
	public void PondColoursThatDoNotParseAreReportedAndGiveNoColourChanger()
	{
		GameController game = TestGame.Start();
		Color[] before = Widgets.Current(game.MyPondColourController);
		// The first colour is not valid hex, so the whole list is rejected and no changer is
		// attached.
		GameClass.Obj.ZenPondDecorationData[107]["pondColours"] = SimpleJSON.JSONNode.Parse("[\"#GG0000\", \"#E07040\", \"#803020\", \"#301010\"]");
		Assert.Contains("Decoration 107 has pondColours that do not parse", LogOf(() => ArriveAtPond(107)));
		Assert.Empty(Decorations().First(d => d.Data.tid == 107).GetComponentsInChildren<PondColourChanger>());
		EngineLoop.RunFor(1.5f);
		Widgets.Same(before, Widgets.Current(game.MyPondColourController));
	}

	private static string[] ShopRows(ScreenShopDecorationClass inShop)
	{
		return Part(inShop, "_listCollection").GetComponentsInChildren<ListItemDecorationClass>().Select(i => TextOf(i, "_label")).ToArray();
	}

	[Fact]
	public void DecorationShopListsEachCategoryAndPickingGoesToThePond()
	{
		TestGame.Start();
		// 109 has only a name and a price, and still appears as the last row.
		GameClass.Obj.ZenPondDecorationData[109] = SimpleJSON.JSONNode.Parse("{ \"name\": \"Koi Bell\", \"essencePrice\": 40 }");
		ScreenShopDecorationClass shop = Nav.GetScreen<ScreenShopDecorationClass>();
		Nav.Push(typeof(ScreenShopDecorationClass));
		EngineLoop.RunFor(1f);
		Assert.Equal(6, Part(shop, "_categoryToggleGroup").GetComponentsInChildren<Toggle>().Length);
		Assert.Equal(new[] { "Mossy Rock 150 essence", "River Stones 80 essence", "Water Lily 60 essence", "Red Bridge 500 essence", "Stone Bridge 300 essence", "Koi Bell 40 essence" }, ShopRows(shop));

		Part(shop, "Toggle2").GetComponent<Toggle>().isOn = true;
		EngineLoop.RunFor(1f);
		Assert.Equal(3, ShopRows(shop).Length);

		// Toggle1 is the in-app category, which stays empty while the store gives no data.
		Part(shop, "Toggle1").GetComponent<Toggle>().isOn = true;
		EngineLoop.RunFor(1f);
		Assert.Empty(ShopRows(shop));
		Assert.StartsWith("In App Purchase data not available", TextOf(shop, "_emptyCategoryText"));

		Part(shop, "Toggle0").GetComponent<Toggle>().isOn = true;
		EngineLoop.RunFor(1f);
		Tap(Part(shop, "_listCollection").GetComponentsInChildren<ListItemDecorationClass>().First(), "_pickButton");
		Assert.True(Nav.GetScreen<ScreenZenPondClass>().gameObject.activeSelf);
		Assert.Equal(101, ZenPondClass.Obj.SelectedDecorationData.tid);
	}

	[Fact]
	public void TheShopOpenedFromThePondGoesBackThereWithThePickReadyToDrag()
	{
		ScreenZenPondClass screen = OpenPond();
		Tap(screen, "_decorationShopButton");
		ScreenShopDecorationClass shop = Nav.GetScreen<ScreenShopDecorationClass>();
		Tap(Part(shop, "_listCollection").GetComponentsInChildren<ListItemDecorationClass>().First(), "_pickButton");
		// A shop opened from the pond leaves the stack after a pick instead of pushing another
		// pond.
		Assert.False(Nav.IsInStack(shop));

		ZenPondDecorationClass picked = Decorations().First(d => d.Data == ZenPondClass.Obj.SelectedDecorationData);
		EngineLoop.RunDrag(OnScreen(picked), OnScreen(picked) + new Vector3(0, -200, 0), 10);
		Assert.True(picked.Data.y < -100);
	}

	[Fact]
	public void PromotionOpensThePremiumCategory()
	{
		TestGame.Start();
		ScreenShopDecorationClass shop = Nav.GetScreen<ScreenShopDecorationClass>();
		shop.SetPromotionId("deco_golden_lotus");
		Nav.Push(typeof(ScreenShopDecorationClass));
		EngineLoop.RunFor(1f);

		// Index 1 is the same category that Toggle1 selects.
		Assert.Equal(1, Part(shop, "_categoryToggleGroup").GetComponent<ListItemCategoryToggleGroup>().GetCurrentToggleIndex());
	}

	[Fact]
	public void EssenceShopOpensWithEssenceHeaderAndSaysTheClosedStoreHasNoPacks()
	{
		TestGame.Start();
		ScreenShopGetEssencesClass shop = Nav.GetScreen<ScreenShopGetEssencesClass>();
		Nav.Push(typeof(ScreenShopGetEssencesClass));
		EngineLoop.RunFor(1f);

		Assert.Equal("Essence", TextOf(shop, "_headerProperties"));
		Assert.True(Shown(shop, "_storeClosedText"));
		Assert.Equal("In App Purchase data not available. Please try again in a few minutes.", TextOf(shop, "_storeClosedText"));
	}
}
