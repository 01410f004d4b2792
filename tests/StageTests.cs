using UnityEngine;
using Xunit;

// Jobs 6, 7 and 8: a stage chosen in stage select is started and played with the touch that
// drags the fighter and fires, to the boss clear and the result.
public class StageTests
{
	// The menu with every hint and the first game's help already seen.
	static void ToStageOne()
	{
		Game.ToMenu(null, () => { Game.AllHintsSeen(); Data.SetTutorial(); Data.SetTutorialGame(); });
		ToStageOneFromMenu();
	}

	static void ToStageOneFromMenu()
	{
		Game.AllHintsSeen();
		Data.SetTutorial();
		Data.SetTutorialGame();
		Game.Tap("Setup/StartPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		Game.Tap("obj00");
		Game.UntilState(Main.STATE.STAGE_SELECT_04);
		Game.Tap("StageSelectCover/StartPanel");
		Game.UntilState(Main.STATE.GAME);
	}

	// Plays the started stage with a finger on the play area until it ends.
	static void PlayOut()
	{
		Host.Hold(new Vector2(240f, 150f), 3000, () => Game.State != Main.STATE.GAME);
	}

	[Fact]
	public void AStagePlaysToTheBossClear() { Isolated.Run(typeof(StageTests), nameof(PlayBody)); }

	static void PlayBody()
	{
		ToStageOne();
		Assert.Equal(1, GameMain.stageNum);
		int continues = Data.GetContinueCount();
		float startX = Player.player.transform.position.x;
		// A drag to the right: the fighter follows and fires.
		Input.SetTouches(new Touch(50, TouchPhase.Began, new Vector2(240f, 150f)));
		Game.Step();
		for (int i = 1; i <= 30; i++)
		{
			Input.SetTouches(new Touch(50, TouchPhase.Moved, new Vector2(240f + 2f * i, 150f)));
			Game.Step();
		}
		Assert.True(Player.player.transform.position.x > startX, "the fighter follows the finger");
		Assert.True(GameMain.shotCount > 0, "the fighter fires");
		Input.SetTouches(new Touch(50, TouchPhase.Ended, new Vector2(300f, 150f)));
		Game.Step();
		PlayOut();
		Game.UntilState(Main.STATE.RESULT01, 600);
		// A clear opens the next stage.
		Assert.True(Data.IsStageOpen(2));
		Assert.True(Main.killEnemys > 0);
		Assert.True(Main.score > 0);
		Assert.True(Data.GetContinueCount() <= continues);
		Game.NoErrors();
	}

	[Fact]
	public void BombPauseDeathAndRetire() { Isolated.Run(typeof(StageTests), nameof(BranchBody)); }

	static void BranchBody()
	{
		ToStageOne();
		// Standing still under fire: a death costs a continue and the fighter comes back.
		int continues = Data.GetContinueCount();
		Game.Until(() => Data.GetContinueCount() < continues, 3000, "a death");
		Assert.Equal(continues - 1, Data.GetContinueCount());
		Game.Until(() => !Player.IsDeath(), 120, "the respawn");
		Game.Until(() => GameMain.bulletCount > 5, 1200, "enemy bullets");
		int bombs = Data.GetBombCount();
		Game.Tap("bombBTN");
		int bullets = GameMain.bulletCount;
		Game.Step(2);
		Assert.Equal(bombs - 1, Data.GetBombCount());
		// The cleared bullets vanish over a few frames.
		Game.Step(12);
		Assert.True(GameMain.bulletCount < bullets / 2, "the bomb clears the bullets");
		// Paused, the camera path stands still.
		Game.Tap("pauseBTN");
		Game.Step(2);
		float z = GameMain.cameraPathObject.transform.position.z;
		Game.Step(60);
		Assert.Equal(z, GameMain.cameraPathObject.transform.position.z);
		Game.Tap("retireBTN");
		Game.UntilState(Main.STATE.STAGE_SELECT_02, 600);
		Assert.False(Data.IsStageOpen(2));
		Game.NoErrors();
	}

	// The result after a first clear, its bonuses, the poem, and on to stage select.
	[Fact]
	public void ResultSavesTotalsGivesBonusesAndLeadsOn() { Isolated.Run(typeof(StageTests), nameof(ResultBody)); }

	static void ResultBody()
	{
		ToStageOne();
		int tickets = Data.GetRetryTicketCount();
		PlayOut();
		int score = Main.score;
		// Bonus dialogs close on Fire1.
		Game.Until(() =>
		{
			if (Engine.frameCount % 30 == 0) Host.Fire();
			return Game.State == Main.STATE.RESULT11;
		}, 1800, "the result's buttons");
		Assert.Equal(score, (int)Data.GetTotalScore());
		Assert.Equal(score, Data.GetStageScore(0));
		Assert.True(Data.GetStageShotDown(1) > 0);
		Assert.True(Data.IsStageOpen(2));
		// The first clear gives a retry ticket.
		Assert.Equal(tickets + 1, Data.GetRetryTicketCount());
		Game.Tap("ToStagePanel");
		// The first result ends with the tutorial's end poem.
		Game.UntilState(Main.STATE.RESULT_POEMWAIT00, 600);
		Assert.Contains("PoemFont \"Tutorial end poem.\"", Host.Dump());
		Game.UntilState(Main.STATE.STAGE_SELECT_02, 900);
		Game.NoErrors();
	}

	// A poem without a table entry (the second part of the all-parts poem, cut from the
	// table) ends at once, and a later poem still plays.
	[Fact]
	public void APoemWithoutAnEntryLetsTheNextPlay() { Isolated.Run(typeof(StageTests), nameof(MissingPoemBody)); }

	static void MissingPoemBody()
	{
		Game.ToMenu();
		PoemParameter poems = ParamManager.GetPoemParam();
		poems.list = System.Array.FindAll(poems.list, p => p.name != "PARTS_COMP_1");
		Assert.True(PoemManager.SetPlayPoem(POEM_TYPE.PARTS_COMP_0));
		Game.Until(() => !PoemManager.IsPlay(), 600, "the poem's end");
		Assert.True(PoemManager.SetPlayPoem(POEM_TYPE.STAGE_02));
		Game.Step(30);
		Assert.Contains("PoemFont \"Stage 2 poem.\"", Host.Dump());
		Game.NoErrors();
	}

	// The last continue lost, a retry ticket refills the continues; without one, the
	// refusal ends the game and its totals are saved.
	[Fact]
	public void ARetryTicketRevivesAndNoTicketEndsTheGame() { Isolated.Run(typeof(StageTests), nameof(RevivalBody)); }

	static void RevivalBody()
	{
		Game.ToMenu(null, () => { Game.AllHintsSeen(); Data.SetTutorial(); Data.SetTutorialGame(); Data.SetContinueCount(1); Data.SetRetryTicketCount(1); });
		Game.Tap("Setup/StartPanel");
		Game.Tap("obj00");
		Game.Tap("StageSelectCover/StartPanel");
		Game.UntilState(Main.STATE.GAME);
		Game.UntilState(Main.STATE.REVIVAL_CHECK00, 3000);
		Assert.Equal(0, Data.GetContinueCount());
		Game.Tap("Dialog/LeftSwitch");
		Game.UntilState(Main.STATE.MEDAL00);
		Game.Tap("Dialog/LeftSwitch");
		Game.UntilState(Main.STATE.GAME, 600);
		Assert.Equal(Main.ContinueMax, Data.GetContinueCount());
		Assert.Equal(0, Data.GetRetryTicketCount());

		// Out of continues again with no ticket left.
		Data.SetContinueCount(1);
		Game.UntilState(Main.STATE.NON_MEDAL00, 3000);
		Game.Tap("Dialog/RightSwitch");
		Game.UntilState(Main.STATE.RESULT11, 1200);
		Assert.True(Data.GetTotalDead() >= 2);
		Assert.False(Data.IsStageOpen(2));
		Game.NoErrors();
	}

	[Fact]
	public void ALowerScoreKeepsTheBest() { Isolated.Run(typeof(StageTests), nameof(BestBody)); }

	static void BestBody()
	{
		Game.ToMenu(null, () => Data.SetStageScore(0, 1000000));
		ToStageOneFromMenu();
		PlayOut();
		Game.UntilState(Main.STATE.RESULT01, 600);
		Assert.Equal(1000000, Data.GetStageScore(0));
		Assert.Equal(Main.score, (int)Data.GetTotalScore());
	}
}
