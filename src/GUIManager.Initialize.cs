/*
 * Looks up the scene's GUI hierarchy under the root object named GUIGroup and stores each panel
 * and widget it finds in a static field of GUIManager, so that other GUIManager code can reach
 * them without searching again. Initialize does this in one pass, one top-level child of GUIGroup
 * at a time, and outside release builds it logs a warning for each panel it cannot find. It then
 * fills the player-locator table from the Setup, Hunger, Result and HungerParts panels, shows
 * START and hides every other KIND. The remaining methods are small accessors over those fields, a
 * Title teardown, and a check on whether a panel's TweenMover is still running.
 */
using UnityEngine;
using System;

public static partial class GUIManager
{
	public static void Initialize()
	{
		// Scratch reference reused by every top-level lookup below; each block overwrites it, so
		// it holds only the most recent FindChild result.
		Transform tCache = null;

		// GameObject.Find returns only an active object, so GUIGroup must be active in the scene
		// when this runs.
		m_GUIGroup = GameObject.Find("GUIGroup");
		if (m_GUIGroup != null)
		{
			m_GUIController = m_GUIGroup.GetComponent<GUIController>();
		}
		// Warnings here and below are gated on Property.release, so release builds fail silently.
		if(!Property.release && m_GUIGroup == null )
		{
			Debug.LogWarning("GUIGroup Error");
		}
		// Without GUIGroup the method stops here: every field keeps its earlier value and none of
		// the SetActive calls at the end run, so no panel gets hidden.
		if(m_GUIGroup == null ) {
			return;
		}
		// FindChild paths are relative to the transform they are called on; a slash, as in
		// "MainBar/scorePlate", steps one level deeper.
		tCache = m_GUIGroup.transform.FindChild("Face");
		if (tCache != null)
		{
			m_GUIFace				= tCache.gameObject;
		}
		// Tests the field rather than tCache, so a Face reference kept from an earlier call still
		// lets this block run when Face is not found now.
		if(m_GUIFace != null )
		{
			m_GUIPlayerControl		= (m_GUIFace.transform.FindChild("playerControl")).gameObject;
			m_GUIPlayerMoveArea		= (m_GUIFace.transform.FindChild("playerMoveArea")).gameObject;

			//GUIFaceTutorial(MassageArea) 
			m_GUIFaceTutorial 		= (m_GUIFace.transform.FindChild("tutorial")).gameObject;
			m_GUIFacePauseBG		= (m_GUIFace.transform.FindChild("pauseBG")).gameObject;
			
			// The score text sits two levels down, Face → MainBar → scorePlate → score, and is
			// skipped if scorePlate is absent.
			Transform trans = m_GUIFace.transform.FindChild ("MainBar/scorePlate");
			if(trans!=null){
				m_GUIFaceScore = (trans.FindChild ("score")).gameObject;
			}
			
			
			// The kuma stock widgets are optional; the count text and the on/off icon arrays are
			// filled only if the kumaStock child exists.
			Transform kumaTrans = m_GUIFace.transform.FindChild ("kumaStock");
			if(kumaTrans!=null){
				// The arrays are allocated only on the first call and reused after that; the loop
				// below overwrites all five slots each time.
				m_GUIFaceKumaStock = (kumaTrans.transform.FindChild("count")).gameObject;
			
				// クマストック数On/Off
				if(m_GUIFaceKumaStockOn==null)
					m_GUIFaceKumaStockOn=new GameObject[5];
				if(m_GUIFaceKumaStockOff==null)
					m_GUIFaceKumaStockOff=new GameObject[5];
	
				// Children are expected to be named stockOn0 to stockOn4 and stockOff0 to
				// stockOff4, matching the fixed array length of 5.
				for(int i=0;i<5;i++){
					m_GUIFaceKumaStockOn[i]=(kumaTrans.FindChild("stockOn"+i)).gameObject;
					m_GUIFaceKumaStockOff[i]=(kumaTrans.FindChild("stockOff"+i)).gameObject;
				}
				
			}
			
			// Like the kuma stock, the medal count is read only when its parent exists.
			Transform medalStock = m_GUIFace.transform.FindChild ("medalStock");
			if(medalStock!=null){
					m_GUIFaceMedalStock = (medalStock.transform.FindChild("count")).gameObject;
	
			}
			
			// The honey count uses the same MainBar path scheme as the score plate.
			Transform honeyTrans = m_GUIFace.transform.FindChild ("MainBar/honeyPlate");
			if(honeyTrans!=null){
				m_GUIFaceHoney = (honeyTrans.transform.FindChild("count")).gameObject;
			}
			m_GUIFaceBombBTN		= (m_GUIFace.transform.FindChild("bombBTN")).gameObject;
			if(m_GUIFaceBombBTN != null)
			{
				m_GUIFaceBomb			= (m_GUIFaceBombBTN.transform.FindChild("bombNum")).gameObject;
			}
			
			//ボーナス進捗
			if(m_GUIFaceCheckBonus==null)
				m_GUIFaceCheckBonus = new GameObject[2];

			//スコア進捗
			if(m_GUIFaceCheckScore==null)
				m_GUIFaceCheckScore = new GameObject[2];

			//ボーナス進捗
			Transform Bonusbar = m_GUIFace.transform.FindChild ("MainBar/BonusCheck");
			// Children are sorted by a case-sensitive substring test: a child named "BarIn" goes
			// to slot 1, "BarOut" to slot 0. "In" is tested first, so a name that contains both
			// goes to slot 1. If several children match, the last one enumerated wins.
			foreach(Transform child in Bonusbar){
				if (child.name.IndexOf("In") >= 0) {
				//Inが含まれている
					m_GUIFaceCheckBonus[1] =child.gameObject;
				}
				else if(child.name.IndexOf("Out") >= 0) {
				//Outが含まれている
					m_GUIFaceCheckBonus[0] = child.gameObject;
				}
			}
			
			//スコア進捗
			Bonusbar = m_GUIFace.transform.FindChild ("MainBar/ScoreCheck");
			// The ScoreCheck children follow the same In/Out rule as BonusCheck, with slot 1 for
			// In and slot 0 for Out.
			foreach(Transform child in Bonusbar){
				if (child.name.IndexOf("In") >= 0) {
				//Inが含まれている
					m_GUIFaceCheckScore[1] =child.gameObject;
				}
				else if(child.name.IndexOf("Out") >= 0) {
				//Outが含まれている
					m_GUIFaceCheckScore[0] = child.gameObject;
				}
			}
			
		}
		if( !Property.release && m_GUIFace == null )
		{
			Debug.LogWarning("Face Error");
		}

		// GUITitle
		tCache = m_GUIGroup.transform.FindChild("Title");
		// Besides the Title panel itself, its three sub-panels are kept so that DestroyTitle can
		// clear them together.
		if (tCache != null)
		{
			m_GUITitle = tCache.gameObject;
			m_GUITitlePush = (m_GUITitle.transform.FindChild("PushPanel")).gameObject;
			m_GUITitleLogo = (m_GUITitle.transform.FindChild("LogoPanel")).gameObject;
			m_GUITitleButton = (m_GUITitle.transform.FindChild("ButtonPanel")).gameObject;
		}
		if( !Property.release && m_GUITitle == null )
		{
			Debug.LogWarning("Title Error");
		}
		
		// GUIFadeIn
		tCache = m_GUIGroup.transform.FindChild("FadeIn");
		if (tCache != null)
		{
			m_GUIFadeIn = tCache.gameObject;
			// Each fade object starts hidden twice over: its own renderer is disabled, and it and
			// all its descendants are deactivated.
			m_GUIFadeIn.renderer.enabled = false;
			m_GUIFadeIn.SetActiveRecursively( false );
		}
		if( !Property.release && m_GUIFadeIn == null )
		{
			Debug.LogWarning("FadeIn Error");
		}
		// GUIFadeOut
		tCache = m_GUIGroup.transform.FindChild("FadeOut");
		if (tCache != null)
		{
			m_GUIFadeOut = tCache.gameObject;
			m_GUIFadeOut.renderer.enabled = false;
			m_GUIFadeOut.SetActiveRecursively( false );
		}
		if( !Property.release && m_GUIFadeOut == null )
		{
			Debug.LogWarning("FadeOut Error");
		}

		//パーツ付け替えのフェード　
		
		// GUIFadeInCover
		tCache = m_GUIGroup.transform.FindChild("FadeInCover");
		// The cover fades follow the same start-hidden pattern as FadeIn and FadeOut.
		if (tCache != null)
		{
			m_GUIFadeInCover = tCache.gameObject;
			m_GUIFadeInCover.renderer.enabled = false;
			m_GUIFadeInCover.SetActiveRecursively( false );
		}
		if( !Property.release && m_GUIFadeInCover == null )
		{
			Debug.LogWarning("FadeInCover Error");
		}
		// GUIFadeOutCover
		tCache = m_GUIGroup.transform.FindChild("FadeOutCover");
		if (tCache != null)
		{
			m_GUIFadeOutCover = tCache.gameObject;
			m_GUIFadeOutCover.renderer.enabled = false;
			m_GUIFadeOutCover.SetActiveRecursively( false );
		}
		if( !Property.release && m_GUIFadeOutCover == null )
		{
			Debug.LogWarning("FadeOutCover Error");
		}

		tCache = m_GUIGroup.transform.FindChild("Setup");
		if (tCache != null)
		{
			m_GUISetup = tCache.gameObject;
			// These lookups spell out the full path starting at /GUIGroup/Setup, while DailyCall
			// and HungerPanel below use paths relative to Setup.
			m_GUISetupKumaStock = (m_GUISetup.transform.Find("/GUIGroup/Setup/RecoveryPanel/KumaPanel/StockFont")).gameObject;
			m_GUISetupTime      = (m_GUISetup.transform.Find("/GUIGroup/Setup/RecoveryPanel/KumaPanel/TimeFont")).gameObject;
			m_GUISetupHoney     = (m_GUISetup.transform.Find("/GUIGroup/Setup/HoneyPanel/HoneyPot/HoneyFont")).gameObject;
			m_GUISetupCoinNum   = (m_GUISetup.transform.Find("/GUIGroup/Setup/RecoveryPanel/MsgPanel/Font")).gameObject;
			m_GUISetupStart      = (m_GUISetup.transform.Find("/GUIGroup/Setup/StartPanel")).gameObject;
			m_GUISetupKumaMsg   = (m_GUISetup.transform.Find("/GUIGroup/Setup/RecoveryPanel/MsgPanel")).gameObject;
			m_GUISetupHoneyPanel = (m_GUISetup.transform.Find("/GUIGroup/Setup/RecoveryPanel")).gameObject;
			m_GUIShopDailyCall	= (m_GUISetup.transform.FindChild ("ShopPanel/DailyCall")).gameObject;
			
			// 飢餓状態のパネル.
			m_GUISetupHungerPanel = (m_GUISetup.transform.FindChild("HungerPanel")).gameObject;
		}
		if( !Property.release && m_GUISetup == null )
		{
			Debug.LogWarning("Setup Error");
		}

		tCache = m_GUIGroup.transform.FindChild("Config");
		if (tCache != null)
		{
			m_GUIConfig = tCache.gameObject;
		}
		if( !Property.release && m_GUIConfig == null )
		{
			Debug.LogWarning("Config Error");
		}

		tCache = m_GUIGroup.transform.FindChild("Shop");
		if (tCache != null)
		{
			m_GUIShop = tCache.gameObject;
			m_GUIShopDaily = (m_GUIShop.transform.FindChild ("DailyPanel")).gameObject;
			m_GUIShopDailyFont = (m_GUIShopDaily.transform.FindChild ("DailyFont")).gameObject;
			
			// The three counters are reached by full path from GUIGroup, through the same
			// LinePanel5 row.
			m_GUIShopHoney = (m_GUIShop.transform.Find("/GUIGroup/Shop/LinePanel5/HoneyIcon/Font")).gameObject;
			m_GUIShopBomb  = (m_GUIShop.transform.Find("/GUIGroup/Shop/LinePanel5/BombIcon/Font")).gameObject;
			m_GUIShopCoin  = (m_GUIShop.transform.Find("/GUIGroup/Shop/LinePanel5/MedalIcon/Font")).gameObject;
			
			m_GUIShopBlackPanel = (m_GUIShop.transform.FindChild ("/GUIGroup/ShopBlackPanel")).gameObject;
		}
		if( !Property.release && m_GUIShop == null )
		{
			Debug.LogWarning("Shop Error");
		}

		tCache = m_GUIGroup.transform.FindChild("Help");
		if (tCache != null)
		{
			m_GUIHelp = tCache.gameObject;
		}
		if( m_GUIHelp == null && !Property.release )
		{
			Debug.LogWarning("Help Error");
		}

		tCache = m_GUIGroup.transform.FindChild("HelpPage");
		if (tCache != null)
		{
			m_GUIHelpPage = tCache.gameObject;
		}
		if( m_GUIHelpPage == null && !Property.release )
		{
			Debug.LogWarning("HelpPage Error");
		}
		// A fresh array of HelpMax null slots is made on every call, dropping any textures held
		// from a previous call.
		m_HelpTex = new Texture2D[HelpMax];

		tCache = m_GUIGroup.transform.FindChild("Dialog");
		if (tCache != null)
		{
			m_GUIDialog = tCache.gameObject;
			if(m_GUIDialog != null)
			{
				m_GUIDialogMedalCount = (m_GUIShop.transform.Find("/GUIGroup/Dialog/Continue/MedalIcon/CountFont")).gameObject;
			}
		}
		if( !Property.release && m_GUIDialog == null )
		{
			Debug.LogWarning("Dialog Error");
		}
		tCache = m_GUIGroup.transform.FindChild("DialogCheck");
		if (tCache != null)
		{
			m_GUIDialogCheck = tCache.gameObject;
		}
		if( !Property.release && m_GUIDialogCheck == null )
		{
			Debug.LogWarning("DialogCheck Error");
		}
		tCache = m_GUIGroup.transform.FindChild("DialogParts");
		if (tCache != null)
		{
			m_GUIDialogParts = tCache.gameObject;
		}
		if( !Property.release && m_GUIDialogParts == null )
		{
			Debug.LogWarning("DialogParts Error");
		}
		tCache = m_GUIGroup.transform.FindChild("DialogCustom");
		if (tCache != null)
		{
			m_GUIDialogCustome = tCache.gameObject;
		}
		if( !Property.release && m_GUIDialogCustome == null )
		{
			Debug.LogWarning("DialogCustome Error");
		}
		
		tCache = m_GUIGroup.transform.FindChild("Result");
		if (tCache != null)
		{
			m_GUIResult = tCache.gameObject;
			if(m_GUIResult != null)
			{
				// All of these are read by fixed relative paths under Result; BgPanel is the only
				// optional sub-panel.
				m_GUIResultBG           = (m_GUIResult.transform.FindChild("DarkPlane")).gameObject;
				m_GUIResultTitle        = (m_GUIResult.transform.FindChild("BgFont")).gameObject;
				m_GUIResultScore        = (m_GUIResult.transform.FindChild("ScorePanel/ScoreFont")).gameObject;
				m_GUIResultHoney        = (m_GUIResult.transform.FindChild("HoneyPanel/HoneyFont")).gameObject;
				m_GUIResultShotDown     = (m_GUIResult.transform.FindChild("ShotDownPanel/ShotDownFont")).gameObject;
				m_GUIResultBomb         = (m_GUIResult.transform.FindChild("BombPanel/BombFont")).gameObject;
				m_GUIResultDead         = (m_GUIResult.transform.FindChild("DeadPanel/DeadFont")).gameObject;
				m_GUIResultToStage      = (m_GUIResult.transform.FindChild("ToStagePanel")).gameObject;
				m_GUIResultToHangar     = (m_GUIResult.transform.FindChild("ToHangarPanel")).gameObject;
				m_GUIResultBreakInfo    = (m_GUIResult.transform.FindChild("PlayerPanel/BreakPanel")).gameObject;
				tCache = m_GUIResult.transform.FindChild("BgPanel");
				if(tCache != null)
				{
					m_GUIResultHead = (tCache.transform.FindChild("BgFont")).gameObject;
				}
				// Tints the result backdrop black at half opacity (alpha 0.5), leaving the scene
				// behind it dimly visible.
				m_GUIResultBG.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			}
		}
		if( !Property.release && m_GUIResult == null )
		{
			Debug.LogWarning("Result Error");
		}
		tCache = m_GUIGroup.transform.FindChild("Start");
		if (tCache != null)
		{
			m_GUIMovieFadeIn = tCache.gameObject;
		}
		if( !Property.release && m_GUIMovieFadeIn == null )
		{
			Debug.LogWarning("Start Error");
		}
		tCache = m_GUIGroup.transform.FindChild("Info");
		if (tCache != null)
		{
			m_GUIInfo = tCache.gameObject;
		}
		if( !Property.release && m_GUIInfo == null )
		{
			Debug.LogWarning("Info Error");
		}
		tCache = m_GUIGroup.transform.FindChild("CmnBlackPanel");
		if (tCache != null)
		{
			m_GUICmnBlackPanel = tCache.gameObject;
		}
		if( !Property.release && m_GUICmnBlackPanel == null )
		{
			Debug.LogWarning("m_GUICmnBlackPanel Error");
		}
		tCache = m_GUIGroup.transform.FindChild("Score");
		if (tCache != null)
		{
			m_GUIScore = tCache.gameObject;
		}
		if( !Property.release && m_GUIScore == null )
		{
			Debug.LogWarning("Score Error");
		}

		tCache = m_GUIGroup.transform.FindChild("listViewScroll");
		if (tCache != null)
		{
			m_GUIListView = tCache.gameObject;
		}
		if(!Property.release && m_GUIListView == null )
		{
			Debug.LogWarning("listViewScroll Error");
		}

		tCache = m_GUIGroup.transform.FindChild("StageSelectList");
		if (tCache != null)
		{
			m_GUIStageSelect = tCache.gameObject;
			m_GUIStageListView = (m_GUIStageSelect.transform.FindChild("StageListViewScroll")).gameObject;
		}
		if(!Property.release && m_GUIStageSelect == null )
		{
			Debug.LogWarning("StageSelectList Error");
		}
		
		tCache = m_GUIGroup.transform.FindChild("StageSelectCover");
		if (tCache != null)
		{
			m_GUIStageSelectCover = tCache.gameObject;
			m_GUIStageCoverView = (m_GUIStageSelectCover.transform.FindChild("CoverFlowManager")).gameObject;
		}
		if(!Property.release && m_GUIStageSelectCover == null )
		{
			Debug.LogWarning("StageSelectCover Error");
		}
		
		//FaceBG背景のBoxですが、FadeInですでに使われているのでここは、BgPanelで定義させていただきました
		tCache = m_GUIGroup.transform.FindChild("BgPanel");
		// The background box is stored as m_GUIMainiBg and is looked up by the name BgPanel.
		if (tCache != null)
		{
			m_GUIMainiBg = tCache.gameObject;
		}
		if(!Property.release && m_GUIMainiBg == null )
		{
			Debug.LogWarning("Bg Panel Error");
		}
		
		//飢餓状態
		tCache = m_GUIGroup.transform.FindChild("Hunger");
		if (tCache != null)
		{
			m_GUIHunger = tCache.gameObject;
		}
		if(!Property.release && m_GUIHunger == null )
		{
			Debug.LogWarning("Hunger Error");
		}
		//パーツ装着画面
		tCache = m_GUIGroup.transform.FindChild("HungerParts");
		if (tCache != null)
		{
			m_GUIHungerParts = tCache.gameObject;
			m_BaseParts = (m_GUIHungerParts.transform.FindChild("Window/UISelectParts")).gameObject;
			m_BaseBarrel = (m_GUIHungerParts.transform.FindChild("Window/UISelectCannon")).gameObject;
			
			// CannonNameObj is optional: it is checked before .gameObject is read, and when it is
			// absent m_BarrelBalloon keeps its previous value.
			if(m_GUIHungerParts.transform.FindChild("Window/UISelectParts/CannonNameObj") != null)
			m_BarrelBalloon = (m_GUIHungerParts.transform.FindChild("Window/UISelectParts/CannonNameObj")).gameObject;
		}
		if(!Property.release && m_GUIHungerParts == null )
		{
			Debug.LogWarning("HungerParts Error");
		}
		//パーツ選択画面DialogSelectParts
		tCache = m_GUIGroup.transform.FindChild("SelectParts");
		if (tCache != null)
		{
			m_GUISelectParts = tCache.gameObject;
		}
		if(!Property.release && m_GUISelectParts == null )
		{
			Debug.LogWarning("Hunger electParts Error");
		}
		
		//パーツリスト表示画面
		tCache = m_GUIGroup.transform.FindChild("ListParts");
		if (tCache != null)
		{
			m_GUIListParts = tCache.gameObject;
		}
		if(!Property.release && m_GUIListParts == null )
		{
			Debug.LogWarning("ListParts Error");
		}
		
		//Cannonselect
		tCache = m_GUIGroup.transform.FindChild("ListCannon");
		if (tCache != null)
		{
			m_GUIListCannon = tCache.gameObject;
		}
		if(!Property.release && m_GUIListCannon == null )
		{
			Debug.LogWarning("ListParts Error");
		}
		
		//研究所
		tCache = m_GUIGroup.transform.FindChild("Lab");
		if (tCache != null)
		{
			m_GUILab = tCache.gameObject;
			m_GUILabTabArea = (m_GUILab.transform.FindChild("TabArea")).gameObject;
		}
		if(!Property.release && m_GUILab == null )
		{
			Debug.LogWarning("Lab Error");
		}

		//研究所
		tCache = m_GUIGroup.transform.FindChild("LabCannon");
		if (tCache != null)
		{
			m_GUILabCannon = tCache.gameObject;
		}
		if(!Property.release && m_GUILabCannon == null )
		{
			Debug.LogWarning("LabCannon Error");
		}
		
		// 劇画調画面
		tCache = m_GUIGroup.transform.FindChild("GrayPlane0");
		if (tCache != null)
		{
			m_GUIGrayPlane = tCache.gameObject;
		}
		if(!Property.release && m_GUIGrayPlane == null )
		{
			Debug.LogWarning("GrayPlane0 Error");
		}
		tCache = m_GUIGroup.transform.FindChild("GrayPlane1");
		if (tCache != null)
		{
			m_GUIGrayPlane1 = tCache.gameObject;
		}
		if(!Property.release && m_GUIGrayPlane1 == null )
		{
			Debug.LogWarning("GrayPlane1 Error");
		}
		tCache = m_GUIGroup.transform.FindChild("GrayPlane2");
		if (tCache != null)
		{
			m_GUIGrayPlane2 = tCache.gameObject;
		}
		if(!Property.release && m_GUIGrayPlane2 == null )
		{
			Debug.LogWarning("GrayPlane2 Error");
		}

		// 自機ロケータ
		m_PlayerLocator = new GameObject[(int)PLAYER_LOCATOR.NUM];
		
		// Each locator slot is indexed by PLAYER_LOCATOR; a slot whose child is not found stays
		// null in the newly allocated array.
		tCache = m_GUISetup.transform.FindChild("PlayerPanel/PlayerLocator");
		if (tCache != null)
		{
			m_PlayerLocator[(int)PLAYER_LOCATOR.SETUP] = tCache.gameObject;
		}
		tCache = m_GUIHunger.transform.FindChild("PlayerLocator");
		if (tCache != null)
		{
			m_PlayerLocator[(int)PLAYER_LOCATOR.HANGER] = tCache.gameObject;
		}
		tCache = m_GUIResult.transform.FindChild("PlayerPanel/PlayerLocator");
		if (tCache != null)
		{
			m_PlayerLocator[(int)PLAYER_LOCATOR.RESULT] = tCache.gameObject;
		}
		//パーツ装着画面
		tCache = m_GUIHungerParts.transform.FindChild("Window/PartsLocator");
		if (tCache != null)
		{
			m_PlayerLocator[(int)PLAYER_LOCATOR.PARTS] = tCache.gameObject;
		}
		// For i from 0 to 2, slot PARTS_HEAD0+i is filled from "Window/PartsLocatorHead"+i, and
		// the same for RWing, LWing and Tail. With i = 2 that is PARTS_HEAD0+2 from
		// PartsLocatorHead2, so each group needs three consecutive enum entries.
		for(int i=0;i<3;i++){
			
			
			tCache = m_GUIHungerParts.transform.FindChild("Window/PartsLocatorHead"+i);
			if (tCache != null)
			{
				m_PlayerLocator[(int)PLAYER_LOCATOR.PARTS_HEAD0+i] = tCache.gameObject;
			}
			tCache = m_GUIHungerParts.transform.FindChild("Window/PartsLocatorRWing"+i);
			if (tCache != null)
			{
				m_PlayerLocator[(int)PLAYER_LOCATOR.PARTS_RWING0+i] = tCache.gameObject;
			}
			tCache = m_GUIHungerParts.transform.FindChild("Window/PartsLocatorLWing"+i);
			if (tCache != null)
			{
				m_PlayerLocator[(int)PLAYER_LOCATOR.PARTS_LWING0+i] = tCache.gameObject;
			}
			tCache = m_GUIHungerParts.transform.FindChild("Window/PartsLocatorTail"+i);
			if (tCache != null)
			{
				m_PlayerLocator[(int)PLAYER_LOCATOR.PARTS_TAIL0+i] = tCache.gameObject;
			}
		}
		
		// STARTが最初に表示されてる
		SetActive(GUIManager.KIND.START, true);
		// Together with the START call above, this sequence leaves START as the only KIND set
		// active once Initialize finishes.
		SetActive(GUIManager.KIND.FACE, false);
		SetActive(GUIManager.KIND.TITLE, false);
		SetActive(GUIManager.KIND.SETUP, false);
		SetActive(GUIManager.KIND.CONFIG, false);
		SetActive(GUIManager.KIND.SHOP, false);
		SetActive(GUIManager.KIND.HELP, false);
		SetActive(GUIManager.KIND.HELPPAGE, false);
		SetActive(GUIManager.KIND.DIALOG, false);
		SetActive(GUIManager.KIND.DIALOG_CHECK, false);
		SetActive(GUIManager.KIND.DIALOG_PARTS, false);
		SetActive(GUIManager.KIND.DIALOG_CUSTOM, false);
		SetActive(GUIManager.KIND.RESULT, false);
		SetActive(GUIManager.KIND.INFO, false);
		SetActive(GUIManager.KIND.SCORE, false);
		SetActive(GUIManager.KIND.LIST_VIEW, false);
		SetActive(GUIManager.KIND.STAGESELECT_LIST, false);
		SetActive(GUIManager.KIND.CMN_BLACK_PANEL, false);
		SetActive(GUIManager.KIND.SHOP_BLACK_PANEL, false);
		SetActive(GUIManager.KIND.STAGESELECT_COVER, false);
		SetActive(GUIManager.KIND.COVERMNG, false);
		SetActive(GUIManager.KIND.BG, false);
		SetActive(GUIManager.KIND.HUNGER, false);
		SetActive(GUIManager.KIND.HUNGER_PARTS, false);
		SetActive(GUIManager.KIND.SELECT_PARTS, false);
		SetActive(GUIManager.KIND.LIST_PARTS, false);
		SetActive(GUIManager.KIND.LIST_CANNON, false);
		SetActive(GUIManager.KIND.LAB, false);
		SetActive(GUIManager.KIND.GRAY_PLANE0, false);
		SetActive(GUIManager.KIND.GRAY_PLANE1, false);
		SetActive(GUIManager.KIND.GRAY_PLANE2, false);
	}

	/// <summary>
	/// Forwards to the GUIController component, which is read from GUIGroup in Initialize.
	/// </summary>
	public static void SetControllerActive(bool act)
	{
		m_GUIController.SetActive(act);
	}

	/// <summary>
	/// Also goes through the GUIController found on GUIGroup and switches the debug menu on or off.
	/// </summary>
	public static void SetDebugMenu(bool act)
	{
		m_GUIController.DebugMenuEnable(act);
	}
	
	public static GameObject GetFacePauseBTN()
	{
		return m_GUIFacePauseBTN;
	}
	
	public static GameObject GetFaceBombBTN()
	{
		return m_GUIFaceBombBTN;
	}
	
	public static GameObject GetPlayerControl()
	{
		return m_GUIPlayerControl;
	}
	
	public static GameObject GetPlayerMoveArea()
	{
		return m_GUIPlayerMoveArea;
	}
	
	/// <summary>
	/// Returns the StageListViewScroll child of StageSelectList that Initialize stored.
	/// </summary>
	public static GameObject GetStageListVew()
	{
		return m_GUIStageListView;
	}
	
	/// <summary>
	/// Returns the CoverFlowManager child of StageSelectCover that Initialize stored.
	/// </summary>
	public static GameObject GetStageCoverFlow()
	{
		return m_GUIStageCoverView;
	}
	
	// タイトルの破棄.
	public static void DestroyTitle()
	{
		// The null guard makes repeated calls harmless; after the first call the field is null and
		// nothing happens.
		if( m_GUITitle != null )
		{
			// Object.Destroy defers the actual removal until the end of the current frame, but the
			// references are dropped right away.
			UnityEngine.Object.Destroy( m_GUITitle );
			
			m_GUITitle = null;
			
			// The sub-panels are descendants of Title and go with it, so their fields are cleared
			// so that nothing keeps pointing at destroyed objects.
			m_GUITitlePush = null;
			
			m_GUITitleLogo = null;
			
			m_GUITitleButton = null;
		}
	}
	
	//移動関連
	public static bool IsMoveUI(KIND kind)
	{
		TweenMover tweenMover = null;
		
		// Only SETUP, STAGESELECT_LIST and STAGESELECT_COVER are checked, each through a
		// TweenMover on its root panel.
		switch(kind)
		{
			case KIND.SETUP:
				tweenMover = m_GUISetup.GetComponent<TweenMover>();
				if( tweenMover != null )
				{
					return tweenMover.IsPlay();
				}
				break;
			case KIND.STAGESELECT_LIST:
				tweenMover = m_GUIStageSelect.GetComponent<TweenMover>();
				if( tweenMover != null )
				{
					return tweenMover.IsPlay();
				}
				break;
			case KIND.STAGESELECT_COVER:
				tweenMover = m_GUIStageSelectCover.GetComponent<TweenMover>();
				if( tweenMover != null )
				{
					return tweenMover.IsPlay();
				}
				break;
		}
		
		// Reached for any other kind, or when the panel has no TweenMover, so those cases report
		// that nothing is moving.
		return false;
	}
}
