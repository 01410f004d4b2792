/*
 * Runs the home (setup) screen, type level-ups, the in-game loop and the start of the result
 * sequence as per-state handlers of Main's state machine. Each Exec method is called while m_State
 * holds its state, polls GUIManager for fades, tweens and button presses, and moves on only by
 * calling ReqState. Fields are shared between handlers: m_PlayerType links the level-up button to
 * the confirm step, and the run counters reset in ExecGameReady01 are updated by ExecGame and then
 * totalled and saved by ExecResult00. The normal chains are SETUP_SELECT_00 to 03 back to SETUP01,
 * SETUP02 to GAME_START_CHECK to GAME_READY00/01 to GAME (or GAME_TUTORIAL00 to 04 first), and
 * RESULT00 to 05 to RESULT_COUNT_UP. CheckTutorial picks tutorial steps from the current state and
 * the completion flags kept in Data.
 */
using UnityEngine;

/// <summary>
/// 完全新規作成：ゲームのメインを取り扱うクラス
/// </summary>
public partial class Main : MonoBehaviour
{
    /**
     * Check tutorial and execute explanation.
     */
    private void CheckTutorial()
    {
        // Waits while a dialog is moving, a fade runs or a tutorial is already playing, so a new
        // tutorial never starts over an animating screen or on top of another one.
        if(GUIManager.IsMoveDialog())
        {
            return;
        }
        if(GUIManager.IsFade())
        {
            return;
        }
        if(TutorialManager.isPlay())
        {
            return;
        }

        // Most cases pair "this step not finished" with "an earlier step finished", which chains
        // the tutorials across screens in order; in an else-if chain only the first eligible step
        // is started in a pass.
        switch(m_State)
        {
            //TUT_STATE.WELCOME
            case STATE.SETUP01:
            // The first setup screen and the post-selection setup screen share the welcome
            // tutorial, so it appears on whichever is reached first.
            case STATE.SETUP_SELECT_02:
                if(!Data.GetTutorialEnd((int)TUT_STATE.WELCOME))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.WELCOME);
                }
                break;

            //TUT_STATE.STAGE_LAYER_INFO
            case STATE.STAGE_SELECT_02:
                if(!Data.GetTutorialEnd((int)TUT_STATE.STAGE_LAYER_INFO))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.STAGE_LAYER_INFO);
                }
                break;

            //TUT_STATE.STAGE_COVER_INFO
            //TUT_STATE.GET_MATERIAL
            //TUT_STATE.STAGE_COVER_01 - 24
            case STATE.STAGE_SELECT_04:
                // GET_MATERIAL is only reachable once STAGE_COVER_INFO is already finished and the
                // result-screen RESULT_HAND step has been seen.
                if(!Data.GetTutorialEnd((int)TUT_STATE.STAGE_COVER_INFO))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.STAGE_COVER_INFO);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.GET_MATERIAL) && Data.GetTutorialEnd((int)TUT_STATE.RESULT_HAND))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.GET_MATERIAL);
                }

                // Covers 0 to 23 unlock per block of ten stages: cover i qualifies when the stage
                // number exceeds (i + 1) * 10. With stage 25, i = 0 (25 > 10) and i = 1 (25 > 20)
                // qualify, i = 2 (25 > 30) does not. This loop runs even after one of the calls
                // above, so several PlayTutorial calls can happen in one pass.
                for(int i = 0;i <= 23;i++)
                {
                    if(Data.GetStageNumber() > (i + 1) * 10)
                    {
                        if(!Data.GetTutorialEnd((int)TUT_STATE.STAGE_COVER_01 + i))
                        {
                            TutorialManager.PlayTutorial(TUT_STATE.STAGE_COVER_01 + i);
                        }
                    }
                }
                break;


            //TUT_STATE.RESULT_HAND
            //TUT_STATE.GET_3MATERIAL
            //TUT_STATE.GET_PARTS
            //TUT_STATE.RESULT_BREAK
            case STATE.RESULT11:
                // RESULT_HAND is not offered when the run ended through the game-over GUI flag;
                // the other result tutorials are then checked instead.
                if(!Data.GetTutorialEnd((int)TUT_STATE.RESULT_HAND) && !m_GUIGameOverFlag)
                {
                    TutorialManager.PlayTutorial(TUT_STATE.RESULT_HAND);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.GET_3MATERIAL) && Data.GetMaterialCount(0) >= 3)
                {
                    // Material index 0 reaching three is the same threshold that LAB02 uses for
                    // CANNON_CREATE.
                    TutorialManager.PlayTutorial(TUT_STATE.GET_3MATERIAL);
                }
                else if(m_GetPlayerPart)
                {
                    // The part-obtained flag is consumed here whether or not GET_PARTS has already
                    // finished, so it only affects this one result screen; it is reached only when
                    // the two branches above did not apply.
                    m_GetPlayerPart = false;
                    if(!Data.GetTutorialEnd((int)TUT_STATE.GET_PARTS))
                    {
                        TutorialManager.PlayTutorial(TUT_STATE.GET_PARTS);
                    }
                }
                else
                {
                    // isBreak is set by ExecResult02 from the result screen's barrel-break check
                    // before this state is reached.
                    if(isBreak)
                    {
                        if(!Data.GetTutorialEnd((int)TUT_STATE.RESULT_BREAK))
                        {
                            TutorialManager.PlayTutorial(TUT_STATE.RESULT_BREAK);
                        }
                    }
                }
                break;

            //TUT_STATE.GOTO_HANGAR_2
            //TUT_STATE.GOTO_HANGAR_5
            //TUT_STATE.CANNON_RESET
            //TUT_STATE.NEW_STAGE
            case STATE.HUNGER02:
                // m_isCustomParts chooses the branch: 1 leads on into the parts hangar steps, 0
                // into the cannon steps, each only after its matching hand dialog tutorial ended.
                if(!Data.GetTutorialEnd((int)TUT_STATE.GOTO_HANGAR_2) && Data.GetTutorialEnd((int)TUT_STATE.PARTS_HAND_DIALOG) && m_isCustomParts == 1)
                {
                    TutorialManager.PlayTutorial(TUT_STATE.GOTO_HANGAR_2);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.GOTO_HANGAR_5) && Data.GetTutorialEnd((int)TUT_STATE.CANON_HAND_DIALOG) && m_isCustomParts == 0)
                {
                    TutorialManager.PlayTutorial(TUT_STATE.GOTO_HANGAR_5);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.CANNON_RESET) && Data.GetTutorialEnd((int)TUT_STATE.CANNON_EQUIP))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CANNON_RESET);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.NEW_STAGE) && Data.GetTutorialEnd((int)TUT_STATE.NGH_PTS))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.NEW_STAGE);
                }
                break;

            //TUT_STATE.PARTS_SET
            case STATE.HANGAR_LISTPARTS01:
                if(!Data.GetTutorialEnd((int)TUT_STATE.PARTS_SET) && Data.GetTutorialEnd((int)TUT_STATE.GOTO_HANGAR_2))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.PARTS_SET);
                }
                break;

            //TUT_STATE.CHANGE_CANON
            //TUT_STATE.CHANGE_PARTS
            case STATE.HUNGER_PARTS02:
                // These are two separate ifs rather than an else-if chain, so both CHANGE_CANON
                // and CHANGE_PARTS can be requested in the same pass.
                if(!Data.GetTutorialEnd((int)TUT_STATE.CHANGE_CANON))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CHANGE_CANON);
                }
                if(Data.GetTutorialEnd((int)TUT_STATE.PARTS_CUSTOM) && !Data.GetTutorialEnd((int)TUT_STATE.CHANGE_PARTS))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CHANGE_PARTS);
                }
                break;

            //TUT_STATE.CANNON_CREATE
            case STATE.LAB02:
                if(!Data.GetTutorialEnd((int)TUT_STATE.CANNON_CREATE) && Data.GetMaterialCount(0) >= 3)
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CANNON_CREATE);
                }
                break;

            //TUT_STATE.CUSTOMIZE_0
            case STATE.LABCANNON01:
                if(!Data.GetTutorialEnd((int)TUT_STATE.CUSTOMIZE_0))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CUSTOMIZE_0);
                }
                break;


            //TUT_STATE.CANON_HAND_DIALOG
            //TUT_STATE.PARTS_HAND_DIALOG
            //TUT_STATE.CHANGE_CANON
            case STATE.DIALOG_SELECT_HANGAR:
                // The hangar-select dialog offers the cannon hint after GET_3MATERIAL, the parts
                // hint after GET_PARTS, and CHANGE_CANON only once NGH_END has finished.
                if(!Data.GetTutorialEnd((int)TUT_STATE.CANON_HAND_DIALOG) && Data.GetTutorialEnd((int)TUT_STATE.GET_3MATERIAL))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CANON_HAND_DIALOG);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.PARTS_HAND_DIALOG) && Data.GetTutorialEnd((int)TUT_STATE.GET_PARTS))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.PARTS_HAND_DIALOG);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.CHANGE_CANON) && Data.GetTutorialEnd((int)TUT_STATE.NGH_END))
                {
               	    TutorialManager.PlayTutorial(TUT_STATE.CHANGE_CANON);
                }
                break;


            //TUT_STATE.CHANGE_CANON
            //TUT_STATE.CANNON_EQUIP
            case STATE.HANGAR_LISTCANNON01:
                if(!Data.GetTutorialEnd((int)TUT_STATE.CHANGE_CANON) && Data.GetTutorialEnd((int)TUT_STATE.CANON_HAND_DIALOG))
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CHANGE_CANON);
                }
                else if(!Data.GetTutorialEnd((int)TUT_STATE.CANNON_EQUIP) && Data.GetTutorialEnd((int)TUT_STATE.CUSTOMIZE_0) && m_isEquipCannon)
                {
                    TutorialManager.PlayTutorial(TUT_STATE.CANNON_EQUIP);
                }
                break;
        }
    }

    /***************************************************************************/
    /*      ○ゲームスタート前のセットアップ画面                               */
    /***************************************************************************/
    /**
     * STATE.SETUP.セットアップ画面。ボタンの入力や画面遷移などを処理。
     */
    private void ExecSetup01()
    {
        // Continues are refreshed from ContinueMinutes and ContinueMax and the header redrawn
        // every frame, before the guards below, so the counts stay live during fades and tweens.
        Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
        GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());
        
		GameMain.UIUpdate();
		
        // Button input is ignored while a fade, the type panel motion or the setup UI tween is
        // running, which keeps a press from starting a second transition mid-animation.
        if(GUIManager.IsFade()){return;}
        if(GUIManager.IsMoveSetupType()){return;}
        if(GUIManager.IsMoveUI(GUIManager.KIND.SETUP)){return;}
		
		if( GUIManager.IsButtonPressed("StartPanel") )
		{
			// Start, Ranking and Shop share one pattern: dismiss the setup UI, play the OK sound,
			// remember this state in m_PrevStartState so the destination can come back, then
			// request the new state.
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.STAGE_SELECT_00 );
			return;
		}
		else if( GUIManager.IsButtonPressed("HelpPanel") )
		{
			m_PrevStartState = m_State;	// ゲーム中に入れるとバグる可能性あるので一応作っておく
			GUIManager.SetActiveBurrelCamera( false );	// 見えてるので消しておく
			// The check dialog offers two choices, the help pages or the config screen, each
			// paired with the state to enter.
			ReqDialogCheckStart(
				GUIManager.KIND.SETUP,
				STATE.HELPPAGE00,
				GameStrings.GetString("UI_SELECT_HELP"),
				STATE.CONFIG00,
				GameStrings.GetString("UI_SELECT_CONFIG")
			);
			SoundMan.PlaySE( "brg_se_ok" );
			return;
		}
		else if( GUIManager.IsButtonPressed("RankingPanel") )
		{
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.SCORE00 );
			return;
		}
		else if( GUIManager.IsButtonPressed("ShopPanel") )
		{
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.SHOP00 );
			return;
		}
		else if( GUIManager.IsButtonPressed("MsgPanel") )
		{
			// The message panel hands straight over to ReqMedalStart without sound or
			// m_PrevStartState here.
			ReqMedalStart();
			return;
		}
		else if( GUIManager.IsButtonPressed("MoreGamesPanel") )
		{
			// The developer site only opens when Property.language equals Property.targetLanguage;
			// otherwise the press is consumed with no feedback.
			if(Property.language == Property.targetLanguage)
			{
				Native.goDeveloperSite();
			}
			return;
		}
		else if( GUIManager.IsButtonPressed("HungerPanel") )
		{
			// The state only changes when OpenDialogCustom reports that the hangar dialog opened;
			// on false there is no sound and the setup screen stays.
			if(GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.SELECT_HUNGER))
			{
				SoundMan.PlaySE( "brg_se_ok" );
				m_PrevStartState = m_State;
	            ReqState( STATE.DIALOG_SELECT_HANGAR );
			}
			return;
		}
    }

    // ハイブ不足
    void ExecSetUnLockNoMoney()
    {
		// Waits for the not-enough-honey dialog to close, then returns to the first setup screen.
		if (IsDialogEnd()) {
			ReqState(STATE.SETUP01);
		}
    }

    // ハイブアンロック確認ダイアログ
    void ExecSetupUnLockDialog()
    {
        if (IsDialogEnd()) {
            // Index 0 is the yes choice; any other index, including an unexpected one, is treated
            // as no.
            int selectIndex = GetDialogSelect();

            // どの項目が選ばれたか
            switch (selectIndex)
            {
            case 0: // はい
                SoundMan.PlaySE("SE_020");
                // Spends m_TypePrice honey, unlocks m_PlayerType and makes it the selected type;
                // both fields must be set before this dialog state is requested.
                Data.AddHoneyCount(-m_TypePrice);
                Data.UnLockType(m_PlayerType);
                Data.SetSelectType(m_PlayerType);
                GUIManager.UpdateSetupType();
                ReqState(STATE.SETUP01);
                break;

            default: // いいえ
                ReqState(STATE.SETUP01);
                break;
            }
        }
    }


    private void ExecSetup02()
    {
        // The header is drawn even while fading so the screen does not change under the fade.
        GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());

        // Fadeがあるので隠しておく
        if(GUIManager.IsFade())
        {
            return;
        }
        // Every menu panel is hidden before the game starts, so none of them stays on top of the
        // play screen.
        GUIManager.SetActive(GUIManager.KIND.SETUP, false);
        GUIManager.SetActive(GUIManager.KIND.STAGESELECT_LIST, false);
        GUIManager.SetActive(GUIManager.KIND.STAGESELECT_COVER, false);
        GUIManager.SetActive(GUIManager.KIND.HUNGER, false);
        GUIManager.SetActive(GUIManager.KIND.LAB, false);
        GUIManager.SetActive(GUIManager.KIND.DIALOG_CHECK, false);
        GUIManager.SetActive(GUIManager.KIND.DIALOG_CUSTOM, false);
        GUIManager.SetActive(GUIManager.KIND.LIST_CANNON, false);
        GUIManager.SetActive(GUIManager.KIND.LIST_PARTS, false);
        GUIManager.SetActive(GUIManager.KIND.CONFIG, false);
        GUIManager.SetActive(GUIManager.KIND.HELP, false);
        GUIManager.SetActive(GUIManager.KIND.HELPPAGE, false);
        GUIManager.SetActive(GUIManager.KIND.SCORE, false);
        
        ReqState(STATE.GAME_START_CHECK);
    }

    private void ExecGameStartCheck()
    {
        // When Data reports the first-run tutorial, the game is routed through the help pages
        // (TUT_HELP00) instead of starting directly.
        if(Data.GetTutorial())
        {
            m_TutorialFlag = true;
            Data.SetTutorial();
            GUIManager.FadeIn();
            GUIManager.UpdateHelpPage();
            ReqState(STATE.TUT_HELP00);
        }
        else
        {
            ReqState(STATE.GAME_READY00);
        }
    }

    private void ExecSetupSelect00()
    {
        if(GUIManager.IsMoveSetupType()){return;}
        // Opens the type panel and the account panel; the account panel receives the next level-up
        // price, or -1 when none exists.
        GUIManager.OpenSetupType(m_SetupPlayer,m_SetupPlayerPreFix,Data.GetTypeLevel( m_PlayerType ));
		GUIManager.OpenSetupAccount( m_PlayerType, GetLevelUpCost( m_PlayerType ));
		ReqState( STATE.SETUP_SELECT_01 );
    }

    private void ExecSetupSelect01()
    {
        // Stays here until the type panel's opening motion has finished, then accepts input in
        // SETUP_SELECT_02.
        if(GUIManager.IsSetupType(m_SetupPlayer,m_SetupPlayerPreFix)){return;}
        ReqState( STATE.SETUP_SELECT_02 );
    }

    public int GetLevelUpCost( TYPE type )
    {
        // Returns the honey price of the TypeParam entry for this type at the next level, or -1
        // when the type is at L5 or no entry matches. For a type at L2 the scan looks for an entry
        // with level L3 and returns its priceHoney. The first matching entry wins.
        LEVEL level = Data.GetTypeLevel( type );

        if( level == LEVEL.L5 ) return -1;

        foreach( TypeParameter param in TypeParam )
        {
            if( param.type == type && param.level == level + 1 )
            {
                return param.priceHoney;
            }
        }
        return -1;
    }

    private void ExecSetupSelect02()
    {
    	// Same header refresh as ExecSetup01, but this state has no fade or tween guards and adds
    	// the Info, LevelUp and type-select buttons.
    	Data.UpdateContinueCount(ContinueMinutes, ContinueMax);
        GUIManager.UpdateSetup(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetLastTime(), Data.GetHoneyCount());
        
		GameMain.UIUpdate();
		
		if(GUIManager.IsButtonPressed("StartPanel"))
		{
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.STAGE_SELECT_00 );
			return;
		}
		else if(GUIManager.IsButtonPressed("HelpPanel"))
		{
			m_PrevStartState = m_State; // ゲーム中に入れるとバグる可能性あるので一応作っておく
			ReqDialogCheckStart(
				GUIManager.KIND.SETUP,
				STATE.HELPPAGE00,
				GameStrings.GetString("UI_SELECT_HELP"),
				STATE.CONFIG00,
				GameStrings.GetString("UI_SELECT_CONFIG")
			);
			SoundMan.PlaySE( "brg_se_ok" );
			return;
		}
		else if(GUIManager.IsButtonPressed("InfoPanel"))
		{
			// Info dismisses the setup UI and hands over to ReqInfoStart with no sound and no
			// m_PrevStartState.
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			ReqInfoStart();
			return;
		}
		else if(GUIManager.IsButtonPressed("ShopPanel"))
		{
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.SHOP00 );
			return;
		}
		else if( GUIManager.IsButtonPressed("MsgPanel") )
		{
			ReqMedalStart();
			return;
		}
		else if(GUIManager.IsButtonPressed("RankingPanel"))
		{
			GUIManager.SetMoveUI( GUIManager.KIND.SETUP , TweenMover.STATE.DISMISS );
			SoundMan.PlaySE( "brg_se_ok" );
			m_PrevStartState = m_State;
			ReqState( STATE.SCORE00 );
			return;
		}
		else if(GUIManager.IsButtonPressed("MoreGamesPanel"))
		{
			if(Property.language == Property.targetLanguage)
			{
            	Native.goDeveloperSite();
			}
			return;
		}
		else if(GUIManager.IsButtonPressed("HungerPanel"))
		{
			if(GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.SELECT_HUNGER))
			{
				SoundMan.PlaySE( "brg_se_ok" );
	            m_PrevStartState = m_State;
	            ReqState( STATE.DIALOG_SELECT_HANGAR );
        	}
			return;
        }
		else if(GUIManager.IsButtonPressed("LevelUp")) {
			// The saved selected type is powered up; the confirm step prices m_PlayerType.
			m_PlayerType = Data.GetSelectType();
			// -1 from GetLevelUpCost means the type cannot be raised further, so only the cancel
			// sound plays and the state stays.
			int cost = GetLevelUpCost( m_PlayerType );
			if( cost == -1 )
			{
				SoundMan.PlaySE( "brg_se_cancel" );
			}
            else if(Data.GetHoneyCount() >= cost)
            {
				// With enough honey, a confirm dialog opens and SETUP_LEVEL_00 applies the
				// purchase. With 120 honey and a cost of 150 the else branch runs instead.
				SoundMan.PlaySE( "brg_se_ok" );
                ReqDialog(GUIManager.DIALOG_KIND.POWERUP_CHECK, GameStrings.GetString("HONEY_LEVEL_UP"));
                ReqState(STATE.SETUP_LEVEL_00);
            }
            else
            {
				SoundMan.PlaySE( "brg_se_ok" );
                // The not-enough-honey message leads to SETUP_LEVEL_NO_MONEY_DIALOG, which returns
                // here once the dialog closes.
                ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_HONEY"));
                ReqState(STATE.SETUP_LEVEL_NO_MONEY_DIALOG);
            }
            return;
        }
        
		else if( GUIManager.IsButtonPressed("selectA") || GUIManager.IsButtonPressed("selectB") || GUIManager.IsButtonPressed("selectC") ) {
			// Choosing a type closes the type and account panels; SETUP_SELECT_03 reopens the type
			// list after the closing motion.
			SoundMan.PlaySE( "brg_se_cancel" );
			GUIManager.CloseSetupType( m_SetupPlayer, m_SetupPlayerPreFix, Data.GetTypeLevel( m_PlayerType ));
            GUIManager.CloseSetupAccount();
            ReqState( STATE.SETUP_SELECT_03 );
		}
    }

    private void ExecSetLevelNoMoney()
    {
        if (IsDialogEnd())
        {
            // Returns to the post-selection setup screen after the message is closed.
            ReqState(STATE.SETUP_SELECT_02);
        }
    }

    private void OpenSetupList( GameObject player, TYPE type )
    {
        // The given type's button is sent back and the other two are opened; a type outside A, B
        // and C opens none of the three.
        GUIManager.UpdateSetupType();
        GUIManager.OpenSetupFighter(player);
        GUIManager.OpenSetupStatus(player);
        if( type == TYPE.A )
        {
            GUIManager.BackSetupTypeA();
            GUIManager.OpenSetupTypeB();
            GUIManager.OpenSetupTypeC();
        }
        if( type == TYPE.B )
        {
            GUIManager.BackSetupTypeB();
            GUIManager.OpenSetupTypeA();
            GUIManager.OpenSetupTypeC();
        }
        if( type == TYPE.C )
        {
            GUIManager.BackSetupTypeC();
            GUIManager.OpenSetupTypeA();
            GUIManager.OpenSetupTypeB();
        }
    }

    private void ExecSetupSelect03()
    {
        // Waits for the type panel's closing motion before rebuilding the list and returning to
        // SETUP01.
        if( GUIManager.IsSetupType(m_SetupPlayer,m_SetupPlayerPreFix) ){return;}
        OpenSetupList( m_SetupPlayer, m_PlayerType );
        ReqState( STATE.SETUP01 );
    }

    private void ExecSetupLevel00()
    {
        if( IsDialogEnd() )
        {
            // Cost and level are read before the change, so both describe the purchase being
            // confirmed.
            int cost = GetLevelUpCost( m_PlayerType );
            LEVEL level = Data.GetTypeLevel( m_PlayerType );

            if( GetDialogSelect() == 0 )
            {
				SoundMan.PlaySE( "SE_019" );
                // On yes with a type at L2 costing 150: honey drops by 150, the level becomes L3,
                // the account panel shows the L4 price (or -1 at L5) and the shot display moves to
                // L3 and L4.
                Data.AddHoneyCount( -cost );

                Data.SetTypeLevel( m_PlayerType, level+1 );

                GUIManager.UpdateAccountLevel( m_PlayerType, GetLevelUpCost( m_PlayerType ));
                GUIManager.UpdateSetupShot( m_SetupPlayer, level+1, level+2 );
            }
            // Either answer returns to SETUP_SELECT_02 once the dialog has ended.
            ReqState( STATE.SETUP_SELECT_02 );
        }
    }

    /***************************************************************************/
    /*      ○ゲーム部分                                                       */
    /***************************************************************************/
    /**
     * STATE.GAME_READY00. ゲームの初期化を行う
     */
    private void ExecGameReady00()
    {
        // Releases menu and tutorial resources, help textures and edit parts and collects garbage
        // before the stage loads, then stops the BGM and copies the stage number to GameMain.
        MenuRelease();
        TutorialRelease();
        GUIManager.ReleaseHelpTex();
        GUIManager.ClearEditParts();
        Common.GarbageCollection();
        SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 1.0f);
        GameMain.stageNum = Data.GetStageNumber();
        ReqState(STATE.GAME_READY01);
    }

    /**
     * STATE.GAME_READY01. ゲームの初期化を行う
     */
    private void ExecGameReady01()
    {
        GUIManager.SetActive(GUIManager.KIND.FACE, true);
        GUIManager.SetActive(GUIManager.KIND.CMN_BLACK_PANEL, false);

        // Clears the face's item-obtained marker for this stage; index is stage number minus one.
        GUIManager.UpdateFaceGetItem(m_StageNumber - 1, false);

        GUIManager.SetControllerActive(true);

        // プレイヤー選択
        TYPE type = Data.GetSelectType();
        // The player fighter is built from the type saved as selected in Data and that type's
        // level.
        setPlayerFighterLevel(type, Data.GetTypeLevel(type));

        // ドロップ率の計算
        GameMain.dropPartProbability = 0.0f;
        GameMain.dropPart = false;
        GameMain.dropPartNum = 0;
        if(!m_PlayDemo)
        {
            MaterialParam param = ParamManager.GetStageMaterial(m_StageNumber - 1);
            if (param != null)
            {
                // dropPer is a percentage, e.g. 25 becomes 0.25.
                GameMain.dropPartProbability = param.dropPer / 100.0f;

                // 初回プレイは100%落とす
                if(m_StageNumber <= 3)
                {
                    // For stages 1 to 3 whose next stage is not yet open, the drop becomes
                    // certain, so a first clear always yields material.
                    if(!Data.IsStageOpen(m_StageNumber + 1))
                    {
                        GameMain.dropPartProbability = 1.0f;
                    }
                }
                GameMain.dropPart = false;
                // dropPartNum is the stage material id; dropPart itself is set true later by the
                // game when the part actually drops.
                GameMain.dropPartNum = (int)param.id;
            }
        }
        dropItem = false;

        m_GetPlayerPart = false;

        Touch touch = new Touch();
        if(!m_PlayDemo)
        {
            GameMain.gameStart(m_StageNumber);
            // Poems play only for stages 1 to 10; (n - 1) % 10 maps stage 1 to 0 and stage 10 to
            // 9.
            if (m_StageNumber > 0 && m_StageNumber <= 10)
            {
				PoemManager.SetPlayPoem((POEM_TYPE)((m_StageNumber -1) % 10 ));
            }
        }
        else
        {
            GameMain.demoStart();
        }

        // Resets every per-run counter that ExecGame and ExecResult00 read; m_StageEnemyCount
        // becomes the divisor for the shoot-down percentage.
        score = 0;
        honey = 0;
        killEnemys = 0;
        stageEnemyCount = 0;
        dropItem = false;
        m_GameClearFlag = false;
        m_GUIGameOverFlag = false;
        m_UseBombCount = 0;
        m_DeadCount = 0;
        m_StageEnemyCount = GameMain.stageDB.enemyNum;
        m_GetMaterialId = -1;
        m_FacePauseFlag = false;
        m_FaceBombFlag = false;
        m_PlayerDeathCount = 0;
        GUIManager.FadeIn();
        GUIManager.SetActive(GUIManager.KIND.BG, false);
        // The first in-game tutorial runs before play: poems are locked and player control
        // disabled until GAME_TUTORIAL04 undoes both.
        if(!m_PlayDemo && Data.GetTutorialGame())
        {
            PoemManager.SetLock(true);
            SetPlayerControl(false);
            ReqState(STATE.GAME_TUTORIAL00);
        }
        else
        {
            // Otherwise the game is unpaused immediately and play begins.
            GameMain.gamePause(touch, Vector2.zero, false);
            ReqState(STATE.GAME);
        }
    }

    /**
     * ReqNextで使う共通箇所
	 * almost copy to GameMain.CheckState
     */
    private void ExecReqNext()
    {
        // まだ読み込まれてなければワーニング扱い
        if(GUIManager.IsFade())
        {
            return;
        }
        // m_NonActGUIKind and m_NextState must both be set by the caller before entering this
        // state; the panel is hidden only after the fade finishes.
        GUIManager.SetActive(m_NonActGUIKind, false);
        Common.GarbageCollection();
        ReqState(m_NextState);
    }

    private void ExecGameTutorial00()
    {
        if(GUIManager.IsFade())
        {
            return;
        }
        // Draws the face HUD with the current values before opening it, so it never shows stale
        // numbers.
        GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(),false);
        GUIManager.OpenFace(GameMain.stageNum);
        ReqState(STATE.GAME_TUTORIAL01);
    }

    private void ExecGameTutorial01()
    {
        if(GUIManager.IsMoveFace())
        {
            return;
        }

        // All sound is paused before the tutorial overlay opens; GAME_TUTORIAL04 resumes it.
        SoundMan.PauseAll( true );
		SoundMan.PlaySE( "SE_020" );
        GUIManager.OpenFaceTutorial();
        ReqState(STATE.GAME_TUTORIAL02);
    }
  
    private void ExecGameTutorial02()
    {
        if(GUIManager.IsMoveFaceTutorial())
        {
            return;
        }
        // The game is paused only after the overlay's opening motion ends.
        GameMain.gamePause(default(Touch), Vector2.zero, true);
        ReqState(STATE.GAME_TUTORIAL03);
    }

    private void ExecGameTutorial03()
    {
        // Keyは使わない
        if(Input.GetButtonDown("Fire1"))
        {
			SoundMan.PlaySE( "brg_se_ok" );
            GUIManager.CloseFaceTutorial();
            ReqState(STATE.GAME_TUTORIAL04);
        }
    }

    private void ExecGameTutorial04()
    {
        if(GUIManager.IsMoveFaceTutorial())
        {
            return;
        }

        // Undoes the tutorial setup in reverse: unpause the game, resume sound, unlock poems.
        GameMain.gamePause(default(Touch), Vector2.zero, false);
        SoundMan.PauseAll( false );
        PoemManager.SetLock(false);
        ReqState(STATE.GAME);
    }

    /**
     * STATE.GAME. ゲーム中（スタートから終了）の処理を行う
     */
    private void ExecGame()
    {
        // The game simulation advances first, so the checks below see this frame's results.
        GameMain.Update();

        if(m_PlayDemo)
        {
            // In demo play, Fire1 (only on the first demo) or a clear ends the demo with a fade to
            // DEMO_RESULT; otherwise the player respawns on every death.
            if((Data.IsFirstDemo() && Input.GetButtonDown("Fire1")) || m_GameClearFlag)
            {
                m_GameClearFlag = false;
                GUIManager.FadeOut();
                ReqState(STATE.DEMO_RESULT);
            }
            else if(!Property.release && (Input.GetButtonDown("Fire3") || Input.GetKeyDown(KeyCode.F5)))
            {
                // In non-release builds Fire3 or F5 forces a clear, which the first branch handles
                // on the next frame.
                m_GameClearFlag = true;
            }
            else
            {
                if(Player.IsDeath())
                {
                    Player.respawn();
                }
            }
        }
        else
        {
            GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), false);
            GUIManager.UpdateBossGauge();

            // タイマーを増やす
            m_FaceOpenTime += Time.deltaTime;

            if(!dropItem)
            {
                // The drop marker is latched once when GameMain reports the part dropped.
                if(GameMain.dropPart)
                {
                    dropItem = true;
                    GUIManager.UpdateFaceGetItem(m_StageNumber - 1, true);
                }
            }

            if(m_FaceOpenTime >= 1.0f && !m_FaceFlag)
            {
                if(Data.GetTutorialGame())
                {
                    Data.SetTutorialGame();
                }
                else
                {
                    GUIManager.OpenFace(m_StageNumber);
                }
                m_FaceFlag = true;
            }

            // クリアしてたら
            if(m_GameClearFlag)
            {
                GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), true);
                // On clear the face is drawn in its final state and the clear sequence is
                // requested.
                ReqGameClear();
            }
            else if(!Property.release && Input.GetButtonDown("Fire3"))
            {
                m_GameClearFlag = true;
            }
            else
            {
                // プレイヤーの死亡のチェック
                if(Player.IsDeath())
                {
				    // Each death is tracked, counted for the run and costs one continue. With one
				    // continue left the count falls to 0, which is not above 0, so the game pauses
				    // and the retry ticket check runs.
				    Native.TrackPageView( "/D/" + (GameMain.stageNum + 1));	// page sub
                    m_DeadCount++;
                    m_PlayerDeathCount++;
                    Data.AddContinueCount(-1);
                    if(Data.GetContinueCount() > 0)
                    {
                        Player.respawn();
                    }
                    else
                    {
                        GameMain.gamePause(default(Touch), Vector2.zero, true);
                        CheckRetryTicket();

                        GUIManager.UpdateFace(score_, honey_, killEnemys_, Data.GetBombCount(), Data.GetContinueCount(), Data.GetRetryTicketCount(), true);
                        return;
                    }
                }

                // Pause and bomb are only accepted while the boss is alive. Escape pauses at once;
                // the on-screen buttons set a flag on push and act on release, and each return
                // ends this frame's checks.
                if(!GameMain.getBossDeath())
                {
                    if( Input.GetKeyDown( KeyCode.Escape ) )
                    {
                        m_FacePauseFlag = false;
                        UsePause();
                        return;
                    }
                    else if(GUIManager.IsButtonPush("pauseBTN"))
                    {
                        m_FacePauseFlag = true;
                        return;
                    }
                    else if(GUIManager.IsButtonPush("bombBTN"))
                    {
                        m_FaceBombFlag = true;
                        return;
                    }
                }

                if(m_FacePauseFlag)
                {
                    if(GUIManager.IsButtonRelease("pauseBTN"))
                    {
                        m_FacePauseFlag = false;
                        UsePause();
                        return;
                    }
                }
                if(m_FaceBombFlag)
                {
                    if(GUIManager.IsButtonRelease("bombBTN"))
                    {
                        m_FaceBombFlag = false;
                        UseBomb();
                        return;
                    }
                }

                if(GUIManager.IsButtonPressed("retireBTN"))
                {
                    ProcRetire();
                }
            }
        }
    }

    private void CheckRetryTicket()
    {
        // With no retry tickets the no-medal dialog opens; otherwise the revival dialog asks
        // whether to use one.
        if (Data.GetRetryTicketCount() <= 0)
        {
            ReqDialog(GUIManager.DIALOG_KIND.NON_MEDAL, GameStrings.GetString("UI_DIALOG_NON_MEDAL"));
            ReqState(STATE.NON_MEDAL00);
        }
        else
        {
            ReqDialog(GUIManager.DIALOG_KIND.REVAIVAL_CHECK, string.Empty);
            ReqState(STATE.REVIVAL_CHECK00);
        }
    }

    public void UsePause()
    {
        Touch touch = new Touch();
        // Toggles on GameMain.gamePauseFlag: resuming hides the pause background and resumes
        // sound, pausing does the reverse.
        if(GameMain.gamePauseFlag)
        {
			SoundMan.PlaySE( "brg_se_cancel" );
            GUIManager.SetPauseBG(false);
            GameMain.gamePause(touch, Vector2.zero, false);
            SoundMan.PauseAll( false );
        }
        else
        {
            SoundMan.PauseAll( true );
			SoundMan.PlaySE( "brg_se_ok" );
            GUIManager.SetPauseBG(true);
            GameMain.gamePause(touch, Vector2.zero, true);
        }
    }

    public static void UseBomb()
    {
        // A bomb needs at least one in stock and an unpaused game; while the previous bomb effect
        // is still playing the press is refused with the cancel sound.
        if(Data.GetBombCount() > 0 && !GameMain.gamePauseFlag)
        {
            // 爆弾の再使用は出来ないようにする
            if(EffectManager.isPlayBomb() == false)
            {
                m_UseBombCount++;
				SoundMan.PlaySE( "brg_se_ok" );
                // Being static, this only touches static members: the bomb count and the run's use
                // counter.
                Player.onBomb(20.0f); // 無敵時間
                Data.AddBombCount(-1);
            }
            else
            {
				SoundMan.PlaySE( "brg_se_cancel" );
            }
        }
        else
        {
			SoundMan.PlaySE( "brg_se_cancel" );
        }
    }

    // Retire
    public static void ProcRetire()
    {
        Touch touch = new Touch();

        GUIManager.SetPauseBG(false);
        // The game stays paused while sound is resumed, and the face timer is reset so the face
        // reopens in the next run.
        GameMain.gamePause(touch, Vector2.zero, true);
        SoundMan.PauseAll(false);
        // 全体共通処理
        m_FaceFlag = false;
        m_FaceOpenTime = 0;
        GUIManager.CloseFace();
        GUIManager.FadeOut();
        ReqState(STATE.STAGE_SELECT_06);
		SoundMan.PlaySE( "brg_se_ok" );
    }

    /***********************************************/
    /* ＧＡＭＥＯＶＥＲ                            */
    /***********************************************/
    private void ExecGameOver()
    {
        // Passes the run's totals to the result request as a game over.
        ReqResult(true, score_, honey_, killEnemys_, m_UseBombCount, m_DeadCount);
    }

    private void ExecResult00()
    {
        if(GUIManager.IsMoveResult())
        {
            return;
        }

        // A clear adds the run to the totals and to the spendable honey, records stage records and
        // material, then advances and saves progress.
        if(m_GameClearFlag)
        {
            Data.AddTotalScore(score_);
            Data.AddTotalHoney(honey_);
            Data.AddTotalShotDown(killEnemys_);
            Data.AddTotalBomb(m_UseBombCount);
            Data.AddTotalDead(m_DeadCount);
            Data.AddHoneyCount(honey_);

            // The best score is stored at index stage number minus one, while the shoot-down
            // percentage below is keyed by the stage number itself. This must run before
            // AddStageNumber advances the number.
            if (score_ > Data.GetStageScore(Data.GetStageNumber() - 1))
            {
                Data.SetStageScore(Data.GetStageNumber() - 1, score_);
            }
            if (!Property.release) Debug.Log("Shotdown : " + killEnemys_ + " / " + m_StageEnemyCount);
            // Integer division of kills * 100 by the stage enemy count, e.g. 11 kills of 20 gives
            // 55. A zero enemy count throws here.
            int percentage = (killEnemys_ * 100) / (m_StageEnemyCount);
            if (percentage > Data.GetStageShotDown(Data.GetStageNumber()))
            {
                Data.SetStageShotDown(Data.GetStageNumber(), percentage);
            }

            // A dropped part adds one to its material count. The first time any material reaches
            // three (e.g. from 2 to 3), customizing opens.
            if(GameMain.dropPart)
            {
                MaterialParam param = ParamManager.GetStageMaterial(Data.GetStageNumber() - 1);
                if(param != null)
                {
                    Data.SetMaterialCount((int)param.id, Data.GetMaterialCount((int)param.id) + 1);
                    m_GetMaterial = true;
                    m_GetMaterialId = (int)param.id;

                    if(!Data.IsCustomizeOpen())
                    {
                        if(Data.GetMaterialCount((int)param.id) >= 3)
                        {
                            Data.SetCustomizeOpen(1);
                            GUIManager.UpdateResultHunger();
                        }
                    }
                }
            }

            // The stage number advances and the new stage is marked open, then everything is
            // saved.
            Data.AddStageNumber(1);
            Data.SetStageOpen(Data.GetStageNumber(), 1);
            Data.Save();
        }
        else if(m_GUIGameOverFlag)
        {
            // A game over adds the run to the totals and honey but leaves the stage number,
            // records and materials unchanged.
            Data.AddTotalScore(score_);
            Data.AddTotalHoney(honey_);
            Data.AddTotalShotDown(killEnemys_);
            Data.AddTotalBomb(m_UseBombCount);
            Data.AddTotalDead(m_DeadCount);
            Data.AddHoneyCount(honey_);
            Data.Save();
        }

        // Face state is reset whether the run was cleared or not, so the next run starts with a
        // closed face.
        m_FaceFlag = false;
        m_FaceOpenTime = 0;
        GUIManager.CloseFace();
        GUIManager.FadeOut();
        ReqState(STATE.RESULT01);
    }

    // リザルト画面のロード
    private void ExecResult01()
    {
        if(GUIManager.IsMoveResult()) {return;}
        if(GUIManager.IsFade()) {return;}
        // The menu is reloaded only after the result motion and fade have finished.
        MenuLoad();
        GUIManager.SetActive(GUIManager.KIND.BG, true);  // これやらないと黒背景になることがあるので念のため
        GUIManager.FadeIn();

        GameMain.setPlayerModelToLocater(GUIManager.PLAYER_LOCATOR.RESULT);
        ReqState(STATE.RESULT02);
    }

    // ＵＩ関係の処理
    private void ExecResult02()
    {
        if(GUIManager.IsMoveResult()) {return;}
        if(GUIManager.IsFade()) {return;}

        GUIManager.SetActive( GUIManager.KIND.FACE, false );
        GUIManager.SetMoveUI(GUIManager.KIND.RESULT, TweenMover.STATE.BRINGIN);

        // isBreak is kept for CheckTutorial's RESULT_BREAK step; m_GetMaterialId is -1 when no
        // material was gained.
        isBreak = GUIManager.ResultGunBarrelsBreakCheck();
        GUIManager.UpdateResultBreak(isBreak);
        GUIManager.UpdateResultButton(m_StageNumber, score_, m_GetMaterialId);
        GameMain.stageClear();

        ReqState(STATE.RESULT03);
    }

    private void ExecResult03()
    {
        if(GUIManager.IsMoveResult()) {return;}
        // Each of these steps only waits for the result motion, then passes on.
        ReqState(STATE.RESULT04);
    }

    private void ExecResult04()
    {
        if(GUIManager.IsMoveResult()) {return;}
        ReqState(STATE.RESULT05);
    }

    // ほんのりUI表示処理
    private void ExecResult05()
    {
        if(GUIManager.IsMoveResult()) {return;}
		// The share buttons are shown only after a clear.
		GUIManager.SetActive( GUIManager.KIND.RESULT_FB, m_GameClearFlag );
		GUIManager.SetActive( GUIManager.KIND.RESULT_TW, m_GameClearFlag );

        ReqState(STATE.RESULT_COUNT_UP);
    }
}
