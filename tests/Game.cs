// Starts the game the way the host does (level "danmaku" from the scene stand-in) with its own
// save file, and drives it by frames, taps and clicks.
using System.IO;
using UnityEngine;
using Xunit;

static class Game
{
	// A fresh save in its own file, then the level; the engine's script errors are kept in
	// Engine.Errors.
	public static string Start()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.Reset(prefs);
		Engine.LoadLevel("danmaku");
		return prefs;
	}

	public static void Step(int frames = 1) { Engine.Step(frames); }

	public static void Tap(string name) { Assert.True(Host.Tap(name), "no button " + name); }

	public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
