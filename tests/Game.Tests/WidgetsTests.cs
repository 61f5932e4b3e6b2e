/*
 * Tests the pond's visual widgets one at a time, most of them on a reset engine loop without
 * starting the game. They cover pond colour blending and parsing, special-event colours and
 * effects, the pond viewport and the rising text queue. They also cover rippling buttons, the
 * snapping page scroller, the space gradient, stars, the stat bar and reward icons. The Widgets
 * helpers build components from blank prefabs, set private serialized fields by reflection and
 * compare four-colour arrays. Most tests step simulated time with RunFor or RunFrame and check
 * values part way through an animation and after it settles.
 */
using System;
using System.IO;
using System.Reflection;
using lib.utils;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Helpers for the widgets tests.</summary>
static class Widgets
{
	/// <summary>
	/// Instantiates a copy of a blank prefab for the type, so the caller gets a live clone rather
	/// than the prefab.
	/// </summary>
	public static T Live<T>() where T : Component { return Object.Instantiate(BlankPrefab.Make(typeof(T))).GetComponent<T>(); }

	public static Camera MainCamera() { return new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>(); }

	/// <summary>
	/// Gives null for any array TryParsePondColours rejects; OnlyFourGoodColoursParse lists those
	/// cases.
	/// </summary>
	public static Color[] Colours(string inJsonArray) { return PondColourController.TryParsePondColours(JSONNode.Parse(inJsonArray).AsArray); }

	/// <summary>
	/// GetCurrentColours fills a caller-given array of four.
	/// </summary>
	public static Color[] Current(PondColourController inPond) { Color[] colours = new Color[4]; inPond.GetCurrentColours(colours); return colours; }

	/// <summary>A serialized value as the scene would give it.</summary>
	public static void Serialized(object inComponent, string inField, object inValue) { inComponent.GetType().GetField(inField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(inComponent, inValue); }

	/// <summary>Equal within Unity's colour tolerance.</summary>
	public static void Same(Color[] inExpected, Color[] inActual) { Assert.Equal<Color>(inExpected, inActual, (a, b) => a == b); }

	/// <summary>
	/// The first Text under the icon, hidden ones included; Panel adds one per icon.
	/// </summary>
	public static Text Label(Image inIcon) { return inIcon.GetComponentInChildren<Text>(true); }
}

public class PondColourTests
{
	const string RGBW = "[\"#FF0000\", \"#00FF00\", \"#0000FF\", \"#FFFFFF\"]";

	/// <summary>
	/// The main camera is made first, because the controller also sets the camera background, which
	/// ParsedColoursBlendInOverOneSecond checks.
	/// </summary>
	static PondColourController Pond(out Camera outCamera)
	{
		EngineLoop.Reset();
		outCamera = Widgets.MainCamera();
		return new GameObject("Pond").AddComponent<PondColourController>();
	}

	[Fact]
	public void ParsedColoursBlendInOverOneSecond()
	{
		PondColourController pond = Pond(out Camera camera);
		Material material = pond.GetComponent<MeshRenderer>().material;
		// false asks for a blend. Halfway through the one-second blend, the bright colour's red
		// and the background's alpha are near half, and after 1.1 s the current colours equal the
		// parsed ones.
		pond.ColourSet(Widgets.Colours(RGBW), false);
		EngineLoop.RunFor(0.5f);
		Assert.InRange(material.GetColor("_ColorBright").r, 0.45f, 0.6f);
		Assert.InRange(camera.backgroundColor.a, 0.45f, 0.6f);
		EngineLoop.RunFor(0.6f);
		Widgets.Same(Widgets.Colours(RGBW), Widgets.Current(pond));
		Assert.True(Widgets.Colours(RGBW)[2] == material.GetColor("_ColorDark"));
	}

	[Fact]
	public void OnlyFourGoodColoursParse()
	{
		// Only an array of exactly four valid hex colours parses; null, three entries, five
		// entries or one non-hex entry each give null.
		Assert.Null(PondColourController.TryParsePondColours(null));
		Assert.Null(Widgets.Colours("[\"#FF0000\", \"#00FF00\", \"#0000FF\"]"));
		Assert.Null(Widgets.Colours("[\"#FF0000\", \"#00FF00\", \"#0000FF\", \"#FFFFFF\", \"#000000\"]"));
		Assert.Null(Widgets.Colours("[\"#FF0000\", \"#GG0000\", \"#0000FF\", \"#FFFFFF\"]"));
	}

	[Fact]
	public void ImmediateSetLandsAtOnceAndStopsARunningBlend()
	{
		PondColourController pond = Pond(out Camera camera);
		pond.ColourSet(Widgets.Colours("[\"#000000\", \"#000000\", \"#000000\", \"#000000\"]"), false);
		EngineLoop.RunFor(0.3f);
		// true sets the colours at once, so the camera background is white without a frame, and it
		// stops the running blend, so a further second of frames changes nothing.
		pond.ColourSet(Widgets.Colours(RGBW), true);
		Assert.True(Color.white == camera.backgroundColor);
		EngineLoop.RunFor(1f);
		Widgets.Same(Widgets.Colours(RGBW), Widgets.Current(pond));
	}
}

public class SpecialEventTests
{
	[Fact]
	public void EventEffectAndColoursShowWithTheMainPondUntilThePlayerTurnsThemOff()
	{
		// On start, the event's colours and its pond effect under the main camera are shown, and
		// the effect follows the pond's active state. Turning the setting off hides the effect and
		// brings back the default pond colours.
		GameController game = TestGame.Start();	// the sample player's event is "winter"
		PondColourController pond = game.MainPondColourController;
		Widgets.Same(Widgets.Colours("[\"#E8F4FF\", \"#A8C8E8\", \"#5878A0\", \"#202C40\"]"), Widgets.Current(pond));
		GameObject effect = Camera.main.GetComponentInChildren<PondEffect>().gameObject;
		Assert.True(effect.activeSelf);
		PondClass.Obj.gameObject.SetActive(false);
		Assert.False(effect.activeSelf);
		PondClass.Obj.gameObject.SetActive(true);
		Assert.True(effect.activeSelf);
		SpecialEventManager.ShouldShowPondEffectAndColoursInMainPond = false;
		Assert.False(effect.activeSelf);
		Widgets.Same(Widgets.Colours("[\"#7FD6E8\", \"#3A9FB8\", \"#1B5C75\", \"#0E2F3F\"]"), Widgets.Current(pond));
		EngineLoop.Reset();	// PlayerPrefs are read again from their file
		// The setting is still off after the reset, so it was saved.
		Assert.False(SpecialEventManager.ShouldShowPondEffectAndColoursInMainPond);
	}

	[Fact]
	public void MalformedEventColoursChangeNothing()
	{
		GameController game = TestGame.Start();
		Color[] before = Widgets.Current(game.MainPondColourController);
		JSONNode events = GameClass.Obj.PondData["eventPondColors"];
		// One entry with too few colours and one with a non-hex colour are added to the event
		// table. The short one logs the format error; neither changes the colours or adds a second
		// effect.
		events.Add("short", JSONNode.Parse("[\"#FFFFFF\", \"#000000\"]"));
		events.Add("bad", JSONNode.Parse("[\"#FFFFFF\", \"#000000\", \"#GG0000\", \"#000000\"]"));
		Assert.Contains("eventPondColors but the json array is not correctly formatted", TestGame.LogOf(() => SpecialEventManager.SetEvent("short")));
		SpecialEventManager.SetEvent("bad");
		Widgets.Same(before, Widgets.Current(game.MainPondColourController));
		Assert.Single(Camera.main.GetComponentsInChildren<PondEffect>(true));	// the bundles hold no effect for these
	}
}

/// <summary>Its own class: the main pond's event is static, and the sample player's winter would have its handler on it.</summary>
public class SpecialEventWithoutEffectTests
{
	[Fact]
	public void EventColoursWithoutAnEffectFollowTheMainPond()
	{
		string player = Path.Combine(Path.GetTempPath(), "halloween-" + Guid.NewGuid().ToString("N") + ".json");
		// GAME_PLAYER_DATA points at a copy of the stub player file with its event changed, and it
		// is cleared right after this start.
		File.WriteAllText(player, File.ReadAllText(Path.Combine(GameServerClass.StubsFolder, "GameServer", "player.json")).Replace("\"winter\"", "\"halloween\""));
		Environment.SetEnvironmentVariable("GAME_PLAYER_DATA", player);
		PondColourController pond = TestGame.Start().MainPondColourController;
		Environment.SetEnvironmentVariable("GAME_PLAYER_DATA", null);
		Color[] halloween = Widgets.Colours("[\"#FFA040\", \"#C8601C\", \"#5A2A0E\", \"#1E0E06\"]");
		Widgets.Same(halloween, Widgets.Current(pond));
		// Hiding the pond gives the default colours, and showing it again brings the event colours
		// back.
		PondClass.Obj.gameObject.SetActive(false);
		Widgets.Same(Widgets.Colours("[\"#7FD6E8\", \"#3A9FB8\", \"#1B5C75\", \"#0E2F3F\"]"), Widgets.Current(pond));
		PondClass.Obj.gameObject.SetActive(true);
		Widgets.Same(halloween, Widgets.Current(pond));
	}
}

public class PondViewportTests
{
	static PondViewportClass Viewport()
	{
		EngineLoop.Reset();
		Widgets.MainCamera().orthographicSize = 300;
		// A 1000 by 600 pond, viewed through a camera of orthographic size 300.
		return new PondViewportClass(null, 1000, 600);
	}

	[Fact]
	public void CentreEasesToTargetAndZoomSizesTheCamera()
	{
		PondViewportClass viewport = Viewport();
		// One 0.1 s frame towards x 100 puts the centre at 19, part of the way, and 60 more frames
		// bring y to the target's 50.
		viewport.FrameUpdate(new Vec2(100, 50), 0.1f);
		Assert.Equal(19f, viewport.Center.x, 3);
		for (int i = 0; i < 60; i++)
		{
			viewport.FrameUpdate(new Vec2(100, 50), 0.1f);
		}
		Assert.Equal(-400f, viewport._minX, 3);
		Assert.Equal(50f, viewport.Center.y, 3);
		// The camera size is the base 300 divided by the zoom: 300 / 1.2 = 250.
		viewport.Zoom = 1.2f;
		Assert.Equal(250f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void WaterEdgesAreOutside()
	{
		PondViewportClass viewport = Viewport();
		// Points at x 500 or y -300 are outside. With the extra arguments, x 505 counts as inside
		// with 10.2 but not with 10.
		viewport.FrameUpdate(new Vec2(0, 0), 0.1f);
		Assert.True(viewport.IsInsideWater(new Vec2(499.9f, -299.9f)));
		Assert.False(viewport.IsInsideWater(new Vec2(500, 0)));
		Assert.False(viewport.IsInsideWater(new Vec2(0, -300)));
		Assert.True(viewport.IsInsideWater(new Vec2(505, 0), 10.2f, 0));
		Assert.False(viewport.IsInsideWater(new Vec2(505, 0), 10, 0));
	}

	[Fact]
	public void ZoomIsCappedAtOneAndAHalf()
	{
		PondViewportClass viewport = Viewport();
		// Zoom 3 is capped at 1.5, giving 300 / 1.5 = 200.
		viewport.Zoom = 3;
		Assert.Equal(1.5f, viewport.Zoom);
		Assert.Equal(200f, Camera.main.orthographicSize, 3);
	}
}

public class TextRiserTests
{
	static TextRiser Riser()
	{
		return new GameObject("Riser", typeof(Text)).AddComponent<TextRiser>();
	}

	[Fact]
	public void MessagesRiseOneAtATime()
	{
		EngineLoop.Reset();
		TextRiser riser = Riser();
		Text text = riser.GetComponent<Text>();
		EngineLoop.RunFrame();
		// Both messages are queued at once. After 1 s the first is about 0.7 opaque; after 4 s it
		// is fully shown, with its anchor risen to 0.737. After about 8 s the second has replaced
		// it, still near transparent, and by about 16 s the riser has deactivated itself.
		riser.Display("First");
		riser.Display("Second");
		EngineLoop.RunFor(1f);
		Assert.Equal("First", text.text);
		Assert.InRange(text.color.a, 0.65f, 0.75f);
		EngineLoop.RunFor(3f);
		Assert.Equal(1f, text.color.a);
		Assert.Equal(0.737f, riser.GetComponent<RectTransform>().anchorMax.y, 4);
		EngineLoop.RunFor(4.1f);
		Assert.Equal("Second", text.text);
		Assert.InRange(text.color.a, 0f, 0.2f);
		EngineLoop.RunFor(8.1f);
		Assert.False(riser.gameObject.activeSelf);
	}

	[Fact]
	public void DestroyAllEmptiesTheSharedQueue()
	{
		EngineLoop.Reset();
		TextRiser showing = Riser();
		TextRiser other = Riser();
		EngineLoop.RunFrame();
		showing.Display("First");
		showing.Display("Second");
		// The queue is shared between risers: DestroyAll on the other one drops Second, so the
		// showing riser ends on First and then deactivates.
		other.DestroyAll();
		EngineLoop.RunFor(8.5f);
		Assert.False(showing.gameObject.activeSelf);
		Assert.Equal("First", showing.GetComponent<Text>().text);
	}
}

public class RipplingButtonTests
{
	static RipplingButtonClass Button(out int[] outEnded)
	{
		// An out parameter can't be captured by a lambda, so the handler counts ends in a
		// one-element array that the caller also holds.
		int[] ended = outEnded = new int[1];
		RipplingButtonClass button = new GameObject("Ripple").AddComponent<RipplingButtonClass>();
		button.RippleEndEvent += () => ended[0]++;
		return button;
	}

	[Fact]
	public void TapRipplesWhileInputIsBlocked()
	{
		GameController game = TestGame.Start();
		RipplingButtonClass button = Button(out int[] ended);
		EngineLoop.RunFrame();
		// While the ripple runs, game input is off. It grows towards 1.3 and fades to 0 over about
		// 0.35 s, then raises RippleEndEvent once and turns input back on; a second press ends the
		// same way.
		button.Press();
		EasyMonoBehaviour ripple = button.GetTween.Target;
		Assert.False(game.InputEnabled);
		EngineLoop.RunFor(0.15f);
		Assert.InRange(ripple.scaleXY, 1.1f, 1.29f);
		Assert.InRange(ripple.alpha, 0.01f, 0.5f);
		Assert.Equal(0, ended[0]);
		EngineLoop.RunFor(0.2f);
		Assert.Equal(1.3f, ripple.scaleXY, 4);
		Assert.Equal(0f, ripple.alpha);
		Assert.Equal(1, ended[0]);
		Assert.True(game.InputEnabled);
		button.Press();
		EngineLoop.RunFor(0.35f);
		Assert.Equal(2, ended[0]);
	}

	[Fact]
	public void SecondButtonStopsTheFirstRipple()
	{
		GameController game = TestGame.Start();
		RipplingButtonClass first = Button(out int[] firstEnded);
		RipplingButtonClass second = Button(out int[] secondEnded);
		EngineLoop.RunFrame();
		first.Press();
		EngineLoop.RunFor(0.1f);
		float stoppedAt = first.GetTween.Target.scaleXY;
		// Pressing the second button freezes the first ripple's scale and clears its alpha, and
		// only the second ripple's end event fires.
		second.Press();
		EngineLoop.RunFor(0.5f);
		Assert.Equal(stoppedAt, first.GetTween.Target.scaleXY);
		Assert.Equal(0f, first.GetTween.Target.alpha);
		Assert.Equal(new[] { 0, 1 }, new[] { firstEnded[0], secondEnded[0] });
		Assert.True(game.InputEnabled);
	}
}

public class SnapScrollTests
{
	static SnapScrollViewClass Snap(out ScrollRect outRect)
	{
		EngineLoop.Reset();
		outRect = Widgets.Live<ScrollRect>();
		SnapScrollViewClass snap = outRect.gameObject.AddComponent<SnapScrollViewClass>();
		snap.ScrollWidth = 800;	// 5 pages, 0 to -800
		snap.ScrollCount = 5;
		return snap;
	}

	/// <summary>Frames as the screen runs them (its Update, then the scroll's LateUpdate); the content's x.</summary>
	static float Run(SnapScrollViewClass inSnap, ScrollRect inRect, float inSeconds)
	{
		// Steps of 1/30 s, each the snap's FrameUpdate followed by a full engine frame, until
		// inSeconds are covered.
		for (float t = 0; t < inSeconds; t += 1f / 30)
		{
			inSnap.FrameUpdate(out bool moving);
			EngineLoop.RunFrame();
		}
		return inRect.content.anchoredPosition.x;
	}

	static void Drag(SnapScrollViewClass inSnap, float inX)
	{
		// Begins a drag, places the content with the negated x, runs one update and ends the drag;
		// the velocity the caller sets next decides where the content settles.
		inSnap.OnBeginDrag(null);
		inSnap.SnapToX(-inX);
		inSnap.FrameUpdate(out bool moving);
		inSnap.OnEndDrag(null);
	}

	[Fact]
	public void AccelerateToIndexReachesThatPage()
	{
		SnapScrollViewClass snap = Snap(out ScrollRect rect);
		// Index 2 of five 200-wide pages is at 2 × -200 = -400, and once there FrameUpdate reports
		// index 2 and not moving.
		snap.AccelerateToIndex(2);
		Assert.Equal(-400f, Run(snap, rect, 1f));
		Assert.Equal(2, snap.FrameUpdate(out bool moving));
		Assert.False(moving);
	}

	[Fact]
	public void SlowFlickSettlesOnThePageReachedSooner()
	{
		SnapScrollViewClass snap = Snap(out ScrollRect rect);
		// -280 lies between page 1 at -200 and page 2 at -400.
		Drag(snap, -280);
		rect.velocity = new Vector2(150, 0);	// back towards page 1 (-200)
		Assert.Equal(-200f, Run(snap, rect, 1.5f));
		Drag(snap, -280);
		rect.velocity = new Vector2(-199, 0);	// on towards page 2 (-400): 0.33 s against 0.65 s back to page 1
		Assert.Equal(-400f, Run(snap, rect, 1.5f));
	}

	[Fact]
	public void PastEitherEndSpringsBack()
	{
		SnapScrollViewClass snap = Snap(out ScrollRect rect);
		// Dragged 50 past either end, the content springs back to the nearest end: 0 or -800.
		Drag(snap, 50);
		Assert.Equal(0f, Run(snap, rect, 1f));
		Drag(snap, -850);
		Assert.Equal(-800f, Run(snap, rect, 1f));
	}
}

public class WidgetsTests
{
	[Fact]
	public void SpaceGradientUvsFollowTheTarget()
	{
		EngineLoop.Reset();
		GameObject prefab = BlankPrefab.Make(typeof(SpaceGradient));
		prefab.AddComponent<MeshFilter>();
		prefab.AddComponent<MeshRenderer>();
		SpaceGradient gradient = prefab.GetComponent<SpaceGradient>();
		// The sizes are written on the prefab before Instantiate, so the copy builds its 1000 by
		// 500 quad from them, centred on the origin.
		Widgets.Serialized(gradient, "_gradientWidth", 1000f);
		Widgets.Serialized(gradient, "_gradientHeight", 500f);
		gradient = Object.Instantiate(prefab).GetComponent<SpaceGradient>();
		Mesh mesh = gradient.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[] { new Vector3(-500, 250, 0), new Vector3(500, 250, 0), new Vector3(-500, -250, 0), new Vector3(500, -250, 0) }, mesh.vertices);
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
		Vector2[] start = mesh.uv;
		Assert.Equal(0.5f, (start[0].x + start[3].x) / 2, 5);	// the quad's centre is the texture's
		// After both updates, each UV has moved +0.1 in x and -0.05 in y from the start.
		gradient.FrameUpdate(0.1f, 1, new Vector2(6180, 0));
		gradient.FrameUpdate(0.1f, 2, new Vector2(618, -309));
		Vector2[] uv = mesh.uv;
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(start[i].x + 0.1f, uv[i].x, 5);
			Assert.Equal(start[i].y - 0.05f, uv[i].y, 5);
		}
	}

	[Fact]
	public void StarsSurroundTheDragonAndTwinkle()
	{
		EngineLoop.Reset();
		ParticleSystem system = new GameObject("Stars", typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
		ParticleSystem.MainModule main = system.main;
		main.maxParticles = 40;
		StarsManagerClass stars = new StarsManagerClass();
		// After two updates on a 100 by 50 area, all 40 stars lie within ±80 by ±40 and have an
		// alpha between 1 and 254.
		stars.Initialise(system.gameObject, 100, 50);
		stars.ShowStars();
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[40];
		system.SetParticles(particles, 40);	// the system has emitted its stars
		stars.FrameUpdate(0, 0, 0.1f);
		stars.FrameUpdate(0, 0, 0.1f);
		Assert.Equal(40, system.GetParticles(particles));
		foreach (ParticleSystem.Particle star in particles)
		{
			Assert.InRange(star.position.x, -80f, 80f);
			Assert.InRange(star.position.y, -40f, 40f);
			Assert.InRange(star.startColor.a, 1, 254);	// fading in
		}
		// A star placed as the system would emit it keeps its x of 10 through the next update.
		particles[0].position = new Vector3(10, 10, 590.5f);	// as the system emits a star
		system.SetParticles(particles, 40);
		stars.FrameUpdate(0, 0, 0.1f);
		system.GetParticles(particles);
		Assert.Equal(10, particles[0].position.x);
		stars.FrameUpdate(1000, 0, 0.1f);	// every star is now beyond 0.8 of a screen
		system.GetParticles(particles);
		// With the view at x 1000, every star lies within 1000 ± 80.
		Assert.All(particles, star => Assert.InRange(star.position.x, 920f, 1080f));
		int dimmed = 0;
		// From the tenth of 100 half-second frames on, at least one star drops below full alpha at
		// some point.
		for (int frame = 0; frame < 100; frame++)
		{
			stars.FrameUpdate(1000, 0, 0.5f);
			system.GetParticles(particles);
			dimmed += frame >= 10 ? Array.FindAll(particles, star => star.startColor.a < 255).Length : 0;
		}
		Assert.True(dimmed > 0);
	}

	[Fact]
	public void StatBarShowsMaximumAndValueInTenSteps()
	{
		EngineLoop.Reset();
		StatBarClass bar = Widgets.Live<StatBarClass>();
		RectTransform cap = (RectTransform)bar.transform.Find("CapBar");
		RectTransform value = (RectTransform)bar.transform.Find("ValueBar");
		// ValueBar is moved under CapBar, and both are stretched over their parent, so the widths
		// the bar sets can be read as fractions of it.
		value.SetParent(cap);
		foreach (RectTransform part in new[] { cap, value })
		{
			part.anchorMin = Vector2.zero;
			part.anchorMax = Vector2.one;
			part.sizeDelta = Vector2.zero;
			part.anchoredPosition = Vector2.zero;
		}
		Image image = value.gameObject.AddComponent<Image>();
		// Maximum 7 makes the cap 0.7 of the bar's width, and Value 5 fills 5/7 of the cap. A
		// value of 0 makes the image clear; a value of 2 makes it white again.
		bar.Maximum = 7;
		bar.Value = 5;
		Assert.Equal(7, bar.Maximum);
		Assert.Equal(5f, bar.Value);
		Assert.Equal(0.7f * bar.GetComponent<RectTransform>().rect.width, cap.rect.width, 2);
		Assert.Equal(5f / 7 * cap.rect.width, value.rect.width, 2);
		bar.Value = 0;
		Assert.Equal(Color.clear, image.color);
		bar.Value = 2;
		Assert.Equal(Color.white, image.color);
	}

	static RewardsPanelClass Panel(out Image[] outIcons)
	{
		RewardsPanelClass panel = Widgets.Live<RewardsPanelClass>();
		outIcons = panel.GetComponentsInChildren<Image>(true);
		foreach (Image icon in outIcons)
		{
			// Each icon gets a child Text for its amount, which Widgets.Label finds.
			new GameObject("Amount", typeof(Text)).transform.SetParent(icon.transform);
		}
		return panel;
	}

	[Fact]
	public void RewardIconsShowPositiveAmounts()
	{
		EngineLoop.Reset();
		RewardsPanelClass panel = Panel(out Image[] icons);	// dragon, pearl, awaken, essence
		panel.SetAlpha(0.25f);
		Assert.All(icons, icon => Assert.Equal(0.25f, icon.color.a));
		Assert.All(icons, icon => Assert.Equal(0.25f, Widgets.Label(icon).color.a));
		// Only positive amounts show their icon with a + label: d_points 25 and essence 3 show,
		// while pearls 0 and the absent awaken entry stay hidden.
		panel.UpdateRewardIcons(JSONNode.Parse("{\"d_points\": 25, \"pearls\": 0, \"essence\": 3}"));
		Assert.Equal(new[] { true, false, false, true }, Array.ConvertAll(icons, icon => icon.gameObject.activeSelf));
		Assert.Equal("+25", Widgets.Label(icons[0]).text);
		Assert.Equal("+3", Widgets.Label(icons[3]).text);

		RewardsObjectClass reward = Widgets.Live<RewardsObjectClass>();
		// Mystery gets the orange background and banner and a sparkle animator.
		reward.SetData(null, DailyRewardsRarity.MYSTERY);
		Assert.Equal("Mystery", reward.GetComponentInChildren<Text>().text);
		Assert.True(reward.GetComponentInChildren<Animator>() != null);	// the sparkle shows
		Assert.Equal("prizeIconOrangeBG", reward.transform.Find("_rewardBackgroundImage").GetComponent<Image>().sprite.name);
		Assert.Equal("shop-OrangeBanner", reward.transform.Find("_rewardBannerImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void RewardRarityPicksBannerAndBackground()
	{
		EngineLoop.Reset();
		RewardsObjectClass reward = Widgets.Live<RewardsObjectClass>();
		Image banner = reward.transform.Find("_rewardBannerImage").GetComponent<Image>();
		Image background = reward.transform.Find("_rewardBackgroundImage").GetComponent<Image>();
		// Special gets the blue banner and background and no animator; NONE then deactivates the
		// banner object.
		reward.SetData(null, DailyRewardsRarity.SPECIAL);
		Assert.Equal("Special", reward.GetComponentInChildren<Text>().text);
		Assert.Equal("shop-BlueBanner", banner.sprite.name);
		Assert.Equal("prizeIconBlueBG", background.sprite.name);
		Assert.Null(reward.GetComponentInChildren<Animator>());
		reward.SetData(null, DailyRewardsRarity.NONE);
		Assert.False(banner.gameObject.activeSelf);
	}
}
