// The host's part: loads level "danmaku" from the scene stand-in, steps frames at 1/60 s and
// reads one command a line from standard input:
//   step [N]     run N frames (1 if no N)
//   tap NAME     a touch that begins and ends over the GUI object NAME (2 frames)
//   fire         a click of Fire1 (1 frame)
//   hold X Y N   a finger held at screen point X,Y for N frames (drags the fighter, fires)
//   key NAME     a key pressed for the next frame (Escape, F5, Q...)
//   screen       print the shown GUI objects ([tappable]) and their texts
//   capture      the editor's stage capture, new StageDB(): the loaded stage level is written to
//                Assets/Resources/Stage/<level>.bytes
//   pause        the application goes to the background and comes back
//   quit         the application quits
// Arguments: --prefs FILE (the save file, prefs.txt by default), --level NAME.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string level = "danmaku";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];
			else if (args[i] == "--level") level = args[i + 1];
		}
		Engine.LoadLevel(level);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] cmd = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (cmd.Length == 0 || cmd[0].StartsWith("#")) continue;
			string arg = cmd.Length > 1 ? cmd[1].Trim() : string.Empty;
			switch (cmd[0])
			{
			case "step":
				Engine.Step(arg.Length > 0 ? int.Parse(arg) : 1);
				break;
			case "tap":
				if (!Host.Tap(arg)) Console.WriteLine("no button " + arg);
				break;
			case "fire":
				Host.Fire();
				break;
			case "hold":
				string[] xyn = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Host.Hold(new Vector2(float.Parse(xyn[0]), float.Parse(xyn[1])), int.Parse(xyn[2]));
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Step();
				break;
			case "screen":
				Console.Write(Host.Dump());
				Console.WriteLine("--");
				break;
			case "capture":
				new StageDB();
				break;
			case "pause":
				Engine.SendToAll("OnApplicationPause", true);
				Engine.SendToAll("OnApplicationPause", false);
				break;
			case "quit":
				Engine.SendToAll("OnApplicationQuit");
				return 0;
			default:
				Console.WriteLine("unknown command " + cmd[0]);
				break;
			}
			Console.Out.Flush();
		}
		return 0;
	}
}
