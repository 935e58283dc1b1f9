/*
 * Plays the menu-side scenes through the host's text commands and checks the results in
 * PlayerPrefs, in labels found by name, in the current scene and in the lines the game prints.
 * Every test starts a GamePlayer on the fixture's fresh prefs file, and Job1 starts a second one
 * on the same file to see what a relaunch keeps. The helpers build on one another: Menu starts the
 * game, Go clicks and lets frames run, CarSelect and Shop reach deeper screens the way a player
 * would, and Text and On read what is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 1-9 and 21-23 of GAME.md, played from the host: the menu, car select, shop, leaderboard and the ad demo.
public class MenuJobsTest : GameTest
{
	// The menu after its first frames (Start and the start-up ads).
	void Menu() { Start(); Do("run 0.2"); }

	/// <summary>
	/// The 0.1 s after the click lets the game handle it and finish any scene load it asked for,
	/// which happens at the end of a frame, before the caller asserts.
	/// </summary>
	void Go(string button) { Do("click " + button, "run 0.1"); }

	// The car select screen, coming from the menu's playGame (1) or showGame (2) button.
	void CarSelect(string coins = null, string button = "playGame")
	{
		Menu();
		// Coins are added while still on the menu, before the button is clicked, so the next
		// screen starts with them.
		if (coins != null) UnityReceiveAndroidMsg.self.addCoin(coins);
		Go(button);
	}

	// A finger dragged dx pixels across the screen.
	void Swipe(int dx) { Do("touch began 400 200", "run 0.02", "touch moved " + (400 + dx) + " 200", "run 0.02", "touch ended " + (400 + dx) + " 200", "run 0.02"); }

	/// <summary>
	/// GameObject.Find skips inactive objects, so a hidden or missing label throws a
	/// NullReferenceException instead of giving empty text.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// True only for an object active in the hierarchy, so On tells whether something is showing,
	/// not whether it exists.
	/// </summary>
	static bool On(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void Job1_FirstLaunchWritesTheDefaultsOnce()
	{
		Menu();
		// The first launch leaves gold 0, only lockcar1 of the three at 1, chong, dun, tie and
		// jingyin at 1, and Scoring1 as the text 0.
		Assert.Equal(new[] { 0, 1, 0, 0, 1, 1, 1, 1 }, Array.ConvertAll(new[] { "gold", "lockcar1", "lockcar2", "lockcar3", "chong", "dun", "tie", "jingyin" }, PlayerPrefs.GetInt));
		Assert.Equal("0", PlayerPrefs.GetString("Scoring1"));
		// Both changes land before the second launch, which must keep them rather than write the
		// defaults again.
		UnityReceiveAndroidMsg.self.addCoin("70");
		Do("click musicguan");

		Menu(); // the second launch, on the same prefs
		Assert.Equal(70, PlayerPrefs.GetInt("gold"));
		Assert.Equal(0, PlayerPrefs.GetInt("jingyin"));
		NoErrors();
	}

	[Fact]
	public void Job2_SoundSwitchIsStoredAndEveryMenuSceneReadsIt()
	{
		Menu();
		Do("click musicguan");
		Assert.Equal(0, PlayerPrefs.GetInt("jingyin"));
		Assert.True(On("musicControlguan") && !On("musicControlkai"));
		// Each scene on the way, and the menu after coming back, must start with every sound at
		// the stored volume 0.
		Volumes(0);
		Go("showGame");
		Volumes(0);
		Go("shopGame");
		Volumes(0);
		Go("backxuanche");
		Go("backgame");
		Assert.True(On("musicControlguan") && !On("musicControlkai"));
		Volumes(0);
		Go("panghangbang");
		Volumes(0);
		Go("paihangBack");
		Do("click musickai");
		Assert.Equal(1, PlayerPrefs.GetInt("jingyin"));
		Assert.True(On("musicControlkai") && !On("musicControlguan"));
		Volumes(1);
		NoErrors();
	}

	static void Volumes(float v)
	{
		// Counts the sounds it checks; the final assert needs at least one, so a scene without any
		// cannot pass.
		int n = 0;
		foreach (GameObject g in Engine.SceneObjects)
		{
			if (g.GetComponent<AudioSource>() != null) { Assert.Equal(v, g.audio.volume); n++; }
			if (g.GetComponent<UIButtonSound>() != null) { Assert.Equal(v, g.GetComponent<UIButtonSound>().volume); n++; }
		}
		Assert.True(n > 0);
	}

	[Theory]
	[InlineData("playGame", "xuanche", 1)]
	[InlineData("showGame", "xuanche", 2)]
	[InlineData("panghangbang", "paihangbang", 0)]
	public void Job3_MenuButtonsGoToTheirScenes(string button, string scene, int moshi)
	{
		Menu();
		Go(button);
		// moshi records which menu button led here: 1 for playGame, 2 for showGame, 0 for the
		// leaderboard.
		Assert.Equal(scene, Engine.CurrentScene);
		Assert.Equal(moshi, PlayerPrefs.GetInt("moshi"));
		NoErrors();
	}

	[Fact]
	public void Job3_QuitShowsTheExitPanel_CancelReturns_ConfirmClosesAdsAndQuits()
	{
		Menu();
		Assert.True(On("zhugame") && !On("exitGame"));
		Go("quitGame");
		Assert.True(On("exitGame") && !On("zhugame"));
		Go("exitgameK");
		Assert.True(On("zhugame") && !On("exitGame"));
		Go("quitGame");
		// The confirming click must make Execute return false, and the output must end with
		// DestroyAds followed by the quit line that Application.Quit prints.
		Assert.False(Player.Execute("click exitgameG"));
		// Dropping carriage returns lets the expected text use bare newlines whatever line ending
		// the writer uses.
		Assert.EndsWith("android: com.freeworld.unions.JoyAd4Unity.DestroyAds()\nquit\n", Out.Replace("\r", ""));
		NoErrors();
	}

	[Fact]
	public void Job4_MenuShowsItsAdsOnStartAndFromItsButtons()
	{
		Start();
		// At 0.06 s the banner and prize calls are printed but the gamestart ad is not; it comes
		// within the next 0.1 s.
		Do("run 0.06");
		Assert.Contains("ShowBannerAd(7)", Out);
		Assert.Contains("ShowPrize(5, 1)", Out);
		Assert.DoesNotContain("ShowAd(gamestart)", Out);
		Do("run 0.1");
		Assert.Contains("ShowAd(gamestart)", Out);
		// EndsWith checks that the three buttons' ShowAd lines came last and in click order.
		Do("click gameRate", "click moreGame", "click gameGift");
		Assert.EndsWith("ShowAd(gamedetail)\nandroid: com.freeworld.unions.JoyAd4Unity.ShowAd(gamedefault)\nandroid: com.freeworld.unions.JoyAd4Unity.ShowAd(gamegift)\n", Out.Replace("\r", ""));
		NoErrors();
	}

	[Fact]
	public void Job5_MenuCarDrivesTheBackgroundTrackRoadToRoad()
	{
		Start();
		Do("run 1");
		RoadManager1 roads = RoadManager1.roadManager1;
		PlayerController1 car = PlayerController1.instance1;
		Assert.Equal("road_0 road_1 road_2 road_3 road_4 road_5 road_6 road_7", Names(roads.Shelfiocation1));
		Assert.Equal("road_1", car.naviSpline1.transform.parent.name);
		Assert.Equal(600, car.transform.position.z, 0);

		// Ten more seconds take the car 1000 further, from z 600 to 1600 on road_3; road_0 is gone
		// and road_8 and road_9 are added, nine pieces in all.
		Do("run 10");
		Assert.Equal("road_3", car.naviSpline1.transform.parent.name);
		Assert.Equal(1600, car.transform.position.z, 0);
		Assert.Equal("road_1 road_2 road_3 road_4 road_5 road_6 road_7 road_8 road_9", Names(roads.Shelfiocation1));
		Assert.Null(GameObject.Find("road_0"));
		// A new piece starts where the one before it ends: road_7's end equals road_8's kaishi
		// within the 1e-5 tolerance of Vector3 ==.
		Assert.True(roads.Shelfiocation1[7].transform.Find("end").position == roads.Shelfiocation1[8].transform.Find("kaishi").position);
		NoErrors();
	}

	static string Names(List<GameObject> list) { return string.Join(" ", list.ConvertAll(g => g.name)); }

	[Fact]
	public void Job6_CarSelectByButtonsAndSwipesShowsEachCar()
	{
		CarSelect("120");
		Shows("0.33", "100", "0", false);
		Assert.Equal("120", Text("coinLabel"));
		// The 1.1 s lets the cars slide: the chosen car ends at x -9.28 and the one before it 70
		// further left, at -79.28.
		Do("click chooseCarsRight", "run 1.1");
		Shows("0.67", "200", "5000", true);
		Assert.Equal(-9.28f, GameObject.Find("car1").transform.position.x, 2);
		Assert.Equal(-79.28f, GameObject.Find("car0").transform.position.x, 2);
		// Swipe(-150) presses at x 400, moves to 250 and lifts there, one 0.02 s frame per phase;
		// a left drag goes to the next car, a right drag back.
		Swipe(-150);
		Shows("1", "300", "30000", true);
		Swipe(150);
		Shows("0.67", "200", "5000", true);
		Do("click chooseCarsLeft");
		Shows("0.33", "100", "0", false);
		NoErrors();
	}

	static void Shows(string life, string lifeshow, string price, bool locked)
	{
		// The format 0.## in the invariant culture prints a fill near one third as 0.33, two
		// thirds as 0.67 and a full bar as 1, whatever the machine's locale.
		Assert.Equal(life, GameObject.Find("life").GetComponent<UIFilledSprite>().fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(lifeshow, Text("lifeshow"));
		Assert.Equal(price, Text("priceLabel"));
		Assert.Equal(locked, On("lockSp"));
	}

	[Fact]
	public void CarListEndsStop()
	{
		CarSelect();
		Do("click chooseCarsLeft", "run 1.1");
		Assert.Equal(0, UICarSelect.uiCarSelect.curIndex);
		Assert.Equal(-9.28f, GameObject.Find("car0").transform.position.x, 2);
		// Three right clicks and a left drag from index 0 still stop at 2, the last car, with car2
		// in the chosen place.
		Do("click chooseCarsRight", "click chooseCarsRight", "run 1.1", "click chooseCarsRight");
		Swipe(-150);
		Do("run 1.1");
		Assert.Equal(2, UICarSelect.uiCarSelect.curIndex);
		Assert.Equal(-9.28f, GameObject.Find("car2").transform.position.x, 2);
		NoErrors();
	}

	[Theory]
	[InlineData("5000", true)]
	[InlineData("4999", false)]
	public void Job7_BuyCarWithEnoughGoldUnlocksIt_TooLittleChangesNothing(string coins, bool bought)
	{
		CarSelect(coins);
		// The second car costs 5000: exactly 5000 buys it and leaves 0 gold, while 4999 leaves
		// gold, lock and price as they were.
		Do("click chooseCarsRight", "click buycar");
		Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("lockcar2"));
		Assert.Equal(bought ? 0 : 4999, PlayerPrefs.GetInt("gold"));
		Assert.Equal(bought ? "0" : coins, Text("coinLabel"));
		Shows("0.67", "200", bought ? "0" : "5000", !bought);
		NoErrors();
	}

	[Theory]
	[InlineData("showGame", "shopScene")]
	[InlineData("playGame", "testScene")]
	public void Job8_StartWithAnOwnedCarStoresItAndGoesOn(string button, string scene)
	{
		// Starting with the owned first car stores carID 1, cheHP 100 and playerHP 1; showGame
		// leads on to shopScene and playGame to testScene.
		CarSelect(null, button);
		Do("click shopGame", "run 0.02");
		Assert.Equal(scene, Engine.CurrentScene);
		Assert.Equal(1, PlayerPrefs.GetInt("carID"));
		Assert.Equal("100", PlayerPrefs.GetString("cheHP"));
		Assert.Equal(1, PlayerPrefs.GetInt("playerHP"));
	}

	[Fact]
	public void Job8_LockedCarDoesNotStart_BackReturnsToTheMenu()
	{
		CarSelect();
		Do("click chooseCarsRight");
		// A locked car stays on xuanche and stores nothing, so carID and cheHP read as their
		// defaults, 0 and empty.
		Go("shopGame");
		Assert.Equal("xuanche", Engine.CurrentScene);
		Assert.Equal(0, PlayerPrefs.GetInt("carID"));
		Assert.Equal("", PlayerPrefs.GetString("cheHP"));
		Go("backgame");
		Assert.Equal("beginOption", Engine.CurrentScene);
		NoErrors();
	}

	// The shop, reached as a player does: showGame, then start with the first car.
	void Shop(string coins = null)
	{
		CarSelect(coins, "showGame");
		Go("shopGame");
	}

	[Fact]
	public void Job9_ShopSwipesBetweenThePowerUps()
	{
		Shop();
		Assert.Equal(new[] { "500", "500", "500", "1", "1", "1" }, Array.ConvertAll(new[] { "uichongji", "uitie", "uidun", "uichongjishu", "uitieshu", "uidunshu" }, Text));
		Swipe(-150);
		Swipe(-150);
		Swipe(-150);
		// Three left drags stop at the last item, propId 2, and 2 s lets the strip slide to x
		// -840, two steps of 420; the chosen item is full size and the others 0.7.
		Do("run 2");
		Assert.Equal(2, GameObject.Find("UI Root").GetComponent<UI_shopGame>().propId);
		Assert.Equal(-840f, GameObject.Find("movePropHurdleObj").transform.localPosition.x, 1f);
		Assert.True(GameObject.Find("tie").transform.localScale == new Vector3(0.7f, 0.7f, 1));
		Assert.True(GameObject.Find("dun").transform.localScale == Vector3.one);
		// One right drag returns to propId 1 at x -420, and tie grows back to full size.
		Swipe(150);
		Do("run 2");
		Assert.Equal(-420f, GameObject.Find("movePropHurdleObj").transform.localPosition.x, 1f);
		Assert.True(GameObject.Find("tie").transform.localScale == Vector3.one);
		NoErrors();
	}

	[Fact]
	public void BuyPowerUpWithEnoughGold_ThenWithTooLittle()
	{
		Shop("700");
		// One left drag selects tie; 700 less its 500 price leaves 200 and its count goes from 1
		// to 2.
		Swipe(-150);
		Do("click buydaoju");
		Assert.Equal(2, PlayerPrefs.GetInt("tie"));
		Assert.Equal(200, PlayerPrefs.GetInt("gold"));
		Assert.Equal("2", Text("uitieshu"));
		Assert.Equal("200", Text("uiqian"));
		Do("click buydaoju");
		Assert.Equal(2, PlayerPrefs.GetInt("tie"));
		Assert.Equal(200, PlayerPrefs.GetInt("gold"));
		Assert.Equal("2", Text("uitieshu"));
		NoErrors();
	}

	[Theory]
	[InlineData("enterGame", "testScene")]
	[InlineData("backxuanche", "xuanche")]
	public void Job9_ShopEntersTheRaceOrGoesBack(string button, string scene)
	{
		Shop();
		Do("click " + button, "run 0.02");
		Assert.Equal(scene, Engine.CurrentScene);
	}

	[Fact]
	public void Job21_LeaderboardShowsTheStoredTopThree()
	{
		Menu();
		string[] scores = { "900", "500", "100" };
		for (int i = 0; i < 3; i++)
		{
			// Written while the menu shows, so the leaderboard reads them when it opens.
			PlayerPrefs.SetString("Scoring" + (i + 1), scores[i]);
			PlayerPrefs.SetInt("singlegold" + (i + 1), 30 - i);
			PlayerPrefs.SetInt("distance" + (i + 1), 3000 - 1000 * i);
		}
		Go("panghangbang");
		Assert.Equal(new[] { "900", "30", "3000", "500", "29", "2000", "100", "28", "1000" },
			Array.ConvertAll(new[] { "onescore", "onecoins", "onedistance", "twoscore", "twocoins", "twodistance", "threescore", "threecoins", "threedistance" }, Text));
		Go("paihangBack");
		Assert.Equal("beginOption", Engine.CurrentScene);
		NoErrors();
	}

	[Theory]
	[InlineData("250", "250")]
	[InlineData("lots", "0")]
	public void Job22_AddCoinAddsANumberAndIgnoresText(string coins, string shown)
	{
		CarSelect(coins);
		// The label shows what addCoin added to the default 0: 250 for a number, nothing for text
		// it cannot parse.
		Assert.Equal(shown, Text("coinLabel"));
		NoErrors();
	}

	[Theory]
	[InlineData("Show game start ad", "ShowAd(gamestart)")]
	[InlineData("Show game pause ad", "ShowAd(gamepause)")]
	[InlineData("Show game exit ad", "ShowAd(gameexit)")]
	[InlineData("Show game gift", "ShowAd(gamegift)")]
	[InlineData("Show default", "ShowAd(gamedefault)")]
	[InlineData("Show banner ad", "ShowBannerAd(6)")]
	public void Job23_AdDemoButtonsShowTheirAds(string button, string call)
	{
		Start();
		// The expected ad call must be the last line printed; the banner here takes 6, where the
		// menu's start-up banner printed 7.
		Do("load adunionDemo", "run 0.02", "gui " + button);
		Assert.EndsWith("\nandroid: com.freeworld.unions.JoyAd4Unity." + call + "\n", Out.Replace("\r", ""));
		NoErrors();
	}

	[Theory]
	[InlineData("Escape")]
	[InlineData("Home")]
	public void Job23_AdDemoKeysCloseTheAdsAndQuit(string key)
	{
		Start();
		// One second after Escape or Home goes down, the quit flag must be set, with DestroyAds
		// printed just before the quit line.
		Do("load adunionDemo", "run 0.02", "key " + key + " down", "run 1");
		Assert.True(Engine.QuitRequested);
		Assert.EndsWith("DestroyAds()\nquit\n", Out.Replace("\r", ""));
		NoErrors();
	}
}
