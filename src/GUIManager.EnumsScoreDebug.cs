/*
 * Holds the GUI manager's screen, dialog and locator enumerations and a set of static helpers that
 * fill on-screen panels from saved game data. Most helpers find child transforms by fixed names
 * under a stored root object, null-check each step, and write localized strings from GameStrings
 * into exSpriteFont components. LoadHelpTex keeps each loaded help texture in m_HelpTex, and
 * ReleaseHelpTex unloads only the slots that the loader filled, so it belongs after loading. Input
 * helpers turn back-button presses, the Escape key and horizontal swipe distance from the
 * controller into booleans.
 */
using UnityEngine;

public static partial class GUIManager {
	/// <summary>
	/// NUM comes last, so its integer value equals the number of entries before it, NONE included.
	/// </summary>
	public enum KIND {
		NONE = 0,
		START,
		FACE,
		TITLE,
		SETUP,
		SETUP_ACCOUNT,
		SETUP_HONEY,
		HELP,
		HELPPAGE,
		CONFIG,
		SHOP,
		DIALOG,
		DIALOG_CHECK,
		DIALOG_PARTS,
		DIALOG_CUSTOM,
		RESULT,
		INFO,
		SCORE,
		LIST_VIEW,
		STAGESELECT_LIST,
		CMN_BLACK_PANEL,
		SHOP_BLACK_PANEL,
		STAGESELECT_COVER,
		BG,
		COVERMNG,
		RESULT_FB,
		RESULT_TW,
		HUNGER,
		HUNGER_PARTS,
		SELECT_PARTS,
		LIST_PARTS,
		LIST_CANNON,
		LAB,
		LABCANNON,
		GRAY_PLANE0,
		GRAY_PLANE1,
		GRAY_PLANE2,
		NUM
	}
	
	public enum DIALOG_KIND {
		NONE = 0,
		COMMON_MSG,
		TEST00,
		DAILY_PRESENT,
		REVAIVAL_CHECK,
		RECOVERY_CHECK,
		POWERUP_CHECK,
		TYPE_UNLOCK,
		CLEAR_BONUS,
		NON_MEDAL,
		SCORE_BONUS,
		DROP_BONUS,
		CANNON_RESET,
		BUY_MATERIAL,
		EMPTY_MEMORY,
		NUM
	}
	
	public enum CSTMDIALOG_KIND {
		NONE = 0,
		SELECT_HUNGER,
		CANNON_CREATE,
		CANNON_BUY,
		CANNON_EQUIP,
		CANNON_REMOVE,
		EMPTY_MATERIAL,
		EMPTY_MEMORY,
		EMPTY_COST,
		EMPTY_CANNON,
		PARTS_BUY,
		PARTS_DOWNGRADE,
		NUM
	}
	
	public enum DIALOG_MODE {
		SELECT = 0,
		CHECK,
		ITEM,
		CONTINUE,
		RECOVERY,
		CLEAER_BONUS,
		NON_MEDAL,
		SCORE_BONUS,
		DROP_BONUS,
		EMPTY_MEMORY,
		NUM
	}

	/// <summary>
	/// GetPlayerLocator casts these values to int to index m_PlayerLocator, so the order of entries
	/// is the order of array slots; NONE and NUM are rejected there.
	/// </summary>
	public enum PLAYER_LOCATOR
	{
		NONE = 0,
		SETUP,
		HANGER,
		RESULT,
		PARTS,
		PARTS_HEAD0,
		PARTS_HEAD1,
		PARTS_HEAD2,
		PARTS_RWING0,
		PARTS_RWING1,
		PARTS_RWING2,
		PARTS_LWING0,
		PARTS_LWING1,
		PARTS_LWING2,
		PARTS_TAIL0,
		PARTS_TAIL1,
		PARTS_TAIL2,

		NUM
	}

	// ヘルプページ画像をロードする.
	public static void LoadHelpTex()
	{
		Transform help = null;
		Transform page = null;
		Texture2D tex = null;
		
		help = m_GUIHelp.transform;
		if(help != null)
		{
			// Page i uses the child named Page{i}Panel but texture number i+1 padded to two
			// digits: page 0 loads UI/Help/help_01 and page 9 loads help_10.
			for(int i = 0; i < GUIManager.HelpMax; ++i)
			{
				page = help.FindChild("Page" + i + "Panel");
				// A missing panel or a missing texture skips only that page and leaves its
				// m_HelpTex slot as it was.
				if(page == null) continue;
				
				tex = (Texture2D)Resources.Load("UI/Help/help_" + string.Format("{0:D2}", i + 1), typeof(Texture2D));
				if(tex == null) continue;
				
				// Keeping the reference here lets ReleaseHelpTex unload exactly the assets this
				// loop loaded.
				m_HelpTex[i] = tex;
				page.renderer.material.mainTexture = tex;
			}
		}
	}

	// ヘルプページ画像をアンロードする.
	public static void ReleaseHelpTex()
	{
		Transform help = null;
		Transform page = null;
		
		help = m_GUIHelp.transform;
		if(help != null)
		{
			for(int i = 0; i < GUIManager.HelpMax; ++i)
			{
				page = help.FindChild("Page" + i + "Panel");
				if(page == null) continue;
				
				// Slots never filled by LoadHelpTex are skipped, so calling this twice, or before
				// loading, leaves them alone.
				if(m_HelpTex[i] == null) continue;
				Resources.UnloadAsset(m_HelpTex[i]);
				m_HelpTex[i] = null;
				// Clearing mainTexture after the unload stops the page material from pointing at
				// the released asset.
				page.renderer.material.mainTexture = null;
			}
		}
	}

	// 総合成績更新
	public static void UpdateScore() {
		Transform panel = null;
		Transform child = null;
		exSpriteFont font = null;

		// Unity's bool conversion treats a destroyed object as missing too, so nothing is written
		// then.
		if(!m_GUIScore) return;

		// タイトル
		panel = m_GUIScore.transform.FindChild("BgPanel");
		if(panel != null) {
			child = panel.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_SCORE");
				}
			}
		}

		// 戻る
		panel = m_GUIScore.transform.FindChild("BackPanel");
		if(panel != null) {
			child = panel.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("BUTTON_BACK");
				}
			}
		}

		// 獲得ボムストック総数
		panel = m_GUIScore.transform.FindChild("TotalBombFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_BOMB");
			}
			// Each stat row writes its label into the row's own font and then rebinds font to the
			// child named Font for the value; if that child is absent, font still refers to the
			// row's font and the value replaces the label text.
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				font.text = "" + Data.GetTotalBomb();
			}
		}
		
		// 倒した機数総数
		panel = m_GUIScore.transform.FindChild("TotalDeadFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_DEAD");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				font.text = "" + Data.GetTotalDead();
			}
		}
		
		// 獲得ハニー総数
		panel = m_GUIScore.transform.FindChild("TotalHoneyFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_HONEY");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				font.text = "" + Data.GetTotalHoney();
			}
		}
		
		// 獲得スコア総数
		panel = m_GUIScore.transform.FindChild("TotalScoreFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_SCORE");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				font.text = "" + Data.GetTotalScore();
			}
		}
		
		// ミッションクリア率
		panel = m_GUIScore.transform.FindChild("TotalShotDownFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_SHOTDOWN");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				font.text = "" + Data.GetTotalShotDown();
			}
		}

		// 発見面数
		panel = m_GUIScore.transform.FindChild("TotalStageFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_STAGE");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				// The localized UI_PERSENT string is used as the format, and GetClearStageClearPer
				// is its first format argument.
				font.text = string.Format(GameStrings.GetString("UI_PERSENT"), Data.GetClearStageClearPer());
			}
		}

		// ミクスラパーツ収集率
		panel = m_GUIScore.transform.FindChild("TotalPartsFont");
		if(panel != null) {
			font = panel.GetComponent<exSpriteFont>();
			if(font != null) {
				font.text = GameStrings.GetString("UI_SCORE_TOTAL_PARTS");
			}
			child = panel.FindChild("Font");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
			}
			if(font != null) {
				// The three loops walk the first index, PartTypeMax types and PartLevelMax levels,
				// and each possessed combination adds one to num.
				int num = 0;
				// The loops cover 4 × 3 × PartLevelMax part slots, and the denominator is fixed at 120,
				// so the shown total only matches when PartLevelMax is 10.
				for(int i = 0; i < 4; ++i) {
					for(int j = 0; j < PlayerFighter.PartTypeMax; ++j) {
						for(int k = 0; k < PlayerFighter.PartLevelMax; ++k) {
							if(Data.GetPlayerPartPossess(i, j, k)) {
								num++;
							}
						}
					}
				}
				font.text = num + " / " + 120;
			}
		}

		// FBボタン
		panel = m_GUIScore.transform.FindChild("FacePanel");
		if(panel != null) {
			child = panel.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					// Both the post buttons, here and on TwitterPanel, use the same POST_PANEL
					// label.
					font.text = GameStrings.GetString("POST_PANEL");
				}
			}
		}
		
		// TWボタン
		panel = m_GUIScore.transform.FindChild("TwitterPanel");
		if(panel != null) {
			child = panel.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("POST_PANEL");
				}
			}
		}
	}

	// デバッグメニュー片付処理
	public static void ClearDebugMenu() {
		Transform sleepPlate = null;

		// デバック用
		if(!Property.release) {
			m_GUIDebugMenu = m_GUIController.GetDebugMenu();
		}

		if(!m_GUIDebugMenu) {
			return;
		}

		sleepPlate = m_GUIDebugMenu.transform.FindChild("SleepPlate");
		// This stops the tweens that UpdateDebugMenu starts on SleepPlate, the plate it animates
		// last.
		iTween.Stop(sleepPlate.gameObject);
	}

	// デバッグメニュー更新
	public static void UpdateDebugMenu() {
		// リリースビルドの場合は更新は行わない
		if(Property.release) {
			return;
		}

		exSpriteFont font = null;
		Transform plate = null;
		Transform child = null;
		Transform switchOn = null;
		Transform switchOff = null;

		// デバック用
		if(!Property.release) {
			m_GUIDebugMenu = m_GUIController.GetDebugMenu();
		}

		if(!m_GUIDebugMenu) {
			return;
		}

		// タイトル
		plate = m_GUIDebugMenu.transform.FindChild("BgPanel");
		if(plate != null) {
			child = plate.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_TITLE");
				}
			}
		}

		// 戻る
		plate = m_GUIDebugMenu.transform.FindChild("BackPanel");
		if(plate != null) {
			child = plate.FindChild("BgFont");
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("BUTTON_BACK");
				}
			}
		}


		// BGM
		plate = m_GUIDebugMenu.transform.FindChild("bgmPlate");
		if(plate != null) {
			switchOn = plate.FindChild("SwitchOn");
			switchOff = plate.FindChild("SwitchOff");
			child = plate.FindChild("BgFont");
			// Exactly one of SwitchOn and SwitchOff is active, mirroring the saved BGM flag; SE,
			// vibration and screen lock repeat the same pattern.
			if(Data.GetBgmEnable()) {
				switchOn.gameObject.SetActiveRecursively(true);
				switchOff.gameObject.SetActiveRecursively(false);
			} else {
				switchOn.gameObject.SetActiveRecursively(false);
				switchOff.gameObject.SetActiveRecursively(true);
			}
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_BGM");
				}
			}
		}
		
		// SE
		plate = m_GUIDebugMenu.transform.FindChild("sePlate");
		if(plate != null) {
			switchOn = plate.FindChild("SwitchOn");
			switchOff = plate.FindChild("SwitchOff");
			child = plate.FindChild("BgFont");
			if(Data.GetSEEnable()) {
				switchOn.gameObject.SetActiveRecursively(true);
				switchOff.gameObject.SetActiveRecursively(false);
			} else {
				switchOn.gameObject.SetActiveRecursively(false);
				switchOff.gameObject.SetActiveRecursively(true);
			}
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_SE");
				}
			}
		}
		
		// VIB
		plate = m_GUIDebugMenu.transform.FindChild("VibPlate");
		if(plate != null) {
			switchOn = plate.FindChild("SwitchOn");
			switchOff = plate.FindChild("SwitchOff");
			child = plate.FindChild("BgFont");
			if(Data.GetVibrateEnable()) {
				switchOn.gameObject.SetActiveRecursively(true);
				switchOff.gameObject.SetActiveRecursively(false);
			} else {
				switchOn.gameObject.SetActiveRecursively(false);
				switchOff.gameObject.SetActiveRecursively(true);
			}
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_VIB");
				}
			}
		}
		
		// SLEEP
		plate = m_GUIDebugMenu.transform.FindChild("SleepPlate");
		if(plate != null) {
			switchOn = plate.FindChild("SwitchOn");
			switchOff = plate.FindChild("SwitchOff");
			child = plate.FindChild("BgFont");
			if(Data.GetScreenLockEnable()) {
				switchOn.gameObject.SetActiveRecursively(true);
				switchOff.gameObject.SetActiveRecursively(false);
			} else {
				switchOn.gameObject.SetActiveRecursively(false);
				switchOff.gameObject.SetActiveRecursively(true);
			}
			if(child != null) {
				font = child.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = GameStrings.GetString("UI_CONFIG_SLEEP");
				}
			}
		}

		// アニメーション
		plate.localPosition = new Vector3(0f, -100f, -2f);
		plate.localScale    = new Vector3(1f, 1f, 1f);
		// MoveFrom and ScaleFrom animate from x -120.4 and y scale 3 back to the values just set,
		// MoveTo and ScaleTo then aim for x 120.5 and y scale 4, and the color fades in from blue
		// over 5 seconds without touching children.
		iTween.MoveFrom(plate.gameObject, iTween.Hash("x", -120.4f, "time", 0.6f));
		iTween.ScaleFrom(plate.gameObject, iTween.Hash("y", 3, "time", 0.4f));
		iTween.ColorFrom(plate.gameObject, iTween.Hash("includechildren", false, "color", Color.blue, "time", 5f));
		iTween.MoveTo( plate.gameObject, iTween.Hash("x", 120.5f, "time", 0.6f));
		iTween.ScaleTo(plate.gameObject, iTween.Hash("y", 4, "time", 0.3f));
	}

	// プレイヤーギミックロケーター取得
	public static GameObject GetPlayerLocator(PLAYER_LOCATOR num) {

		if(m_PlayerLocator == null) return null;
		
		// NONE, NUM and anything outside that range return null; PARTS, value 4, returns
		// m_PlayerLocator[4].
		if(num <= PLAYER_LOCATOR.NONE || num >= PLAYER_LOCATOR.NUM) return null;
		
		return m_PlayerLocator[(int)num];
	}

	// DIALOG_CHECK更新
	public static void UpdateDialogCheck(string left, string right) {
		Transform dialog = m_GUIDialogCheck.transform;
		GameObject ChildObj = null;
		exSpriteFont font = null;
		if(dialog != null) {
			// A path with a slash finds LeftPanel under the dialog root and then its Font child.
			ChildObj = dialog.FindChild("LeftPanel/Font").gameObject;
			if(ChildObj != null) {
				font = ChildObj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = left;
				}
			}
			ChildObj = dialog.FindChild("RightPanel/Font").gameObject;
			if(ChildObj != null) {
				font = ChildObj.GetComponent<exSpriteFont>();
				if(font != null) {
					font.text = right;
				}
			}
		}
	}

	// CMD_BONUS_LAYER 達成率取得
	public static float GetLayerBonusPersent(int stageLevel) {
		// The result is the share of taken bonuses over score-flagged parameters for the level: 8
		// flagged entries and 6 taken bonuses give 6 / 8 × 100 = 75.
		float MAX   = 0.0f;
		float TOTAL = 0.0f;
		
		StageParameter stage_param = ParamManager.GetStageParam();
		for(int i = 0; i < 10; i++) {
			if(stage_param != null) {
				// Each stage level owns 10 consecutive parameter entries, starting at
				// stageLevel * 10; level 2 uses 20 to 29.
				StageParam param = stage_param.GetParam(stageLevel * 10 + i);
				if (param.isScore) {
					MAX += 1.0f;
				}
			}
		}
		// This loop counts taken bonuses without reading isScore, so TOTAL does not depend on
		// which entries were flagged.
		for(int i = 0; i < 10; i++) {
			// Bonus ids are one-based, so they are offset by +1 from the parameter index above;
			// level 2 checks bonuses 21 to 30.
			if(stage_param != null && Data.IsGetBonus(stageLevel * 10 + i + 1)) {
				TOTAL += 1.0f;
			}
		}
		return TOTAL / MAX * 100.0f;
	}

	public static void SetPlayerShotRect()
	{
		Rect settingRect = new Rect(0.0f,0.0f,0.0f,0.0f);

		Transform playerPanel = m_GUISetup.transform.FindChild("PlayerPanel");
		// touchFrame is read only after transformRect has run, and its Rect replaces the zero
		// rectangle set above before it reaches GameMain.
		SpriteEvent spriteEvent = playerPanel.GetComponent<SpriteEvent>();
		spriteEvent.transformRect();
		settingRect = spriteEvent.touchFrame;
		
		GameMain.setPlayerShotRect(settingRect);
	}


	// 大砲情報変数取得用.
	public static bool IsCannonSet() { return m_isCannonSet; }

	// 大砲装着画面経由かの判定情報を返す.
	public static bool IsToCustom() { return m_isToCustom; }

	// 大砲が新規作成されたかの判定情報を返す.
	public static bool IsCreateCannon() { return m_isCreateCannon; }
	
	// 戻るボタン入力状況取得
	public static bool IsBackButton() {
		// While a tutorial plays, back input is reported as not pressed, even if BackPanel or
		// Escape was used.
		if(TutorialManager.isPlay()) return false;

		// 戻むボタン入力
		if(IsButtonPressed("BackPanel") || Input.GetKeyDown(KeyCode.Escape)) {
			return true;
		}

		return false;
	}
	
	public static bool IsLeftToRightSwipe() 
	{
		// A swipe counts only beyond 50 units: a GetSwipeX of -60 reports left to right, +60
		// reports right to left, and anything from -50 to 50 reports neither.
		if(m_GUIController.GetSwipeX() < -50.0f){
			return true;
		}else{
			return false;	
		}
	}
	
	public static bool IsRightToLeftSwipe() 
	{
		if(m_GUIController.GetSwipeX() > 50.0f){
			return true;
		}else{
			return false;	
		}
	}
	
	/// <summary>
	/// Forwards to the controller, the same source that the two swipe checks above read.
	/// </summary>
	public static void ClearSwipe() {
		m_GUIController.ClearSwipe();
	}
	
	public static void UpdateSetupHunger() {
		m_GUISetupHungerPanel.SetActiveRecursively(true);
	}

	public static void UpdateCoverHunger() {
		// A missing HangarPanel is ignored and nothing is activated.
		Transform hangarPanel = m_GUIStageSelectCover.transform.FindChild("HangarPanel");
		if(hangarPanel != null) {
			hangarPanel.gameObject.SetActiveRecursively(true);
		}
	}

	public static void UpdateResultHunger() {
		if(m_GUIResultToHangar == null) {
			return;
		}
		m_GUIResultToHangar.SetActiveRecursively(true);
		
		// Activating the object leaves renderer and collider flags as they were, so each direct
		// child renderer and the object's own renderer and collider are turned on so that it shows
		// and takes touches.
		foreach (Transform child in m_GUIResultToHangar.transform) {
			child.renderer.enabled = true;
		}
		m_GUIResultToHangar.renderer.enabled = true;
		m_GUIResultToHangar.collider.enabled = true;
	}

	// UIカメラの有効/無効を切り替える.
	public static void SetActiveBurrelCamera(bool state)
	{
		// The camera is looked up by its scene name on every call; if no object has that name, the
		// call does nothing.
		GameObject burrelUICamera = GameObject.Find("game UICamera");
		if(burrelUICamera != null)
		{
			burrelUICamera.camera.enabled = state;
			Debug.Log("kokkookokokokokooko");
		}
	}
}
