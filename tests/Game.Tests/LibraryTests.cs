/*
 * Tests the library layer: language choice and translated strings, the file cache with its access
 * times, the downloader driven by the cache table, and several value classes. LibEnv.Start is
 * called first by tests that touch the environment: it points the game data path at a temporary
 * folder, sets the locale, resets the engine loop and empties the cache. Clearing the cache keeps
 * files from an earlier test out of later ones. Download tests feed WWWCacheLoader a cache table,
 * either inline JSON or the stub server's cachetable.json, and read outcomes through its callback.
 * LibEnv.Load runs frames until that callback fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using lib.inGameStore;
using lib.locale;
using lib.utils;
using SimpleJSON;
using UnityEngine;
using Xunit;
using Outcome = WWWCacheLoader.FileLoadOutcome;

/// <summary>A fresh data folder per process, the device language, and the server's cache table.</summary>
static class LibEnv
{
	/// <summary>
	/// One folder per test process, shared by all tests in it, which is why Start empties the cache
	/// rather than relying on a new folder.
	/// </summary>
	static readonly string _dataPath = Path.Combine(Path.GetTempPath(), "lib-tests-" + Guid.NewGuid().ToString("N"));

	public static void Start(string inLang = "C.UTF-8")
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", _dataPath);
		// LC_ALL is removed so that, as in POSIX locale rules, it cannot take precedence over the
		// LANG set next.
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", inLang);
		EngineLoop.Reset();
		NORRATRACache.ClearAllFilesInNORRATRACache();
	}

	public static readonly string TableFile = Path.Combine(GameServerClass.StubsFolder, "GameServer", "cachetable.json");

	/// <summary>inJson, else the server's version table.</summary>
	public static JSONClass Table(string inJson = null)
	{
		// Without inJson, the client-versions object of the stub server's cachetable.json is used;
		// inline JSON must be an object or the cast throws.
		return inJson != null ? (JSONClass)JSONNode.Parse(inJson) : JSONNode.Parse(File.ReadAllText(TableFile))[WWWCacheLoader.CLIENT_VERSIONS_KEY].AsObject;
	}

	/// <summary>
	/// Turns the callback-based loader into a direct call: frames run until the callback has stored
	/// its outcome, bytes and message.
	/// </summary>
	public static (Outcome outcome, byte[] bytes, string msg)? Load(string inName, int inAttempts = 3)
	{
		(Outcome, byte[], string)? result = null;
		WWWCacheLoader.LoadFromCacheOrDownload(inName, (f, b, o, m) => result = (o, b, m), inAttempts, 5f, -1);
		EngineLoop.RunUntil(() => result != null);
		return result;
	}
}

public class FrenchTranslationTests
{
	[Fact]
	public void LoadIsRefusedWhileTheCacheTableLacksTheFile()
	{
		LibEnv.Start("fr_FR.UTF-8");
		OfflineLoc.Initialise();

		bool failed = false;
		Loc.OnLoadFailure = () => failed = true;
		// An empty table has no entry for the translation file, so the load is refused and
		// OnLoadFailure is invoked.
		WWWCacheLoader.ProcessCacheTableData(new JSONClass());
		Loc.Load((o, m) => o == Outcome.SUCCESS);
		Assert.True(failed);
	}
}

public class LocaleTests
{
	[Theory]
	[InlineData("fr_FR.UTF-8", "fr", "Réessayer")]
	[InlineData("pt_PT.UTF-8", "pt-BR", "Tentar novamente")]
	[InlineData("zh_CN.UTF-8", "zh-Hans", "重试")]
	[InlineData("zh_TW.UTF-8", "zh-Hant", "重試")]
	[InlineData("nl_NL.UTF-8", "en", "Retry")]
	public void OfflineLanguageFollowsMachineLocale(string inLang, string inLanguage, string inRetry)
	{
		LibEnv.Start(inLang);
		// The language is determined from LANG before the offline strings are loaded, so
		// Initialise uses that language.
		Loc.DetermineLanguage();
		OfflineLoc.Initialise();
		// pt_PT maps to Brazilian Portuguese, zh_CN and zh_TW to Simplified and Traditional
		// Chinese, and an unsupported locale such as nl_NL falls back to English.
		Assert.Equal(inLanguage, Loc.Language);
		Assert.Equal(inRetry, Loc.T("Retry", "IDS_RETRY"));
	}

	[Fact]
	public void ArgumentsFillNumberedBlocksAndMissingIdsShowQuestionMarks()
	{
		// Blocks are numbered "{index:label}" and one index may appear twice; {3:x} has no
		// argument, so it becomes empty and LastError is set; the C# "\\n" is a backslash followed
		// by n, which the result shows as a real line break.
		var dictionary = new Dictionary<string, string> { { "IDS_X", "{0:name} et {1:game}, {0:name}{3:x}\\n!" } };
		Loc.LastError = null;
		Assert.Equal("Ann et Koi, Ann\n!", Loc.GrabTranslation(dictionary, "IDS_X", new[] { "Ann", "Koi" }));
		Assert.NotNull(Loc.LastError);
		// An id not in the dictionary gives "?????".
		Assert.Equal("?????", Loc.GrabTranslation(dictionary, "IDS_Y"));

		LibEnv.Start("en_GB.UTF-8");
		Loc.DetermineLanguage();
		// With no translation for the id, the given English text is used with its blocks filled.
		Assert.Equal("Ann has 3 koi", Loc.T("{0:name} has {1:count} koi", "IDS_NONE", "Ann", "3"));
	}
}

public class ContentCacheTests
{
	/// <summary>
	/// Named Png: GenerateTexture2DFromCache gives a texture for these bytes, while the two-byte
	/// file below gives null.
	/// </summary>
	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	[Fact]
	public void WritesReadsListsMakesTexturesAndClears()
	{
		LibEnv.Start();
		Assert.True(NORRATRACache.WriteIntoNORRATRACache("p_a.png", Png));
		NORRATRACache.WriteIntoNORRATRACache("p_b.txt", new byte[] { 1, 2 });
		NORRATRACache.WriteIntoNORRATRACache("q.txt", new byte[] { 3 });
		Assert.Equal(new byte[] { 1, 2 }, NORRATRACache.GetFileFromCache("p_b.txt"));
		// With true the prefix is stripped: "p_a.png" is listed as "a.png", and q.txt, lacking the
		// prefix, is left out; the names are sorted before comparing so the listing order doesn't
		// matter.
		var names = new List<string>(NORRATRACache.GetCachedFilenamesByPrefix("p_", true));
		names.Sort();
		Assert.Equal(new[] { "a.png", "b.txt" }, names);
		Assert.NotNull(NORRATRACache.GenerateTexture2DFromCache("p_a.png"));
		Assert.Null(NORRATRACache.GenerateTexture2DFromCache("p_b.txt"));

		NORRATRACache.ClearAllFilesInNORRATRACache();
		Assert.False(NORRATRACache.IsFileCached("q.txt"));
		// Clearing also removes each file's last-access key in PlayerPrefs, built as the prefix
		// plus the file name.
		Assert.False(PlayerPrefs.HasKey("NORRATRA_CacheLastAccessedTimes_q.txt"));
	}

	[Fact]
	public void TheStartClearsFilesUnusedForTheTablesExpiryDaysAndTouchesUnknownFiles()
	{
		LibEnv.Start();
		foreach (string name in new[] { "old", "recent", "untracked" })
		{
			NORRATRACache.WriteIntoNORRATRACache(name, new byte[] { 1 });
		}
		// "old" was last used 30 days ago and "recent" 719 hours ago, one hour short of 30 days
		// (720 hours); "untracked" has no access record.
		PlayerPrefs.SetString("NORRATRA_CacheLastAccessedTimes_old", DateTime.UtcNow.AddDays(-30).ToString("u"));
		PlayerPrefs.SetString("NORRATRA_CacheLastAccessedTimes_recent", DateTime.UtcNow.AddHours(-719).ToString("u"));
		PlayerPrefs.DeleteKey("NORRATRA_CacheLastAccessedTimes_untracked");
		// A server (found from the current folder) whose table has no cacheExpiryInDays: nothing is cleared.
		string server = Path.Combine(Application.persistentDataPath, "server", "stubs", "GameServer");
		Directory.CreateDirectory(server);
		File.Copy(Path.Combine(GameServerClass.StubsFolder, "GameServer", "player.json"), Path.Combine(server, "player.json"));
		JSONClass table = (JSONClass)JSONNode.Parse(File.ReadAllText(LibEnv.TableFile));
		table.Remove(WWWCacheLoader.CACHE_EXPIRY_IN_DAYS_KEY);
		File.WriteAllText(Path.Combine(server, "cachetable.json"), table.ToString());
		string folder = Directory.GetCurrentDirectory();
		// The current folder is switched only for this first start and then restored, so the
		// second start finds the default server and its table.
		Directory.SetCurrentDirectory(Path.Combine(Application.persistentDataPath, "server"));
		TestGame.Start(Application.persistentDataPath);
		Directory.SetCurrentDirectory(folder);
		Assert.True(NORRATRACache.IsFileCached("old"));

		TestGame.Start(Application.persistentDataPath);	// the server's table: 30 days
		// With 30 expiry days, "old" is removed and "recent" kept; "untracked" is kept and gets an
		// access time written.
		Assert.False(NORRATRACache.IsFileCached("old"));
		Assert.True(NORRATRACache.IsFileCached("recent"));
		Assert.True(NORRATRACache.IsFileCached("untracked"));
		Assert.True(PlayerPrefs.HasKey("NORRATRA_CacheLastAccessedTimes_untracked"));
	}
}

public class ContentDownloadTests
{
	/// <summary>
	/// Row builds a table entry whose hash is that of inText and whose path is "x/" + inText, so
	/// cached bytes equal to inText match it.
	/// </summary>
	static string Hash(string inText) { return WWWCacheLoader.ComputeHash(Encoding.UTF8.GetBytes(inText)); }
	static string Row(string inName, string inText) { return "\"" + inName + "\":{\"hashValue\":\"" + Hash(inText) + "\",\"path\":\"x/" + inText + "\"}"; }

	[Fact]
	public void TableMergesVersionsUpTo217NewestAndroidFirstAndServesMatchingCache()
	{
		LibEnv.Start();
		// Traced: 2.1.10 is above 2.1.7 and ignored, so "n" has no entry; a comes from 2.1.7
		// android (a1), b from 2.1.7 android (b1) over its allPlatforms b2, c from 2.0.10 (c1)
		// over 2.0.9 (c2), and d from 2.0.9; 2.0.10 counts as newer than 2.0.9, so versions
		// compare numerically.
		WWWCacheLoader.ProcessCacheTableData(LibEnv.Table("{" +
			"\"2.1.10\":{\"androidPlatform\":{" + Row("n", "n") + "}}," +
			"\"2.0.9\":{\"allPlatforms\":{" + Row("c", "c2") + "," + Row("d", "d") + "}}," +
			"\"2.1.7\":{\"androidPlatform\":{" + Row("a", "a1") + "," + Row("b", "b1") + "},\"allPlatforms\":{" + Row("b", "b2") + "}}," +
			"\"2.0.10\":{\"androidPlatform\":{" + Row("a", "a2") + "," + Row("c", "c1") + "}}}"));
		foreach (string cached in new[] { "a1", "b1", "c1", "d" })
		{
			NORRATRACache.WriteIntoNORRATRACache(cached.Substring(0, 1), Encoding.UTF8.GetBytes(cached));
		}

		var outcomes = new List<Outcome>();
		foreach (string name in new[] { "a", "b", "c", "d", "n" })
		{
			// The outcomes are asserted right after this loop, without running frames.
			WWWCacheLoader.LoadFromCacheOrDownload(name, (f, b, o, m) => outcomes.Add(o));
		}
		Assert.Equal(new[] { Outcome.SUCCESS, Outcome.SUCCESS, Outcome.SUCCESS, Outcome.SUCCESS, Outcome.ERROR_FAILED_TO_RETRIEVE_URL_AND_HASH }, outcomes);
	}

	[Fact]
	public void StaleCachedFileIsDownloadedVerifiedAndCached()
	{
		LibEnv.Start();
		// One stale byte is cached whose hash does not match the table, so the file is downloaded
		// from the stub CDN, checked and cached in its place.
		NORRATRACache.WriteIntoNORRATRACache("Carpe_fr.xml", new byte[] { 1 });
		WWWCacheLoader.ProcessCacheTableData(LibEnv.Table());
		Assert.Equal(Outcome.SUCCESS, LibEnv.Load("Carpe_fr.xml").Value.outcome);
		Assert.Equal(File.ReadAllBytes(Path.Combine(GameServerClass.StubsFolder, "cdn", "lang", "Carpe_fr.xml")), NORRATRACache.GetFileFromCache("Carpe_fr.xml"));
	}

	[Fact]
	public void SameWrongHashTwiceIsMismatchAndNothingIsCached()
	{
		LibEnv.Start();
		// The hash "00" never matches the downloaded bytes: the bytes are still returned, with a
		// hash-mismatch outcome, but nothing is cached.
		WWWCacheLoader.ProcessCacheTableData(LibEnv.Table("{\"2.1.7\":{\"allPlatforms\":{\"Carpe_fr.xml\":{\"hashValue\":\"00\",\"path\":\"lang/Carpe_fr.xml\"}}}}"));
		var result = LibEnv.Load("Carpe_fr.xml").Value;
		Assert.Equal(Outcome.ERROR_HASH_MISMATCH, result.outcome);
		Assert.NotNull(result.bytes);
		Assert.False(NORRATRACache.IsFileCached("Carpe_fr.xml"));
	}

	[Fact]
	public void MissingCdnFileFailsAfterItsAttempts()
	{
		LibEnv.Start();
		WWWCacheLoader.ProcessCacheTableData(LibEnv.Table("{\"2.1.7\":{\"allPlatforms\":{\"gone\":{\"hashValue\":\"00\",\"path\":\"lang/gone.xml\"}}}}"));
		// After its two attempts fail, the outcome is ERROR_UNKNOWN and the message names the
		// missing path.
		var result = LibEnv.Load("gone", 2).Value;
		Assert.Equal(Outcome.ERROR_UNKNOWN, result.outcome);
		Assert.Contains("lang/gone.xml", result.msg);
	}
}

public class LibraryValueTests
{
	[Fact]
	public void CurrencySymbolsForKnownCodesAndQuestionMarkBeforeOtherwise()
	{
		var euro = new CurrencyClass("EUR");
		var krona = new CurrencyClass("SEK");
		// Lower-case "usd" is not recognised: the symbol is "?" placed before the amount and the
		// currency is invalid, while SEK's "kr" goes after.
		var unknown = new CurrencyClass("usd");
		Assert.Equal(("€", true, true), (euro.Symbol, euro.Pre, euro.IsValid));
		Assert.Equal(("kr", false), (krona.Symbol, krona.Pre));
		Assert.Equal(("?", true, false), (unknown.Symbol, unknown.Pre, unknown.IsValid));
	}

	[Fact]
	public void Vec2Maths()
	{
		var v = new Vec2(3, 4);
		Assert.Equal(5f, Vec2.Distance(v, new Vec2()));
		Assert.Equal("(0.60,0.80)", new Vec2().CopyAndNormalize(v).ToString());
		Assert.Equal("(0.00,0.00)", new Vec2().Normalize().ToString());
		// Angles run counterclockwise from the x axis in [0, 2π), so straight down is 3π/2;
		// AngleBetweenInDegrees is signed, giving -90 from (1,0) to (0,-1).
		Assert.Equal(3 * Mathf.PI / 2, new Vec2(0, -1).AngleInRadians, 4);
		Assert.Equal(-90f, new Vec2(1, 0).AngleBetweenInDegrees(new Vec2(0, -1)), 3);
		Vec2 a = new Vec2(), b = new Vec2();
		a.PolarToCartesian(1, Vec2.DegreeToRadian(170));
		b.PolarToCartesian(1, Vec2.DegreeToRadian(-170));
		// 170° and -170° are 20° apart across the ±180° wrap; the ranged angle gives -20, not 340.
		Assert.Equal(-20f, Vec2.RadianToDegree(a.RangedAngleBetween(b)), 3);
		Assert.Equal("(0.00,-1.00)", new Vec2().CopyNormalLeftAndNormalize(new Vec2(1, 0)).ToString());
		var p = new Vec2(2, 1);
		// Rotating (2,1) a quarter turn counterclockwise about (1,1) moves it to (1,2).
		p.RotateAboutPosition(new Vec2(1, 1), Mathf.PI / 2);
		Assert.Equal("(1.00,2.00)", p.ToString());

		Vec2 o = new Vec2(), e = new Vec2(0, 2), f = new Vec2(2, 0);
		Assert.Equal("(1.00,1.00)", Vec2.CheckLineIntersection(o, new Vec2(2, 2), e, f).ToString());
		// The segment from o to (0.5,0.5) stops short of the other line, so by default there is no
		// hit; passing false treats both as infinite lines and finds one; the parallel pair below
		// never meets.
		Assert.Null(Vec2.CheckLineIntersection(o, new Vec2(0.5f, 0.5f), e, f));
		Assert.NotNull(Vec2.CheckLineIntersection(o, new Vec2(0.5f, 0.5f), e, f, false));
		Assert.Null(Vec2.CheckLineIntersection(o, new Vec2(1, 1), new Vec2(0, 1), new Vec2(1, 2)));

		var m = new Vec2();
		// A time step of 0.1 at speed 5 covers 0.5 of the remaining distance, from 0 to 5; a speed
		// of 0 jumps straight to the target.
		m.InterpTo(new Vec2(10, 0), 0.1f, 5);
		Assert.Equal("(5.00,0.00)", m.ToString());
		m.InterpTo(new Vec2(10, 0), 0.1f, 0);
		Assert.Equal("(10.00,0.00)", m.ToString());
	}

	[Fact]
	public void AttributeClampsRoundTripsAndRandomisesFromSeed()
	{
		var attribute = new Attribute(2, 8);
		attribute.Value = 12;
		Assert.Equal(8, attribute.Value);
		attribute.Value = 0;
		Assert.Equal(2, attribute.Value);
		var inverted = new Attribute(9, 4);
		inverted.Value = 6;
		// With base 9 above cap 4, a value of 6 comes out as 9.
		Assert.Equal(9, inverted.Value);
		// 5 is halfway through [0, 10], so it maps to halfway through [2, 8]: 2 + 0.5 × 6 = 5.
		Assert.Equal(5f, new Attribute(0, 10, 5).GetGameValue(2, 8));
		attribute.InitialiseFromString("3^7^9");
		// The data form is base^cap^value, and the value 9 is clamped to the cap 7 on load.
		Assert.Equal("3^7^7", attribute.toData());

		Attribute x = new Attribute(), y = new Attribute();
		foreach (Attribute target in new[] { x, y })
		{
			var random = new RandomClass();
			random.SetSeed(42);
			target.InitialiseFromRandom(random);
		}
		// The same seed gives the same attribute, with base in [0, 4], cap in [6, 10] and the
		// value between them; reloading its data string gives it back unchanged.
		Assert.Equal(x.toData(), y.toData());
		Assert.InRange(x.Base, 0, 4);
		Assert.InRange(x.Cap, 6, 10);
		Assert.InRange(x.Value, x.Base, x.Cap);
		y.InitialiseFromString(x.toData());
		Assert.Equal(x.toData(), y.toData());
	}

	[Fact]
	public void ProductToStringLeavesOutDescription()
	{
		var product = new ProductClass(1, "koi.pack", "Koi", "0.99", "€0,99", "buy") { Description = "d" };
		// The fields are listed in constructor order, and Description, though set, is not among
		// them.
		Assert.Equal("[_index=1 _identifier=koi.pack _name=Koi _rawPrice=0.99 _localizedPrice=€0,99 _action=buy]", product.ToString());
	}
}
