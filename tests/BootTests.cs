/*
 * Drives the game through boot, title, main menu and pause or quit, checking saved counts, states,
 * music and the dumped screen text. Each fact passes a static body to Isolated.Run by name. Where
 * two launches must share one save, the prefs path from Game.NewSave goes to both bodies as
 * args[0], so the second launch reads what the first left. Every body ends with Game.NoErrors.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 1, 3, 4 and 24: boot, title, main menu, save on pause and quit.
public class BootTests
{
	[Fact]
	public void FirstLaunchWritesTheSaveAndLaterLaunchesKeepIt()
	{
		string prefs = Game.NewSave();
		Isolated.Run(typeof(BootTests), nameof(FirstLaunch), prefs);
		Isolated.Run(typeof(BootTests), nameof(LaterLaunch), prefs);
	}

	static void FirstLaunch(string[] args)
	{
		Game.Start(args[0]);
		Game.Step();
		// A fresh save starts with 5 continues, 3 bombs and the part at (3, 0, 0) owned.
		Assert.Equal(5, Data.GetContinueCount());
		Assert.Equal(3, Data.GetBombCount());
		Assert.True(Data.GetPlayerPartPossess(3, 0, 0));
		// Two continues used 11 minutes ago: two 5-minute refills are due.
		Data.SetContinueCount(2);
		Data.SetHoneyCount(50);
		Engine.SendToAll("OnApplicationQuit");
		// The clock moves on 11 minutes before the next launch.
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", DateTime.Now.AddMinutes(-11).ToString());
		PlayerPrefs.Save();
		Game.NoErrors();
	}

	static void LaterLaunch(string[] args)
	{
		Game.Start(args[0]);
		Game.Step();
		Assert.Equal(50, Data.GetHoneyCount());
		// The 2 continues left plus one refill per full 5 minutes of the 11 give 2 + 2 = 4. The
		// honey check shows the rest of the save came through unchanged.
		Assert.Equal(4, Data.GetContinueCount());
		Game.NoErrors();
	}

	// The device's region changes between two launches: the time the first launch saved still
	// reads as now, so nothing is refilled yet.
	[Fact]
	public void ARegionChangeKeepsTheRefillTimer() { Game.AcrossRegionChange(typeof(BootTests), nameof(RegionFirstLaunch), nameof(RegionLaterLaunch)); }

	static void RegionFirstLaunch(string[] args)
	{
		Game.Start(args[0]);
		Game.Step();
		// The first launch saved its time.
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString(Property.SaveVersion() + "LAST_TIME"));
		Data.SetContinueCount(2);
		Engine.SendToAll("OnApplicationQuit");
		Game.NoErrors();
	}

	static void RegionLaterLaunch(string[] args)
	{
		Game.Start(args[0]);
		Game.Step();
		Assert.Equal(2, Data.GetContinueCount());
		// The saved time must still read within 5 minutes of now, which is less than one refill
		// period.
		Assert.True(Math.Abs((DateTime.Now - Data.GetLastTime()).TotalMinutes) < 5);
		Game.NoErrors();
	}

	[Fact]
	public void TitleLeadsToTheMenuWithItsMusic() { Isolated.Run(typeof(BootTests), nameof(TitleBody)); }

	static void TitleBody()
	{
		Game.Start(null, Data.SetFirstDemo);
		Game.UntilState(Main.STATE.GAME);
		Host.Fire();
		Game.UntilState(Main.STATE.TITLE02);
		Assert.NotNull(SoundTests.Playing("brg_bgm_ttl"));
		Host.Fire();
		Game.UntilState(Main.STATE.SETUP01);
		Game.Step(60);
		Assert.NotNull(SoundTests.Playing("brg_bgm_mnu"));
		Assert.Contains("StockFont \"5\"", Host.Dump());
		Game.NoErrors();
	}

	[Fact]
	public void MenuShowsTheStockAndLeadsToStageSelect() { Isolated.Run(typeof(BootTests), nameof(MenuBody)); }

	static void MenuBody()
	{
		// The lambda sets the counts the menu then shows: honey 120, 2 retry tickets and 3
		// continues.
		Game.ToMenu(null, () => { Data.SetRetryTicketCount(2); Data.SetHoneyCount(120); Data.SetContinueCount(3); });
		string screen = Host.Dump();
		Assert.Contains("HoneyFont \"120\"", screen);
		Assert.Contains("MsgPanel/Font \"2\"", screen);
		Assert.Contains("StockFont \"3\"", screen);
		// A retry ticket refills the continues.
		Game.Tap("MsgPanel");
		Game.UntilState(Main.STATE.MEDAL00);
		Game.Tap("Dialog/LeftSwitch");
		Game.UntilState(Main.STATE.SETUP01);
		// Using one ticket lifts the continues to Main.ContinueMax and drops the tickets from 2 to
		// 1.
		Assert.Equal(Main.ContinueMax, Data.GetContinueCount());
		Assert.Equal(1, Data.GetRetryTicketCount());
		Game.Step(60);
		Game.Tap("StartPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		Game.NoErrors();
	}

	[Fact]
	public void StartIsRefusedWithoutContinues() { Isolated.Run(typeof(BootTests), nameof(NoContinueBody)); }

	static void NoContinueBody()
	{
		Game.ToMenu(null, () => Data.SetContinueCount(0));
		// With 0 continues the start panel is not offered as a button at all, so it cannot be
		// tapped.
		Assert.Null(Host.FindButton("StartPanel"));
		Game.NoErrors();
	}

	[Fact]
	public void PauseAndQuitSaveAndReport() { Isolated.Run(typeof(BootTests), nameof(PauseBody)); }

	static void PauseBody()
	{
		string prefs = Game.Start(null, Data.SetFirstDemo);
		Game.Step(5);
		Data.SetHoneyCount(77);
		Engine.SendToAll("OnApplicationPause", true);
		// The pause message must already have written the prefs file, where honey appears as a
		// tab-separated line of key, type and value.
		Assert.Contains("HONEY_COUNT\tint\t77", System.IO.File.ReadAllText(prefs));
		Assert.Contains(Native.Log, line => line.StartsWith("TrackPageView /S/"));
		Game.NoErrors();
	}
}
