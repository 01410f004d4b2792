/**
 * GUIManager.cs
 */
using UnityEngine;
using System;

/**
 * GL2D UIシステムWindowの連携セットアップ
 */
public static partial class GUIManager
{
	/**
	 * ステージセレクト画面UIオブジェクト生成
	 */
	public static void UpdateStageList(int stock,int honey) {
		// Each label below is reached by a path lookup, and every step is null-checked, so a
		// missing object or font component skips only that label and the rest still update.
		exSpriteFont			font;
		Transform				parent	= null;
		Transform				child	= null;
		// ヘッド文字列
		parent	= m_GUIStageSelect.transform.FindChild("BgPanel");			// 背景
		if(parent!=null){
			child = parent.FindChild("BgFont");						// タイトル
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// Header, column captions and counters are all rewritten on each call, so
					// calling again after the language or the counts change refreshes the whole
					// screen.
					font.text = GameStrings.GetString("UI_STGSLCT_HEAD");
				}
			}
		}
		// ステージリストフォント
		parent	= m_GUIStageSelect.transform.FindChild("ListItemPanel");	// リストアイテム
		if(parent!=null){
			child = parent.FindChild("DiffFont");						// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_DIFF");
				}
			}
			child = parent.FindChild("StageFont");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_STAGE");
				}
			}
			child = parent.FindChild("BonusFont");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_BONUS");
				}
			}
		}
		// クマの数、ハニーポットの数
		parent	= m_GUIStageSelect.transform.FindChild("HoneyPanel");					// 背景
		if(parent!=null){
			child = parent.FindChild("KumaPanel/StockFont");						// クマの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// Concatenating with an empty string turns the integer into its decimal text,
					// so a stock of 3 shows as "3".
					font.text = ""+stock;
				}
			}
			child = parent.FindChild("HoneyPot/HoneyFont");							// ハニーポッドの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = ""+honey;
				}
			}
			child = parent.FindChild("RecoveryPanel/MsgPanel/Font");				// リトライチケットの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// The retry ticket count comes from Data rather than from a parameter, so it
					// shows the saved value at the moment of the call.
					font.text = ""+Data.GetRetryTicketCount();
				}
			}
		}

	}

	/// <summary>
	/// Refreshes every row of the scrolling stage list. For each layer it shows or hides the lock
	/// frame and icon, writes the layer's progress and writes its bonus percentage. A row is
	/// skipped when its object is not found.
	/// </summary>
	public static void UpdateListItem(){
		exSpriteFont			font;
		Transform				parent	= null;
		Transform				child	= null;
		// リストアイテムの表記を更新
		parent	= m_GUIStageSelect.transform.FindChild("StageListViewScroll");	// リストアイテム
		if(parent!=null){
			StageListView 		listView = parent.gameObject.GetComponent<StageListView>();
			
			// One row per layer. A row's first stage is i*10+1 and decides whether the lock
			// frame and lock icon are shown.
			for(int i=0;i<listView.p_ScrollElem.y;i++){
				// このステージがどのレイヤーに属しているのか？
				bool open = Data.IsStageOpen(i*10+1);
				// 最初の一つは強制オープン
				if(i==0){
					open = true;
				}

				// 背景インデックスのオブジェクトを指定
				child = m_GUIStageSelect.transform.FindChild("StageListViewScroll/clip/list/"+string.Format("obj{0:D2}",i));
				if(child != null){
					// 多少めんどくさいが、表示切替時のオブジェクト起動設定
					Transform	grandChild = null;
					// Lock表示部分のみ起動停止
					grandChild = child.FindChild("LockFrame");
					if(grandChild!=null){
						// The lock parts take the opposite of open: an open layer hides them and a
						// locked layer shows them.
						grandChild.gameObject.SetActiveRecursively(!open);
					}
					// Lockアイコンのみ起動停止
					grandChild = child.FindChild("LockIcon");
					if(grandChild!=null){
						grandChild.gameObject.SetActiveRecursively(!open);
					}
					// テキストをカスタム
					parent = child.FindChild("TextCap");									// 表記文
					if(parent!=null){
						font = parent.GetComponent<exSpriteFont>();
						if(font!=null){
							int score = 0;
							// The progress on each row counts the opened stages in its layer,
							// starting one past the layer's first stage, and adds 10 for each
							// one. Row 1 checks stages 12 to 21, and three open
							// stages show 30.
							for(int k=0;k<10;k++){
								if(Data.IsStageOpen(i*10+k+2)){
									score += 10;
								}
							}
							font.text = string.Format(GameStrings.GetString("UI_PERSENT"),score);
						}
					}
					parent = child.FindChild("TextBonus");						// 報酬表記
					if(parent!=null){
						font = parent.GetComponent<exSpriteFont>();
						if(font!=null){
							// The bonus is cast to int first, so a fraction is dropped before
							// formatting; 12.7 would show as 12.
							float score = (int)GetLayerBonusPersent(i);
							font.text = string.Format(GameStrings.GetString("UI_PERSENT"),score);
						}
					}
				}
			}
		}
	}

	/**
	 * ステージ選択カバーオブジェクト
	 */
	public static void UpdateStageCover(int stock,int honey ,int stageLevel) {
		// Fills the cover (detail) view for one layer, stageLevel. It writes the headers, the
		// layer's difficulty, progress and bonus, the stock, honey and ticket counters and a
		// recovery countdown. It also shows or hides the lock on each cover and shows the hangar
		// button only when customizing is open.
		exSpriteFont			font;
		Transform				parent	= null;
		Transform				child	= null;
		int 					score;

		// ヘッド文字列
		parent	= m_GUIStageSelectCover.transform.FindChild("BgPanel");				// 背景
		if(parent!=null){
			child = parent.FindChild("BgFont");						// タイトル
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_HEAD");
				}
			}
		}
		// ステージリストフォント
		parent	= m_GUIStageSelectCover.transform.FindChild("StageListHead");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("TextDiff");									// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_DIFF");
				}
			}
			child = parent.FindChild("TextCap");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_STAGE");
				}
			}
			child = parent.FindChild("TextBonus");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_BONUS");
				}
			}
		}
		// 選択レベル表記
		parent	= m_GUIStageSelectCover.transform.FindChild("StageListObj");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("TextDiff");									// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// stageLevel is zero-based and the shown difficulty is one-based, so level 0
					// is shown as 1.
					font.text = String.Format(GameStrings.GetString("UI_LISTITEM_DIFF"),stageLevel+1);
				}
			}
			child = parent.FindChild("TextCap");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// このステージがどのレイヤーに属しているのか？
					score = 0;
					// The cover counts the same stages as the list row and multiplies by 10
					// at the end, so both screens show the same figure for one layer.
					for(int k=0;k<10;k++){
						if(Data.IsStageOpen(stageLevel*10+k+2)){
							score++;
						}
					}
					font.text = string.Format(GameStrings.GetString("UI_PERSENT"),score*10);
				}
			}
			child = parent.FindChild("TextBonus");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// This uses the same bonus source and int truncation as the list row, so both
					// views agree.
					int bonus = (int)GetLayerBonusPersent(stageLevel);
					font.text = string.Format(GameStrings.GetString("UI_PERSENT"),bonus);
				}
			}
		}
		// StartPanel
		parent	= m_GUIStageSelectCover.transform.FindChild("StartPanel");
		if(parent!=null){
			child = parent.FindChild("StartFont");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_START");
				}
			}
		}
		// クマの数、ハニーポットの数
		parent	= m_GUIStageSelectCover.transform.FindChild("HoneyPanel");					// 背景
		if(parent!=null){
			child = parent.FindChild("KumaPanel/StockFont");						// クマの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = ""+stock;
				}
			}
			child = parent.FindChild("KumaPanel/TimeFont");							// リトライ時間表示
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					// Subtracting the saved time from now gives a TimeSpan. Its Minutes and
					// Seconds are the components of that span, not its totals.
					var	timer = DateTime.Now - Data.GetLastTime();
					if(Data.GetContinueCount() < Main.ContinueMax){
						// The countdown is 4 minus the elapsed minutes and 59 minus the elapsed
						// seconds. After 1 min 20 s it shows "03:39".
						font.text = GameStrings.GetString("RECOVERY_TIME")+String.Format("{0:D2}",4-timer.Minutes) +":"+ String.Format("{0:D2}",59-timer.Seconds);
					}else{
						// Once the continue count has reached Main.ContinueMax, the timer is shown
						// as "00:00" instead of counting.
						font.text = GameStrings.GetString("RECOVERY_TIME")+"00:00";
					}
				}
			}
			child = parent.FindChild("HoneyPot/HoneyFont");							// ハニーポッドの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = ""+honey;
				}
			}
			child = parent.FindChild("RecoveryPanel/MsgPanel/Font");				// リトライチケットの数
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = ""+Data.GetRetryTicketCount();
				}
			}
		}

		// カバーフロー制御
		if(stageLevel>=0){
			Transform				target;
			CoverFlowManager		mgr;
			target	= m_GUIStageCoverView.transform.FindChild("list");							// 作成したプレーン群
			mgr		= m_GUIStageCoverView.GetComponent<CoverFlowManager>();
			child = null;
			if(target!=null && mgr!=null){
				for(int i=0;i<mgr.p_CoverFlowLength;i++){
					// Cover i is looked up by a two-digit index, so cover 5 resolves to
					// "StageCoverFlow05/Lock".
					child	= target.FindChild("StageCoverFlow"+String.Format("{0:D2}",i)+"/Lock");
					if(child!=null){
						// Cover i stands for stage stageLevel*10+i+1. Scale is set along with
						// the active flag, so a hidden lock also takes up no space.
						if(Data.IsStageOpen(stageLevel*10+i+1)){
							child.gameObject.SetActiveRecursively(false);
							child.localScale = Vector3.zero;
						}else{
							child.gameObject.SetActiveRecursively(true);
							child.localScale = Vector3.one;
						}
					}
				}
			}
		}

		// 格納庫ボタン表記
		parent	= m_GUIStageSelectCover.transform.FindChild("HangarPanel");					// 格納庫ボタン
		if(parent!=null){
			child = parent.FindChild("BgFont");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_SETUP_HUNGER");
				}
			}
			// Iterating a Transform visits only its direct children. Their renderers, the panel's
			// own renderer and its collider are all switched by IsCustomizeOpen. While customizing
			// is closed, the button is both invisible and unclickable.
			foreach(Transform n in parent){
				n.renderer.enabled	= Data.IsCustomizeOpen();
			}
			parent.renderer.enabled = Data.IsCustomizeOpen();
			parent.collider.enabled = Data.IsCustomizeOpen();
		}
	}

	/**
	 * ステージ情報画面更新
	 */
	public static void UpdateStageDate(int stage){
		// Fills the detail panel for one stage number. It writes the shot-down rate, the score
		// bonus, the item drop and the score board.
		Transform				parent	= null;
		Transform				child	= null;
		Transform				grandChild	= null;
		exSpriteFont			font ;
		Vector2					position = Vector2.zero;
		StageParam				param;
		MaterialParameter		matParam;
		CannonParameter			cannonParam;
		PartsParameter			partsParam;

		// stage is one-based here while the parameter list is indexed from zero, so stage 1 reads
		// entry 0. GetStageScore below also takes stage-1, while GetStageShotDown and IsGetBonus
		// take stage itself.
		param = ParamManager.GetStageParam().GetParam(stage-1);
		// If any parameter table is missing, the method returns before touching a label, so the
		// panel keeps whatever it showed before.
		if(param==null){
			return;
		}
		matParam = ParamManager.GetMaterialParam();
		if(matParam==null){
			return;
		}
		cannonParam = ParamManager.GetCannonParam();
		if(cannonParam==null){
			return;
		}
		partsParam = ParamManager.GetPartsParam();
		if(partsParam==null){
			return;
		}
		// ヘッド文字列
		parent	= m_GUIStageSelectCover.transform.FindChild("PlaceFont");					// 背景
		if(parent!=null){
			font = parent.GetComponent<exSpriteFont>();
			if(font!=null){
				font.text = String.Format(GameStrings.GetString("UI_STAGE"),stage);
			}
		}
		// ステージリストフォント
		parent	= m_GUIStageSelectCover.transform.FindChild("ShotDownPanel");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("ShotDownFont");							// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_SHOTDOWN");
				}
			}
			child = parent.FindChild("PerPanel/ShotPerFont");
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = String.Format(GameStrings.GetString("UI_PERSENT"),Data.GetStageShotDown(stage));
				}
			}
		}
		// ステージリストフォント
		parent	= m_GUIStageSelectCover.transform.FindChild("BonusScorePanel");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("BonusScoreFont");							// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_ITEMBONUS");
				}
			}
			// 入手済み表記
			child = parent.FindChild("GetPanel");
			if(child!=null){
				// The "obtained" marker shows only when the stage has a score bonus and the bonus
				// has already been taken.
				child.gameObject.SetActiveRecursively(param.isScore && Data.IsGetBonus(stage));
			}
			// 入手可能アイテム獲得
			child = parent.FindChild("DropItemPanel/DropItemIcon");
			if(child!=null){
				child.GetComponent<exSprite>().enabled = param.isScore;
			}
			child = parent.FindChild("DropItemPanel/DropItemFont");
			if(child!=null){
				child.GetComponent<exSpriteFont>().enabled = param.isScore;
			}
			child = parent.FindChild("DropItemPanel/Parts");
			if(child!=null){
				if(param.isScore){
					child.gameObject.SetActiveRecursively(true);
					int target=-1;
					string[] findPos = new string[]{
						"h","r","l","t"
					};
					foreach(Transform n in child){
						if(target==-1){
							for(int i=0;i<findPos.Length;i++){
								if(param.scoreBonus.IndexOf(findPos[i])>=0){
									target = i;
									break;
								}
							}
						}
						// Among the part models, only the child named "Parts_" plus
						// param.scoreBonus stays active, and every other sibling is switched off.
						if(n.name!=("Parts_"+param.scoreBonus)){
							n.gameObject.SetActiveRecursively(false);
						}else{
							n.gameObject.SetActiveRecursively(true);
						}
					}
					// The part's display data is looked up by the same scoreBonus key used for the
					// model name.
					PartsParam	param2 = partsParam.GetParam(param.scoreBonus);
					grandChild = child.FindChild("NameFont");
					// The part name is hidden once the bonus is taken, and otherwise shows the
					// part name and the score needed, as "name\nScore : threshold".
					grandChild.gameObject.SetActiveRecursively(!Data.IsGetBonus(stage));
					font = grandChild.GetComponent<exSpriteFont>();
					font.text = param2.viewName +"\nScore : " + param.scoreBoarder;
				}else{
					// The group is turned on so its name font can be found and set to the
					// empty-bonus text. The group is then turned off again and only the name font
					// is turned back on, so that text alone is shown.
					child.gameObject.SetActiveRecursively(true);
					grandChild = child.FindChild("NameFont");
					font = grandChild.GetComponent<exSpriteFont>();
					font.text = GameStrings.GetString("UI_HIGHSCORE_BONUS_EMPTY");
					child.gameObject.SetActiveRecursively(false);
					grandChild.gameObject.SetActiveRecursively(true);
				}
			}
			child = parent.FindChild("NonePanel");
			if(child!=null){
				// The "none" sprite is the inverse of isScore, so exactly one of the bonus sprite
				// and the none sprite is enabled.
				child.GetComponent<exSprite>().enabled = !param.isScore;
			}
		}
		// ステージリストフォント
		parent	= m_GUIStageSelectCover.transform.FindChild("BonusDropPanel");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("BonusDropFont");							// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_ITEMDROP");
				}
			}
			// ドロップ情報を表示
			child = parent.FindChild("DropItemPanel/DropItemIcon");
			if(child!=null){
				child.GetComponent<exSprite>().enabled = param.isDrop;
			}
			child = parent.FindChild("DropItemPanel/DropItemFont");
			if(child!=null){
				// The drop font is always enabled. It carries the empty-bonus text when nothing
				// drops and is blank when something does, because the item's name is then shown
				// under Mat.
				child.GetComponent<exSpriteFont>().enabled = true;
				
				if(param.isDrop==false){
					child.GetComponent<exSpriteFont>().text = GameStrings.GetString("UI_HIGHSCORE_BONUS_EMPTY");
				}else{
					child.GetComponent<exSpriteFont>().text = "";
				}
			}
			// アイコン差し替え
			child = parent.FindChild("DropItemPanel/Mat");
			if(child!=null){
				if(param.isDrop){
					child.gameObject.SetActiveRecursively(true);
					foreach(Transform n in child){
						// The icon child is matched by the integer value of dropItem, so a drop
						// item of 3 keeps "UIMaterial_3" and its name is read from
						// "CANNON_TYPE_3".
						if(n.name!=("UIMaterial_"+(int)param.dropItem)){
							n.gameObject.SetActiveRecursively(false);
						}else{
							n.gameObject.SetActiveRecursively(true);
						}
					}
					grandChild = child.FindChild("NameFont");
					grandChild.gameObject.SetActiveRecursively(true);
					font = grandChild.GetComponent<exSpriteFont>();
					font.text = GameStrings.GetString("CANNON_TYPE_"+(int)(param.dropItem));
				}else{
					child.gameObject.SetActiveRecursively(false);
				}
			}
			// なしの表示
			child = parent.FindChild("NonePanel");
			if(child!=null){
				// In the drop panel, the none sprite stays disabled in both cases, because the
				// empty case is shown through the drop font text instead.
				child.GetComponent<exSprite>().enabled = false;
			}
		}
		// スコアリスト
		parent	= m_GUIStageSelectCover.transform.FindChild("ScorePanel");		// リストアイテム
		if(parent!=null){
			child = parent.FindChild("ScoreFont");							// 説明文
			if(child!=null){
				font = child.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_STGSLCT_SCORE");
				}
			}
			child = parent.FindChild("ScoreBoard");							// 説明文
			// 説明文
			grandChild = child.FindChild("YouFont");
			if(grandChild!=null){
				font = grandChild.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_SCORE_NAME_YOU");
				}
			}
			grandChild = child.FindChild("WorldFont");
			if(grandChild!=null){
				font = grandChild.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = GameStrings.GetString("UI_SCORE_NAME_WORLD");
				}
			}
			grandChild = child.FindChild("YouScoreFont");
			if(grandChild!=null){
				font = grandChild.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = string.Format("{0}",Data.GetStageScore(stage-1));
				}
			}
			grandChild = child.FindChild("WorldScoreFont");
			if(grandChild!=null){
				font = grandChild.GetComponent<exSpriteFont>();
				if(font!=null){
					font.text = string.Format("{0}",0);
				}
			}
		}
	}
	
	/**
	 * 格納庫画面
	 */
	public static void UpdateHunger(int honey) {
		// Refreshes the hangar screen: the cost label, which is summed from the current loadout,
		// and the honey count. Afterwards it moves the player model to the hangar locator, so the
		// model follows the hangar view whenever this is called.
		exSpriteFont			font;
		Transform				parent	= null;
		Transform				child	= null;
		Transform				grandChild	= null;

		// 格納庫ボタン表記
		parent	= m_GUIHunger.transform;					// 最上階層
		if(parent!=null){
			int costEquip = 0;
			int costBuy =0 ;
			child = parent.FindChild("CostPanel");
			if(child!=null){
				grandChild = child.FindChild("CostHead");
				if(grandChild!=null){
					font = grandChild.GetComponent<exSpriteFont>();
					if(font!=null){
						font.text = GameStrings.GetString("UI_HUNGER_COST");
					}
				}
				// 現在のセットアップと購入済みセットアップのコストを算出
				PartsParameter 	partsParam		= ParamManager.GetPartsParam();
				CannonParameter 	cannonParam		= ParamManager.GetCannonParam();
				// Two totals are built in one pass over the parts. costEquip adds the cannon cost
				// for every barrel that holds a shot, and costBuy adds each part's own cost for
				// its type and level. Parts costing 10 and 20 with barrels costing 5, 5 and 3 show
				// "13 / 30".
				for(int i=0;i<PlayerFighter.playerParts.Length;i++){
					for(int k=0;k<PlayerFighter.playerParts[i].gunBarrels.Count;k++){
						// Empty barrels add no cost and are not looked up.
						if(PlayerFighter.playerParts[i].gunBarrels[k].playerShots == PlayerShots.None){
							continue;
						}
						if(cannonParam!=null){
							CannonParam	param2 = cannonParam.GetParam((int)PlayerFighter.playerParts[i].gunBarrels[k].playerShots,PlayerFighter.playerParts[i].gunBarrels[k].level);
							if(param2!=null){
								Debug.Log(param2.name);
								costEquip += param2.cost;
							}
						}
					}
					if(partsParam!=null){
						// The loop index doubles as the part kind, so index i is cast to
						// PlayerParts to select that part's cost table.
						PartsParam	param = partsParam.GetParamData((PlayerParts)i,PlayerFighter.playerParts[i].type,PlayerFighter.playerParts[i].level);
						if(param!=null){
							costBuy += param.cost;
						}
					}
				}
				grandChild = child.FindChild("CostFont");
				if(grandChild!=null){
					font = grandChild.GetComponent<exSpriteFont>();
					if(font!=null){
						// The label is written as equipped cost, then a slash, then the parts
						// cost.
						font.text = costEquip.ToString() + " / " + costBuy.ToString();
					}
				}
			}
			child = parent.FindChild("HoneyPanel/HoneyPot");							// ハニーポッドの数
			if(child!=null){
				grandChild = child.FindChild("HoneyFont");
				if(grandChild!=null){
					font = grandChild.GetComponent<exSpriteFont>();
					if(font!=null){
						font.text = ""+honey;
					}
				}
			}
		}
		// 待機画面モデルをカスタム状態に変化
		GameMain.setPlayerModelToLocater(GUIManager.PLAYER_LOCATOR.HANGER);
	}
	
	/**
	 * 格納庫画面
	 */
	public static void UpdateHungerCannon(int type) {
		// カスタムグループ
		Transform			custom			= m_GUIHunger.transform.FindChild("CustomGroup");
		// CannonGrp holds one model per part kind and type. type selects which part to refresh: 0
		// to 3 pick one part and -1 refreshes all four.
		Transform			parent			= custom.FindChild("CannonGrp");
		if(parent!=null){
			// Slots 0 to 3 of playerParts are read as Head, RWing, LWing and Tail, matching the
			// branches below.
			int headType	= PlayerFighter.playerParts[0].type;
			int rWingType	= PlayerFighter.playerParts[1].type;
			int lWingType	= PlayerFighter.playerParts[2].type;
			int tailType	= PlayerFighter.playerParts[3].type;
			foreach(Transform n in parent){
				// The models of the parts being updated (all for -1) are hidden first, so a model
				// of an earlier type of the same part does not stay shown.
				if(type==-1 || n.name.StartsWith(((PlayerParts)type).ToString())){
					n.gameObject.SetActiveRecursively(false);
				}
				if(type==0 || type==-1){
					// A model is shown when its name is the part name followed by the equipped
					// type, so head type 2 turns on "Head2" and then updates its cannon icons.
					if(n.name=="Head"+headType){
						n.gameObject.SetActiveRecursively(true);
						UpdateEquipCannonIcon(n,PlayerParts.Head);
					}
				}
				if(type==1 || type==-1){
					if(n.name=="RWing"+rWingType){
						n.gameObject.SetActiveRecursively(true);
						UpdateEquipCannonIcon(n,PlayerParts.RWing);
					}
				}
				if(type==2 || type==-1){
					if(n.name=="LWing"+lWingType){
						n.gameObject.SetActiveRecursively(true);
						UpdateEquipCannonIcon(n,PlayerParts.LWing);
					}
				}
				if(type==3 || type==-1){
					if(n.name=="Tail"+tailType){
						n.gameObject.SetActiveRecursively(true);
						UpdateEquipCannonIcon(n,PlayerParts.Tail);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the cannon icon for each barrel of one part inside the given model. All icon groups
	/// are switched off first, then the icon that matches each barrel's shot type and level is
	/// switched back on.
	/// </summary>
	public static void UpdateEquipCannonIcon(Transform child,PlayerParts partType){
		PartsParameter				partParam	= ParamManager.GetPartsParam();
		if(partParam==null){
			return;
		}
		Transform[]					meshs;
		Transform					meshParent;
		int 						tmpShotType;
		int							tmpShotLevel;
		// The array has one slot per barrel. A slot stays null when its barrel holds no shot, and
		// the loop at the end skips those slots.
		meshs = new Transform[PlayerFighter.playerParts[(int)partType].gunBarrels.Count];
		for(int i=0;i<PlayerFighter.playerParts[(int)partType].gunBarrels.Count;i++){
			tmpShotType  = (int)PlayerFighter.playerParts[(int)partType].gunBarrels[i].playerShots;
			tmpShotLevel = PlayerFighter.playerParts[(int)partType].gunBarrels[i].level;
			if(PlayerFighter.playerParts[(int)partType].gunBarrels[i].playerShots!=PlayerShots.None){
				// The icon path joins the part's type name, the barrel index, and the shot type
				// and level. Barrel 1 with shot type 2 at level 1 looks for
				// ".../Cannon1/CannonIcon/Cannon21".
				meshs[i] = child.FindChild(partParam.typeName[(int)partType]+"Cannon"+i+"/CannonIcon/Cannon"+tmpShotType+tmpShotLevel);
			}
			// 見えなくする
			meshParent = child.FindChild(partParam.typeName[(int)partType]+"Cannon"+i+"/CannonIcon");
			// Every barrel's icon group is switched off here, including empty barrels, so an icon
			// left on by an earlier loadout does not stay visible.
			meshParent.gameObject.SetActiveRecursively(false);
		}
		foreach(Transform n in meshs){
			if(n==null){
				continue;
			}
			// 表示
			n.gameObject.SetActiveRecursively(true);
		}
	}
}
