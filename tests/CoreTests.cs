using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game's added core pieces keep: a touch reports the object under the finger when
// it lifts (TouchParameter), the camera matrices carry a point between the cameras' spaces onto
// the same screen point (GameMain.UpdateMatrix), a stage enemy launches its shots in sequence
// (EnemyShooter) and sweeps them (EShooter), its moves keep their time windows (Enemy), and
// sprites turn as their behaviour says (Sprite).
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
		public Probe(string model = "e000") : base(StageDB.enemy, model, ParamState.enemyDepth, false, false) { }
		public int Shooters { get { return eShooter.Count; } }
		public void Fire(float tp) { bulletControl(tp); }
		public float Heading { get { return angle; } }
		public float Speed { get { return speed; } }
		public void Step(float tp) { moveOne(tp); }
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

	[Fact]
	public void ASineSweepSwingsSmoothlyAroundItsAngle() { Isolated.Run(typeof(CoreTests), nameof(SweepBody)); }

	static void SweepBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		Probe enemy = new Probe();
		enemy.set(300f, 600f);
		// Five cycles, one per call, each stepping the sine by 0.05 of a turn (18 degrees).
		EShooter shooter = new EShooter();
		shooter.setBullet("bullet00", false, 0f, false, 0.1f, 0.25f, 1f, 0.05f, 0f, 0f, 0f, 0f, 30f, 1000f, 1, 1, 5, 1);
		for (int k = 0; k < 5; k++)
		{
			HashSet<Bullet> before = new HashSet<Bullet>(BulletManager.bullets.Where(b => b.status));
			shooter.bulletControl(enemy, 1f);
			Bullet shot = BulletManager.bullets.Single(b => b.status && !before.Contains(b));
			Assert.Equal(0.25f + 0.1f * Mathf.Sin(k * 0.05f * Mathf.PI * 2), shot.localAngle, 4);
		}
		Game.NoErrors();
	}

	// The heading after each of 30 steps of 1 of a fresh enemy with only the given move.
	static float[] Headings(Action<Probe> add)
	{
		Probe enemy = new Probe();
		enemy.clearMove();
		add(enemy);
		float[] headings = new float[30];
		for (int i = 0; i < 30; i++)
		{
			enemy.Step(1f);
			headings[i] = enemy.Heading;
		}
		return headings;
	}

	[Fact]
	public void EnemyMovesKeepTheirTimesAndAPathEndsAtTheDefaultSpeed() { Isolated.Run(typeof(CoreTests), nameof(MovesBody)); }

	static void MovesBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		// Each move runs from time 10 to 20: the heading stands before and after.
		List<Action<Probe>> moves = new List<Action<Probe>>
		{
			e => e.addSimpleMove(10f, 20f, 0.01f, 0f),
			e => e.addSinMove(10f, 20f, 0.03f, 1f, 0f),
			e => e.addLissajousMove(10f, 20f, 0.03f, 2f, 1f, 0f),
			e => e.addTrochoidMove(10f, 20f, 0.03f, 1f, 0f),
		};
		foreach (Action<Probe> move in moves)
		{
			float[] headings = Headings(move);
			Assert.Equal(0f, headings[8]);
			Assert.NotEqual(0f, headings[9]);
			Assert.Equal(headings[19], headings[29]);
		}
		Assert.Equal(0.11f, Headings(moves[0])[29], 4);

		// A path of two one-second sections, the second faster: at its end the enemy leaves at
		// its default speed.
		Probe enemy = new Probe();
		enemy.clearMove();
		enemy.defaultSpeed = 5f;
		enemy.addPathMove(new Vector3[] { new Vector3(0f, 100f, 2f), Vector3.zero, new Vector3(0f, -100f, 1f), new Vector3(0f, -400f, 1f), new Vector3(0f, -700f, -1f) });
		for (int i = 0; i < 59; i++) enemy.Step(1f);
		Assert.True(enemy.Speed > 5f, "the path sets the speed");
		enemy.Step(1f);
		enemy.Step(1f);
		Assert.Equal(5f, enemy.Speed);
		Game.NoErrors();
	}

	[Fact]
	public void AnEnemyWithoutAFighterModelFlashesAndTakesTheNextHit() { Isolated.Run(typeof(CoreTests), nameof(BareBody)); }

	static void BareBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		// The plain enemy sprite as the model: it has no EnemyFighter.
		EnemyManager.enemyModel["bare"] = GameObject.Find("/main/enemy");
		Probe enemy = new Probe("bare");
		enemy.setSpriteInfo("enemy00");
		enemy.set(300f, 600f);
		enemy.healthCount = 3f;
		enemy.ready = false;
		Assert.True(enemy.onDamage(1f));
		for (int i = 0; i < 20; i++) enemy.move(1f);
		enemy.onDamage(1f);
		Assert.Equal(1f, enemy.healthCount);
		Game.NoErrors();
	}

	static Sprite NewSprite(Sprite.Behavior behavior, float x, float y, float angle)
	{
		Sprite sprite = new Sprite(true, BulletManager.bullets[0].gameObject, ParamState.bulletDepth);
		sprite.setSpriteInfo("bullet00");
		sprite.setAttribute(angle, 0f);
		sprite.set(behavior, x, y, ParamState.bulletDepth);
		return sprite;
	}

	[Fact]
	public void SpritesTurnTowardsAnEnemyOrAGivenHeading() { Isolated.Run(typeof(CoreTests), nameof(TurnBody)); }

	static void TurnBody()
	{
		Game.Start();
		Game.UntilState(Main.STATE.GAME, 10);
		// The only enemy stands to the right of a sprite that faces up.
		EnemyManager.clear();
		Probe enemy = new Probe();
		EnemyManager.add(enemy);
		enemy.set(500f, 600f);
		Sprite seeker = NewSprite(Sprite.Behavior.SlowLookEnemy, 300f, 600f, 0.25f);
		for (int i = 0; i < 10; i++) seeker.move(1f);
		Assert.Equal(0f, seeker.localAngle, 3);
		Assert.Equal(0f, seeker.getAngle(), 3);
		// Away from the origin, a look-around sprite faces its own heading.
		Sprite looker = NewSprite(Sprite.Behavior.LookAroundPlayer, 400f, 700f, 0.25f);
		looker.move(1f);
		Assert.Equal(0.25f, looker.getAngle(), 3);
		Game.NoErrors();
	}

	[Fact]
	public void TheLevelLoadsASecondTime() { Isolated.Run(typeof(CoreTests), nameof(ReloadBody)); }

	static void ReloadBody()
	{
		Game.Start();
		Game.Step();
		Engine.LoadLevel("danmaku");
		Game.Step();
		Assert.True(SpriteManager.animaControl.ContainsKey("bullet00"));
		Game.NoErrors();
	}
}
