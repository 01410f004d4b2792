/*
 * Fills in the custom shop and equip dialog and the end-of-stage result screen for the static
 * GUIManager. UpdateCstmDialog reads the cannon, material and parts parameter tables, then
 * branches on m_CustomDialogKind: it activates only the child objects whose names match the chosen
 * type and level, and writes localized text into exSpriteFont labels. The result half writes fixed
 * captions (UpdateResult), zeroes the count labels (ClearResult), plays open and close animations
 * on each row, and decides whether customization unlocks. ResultGunBarrelsBreakCheck randomly
 * breaks equipped cannons and saves them, after which ResultBreakGunPoint places a name label on
 * each broken barrel.
 */
using UnityEngine;
using kind = GUIManager.CSTMDIALOG_KIND;

public static partial class GUIManager {
	//-----    Function    -----//
	static public void UpdateCstmDialog(int type, int level) {
		// Every FindChild path below is relative to this dialog root, which is read before any of
		// the parameter checks.
		Transform trans = m_GUIDialogCustome.transform;
		Transform obj = null;
		exSpriteFont font = null;
		// All three tables must load, along with the cannon row for (type, level) and the material
		// row for type. If any of these is missing, the method returns before touching the UI,
		// even in the parts modes that never read the cannon data.
		CannonParameter cannonParam = ParamManager.GetCannonParam();
        CannonParam param = null;
		MaterialParameter matParam = ParamManager.GetMaterialParam();
		MaterialParam mParam = null;
		PartsParameter partsParam = ParamManager.GetPartsParam();
		PartsParam pParam = null;

		if (cannonParam == null)
			return;
		if(matParam == null)
			return;
		if(partsParam == null)
			return;
        // param provides attack, cost, materialCount and price for the cannon at this type and
        // level.
        param = cannonParam.GetParam(type, level);
        if (param == null)
			return;
		mParam = matParam.GetParam(type);
		if(mParam == null)
			return;

		if (trans == null)
			return;
		// Create mode prices the cannon in materials, showing the required count beside the owned
		// count. It hides the cannon and honey cost icons that buy mode uses in the same
		// CostPanel.
		if(m_CustomDialogKind == kind.CANNON_CREATE) {
			// Only the child named "Cannon" + type + level stays active. For example, type 2 and
			// level 1 keeps "Cannon21" and deactivates every sibling.
			obj = trans.FindChild("CannonCreate/DatePanel/CannonIcon");
			if(obj != null)
				foreach(Transform child in obj)
					child.gameObject.SetActiveRecursively(child.name == "Cannon" + type + level);
			obj = trans.FindChild("CannonCreate/DatePanel/BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					// The level is shown one-based, so level 0 is formatted as 1 by UI_LV. The
					// type name and level go on one line, with attack and cost on the next.
					font.text = GameStrings.GetString("CANNON_TYPE_KANA_" + type);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_LV"), level+1);
					font.text += "\n";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_ATTACK"), param.attack);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_COST"), param.cost);
				}
			}
			// Keeps only the "UIMaterial_" + type icon. CountFont is also a child of CostMat and
			// its name never matches, so this loop switches it off.
			obj = trans.FindChild("CannonCreate/CostPanel/CostMat");
            if (obj != null)
            {
                foreach(Transform child in obj)
                    child.gameObject.SetActiveRecursively(child.name == "UIMaterial_" + type);
            }
			// This count label was just deactivated by the loop above, so it is reactivated after
			// its text is set.
			obj = trans.FindChild("CannonCreate/CostPanel/CostMat/CountFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
                    // Material quantity needed to build this cannon.
                    font.text = string.Format(GameStrings.GetString("UI_COUNT"), param.materialCount);
					obj.gameObject.SetActiveRecursively(true);
				}
			}
			obj = trans.FindChild("CannonCreate/CostPanel/MyMat");
            if (obj != null)
            {
                foreach(Transform child in obj)
                    child.gameObject.SetActiveRecursively(child.name == "UIMaterial_" + type);
            }
            obj = trans.FindChild("CannonCreate/CostPanel/MyMat/CountFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					// Player's current stock of this material, shown next to the requirement.
					font.text = string.Format(GameStrings.GetString("UI_COUNT"), Data.GetMaterialCount(type));
					obj.gameObject.SetActiveRecursively(true);
				}
			}
			// These two icons belong to buy mode and would otherwise stay visible from an earlier
			// buy dialog.
			obj = trans.FindChild("CannonCreate/CostPanel/CannonIcon");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);
			obj = trans.FindChild("CannonCreate/CostPanel/HoneyIcon");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);

			//-- 右ボタンのセット
			obj = trans.FindChild("CannonCreate/CreatePanel");
			// Of the three right-hand button panels, only CreatePanel remains active in this mode.
			if(obj != null)
				obj.gameObject.SetActiveRecursively(true);
			obj = trans.FindChild("CannonCreate/BuyPanel");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);
			obj = trans.FindChild("CannonCreate/EquipPanel");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);

			//-- 購入個数選択
			for(int i = 0; i < 3; i++) {
				// Each of the three purchase options costs memoryPrice times buyCount[i] honey.
				// For example, a price of 50 with buyCount[i] = 10 shows 500. buyCount therefore
				// needs at least three entries.
				obj = trans.FindChild("BuyMatGrp/BuyMatPanel" + i + "/HoneyIcon/BuyMatFont");
				if(obj != null) {
					font = obj.GetComponent<exSpriteFont>();
					if(font != null) {
						font.text = "" + mParam.memoryPrice * matParam.buyCount[i];
						obj.gameObject.SetActiveRecursively(true);
					}
				}
				// Same icon selection as above; it turns off the Mat/CountFont label, which is
				// restored just below.
				obj = trans.FindChild("BuyMatGrp/BuyMatPanel" + i + "/Mat");
                if (obj != null)
                {
                    foreach (Transform child in obj)
                        child.gameObject.SetActiveRecursively(child.name == "UIMaterial_" + type);
                }
                obj = trans.FindChild("BuyMatGrp/BuyMatPanel" + i + "/Mat/CountFont");
				if(obj != null) {
					font = obj.GetComponent<exSpriteFont>();
					if(font != null) {
						font.text = string.Format(GameStrings.GetString("UI_COUNT"), matParam.buyCount[i]);
						obj.gameObject.SetActiveRecursively(true);
					}
				}
			}

			//-- 所持ハニー
			obj = trans.FindChild("PointGrp/PointPanel/HoneyFont");
			// Player's honey balance, which the option prices above can be compared against.
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = "" + Data.GetHoneyCount();
					obj.gameObject.SetActiveRecursively(true);
				}
			}
        }
		else if(m_CustomDialogKind == kind.CANNON_BUY) {
			// When Main.GetEmptyCannonCount is above zero for this type and level, the header
			// label is blanked. Otherwise it keeps whatever text it already had.
			if(Main.GetEmptyCannonCount(type, level) > 0) {
				obj = trans.FindChild("HeadFont");
				    
       		    if(obj != null) {
					font = obj.GetComponent<exSpriteFont>();
					if(font != null)
						font.text = "";
				}
			}
			obj = trans.FindChild("CannonCreate/DatePanel/CannonIcon");
			if(obj != null)
				foreach(Transform child in obj)
					child.gameObject.SetActiveRecursively(child.name == "Cannon" + type + level);
			obj = trans.FindChild("CannonCreate/DatePanel/BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("CANNON_TYPE_KANA_" + type);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_LV"), level+1);
					font.text += "\n";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_ATTACK"), param.attack);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_COST"), param.cost);
				}
			}
			// Buy mode hides both material rows. It shows the cost as a cannon icon with a count
			// plus a honey price instead.
			obj = trans.FindChild("CannonCreate/CostPanel/CostMat");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);
			obj = trans.FindChild("CannonCreate/CostPanel/MyMat");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(false);
			obj = trans.FindChild("CannonCreate/CostPanel/CannonIcon");
			if(obj != null) {
				foreach(Transform child in obj) {
					child.gameObject.SetActiveRecursively(child.name == "Cannon" + type + level);
				}
			}
			// The loop above switched this label off because its name does not match, so it is
			// turned back on after the count is written.
			obj = trans.FindChild("CannonCreate/CostPanel/CannonIcon/CountFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = string.Format(GameStrings.GetString("UI_COUNT"), Main.GetEmptyCannonCount(type, level));
					obj.gameObject.SetActiveRecursively(true);
				}
			}
			obj = trans.FindChild("CannonCreate/CostPanel/HoneyIcon");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(true);
			//cost
			obj = trans.FindChild("CannonCreate/CostPanel/HoneyIcon/CountFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					// The honey price comes from the cannon row; HoneyIcon was activated just
					// above.
					font.text = "" + param.price;
				}
			}

			obj = trans.FindChild("CannonCreate/CreatePanel");
			if (obj != null)
				obj.gameObject.SetActiveRecursively(false);
			obj = trans.FindChild("CannonCreate/BuyPanel");
			if (obj != null)
				obj.gameObject.SetActiveRecursively(true);
			obj = trans.FindChild("CannonCreate/EquipPanel");
			// BuyPanel is always shown here, while EquipPanel appears only when the empty-cannon
			// count is above zero.
			if (obj != null)
				obj.gameObject.SetActiveRecursively(Main.GetEmptyCannonCount(type, level) > 0);

			//-- 所持ハニー
			obj = trans.FindChild("PointGrp/PointPanel/HoneyFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = "" + Data.GetHoneyCount();
					obj.gameObject.SetActiveRecursively(true);
				}
			}
        }
		else if(m_CustomDialogKind == kind.CANNON_EQUIP || m_CustomDialogKind == kind.CANNON_REMOVE) {

			// Equip and remove share one layout. The data panel is activated as a whole, and then
			// the icon loop hides every cannon that does not match.
			obj = trans.FindChild("CannonRemove/DatePanel");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(true);
			
			obj = trans.FindChild("CannonRemove/DatePanel/CannonIcon");
			if(obj != null)
				foreach(Transform child in obj)
					child.gameObject.SetActiveRecursively(child.name == "Cannon" + type + level);
			obj = trans.FindChild("CannonRemove/DatePanel/BgFont");
			if (obj != null)
			{
				obj.gameObject.SetActiveRecursively(true);
				font = obj.GetComponent<exSpriteFont>();
				if (font != null)
				{
					font.text = GameStrings.GetString("CANNON_TYPE_KANA_" + type);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_LV"), level + 1);
					font.text += "\n";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_ATTACK"), param.attack);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_COST"), param.cost);
				}
			}
        }
		else if(m_CustomDialogKind == kind.PARTS_BUY) {
			// The part offered is (type, level) of the body part being edited.
			pParam = partsParam.GetParamData(m_EditType, type, level);
			// Parts mode returns here without changing the UI when the parts table has no row for
			// the edited slot, type and level.
			if(pParam == null)
				return;
            // The visible part image is chosen by the edited body part, via typeName[m_EditType],
            // and not by type or level.
            obj = trans.FindChild("PartsBuy/DatePanel/Parts");
			if(obj != null)
				foreach(Transform child in obj)
					child.gameObject.SetActiveRecursively(child.name == partsParam.typeName[(int)m_EditType]);
			obj = trans.FindChild("PartsBuy/DatePanel/BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					// The label shows the part's display name, then its slot count and parts cost
					// on the second line.
					font.text = pParam.viewName;
					font.text += "\n";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_SLOT"), pParam.slotCnt);
					font.text += "  ";
					font.text += string.Format(GameStrings.GetString("UI_DIALOG_PARTSCOST"), pParam.cost);
				}
			}
			
			//cost
			obj = trans.FindChild("PartsBuy/CostPanel/HoneyIcon");
			if(obj != null)
				obj.gameObject.SetActiveRecursively(true);
			// Honey price of the part, written into the cost icon activated just above.
			obj = trans.FindChild("PartsBuy/CostPanel/HoneyIcon/CountFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = "" + pParam.price;
				}
			}
			
			//-- 所持ハニー
			obj = trans.FindChild("PointGrp/PointPanel/HoneyFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = "" + Data.GetHoneyCount();
					obj.gameObject.SetActiveRecursively(true);
				}
			}
        }
		else if(m_CustomDialogKind == kind.PARTS_DOWNGRADE) {
			// Downgrade mode only hides its data panel. Kinds not matched by any branch leave the
			// dialog unchanged.
			obj = trans.FindChild("DownGrade/DatePanel");
			if (obj != null)
				obj.gameObject.SetActiveRecursively(false);           
		}

	}

	//-----    Function    -----//
	static public void ClearResult() {
		// Writes 0 into all five count labels. Each setter reads its row field directly, so all
		// five row objects must be assigned.
		SetResultHoney(0);
		SetResultScore(0);
		SetResultShotDown(0);
		SetResultBomb(0);
		SetResultDead(0);
	}
	
	/// <summary>
	/// Writes the fixed localized captions for each row and button. The numbers themselves are
	/// written by the SetResult methods.
	/// </summary>
	static public void UpdateResult() {
		Transform obj = null;
		exSpriteFont font = null;

		// Unity's object-to-bool conversion makes this return both when the panel is null and when
		// it has been destroyed.
		if (!m_GUIResult)
			return;
		if(m_GUIResultScore != null) {
			font = m_GUIResultScore.GetComponent<exSpriteFont>();
			if(font != null)
				font.text = GameStrings.GetString("UI_RESULT_SCORE");
		}
		if(m_GUIResultHoney != null) {
			font = m_GUIResultHoney.GetComponent<exSpriteFont>();
			if(font != null)
				font.text = GameStrings.GetString("UI_RESULT_HONEY");
		}
		if(m_GUIResultShotDown != null) {
			font = m_GUIResultShotDown.GetComponent<exSpriteFont>();
			if(font != null)
				font.text = GameStrings.GetString("UI_RESULT_SHOTDOWN");
		}
		if(m_GUIResultBomb != null) {
			font = m_GUIResultBomb.GetComponent<exSpriteFont>();
			if(font != null)
				font.text = GameStrings.GetString("UI_RESULT_BOMB");
		}
		if(m_GUIResultDead != null) {
			font = m_GUIResultDead.GetComponent<exSpriteFont>();
			if(font != null)
				font.text = GameStrings.GetString("UI_RESULT_DEAD");
		}
		if(m_GUIResultTwitter != null) {
			// The post and navigation buttons each carry their caption in a child named BgFont.
			obj = m_GUIResultTwitter.transform.FindChild("BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null)
					font.text = GameStrings.GetString("POST_PANEL");
			}
		}
		if(m_GUIResultFaceBook != null) {
			obj = m_GUIResultFaceBook.transform.FindChild("BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null)
					font.text = GameStrings.GetString("POST_PANEL");
			}
		}
		if(m_GUIResultToStage != null) {
			obj = m_GUIResultToStage.transform.FindChild("BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null)
					font.text = GameStrings.GetString("UI_SETUP_SELECT");
			}
		}
		if(m_GUIResultToHangar != null) {
			obj = m_GUIResultToHangar.transform.FindChild("BgFont");
			if(obj != null) {
				font = obj.GetComponent<exSpriteFont>();
				if(font != null)
					font.text = GameStrings.GetString("UI_SETUP_HUNGER");
			}
			// The hangar button is shown or hidden through its own renderer and its children's
			// renderers rather than by deactivation. Its collider is disabled along with them, so
			// it cannot be clicked while invisible.
			foreach(Transform ChildObj in m_GUIResultToHangar.transform) {
				ChildObj.renderer.enabled = Data.IsCustomizeOpen();
			}
			m_GUIResultToHangar.renderer.enabled = Data.IsCustomizeOpen();
			m_GUIResultToHangar.collider.enabled = Data.IsCustomizeOpen();
		}
	}
	/// <summary>
	/// Shows or hides the break notice and all of its children together.
	/// </summary>
	static public void UpdateResultBreak(bool isBreak) {
		if(m_GUIResultBreakInfo != null) {
			m_GUIResultBreakInfo.SetActiveRecursively(isBreak);
		}
	}
	/// <summary>
	/// Hides the hangar button until the RESULT_HAND tutorial step is done, then checks whether
	/// this result unlocks customization. The hangar field is used here without a null check.
	/// </summary>
	static public void UpdateResultButton(int stage, int score, int matId) {
		if(!Data.GetTutorialEnd((int)TUT_STATE.RESULT_HAND)) {
				m_GUIResultToHangar.SetActiveRecursively(false);
		}
       
		// 強化パーツ取得条件ON
		if(!Data.IsCustomizeOpen()) {
			// There are two unlock paths. If a part dropped and matId is valid, owning three or
			// more of that material unlocks; a negative matId falls through to the score path
			// instead. For the score path, stage is one-based and table rows are zero-based, so
			// stage 3 reads row 2 and unlocks when score >= scoreBoarder on a score-type stage.
			if(GameMain.dropPart && matId >= 0) {
				if(Data.GetMaterialCount(matId) >= 3)
					Data.SetCustomizeOpen(1);
			}
			else {
				StageParameter sParam = ParamManager.GetStageParam();
				StageParam param = null;
				param = sParam.GetParam(stage - 1);
				if(param != null && param.isScore == true) {
					if(score >= param.scoreBoarder)
						Data.SetCustomizeOpen(1);
				}
			}
		}
	}

	/// <summary>
	/// Returns true while the background or any of the five count rows is still animating, so
	/// callers can wait before the next step. Both title outcomes return false, so the title
	/// animation never counts.
	/// </summary>
	public static bool IsMoveResult() {
		if(m_GUIResultBG.animation.isPlaying) {
			return true;
			}
		if(m_GUIResultHoney.animation.isPlaying) {
			return true;
			}
		if(m_GUIResultScore.animation.isPlaying) {
			return true;
			}
		if(m_GUIResultShotDown.animation.isPlaying) {
			return true;
			}
		if(m_GUIResultBomb.animation.isPlaying) {
			return true;
			}
		if(m_GUIResultDead.animation.isPlaying) {
			return true;
			}
		if (m_GUIResultTitle.animation.isPlaying){
			return false;
		}
		return false;
	}

	/// <summary>
	/// Activates the result panel and refreshes its captions. The header shows the game-over text
	/// or the stage-clear text with the stage number.
	/// </summary>
	static public void OpenResult(bool gameover, int score, int honey, int shotdown, int stage) {
		exSpriteFont head = null;
		if(!m_GUIResult)
			return;
		SetActive(KIND.RESULT, true);
		UpdateResult();
		head = m_GUIResultHead.GetComponent<exSpriteFont>();
		if(head != null) {
			if(gameover)
				head.text = GameStrings.GetString("UI_RESULT_HEAD_1");
			else
				head.text = string.Format(GameStrings.GetString("UI_RESULT_HEAD_0"), stage);
		}

		m_GUIResultBG.animation.Play("ResultOpen");
		
		// Runs after the open animation starts, so every count row begins at zero until a setter
		// writes the real value.
		ClearResult();
	}

	static public void CloseResult(bool clearFlag) {
		if(!m_GUIResult)
			return;
		
		// Starts the closing animations on the background, the title and each count row.
		m_GUIResultBG.animation.Play("ResultClose");
		m_GUIResultTitle.animation.Play("ResultBgClose");

		CloseResultScore();
		CloseResultHoney();
		CloseResultShotDown();
		CloseResultBomb();
		CloseResultDead();
		//set falg false post button
		if(clearFlag) {
			CloseResultFaceBook();
			CloseResultTwitter();
		}
	}

	/// <summary>
	/// Writes the score into the row's CountFont child. m_GUIResultScore must be assigned, because
	/// it is read before any check.
	/// </summary>
	static public void SetResultScore(int score) {
		exSpriteFont font = null;
		Transform obj = m_GUIResultScore.transform.FindChild("CountFont");
		if(obj != null)
			font = obj.GetComponent<exSpriteFont>();
		if(font != null)
			font.text = "" + score;
	}

	/// <summary>
	/// Same pattern as the score setter, for the honey row.
	/// </summary>
	static public void SetResultHoney(int honey) {
		exSpriteFont font = null;
		Transform obj = m_GUIResultHoney.transform.FindChild("CountFont");
		if(obj != null)
			font = obj.GetComponent<exSpriteFont>();
		if(font != null)
			font.text = "" + honey;
	}

	/// <summary>
	/// Same pattern, for the shot-down row.
	/// </summary>
	static public void SetResultShotDown(int shotdown) {
		exSpriteFont font = null;
		Transform obj = m_GUIResultShotDown.transform.FindChild("CountFont");
		if(obj != null)
			font = obj.GetComponent<exSpriteFont>();
		if(font != null)
			font.text = "" + shotdown;
	}

	/// <summary>
	/// Same pattern, for the bomb row.
	/// </summary>
	static public void SetResultBomb(int bomb) {
		exSpriteFont font = null;
		Transform obj = m_GUIResultBomb.transform.FindChild("CountFont");
		if(obj != null)
			font = obj.GetComponent<exSpriteFont>();
		if(font != null)
			font.text = "" + bomb;
	}

	/// <summary>
	/// Same pattern, for the dead row.
	/// </summary>
	static public void SetResultDead(int dead) {
		exSpriteFont font = null;
		Transform obj = m_GUIResultDead.transform.FindChild("CountFont");
		if(obj != null)
			font = obj.GetComponent<exSpriteFont>();
		if(font != null)
			font.text = "" + dead;
	}



	/// <summary>
	/// Plays the row's open clip and does nothing when the row object is missing or destroyed. The
	/// four methods below follow the same pattern for their own rows.
	/// </summary>
	static public void OpenResultScore(){
		if(!m_GUIResultScore)
			return;
		m_GUIResultScore.animation.Play("ResultScoreOpen");
	}
	static public void OpenResultHoney(){
		if(!m_GUIResultHoney)
			return;
        m_GUIResultHoney.animation.Play("ResultHoneyOpen");
	}
	static public void OpenResultShotDown(){
		if(!m_GUIResultShotDown)
			return;
		m_GUIResultShotDown.animation.Play("ResultShotDownOpen");
	}
	static public void OpenResultBomb(){
		if(!m_GUIResultBomb)
			return;
		m_GUIResultBomb.animation.Play("ResultBombOpen");
	}
	static public void OpenResultDead(){
		if(!m_GUIResultDead)
			return;
		m_GUIResultDead.animation.Play("ResultDeadOpen");
	}

	/// <summary>
	/// Close counterparts of the open methods above, each guarded the same way.
	/// </summary>
	static public void CloseResultScore(){
		if(!m_GUIResultScore)
			return;
		m_GUIResultScore.animation.Play("ResultScoreClose");
	}
	static public void CloseResultHoney(){
		if(!m_GUIResultHoney)
			return;
		m_GUIResultHoney.animation.Play("ResultHoneyClose");
	}
	static public void CloseResultShotDown(){
		if(!m_GUIResultShotDown)
			return;
		m_GUIResultShotDown.animation.Play("ResultShotDownClose");
	}
	static public void CloseResultBomb(){
		if(!m_GUIResultBomb)
			return;
		m_GUIResultBomb.animation.Play("ResultBombClose");
	}
	static public void CloseResultDead(){
		if(!m_GUIResultDead)
			return;
		m_GUIResultDead.animation.Play("ResultDeadClose");
	}

	static public void OpenResultFaceBook() {
	}

	static public void CloseResultFaceBook() {
	}

	static public void OpenResultTwitter() {
	}

	static public void CloseResultTwitter() {
	}

	/// <summary>
	/// Rolls a break chance for every working barrel on the four player parts. Barrels that are
	/// Broken, Dirty or None are skipped. The table row is shotType * CannonLevelMax + level, and
	/// breakPer is a percentage. When the cannon table is missing, nothing is rolled or saved and
	/// the method returns false.
	/// </summary>
	static public bool ResultGunBarrelsBreakCheck() {
		bool breakFlag = false;
		CannonParameter param = ParamManager.GetCannonParam();
		if(param != null) {
			PlayerPart obj = null;

			for(int i=0; i < 4; i++){
				obj = PlayerFighter.playerParts[i];
				
				for(int j=0; j < obj.gunBarrels.Count; j++) {
					if(obj.gunBarrels[j].playerShots == PlayerShots.Broken || obj.gunBarrels[j].playerShots == PlayerShots.Dirty || obj.gunBarrels[j].playerShots == PlayerShots.None) {
						continue;
					}
					// Debug logging runs only when Property.release is false.
					if(Property.release == false) {
						Debug.Log("ShotType : " + obj.gunBarrels[j].playerShots + " / Level : " + obj.gunBarrels[j].level);
					}
					CannonParam cParam = param.GetParam((int)obj.gunBarrels[j].playerShots * CannonLevelMax + obj.gunBarrels[j].level);
                    if (cParam == null)
                        continue;
					// The chance is scaled by deaths this run: 0 deaths gives x0.1, 1 gives x0.3,
					// 2 gives x0.5, and 3 or more gives the full rate. For example, breakPer 20
					// with one death gives 0.2 * 0.3 = 0.06, so a roll below 0.06 breaks the
					// barrel.
					float random = Random.value;
					float breakPer = cParam.breakPer/100.0f;
					if(Main.PlayerDeathCount <= 0)
						breakPer *= 0.1f;
					else if(Main.PlayerDeathCount == 1)
						breakPer *= 0.3f;
					else if(Main.PlayerDeathCount == 2)
						breakPer *= 0.5f;

					if(Property.release == false) {
						Debug.Log("Break! : " + random + " < " + breakPer);
					}
					if(random < breakPer) {
						if(Property.release == false) {
							Debug.Log("" + obj.gunBarrels[j].playerShots + " => Broken");
						}
						// Decrements the owned count for that type and level before the barrel is
						// marked Broken. The order matters because the count call still needs the
						// original shot type.
						Data.AddCannonCount((int)obj.gunBarrels[j].playerShots, obj.gunBarrels[j].level, -1);
						obj.gunBarrels[j].playerShots = PlayerShots.Broken;
						breakFlag = true;
					}
				}
			} 
			// Saves the cannon state after every check, whether or not anything broke; the return
			// value reports whether any barrel broke.
			Main.PlayerCannonSave();
		}
		return breakFlag;
	}

	// 表示されている砲台を砲台名表示
    static public void ResultBreakGunPoint()
    {
        // For each Broken barrel on the four parts, places a CannonName prefab at the barrel's
        // location under the result locator. The prefab is loaded again for every barrel.
        PlayerPart obj = null;
        for (int i = 0; i < 4; i++)
        {
            obj = PlayerFighter.playerParts[i];
            for (int j = 0; j < obj.gunBarrels.Count; j++)
            {
                if (obj.gunBarrels[j].playerShots != PlayerShots.Broken)
                    continue;
                GameObject resources = (GameObject)Resources.Load("UI/Prefabs/CannonName");
                if (resources == null)
                    continue;

                GameObject created = (GameObject)GameObject.Instantiate(resources);
                if (created == null)
                    continue;

                created.transform.position = obj.gunBarrels[j].location.transform.position;
                created.transform.localScale = Vector3.one;
                created.transform.localRotation = Quaternion.identity;
                Debug.Log(created.name);
                // Assigning a new parent keeps the world position set just above, so the label
                // stays on the barrel.
                created.transform.parent = GetPlayerLocator(PLAYER_LOCATOR.RESULT).transform;
                Transform nameobj = created.transform.FindChild("NameFont");                
                // The prefab is expected to contain a NameFont child. The anchor pushes the text
                // away from the barrel according to the part index: 0 is bottom-center, 1
                // mid-left, 2 mid-right and 3 top-center.
                exSpriteFont namefont = nameobj.GetComponent<exSpriteFont>();
                if (i == 0)
                    namefont.anchor = exPlane.Anchor.BotCenter;
                else if (i == 1)
                    namefont.anchor = exPlane.Anchor.MidLeft;
                else if (i == 2)
                    namefont.anchor = exPlane.Anchor.MidRight;
                else if (i == 3)
                    namefont.anchor = exPlane.Anchor.TopCenter;

            }
        }
    }
}
