using UnityEngine;
using Xunit;

// The rules the game's added core pieces keep: a touch reports the object under the finger when
// it lifts (TouchParameter), the camera matrices carry a point between the cameras' spaces onto
// the same screen point (GameMain.UpdateMatrix), and a stage enemy launches its shots in sequence
// (EnemyShooter).
public class CoreTests
{
	[Fact]
	public void ATouchCountsWhereTheFingerLifts() { Isolated.Run(typeof(CoreTests), nameof(TouchBody)); }

	static Vector2 Point(string name) { return (Vector3)Host.ScreenPoint(Host.FindButton(name)); }

	static void TouchBody()
	{
		Game.ToMenu();
		// Down on Shop, slid onto Ranking and lifted there: Ranking is pressed.
		Input.SetTouches(new Touch(7, TouchPhase.Began, Point("ShopPanel")));
		Game.Step();
		Input.SetTouches(new Touch(7, TouchPhase.Moved, Point("RankingPanel")));
		Game.Step();
		Assert.Equal(Main.STATE.SETUP01, Game.State);
		Input.SetTouches(new Touch(7, TouchPhase.Ended, Point("RankingPanel")));
		Game.UntilState(Main.STATE.SCORE01, 10);
		Game.NoErrors();
	}

	[Fact]
	public void CameraMatricesMapAPointOntoTheSameScreenPoint() { Isolated.Run(typeof(CoreTests), nameof(MatrixBody)); }

	// Maps a point by m and checks that camera shows it at the screen point.
	static Vector4 Lands(Matrix4x4 m, Vector4 from, Camera camera, Vector3 screen)
	{
		Vector4 to = m * from;
		to *= 1f / to.w;
		Vector3 s = camera.WorldToScreenPoint(to);
		Assert.Equal(screen.x, s.x, 1);
		Assert.Equal(screen.y, s.y, 1);
		return to;
	}

	static void MatrixBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		Game.Step(30);
		GameMain.UpdateMatrix();
		Camera game = GameMain.gameCameraObject.camera;
		Vector4 g = new Vector4(250f, 620f, ParamState.enemyDepth, 1f);
		Vector3 screen = game.WorldToScreenPoint(g);
		Vector4 p = Lands(GameMain.g2pMatrix, g, GameMain.persCamera, screen);
		Lands(GameMain.p2gMatrix, p, game, screen);
		Vector4 u = Lands(GameMain.g2uMatrix, g, GameMain.uICamera, screen);
		Lands(GameMain.u2gMatrix, u, game, screen);
		Game.NoErrors();
	}

	class Probe : EnemyShooter
	{
		public Probe() : base(StageDB.enemy, "e000", ParamState.enemyDepth, false, false) { }
		public int Shooters { get { return eShooter.Count; } }
		public void Fire(float tp) { bulletControl(tp); }
	}

	static StageDB.BulletParts Part(float elapsed)
	{
		StageDB.BulletParts part = new StageDB.BulletParts();
		part.elapsedTime = elapsed;
		part.bulletInfoName = "bullet00";
		part.bulletData.firstWait = 1000f;
		return part;
	}

	[Fact]
	public void EnemyShooterLaunchesItsShotsInSequence() { Isolated.Run(typeof(CoreTests), nameof(ShooterBody)); }

	static void ShooterBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		Probe enemy = new Probe();
		// The second shot waits 0 after the first, the third 20 after that.
		enemy.bulletParts = new StageDB.BulletParts[] { Part(10f), Part(0f), Part(20f) };
		enemy.Fire(9.5f);
		Assert.Equal(0, enemy.Shooters);
		enemy.Fire(0.5f);
		Assert.Equal(2, enemy.Shooters);
		enemy.Fire(19.5f);
		Assert.Equal(2, enemy.Shooters);
		enemy.Fire(1f);
		Assert.Equal(3, enemy.Shooters);
		enemy.clearShooter();
		Assert.Equal(0, enemy.Shooters);
		Game.NoErrors();
	}
}
