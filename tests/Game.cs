// Starts the game the way the host does (level "danmaku" from the scene stand-in) with its own
// save file, and drives it by frames, taps and clicks.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

static class Game
{
	public static string NewSave()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	// The level with the save in prefs (a new one when null); the engine's script errors are
	// kept in Engine.Errors.
	public static string Start(string prefs = null, Action seed = null)
	{
		prefs = prefs ?? NewSave();
		PlayerPrefs.Reset(prefs);
		// The same random draws on every run.
		UnityEngine.Random.seed = 1;
		seed?.Invoke();
		Engine.LoadLevel("danmaku");
		return prefs;
	}

	public static Main.STATE State
	{
		get { return (Main.STATE)typeof(Main).GetField("m_State", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
	}

	public static void Step(int frames = 1) { Engine.Step(frames); }

	// Steps until the condition holds, at most max frames.
	public static void Until(Func<bool> done, int max, string what)
	{
		for (int i = 0; i < max && !done(); i++) Engine.Step();
		Assert.True(done(), what + " not reached; state " + State + (Engine.Errors.Count > 0 ? "; " + Engine.Errors[0] : ""));
	}

	public static void UntilState(Main.STATE state, int max = 600) { Until(() => State == state, max, state.ToString()); }

	// The GUI takes no touches while a screen slides (GUIController.SetActive(false)).
	static bool Locked()
	{
		GUIController gui = GameObject.Find("GUIGroup").GetComponent<GUIController>();
		return (bool)typeof(GUIController).GetField("m_Lock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gui);
	}

	static Vector3? At(string name)
	{
		GameObject button = Host.FindButton(name);
		return button == null ? null : Host.ScreenPoint(button);
	}

	// A clip that plays once (a panel opening) is still running on the button or above it.
	static bool Opening(string name)
	{
		for (Transform t = Host.FindButton(name).transform; t != null; t = t.parent)
		{
			Animation anim = t.GetComponent<Animation>();
			if (anim == null) continue;
			foreach (AnimationState state in anim)
				if (anim.IsPlaying(state.name) && state.wrapMode != WrapMode.Loop) return true;
		}
		return false;
	}

	// Taps the button once it is shown, still, and the GUI takes touches, waiting at most 3 s.
	public static void Tap(string name)
	{
		Vector3? last = null;
		for (int i = 0; i < 180; i++)
		{
			Vector3? now = At(name);
			if (now != null && now == last && !Locked() && !Opening(name)) break;
			last = now;
			Engine.Step();
		}
		Assert.True(Host.Tap(name), "no button " + name + " in state " + State + "\n" + Host.Dump());
	}

	// A save that has seen the first demo (Fire1 skips it) to the main menu, its welcome hint
	// closed.
	// seed changes the save after the first launch has written it.
	public static string ToMenu(string prefs = null, Action seed = null)
	{
		prefs = Start(prefs, Data.SetFirstDemo);
		Step();
		seed?.Invoke();
		UntilState(Main.STATE.GAME);
		Host.Fire();
		UntilState(Main.STATE.TITLE02);
		Host.Fire();
		UntilState(Main.STATE.SETUP01);
		Step(120);
		if (Host.FindButton("TutGrayPlane") != null) Tap("TutGrayPlane");
		Step(30);
		return prefs;
	}

	// Every hint already seen.
	public static void AllHintsSeen()
	{
		foreach (TUT_STATE t in Enum.GetValues(typeof(TUT_STATE))) Data.SetTutorialEnd((int)t);
	}

	// The hangar from the menu, customizing open, with honey; seed changes the save further.
	public static string ToHangar(int honey, Action seed = null)
	{
		string prefs = ToMenu(null, () => { Data.SetCustomizeOpen(1); AllHintsSeen(); Data.SetHoneyCount(honey); seed?.Invoke(); });
		Tap("HungerPanel");
		Tap("Btn1");
		UntilState(Main.STATE.HUNGER02);
		return prefs;
	}

	// Runs first, then later on the same save after the device's region changed from en-US to
	// th-TH, one with a Buddhist-era calendar; each gets the save's path.
	public static void AcrossRegionChange(Type type, string first, string later)
	{
		string prefs = NewSave();
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Isolated.Run(type, first, prefs);
			CultureInfo.CurrentCulture = new CultureInfo("th-TH");
			Isolated.Run(type, later, prefs);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
