/*
 * Shows and hides the game's GUI screens, plays their TweenMover slide animations, switches the
 * fade overlays and buffers button presses for the rest of the game. SetMoveUI turns a screen on
 * before its bring-in animation, plays the mover and then deactivates m_GUIController. SetActive
 * toggles one screen object, and a few kinds also refresh text or hide or show related panels.
 * Button presses pass through two slots: SetButtonPress fills a pending slot, and ClearButtonPress
 * moves it into the value GetButtonPress returns. The IsButton queries forward to m_GUIController.
 */
using UnityEngine;

//----------------------------------------
// GUIManager
//----------------------------------------
public static partial class GUIManager {

	/// <summary>
	/// For each handled kind, BRINGIN first activates the screen recursively, then the screen's
	/// TweenMover plays the given state. If the screen has no TweenMover, the activation and side
	/// effects still happen but nothing animates. Kinds not listed in the switch only reach the
	/// controller deactivation at the end.
	/// </summary>
	public static void SetMoveUI (GUIManager.KIND kind, TweenMover.STATE state) {

		// The kind and state are logged only in non-release builds.
		if (Property.release == false) {
			Debug.Log(kind + " : " + state);
		}

		TweenMover mover = null;

		switch (kind) {
			case GUIManager.KIND.SCORE:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIScore.SetActiveRecursively(true);
					// The honey panel is hidden when Score, Shop, Config, Hunger, Help or HelpPage
					// comes in. It is shown when either stage-select screen comes in.
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}
				mover = m_GUIScore.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.SHOP:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIShop.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}
				else if (state == TweenMover.STATE.DISMISS) {
					// Dismissing the shop hides both the common and shop black panels before the
					// dismiss animation starts.
					SetActive(GUIManager.KIND.CMN_BLACK_PANEL, false);
					SetActive(GUIManager.KIND.SHOP_BLACK_PANEL, false);
				}
				mover = m_GUIShop.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.DIALOG_CHECK:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIDialogCheck.SetActiveRecursively(true);
				}
				mover = m_GUIDialogCheck.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.CONFIG:
				if (state == TweenMover.STATE.BRINGIN) {
					// Config goes through SetActive, which activates m_GUIConfig recursively after
					// a null check, instead of calling SetActiveRecursively directly.
					SetActive(GUIManager.KIND.CONFIG, true);
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}
				mover = m_GUIConfig.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.SETUP:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUISetup.SetActiveRecursively(true);
				}
				else if (state == TweenMover.STATE.DISMISS) {
					// Dismissing Setup clears the player shot rect with an all-zero Rect, as
					// SetActive(SETUP, false) also does.
					GameMain.clearPlayerShotRect(new Rect(0, 0, 0, 0));
				}

				// The MoreGamesPanel child is hidden when LanguageIndex is 1, and this runs for
				// every state. It must come after the recursive activation above, because
				// SetActiveRecursively(true) would switch the panel back on.
				Transform moreGameTrans = m_GUISetup.transform.FindChild("MoreGamesPanel");
				if (moreGameTrans != null && Property.LanguageIndex == 1) {
					moreGameTrans.gameObject.SetActiveRecursively(false);
				}
				
				mover = m_GUISetup.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.STAGESELECT_LIST:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIStageSelect.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, true);
				}
				mover = m_GUIStageSelect.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.STAGESELECT_COVER:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIStageSelectCover.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, true);
				}
				else if (state == TweenMover.STATE.DISMISS) {
					// On dismiss, the CoverFlowManager child is deactivated before the mover
					// plays, and only when it is found.
					Transform obj = m_GUIStageSelectCover.transform.FindChild("CoverFlowManager");
					if (obj != null) {
						obj.gameObject.SetActiveRecursively(false);
					}
				}

				mover = m_GUIStageSelectCover.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.RESULT:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIResult.SetActiveRecursively(true);
				}
				mover = m_GUIResult.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.HUNGER:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIHunger.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}
				else if (state == TweenMover.STATE.DISMISS) {
				}

				mover = m_GUIHunger.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.HUNGER_PARTS:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIHungerParts.SetActiveRecursively(true);
				}
				
				mover = m_GUIHungerParts.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.SELECT_PARTS:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUISelectParts.SetActiveRecursively(true);
				}
				
				mover = m_GUISelectParts.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.LAB:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUILab.SetActiveRecursively(true);
				}
				
				mover = m_GUILab.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
			
			case GUIManager.KIND.LABCANNON:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUILabCannon.SetActiveRecursively(true);
				}
				
				mover = m_GUILabCannon.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.HELP:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIHelp.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}

				mover = m_GUIHelp.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;

			case GUIManager.KIND.HELPPAGE:
				if (state == TweenMover.STATE.BRINGIN) {
					m_GUIHelpPage.SetActiveRecursively(true);
					SetActive(GUIManager.KIND.SETUP_HONEY, false);
				}

				mover = m_GUIHelpPage.GetComponent<TweenMover>();
				if (mover != null) {
					mover.Play(state);
				}
				break;
		}
		// m_GUIController is deactivated after every call, whatever the kind or state.
		m_GUIController.SetActive(false);
	}
	
	/// <summary>
	/// Most kinds null-check their object and call SetActiveRecursively(act). RESULT_FB, RESULT_TW
	/// and any kind not listed do nothing.
	/// </summary>
	public static void SetActive (GUIManager.KIND kind, bool act) {
		
		TweenMover mover = null;

		switch (kind) {
			case GUIManager.KIND.START:
				if (m_GUIMovieFadeIn != null) m_GUIMovieFadeIn.SetActiveRecursively(act);
				break;
			
			case GUIManager.KIND.FACE:
				// After the face hierarchy is set to act, the control and move-area renderers and
				// the tutorial and pause background are forced off, even when act is true. This
				// undoes what the recursive activation just switched on.
				if (m_GUIFace != null) {
					m_GUIFace.SetActiveRecursively(act);
					m_GUIPlayerControl.renderer.enabled = false;
					m_GUIPlayerMoveArea.renderer.enabled = false;
					m_GUIFaceTutorial.SetActiveRecursively(false);
					m_GUIFacePauseBG.SetActiveRecursively(false);
				}
				break;
			
			case GUIManager.KIND.TITLE:
				if (m_GUITitle != null) {
					m_GUITitle.SetActiveRecursively(act);
				}
				// All three title moves are reset with false, even when m_GUITitle is null.
				TitleMovePush(false);
				TitleMoveLogo(false);
				TitleMoveButton(false);
				break;
			
			case GUIManager.KIND.SETUP:
				if (m_GUISetup != null) {
					if(act) {
						// When showing Setup, SetBeforePos is called on its mover before the
						// hierarchy is activated. When hiding it, the shot rect is cleared
						// instead.
						mover = m_GUISetup.GetComponent<TweenMover>();
						if (mover != null) {
							mover.SetBeforePos();
						}
					} else {
						GameMain.clearPlayerShotRect(new Rect(0, 0, 0, 0));
					}
					m_GUISetup.SetActiveRecursively(act);
					if (act) {
						// The three setup type displays are refreshed after activation, so any
						// child they hide is not switched back on by the recursive activation.
						UpdateSetupType(m_GUIPlayerA, m_GUISetupTypeA, Main.TYPE.A);
						UpdateSetupType(m_GUIPlayerB, m_GUISetupTypeB, Main.TYPE.B);
						UpdateSetupType(m_GUIPlayerC, m_GUISetupTypeC, Main.TYPE.C);
					}
				}
				break;
			
			case GUIManager.KIND.SETUP_ACCOUNT:
				if (m_GUISetupAccount != null) {
					m_GUISetupAccount.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.SETUP_HONEY:
				if (m_GUISetupHoneyPanel != null) {
					m_GUISetupHoneyPanel.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.CONFIG:
				if (m_GUIConfig != null) {
					m_GUIConfig.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.HELP:
				if (m_GUIHelp != null) {
					m_GUIHelp.SetActiveRecursively(act);
				}
				break;

			case GUIManager.KIND.HELPPAGE:
				if (m_GUIHelpPage != null) {
					m_GUIHelpPage.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.SHOP:
				if (m_GUIShop != null) {
					m_GUIShop.SetActiveRecursively(act);
				}
				if (act) {
					// UpdateShop runs whenever act is true, whether or not m_GUIShop exists.
					UpdateShop();
				}
				break;
			
			case GUIManager.KIND.SHOP_BLACK_PANEL:
				if (m_GUIShopBlackPanel != null) {
					m_GUIShopBlackPanel.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.DIALOG:
				if (m_GUIDialog != null) {
					m_GUIDialog.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.DIALOG_CHECK:
				if (m_GUIDialogCheck != null) {
					m_GUIDialogCheck.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.DIALOG_PARTS:
				if (m_GUIDialogParts != null) {
					m_GUIDialogParts.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.DIALOG_CUSTOM:
				if (m_GUIDialogCustome != null) {
					m_GUIDialogCustome.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.RESULT:
				if (m_GUIResult != null) {
					if(act) {
						mover = m_GUIResult.GetComponent<TweenMover>();
						if (mover != null) {
							// As with Setup, the result screen's mover gets SetBeforePos before
							// the screen is activated. Hiding it calls nothing extra.
							mover.SetBeforePos();
						}
					}  
					m_GUIResult.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.INFO:
				if (m_GUIInfo != null) {
					m_GUIInfo.SetActiveRecursively(act);
					if (act) {
						// The info labels are refreshed only after m_GUIInfo has been activated.
						UodateInfo();
					}
				}
				break;
			
			case GUIManager.KIND.SCORE:
				if (m_GUIScore != null) {
					m_GUIScore.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.LIST_VIEW:
				if (m_GUIListView != null) {
					m_GUIListView.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.STAGESELECT_LIST:
				if (m_GUIStageSelect != null) {
					m_GUIStageSelect.SetActiveRecursively(act);
				}
				if (act) {
					// Showing a stage-select screen also shows the honey panel. Hiding one leaves
					// the honey panel as it is.
					SetActive(GUIManager.KIND.SETUP_HONEY, act);
				}
				break;
			
			case GUIManager.KIND.CMN_BLACK_PANEL:
				if (m_GUICmnBlackPanel != null) {
					m_GUICmnBlackPanel.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.STAGESELECT_COVER:
				if (m_GUIStageSelectCover != null) {
					m_GUIStageSelectCover.SetActiveRecursively(act);
				}
				if (act) {
					SetActive(GUIManager.KIND.SETUP_HONEY, act);
				}
				break;
			
			case GUIManager.KIND.BG: 
				if (m_GUIMainiBg != null) {
					m_GUIMainiBg.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.COVERMNG: 
				if (m_GUICoverFlowManager != null) {
					m_GUICoverFlowManager.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.RESULT_FB:
				break;
			
			case GUIManager.KIND.RESULT_TW:
				break;
			
			case GUIManager.KIND.HUNGER:
				if (m_GUIHunger != null) {
					m_GUIHunger.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.HUNGER_PARTS:
				if (m_GUIHungerParts != null) {
					m_GUIHungerParts.SetActiveRecursively(act);
				}
				break;
			
			case GUIManager.KIND.SELECT_PARTS:
				if (m_GUISelectParts != null) {
					m_GUISelectParts.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.LIST_PARTS:
				if (m_GUIListParts != null) {
					m_GUIListParts.SetActiveRecursively(act);
				}
				break;
			case GUIManager.KIND.LIST_CANNON:
				if (m_GUIListCannon != null) {
					m_GUIListCannon.SetActiveRecursively(act);
				}
				break;

			case GUIManager.KIND.GRAY_PLANE0:
				if (m_GUIGrayPlane != null) {
					m_GUIGrayPlane.SetActiveRecursively(act);
				}
				break;

			case GUIManager.KIND.GRAY_PLANE1:
				if (m_GUIGrayPlane1 != null) {
					m_GUIGrayPlane1.SetActiveRecursively(act);
				}
				break;

			case GUIManager.KIND.GRAY_PLANE2:
				if (m_GUIGrayPlane2 != null) {
					m_GUIGrayPlane2.SetActiveRecursively(act);
				}
				break;

			case GUIManager.KIND.LAB:
				if (m_GUILab != null) {
					m_GUILab.SetActiveRecursively(act);
				}
				break;

		}

	}

	/// <summary>
	/// The fade-out pair is turned off before the fade-in pair is turned on, and each object is
	/// null-checked. FadeOut below is the same with the roles swapped.
	/// </summary>
	public static void FadeIn () {
		if (m_GUIFadeOut != null) m_GUIFadeOut.SetActiveRecursively(false);
		if (m_GUIFadeOutCover != null) m_GUIFadeOutCover.SetActiveRecursively(false);
		if (m_GUIFadeIn  != null) m_GUIFadeIn.SetActiveRecursively(true);
		if (m_GUIFadeInCover != null) m_GUIFadeInCover.SetActiveRecursively(true);
	}

	public static void FadeOut () {
		if (m_GUIFadeIn  != null) m_GUIFadeIn.SetActiveRecursively(false);
		if (m_GUIFadeInCover != null) m_GUIFadeInCover.SetActiveRecursively(false);
		if (m_GUIFadeOut != null) m_GUIFadeOut.SetActiveRecursively(true);
		if (m_GUIFadeOutCover != null) m_GUIFadeOutCover.SetActiveRecursively(true);
	}

	/// <summary>
	/// Returns true while either fade object is active and its animation is playing. The cover
	/// objects are not checked. For example, after FadeIn it stays true until m_GUIFadeIn's
	/// animation stops.
	/// </summary>
	public static bool IsFade() {
		if (m_GUIFadeIn != null && m_GUIFadeIn.active && m_GUIFadeIn.animation.isPlaying) return true;
		if (m_GUIFadeOut != null && m_GUIFadeOut.active && m_GUIFadeOut.animation.isPlaying) return true;
		return false;
	}
	
	/// <summary>
	/// A name is recorded only when the pending slot is empty, so the first press before the next
	/// ClearButtonPress wins. Later names are dropped.
	/// </summary>
	public static void SetButtonPress (string btn) {
		if (m_TempButtonPress == string.Empty) {
			m_TempButtonPress = btn;

			if (Property.release == false) {
				Debug.Log("SetButtonPress " + btn);
			}

		}
	}
	
	/// <summary>
	/// This promotes the pending press to the visible one and empties the pending slot. Trace:
	/// SetButtonPress("A") then SetButtonPress("B") leaves "A" pending. One clear makes
	/// GetButtonPress return "A". The next clear with nothing pending sets it back to empty, so
	/// each press shows for exactly one clear cycle.
	/// </summary>
	public static void ClearButtonPress () {
		if (m_TempButtonPress != string.Empty) {
			m_ButtonPress = m_TempButtonPress;
			m_TempButtonPress = string.Empty;
		}else{
			m_ButtonPress = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns the value set by the last ClearButtonPress, not the pending slot.
	/// </summary>
	public static string GetButtonPress () {
		return m_ButtonPress;
	}
	
	/// <summary>
	/// This and the three queries below return false when m_GUIController is null and otherwise
	/// pass through its answer.
	/// </summary>
	public static bool IsButtonPressed (string buttonName) {
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPressed(buttonName);
		}
		return false;
	}
	
	public static bool IsButtonPush (string buttonName) {
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPush(buttonName);
		}
		return false;
	}
	
	public static bool IsButtonPress (string buttonName) {
		if (m_GUIController != null) {
			return m_GUIController.IsButtonPress(buttonName);
		}
		return false;
	}
	
	public static bool IsButtonRelease (string buttonName) {
		if (m_GUIController != null) {
			return m_GUIController.IsButtonRelease(buttonName);
		}
		return false;
	}

	/// <summary>
	/// Forwards directly to m_GUIController with no null check.
	/// </summary>
	public static int GetPushIndex() {
		return m_GUIController.GetPushIndex();
	}

	// お知らせの表示を更新
	public static void UodateInfo() {

		exSpriteFont label;
		Transform child;
		Transform grandChild;
		
		// The method returns at once when m_GUIInfo is missing or destroyed, as Unity's implicit
		// bool conversion reports.
		if (! m_GUIInfo) return;

		// Each block finds a panel child, then its BgFont grandchild, then that grandchild's
		// exSpriteFont, and sets the text from a GameStrings key. Any missing piece skips only
		// that label. The BgPanel header is looked up under m_GUIGroup. The other four panels are
		// looked up under m_GUIInfo.
		child = m_GUIGroup.transform.FindChild("BgPanel");
		if (child != null) {
			grandChild = child.FindChild("BgFont");
			if (grandChild != null) {
				label = grandChild.GetComponent<exSpriteFont>();
				if (label != null) {
					label.text = GameStrings.GetString("UI_CONFIG_INFO");
				}
			}			
		}

		child = m_GUIInfo.transform.FindChild("BackPanel");
		if (child != null) {
			grandChild = child.FindChild("BgFont");
			if (grandChild != null) {
				label = grandChild.GetComponent<exSpriteFont>();
				if (label != null) {
					label.text = GameStrings.GetString("BUTTON_BACK");
				}
			}			
		}

		child = m_GUIInfo.transform.FindChild("HelpPanel");
		if (child != null) {
			grandChild = child.FindChild("BgFont");
			if (grandChild != null) {
				label = grandChild.GetComponent<exSpriteFont>();
				if (label != null) {
					label.text = GameStrings.GetString("UI_CONFIG_HELP");
				}
			}			
		}

		child = m_GUIInfo.transform.FindChild("MoreGamesPanel");
		if (child != null) {
			grandChild = child.FindChild("BgFont");
			if (grandChild != null) {
				label = grandChild.GetComponent<exSpriteFont>();
				if (label != null) {
					label.text = GameStrings.GetString("UI_INFO_MORE_GAMES");
				}
			}			
		}

		child = m_GUIInfo.transform.FindChild("ScorePanel");
		if (child != null) {
			grandChild = child.FindChild("BgFont");
			if (grandChild != null) {
				label = grandChild.GetComponent<exSpriteFont>();
				if (label != null) {
					label.text = GameStrings.GetString("UI_CONFIG_SCORE");
				}
			}			
		}

	}

}
