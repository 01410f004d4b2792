using UnityEngine;

/// <summary>
/// Result chain after RESULT05 (count-up, bonuses, buttons, poems, CLEAR) and the revival /
/// retry-ticket states.
/// </summary>
public partial class Main : MonoBehaviour
{
	// Seconds one result row takes to count up.
	const float ResultCountTime = 0.5f;

	// Rows on the result screen: score, honey, shot down, bomb, dead.
	const int ResultRowCount = 5;

	/***************************************************************************/
	/*      リザルト                                                           */
	/***************************************************************************/

	// リザルトの数字をカウントアップ
	private void ExecResultCountUp()
	{
		// The time stands still while a row is opening.
		if(GUIManager.IsMoveResult()) {return;}

		float prevTime = m_ResultWaitTime;
		m_ResultWaitTime += Time.deltaTime;

		// Fire1 skips to the totals.
		if(Input.GetButtonDown("Fire1"))
		{
			m_ResultWaitTime = ResultCountTime * ResultRowCount;
		}

		// Rows open one after another, each then counts up for ResultCountTime.
		if(IsResultRowStart(0, prevTime)) {GUIManager.OpenResultScore();}
		if(IsResultRowStart(1, prevTime)) {GUIManager.OpenResultHoney();}
		if(IsResultRowStart(2, prevTime)) {GUIManager.OpenResultShotDown();}
		if(IsResultRowStart(3, prevTime)) {GUIManager.OpenResultBomb();}
		if(IsResultRowStart(4, prevTime)) {GUIManager.OpenResultDead();}

		m_ResultNowScore	= GetResultRowCount(0, m_ResultScore);
		m_ResultNowHoney	= GetResultRowCount(1, m_ResultHoney);
		m_ResultNowShotDown	= GetResultRowCount(2, m_ResultShotDown);
		m_ResultNowBomb		= GetResultRowCount(3, m_ResultBomb);
		m_ResultNowDead		= GetResultRowCount(4, m_ResultDead);

		GUIManager.SetResultScore(m_ResultNowScore);
		GUIManager.SetResultHoney(m_ResultNowHoney);
		GUIManager.SetResultShotDown(m_ResultNowShotDown);
		GUIManager.SetResultBomb(m_ResultNowBomb);
		GUIManager.SetResultDead(m_ResultNowDead);

		if(m_ResultWaitTime < ResultCountTime * ResultRowCount) {return;}

		ReqState(STATE.RESULT09);
	}

	// True in the frame in which the count-up time passes the start of the row.
	private bool IsResultRowStart(int row, float prevTime)
	{
		float start = row * ResultCountTime;
		return (prevTime <= start && m_ResultWaitTime > start);
	}

	// The value the row shows at the current count-up time.
	private int GetResultRowCount(int row, int total)
	{
		float rate = (m_ResultWaitTime - row * ResultCountTime) / ResultCountTime;
		if(rate >= 1.0f)
		{
			return total;
		}
		return (int)(total * Mathf.Max(0.0f, rate));
	}

	// カウントアップ終了：クリア時のみボーナスへ
	private void ExecResult09()
	{
		if(GUIManager.IsMoveResult()) {return;}

		if(m_GameClearFlag)
		{
			ReqState(STATE.RESULT_CLEAR_BONUS);
		}
		else
		{
			ReqState(STATE.RESULT10);
		}
	}

	// クリアボーナス（ステージ初回クリアでリトライチケット）
	private void ExecResultClearBonus()
	{
		// Stage numbers are 1-based here, as for IsGetBonus and GetStageShotDown.
		if(!Data.IsStageClearBonus(m_StageNumber))
		{
			Data.SetStageClearBonus(m_StageNumber, 1);
			Data.AddRetryTicketCount(m_PresentRetryCoin);
			Data.Save();
			ReqDialog(GUIManager.DIALOG_KIND.CLEAR_BONUS, "" + m_PresentRetryCoin);
		}
		ReqState(STATE.RESULT_SCORE_BONUS);
	}

	// ハイスコアボーナス（スコアステージでボーダー以上ならパーツ）
	private void ExecResultHiscoreBonus()
	{
		// The clear bonus dialog closes first.
		if(!IsDialogEnd()) {return;}

		StageParam param = null;
		StageParameter stageParam = ParamManager.GetStageParam();
		if(stageParam != null)
		{
			// The table is 0-based.
			param = stageParam.GetParam(m_StageNumber - 1);
		}

		// Given once per stage.
		if(param != null && param.isScore && !Data.IsGetBonus(m_StageNumber) && m_ResultScore >= param.scoreBoarder)
		{
			// The bonus part is the part slot whose parameter carries the bonus name.
			PartsParameter partsParam = ParamManager.GetPartsParam();
			if(partsParam != null)
			{
				for(int i = 0; i < 4; i++)
				{
					for(int j = 0; j < PlayerFighter.PartTypeMax; j++)
					{
						for(int k = 0; k < PlayerFighter.PartLevelMax; k++)
						{
							PartsParam parts = partsParam.GetParamData((PlayerParts)i, j, k);
							if(parts != null && parts.name == param.scoreBonus)
							{
								Data.SetPlayerPartPossess(i, j, k, 1);
							}
						}
					}
				}
			}
			Data.SetGetBonus(m_StageNumber, 1);
			Data.Save();

			// The parts tutorial at RESULT11 reads m_GetPlayerPart.
			m_BonusPartsName = param.scoreBonus;
			m_GetPlayerPart = true;
			ReqDialog(GUIManager.DIALOG_KIND.SCORE_BONUS, m_BonusPartsName);
			ReqState(STATE.RESULT_SCORE_BONUSWAIT);
			return;
		}

		ReqState(STATE.RESULT_DROP_BONUSCHECK);
	}

	// ハイスコアボーナスのダイアログ待ち
	private void ExecResultHiscoreBonusWait()
	{
		if(!IsDialogEnd()) {return;}

		ReqState(STATE.RESULT_DROP_BONUSCHECK);
	}

	// ドロップボーナス（ExecResult00 で素材を加算済み）
	private void ExecResultDropBonusCheck()
	{
		if(!IsDialogEnd()) {return;}

		if(m_GetMaterial)
		{
			// Shown once per drop; the dialog takes the material number.
			m_GetMaterial = false;
			ReqDialog(GUIManager.DIALOG_KIND.DROP_BONUS, "" + m_GetMaterialId);
			ReqState(STATE.RESULT_DROP_BONUSWAIT);
			return;
		}

		ReqState(STATE.RESULT10);
	}

	// ドロップボーナスのダイアログ待ち
	private void ExecResultDropBonusWait()
	{
		if(!IsDialogEnd()) {return;}

		ReqState(STATE.RESULT10);
	}

	// ボタン受付の準備
	private void ExecResult10()
	{
		if(!IsDialogEnd()) {return;}

		// Names of the barrels that broke in ExecResult02 are put on the fighter.
		if(isBreak)
		{
			GUIManager.ResultBreakGunPoint();
		}

		ReqState(STATE.RESULT11);
	}

	// ボタン受付（ステージ選択・格納庫）
	private void ExecResult11()
	{
		if(GUIManager.IsMoveResult()) {return;}

		// The screen to open after the result is kept in m_NextState until CLEAR.
		if(GUIManager.IsButtonPressed("ToStagePanel"))
		{
			SoundMan.PlaySE("brg_se_ok");
			m_NextState = STATE.STAGE_SELECT_00;
			GUIManager.CloseResult(m_GameClearFlag);
			ReqState(STATE.RESULT13);
		}
		else if(GUIManager.IsButtonPressed("ToHangarPanel") && Data.IsCustomizeOpen())
		{
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.RESULT_TO_HANGAR);
		}
	}

	// 格納庫へ
	private void ExecResultToHangar()
	{
		m_NextState = STATE.HUNGER00;
		GUIManager.CloseResult(m_GameClearFlag);
		ReqState(STATE.RESULT13);
	}

	// リザルトが閉じるのを待つ
	private void ExecResult13()
	{
		if(GUIManager.IsMoveResult()) {return;}

		ReqState(STATE.RESULT_POEMCHECK00);
	}

	// 詩：チュートリアル終了（最初のリザルトで一度）
	private void ExecResultPoemCheck0()
	{
		if(!Data.IsCallEnding((int)POEM_TYPE.TUTORIAL_END) && ReqResultPoem(POEM_TYPE.TUTORIAL_END))
		{
			Data.SetCallEnding((int)POEM_TYPE.TUTORIAL_END, 1);
			ReqState(STATE.RESULT_POEMWAIT00);
			return;
		}
		ReqState(STATE.RESULT_POEMCHECK01);
	}

	// 詩：全ステージクリア（最終ステージのクリアで一度）
	private void ExecResultPoemCheck1()
	{
		if(m_GameClearFlag && m_StageNumber >= Data.MaxStage
		 && !Data.IsCallEnding((int)POEM_TYPE.STAGE_CLEAR) && ReqResultPoem(POEM_TYPE.STAGE_CLEAR))
		{
			Data.SetCallEnding((int)POEM_TYPE.STAGE_CLEAR, 1);
			ReqState(STATE.RESULT_POEMWAIT01);
			return;
		}
		ReqState(STATE.RESULT_POEMCHECK02);
	}

	// 詩：パーツコンプリート（全パーツ所持で一度、PoemManager が _1 へ続ける）
	private void ExecResultPoemCheck2()
	{
		if(!Data.IsCallEnding((int)POEM_TYPE.PARTS_COMP_0))
		{
			// Every part of the 4 x PartTypeMax x PartLevelMax slots (the score screen counts 120).
			bool complete = true;
			for(int i = 0; i < 4 && complete; i++)
			{
				for(int j = 0; j < PlayerFighter.PartTypeMax && complete; j++)
				{
					for(int k = 0; k < PlayerFighter.PartLevelMax && complete; k++)
					{
						complete = Data.GetPlayerPartPossess(i, j, k);
					}
				}
			}
			if(complete && ReqResultPoem(POEM_TYPE.PARTS_COMP_0))
			{
				Data.SetCallEnding((int)POEM_TYPE.PARTS_COMP_0, 1);
				ReqState(STATE.RESULT_POEMWAIT02);
				return;
			}
		}
		ReqState(STATE.CLEAR);
	}

	// 詩の終了待ち
	private void ExecResultPoemWait0()
	{
		if(PoemManager.IsPlay()) {return;}

		ReqState(STATE.RESULT_POEMCHECK01);
	}

	private void ExecResultPoemWait1()
	{
		if(PoemManager.IsPlay()) {return;}

		ReqState(STATE.RESULT_POEMCHECK02);
	}

	private void ExecResultPoemWait2()
	{
		if(PoemManager.IsPlay()) {return;}

		ReqState(STATE.CLEAR);
	}

	// Starts a poem only when its entry exists, so one without text is not recorded as shown.
	private bool ReqResultPoem(POEM_TYPE type)
	{
		PoemParameter param = ParamManager.GetPoemParam();
		if(param == null || param.GetParam((int)type) == null)
		{
			return false;
		}
		return PoemManager.SetPlayPoem(type);
	}

	// リザルト片付け：次の画面へ
	private void ExecClear()
	{
		// The fighter leaves the result locator before the result is hidden.
		if(m_NextState == STATE.HUNGER00)
		{
			// UpdateHunger also moves the fighter to the hangar locator.
			GUIManager.UpdateHunger(Data.GetHoneyCount());
		}
		else
		{
			GameMain.setPlayerModelToLocater(GUIManager.PLAYER_LOCATOR.SETUP);
		}

		// Barrel names from ResultBreakGunPoint are removed.
		GameObject locator = GUIManager.GetPlayerLocator(GUIManager.PLAYER_LOCATOR.RESULT);
		if(locator != null)
		{
			for(int i = locator.transform.GetChildCount() - 1; i >= 0; i--)
			{
				Transform child = locator.transform.GetChild(i);
				if(child.FindChild("NameFont") != null)
				{
					Destroy(child.gameObject);
				}
			}
		}

		// Broken barrels become empty and the cannons are saved.
		ResultGunBarrelsClean();

		GUIManager.SetActive(GUIManager.KIND.RESULT, false);

		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 1.0f);
		SoundMan.PlayBGM("brg_bgm_mnu");

		// Going back from the next screen leads to the menu.
		m_PrevStartState = STATE.SETUP_START00;

		if(m_NextState == STATE.HUNGER00)
		{
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.BRINGIN);
			ReqState(STATE.HUNGER00);
		}
		else
		{
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.BRINGIN);
			ReqState(STATE.STAGE_SELECT_00);
		}
		m_NextState = STATE.NONE;
	}

	/***************************************************************************/
	/*      復活・メダル                                                       */
	/***************************************************************************/

	// 復活確認（CheckRetryTicket が CONTINUE ダイアログを開いている）
	private void ExecRevival00()
	{
		if(!IsDialogEnd()) {return;}

		if(GetDialogSelect() == 0)
		{
			// A retry ticket refills the continues (RECOVERY dialog, MEDAL00); back through
			// GOTO_PREV at REVIVAL_CHECK01.
			ReqMedalStart();
			// ReqMedalStart only played the cancel sound: ask again.
			if(m_State == STATE.REVIVAL_CHECK00)
			{
				ReqState(STATE.REVIVAL_CHECK01);
			}
		}
		else
		{
			ReqState(STATE.GAME_OVER);
		}
	}

	// メダル・ショップから戻った
	private void ExecRevival01()
	{
		if(!IsDialogEnd()) {return;}

		if(Data.GetContinueCount() > 0)
		{
			ReqState(STATE.REVIVAL_CHECK02);
		}
		else
		{
			// Asks again: CONTINUE with a ticket, NON_MEDAL without.
			CheckRetryTicket();
		}
	}

	// ゲーム再開
	private void ExecRevival02()
	{
		GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), true);
		Player.respawn();
		GameMain.gamePause(default(Touch), Vector2.zero, false);
		ReqState(STATE.GAME);
	}

	// リトライチケット使用確認（RECOVERY ダイアログ）
	private void ExecMedal00()
	{
		if(!IsDialogEnd()) {return;}

		if(GetDialogSelect() == 0 && Data.GetRetryTicketCount() > 0)
		{
			// One ticket fills the continues up to ContinueMax.
			Data.AddRetryTicketCount(-1);
			Data.SetContinueCount(ContinueMax);
			Data.Save();
		}
		ReqState(STATE.MEDAL01);
	}

	// 呼び出し元へ戻る
	private void ExecMedal01()
	{
		// ReqMedalStart turned the barrel camera off.
		GUIManager.SetActiveBurrelCamera(true);
		ReqState(STATE.GOTO_PREV);
	}

	// チケットなし（NON_MEDAL ダイアログ）
	private void ExecNonMedal00()
	{
		if(!IsDialogEnd()) {return;}

		if(GetDialogSelect() == 0)
		{
			// The shop comes back through GOTO_PREV at NON_MEDAL01.
			ReqShopStart();
		}
		else
		{
			ReqState(STATE.NON_MEDAL02);
		}
	}

	// ショップから戻った
	private void ExecNonMedal01()
	{
		if(!IsDialogEnd()) {return;}

		// A ticket bought in the shop leads to the revival dialog, otherwise NON_MEDAL again.
		CheckRetryTicket();
	}

	// あきらめてゲームオーバー
	private void ExecNonMedal02()
	{
		ReqState(STATE.GAME_OVER);
	}
}
