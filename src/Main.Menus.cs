/*
 * Runs the menu screens as states of Main, each ExecXxx called once per frame while its state is
 * current: it reads GUIManager buttons, plays a sound, writes and saves Data, and asks ReqState
 * for the next state. Most screens open in a 00 state that slides a panel in, take input in 01,
 * and leave through a state that returns while IsMoveUI is still true. m_PrevStartState is the
 * shared way back: callers set it before entering a sub-screen, and ReqReturnPrev, ExecShop02,
 * ExecStageSelect05 and the hangar dialogs read it, putting a menu state in its place when it is
 * NONE. The custom dialog state holds its next state in m_SelectHangarNext until the close
 * animation ends.
 */
using UnityEngine;

/// <summary>
/// Menu screens: config, info, score, shop (daily present), stage select, help pages, the first
/// game's help, the hangar's custom dialog (DIALOG_SELECT_HANGAR) and the hangar top.
/// </summary>
public partial class Main : MonoBehaviour
{
	// 格納庫ダイアログを閉じた後の遷移先（閉じアニメ中だけ NONE 以外）
	static STATE m_SelectHangarNext = STATE.NONE;

	/***************************************************************************/
	/*      共通                                                               */
	/***************************************************************************/

	// サブ画面から呼び出し元へ戻る
	private void ReqReturnPrev()
	{
		// DIALOG_CHECK (the menu's HelpPanel) clears the saved state, so those screens go back
		// to the menu.
		if(m_PrevStartState == STATE.NONE)
		{
			// Setting SETUP01 here also makes the next test true, so in this case the barrel
			// camera is turned back on as well.
			m_PrevStartState = STATE.SETUP01;
		}
		// The menu's HelpPanel turned the barrel camera off.
		if(m_PrevStartState == STATE.SETUP01)
		{
			GUIManager.SetActiveBurrelCamera(true);
		}
		// GOTO_PREV goes by m_PrevStartState, which is why that value is settled above before the
		// request.
		ReqState(STATE.GOTO_PREV);
	}

	/***************************************************************************/
	/*      コンフィグ                                                         */
	/***************************************************************************/

	// コンフィグ画面を開く
	private void ExecConfig00()
	{
		// The panel starts sliding in while UpdateConfig fills in its switches; CONFIG01 reads
		// input from the next frame on.
		GUIManager.SetMoveUI(GUIManager.KIND.CONFIG, TweenMover.STATE.BRINGIN);
		GUIManager.UpdateConfig();
		ReqState(STATE.CONFIG01);
	}

	// スイッチの入力
	private void ExecConfig01()
	{
		// At most one switch is handled per frame, because the else-if chain stops at the first
		// pressed button; each branch writes one setting and then calls ApplyConfig.
		if(GUIManager.IsButtonPressed("SwitchOnBgm"))
		{
			Data.SetBgmEnable(1);
			// Turning BGM on restarts the menu track at once; turning it off stops BGM with a fade
			// argument of 0.0.
			SoundMan.PlayBGM("brg_bgm_mnu");
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOffBgm"))
		{
			Data.SetBgmEnable(0);
			SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 0.0f);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOnSe"))
		{
			Data.SetSEEnable(1);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOffSe"))
		{
			Data.SetSEEnable(0);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOnVib"))
		{
			Data.SetVibrateEnable(1);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOffVib"))
		{
			Data.SetVibrateEnable(0);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOnSleep"))
		{
			Data.SetScreenLockEnable(1);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOffSleep"))
		{
			Data.SetScreenLockEnable(0);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOnHand"))
		{
			// On is the left hand (UpdateConfig labels it UI_CONFIG_LEFT).
			Data.SetHandedness(1);
			ApplyConfig();
		}
		else if(GUIManager.IsButtonPressed("SwitchOffHand"))
		{
			Data.SetHandedness(0);
			ApplyConfig();
		}
		else if(GUIManager.IsBackButton())
		{
			// Back only starts the slide out; CONFIG02 waits for it before returning.
			GUIManager.SetMoveUI(GUIManager.KIND.CONFIG, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.CONFIG02);
		}
	}

	// 設定を保存して表示を更新
	private void ApplyConfig()
	{
		// Every switch goes through here, so each single change is written to the save right away
		// and the switches are redrawn.
		Data.Save();
		GUIManager.UpdateConfig();
		// SEをオフにした時は鳴らない
		SoundMan.PlaySE("brg_se_ok");
	}

	// コンフィグを閉じる
	private void ExecConfig02()
	{
		// Returns while the config panel is still moving, so ReqReturnPrev runs only once DISMISS
		// has ended.
		if(GUIManager.IsMoveUI(GUIManager.KIND.CONFIG)) {return;}
		ReqReturnPrev();
	}

	/***************************************************************************/
	/*      インフォ・スコア                                                   */
	/***************************************************************************/

	// インフォ画面を開く
	private void ExecInfo00()
	{
		// SetActive writes the labels (UodateInfo).
		GUIManager.SetActive(GUIManager.KIND.INFO, true);
		// INFO has no slide of its own. REQ_NEXT hid the menu before its DISMISS could end and
		// unlock the touch, so it is unlocked here.
		GUIManager.SetControllerActive(true);
		ReqState(STATE.INFO01);
	}

	// インフォのパネル
	private void ExecInfo01()
	{
		if(GUIManager.IsButtonPressed("HelpPanel"))
		{
			GUIManager.SetActive(GUIManager.KIND.INFO, false);
			SoundMan.PlaySE("brg_se_ok");
			// ヘルプから戻るとインフォを開き直す
			m_PrevStartState = STATE.INFO00;
			// Help closes through ExecHelpPage02 and ReqReturnPrev; with INFO00 saved, that ends
			// in GOTO_PREV, which reopens info.
			ReqState(STATE.HELPPAGE00);
		}
		else if(GUIManager.IsButtonPressed("ScorePanel"))
		{
			GUIManager.SetActive(GUIManager.KIND.INFO, false);
			SoundMan.PlaySE("brg_se_ok");
			m_PrevStartState = STATE.INFO00;
			// Score also closes through ReqReturnPrev, so the saved INFO00 brings info back.
			ReqState(STATE.SCORE00);
		}
		else if(GUIManager.IsButtonPressed("MoreGamesPanel"))
		{
			// The developer site opens only in the target language, as on the menu.
			if(Property.language == Property.targetLanguage)
			{
				// In any other language the tap does nothing and plays no sound.
				Native.goDeveloperSite();
			}
		}
		else if(GUIManager.IsBackButton())
		{
			GUIManager.SetActive(GUIManager.KIND.INFO, false);
			SoundMan.PlaySE("brg_se_cancel");
			// After help or score the saved state is used up; the menu was hidden by REQ_NEXT,
			// so it is opened again.
			if(m_PrevStartState == STATE.NONE)
			{
				m_PrevStartState = STATE.SETUP_START00;
			}
			// When info was opened from the menu, the state saved by the caller is kept and used
			// here.
			ReqState(STATE.GOTO_PREV);
		}
	}

	// 総合成績を開く
	private void ExecScore00()
	{
		GUIManager.SetMoveUI(GUIManager.KIND.SCORE, TweenMover.STATE.BRINGIN);
		GUIManager.UpdateScore();
		ReqState(STATE.SCORE01);
	}

	// 総合成績：戻るのみ
	private void ExecScore01()
	{
		if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.SCORE, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			// Unlike config and shop, the return is requested in the same frame that DISMISS
			// starts, without waiting for the slide to end.
			ReqReturnPrev();
		}
	}

	/***************************************************************************/
	/*      ショップ                                                           */
	/***************************************************************************/

	// ショップを開く
	private void ExecShop00()
	{
		// 日付が変わっていればプレゼントを出す
		Data.UpdateDailyPresentStatus();
		// The daily status is refreshed first, then the panel is brought in and filled by
		// UpdateShop.
		GUIManager.SetMoveUI(GUIManager.KIND.SHOP, TweenMover.STATE.BRINGIN);
		GUIManager.SetActive(GUIManager.KIND.SHOP_BLACK_PANEL, true);
		GUIManager.UpdateShop();
		ReqState(STATE.SHOP01);
	}

	// デイリープレゼントと戻る（購入はストアから ItemShop.buyItem に届く）
	private void ExecShop01()
	{
		// プレゼントのダイアログ表示中
		if(!IsDialogEnd()) {return;}

		// While the present dialog is up, the IsDialogEnd test above returns early, so taps under
		// it are not read.
		if(GUIManager.IsButtonPressed("DailyPanel"))
		{
			// １日１回だけ
			if(Data.IsDailyPresent())
			{
				// The present is bombs (the shop and the ITEM dialog show the bomb icon).
				Data.AddBombCount(m_PresentRetryCoin);
				// 受け取った日を保存、次の日まで出ない
				Data.SetDailyPresentStatus();
				// The new bomb count, the received date and the flag are all written before a
				// single Save stores them together.
				Data.SetDailyPrenset(false);
				Data.Save();
				SoundMan.PlaySE("brg_se_ok");
				// The dialog shows the same m_PresentRetryCoin count that was just added.
				ReqDialog(GUIManager.DIALOG_KIND.DAILY_PRESENT, m_PresentRetryCoin.ToString());
				// The shop is redrawn after the present is given, so its panel shows the new
				// counts.
				GUIManager.UpdateShop();
			}
			else
			{
				SoundMan.PlaySE("brg_se_cancel");
			}
		}
		else if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.SHOP, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.SHOP02);
		}
	}

	// ショップを閉じる
	private void ExecShop02()
	{
		// Returns while the shop is still sliding out.
		if(GUIManager.IsMoveUI(GUIManager.KIND.SHOP)) {return;}

		// From the menu (SETUP01) or with no saved state, the shop returns through SETUP_START01
		// with SHOP01 marked as the caller. Any other saved state, such as the caller of a hangar
		// dialog that opened the shop, goes back through GOTO_PREV.
		if(m_PrevStartState == STATE.SETUP01 || m_PrevStartState == STATE.NONE)
		{
			// SETUP_START01 slides the menu back in when it comes from the shop.
			m_PrevStartState = STATE.SHOP01;
			ReqState(STATE.SETUP_START01);
		}
		else
		{
			// SETUP_SELECT_02, NON_MEDAL00 and the hangar lists go back through GOTO_PREV.
			ReqState(STATE.GOTO_PREV);
		}
	}

	/***************************************************************************/
	/*      ステージセレクト                                                   */
	/***************************************************************************/

	// レイヤー一覧（10ステージずつ）を開く
	private void ExecStageSelect00()
	{
		// The hangar and the result bring the list in before coming here.
		if(!GUIManager.IsMoveUI(GUIManager.KIND.STAGESELECT_LIST))
		{
			// While the list is still moving, a second BRINGIN is skipped.
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.BRINGIN);
		}
		// UpdateContinueCount is called with ContinueMinutes and ContinueMax before every read,
		// here and in STAGE_SELECT_02 and 04, so the shown continue count is refreshed on each of
		// these frames.
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
		GUIManager.UpdateStageList(Data.GetContinueCount(), Data.GetHoneyCount());
		ReqState(STATE.STAGE_SELECT_01);
	}

	// レイヤー一覧の移動待ち
	private void ExecStageSelect01()
	{
		// Returns until the list has stopped moving, and only then fills its rows.
		if(GUIManager.IsMoveUI(GUIManager.KIND.STAGESELECT_LIST)) {return;}
		// The rows are made in the list's first Start, a frame after it is first brought in.
		GUIManager.UpdateListItem();
		ReqState(STATE.STAGE_SELECT_02);
	}

	// レイヤーの選択
	private void ExecStageSelect02()
	{
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
		GUIManager.UpdateStageList(Data.GetContinueCount(), Data.GetHoneyCount());

		// チュートリアルを閉じるタップでは選ばない
		if(TutorialManager.isPlay()) {return;}

		// タップした行（1から、無しは-1）
		int index = GUIManager.GetPushIndex();
		// GetPushIndex is 1-based, so both -1 (no tap) and 0 fail this test.
		if(index > 0)
		{
			// Example: row 3 gives layer 2, whose first stage 2*10+1 = 21 must be open unless the
			// layer is 0.
			int layer = index - 1;
			// The first layer is always open, as UpdateListItem shows it.
			if(layer == 0 || Data.IsStageOpen(layer * 10 + 1))
			{
				OpenStageCover(layer);
				SoundMan.PlaySE("brg_se_ok");
				ReqState(STATE.STAGE_SELECT_03);
			}
			else
			{
				SoundMan.PlaySE("brg_se_cancel");
			}
			// A row tap ends the frame, so the back button is not read in that frame.
			return;
		}

		if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			// STAGE_SELECT_05 waits for the list's slide to end and then picks where to return.
			ReqState(STATE.STAGE_SELECT_05);
		}
	}

	// レイヤーのステージカバーを開く
	private void OpenStageCover(int layer)
	{
		// The layer is kept for GetCoverStage and for the cover's data while STAGE_SELECT_03 and
		// 04 run.
		m_ListViewIndex = layer;
		GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.DISMISS);
		GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_COVER, TweenMover.STATE.BRINGIN);
		GUIManager.UpdateStageCover(Data.GetContinueCount(), Data.GetHoneyCount(), m_ListViewIndex);

		// 今のステージがこのレイヤーならそれを、違えば先頭を中央に
		int index = Data.GetStageNumber() - 1 - m_ListViewIndex * 10;
		// Example: with stage 25 saved and layer 2 opened, 25-1-20 = 4, the fifth cover. With
		// stage 5 saved, 5-1-20 = -16 is out of range, so cover 0 (stage 21) is centred.
		if(index < 0 || index >= 10)
		{
			index = 0;
		}
		// The CoverFlowManager is looked up once and kept in m_Cover. If the cover flow can't be
		// found, the centring here and the cover checks in STAGE_SELECT_04 are skipped.
		if(m_Cover == null)
		{
			GameObject coverFlow = GUIManager.GetStageCoverFlow();
			if(coverFlow != null)
			{
				m_Cover = coverFlow.GetComponent<CoverFlowManager>();
			}
		}
		if(m_Cover != null)
		{
			m_Cover.SetCurrentIndexToPos(index);
		}
		// ExecStageSelect04 compares the centred cover with this index, so the stage info is only
		// rewritten when the centre changes.
		m_CoverFlowIndex = index;
		GUIManager.UpdateStageDate(GetCoverStage(m_CoverFlowIndex));
	}

	// カバー番号からステージ番号（1から）
	private int GetCoverStage(int index)
	{
		// Example: layer 2, cover 4 gives 2*10+4+1 = 25.
		return m_ListViewIndex * 10 + index + 1;
	}

	// カバーの移動待ち
	private void ExecStageSelect03()
	{
		// Returns until the cover has finished sliding in.
		if(GUIManager.IsMoveUI(GUIManager.KIND.STAGESELECT_COVER)) {return;}
		ReqState(STATE.STAGE_SELECT_04);
	}

	// ステージの選択
	private void ExecStageSelect04()
	{
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
		GUIManager.UpdateStageCover(Data.GetContinueCount(), Data.GetHoneyCount(), m_ListViewIndex);

		// 中央のカバーが変わったらステージ情報を更新
		if(m_Cover != null)
		{
			// When there is no current cover, the shown stage info is kept as it is.
			TestCoverFlow current = m_Cover.GetCurrent();
			if(current != null && current.GetIndex() != m_CoverFlowIndex)
			{
				m_CoverFlowIndex = current.GetIndex();
				GUIManager.UpdateStageDate(GetCoverStage(m_CoverFlowIndex));
			}
		}

		// チュートリアルを閉じるタップでは選ばない
		if(TutorialManager.isPlay()) {return;}

		// 出撃：スタートボタンか中央のカバーのタップ
		if(GUIManager.IsButtonPressed("StartPanel"))
		{
			// Start uses the centred cover, while a pressed cover uses its own index, which may
			// differ from the centre.
			ReqStageStart(GetCoverStage(m_CoverFlowIndex));
			return;
		}
		if(m_Cover != null && m_Cover.GetPressIndex() >= 0)
		{
			ReqStageStart(GetCoverStage(m_Cover.GetPressIndex()));
			return;
		}

		// 格納庫（カスタマイズ開放後）
		if(GUIManager.IsButtonPressed("HangarPanel"))
		{
			// Both tests must pass; while customize is closed, the tap does nothing and plays no
			// sound.
			if(Data.IsCustomizeOpen() && GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.SELECT_HUNGER))
			{
				SoundMan.PlaySE("brg_se_ok");
				// STAGE_SELECT_04 is saved, so the hangar choice slides the cover out and the
				// dialog's back button returns here.
				m_PrevStartState = m_State;
				ReqState(STATE.DIALOG_SELECT_HANGAR);
			}
			return;
		}

		// レイヤー一覧へ戻る
		if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_COVER, TweenMover.STATE.DISMISS);
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.BRINGIN);
			SoundMan.PlaySE("brg_se_cancel");
			// STAGE_SELECT_01 waits for the list to come back in and refreshes its rows.
			ReqState(STATE.STAGE_SELECT_01);
		}
	}

	// 選んだステージでゲーム開始
	private void ReqStageStart(int stage)
	{
		// 未開放のステージは選べない
		if(!Data.IsStageOpen(stage))
		{
			// Checked first, so a closed stage neither starts nor is saved.
			SoundMan.PlaySE("brg_se_cancel");
			return;
		}
		if(Data.GetContinueCount() > 0)
		{
			ReqGameStart(stage);
			// GAME_READY00 and the result read the played stage from the save.
			Data.SetStageNumber(stage);
		}
		// Fades out to SETUP02, or only plays the cancel sound without a continue.
		ReqGameStart(m_State);
	}

	// ステージ選択を閉じる
	private void ExecStageSelect05()
	{
		// Returns while the list is still sliding out.
		if(GUIManager.IsMoveUI(GUIManager.KIND.STAGESELECT_LIST)) {return;}

		// Only the menu slides back in; after the hangar, a game or the result the menu is
		// opened again.
		if(m_PrevStartState != STATE.SETUP01 && m_PrevStartState != STATE.SETUP_SELECT_02)
		{
			m_PrevStartState = STATE.SETUP_START00;
		}
		ReqState(STATE.GOTO_PREV);
	}

	// リタイア：ゲームを片付けてステージ選択へ（ProcRetire がフェードアウト済み）
	private void ExecStageSelect06()
	{
		// Waits until the fade-out has finished before the game is torn down.
		if(GUIManager.IsFade()) {return;}

		// stageClear empties the pools and releases the maps, models and stage BGM before MenuLoad
		// brings the menu back.
		GameMain.stageClear();
		GUIManager.SetActive(GUIManager.KIND.FACE, false);

		MenuLoad();
		GUIManager.SetActive(GUIManager.KIND.BG, true);

		// The stage BGM is stopped with a 1.0 fade argument, and then the menu track starts.
		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 1.0f);
		SoundMan.PlayBGM("brg_bgm_mnu");

		// The fade-in runs while STAGE_SELECT_00 brings the list in.
		GUIManager.FadeIn();

		// 戻るとメニューを開き直す
		m_PrevStartState = STATE.SETUP_START00;
		ReqState(STATE.STAGE_SELECT_00);
	}

	/***************************************************************************/
	/*      ヘルプ                                                             */
	/***************************************************************************/

	// ヘルプ項目一覧（画像なし）を開く
	private void ExecHelpPage00()
	{
		// 文字とページ画像
		GUIManager.UpdateHelpPage();
		GUIManager.SetMoveUI(GUIManager.KIND.HELPPAGE, TweenMover.STATE.BRINGIN);
		ReqState(STATE.HELPPAGE01);
	}

	// 項目の選択
	private void ExecHelpPage01()
	{
		// Buttons are named with two digits from "{0:D2}", so i = 3 checks "Help03". The first
		// pressed button wins and returns.
		for(int i = 0; i < GUIManager.HelpMax; i++)
		{
			if(GUIManager.IsButtonPressed("Help" + string.Format("{0:D2}", i)))
			{
				m_HelpPageIndex = i;
				GUIManager.SetMoveUI(GUIManager.KIND.HELPPAGE, TweenMover.STATE.DISMISS);
				SoundMan.PlaySE("brg_se_ok");
				ReqState(STATE.HELP00);
				return;
			}
		}

		if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.HELPPAGE, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			// HELPPAGE02 waits for the slide to end before releasing textures and returning.
			ReqState(STATE.HELPPAGE02);
		}
	}

	// ヘルプを閉じる
	private void ExecHelpPage02()
	{
		if(GUIManager.IsMoveUI(GUIManager.KIND.HELPPAGE)) {return;}
		// The help textures are released only after the panel has stopped moving, since it shows
		// them until then.
		GUIManager.ReleaseHelpTex();
		ReqReturnPrev();
	}

	// ヘルプページ（画像つき）を開く
	private void ExecHelp00()
	{
		// Any index outside 0 to HelpMax-1 falls back to page 0.
		if(m_HelpPageIndex < 0 || m_HelpPageIndex >= GUIManager.HelpMax)
		{
			m_HelpPageIndex = 0;
		}
		GUIManager.UpdateHelpPage();
		GUIManager.SetMoveUI(GUIManager.KIND.HELP, TweenMover.STATE.BRINGIN);
		GUIManager.ApplyHelpPage(0, m_HelpPageIndex);
		// チュートリアル用の戻るボタンは出さない
		GUIManager.UpdateTutHelpArrow(true);
		ReqState(STATE.HELP01);
	}

	// ページ送り
	private void ExecHelp01()
	{
		// While a page is turning, input waits, so one swipe turns only one page.
		if(GUIManager.IsMoveHelpPage()) {return;}

		// Right arrow, or the finger swept to the left: next page, wrapping to the first.
		if(GUIManager.IsButtonPressed("ArrRight") || GUIManager.IsLeftToRightSwipe())
		{
			GUIManager.ClearSwipe();
			// Example: with HelpMax 8 on page 7, next = 8 wraps to 0.
			int next = m_HelpPageIndex + 1;
			if(next >= GUIManager.HelpMax) next = 0;
			GUIManager.RightHelpPage(m_HelpPageIndex, next);
			m_HelpPageIndex = next;
			SoundMan.PlaySE("brg_se_ok");
		}
		// Left arrow, or the finger swept to the right: previous page, wrapping to the last.
		else if(GUIManager.IsButtonPressed("ArrLeft") || GUIManager.IsRightToLeftSwipe())
		{
			GUIManager.ClearSwipe();
			int prev = m_HelpPageIndex - 1;
			// From page 0, prev becomes HelpMax - 1, the last page.
			if(prev < 0) prev = GUIManager.HelpMax - 1;
			GUIManager.LeftHelpPage(m_HelpPageIndex, prev);
			m_HelpPageIndex = prev;
			SoundMan.PlaySE("brg_se_ok");
		}
		else if(GUIManager.IsBackButton())
		{
			GUIManager.SetMoveUI(GUIManager.KIND.HELP, TweenMover.STATE.DISMISS);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.HELP02);
		}
	}

	// 項目一覧へ戻る
	private void ExecHelp02()
	{
		// Returns to the list once the page view has slid out.
		if(GUIManager.IsMoveUI(GUIManager.KIND.HELP)) {return;}
		ReqState(STATE.HELPPAGE00);
	}

	// 初回ゲーム前のヘルプ（GAME_START_CHECK が文字、画像、フェードインを済ませている）
	private void ExecTutHelp00()
	{
		// The first-game help always starts at page 0.
		m_HelpPageIndex = 0;
		GUIManager.SetMoveUI(GUIManager.KIND.HELP, TweenMover.STATE.BRINGIN);
		GUIManager.ApplyHelpPage(1, m_HelpPageIndex);
		// 最初のページでは戻れない
		GUIManager.UpdateTutHelpArrow(true);
		ReqState(STATE.TUT_HELP01);
	}

	// ページ送り、最後のページの先はゲーム開始
	private void ExecTutHelp01()
	{
		// Input waits for both the fade-in left by GAME_START_CHECK and any page turn.
		if(GUIManager.IsFade()) {return;}
		if(GUIManager.IsMoveHelpPage()) {return;}

		if(GUIManager.IsButtonPressed("ArrRight") || GUIManager.IsLeftToRightSwipe())
		{
			GUIManager.ClearSwipe();
			SoundMan.PlaySE("brg_se_ok");
			// On the last page the tap does not turn the page: the help slides out, the screen
			// fades out, and TUT_HELP02 waits for the fade.
			if(m_HelpPageIndex + 1 < GUIManager.HelpMax)
			{
				GUIManager.RightHelpPage(m_HelpPageIndex, m_HelpPageIndex + 1);
				m_HelpPageIndex++;
				// Its argument tells whether the page is the first one; after moving forward it
				// never is.
				GUIManager.UpdateTutHelpArrow(false);
			}
			else
			{
				GUIManager.SetMoveUI(GUIManager.KIND.HELP, TweenMover.STATE.DISMISS);
				GUIManager.FadeOut();
				ReqState(STATE.TUT_HELP02);
			}
		}
		else if(GUIManager.IsButtonPressed("TutBackPanel") || GUIManager.IsButtonPressed("ArrLeft")
			 || GUIManager.IsRightToLeftSwipe() || GUIManager.IsBackButton())
		{
			GUIManager.ClearSwipe();
			if(m_HelpPageIndex > 0)
			{
				GUIManager.LeftHelpPage(m_HelpPageIndex, m_HelpPageIndex - 1);
				m_HelpPageIndex--;
				GUIManager.UpdateTutHelpArrow(m_HelpPageIndex == 0);
				SoundMan.PlaySE("brg_se_ok");
			}
			else
			{
				// On page 0, back only plays the cancel sound; the first-game help is left only by
				// going past its last page.
				SoundMan.PlaySE("brg_se_cancel");
			}
		}
	}

	// フェードアウトを待ってゲームへ（GAME_READY00 がヘルプ画像を解放する）
	private void ExecTutHelp02()
	{
		if(GUIManager.IsFade()) {return;}
		GUIManager.SetActive(GUIManager.KIND.HELP, false);
		ReqState(STATE.GAME_READY00);
	}

	/***************************************************************************/
	/*      格納庫ダイアログ（DIALOG_CUSTOM の各種類）                         */
	/***************************************************************************/

	// The state of every custom dialog: the hangar choice from the menu or the stage cover,
	// and the purchase / equip / remove / downgrade dialogs of the hangar lists.
	private void ExecSelectHangar()
	{
		// 閉じアニメが終わったら次へ
		if(m_SelectHangarNext != STATE.NONE)
		{
			// Waits for the close animation, then hides the dialog. m_SelectHangarNext is reset
			// before ReqState, so that entering this state again reads input instead of leaving.
			if(GUIManager.IsMoveDialogCustom()) {return;}
			GUIManager.SetActive(GUIManager.KIND.DIALOG_CUSTOM, false);
			STATE next = m_SelectHangarNext;
			m_SelectHangarNext = STATE.NONE;
			ReqState(next);
			return;
		}
		// 開きアニメ中、メッセージダイアログ表示中は待つ
		if(GUIManager.IsMoveDialogCustom()) {return;}
		if(!IsDialogEnd()) {return;}

		switch(GUIManager.GetCstmDialogKind())
		{
		case GUIManager.CSTMDIALOG_KIND.SELECT_HUNGER:
			ExecSelectHangarMenu();
			break;
		case GUIManager.CSTMDIALOG_KIND.CANNON_CREATE:
			ExecSelectHangarCreate();
			break;
		case GUIManager.CSTMDIALOG_KIND.CANNON_BUY:
			ExecSelectHangarCannonBuy();
			break;
		case GUIManager.CSTMDIALOG_KIND.CANNON_REMOVE:
			ExecSelectHangarRemove();
			break;
		case GUIManager.CSTMDIALOG_KIND.PARTS_BUY:
			ExecSelectHangarPartsBuy();
			break;
		case GUIManager.CSTMDIALOG_KIND.PARTS_DOWNGRADE:
			ExecSelectHangarDownGrade();
			break;
		default:
			// お知らせのみ（装着、コスト不足など）
			ExecSelectHangarMessage();
			break;
		}
	}

	// ダイアログを閉じ、閉じ終わったら next へ
	private void CloseSelectHangar(STATE next)
	{
		// CloseDialogCustom(true) starts the closing animation; the state change waits in
		// m_SelectHangarNext until ExecSelectHangar sees the animation end.
		GUIManager.CloseDialogCustom(true);
		m_SelectHangarNext = next;
	}

	// 格納庫の選択：キャノン変更かパーツ変更か
	private void ExecSelectHangarMenu()
	{
		int select = -1;
		if(GUIManager.IsButtonPressed("Btn0"))
		{
			select = 0;		// キャノン変更
		}
		else if(GUIManager.IsButtonPressed("Btn1"))
		{
			select = 1;		// パーツ変更
		}

		if(select >= 0)
		{
			// The hangar's hints (CheckTutorial at HUNGER02) look at the choice.
			m_isCustomParts = select;
			// 呼び出し元の画面を下げて格納庫を出す
			if(m_PrevStartState == STATE.STAGE_SELECT_04)
			{
				GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_COVER, TweenMover.STATE.DISMISS);
			}
			else if(m_PrevStartState == STATE.SETUP01 || m_PrevStartState == STATE.SETUP_SELECT_02)
			{
				GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.DISMISS);
			}
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.BRINGIN);
			SoundMan.PlaySE("brg_se_ok");
			// The hangar panel is already sliding in; HUNGER00 is entered once the dialog has
			// closed.
			CloseSelectHangar(STATE.HUNGER00);
			return;
		}

		if(GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			// Back closes to the saved caller, such as STAGE_SELECT_04 or a menu state.
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 大砲の新規作成（素材を使う）
	private void ExecSelectHangarCreate()
	{
		if(GUIManager.IsButtonPressed("CreatePanel"))
		{
			// A false result keeps the dialog open and shows the no-material message.
			if(GUIManager.AddCannonLab(m_SelectCannonType, m_SelectCannonLevel))
			{
				// Created: the dialog turns into the purchase with honey.
				GUIManager.UpdateDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_BUY);
				GUIManager.UpdateCstmDialog(m_SelectCannonType, m_SelectCannonLevel);
				GUIManager.UpdateHungerDateString(0);
				SoundMan.PlaySE("brg_se_ok");
			}
			else
			{
				SoundMan.PlaySE("brg_se_cancel");
				ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_MATERIAL"));
			}
			return;
		}
		// The material and shop checks run only when CreatePanel was not pressed; each returns
		// true when it took the tap.
		if(CheckSelectHangarBuyMat()) {return;}
		if(CheckSelectHangarShop()) {return;}

		if(GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 大砲の購入（ハチミツ）と装着
	private void ExecSelectHangarCannonBuy()
	{
		if(GUIManager.IsButtonPressed("BuyPanel"))
		{
			// On success the dialog stays open as CANNON_BUY and is redrawn, so equipping can
			// follow in the same dialog.
			if(GUIManager.AddCannonLab(m_SelectCannonType, m_SelectCannonLevel))
			{
				// 在庫が増えたので装着ボタンが出る
				GUIManager.UpdateCstmDialog(m_SelectCannonType, m_SelectCannonLevel);
				GUIManager.UpdateHunger(Data.GetHoneyCount());
				GUIManager.UpdateHungerDateString(0);
				SoundMan.PlaySE("brg_se_ok");
			}
			else
			{
				SoundMan.PlaySE("brg_se_cancel");
				ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_HONEY"));
			}
			return;
		}
		if(GUIManager.IsButtonPressed("EquipPanel"))
		{
			// Equipping in the purchase dialog follows the same checks as the list's equip.
			EquipSelectHangarCannon();
			return;
		}
		if(CheckSelectHangarShop()) {return;}

		if(GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 買った大砲を選んでいる筒に装着（HANGAR_LISTCANNON01 の装着と同じ）
	private void EquipSelectHangarCannon()
	{
		// 空きの在庫が無い
		if(GetEmptyCannonCount(m_SelectCannonType, m_SelectCannonLevel) <= 0)
		{
			// With no free stock of this type and level, nothing changes.
			SoundMan.PlaySE("brg_se_cancel");
			return;
		}
		// コストが足りなければお知らせに切り替え
		if(GetEmptyCannonCost(m_SelectCannonLevel) < 0)
		{
			// The dialog stays open and turns into the EMPTY_COST notice, which the default case
			// then handles as a message.
			GUIManager.UpdateDialogCustom(GUIManager.CSTMDIALOG_KIND.EMPTY_COST);
			SoundMan.PlaySE("brg_se_cancel");
			return;
		}
		// When SetCannonToParts fails, nothing is redrawn or saved.
		if(!GUIManager.SetCannonToParts(m_SelectCannonElem, m_SelectCannonType, m_SelectCannonLevel))
		{
			SoundMan.PlaySE("brg_se_cancel");
			return;
		}

		// 装着のお知らせに切り替え
		GUIManager.UpdateDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_EQUIP);
		GUIManager.UpdateCstmDialog(m_SelectCannonType, m_SelectCannonLevel);
		GUIManager.UpdateHungerCannon((int)GUIManager.m_EditType);
		GUIManager.UpdateHunger(Data.GetHoneyCount());
		GUIManager.UpdateHungerDateString(0);
		// The loadout is saved only after SetCannonToParts has succeeded.
		PlayerCannonSave();
		m_isEquipCannon = true;
		SoundMan.PlaySE("brg_se_ok");
	}

	// 筒の大砲を外す確認
	private void ExecSelectHangarRemove()
	{
		if(GUIManager.IsButtonPressed("LeftSwitch"))
		{
			// 筒を空にする
			GUIManager.SetCannonToParts(m_SelectCannonElem, (int)PlayerShots.None, 0);
			// The barrel is emptied with PlayerShots.None and level 0, then the views are redrawn
			// and the loadout saved before the dialog closes.
			GUIManager.UpdateHungerCannon((int)GUIManager.m_EditType);
			GUIManager.UpdateHunger(Data.GetHoneyCount());
			GUIManager.UpdateHungerDateString(0);
			PlayerCannonSave();
			SoundMan.PlaySE("brg_se_ok");
			CloseSelectHangar(m_PrevStartState);
		}
		else if(GUIManager.IsButtonPressed("RightSwitch") || GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 未所持パーツの購入（HANGAR_LISTPARTS01 で選んだタイプとレベル）
	private void ExecSelectHangarPartsBuy()
	{
		if(GUIManager.IsButtonPressed("BuyPanel"))
		{
			// BuyParts takes the current honey count; when it returns false, the no-honey message
			// is shown and the dialog stays open.
			if(GUIManager.BuyParts(Data.GetHoneyCount(), m_SelectPartsType, m_SelectPartLevel))
			{
				GUIManager.UpdateHunger(Data.GetHoneyCount());
				GUIManager.UpdateHungerDateString(1);
				SoundMan.PlaySE("brg_se_ok");
				CloseSelectHangar(m_PrevStartState);
			}
			else
			{
				SoundMan.PlaySE("brg_se_cancel");
				ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_HONEY"));
			}
			return;
		}
		if(CheckSelectHangarShop()) {return;}

		if(GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 安いパーツへの変更の確認
	private void ExecSelectHangarDownGrade()
	{
		if(GUIManager.IsButtonPressed("LeftSwitch"))
		{
			SoundMan.PlaySE("brg_se_ok");
			// HANGAR_LISTPARTS01 chose the part and kept the barrels; LISTPARTS03 puts it on.
			CloseSelectHangar(STATE.HANGAR_LISTPARTS03);
		}
		else if(GUIManager.IsButtonPressed("RightSwitch") || GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_cancel");
			// Both the right switch and back cancel the change and close to the saved caller.
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// お知らせ：タップか戻るで閉じる
	private void ExecSelectHangarMessage()
	{
		if(CheckSelectHangarBuyMat()) {return;}
		if(CheckSelectHangarShop()) {return;}

		// チュートリアルを閉じるタップでは閉じない
		if(TutorialManager.isPlay()) {return;}
		// Input.GetButtonUp("Fire1") is true on a release anywhere, so any tap closes the notice.
		if(Input.GetButtonUp("Fire1") || GUIManager.IsBackButton())
		{
			SoundMan.PlaySE("brg_se_ok");
			CloseSelectHangar(m_PrevStartState);
		}
	}

	// 素材の購入：確認は BUY_MAT_CHECK、その後このダイアログに戻る
	private bool CheckSelectHangarBuyMat()
	{
		// There are three buttons, BuyMatPanel0 to BuyMatPanel2; the first one pressed is handled,
		// and its index i picks matParam.buyCount[i].
		for(int i = 0; i < 3; i++)
		{
			if(!GUIManager.IsButtonPressed("BuyMatPanel" + i))
			{
				continue;
			}

			MaterialParameter matParam = ParamManager.GetMaterialParam();
			MaterialParam param = null;
			if(matParam != null)
			{
				param = matParam.GetParam(m_SelectCannonType);
			}
			// Without material data for this cannon type, the tap only plays the cancel sound but
			// still counts as handled.
			if(param == null)
			{
				SoundMan.PlaySE("brg_se_cancel");
				return true;
			}
			// 個数と値段は UpdateCstmDialog の表示と同じ
			m_BuyMatCount = matParam.buyCount[i];
			// Example: a memoryPrice of 30 and a buyCount[i] of 5 give 5 items for 150.
			m_BuyMatCost  = param.memoryPrice * matParam.buyCount[i];

			string kana    = GameStrings.GetString("CANNON_TYPE_KANA_" + m_SelectCannonType);
			string message = GameStrings.GetString("UI_DIALOG_BUY_MATERIAL");
			// string.Format fills the message in order with the type name, the count and the cost.
			ReqDialog(GUIManager.DIALOG_KIND.BUY_MATERIAL, string.Format(message, kana, m_BuyMatCount, m_BuyMatCost));
			SoundMan.PlaySE("brg_se_ok");

			// BUY_MAT_CHECK comes back here; m_PrevStartState stays this dialog's return.
			m_PrevDialogState = m_State;
			ReqState(STATE.BUY_MAT_CHECK);
			return true;
		}
		return false;
	}

	// ショップへ：閉じるとこのダイアログの呼び出し元へ戻る（SHOP02 の GOTO_PREV）
	private bool CheckSelectHangarShop()
	{
		if(!GUIManager.IsButtonPressed("ShopPanel"))
		{
			return false;
		}
		SoundMan.PlaySE("brg_se_ok");
		// m_PrevStartState is left as this dialog's caller, and SHOP02 uses it to return there.
		CloseSelectHangar(STATE.SHOP00);
		return true;
	}

	/***************************************************************************/
	/*      格納庫                                                             */
	/***************************************************************************/

	// 格納庫を開く（呼び出し側が HUNGER を BRINGIN 済み）
	private void ExecHunger00()
	{
		// 文字、コスト／予算、ハチミツ
		GUIManager.UpdateHungerStrings();
		// コスト表示と機体を格納庫の位置へ
		GUIManager.UpdateHunger(Data.GetHoneyCount());
		// 各部位と筒の大砲
		GUIManager.UpdateHungerCannon(-1);
		GUIManager.UpdateHungerPartsName(-1, -1, -1);
		ReqState(STATE.HUNGER01);
	}

	// 格納庫に戻った：変更を表示してボタン入力（HUNGER02）へ
	private void ExecHunger01()
	{
		// Entered again after the lists and dialogs: it redraws the honey, cost and cannons, but
		// not the strings and part names that HUNGER00 sets.
		GUIManager.UpdateHunger(Data.GetHoneyCount());
		GUIManager.UpdateHungerCannon(-1);
		ReqState(STATE.HUNGER02);
	}
}
