// Stand-in for the game's bridge to the phone (a device service), written for this project from
// the game's calls. Nothing reaches a device: each request writes one line to the log, and
// Log keeps the lines for the host and tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static class Native
{
	public static readonly List<string> Log = new List<string>();

	static void Write(string line)
	{
		Log.Add(line);
		Console.Error.WriteLine("native: " + line);
	}

	// The time this process started.
	public static DateTime GetApplicationBootTime()
	{
		return Process.GetCurrentProcess().StartTime;
	}

	public static void TrackPageView(string screenName) { Write("TrackPageView " + screenName); }

	public static void SetProgressBar(bool show) { Write("SetProgressBar " + show); }

	public static void goDeveloperSite() { Write("goDeveloperSite"); }

	// 0: the sound was not taken by another app, so it plays.
	public static int getSoundResume() { return 0; }
}
