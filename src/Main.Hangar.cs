/*
 * Runs the hangar screens: the hangar menu, the barrel view of one part, the part type and level
 * picker, the part list, the cannon list and the lab entry. The Exec methods each handle one
 * STATE, read presses through GUIManager and request the next state with ReqState, so a screen is
 * often a chain such as HANGAR_LISTPARTS00, then 02, then 01. Later states get their selections
 * through shared fields. m_SelectCannonParentType and m_SelectCannonElem name the part and barrel
 * being edited. m_SelectPartsType and m_SelectPartsLevel hold the picked part, and
 * m_CurrentPartsType and m_CurrentPartsLevel the equipped one. Custom dialogs store
 * m_PrevStartState before switching to DIALOG_SELECT_HANGAR.
 */
using UnityEngine;
using System.Collections; //コルーチンを使うときに必要
using System.IO; //ファイル操作するときに必要
using System.Text;
using System;

public partial class Main : MonoBehaviour
{
	/// <summary>
	/// Handles the main hangar menu. Part panels and barrel buttons are tested first and return on
	/// a hit, so the menu buttons below are only reached when none of them was pressed. Those menu
	/// checks also run when the parts table is null.
	/// </summary>
	void ExecHunger02()
	{
		// Each part panel sets the GUI edit type and m_SelectCannonParentType to the same part
		// before opening that part's list.
		if (GUIManager.IsButtonPressed("HeadPanel")) {//機体改良の機体を押した。
			GUIManager.m_EditType = PlayerParts.Head;
			m_SelectCannonParentType = PlayerParts.Head;
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.HANGAR_LISTPARTS00);
			return;
		} else if (GUIManager.IsButtonPressed("TailPanel")) {//機体改良の後方押した。
			GUIManager.m_EditType = PlayerParts.Tail;
			m_SelectCannonParentType = PlayerParts.Tail;
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.HANGAR_LISTPARTS00);
			return;
		} else if (GUIManager.IsButtonPressed("LWingPanel")) {//機体改良の左側押した。
			GUIManager.m_EditType = PlayerParts.LWing;
			m_SelectCannonParentType = PlayerParts.LWing;
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.HANGAR_LISTPARTS00);
			return;
		} else if (GUIManager.IsButtonPressed("RWingPanel")) {//機体改良の右側押した。
			GUIManager.m_EditType = PlayerParts.RWing;
			m_SelectCannonParentType = PlayerParts.RWing;
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.HANGAR_LISTPARTS00);
			return;
		} else {
			// Barrel buttons are named from the part table's typeName entries, then "Cannon", then
			// the barrel index. For example typeName[0] with i = 2 gives typeName[0] followed by
			// "Cannon2".
			PartsParameter pt = ParamManager.GetPartsParam();
			if (pt != null) {
				// Head and tail have barrel buttons 0 to 2, and m_SelectCannonElem keeps the
				// pressed index for the cannon list.
				for (int i = 0; i < 3; i++) {//機体改良の機体の大砲を押した。
					if (GUIManager.IsButtonPressed(pt.typeName[0] + "Cannon" + i)) {//'Head'に一致。
						GUIManager.m_EditType = PlayerParts.Head;
						m_SelectCannonParentType = PlayerParts.Head;
						m_SelectCannonElem = i;
						SoundMan.PlaySE("brg_se_ok");
						ReqState(STATE.HANGAR_LISTCANNON00);
						return;
					} else if (GUIManager.IsButtonPressed(pt.typeName[3] + "Cannon" + i)) {//'Tail'に一致。
						GUIManager.m_EditType = PlayerParts.Tail;
						m_SelectCannonParentType = PlayerParts.Tail;
						m_SelectCannonElem = i;
						SoundMan.PlaySE("brg_se_ok");
						ReqState(STATE.HANGAR_LISTCANNON00);
						return;
					}
				}
				// Wings have barrel buttons 0 to 4. The left wing is matched against typeName[2]
				// and the right wing against typeName[1].
				for (int i = 0; i < 5; i++) {//機体改良の左右羽の大砲を押した。
					if (GUIManager.IsButtonPressed(pt.typeName[2] + "Cannon" + i)) {//'LWing'に一致。
						GUIManager.m_EditType = PlayerParts.LWing;
						m_SelectCannonParentType = PlayerParts.LWing;
						m_SelectCannonElem = i;
						SoundMan.PlaySE("brg_se_ok");
						ReqState(STATE.HANGAR_LISTCANNON00);
						return;
					} else if (GUIManager.IsButtonPressed(pt.typeName[1] + "Cannon" + i)) {//'RWing'に一致。
						GUIManager.m_EditType = PlayerParts.RWing;
						m_SelectCannonParentType = PlayerParts.RWing;
						m_SelectCannonElem = i;
						SoundMan.PlaySE("brg_se_ok");
						ReqState(STATE.HANGAR_LISTCANNON00);
						return;
					}
				}
			}
		}

		if (GUIManager.IsButtonPressed("LabPanel")) {//研究所。
			// The lab opens with no barrel being edited (LAB03 opens it for one).
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.DISMISS);
			m_SelectCannonElem = -1;
			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.LAB00);
		} else if (GUIManager.IsButtonPressed("CannonPanel")) {//大砲リセット。
			// The dialog is only requested here, and HUNGER_CANNONRESET waits for its answer.
			ReqDialog(GUIManager.DIALOG_KIND.CANNON_RESET, GameStrings.GetString("UI_DIALOG_CANNONRESET"));
			ReqState(STATE.HUNGER_CANNONRESET);
			SoundMan.PlaySE("brg_se_ok");
		} else if(GUIManager.IsButtonPressed("StartPanel")) {//出撃。
			// Sortie dismisses the hangar UI before bringing in the stage list.
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.DISMISS);
			GUIManager.SetMoveUI(GUIManager.KIND.STAGESELECT_LIST, TweenMover.STATE.BRINGIN);
			ReqState(STATE.STAGE_SELECT_00);
			SoundMan.PlaySE("brg_se_ok");
		} else if(GUIManager.IsButtonPressed("SetupPanel")) {//サブメニュー。
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.DISMISS);
			GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.BRINGIN);
			ReqState(STATE.SETUP01);
			SoundMan.PlaySE("brg_se_ok");
		} else if (GUIManager.IsBackButton()) {
			GUIManager.SetMoveUI(GUIManager.KIND.HUNGER, TweenMover.STATE.DISMISS);
			GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.BRINGIN);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.SETUP01);
		}
	}

	void ExecHungerOpenCannon()
	{

	}
	/// <summary>
	/// Nothing happens until IsDialogEnd reports that the reset dialog has closed.
	/// </summary>
	void ExecHungerCannonReset()
	{
		if (IsDialogEnd() == true) {
			// Choice 0 confirms the reset, which is saved. Any other choice goes back to the hangar
			// without clearing.
			if (GetDialogSelect() == 0) {
				ClearCannon();
				PlayerCannonSave();
				GUIManager.UpdateHunger(Data.GetHoneyCount());
			}
			ReqState(STATE.HUNGER02);
		}
	}
	/// <summary>
	/// Refreshes the barrel view before bringing in the part-edit panel. HUNGER_PARTS01 then sets
	/// up the overlay.
	/// </summary>
	void ExecHungerParts00()
	{
		GUIManager.UpdatePartsDialogBarrels();
		GUIManager.SetMoveUI(GUIManager.KIND.HUNGER_PARTS, TweenMover.STATE.BRINGIN);
		ReqState(STATE.HUNGER_PARTS01);
	}
	/// <summary>
	/// This state is also the return point after a barrel dialog. It turns back on the GRAY_PLANE0
	/// overlay that HUNGER_PARTS02 turns off. RotateEditButton gets -1 here, as it does when
	/// leaving the part picker, rather than a barrel index.
	/// </summary>
	void ExecHungerParts01()
	{
		GUIManager.SetActive(GUIManager.KIND.GRAY_PLANE0, true);
		GUIManager.RotateEditButton(-1);
		ReqState(STATE.HUNGER_PARTS02);
	}
	void ExecHungerParts02()
	{
		// The unnumbered Balloon button belongs to the part picker. The numbered ones, Balloon0 to
		// Balloon9, belong to the barrels below.
		if (GUIManager.IsButtonPressed("UISelectParts") || GUIManager.IsButtonPressed("Balloon")) {
			GUIManager.SetMoveUI(GUIManager.KIND.SELECT_PARTS, TweenMover.STATE.BRINGIN);
			GUIManager.RotateEditButton(10);
			// PARTS_LR plays once either of the two earlier parts tutorials has ended and PARTS_LR
			// itself has not.
			if (Data.GetTutorialEnd((int)TUT_STATE.PARTS_RIGHT_LEFT) && !Data.GetTutorialEnd((int)TUT_STATE.PARTS_LR)) {
				TutorialManager.PlayTutorial(TUT_STATE.PARTS_LR);
			}
			if (Data.GetTutorialEnd((int)TUT_STATE.PARTS_LEFT_RIGHT) && !Data.GetTutorialEnd((int)TUT_STATE.PARTS_LR)) {
				TutorialManager.PlayTutorial(TUT_STATE.PARTS_LR);
			}

			SoundMan.PlaySE("brg_se_ok");
			ReqState(STATE.SELECT_PARTS00);
		} else {
			// Barrels 0 to 9 are tested; the first press found is handled and the method returns.
			for (int i = 0; i < 10; i++) {//筒の数だけ表示。
				if (GUIManager.IsButtonPressed("UISelectCannon" + i) || GUIManager.IsButtonPressed("Balloon" + i)) {
					GUIManager.RotateEditButton(i);
					// The dialog offers set, leading to LAB03, and remove, leading to
					// HUNGER_PARTS03; HUNGER_PARTS01 is the third state it is given.
					// m_SelectCannonElem is stored so that the state that follows knows which
					// barrel was chosen.
					ReqDialogCheckStart(GUIManager.KIND.NONE, STATE.LAB03, GameStrings.GetString("UI_DIALOG_SET"),
										STATE.HUNGER_PARTS03, GameStrings.GetString("UI_DIALOG_REMOVE"), STATE.HUNGER_PARTS01);
					m_SelectCannonElem = i;
					GUIManager.SetActive(GUIManager.KIND.GRAY_PLANE0, false);
					
					SoundMan.PlaySE("brg_se_ok");
					return;
				}
			}
			// Leaving releases the part textures loaded by the picker, saves the barrels and
			// refreshes the honey count before returning to HUNGER01.
			if (GUIManager.IsBackButton()) {
				GUIManager.ClearEditParts();
				PartsTexRelease();
				GUIManager.SetActive(GUIManager.KIND.GRAY_PLANE0, false);
				GUIManager.SetMoveUI(GUIManager.KIND.HUNGER_PARTS, TweenMover.STATE.DISMISS);
				SoundMan.PlaySE("brg_se_cancel");
				PlayerCannonSave();
				GUIManager.UpdateHunger(Data.GetHoneyCount());
				ReqState(STATE.HUNGER01);
			}
		}
	}
	void ExecHungerParts03()
	{
		// -1 means no barrel is selected. Otherwise that barrel is set to None at level 0 and the
		// selection goes back to -1.
		if (m_SelectCannonElem >= 0) {
			GUIManager.SetCannonToParts(m_SelectCannonElem, (int)PlayerShots.None, 0);
			m_SelectCannonElem = -1;
		}
		ReqState(STATE.HUNGER_PARTS01);
	}
	void ExecSelectParts00()
	{
		// The array is only created on first use. SELECT_PARTS00 sizes it to PartTypeMax and
		// HANGAR_LISTPARTS00 to 4, so whichever runs first fixes its length, and later entries
		// only zero it.
		if (m_SelectPartsLevel == null) {
			m_SelectPartsLevel = new int[PlayerFighter.PartTypeMax];
		}
		for (int i = 0; i < m_SelectPartsLevel.Length; i++) {
			m_SelectPartsLevel[i] = 0;
		}

		// UpdateSelectParts fills the selected type and the per-type levels by ref. The result is
		// kept in m_CurrentPartsType and m_CurrentPartsLevel as the baseline that SELECT_PARTS01
		// compares against.
		GUIManager.UpdateSelectParts(ref m_SelectPartsType, ref m_SelectPartsLevel);
		// Textures for the chosen type load here and on each type change; PartsTexRelease in
		// HUNGER_PARTS02 frees them.
		PartsTexLoad(m_SelectPartsType);

		m_CurrentPartsType = m_SelectPartsType;
		m_CurrentPartsLevel = m_SelectPartsLevel[m_SelectPartsType];
		GUIManager.SetActive(GUIManager.KIND.GRAY_PLANE1, true);
		ReqState(STATE.SELECT_PARTS01);
	}
	void ExecSelectParts01()
	{
		// type is read once, so the whole pass uses the type selected when it started. A Type
		// panel press changes m_SelectPartsType and returns.
		int type = m_SelectPartsType;

		if (GUIManager.IsButtonPressed("CheckPanel")) {
			// Confirming the unchanged type and level does nothing except play the cancel sound.
			if (m_SelectPartsType == m_CurrentPartsType && m_SelectPartsLevel[type] == m_CurrentPartsLevel) {
				SoundMan.PlaySE("brg_se_cancel");
			} else {
				CannonParameter cp = ParamManager.GetCannonParam();//大砲パラメータの取得。
				CannonParam param = null;
				PartsParameter pp = ParamManager.GetPartsParam();//パーツパラメータの取得。
				PartsParam newParam = null;
				newParam = pp.GetParamData(GUIManager.m_EditType, m_SelectPartsType, m_SelectPartsLevel[type]);
				int _cost = 0;
				int _costP = 0;
				// _cost sums the cannon cost of every barrel on all parts, looked up by shot kind
				// and level. _costP sums the part costs of the other parts.
				for (int i = 0; i < PlayerFighter.playerParts.Length; i++) {
					for (int j = 0; j < PlayerFighter.playerParts[i].gunBarrels.Count; j++) {
						param = cp.GetParam((int)PlayerFighter.playerParts[i].gunBarrels[j].playerShots, PlayerFighter.playerParts[i].gunBarrels[j].level);
						if (param != null) {
							_cost += param.cost;
						}
					}

					// The part being edited is left out here, and its candidate cost (newParam) is
					// added in the comparison below instead.
					if (i == (int)GUIManager.m_EditType) continue;
					// Only the part cost skips the edited part. Its barrels were already added to
					// _cost, because the continue comes after the barrel loop.
					PartsParam partsParam = pp.GetParamData((PlayerParts)i, PlayerFighter.playerParts[i].type, PlayerFighter.playerParts[i].level);
					if (partsParam != null) {
						_costP += partsParam.cost;
					}

				}
				// Example: barrel costs 3 + 4 + 5 = 12, other parts 4 + 3 + 2 = 9 and a new part
				// costing 2 give 12 > 11, so a confirm dialog leads to SELECT_PARTS03. With a new
				// part costing 3, 12 > 12 is false and the part is applied directly.
				if (_cost > _costP + newParam.cost) {
					ReqDialog(GUIManager.DIALOG_KIND.CANNON_RESET, "ok?");
					SoundMan.PlaySE("brg_se_ok");
					ReqState(STATE.SELECT_PARTS03);
				} else {
					// SELECT_PARTS02 reads the level at m_SelectPartsTypeOld, so it is set before
					// moving on.
					m_SelectPartsTypeOld = m_SelectPartsType;
					if (Data.GetTutorialEnd((int)TUT_STATE.PARTS_CHECKBOX) && !Data.GetTutorialEnd((int)TUT_STATE.PARTS_RETURN_HANGAR))
					{
						TutorialManager.PlayTutorial(TUT_STATE.PARTS_RETURN_HANGAR);
					}
					SoundMan.PlaySE("brg_se_ok");
					ReqState(STATE.SELECT_PARTS02);
				}
			}
		} else if (GUIManager.IsButtonPressed("ArrRight")) {
			// Levels wrap: with PartLevelMax 5, level 4 becomes 5 % 5 = 0.
			m_SelectPartsLevel[type]++;
			m_SelectPartsLevel[type] %= PlayerFighter.PartLevelMax;
			GUIManager.UpdateSelectPartsLevel(m_SelectPartsType, m_SelectPartsLevel[type]);
			// s_nextPartsCheck keeps UpdateSelectPartsCheck's result. When it is true and
			// PARTS_SELECT has ended, the checkbox tutorial plays.
			s_nextPartsCheck = GUIManager.UpdateSelectPartsCheck(type, m_SelectPartsLevel[type]);
			if (s_nextPartsCheck) {
				if (Data.GetTutorialEnd((int)TUT_STATE.PARTS_SELECT) && !Data.GetTutorialEnd((int)TUT_STATE.PARTS_CHECKBOX)) {
					TutorialManager.PlayTutorial(TUT_STATE.PARTS_CHECKBOX);
				}
			}
			SoundMan.PlaySE("brg_se_ok");
		} else if (GUIManager.IsButtonPressed("ArrLeft")) {
			// Stepping below 0 wraps to PartLevelMax - 1, for example 4 when PartLevelMax is 5.
			m_SelectPartsLevel[type]--;
			if (m_SelectPartsLevel[type] < 0) {
				m_SelectPartsLevel[type] = PlayerFighter.PartLevelMax - 1;
			}
			GUIManager.UpdateSelectPartsLevel(m_SelectPartsType, m_SelectPartsLevel[type]);
			s_nextPartsCheck = GUIManager.UpdateSelectPartsCheck(type, m_SelectPartsLevel[type]);
			if (s_nextPartsCheck) {
				if (Data.GetTutorialEnd((int)TUT_STATE.PARTS_SELECT) && !Data.GetTutorialEnd((int)TUT_STATE.PARTS_CHECKBOX)) {
					TutorialManager.PlayTutorial(TUT_STATE.PARTS_CHECKBOX);
				}
			} 
			SoundMan.PlaySE("brg_se_ok");
		} else if (GUIManager.IsButtonPressed("BuyPanel")) {
			// BuyParts gets the current honey count. On success the check state and honey display
			// are refreshed; otherwise only the cancel sound plays.
			if (GUIManager.BuyParts(Data.GetHoneyCount(), type, m_SelectPartsLevel[type]) == true) {
				GUIManager.UpdateSelectPartsCheck(type, m_SelectPartsLevel[type]);
				GUIManager.UpdateHunger(Data.GetHoneyCount());
				SoundMan.PlaySE("brg_se_ok");
			} else {
				SoundMan.PlaySE("brg_se_cancel");
			}

		} else {
			// Type panels switch the type and show that type's own stored level, so each type
			// keeps its level while the player browses.
			for (int i = 0; i < PlayerFighter.PartTypeMax; i++) {
				if (GUIManager.IsButtonPressed("Type" + i + "Panel")) {
					m_SelectPartsType = i;
					GUIManager.UpdateSelectPartsType(i);
					GUIManager.UpdateSelectPartsLevel(m_SelectPartsType, m_SelectPartsLevel[i]);
					GUIManager.UpdateSelectPartsCheck(i, m_SelectPartsLevel[i]);
					PartsTexLoad(i);
					SoundMan.PlaySE("brg_se_ok");
					return;
				}
			}
			// Back returns straight to HUNGER_PARTS02, skipping HUNGER_PARTS01, and clears the
			// GRAY_PLANE1 overlay set on entry.
			if (GUIManager.IsBackButton()) {
				GUIManager.SetActive(GUIManager.KIND.GRAY_PLANE1, false);
				GUIManager.SetMoveUI(GUIManager.KIND.SELECT_PARTS, TweenMover.STATE.DISMISS);
				GUIManager.RotateEditButton(-1);
				SoundMan.PlaySE("brg_se_cancel");
				ReqState(STATE.HUNGER_PARTS02);
			}
		}
	}
	/// <summary>
	/// Applies the confirmed part and returns to the picker. The current type and level now match
	/// the selection, so pressing the check again only plays the cancel sound.
	/// </summary>
	void ExecSelectParts02()
	{
		int type = m_SelectPartsTypeOld;
		m_CurrentPartsType = m_SelectPartsType;
		// The level is read at m_SelectPartsTypeOld, which was set when the change was confirmed
		// in SELECT_PARTS01 or SELECT_PARTS03.
		m_CurrentPartsLevel = m_SelectPartsLevel[type];
		GUIManager.ApplyEditParts(m_SelectPartsType, m_SelectPartsLevel[type]);
		GUIManager.UpdatePartsDialogBarrels();
		GUIManager.ApplyEditParts();
		ReqState(STATE.SELECT_PARTS01);
	}
	/// <summary>
	/// Choice 0 clears all cannons and calls PlayerFighter.initPartsCannon before SELECT_PARTS02
	/// applies the part. Any other choice returns to the picker unchanged.
	/// </summary>
	void ExecSelectParts03()
	{
		if (IsDialogEnd() == true) {
			if (GetDialogSelect() == 0) {
				ClearCannon();
				PlayerFighter.initPartsCannon();
				m_SelectPartsTypeOld = m_SelectPartsType;
				ReqState(STATE.SELECT_PARTS02);
			} else {
				ReqState(STATE.SELECT_PARTS01);
			}
		}
	}
	void ExecListParts00()
	{
		if (m_SelectPartsLevel == null) {
			m_SelectPartsLevel = new int[4];
		}
		for (int i = 0; i < m_SelectPartsLevel.Length; i++) {
			m_SelectPartsLevel[i] = 0;
		}

		GUIManager.UpdateSelectParts(ref m_SelectPartsType, ref m_SelectPartsLevel);

		m_CurrentPartsType = m_SelectPartsType;
		m_CurrentPartsLevel = m_SelectPartsLevel[m_SelectPartsType];
		GUIManager.SetActive(GUIManager.KIND.LIST_PARTS, true);
		// The name display and list show the part equipped in the edited slot. m_HelpPageIndex
		// starts on that part's type, which HANGAR_LISTPARTS01 treats as the page on show.
		GUIManager.UpdateHungerPartsName((int)GUIManager.m_EditType, PlayerFighter.playerParts[(int)GUIManager.m_EditType].type, PlayerFighter.playerParts[(int)GUIManager.m_EditType].level);
		GUIManager.UpdateListParts(GUIManager.m_EditType, PlayerFighter.playerParts[(int)GUIManager.m_EditType].type);
		GUIManager.OpenListParts(GUIManager.m_EditType);
		m_HelpPageIndex = PlayerFighter.playerParts[(int)GUIManager.m_EditType].type;
		// HANGAR_LISTPARTS02 waits for page motion to stop before HANGAR_LISTPARTS01 takes input.
		ReqState(STATE.HANGAR_LISTPARTS02);
	}
	void ExecListParts01()
	{
		// type is the page on show and a frame index is a level, so pressing Frame i picks that
		// type at level i.
		int type = m_HelpPageIndex;
		// The equip frame is redrawn on every pass from the equipped type and level.
		GUIManager.UpdateListPartsEquipFrame(m_CurrentPartsType, m_CurrentPartsLevel);
		for (int i = 0; i < 10; i++) {
			if (GUIManager.IsButtonPressed("Frame" + i)) {
				// Picking the part that is already equipped opens its barrel edit (HUNGER_PARTS).
				if (type == m_CurrentPartsType && i == m_CurrentPartsLevel) {
					GUIManager.CloseListParts(GUIManager.m_EditType);
					GUIManager.UpdateHungerPartsName(-1, -1, -1);
					SoundMan.PlaySE("brg_se_ok");
					ReqState(STATE.HUNGER_PARTS00);
				} else {
					// An unowned part opens the buy dialog; if OpenDialogCustom returns false,
					// nothing changes. The level goes into m_SelectPartLevel here, not into the
					// m_SelectPartsLevel array.
					if (Data.GetPlayerPartPossess((int)GUIManager.m_EditType, type, i) == false) {
						if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.PARTS_BUY) == false) return;
						m_SelectPartsType = type;
						m_SelectPartLevel = i;
						GUIManager.UpdateCstmDialog(type, i);
						m_PrevStartState = m_State;
						ReqState(STATE.DIALOG_SELECT_HANGAR);
						SoundMan.PlaySE("brg_se_ok");
						return;
					} else {
						// For an owned part, the costs of the original and the new part are looked
						// up. Here m_SelectPartsLevel is indexed by the edited slot rather than by
						// part type.
						int editType = (int)GUIManager.m_EditType;
						int orgType = PlayerFighter.playerParts[editType].type;
						int orgLevel = PlayerFighter.playerParts[editType].level;
						PartsParameter pp = ParamManager.GetPartsParam();//パーツパラメータの取得。
						PartsParam orgParam = null;
						PartsParam newParam = null;
						orgParam = pp.GetParamData(GUIManager.m_EditType, orgType, orgLevel);
						newParam = pp.GetParamData(GUIManager.m_EditType, type, i);
						m_SelectPartsType = type;
						m_SelectPartsLevel[editType] = i;
						m_SelectPartsTypeOld = m_SelectPartsType;

						//downgrade check.
						for (int j = 0; j < 5; j++) {
							// The edited slot's barrels are copied into m_currentType and
							// m_currentLevel across five slots, with unused slots set to None and
							// 0. HANGAR_LISTPARTS03 writes them back after the part changes.
							m_currentType[j] = (int)PlayerShots.None;
							m_currentLevel[j] = 0;
						}
						for (int j = 0; j < PlayerFighter.playerParts[editType].gunBarrels.Count; j++) {
							m_currentType[j] = (int)PlayerFighter.playerParts[editType].gunBarrels[j].playerShots;
							m_currentLevel[j] = PlayerFighter.playerParts[editType].gunBarrels[j].level;
						}
						// A cheaper new part counts as a downgrade and needs the downgrade dialog;
						// equal or higher cost goes straight to HANGAR_LISTPARTS03. For example,
						// going from cost 6 to 4 asks, while 4 to 6 does not.
						if (orgParam.cost > newParam.cost) {
							Debug.Log("Down Grade...");
							if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.PARTS_DOWNGRADE) == false) return;
							GUIManager.UpdateCstmDialog(0, 0);
							m_PrevStartState = m_State;
							ReqState(STATE.DIALOG_SELECT_HANGAR);
							SoundMan.PlaySE("brg_se_cancel");
							return;
						} else {
							ReqState(STATE.HANGAR_LISTPARTS03);
							SoundMan.PlaySE("brg_se_ok");
							return;
						}
					}
				}
			}
		}
		// Pages cycle through types 0 to 2. Right from 2 gives 3, which resets to 0; left from 0
		// gives -1, which becomes 2. Each turn waits in HANGAR_LISTPARTS02.
		if (GUIManager.IsButtonPressed("ArrRight")) {
			SoundMan.PlaySE("brg_se_ok");
			m_HelpPageIndex = type + 1;
			if (m_HelpPageIndex >= 3) m_HelpPageIndex = 0;
			GUIManager.RightPageListParts(type, m_HelpPageIndex);
			ReqState(STATE.HANGAR_LISTPARTS02);
		}
		if (GUIManager.IsButtonPressed("ArrLeft")) {
			SoundMan.PlaySE("brg_se_ok");
			m_HelpPageIndex = type - 1;
			if (m_HelpPageIndex < 0) m_HelpPageIndex = 2;
			GUIManager.LeftPageListParts(type, m_HelpPageIndex);
			ReqState(STATE.HANGAR_LISTPARTS02);
		}

		if (GUIManager.IsBackButton()) {
			GUIManager.CloseListParts(GUIManager.m_EditType);
			GUIManager.UpdateHungerPartsName(-1, -1, -1);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.HUNGER01);
		}
	}
	void ExecListParts02()
	{
		// Stays in this state while the list page is still moving.
		if (GUIManager.IsMovePageListParts() == true) return;
		ReqState(STATE.HANGAR_LISTPARTS01);
	}
	/// <summary>
	/// Equips the chosen part, then restores into Data the barrel copy taken in HANGAR_LISTPARTS01.
	/// </summary>
	void ExecListParts03()
	{
		int editType = (int)GUIManager.m_EditType;
		m_CurrentPartsType = m_SelectPartsType;
		m_CurrentPartsLevel = m_SelectPartsLevel[editType];
		GUIManager.ApplyEditParts(m_SelectPartsType, m_SelectPartsLevel[editType]);
		GUIManager.ApplyEditParts();

		// gunBarrels.Count is read after ApplyEditParts has run. Example: a five-barrel copy with
		// Count 3 restores slots 0 to 2 and writes None with level -1 into slots 3 and 4.
		for (int j = 0; j < 5; j++) {
			if (j >= PlayerFighter.playerParts[editType].gunBarrels.Count) {
				Data.SetPartCannonType(editType, j, (int)PlayerShots.None);
				Data.SetPartCannonLevel(editType, j, -1);
			} else {
				Data.SetPartCannonType(editType, j, m_currentType[j]);
				Data.SetPartCannonLevel(editType, j, m_currentLevel[j]);
			}
		}

		ReqState(STATE.HANGAR_LISTPARTS04);
	}
	void ExecListParts04()
	{
		// Reloads the player's cannons from the Data slots written in HANGAR_LISTPARTS03, then
		// refreshes the hangar texts before returning to the list.
		PlayerCannonLoad();
		GUIManager.UpdateHunger(Data.GetHoneyCount());
		GUIManager.UpdateHungerPartsName((int)GUIManager.m_EditType, m_CurrentPartsType, m_CurrentPartsLevel);
		GUIManager.UpdateHungerDateString(1);
		ReqState(STATE.HANGAR_LISTPARTS01);
	}
	/// <summary>
	/// Opens the cannon list for the edited part with no kind chosen and no equip done yet.
	/// m_isEquipCannon gates the tutorial check in HANGAR_LISTCANNON01.
	/// </summary>
	void ExecListCannon00()
	{
		m_SelectCannonType = -1;
		m_isEquipCannon = false;
		GUIManager.SetActive(GUIManager.KIND.LIST_CANNON, true);
		GUIManager.OpenListCannon(GUIManager.m_EditType);
		GUIManager.UpdateListCannon((int)GUIManager.m_EditType, 0);
		ReqState(STATE.HANGAR_LISTCANNON02);
	}
	void ExecListCannon01()
	{
        //check tutorial //tutorial_bullet_equip
		if (m_isEquipCannon == true && !Data.GetTutorialEnd((int)TUT_STATE.CANNON_EQUIP)) {
			// Ends the cannon-equip tutorial once any barrel holds a Parallel cannon at level 1 after an
			// equip on this screen.
			for (int j = 0; j < PlayerFighter.playerParts.Length; j++) {
				for (int i = 0; i < PlayerFighter.playerParts[j].gunBarrels.Count; i++) {
					if (PlayerFighter.playerParts[j].gunBarrels[i].playerShots == PlayerShots.Parallel) {
						if (PlayerFighter.playerParts[j].gunBarrels[i].level == 1) {
							Data.SetTutorialEnd((int)TUT_STATE.CANNON_EQUIP);
							if (!Property.release) Debug.Log(" --------- Data.SetTutorialEnd( (int)TUT_STATE.CANNON_EQUIP ); --------- ");
							// Returning here skips all button handling for this pass.
							return;
						}
					}
				}
			}
		}
        
		// CannonKind_i picks a shot kind. CannonPanel_i picks level i of that kind and only counts
		// once a kind has been chosen.
		for (int i = 0; i < (int)PlayerShots.Broken; i++) {	// the five kinds before Broken
			if (GUIManager.IsButtonPressed("CannonKind_" + i)) {
				// Until CANNON_EQUIP ends, only kind 0 and level 1 are allowed; other presses show
				// the TUT_LV2 message.
				if (i != 0 && !Data.GetTutorialEnd((int)TUT_STATE.CANNON_EQUIP)) {
					ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("TUT_LV2"));
					return;
				}
				if (m_SelectCannonType != -1) {
					GUIManager.CloseCannonKind(m_SelectCannonType);
				}
				m_SelectCannonType = i;
				GUIManager.OpenCannonKind(i);
				SoundMan.PlaySE("brg_se_ok");
				return;
			} else if (m_SelectCannonType != -1 && GUIManager.IsButtonPressed("CannonPanel_" + i)) {
                if (i != 1 && !Data.GetTutorialEnd((int)TUT_STATE.CANNON_EQUIP))
                {
                    ReqDialog(GUIManager.DIALOG_KIND.COMMON_MSG, GameStrings.GetString("TUT_LV2"));
                    return;
                }

				// cannonCount is the stock held for this kind and level. _cannonNowNum counts the
				// barrels on any part that already hold it.
				int cannonCount = Data.GetCannonCount(m_SelectCannonType, i);
				int _cannonNowNum = 0;
				int _costOld = 0;
				int _costP = 0;
				CannonParameter cp = ParamManager.GetCannonParam();//大砲パラメータの取得。
				PartsParameter pp = ParamManager.GetPartsParam();//パーツパラメータの取得。
				CannonParam param = null;
				PartsParam partsParam = null;
				for (int k = 0; k < PlayerFighter.playerParts.Length; k++) {
					for (int j = 0; j < PlayerFighter.playerParts[k].gunBarrels.Count; j++) {
						// Broken, None and Dirty barrels are skipped and never counted as
						// equipped.
						if (PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.Broken
							|| PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.None
							|| PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.Dirty) {
							continue;
						}
						if (m_SelectCannonType == (int)PlayerFighter.playerParts[k].gunBarrels[j].playerShots
							&& i == PlayerFighter.playerParts[k].gunBarrels[j].level) {
							_cannonNowNum++;
						}
						if (cp != null) {
							if (k == (int)m_SelectCannonParentType && j == m_SelectCannonElem) continue;
							param = cp.GetParam((int)PlayerFighter.playerParts[k].gunBarrels[j].playerShots * 5
									+ PlayerFighter.playerParts[k].gunBarrels[j].level);
							if (param != null) {
								_costOld += param.cost;
							}
						}

					}
					// pp ParamsCheck
					if (pp != null) {
						partsParam = pp.GetParamData((PlayerParts)k, PlayerFighter.playerParts[k].type, PlayerFighter.playerParts[k].level);
						if (partsParam != null) {
							_costP += partsParam.cost;
						}
					}
				}
				param = cp.GetParam(m_SelectCannonType * 5 + i);
				if (param != null) {
					_costOld += param.cost;
				}

				int cannonEmptyCost = GetEmptyCannonCost(i);

				//装備する弾の在庫が存在するか。
				if (!Property.release) Debug.Log(cannonCount + "-" + _cannonNowNum + "-1 >= 0");
				
					// Equipping needs one copy that is not in use. Stock 2 with 1 equipped gives 2
					// - 1 - 1 = 0, so it equips; stock 1 with 1 equipped gives -1 and leads to
					// buying. The edited barrel counts as equipped if it already holds the same
					// kind and level.
					if (cannonCount - _cannonNowNum - 1 >= 0) {
					// A negative GetEmptyCannonCost for level i opens the EMPTY_COST dialog
					// instead of equipping.
					if (cannonEmptyCost < 0) {
						if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.EMPTY_COST) == false) return;
						m_PrevStartState = m_State;
						ReqState(STATE.DIALOG_SELECT_HANGAR);
						SoundMan.PlaySE("brg_se_cancel");
						return;
					}
							
					// The cannon is set on the barrel before the equip dialog opens. The hangar
					// refresh and the save follow once that dialog is open.
					if (GUIManager.SetCannonToParts(m_SelectCannonElem, m_SelectCannonType, i) == false) {
						SoundMan.PlaySE("brg_se_cancel");
						return;
					}

					if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_EQUIP) == false) {
						SoundMan.PlaySE("brg_se_cancel");
						return;
					}
					GUIManager.UpdateCstmDialog(m_SelectCannonType, i);
					m_PrevStartState = m_State;
					ReqState(STATE.DIALOG_SELECT_HANGAR);
					GUIManager.UpdateHungerCannon((int)GUIManager.m_EditType);
					GUIManager.UpdateHunger(Data.GetHoneyCount());
					GUIManager.UpdateHungerDateString(0);
					PlayerCannonSave();
					// m_isEquipCannon lets the tutorial check at the top of this method run on
					// later passes.
					m_isEquipCannon = true;
					SoundMan.PlaySE("brg_se_ok");
				} else {
					//装備する弾が無いからお金で購入する。
					m_SelectCannonLevel = i;
					// m_SelectCannonLevel and m_SelectCannonParentType hold the wanted cannon for
					// the buy or create dialog, and GetCannonCreated decides which of the two
					// opens.
					m_SelectCannonParentType = GUIManager.m_EditType;

					//未作成の弾であるか、作成途中の弾であるか。
					if (Data.GetCannonCreated(m_SelectCannonType, m_SelectCannonLevel)) {
						if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_BUY) == false) return;
					} else {
						if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_CREATE) == false) return;
					}

					GUIManager.UpdateCstmDialog(m_SelectCannonType, m_SelectCannonLevel);
					m_PrevStartState = m_State;
					ReqState(STATE.DIALOG_SELECT_HANGAR);
					SoundMan.PlaySE("brg_se_cancel");
				}
				return;
			}
		}
		// Panel 5, after the level panels 0 to 4, removes the cannon on the edited barrel. An
		// empty barrel only plays the cancel sound.
		if (GUIManager.IsButtonPressed("CannonPanel_5")) {
			GunBarrels gb = PlayerFighter.playerParts[(int)GUIManager.m_EditType].gunBarrels[m_SelectCannonElem];
			if (gb.playerShots == PlayerShots.None) {
				SoundMan.PlaySE("brg_se_cancel");
				return;
			}
			if (GUIManager.OpenDialogCustom(GUIManager.CSTMDIALOG_KIND.CANNON_REMOVE) == false) return;
			GUIManager.UpdateCstmDialog((int)gb.playerShots, gb.level);
			m_PrevStartState = m_State;
			ReqState(STATE.DIALOG_SELECT_HANGAR);
		}
		// Back closes any open kind and the list, then returns to HUNGER01.
		if (GUIManager.IsBackButton()) {
			if (m_SelectCannonType != -1) {
				GUIManager.CloseCannonKind(m_SelectCannonType);
			}
			GUIManager.CloseListCannon(GUIManager.m_EditType);
			SoundMan.PlaySE("brg_se_cancel");
			ReqState(STATE.HUNGER01);
		}
	}
	/// <summary>
	/// Moves straight on to HANGAR_LISTCANNON01 whatever the page motion.
	/// </summary>
	void ExecListCannon02()
	{
		if (GUIManager.IsMovePageListParts() == true) {
		}
		ReqState(STATE.HANGAR_LISTCANNON01);
	}
	/// <summary>
	/// Brings in the lab on cannon kind 0. m_SelectCannonElem is -1 when the lab is entered from
	/// the hangar's LabPanel.
	/// </summary>
	void ExecLab00()
	{
		GUIManager.SetMoveUI(GUIManager.KIND.LAB, TweenMover.STATE.BRINGIN);
		m_SelectCannonType = 0;
		GUIManager.UpdateLab(m_SelectCannonType, Data.GetHoneyCount(), m_SelectCannonElem);
		ReqState(STATE.LAB01);
	}
	/// <summary>
	/// Passes straight on to LAB02.
	/// </summary>
	void ExecLab01()
	{
		ReqState(STATE.LAB02);
	}
}
