using UnityEngine;
using Xunit;

// Jobs 6, 7 and 22: stage select by layers of ten, the first game's help and hints.
public class SelectTests
{
	// A drag from one screen point to another over some frames.
	static void Swipe(Vector2 from, Vector2 to, int frames)
	{
		Input.SetTouches(new Touch(9, TouchPhase.Began, from));
		Game.Step();
		for (int i = 1; i <= frames; i++)
		{
			Input.SetTouches(new Touch(9, TouchPhase.Moved, Vector2.Lerp(from, to, i / (float)frames)));
			Game.Step();
		}
		Input.SetTouches(new Touch(9, TouchPhase.Ended, to));
		Game.Step();
	}

	// Stage select from the menu, every hint and the first game's help already seen.
	static void ToStageSelect()
	{
		Game.ToMenu(null, () => { Game.AllHintsSeen(); Data.SetTutorial(); Data.SetTutorialGame(); });
		Game.Tap("Setup/StartPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
	}

	[Fact]
	public void OnlyOpenStagesStart() { Isolated.Run(typeof(SelectTests), nameof(SelectBody)); }

	static void SelectBody()
	{
		ToStageSelect();
		// The second layer (stages 11-20) is locked.
		Game.Tap("obj01");
		Game.Step(30);
		Assert.Equal(Main.STATE.STAGE_SELECT_02, Game.State);
		Game.Tap("obj00");
		Game.UntilState(Main.STATE.STAGE_SELECT_04);
		// Stage 2 is still locked: its cover does not start.
		Swipe(new Vector2(240f, 400f), new Vector2(-60f, 400f), 10);
		Game.Step(60);
		Game.Tap("StageSelectCover/StartPanel");
		Game.Step(30);
		Assert.Equal(Main.STATE.STAGE_SELECT_04, Game.State);
		Game.Tap("StageSelectCover/BackPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		// A press on a row that drifts 10 pixels before it lifts still picks the row.
		Game.Step(60);
		Vector2 row = (Vector3)Host.ScreenPoint(Host.FindButton("obj00"));
		Swipe(row, row + new Vector2(10f, 0f), 1);
		Game.UntilState(Main.STATE.STAGE_SELECT_04);
		Game.Tap("StageSelectCover/BackPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		Game.Tap("StageSelectList/BackPanel");
		Game.UntilState(Main.STATE.SETUP01);
		Game.NoErrors();
	}

	[Fact]
	public void FirstGameShowsItsHelpAndHintsOnce() { Isolated.Run(typeof(SelectTests), nameof(FirstGameBody)); }

	static void FirstGameBody()
	{
		Game.ToMenu();
		// The welcome hint was shown and recorded on the way.
		Assert.True(Data.GetTutorialEnd((int)TUT_STATE.WELCOME));
		Game.Tap("Setup/StartPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		Game.Until(() => Host.FindButton("TutGrayPlane") != null, 120, "the layer hint");
		Game.Tap("TutGrayPlane");
		Game.Step(30);
		Assert.True(Data.GetTutorialEnd((int)TUT_STATE.STAGE_LAYER_INFO));
		Game.Tap("obj00");
		Game.UntilState(Main.STATE.STAGE_SELECT_04);
		Game.Until(() => Host.FindButton("TutGrayPlane") != null, 120, "the cover hint");
		Game.Tap("TutGrayPlane");
		Game.Step(30);
		Game.Tap("StageSelectCover/StartPanel");
		// The first game opens with the help pages.
		Game.UntilState(Main.STATE.TUT_HELP01, 600);
		for (int page = 0; page < GUIManager.HelpMax; page++)
		{
			Game.Tap("ArrRight");
			Game.Step(30);
		}
		Game.UntilState(Main.STATE.GAME_TUTORIAL03, 600);
		Host.Fire();
		Game.UntilState(Main.STATE.GAME, 300);
		// The help is marked seen (GetTutorial is true until then).
		Assert.False(Data.GetTutorial());
		Assert.Contains("Stage 1 poem.", Host.Dump());
		Game.NoErrors();
	}

	// A hint with no table entry does not hold the input.
	[Fact]
	public void AHintWithoutTextLeavesInputFree() { Isolated.Run(typeof(SelectTests), nameof(MissingHintBody)); }

	static void MissingHintBody()
	{
		Game.ToMenu();
		Assert.Null(ParamManager.GetTutorialParam().GetParamID((int)TUT_STATE.DAILY_PRESENT));
		TutorialManager.PlayTutorial(TUT_STATE.DAILY_PRESENT);
		Game.Step(5);
		Assert.False(TutorialManager.isPlay());
		Game.Tap("RankingPanel");
		Game.UntilState(Main.STATE.SCORE01);
		Game.NoErrors();
	}

	// The list's limits: scrolling only up and down with its scroll width left at zero, the rows
	// stay in place sideways and a fling carries on after the finger lifts; scrolling both ways,
	// each axis stops at its own limit.
	[Fact]
	public void TheListKeepsToItsLimitsAndFlings() { Isolated.Run(typeof(SelectTests), nameof(FlingBody)); }

	static void FlingBody()
	{
		ToStageSelect();
		Game.Step(60);
		StageListView view = GameObject.Find("StageListViewScroll").GetComponent<StageListView>();
		view.p_ScrollWidth = 0f;
		Transform row = Host.FindButton("obj00").transform;
		Vector3 start = row.position;
		Swipe(new Vector2(240f, 300f), new Vector2(240f, 400f), 4);
		float lifted = row.position.y;
		Game.Step(10);
		Assert.Equal(start.x, row.position.x);
		Assert.True(row.position.y > lifted, "the list moves on after the finger lifts");

		// Scrolling both ways, a drag past the left and the top edge at once stops at both limits
		// (the pull length, 60) while the finger is down.
		view.p_ScrollWidth = 440f;
		view.p_ScrollDir = (int)ListViewBase<StageListObj>.SCROLL_DIR.ALL;
		Input.SetTouches(new Touch(9, TouchPhase.Began, new Vector2(240f, 500f)));
		Game.Step();
		for (int i = 1; i <= 10; i++)
		{
			Input.SetTouches(new Touch(9, TouchPhase.Moved, new Vector2(240f + 40f * i, 500f - 80f * i)));
			Game.Step();
		}
		Vector3 held = row.parent.localPosition;
		Assert.Equal(60f, held.x);
		Assert.Equal(-60f, held.y);
		Input.SetTouches(new Touch(9, TouchPhase.Ended, new Vector2(640f, -300f)));
		Game.Step();
		Game.NoErrors();
	}

	// Hints chained to the next: id 0 (the welcome) is shown in turn; an id without an entry ends
	// the chain and frees the input.
	[Fact]
	public void AChainedHintShowsItsNextOrEnds() { Isolated.Run(typeof(SelectTests), nameof(ChainBody)); }

	static void ChainBody()
	{
		Game.ToMenu();
		TutorialParam layer = ParamManager.GetTutorialParam().GetParamID((int)TUT_STATE.STAGE_LAYER_INFO);
		layer.nextMessageId = (int)TUT_STATE.WELCOME;
		Assert.True(TutorialManager.PlayTutorial(TUT_STATE.STAGE_LAYER_INFO));
		Game.Tap("TutGrayPlane");
		Game.Step(5);
		Assert.Contains("Welcome! Tap Start to choose a stage.", Host.Dump());
		Game.Tap("TutGrayPlane");
		Game.Step(30);
		Assert.False(TutorialManager.isPlay());
		Assert.Null(Host.FindButton("TutGrayPlane"));

		layer.nextMessageId = (int)TUT_STATE.DAILY_PRESENT;
		Assert.True(TutorialManager.PlayTutorial(TUT_STATE.STAGE_LAYER_INFO));
		Game.Tap("TutGrayPlane");
		Game.Step(5);
		Assert.False(TutorialManager.isPlay());
		Assert.Null(Host.FindButton("TutGrayPlane"));
		Game.Tap("RankingPanel");
		Game.UntilState(Main.STATE.SCORE01);
		Game.NoErrors();
	}

	// An open stage other than the first, chosen on its cover, is the one loaded (stage 2
	// plays the generic stage file stageX02).
	[Fact]
	public void TheChosenStageIsLoaded() { Isolated.Run(typeof(SelectTests), nameof(ChosenBody)); }

	static void ChosenBody()
	{
		Game.ToMenu(null, () => { Game.AllHintsSeen(); Data.SetTutorial(); Data.SetTutorialGame(); Data.SetStageOpen(2, 1); });
		Game.Tap("Setup/StartPanel");
		Game.UntilState(Main.STATE.STAGE_SELECT_02);
		Game.Tap("obj00");
		Game.UntilState(Main.STATE.STAGE_SELECT_04);
		Swipe(new Vector2(240f, 400f), new Vector2(-60f, 400f), 10);
		Game.Step(60);
		Game.Tap("StageSelectCover/StartPanel");
		Game.UntilState(Main.STATE.GAME, 600);
		Assert.Equal(2, GameMain.stageNum);
		Assert.Equal(5, GameMain.stageDB.enemyNum);
		Game.Until(() => GameMain.enemyCount > 0, 600, "an enemy");
		Game.NoErrors();
	}
}
