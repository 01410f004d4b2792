using System.IO;
using UnityEngine;
using Xunit;

// Jobs 2 and 25: the attract demo plays stage 1 from the stage file to the boss clear; the
// stage file is what the game's own capture writes from the stage scene.
public class PlayTests
{
	[Fact]
	public void DemoPlaysStageOneToTheBossClearThenTheTitle() { Isolated.Run(typeof(PlayTests), nameof(DemoBody)); }

	static void DemoBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		Assert.True(GameMain.demoMode);
		int bullets = 0, shots = 0;
		// A fresh save cannot skip the demo: it ends only when the boss dies.
		Game.Until(() =>
		{
			bullets = Mathf.Max(bullets, GameMain.bulletCount);
			shots = Mathf.Max(shots, GameMain.shotCount);
			return Game.State == Main.STATE.DEMO_RESULT;
		}, 3000, "the demo's clear");
		Assert.True(bullets > 0, "enemies fired");
		Assert.True(shots > 0, "the fighter fired");
		Assert.True(Main.killEnemys > 0);
		Game.UntilState(Main.STATE.TITLE02, 300);
		Assert.True(Data.IsFirstDemo());
		Game.NoErrors();
	}

	[Fact]
	public void CaptureWritesTheStageFileThatLoadReads() { Isolated.Run(typeof(PlayTests), nameof(CaptureBody)); }

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
			Directory.CreateDirectory(dir.Replace(from, to));
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			File.Copy(file, file.Replace(from, to));
	}

	static void CaptureBody()
	{
		// The capture writes under Assets/Resources/Stage, so it runs on a copy of the project.
		string repo = Engine.ProjectRoot;
		string root = Path.Combine(Path.GetTempPath(), "game-capture-" + System.Guid.NewGuid().ToString("N"));
		Copy(Path.Combine(repo, "Assets"), Path.Combine(root, "Assets"));
		Copy(Path.Combine(repo, "stubs", "Scenes"), Path.Combine(root, "stubs", "Scenes"));
		string file = Path.Combine(root, "Assets", "Resources", "Stage", "stage001.bytes");
		File.Delete(file);
		Engine.ProjectRoot = root;
		PlayerPrefs.Reset(Game.NewSave());
		Engine.LoadLevel("stage001");
		Game.Step();
		new StageDB();
		Assert.Equal(File.ReadAllBytes(Path.Combine(repo, "Assets", "Resources", "Stage", "stage001.bytes")), File.ReadAllBytes(file));
		StageDB db = StageDB.LoadDB(1);
		Assert.Equal(5, db.enemyNum);
		Assert.Equal(1, db.bossNum);
		Game.NoErrors();
		Directory.Delete(root, true);
	}
}
