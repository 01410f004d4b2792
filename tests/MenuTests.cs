/*
 * Drives the main menu's config, score, help and shop screens by taps and checks both the screen
 * dump and the values in Data. Each test body runs through Isolated.Run, so it gets a fresh copy
 * of the game's statics. Most bodies start with Game.ToMenu, return to SETUP01 and assert no
 * script errors. The daily present test runs two bodies on one save through
 * Game.AcrossRegionChange, so the second boot reads under th-TH what the first wrote under en-US.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 17, 19, 20 and 21: config, score records, help pages, shop and its daily present, each
// reached from the main menu by taps.
public class MenuTests
{
	[Fact]
	public void ConfigSwitchesAreSavedAndRespected() { Isolated.Run(typeof(MenuTests), nameof(ConfigBody)); }

	static void ConfigBody()
	{
		// The returned path is kept so the save can be read as text from disk below.
		string prefs = Game.ToMenu();
		Game.Tap("HelpPanel");
		Game.Tap("RightPanel");
		Game.UntilState(Main.STATE.CONFIG01);
		Game.Tap("SwitchOffBgm");
		Game.Step(2);
		Assert.False(Data.GetBgmEnable());
		Assert.Null(SoundTests.Playing("brg_bgm_mnu"));
		Game.Tap("SwitchOffSe");
		Game.Step(2);
		Game.Tap("SwitchOnHand");
		Game.Step(2);
		Assert.False(Data.GetSEEnable());
		Assert.True(Data.GetHandedness());
		// The switch must reach the save file too, not only Data: its line holds the key, the type
		// and the value, separated by tabs.
		Assert.Contains("BGM_ENABLE\tint\t0", System.IO.File.ReadAllText(prefs));
		Game.Tap("SwitchOnBgm");
		Game.Step(2);
		Assert.NotNull(SoundTests.Playing("brg_bgm_mnu"));
		Game.Tap("Config/BackPanel");
		Game.UntilState(Main.STATE.SETUP01);
		Game.NoErrors();
	}

	[Fact]
	public void ScoreRecordsShowTheTotals() { Isolated.Run(typeof(MenuTests), nameof(ScoreBody)); }

	static void ScoreBody()
	{
		// Runs after the first launch has written the save, so these values land in that save
		// before the menu is reached.
		Game.ToMenu(null, () => { Data.AddTotalScore(12345); Data.SetStageOpen(2, 1); });
		Game.Tap("RankingPanel");
		Game.UntilState(Main.STATE.SCORE01);
		Game.Step(60);
		string screen = Host.Dump();
		Assert.Contains("\"12345\"", screen);
		Assert.Contains("\"4 / 120\"", screen);
		Game.Tap("Score/BackPanel");
		Game.UntilState(Main.STATE.SETUP01);
		Game.NoErrors();
	}

	[Fact]
	public void HelpPagesTurnBothWays() { Isolated.Run(typeof(MenuTests), nameof(HelpBody)); }

	static void HelpBody()
	{
		Game.ToMenu();
		Game.Tap("HelpPanel");
		Game.Tap("LeftPanel");
		Game.UntilState(Main.STATE.HELPPAGE01);
		Game.Tap("Help02");
		Game.UntilState(Main.STATE.HELP01);
		Game.Step(60);
		Assert.Contains("Page2Panel", Host.Dump());
		Game.Tap("ArrRight");
		Game.Step(30);
		Assert.Contains("Page3Panel", Host.Dump());
		// From page 3, two left taps lead back to page 1.
		Game.Tap("ArrLeft");
		Game.Step(30);
		Game.Tap("ArrLeft");
		Game.Step(30);
		Assert.Contains("Page1Panel", Host.Dump());
		Game.Tap("Help/BackPanel");
		Game.UntilState(Main.STATE.HELPPAGE01);
		Game.Tap("HelpPage/BackPanel");
		Game.UntilState(Main.STATE.SETUP01);
		Game.NoErrors();
	}

	// The device's region changes before the next boot.
	[Fact]
	public void ShopGivesTheDailyPresentOnceADay() { Game.AcrossRegionChange(typeof(MenuTests), nameof(ShopBody), nameof(NextBootBody)); }

	static void ShopBody(string[] args)
	{
		Game.ToMenu(args[0]);
		// Read before the shop opens, so the expected counts are relative to whatever the save
		// already holds.
		int bombs = Data.GetBombCount();
		Game.Tap("ShopPanel");
		Game.UntilState(Main.STATE.SHOP01);
		Game.Step(60);
		Assert.Contains("BombIcon/Font \"" + bombs + "\"", Host.Dump());
		Game.Tap("DailyPanel");
		Game.Step(30);
		Assert.Equal(bombs + 1, Data.GetBombCount());
		Assert.Contains("Daily Present", Host.Dump());
		Host.Fire();
		Game.Step(30);
		// Once a day only.
		Game.Tap("DailyPanel");
		Game.Step(30);
		Assert.Equal(bombs + 1, Data.GetBombCount());
		Game.Tap("Shop/BackPanel");
		Game.UntilState(Main.STATE.SETUP01);
		// Sends OnApplicationQuit to every object before the later body opens the same save.
		Engine.SendToAll("OnApplicationQuit");
		Game.NoErrors();
	}

	// The same day gives nothing more; a save from the day before gives the present again.
	static void NextBootBody(string[] args)
	{
		Game.Start(args[0]);
		Game.Step();
		Assert.False(Data.IsDailyPresent());
		// DateTime.ToString uses the current culture, which is th-TH during this body, so the
		// stored boot time is written in that culture's format; a time one day before this boot
		// should make a present due.
		PlayerPrefs.SetString(Property.SaveVersion() + "BootServerTime", Native.GetApplicationBootTime().AddDays(-1).ToString());
		Data.UpdateDailyPresentStatus();
		Assert.True(Data.IsDailyPresent());
		// A saved time after this boot (a clock set back) gives none.
		Data.SetDailyPrenset(false);
		// January 1 of the year after the boot is always later than the boot time.
		PlayerPrefs.SetString(Property.SaveVersion() + "BootServerTime", new DateTime(Native.GetApplicationBootTime().Year + 1, 1, 1).ToString());
		Data.UpdateDailyPresentStatus();
		Assert.False(Data.IsDailyPresent());
		Game.NoErrors();
	}

	[Fact]
	public void LevelUpHasNoPriceAtTheTopLevel() { Isolated.Run(typeof(MenuTests), nameof(LevelBody)); }

	static void LevelBody()
	{
		Game.Start();
		Game.Step();
		Main main = GameObject.Find("Main").GetComponent<Main>();
		// Costs 300 at the start and 1200 once type A is at L4; at L5, the level with no further
		// price, the cost is -1.
		Assert.Equal(300, main.GetLevelUpCost(Main.TYPE.A));
		Data.SetTypeLevel(Main.TYPE.A, Main.LEVEL.L4);
		Assert.Equal(1200, main.GetLevelUpCost(Main.TYPE.A));
		Data.SetTypeLevel(Main.TYPE.A, Main.LEVEL.L5);
		Assert.Equal(-1, main.GetLevelUpCost(Main.TYPE.A));
	}
}
