/*
 * Runs the lab screen's per-frame state handlers for buying, mounting and unmounting cannons and
 * for exchanging honey for materials. It also holds the state-request helpers, the yes/no dialog
 * state machine and texture load and release helpers. Handlers read the shared static m_State
 * through ReqState, and most of them end by requesting the next state. A dialog opened by
 * ReqDialog moves DIALOG00 → DIALOG01 → READY under ExexDialog, so a caller polls IsDialogEnd and
 * then reads GetDialogSelect. The material exchange saves the count and cost it reads from labels
 * for ExecBuyMaterialCheck to apply after the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Main : MonoBehaviour
{
	//-----------------
	// Lab
	//-----------------

	//lab02
	//砲台エンチャントメニュー
	private void ExecLab02()
	{
		// Handles at most one press per frame, because every branch returns. For "Tab" the index i
		// is a cannon type; for the other button families i is passed as a level of the selected
		// type. That matches the level comparison and the type * 5 + level parameter index below,
		// which keeps levels 0 to 4 of type t inside indices 5t to 5t+4.
		for( int i = 0; i < 5; i ++ )
		{
			if( GUIManager.IsButtonPressed( "Tab" + i ) == true )
			{
				// Later handlers and the material dialog read this saved type, not the tab index.
				m_SelectCannonType = i;	//種類を保存
				GUIManager.UpdateLabTab( i, m_SelectCannonElem );
				SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );

				return;
			}

			//砲台を増やす
			if( GUIManager.IsButtonPressed( "BuyFrame" + i ) == true )
			{
				// The lab view is refreshed with the current honey count only when the add
				// succeeds; a refusal only plays the cancel sound.
				if( GUIManager.AddCannonLab( m_SelectCannonType, i ) == true )
				{
					GUIManager.UpdateLab( m_SelectCannonType, Data.GetHoneyCount(), m_SelectCannonElem );
					SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
				}
				else
				{
					SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
				}

				return;
			}

			//砲台を管理ブロックにCheckIn
			if( GUIManager.IsButtonPressed( "CheckIn" + i ) == true )
			{
				// Check-in ignores i and mounts PlayerShots.None at level 0 into the selected
				// element, which empties that slot.
				GUIManager.SetCannonToParts( m_SelectCannonElem, (int)PlayerShots.None, 0 );
				GUIManager.UpdateLabTab( m_SelectCannonType, m_SelectCannonElem );
				SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );

				return;
			}

			//砲台を管理ブロックからCheckOut
			if( GUIManager.IsButtonPressed( "CheckOut" + i ) == true )
			{
				// Check-out counts the mounted barrels of this type and level (i_now) and mounts
				// another only while the owned count is larger.
				int i_max = Data.GetCannonCount( m_SelectCannonType, i );	//持ってる数
				int i_now = 0;
				int i_contain_cost = 0;	//内包コスト
				int i_ports_cost = 0;	//ポーツパーツコスト

				CannonParameter cannon_param = ParamManager.GetCannonParam();
				PartsParameter parts_param = ParamManager.GetPartsParam();
				CannonParam c_param = null;
				PartsParam p_param = null;

				//現在セットしている分を取得＆コスト計算
				for( int j = 0; j < PlayerFighter.playerParts.Length; j ++ )
				{
					for( int k = 0; k < PlayerFighter.playerParts[ j ].gunBarrels.Count; k ++ )
					{
						//該当無しならスキップ
						if(	PlayerFighter.playerParts[ j ].gunBarrels[ k ].playerShots == PlayerShots.Broken
						 || PlayerFighter.playerParts[ j ].gunBarrels[ k ].playerShots == PlayerShots.None
						 || PlayerFighter.playerParts[ j ].gunBarrels[ k ].playerShots == PlayerShots.Dirty )
						{
							continue;
						}

						// A barrel counts only when both its shot type and its level match the
						// requested pair.
						if( m_SelectCannonType == (int)PlayerFighter.playerParts[ j ].gunBarrels[ k ].playerShots
						 && i == PlayerFighter.playerParts[ j ].gunBarrels[ k ].level )
						{
							i_now ++;
						}

						if( cannon_param != null )
						{
							//自分がセットしてるのとほぼ被るのでスキップ
							if(	j == (int)m_SelectCannonParentType
							 && k == m_SelectCannonElem )
							{
								continue;
							}

							c_param = cannon_param.GetParam( (int)PlayerFighter.playerParts[ j ].gunBarrels[ k ].playerShots * 5 + PlayerFighter.playerParts[ j ].gunBarrels[ k ].level );
							if( c_param != null )
							{
								i_contain_cost += c_param.cost;
							}
						}
					}

					//パーツコスト
					if( parts_param != null ){
						p_param = parts_param.GetParamData( (PlayerParts)j, PlayerFighter.playerParts[ j ].type, PlayerFighter.playerParts[ j ].level );
						if( p_param != null ){
							i_ports_cost += p_param.cost;
						}
					}
				}

				//ついでに自分がセットするパーツのコストを足す
				c_param = cannon_param.GetParam( m_SelectCannonType * 5 + i );
				if( c_param != null )
				{
					i_contain_cost += c_param.cost;
				}

				int emptyCost = GetEmptyCannonCost( i );
				// A negative empty-slot cost ends check-out before anything is mounted, with the
				// cancel sound.
				if( emptyCost < 0 )
				{
					SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
					return;
				}

				// Worked example: owning 3 with 2 mounted gives 3 - 2 - 1 = 0, so the mount goes
				// ahead; owning 2 with 2 mounted gives -1, so only the cancel sound plays.
				if( i_max - i_now - 1 >= 0 )
				{
					GUIManager.SetCannonToParts( m_SelectCannonElem, m_SelectCannonType, i );
					GUIManager.UpdateLabTab( m_SelectCannonType, m_SelectCannonElem );
					SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
				}
				else
				{
					SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
				}

				return;
			}

			//座席を選択
			if( GUIManager.IsButtonPressed( "Seat" + i ) == true )
			{
				// Opens the cannon detail panel over a gray plane and remembers i as the level
				// being edited; LABCANNON00 then passes straight to LABCANNON01.
				GUIManager.SetMoveUI( GUIManager.KIND.LABCANNON, TweenMover.STATE.BRINGIN );
				GUIManager.SetActive( GUIManager.KIND.GRAY_PLANE0, true );
				GUIManager.UpdateLabCannon( m_SelectCannonType, i, m_SelectCannonElem );	//砲台破棄されているかもしれないので更新しとく
				m_EditCannonElem = i;
				ReqState( Main.STATE.LABCANNON00 );
				SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
				return;
			}
		}

		//リソース交換
		for( int i = 0; i < 3; i ++ )
		{
			// Each of the three exchange panels shows its amount and honey cost as sprite-font
			// text, and these are parsed back into numbers. The count label has its first
			// character removed before parsing, so one prefix character followed by 12 gives 12.
			// Text that is not numeric makes int.Parse throw.
			if( GUIManager.IsButtonPressed( "BuyMatPanel" + i ) == true )
			{
				GameObject temp_obj = GameObject.Find( "BuyMatPanel" + i );

				Transform chilObj = null;
				exSpriteFont font  = null;
				int tmp_count = 0;
				int tmp_cost  = 0;
				if (temp_obj != null)
				{
					chilObj = temp_obj.transform.FindChild("Mat/CountFont");
					font = chilObj.GetComponent<exSpriteFont>();
					string str = font.text;
					tmp_count = int.Parse (str.Remove(0,1));
					
					chilObj = temp_obj.transform.FindChild("HoneyIcon/BuyMatFont");
					font = chilObj.GetComponent<exSpriteFont>();
					tmp_cost = int.Parse(font.text);
					
					// Saved so that ExecBuyMaterialCheck can apply the purchase once the
					// confirmation dialog ends.
					m_BuyMatCount = tmp_count;
					m_BuyMatCost  = tmp_cost;

					string kana    = GameStrings.GetString("CANNON_TYPE_KANA_" + m_SelectCannonType);
					string message = GameStrings.GetString("UI_DIALOG_BUY_MATERIAL");
					string str2    = string.Format(message, kana, tmp_count, tmp_cost);
					// CANNON_RESET opens a SELECT (yes/no) dialog, which the BUY_MAT_CHECK state
					// waits on.
					ReqDialog( GUIManager.DIALOG_KIND.CANNON_RESET, str2 );

					// Saved so that a "no" answer returns to the screen that opened the dialog.
					m_PrevStartState = m_State;
					ReqState( Main.STATE.BUY_MAT_CHECK );
				}
				// Returns even when the panel object is not found, so nothing else is handled this
				// frame.
				return;
			}
		}

		//戻る
		if( GUIManager.IsBackButton() )
		{
			//編集していたら保存しとく
			if( m_SelectCannonElem >= 0  )
			{
				GUIManager.ClearEditParts();
				PlayerCannonSave();
			}
			GUIManager.SetMoveUI( GUIManager.KIND.LAB, TweenMover.STATE.DISMISS );
			GUIManager.SetMoveUI( GUIManager.KIND.HUNGER, TweenMover.STATE.BRINGIN );
			SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
			ReqState( Main.STATE.HUNGER00 );
		}
	}

	//Lab03
	//kariLab
	private void ExecLab03()
	{
		// Swaps the hangar panels out for the lab panel, resets the selected type to 0 and hands
		// control to LAB02 on the next frame.
		GUIManager.SetMoveUI( GUIManager.KIND.HUNGER, TweenMover.STATE.DISMISS );
		GUIManager.SetMoveUI( GUIManager.KIND.HUNGER_PARTS, TweenMover.STATE.DISMISS );
		GUIManager.SetMoveUI( GUIManager.KIND.LAB, TweenMover.STATE.BRINGIN );	//キャノン
		m_SelectCannonType = 0;
		GUIManager.UpdateLab( m_SelectCannonType, Data.GetHoneyCount(), m_SelectCannonElem );

		ReqState( Main.STATE.LAB02 );
	}
	
	//reset
	private void ExecLabCannon00()
	{
		// A pass-through state that moves straight on to LABCANNON01.
		ReqState( Main.STATE.LABCANNON01 );
	}
	
	//キャノン現状確認＆設定
	private void ExecLabCannon01()
	{
		//set
		if( GUIManager.IsButtonPressed( "StartPanel" ) == true )
		{
			// Three outcomes. With a cannon chosen, it is mounted after both empty-slot checks
			// pass. In the custom view nothing changes. Otherwise the slot is emptied. The OK
			// sound plays in every case that is not cancelled early.
			if( GUIManager.IsCannonSet() == true )
			{
				//万一空きスロットが無かったら処理を走らせない
				if( GetEmptyCannonCount( m_SelectCannonType, m_EditCannonElem ) < 0 )
				{
					SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
					return;
				}

				//万一空きスロットが変な感じだったときの処理
				int emptyCost = GetEmptyCannonCost( m_EditCannonElem );
				if( emptyCost < 0 )
				{
					SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
					return;
				}

				//座席にセット
				GUIManager.SetCannonToParts( m_SelectCannonElem, m_SelectCannonType, m_EditCannonElem );
				GUIManager.UpdateLabTab( m_SelectCannonType, m_SelectCannonElem );	//取り外したやつも含めて
				GUIManager.UpdateLabCannon( m_SelectCannonType, m_EditCannonElem, m_SelectCannonElem );	//セットしたかもなので

				//grobal 4/3 ToCustumを押した時にチュートリアルに行かないようにする
				if( !Data.GetTutorialEnd((int)TUT_STATE.SET) && Data.GetTutorialEnd((int)TUT_STATE.PURCHASE))
				{
					TutorialManager.PlayTutorial( TUT_STATE.SET );
				}
			}
			else if( GUIManager.IsToCustom() )
			{
				//なにもしない
			}
			else
			{
				//キャノン無しでゲーム開始の場合は取り外す
				GUIManager.SetCannonToParts( m_SelectCannonElem, (int)PlayerShots.None, 0 );
				GUIManager.UpdateLabTab( m_SelectCannonType, m_SelectCannonElem );	//取り外したやつも含めて
				GUIManager.UpdateLabCannon( m_SelectCannonType, m_EditCannonElem, m_SelectCannonElem );	//取り外したかもなので
			}
			SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
			return;
		}

		//購入
		if( GUIManager.IsButtonPressed( "CreatePanel" ) == true )
		{
			// The prompt is "create" when this type and level has never been created and "buy"
			// otherwise. Both open a yes/no dialog that LABCANNON02 waits on.
			if( Data.GetCannonCreated( m_SelectCannonType ,  m_EditCannonElem ) == false )
			{
				ReqDialog( GUIManager.DIALOG_KIND.CANNON_RESET, GameStrings.GetString("UI_DIALOG_CREATE_CANNON") );
			}
			else
			{
				ReqDialog( GUIManager.DIALOG_KIND.CANNON_RESET, GameStrings.GetString("UI_DIALOG_BUY_CANNON") );
			}
			ReqState( Main.STATE.LABCANNON02 );
			return;
		}

		//リソース交換
		for( int i = 0; i < 3; i ++ )
		{
			// Works the same way as the exchange in ExecLab02; the saved state here is the cannon
			// panel's own state.
			if( GUIManager.IsButtonPressed( "BuyMatPanel" + i ) == true )
			{
				GameObject temp_obj = GameObject.Find( "BuyMatPanel" + i );

				Transform chilObj = null;
				exSpriteFont font  = null;
				int tmp_count = 0;
				int tmp_cost  = 0;
				if (temp_obj != null)
				{
					chilObj = temp_obj.transform.FindChild("Mat/CountFont");
					font = chilObj.GetComponent<exSpriteFont>();
					string str = font.text;
					tmp_count = int.Parse (str.Remove(0,1));
					
					chilObj = temp_obj.transform.FindChild("HoneyIcon/BuyMatFont");
					font = chilObj.GetComponent<exSpriteFont>();
					tmp_cost = int.Parse(font.text);
					
					m_BuyMatCount = tmp_count;
					m_BuyMatCost  = tmp_cost;

					string kana    = GameStrings.GetString("CANNON_TYPE_KANA_" + m_SelectCannonType);
					string message = GameStrings.GetString("UI_DIALOG_BUY_MATERIAL");
					string str2    = string.Format(message, kana, tmp_count, tmp_cost);
					ReqDialog( GUIManager.DIALOG_KIND.CANNON_RESET, str2 );

					m_PrevStartState = m_State;
					ReqState( Main.STATE.BUY_MAT_CHECK );
				}
				return;
			}
		}

		//戻る
		if( GUIManager.IsBackButton() )
		{
			// Closes the detail panel and its gray plane and returns to the lab list.
			GUIManager.SetMoveUI( GUIManager.KIND.LABCANNON, TweenMover.STATE.DISMISS );
			GUIManager.SetActive( GUIManager.KIND.GRAY_PLANE0, false );
			SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
			ReqState( Main.STATE.LAB02 );

			return;
		}
	}

	//キャノン情報
	//確認ダイアログウェイト
	private void ExecLabCannon02()
	{
		// Acts only after the confirmation dialog has fully closed; 0 means the left (yes) button.
		// The dialog is already READY at this point, so ReqDialog accepts the follow-up error
		// message.
		if( IsDialogEnd() == true )
		{
			if( GetDialogSelect() == 0 )
			{
				if( GUIManager.AddCannonLab( m_SelectCannonType, m_EditCannonElem ) == true )
				{
					GUIManager.UpdateLab( m_SelectCannonType, Data.GetHoneyCount(), m_SelectCannonElem );
					GUIManager.UpdateLabTab( m_SelectCannonType, m_SelectCannonElem );
					GUIManager.UpdateLabCannon( m_SelectCannonType, m_EditCannonElem, m_SelectCannonElem );
					
					//UI/CannonCustumizeのpurchaseDialog
					if( !Data.GetTutorialEnd((int)TUT_STATE.PURCHASE) && Data.GetTutorialEnd((int)TUT_STATE.CANNON_BYU_MEMORY))
					{
						TutorialManager.PlayTutorial( TUT_STATE.PURCHASE );
					}

					ReqState( Main.STATE.LABCANNON01 );
				}
				else
				{
					// A failed add is reported as missing material for a cannon not yet created
					// and as missing honey otherwise.
					if( Data.GetCannonCreated( m_SelectCannonType ,  m_EditCannonElem ) == false )
					{
						ReqDialog( GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_MATERIAL") );
					}
					else
					{
						ReqDialog( GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_HONEY") );
					}

					// Sets the return target so that BUY_MAT_FAILED comes back to the cannon panel
					// once the message closes.
					m_PrevStartState = Main.STATE.LABCANNON01;
					ReqState( Main.STATE.BUY_MAT_FAILED );
				}
			}
			else
			{
				ReqState( Main.STATE.LABCANNON01 );
			}
		}
	}

	//リソース購入完了
	public void ExecBuyMaterialCheck()
	{
		// Stays in BUY_MAT_CHECK while the "bought" message is shown. That message closes on Fire1
		// or back without setting m_DialogSelect, which ReqDialog reset to -1, so the next pass
		// takes a return branch instead of buying again.
		if( IsDialogEnd() )
		{
			if( GetDialogSelect() == 0 )
			{
				// Spends the count and cost saved when the exchange panel was pressed, for the
				// selected cannon type.
				if( GUIManager.BuyHoneyToMat( m_SelectCannonType, m_BuyMatCount, m_BuyMatCost ) )
				{
					GUIManager.UpdateHunger( Data.GetHoneyCount() );
					GUIManager.UpdateCstmDialog( m_SelectCannonType, m_SelectCannonLevel);
					GUIManager.UpdateLab( m_SelectCannonType, Data.GetHoneyCount(), m_SelectCannonElem );
					ReqDialog( GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("UI_DIALOG_MSG_BOUGHT") );
				}
				else
				{
					ReqDialog( GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("NON_HONEY") );
					ReqState( Main.STATE.BUY_MAT_FAILED );
				}
			}
			else if( m_PrevDialogState != Main.STATE.NONE )
			{
				ReqState( m_PrevDialogState );
				m_PrevDialogState = Main.STATE.NONE;
			}
			else
			{
				ReqState( m_PrevStartState );
			}
		}
	}

	/// <summary>
	/// Waits for the failure message to close, then returns the same way as the cancel path of
	/// ExecBuyMaterialCheck.
	/// </summary>
	public void ExecBuyMaterialFailed()
	{
		if( IsDialogEnd() )
		{	
			if( m_PrevDialogState != Main.STATE.NONE )
			{
				ReqState( m_PrevDialogState );
				m_PrevDialogState = Main.STATE.NONE;
			}
			else
			{
				ReqState( m_PrevStartState );
			}
		}
	}

	//DialogCheck
	//cannonRip
	//word
	public void ExecDialogCheck00()
	{
		//canceled
		if( GUIManager.IsBackButton() == true )
		{
			// Back cancels the check panel and returns to m_PrevStartState, first re-enabling the
			// barrel camera when that state is SETUP01.
			if(m_PrevStartState == Main.STATE.SETUP01){
				GUIManager.SetActiveBurrelCamera(true);
			}
			GUIManager.SetMoveUI( GUIManager.KIND.DIALOG_CHECK, TweenMover.STATE.DISMISS );	//kindが不要でした
			SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );
			ReqState( m_PrevStartState );
			ClearDialogCheck();

			return;
		}

		//left
		if( GUIManager.IsButtonPressed( "LeftPanel" ) == true
		 && m_SelectStateLeft != Main.STATE.NONE )
		{
			// The left and right panels act only when a target state was assigned. m_DismissKind
			// is an optional extra panel dismissed along with the check panel.
			if( m_DismissKind != GUIManager.KIND.NONE )
			{
				GUIManager.SetMoveUI( m_DismissKind, TweenMover.STATE.DISMISS );
			}
			GUIManager.SetMoveUI( GUIManager.KIND.DIALOG_CHECK, TweenMover.STATE.DISMISS );	//kindが不要でした
			SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
			ReqState( m_SelectStateLeft );
			// ClearDialogCheck runs after the state request, so the target it clears has already
			// been used.
			ClearDialogCheck();

			return;
		}

		//right
		if( GUIManager.IsButtonPressed( "RightPanel" ) == true
		 && m_SelectStateRight != Main.STATE.NONE )
		{
			if( m_DismissKind != GUIManager.KIND.NONE )
			{
				GUIManager.SetMoveUI( m_DismissKind, TweenMover.STATE.DISMISS );
			}
			GUIManager.SetMoveUI( GUIManager.KIND.DIALOG_CHECK, TweenMover.STATE.DISMISS );	//kindが不要でした
			SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
			ReqState( m_SelectStateRight );
			ClearDialogCheck();
			
			return;
		}
	}
	
	/// <summary>
	/// Back closes and clears the debug menu and returns to SETUP01.
	/// </summary>
	private void ExecDebug()
	{
		if( GUIManager.IsBackButton() == true )
		{
			GUIManager.ClearDebugMenu();
			GUIManager.SetDebugMenu( false );
			ReqState( Main.STATE.SETUP01 );
		}
	}

	//-------------------------------------------------

	public static void ReqState( STATE state )
	{
		// Static so that other classes can switch states. The transition is logged only in
		// non-release builds.
		if( !Property.release ) Debug.Log( "ReqState " + m_State + " >> " + state );
		m_State = state;
	}

	/// <summary>
	/// kind後の処理
	/// </summary>
	private void ReqNextState( STATE state, GUIManager.KIND kind )
	{
		// Stores the target state and GUI kind and enters REQ_NEXT for later processing.
		m_NextState = state;
		m_NonActGUIKind = kind;

		ReqState( STATE.REQ_NEXT );
	}

	/// <summary>
	/// リザルト登録
	/// </summary>
	private bool ReqResult( bool gameover, int score, int honey, int shotdown, int bomb, int dead )
	{
		// Returns false while any listed result state is active, so a second report during the
		// result flow does not reset the counters.
		if(	m_State == STATE.RESULT00
		 || m_State == STATE.RESULT01
		 || m_State == STATE.RESULT02
		 || m_State == STATE.RESULT03
		 || m_State == STATE.RESULT04
		 || m_State == STATE.RESULT_COUNT_UP
		 || m_State == STATE.RESULT10
		 || m_State == STATE.RESULT11
		 || m_State == STATE.RESULT13 )
		{
			return false;
		}

		m_GUIGameOverFlag = gameover;
		m_ResultScore = score;
		m_ResultHoney = honey;
		m_ResultShotDown = shotdown;
		m_ResultBomb = bomb;
		m_ResultDead = dead;
		// The displayed "now" values start at zero and count up toward the stored totals from
		// RESULT00 onward.
		m_ResultNowScore = 0;
		m_ResultNowHoney = 0;
		m_ResultNowShotDown = 0;
		m_ResultNowBomb = 0;
		m_ResultNowDead = 0;
		m_ResultWaitTime = 0.0f;

		//リザルトを開く
		GUIManager.OpenResult( m_GUIGameOverFlag, score, honey, shotdown, m_StageNumber );
		//ゲーム停止
		GameMain.gamePause( new Touch(), Vector2.zero, true );

		//カウントアップ開始
		ReqState( STATE.RESULT00 );

		return true;
	}

	//外部（TutorialManager）対策関数
	public static bool IsGame()
	{
		// True only while m_State is exactly GAME.
		if( m_State != STATE.GAME )
		{
			return false;
		}

		return true;
	}

	//--------------------------------------------------
	//ダイアログ操作
	//選択番号の取得用
	public static int GetDialogSelect()
	{
		// -1 until a choice is made; 0 is the left (yes) switch and 1 is the right (no) switch.
		return m_DialogSelect;
	}

	public static GUIManager.DIALOG_MODE GetDialogMode()
	{
		return m_DialogMode;
	}

	public static bool IsDialogEnd()
	{
		// READY means no dialog is open or animating. That state is only reached after the close
		// animation in ExecDialog01.
		if( m_DialogState != DIALOG_STATE.READY )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// アイテムダイアログ開始
	/// </summary>
	private bool ReqDialog( GUIManager.DIALOG_KIND kind, string str )
	{
		// Refuses with false while another dialog is in progress; callers in this file ignore the
		// result. It resets the selection and press flags and maps the kind to a display mode, and
		// several kinds share SELECT.
		if( !Property.release ) Debug.Log( "ReqDialog : " + kind );

		//空
		if( IsDialogEnd() == false )
		{
			return false;
		}

		//初期化
		m_DialogSelect = -1;
		m_DialogYesFlag = false;
		m_DialogNoFlag = false;

		if( kind == GUIManager.DIALOG_KIND.DAILY_PRESENT )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.ITEM;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.REVAIVAL_CHECK )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.CONTINUE;
			// The continue dialog ignores the supplied text.
			GUIManager.OpenDialog( string.Empty, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.CLEAR_BONUS )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.CLEAER_BONUS;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.POWERUP_CHECK )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.TYPE_UNLOCK )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.NON_MEDAL )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.NON_MEDAL;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.COMMON_MSG )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.CHECK;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.EMPTY_MEMORY )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.EMPTY_MEMORY;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.RECOVERY_CHECK )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.RECOVERY;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.SCORE_BONUS )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.SCORE_BONUS;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.DROP_BONUS )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.DROP_BONUS;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.CANNON_RESET )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog( str, m_DialogMode );
		}
		else if( kind == GUIManager.DIALOG_KIND.BUY_MATERIAL )
		{
			m_DialogMode = GUIManager.DIALOG_MODE.SELECT;
			GUIManager.OpenDialog( str, m_DialogMode );
		}

		//ダイアログ開始
		m_DialogState = DIALOG_STATE.DIALOG00;

		return true;
	}

	/// <summary>
	/// ダイアログ処理
	/// </summary>
	private void ExexDialog()
	{
		// Must run every frame for a dialog to progress; READY is idle.
		switch( m_DialogState )
		{
			//何もしない
		case DIALOG_STATE.READY: break;

			//アニメ待ち
		case DIALOG_STATE.DIALOG00: ExecDialog00(); break;

			//アニメ待ち（終了）
		case DIALOG_STATE.DIALOG01: ExecDialog01(); break;
		}
	}
	
	/// <summary>
	/// Waits for the opening animation and any running tutorial before taking input.
	/// </summary>
	private void ExecDialog00()
	{
		//移動完了
		GUIManager.UpdateDialog();
		if( GUIManager.IsMoveDialog() == true )
		{
			return;
		}

		if( TutorialManager.isPlay() == true )
		{
			return;
		}

		//ボタン操作を受け付けた瞬間に次に進む
		if( m_DialogMode == GUIManager.DIALOG_MODE.CHECK
		 || m_DialogMode == GUIManager.DIALOG_MODE.EMPTY_MEMORY
		 || m_DialogMode == GUIManager.DIALOG_MODE.CLEAER_BONUS
		 || m_DialogMode == GUIManager.DIALOG_MODE.SCORE_BONUS
		 || m_DialogMode == GUIManager.DIALOG_MODE.DROP_BONUS
		 || m_DialogMode == GUIManager.DIALOG_MODE.ITEM )
		{
			if( Input.GetButtonUp( "Fire1" ) == true || GUIManager.IsBackButton() == true )
			{
				SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );
				
				GUIManager.CloseDialog();
				m_DialogState = DIALOG_STATE.DIALOG01;
				return;
			}
		}

		//YES/NO
		if( GUIManager.IsButtonPush( "LeftSwitch" ) == true )
		{
			m_DialogYesFlag = true;
		}
		if( m_DialogYesFlag == true && GUIManager.IsButtonRelease( "LeftSwitch" ) == true )
		{
			m_DialogYesFlag = false;
			SoundMan.PlaySE( "brg_se_ok", 0f, 1f, false );

			m_DialogSelect = 0;

			GUIManager.CloseDialog();
			m_DialogState = DIALOG_STATE.DIALOG01;
			return;
		}

		if( GUIManager.IsButtonPush( "RightSwitch" ) == true )
		{
			m_DialogNoFlag = true;
		}
		if( m_DialogNoFlag == true && GUIManager.IsButtonRelease( "RightSwitch" ) == true )
		{
			m_DialogNoFlag = false;
			SoundMan.PlaySE( "brg_se_cancel", 0f, 1f, false );

			m_DialogSelect = 1;

			GUIManager.CloseDialog();
			m_DialogState = DIALOG_STATE.DIALOG01;
			return;
		}
	}

	/// <summary>
	/// Waits for the closing animation, then clears the press flags, hides the dialog and sets
	/// READY, which lets IsDialogEnd report true.
	/// </summary>
	private void ExecDialog01()
	{
		//移動完了
		if( GUIManager.IsMoveDialog() == true )
		{
			return;
		}

		m_DialogYesFlag = false;
		m_DialogNoFlag = false;

		GUIManager.SetActive( GUIManager.KIND.DIALOG, false );

		m_DialogState = DIALOG_STATE.READY;
	}
	
	//---------------------------------------
	
	private void TitleLoad()
	{
		// Loads the title atlas once and binds it only if the load succeeded.
		if( m_TitleTex == null )
		{
			m_TitleTex = (Texture2D)Resources.Load ("UI/TitleAtlas",typeof(Texture2D));
			if( m_TitleTex != null )
			{
				m_TitleMat.mainTexture = m_TitleTex;
			}
		}
	}
	
	/// <summary>
	/// Unloads the texture and detaches it from the material so that a later TitleLoad reloads it.
	/// </summary>
	private void TitleRelease()
	{
		if( m_TitleTex != null )
		{
			Resources.UnloadAsset( m_TitleTex );
			m_TitleTex = null;
		}
		m_TitleMat.mainTexture = null;
	}
	
	private void MenuLoad()
	{
		// Loads only when not already held. The material is bound only when both the texture and
		// the material exist.
		if( m_UIMenu00Tex == null )
		{
	    	m_UIMenu00Tex = (Texture2D)Resources.Load("UI/MenuAtlas00", typeof(Texture2D));
			
			if( m_UIMenu00Tex != null  && m_UIMenu00Mat != null)
			{
				m_UIMenu00Mat.mainTexture = m_UIMenu00Tex;
			}
		}
	}
	
	/// <summary>
	/// Unloads the two UI atlases and the menu atlas, then detaches the textures from the materials
	/// that are present.
	/// </summary>
	private void MenuRelease()
	{
		if( m_UIAtlas00Tex != null )
		{
			Resources.UnloadAsset( m_UIAtlas00Tex );
			m_UIAtlas00Tex = null;
		}
		if( m_UIAtlas01Tex != null )
		{
			Resources.UnloadAsset( m_UIAtlas01Tex );
			m_UIAtlas01Tex = null;
		}
		if( m_UIMenu00Tex != null )
		{
			Resources.UnloadAsset ( m_UIMenu00Tex );
			m_UIMenu00Tex = null;
		}
		if( m_UIAtlas01Mat != null )
		{
			m_UIAtlas01Mat.mainTexture = null;
		}
		if( m_UIMenu00Mat != null )
		{
			m_UIMenu00Mat.mainTexture = null;
		}	
	}
	
	/// <summary>
	/// Each of the five tutorial textures is loaded only if missing and then bound to its own
	/// material, so repeated calls do not reload.
	/// </summary>
	public void TutorialLoad()
	{
		if(m_TexTutorial01 == null)
		{
			m_TexTutorial01 = (Texture2D)Resources.Load("UI/tut01",typeof(Texture2D));
		}
		if(m_TexTutorial02 == null)
		{
			m_TexTutorial02 = (Texture2D)Resources.Load("UI/tut02",typeof(Texture2D));
		}
		if(m_TexTutorial03 == null)
		{
			m_TexTutorial03 = (Texture2D)Resources.Load("UI/tut03",typeof(Texture2D));
		}
		if(m_TexTutorial04 == null)
		{
			m_TexTutorial04 = (Texture2D)Resources.Load("UI/tut04",typeof(Texture2D));
		}
		if(m_TexTutorial05 == null)
		{	
			m_TexTutorial05 = (Texture2D)Resources.Load("UI/tut05",typeof(Texture2D));
		}
		if(m_TexTutorial01 != null)
		{
			m_UITutorial01Mat.mainTexture = m_TexTutorial01;
		}
		if(m_TexTutorial02 != null)
		{
			m_UITutorial02Mat.mainTexture = m_TexTutorial02;	
		}
		if(m_TexTutorial03 != null)
		{
			m_UITutorial03Mat.mainTexture = m_TexTutorial03;		
		}
		if(m_TexTutorial04 != null)
		{
			m_UITutorial04Mat.mainTexture = m_TexTutorial04;	
		}	
		if(m_TexTutorial05 != null)
		{
			m_UITutorial05Mat.mainTexture = m_TexTutorial05;	
		}
	}
	
	public void TutorialRelease()
	{
		// Textures are detached from the materials before they are unloaded.
		if(m_UITutorial01Mat != null){
			if(m_UITutorial01Mat.mainTexture != null){
				m_UITutorial01Mat.mainTexture = null;
			}
		}
		if(m_UITutorial02Mat != null){
			if(m_UITutorial02Mat.mainTexture != null){
				m_UITutorial02Mat.mainTexture = null;
			}
		}
		if(m_UITutorial03Mat != null){
			if(m_UITutorial03Mat.mainTexture != null){
				m_UITutorial03Mat.mainTexture = null;
			}
		}
		if(m_UITutorial04Mat != null){
			if(m_UITutorial04Mat.mainTexture != null){
				m_UITutorial04Mat.mainTexture = null;
			}
		}	
		if(m_UITutorial05Mat != null){
			if(m_UITutorial05Mat.mainTexture != null){
				m_UITutorial05Mat.mainTexture = null;
			}
		}	
		
		
		if(m_TexTutorial01 != null)
		{
			Resources.UnloadAsset(m_TexTutorial01);
			m_TexTutorial01 = null;
		}
		if(m_TexTutorial02 != null)
		{
			Resources.UnloadAsset(m_TexTutorial02);
			m_TexTutorial02 = null;
		}
		if(m_TexTutorial03 != null)
		{
			Resources.UnloadAsset(m_TexTutorial03);
			m_TexTutorial03 = null;
		}
		if(m_TexTutorial04 != null)
		{
			Resources.UnloadAsset(m_TexTutorial04);
			m_TexTutorial04 = null;
		}
		if(m_TexTutorial05 != null)
		{
			Resources.UnloadAsset(m_TexTutorial05);
			m_TexTutorial05 = null;
		}
	}
	
	//Cstm
	private void PartsTexLoad(int type)
	{
		// Builds "UI/Parts/" + type prefix + part name + a two-digit index. For example, type 1,
		// edit type 3 and slot 7 give "UI/Parts/b_tail07". The type must be 0 to 2 and the edit
		// type 0 to 3, or the array lookups throw; edit types 1 and 2 both map to "wing".
		string path = string.Empty;
		string[] typePrefix = new string[3]{ "a_", "b_", "c_" };
		string[] partName = new string[4]{ "head", "wing", "wing", "tail" };
		if( m_UIPartsMat != null  && m_UIPartsTex != null)
		{
			for( int i = 0; i < m_UIPartsMat.Length; i ++ )
			{
				if( m_UIPartsMat[ i ] == null )
				{
					// A null material slot is skipped, and its texture entry is left unchanged.
					continue;
				}
				path = "UI/Parts/" + typePrefix[ type ] + partName[ (int)GUIManager.m_EditType ] + string.Format("{0:D2}", i );
				if( !Property.release ) Debug.Log( path );
				m_UIPartsTex[ i ] = (Texture2D)Resources.Load ( path, typeof(Texture2D) );
				m_UIPartsMat[ i ].mainTexture = m_UIPartsTex[ i ];
			}
		}
	}
}
