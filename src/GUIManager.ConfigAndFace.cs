/*
 * Drives the config screen and the in-stage HUD through GUIManager's static GameObject fields.
 * UpdateConfig writes localized labels into each setting plate and highlights the option that
 * matches Data's current flag, and HideConfigSleep removes the sleep row. OpenFace resets the HUD
 * counters and the boss-gauge flag, plays the open animations and sets labels and check markers
 * from the stage parameters. CloseFace plays the matching close animations and then calls
 * CloseBossGauge. UpdateFace is meant for repeated calls, easing the shown score and honey toward
 * their targets; OpenBossGauge seeds the state that UpdateBossGauge then moves a step per call.
 */
using System;
using System.Text;
using UnityEngine;
public static partial class GUIManager
{
	/// <summary>
	/// Each plate follows the same pattern: its own BgFont gets the row title, and the BgFont under
	/// each switch node gets the option text. The option matching the stored setting is drawn in
	/// plain white and the other in white at alpha 0.5. For example, with BGM disabled the Off
	/// label is opaque and the On label half transparent. A plate that cannot be found is skipped
	/// without touching the others.
	/// </summary>
	public static void UpdateConfig ()
	{
		exSpriteFont	nowFont = null;
		Transform		nowMain = null;
		Transform		nowParts = null;
		Transform		nowOn = null;
		Transform		nowOff = null;
		
		// Unity's bool conversion is false for a missing or destroyed object, so nothing is looked
		// up before the config screen exists.
		if(!m_GUIConfig) return;
		
		nowMain = m_GUIConfig.transform.FindChild ("BgPanel");
		if(nowMain != null)
		{
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_HEAD");}
			}
		}
		
		nowMain = m_GUIConfig.transform.FindChild ("bgmPlate");
		if(nowMain != null)
		{
			nowOn = nowMain.FindChild ("SwitchOnBgm");
			nowOff = nowMain.FindChild ("SwitchOffBgm");
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_BGM");}
			}
			// The switch labels are found under the On and Off nodes, not under the plate, so they
			// do not overwrite the row title set just above.
			nowParts = nowOn.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_ON");
					if(Data.GetBgmEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
			nowParts = nowOff.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_OFF");
					if(!Data.GetBgmEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
		}
		
		nowMain = m_GUIConfig.transform.FindChild ("sePlate");
		if(nowMain != null)
		{
			nowOn = nowMain.FindChild ("SwitchOnSe");
			nowOff = nowMain.FindChild ("SwitchOffSe");
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_SE");}
			}
			nowParts = nowOn.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_ON");
					if(Data.GetSEEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
			nowParts = nowOff.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_OFF");
					if(!Data.GetSEEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
		}
		
		nowMain = m_GUIConfig.transform.FindChild ("VibPlate");
		if(nowMain != null)
		{
			nowOn = nowMain.FindChild ("SwitchOnVib");
			nowOff = nowMain.FindChild ("SwitchOffVib");
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_VIB");}
			}
			nowParts = nowOn.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_ON");
					if(Data.GetVibrateEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
			nowParts = nowOff.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_OFF");
					if(!Data.GetVibrateEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
		}
		
		nowMain = m_GUIConfig.transform.FindChild ("SleepPlate");
		if(nowMain != null)
		{
			nowOn = nowMain.FindChild ("SwitchOnSleep");
			nowOff = nowMain.FindChild ("SwitchOffSleep");
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_SLEEP");}
			}
			nowParts = nowOn.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_ON");
					if(Data.GetScreenLockEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
			nowParts = nowOff.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_OFF");
					if(!Data.GetScreenLockEnable ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
		}

		// Handedness is shown with left and right texts instead of on and off. The On switch
		// carries UI_CONFIG_LEFT and is highlighted when Data.GetHandedness() is true; the Off
		// switch carries UI_CONFIG_RIGHT and is highlighted when it is false.
		nowMain = m_GUIConfig.transform.FindChild ("HandPlate");
		if(nowMain != null)
		{
			nowOn = nowMain.FindChild ("SwitchOnHand");
			nowOff = nowMain.FindChild ("SwitchOffHand");
			nowParts = nowMain.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {nowFont.text = GameStrings.GetString ("UI_CONFIG_HAND");}
			}
			nowParts = nowOn.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_LEFT");
					if(Data.GetHandedness ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
			nowParts = nowOff.FindChild ("BgFont");
			if(nowParts != null) {
				nowFont = nowParts.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = GameStrings.GetString ("UI_CONFIG_RIGHT");
					if(!Data.GetHandedness ()) {
						nowFont.topColor = Color.white;
						nowFont.botColor = Color.white;
					} else {
						nowFont.topColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
						nowFont.botColor = new Color (1.0f, 1.0f, 1.0f, 0.5f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves the hand plate to the sleep plate's world position and then deactivates the sleep
	/// plate with all its children, so the hand row takes the freed slot. If the sleep plate is not
	/// found, neither plate is changed.
	/// </summary>
	public static void HideConfigSleep ()
	{
		Transform		sleepTrans = null;
		Transform		handTrans = null;
		
		if(!m_GUIConfig) {return;}
		
		sleepTrans = m_GUIConfig.transform.FindChild ("SleepPlate");
		handTrans = m_GUIConfig.transform.FindChild ("HandPlate");
		if(sleepTrans != null) {
			if(handTrans != null) {
				handTrans.position = sleepTrans.position;
			}
			sleepTrans.gameObject.SetActiveRecursively (false);
		}
	}

	/// <summary>
	/// Stage numbers are 1-based. A value of 0 or less is logged outside release builds and treated
	/// as stage 1. The parameter table is indexed from 0, so stage 3 reads entry 2.
	/// </summary>
	public static void OpenFace (int stage)
	{
		if(stage <= 0) {
			if(!Property.release){Debug.Log ("stage < 1 !!!!!!!!!!!!");}
			stage = 1;
		}

		Transform		animeTrans = null;
		Transform		nowBase = null;
		exSpriteFont	nowFont = null;
		StageParameter 	sp = ParamManager.GetStageParam ();
		StageParam 		param = null;
		
		// param stays null when no stage table is loaded; later steps then show the check markers
		// as not met and leave the score bonus parts alone.
		if (sp != null) {
			param = sp.GetParam (stage - 1);
		}
		
		if(!m_GUIFace) {return;}

		// Both counters restart from 0, so the next UpdateFace calls count the HUD up from zero.
		// With the flag cleared, CloseBossGauge plays nothing until OpenBossGauge runs again.
		m_BossGaugeFlag = false;
		m_FaceNowHoney = 0;
		m_FaceNowScore = 0;

		// With Property.stageDebug set, this whole block is skipped: no open animations, stage
		// number or check labels. The pause button, tutorial text, check markers and pause labels
		// below are still set.
		if(!Property.stageDebug)
		{
			animeTrans = m_GUIFace.transform.FindChild ("MainBar");
			if(animeTrans != null)
			{
				animeTrans.animation.Play ("FaceBarOpen");
			}
			
			animeTrans = m_GUIFace.transform.FindChild ("bombBTN");
			if(animeTrans != null)
			{
				// A true handedness flag selects the Right animation variants, here and in
				// CloseFace.
				if(Data.GetHandedness ()) {
					animeTrans.animation.Play ("FaceBombOpenRight");
				} else {
					animeTrans.animation.Play ("FaceBombOpenLeft");
				}
			}
			
			animeTrans = m_GUIFace.transform.FindChild ("honeyPlate");
			if(animeTrans != null)
			{
				animeTrans.animation.Play ("FaceHoneyOpen");
			}
			
			animeTrans = m_GUIFace.transform.FindChild ("kumaStock");
			if(animeTrans != null)
			{
				animeTrans.animation.Play ("FaceKumaStockOpen");
			}
			
			animeTrans = m_GUIFace.transform.FindChild ("medalStock");
			if(animeTrans != null)
			{
				animeTrans.animation.Play ("FaceMedalStockOpen");
			}
			
			animeTrans = m_GUIFace.transform.FindChild ("scorePlate");
			if(animeTrans != null)
			{
				animeTrans.animation.Play ("FaceScoreOpen");

				nowBase = animeTrans.FindChild ("scoreFont");
				if(nowBase != null) {
					nowFont = nowBase.GetComponent <exSpriteFont> ();
					if(nowFont != null) {
						nowFont.text = GameStrings.GetString ("UI_CONFIG_SCORE");
					}
				}
			}

			// The stage number is written as plain decimal text, so stage 12 shows "12".
			animeTrans = m_GUIFace.transform.FindChild ("MainBar/stagePlate");
			if(animeTrans != null)
			{
				animeTrans = animeTrans.FindChild ("stageNumber");
				nowFont = animeTrans.GetComponent <exSpriteFont> ();
				if(nowFont != null) {
					nowFont.text = "" + stage;
					if(!Property.release){Debug.Log ("stage : " + stage);}
				}
			}

			// Every direct child whose name contains "Font" receives the item label, so several
			// font nodes can share the same text.
			Transform PartsTrans = m_GUIFace.transform.FindChild ("MainBar/BonusCheck");
			foreach (Transform parts in PartsTrans) {
				if(parts.name.IndexOf ("Font") >= 0) {
					parts.GetComponent <exSpriteFont> ().text = GameStrings.GetString ("UI_FACE_GETITEM");
				}
			}
			// Under ScoreCheck, font children get the bonus label. When stage data exists,
			// children whose names contain "Parts" are deactivated first, so no earlier bonus
			// display stays on.
			PartsTrans = m_GUIFace.transform.FindChild ("MainBar/ScoreCheck");
			foreach (Transform parts in PartsTrans) {
				if(parts.name.IndexOf ("Font") >= 0) {
					parts.GetComponent <exSpriteFont> ().text = GameStrings.GetString ("UI_FACE_BONUS");
				}
				else if(param != null && parts.name.IndexOf ("Parts") >= 0) {
					parts.gameObject.SetActiveRecursively (false);
				}
			}
			// Only in score stages is one variant turned back on: the child of "Parts" named
			// "Parts_" plus scoreBonus. A scoreBonus of 3 activates "Parts_3", and the loop stops
			// at the first match.
			if(param != null && param.isScore) {
				animeTrans = PartsTrans.FindChild ("Parts");
				if(animeTrans != null) {
					foreach (Transform parts in animeTrans) {
						if(parts.name == "Parts_" + param.scoreBonus) {
							parts.gameObject.SetActiveRecursively (true);
							break;
						}
					}
				}
			}
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("pauseBTN");
		if(animeTrans != null)
		{
			if(Data.GetHandedness ()) {
				animeTrans.animation.Play ("FacePauseOpenRight");
			} else {
				animeTrans.animation.Play ("FacePauseOpenLeft");
			}
		}

		// The tutorial text is set only when both the "msg" and "msg/text" nodes are found under
		// the tutorial object.
		if(m_GUIFaceTutorial != null)
		{
			Transform	msgTrans = m_GUIFaceTutorial.transform.FindChild ("msg");
			Transform	tutoMsg = null;
			
			if(msgTrans != null)
			{
				tutoMsg = msgTrans.FindChild ("text");
			}
			
			if(tutoMsg != null)
			{
				nowFont = tutoMsg.GetComponent <exSpriteFont> ();
			}
			
			if(nowFont != null) {
				nowFont.text = GameStrings.GetString ("UI_FACE_TUTORIAL_MSG");
			} 
		}

		// Element 0 of each marker pair shows the condition as met and element 1 as not met.
		// Exactly one of the two is active. Without stage data both pairs show element 1.
		if(param != null) {
			if(m_GUIFaceCheckBonus != null) {
				m_GUIFaceCheckBonus[0].SetActiveRecursively (param.isDrop);
				m_GUIFaceCheckBonus[1].SetActiveRecursively (!param.isDrop);
			}
			if(m_GUIFaceCheckScore != null) {
				m_GUIFaceCheckScore[0].SetActiveRecursively (param.isScore);
				m_GUIFaceCheckScore[1].SetActiveRecursively (!param.isScore);
			}
		} else {
			if(m_GUIFaceCheckBonus != null) {
				m_GUIFaceCheckBonus[0].SetActiveRecursively (false);
				m_GUIFaceCheckBonus[1].SetActiveRecursively (true);
			}
			if(m_GUIFaceCheckScore != null) {
				m_GUIFaceCheckScore[0].SetActiveRecursively (false);
				m_GUIFaceCheckScore[1].SetActiveRecursively (true);
			}
		}

		// The pause menu labels are refreshed on every open, outside the stageDebug check.
		animeTrans = m_GUIFacePauseBG.transform.FindChild ("pauseBTN/pauseFont");
		if(animeTrans != null) {
			nowFont = animeTrans.GetComponent <exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = GameStrings.GetString ("UI_PAUSE_RESUME");
			}
		}
		
		animeTrans = m_GUIFacePauseBG.transform.FindChild ("retireBTN/retireFont");
		if(animeTrans != null) {
			nowFont = animeTrans.GetComponent <exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = GameStrings.GetString ("UI_PAUSE_RETIRE");
			}
		}
	}
	
	/// <summary>
	/// Plays the close animation for each HUD part that OpenFace opens, using the same handedness
	/// rule for the bomb and pause buttons. CloseBossGauge at the end animates only if a boss gauge
	/// was opened since the last OpenFace.
	/// </summary>
	public static void CloseFace ()
	{
		Transform	animeTrans = null;
		
		if(!m_GUIFace) {return;}
		
		animeTrans = m_GUIFace.transform.FindChild ("MainBar");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceBarClose");
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("bombBTN");
		if(animeTrans != null)
		{
			if(Data.GetHandedness ()) {
				animeTrans.animation.Play ("FaceBombCloseRight");
			} else {
				animeTrans.animation.Play ("FaceBombCloseLeft");
			}
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("honeyPlate");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceHoneyClose");
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("kumaStock");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceKumaStockClose");
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("medalStock");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceMedalStockClose");
		}
		
		animeTrans = m_GUIFace.transform.FindChild ("pauseBTN");
		if(animeTrans != null)
		{
			if(Data.GetHandedness ()) {
				animeTrans.animation.Play ("FacePauseCloseRight");
			} else {
				animeTrans.animation.Play ("FacePauseCloseLeft");
			}
		}

		animeTrans = m_GUIFace.transform.FindChild ("scorePlate");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceScoreClose");
		}

		animeTrans = m_GUIFace.transform.FindChild ("stagePlate");
		if(animeTrans != null)
		{
			animeTrans.animation.Play ("FaceStageClose");
		}

		CloseBossGauge ();
	}

	/// <summary>
	/// The bomb button's animation stands in for the whole HUD transition: while it plays, open or
	/// close is taken as still running. Returns false when the HUD or that button is missing.
	/// </summary>
	public static bool IsMoveFace()
	{
		Transform	animeTrans = null;

		if(!m_GUIFace) {return false;}

		animeTrans = m_GUIFace.transform.FindChild ("bombBTN");
		if(animeTrans != null)
		{
			if(animeTrans.animation.isPlaying) {
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The object is activated before its animation is played, so the open animation runs on an
	/// active object.
	/// </summary>
	public static void OpenFaceTutorial ()
	{
		if(!m_GUIFaceTutorial) {return;}
		
		m_GUIFaceTutorial.SetActiveRecursively (true);
		m_GUIFaceTutorial.animation.Play ("FaceTutorialOpen");
	}
	
	/// <summary>
	/// Only the close animation is started and the object stays active; IsMoveFaceTutorial lets
	/// callers wait until it ends.
	/// </summary>
	public static void CloseFaceTutorial ()
	{
		if(!m_GUIFaceTutorial) {return;}
		m_GUIFaceTutorial.animation.Play ("FaceTutorialClose");
	}

	/// <summary>
	/// Shows or hides the pause background together with all its children, including the resume and
	/// retire buttons labelled in OpenFace.
	/// </summary>
	public static void SetPauseBG (bool act)
	{
		if(m_GUIFacePauseBG != null) {
			m_GUIFacePauseBG.SetActiveRecursively (act);
		}
	}
	
	public static bool IsMoveFaceTutorial ()
	{
		if(!m_GUIFaceTutorial) {return false;}
		
		if(m_GUIFaceTutorial.animation.isPlaying) {
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Score and honey are eased over many calls, while stock, medal and bomb are written straight
	/// to their texts. Passing force snaps the eased values to their targets at once.
	/// </summary>
	public static void UpdateFace (int score, int honey, int down, int bomb, int stock, int medal, bool force)
	{
		exSpriteFont	nowFont = null;
		
		if(m_GUIFaceScore != null) {
			// The displayed score counts up toward its target, with a step that grows with the
			// gap: 1 within 10, then 11, 51, or 111 when more than 500 behind. A gap of 300
			// advances 51 per call.
			if(score <= m_FaceNowScore + 10)
			{
				m_FaceNowScore ++;
			}
			else if(score <= m_FaceNowScore + 100)
			{
				m_FaceNowScore += 11;
			}
			else if(score <= m_FaceNowScore + 500)
			{
				m_FaceNowScore += 51;
			}
			else
			{
				m_FaceNowScore += 111;
			}
			// Snapping here covers both overshoot and a falling target. If the shown score is 500
			// and the target drops to 0, the first branch adds 1 to make 501, and since 0 < 501
			// the display jumps to 0.
			if(score < m_FaceNowScore || force)
			{
				m_FaceNowScore = score;
			}
			nowFont = m_GUIFaceScore.GetComponent<exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = ""+ m_FaceNowScore;
			}
		}

		if(m_GUIFaceKumaStock != null) {
			nowFont = m_GUIFaceKumaStock.GetComponent<exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = ""+ stock;
			}
		}

		// Five stock icons are lit from the left: stock 2 turns slots 0 and 1 on and 2 to 4 off. A
		// stock above 5 lights all five, while the number text above still shows the exact value.
		if(m_GUIFaceKumaStockOn != null) {
			for(int i = 0; i < 5; i ++) {
				if(i < stock) {
					m_GUIFaceKumaStockOn[i].SetActiveRecursively (true);
					m_GUIFaceKumaStockOff[i].SetActiveRecursively (false);
				} else {
					m_GUIFaceKumaStockOn[i].SetActiveRecursively (false);
					m_GUIFaceKumaStockOff[i].SetActiveRecursively (true);
				}
			}
		}

		if(m_GUIFaceMedalStock != null) {
			nowFont = m_GUIFaceMedalStock.GetComponent<exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = ""+ medal;
			}
		}
		
		if(m_GUIFaceBomb != null) {
			nowFont = m_GUIFaceBomb.GetComponent<exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = ""+ bomb;
			}
		}

		// Honey uses the same stepping as the score, kept in m_FaceNowHoney. Rising from 0 to
		// 1000, it gains 111 per call until the gap falls to 500 or less, then 51, 11 and 1.
		if(m_GUIFaceHoney != null) {
			if(honey <= m_FaceNowHoney + 10)
			{
				m_FaceNowHoney ++;
			}
			else if(honey <= m_FaceNowHoney + 100)
			{
				m_FaceNowHoney += 11;
			}
			else if(honey <= m_FaceNowHoney + 500)
			{
				m_FaceNowHoney += 51;
			}
			else
			{
				m_FaceNowHoney += 111;
			}
			if(honey < m_FaceNowHoney || force)
			{
				m_FaceNowHoney = honey;
			}
			
			nowFont = m_GUIFaceHoney.GetComponent<exSpriteFont> ();
			if(nowFont != null) {
				nowFont.text = ""+ m_FaceNowHoney;
			}
		}

	}
	/// <summary>
	/// With isGet, each child of Mat is active only if its name contains the decimal text of the
	/// stage material's id. For id 4, any child whose name contains "4" is shown and the rest are
	/// hidden. Without isGet, every child is hidden. When no material is found, the children keep
	/// their current state.
	/// </summary>
	public static void UpdateFaceGetItem (int stage, bool isGet)
	{
		Transform	matTrans = m_GUIFace.transform.FindChild ("MainBar/BonusCheck/Mat");
		
		if(matTrans == null) {return;}
		
		if(isGet) {
			MaterialParam param = ParamManager.GetStageMaterial (stage);
			
			if(param == null) {return;}
			
			foreach (Transform mat in matTrans) {
				GameObject nowObj = mat.gameObject;
				string nowName = mat.name;
				
				nowObj.SetActiveRecursively (nowName.IndexOf (((int)param.id).ToString ()) >= 0);
			}
		} else {
			foreach (Transform mat in matTrans) {
				mat.gameObject.SetActiveRecursively (false);
			}
		}
	}
	/// <summary>
	/// Resets the boss score index and starts the shown gauge full at 1 on index 0. HP is read
	/// through GameMain with -1 as the argument, and the current HP is capped at the maximum so the
	/// starting ratio is not above 1.
	/// </summary>
	public static void OpenBossGauge (int maxHP)
	{
		if(!m_GUIFace) {return;}

		Main.ClearBossScoreIndex ();
		m_BossGaugeFlag = true;
		m_NowBossGauge = 1;
		m_BossNowIndex = 0;
		m_BossNowHP = GameMain.getBossHealthCount (-1);
		m_BossMaxHP = GameMain.getBossHealthCountMax (-1);
		if(m_BossNowHP > m_BossMaxHP) {
			m_BossNowHP = m_BossMaxHP;
		}
	}
	
	/// <summary>
	/// The close animation plays only once a gauge has been opened. The flag is not cleared here,
	/// so a second call plays the animation again.
	/// </summary>
	public static void CloseBossGauge ()
	{
		Transform	animeTrans = null;
		
		if(!m_GUIFace) {return;}
		
		if(!m_BossGaugeFlag) {return;}
		
		animeTrans = m_GUIFace.transform.FindChild ("bossGauge");
		if(animeTrans != null) {
			animeTrans.animation.Play ("FaceBossGaugeClose");
		}
	}

	/// <summary>
	/// When Main moves to a new boss score index while the shown gauge is still above 0, the target
	/// HP is forced to 0 so the old bar drains first. Only once the shown gauge reaches 0 does the
	/// new index and its HP take over. The next bar then fills from empty toward its ratio.
	/// </summary>
	public static void UpdateBossGauge ()
	{
		Vector3		nowScale = Vector3.zero;
		Vector3		nowScale1 = Vector3.zero;
		Vector3		nowScale2 = Vector3.zero;
		int		nowHP = GameMain.getBossHealthCount (-1);
		int		maxHP = GameMain.getBossHealthCountMax (-1);
		int		nowIndex = Main.GetBossScoreIndex ();

		if(m_BossNowIndex != nowIndex) {
			if(m_NowBossGauge <= 0.0f) {
				m_BossNowIndex = nowIndex;
				m_BossNowHP = nowHP;
				m_BossMaxHP = maxHP;
			} else {
				m_BossNowHP = 0;
			}
		} else {
			m_BossNowHP = nowHP;
			m_BossMaxHP = maxHP;
		}

		// ゲージバーの幅を更新
		float	gSpeed = 0.001f;
		// The target is the HP ratio, so 30 of 120 HP gives 0.25.
		float	gRate = 1.0f * m_BossNowHP / m_BossMaxHP;
		// The step is 0.001 plus 5% of the remaining gap, so large gaps close quickly and small
		// ones slowly. From 1.0 toward 0.5 the first step is 0.001 + 0.025 = 0.026, giving 0.974.
		// A step that would pass the target stops exactly on it.
		float	gSa = Mathf.Abs (m_NowBossGauge - gRate);
		if(gSa > 0) {
			gSpeed += gSa * 0.05f;
		}
		if(m_NowBossGauge > gRate) {
			m_NowBossGauge -= gSpeed;
			if(m_NowBossGauge <= gRate) {
				m_NowBossGauge = gRate;
			}
		} else {
			m_NowBossGauge += gSpeed;
			if(m_NowBossGauge >= gRate) {
				m_NowBossGauge = gRate;
			}
		}
		// Only the scale for the current index gets the gauge value, clamped to 0 to 1; index 2
		// feeds nowScale, 1 feeds nowScale1 and 0 feeds nowScale2. The other two stay at width 0.
		if(m_BossNowIndex == 2) {
			nowScale.x = m_NowBossGauge;
			nowScale.y = 1.0f;
			if(nowScale.x <= 0.0f) {
				nowScale.x = 0.0f;
			}
			if(nowScale.x >= 1.0f) {
				nowScale.x = 1.0f;
			}
		} else {
			nowScale.x = 0.0f;
		}
		if(m_BossNowIndex == 1) {
			nowScale1.x = m_NowBossGauge;
			nowScale1.y = 1.0f;
			if(nowScale1.x <= 0.0f) {
				nowScale1.x = 0.0f;
			}
			if(nowScale1.x >= 1.0f) {
				nowScale1.x = 1.0f;
			}
		} else {
			nowScale1.x = 0.0f;
		}
		if(m_BossNowIndex == 0) {
			nowScale2.x = m_NowBossGauge;
			nowScale2.y = 1.0f;
			if(nowScale2.x <= 0.0f) {
				nowScale2.x = 0.0f;
			}
			if(nowScale2.x >= 1.0f) {
				nowScale2.x = 1.0f;
			}
		} else {
			nowScale2.x = 0.0f;
		}
	}
}
