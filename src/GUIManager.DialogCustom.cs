/*
 * Sets up one shared custom dialog for one of several situations (hangar selection, cannon create,
 * buy, equip and remove, parts buy and downgrade, and several shortage notices) by switching its
 * child objects on or off and rewriting their text. The single method finds named children of the
 * m_GUIDialogCustome transform with FindChild. It first blanks six shared labels, records the
 * requested kind in m_CustomDialogKind, and then runs the branch for that kind. Each branch turns
 * off the groups its layout does not use, turns on the ones it does, and fills labels from
 * GameStrings keys. Every FindChild result is null-checked, so a missing child is skipped and the
 * rest of the setup still runs.
 */
using UnityEngine;

public static partial class GUIManager
{
	// Create Customed Dialog
	public static void UpdateDialogCustom( CSTMDIALOG_KIND kind )
	{		
		// The dialog is rebuilt in place on each call. Nothing is created or destroyed; only
		// active flags and label text on existing children change. Whatever a branch does not
		// touch keeps the state the previous call left, and a kind that matches no branch only
		// gets the label clearing below.
		Transform dialog     = m_GUIDialogCustome.transform;
		Transform target     = null;
		Transform grandChild = null;
		
		// grpFont is reused for every label in turn. It is reassigned by GetComponent right before
		// each write, so a value from one block never carries into the next.
		exSpriteFont grpFont = null;

		// Returning here also leaves m_CustomDialogKind unchanged, because the kind is recorded
		// only after this check.
		if( dialog == null ) {
			return;
		}
		
		// Customed Dialog Kind Update
		m_CustomDialogKind   = kind;
		
		// Header Font Update
		target = dialog.FindChild("HeadFont");
		// The six blank-outs run before the kind branch so a label filled for an earlier kind does
		// not linger, and each branch then writes only the labels its layout uses. For example, a
		// CANNON_REMOVE call after SELECT_HUNGER writes HeadFont and BgFont1, and the MsgFont2
		// text from the earlier call is cleared here.
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}

		// Body Font Update
		target = dialog.FindChild("BgFont1");
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}

		// Body Font Update
		target = dialog.FindChild("BgFont2");
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}

		// Body Font Update
		target = dialog.FindChild("BgFont3");
		// BgFont3 and MsgFont1 are only cleared in this method; no branch below assigns them text,
		// so they stay empty after every call.
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}

		// Msg Font Update
		target = dialog.FindChild("MsgFont1");
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}
		
		// Msg Font Update
		target = dialog.FindChild("MsgFont2");
		if( target != null ) {
			grpFont = target.GetComponent<exSpriteFont>();			
			grpFont.text = string.Empty;
		}
		
		// Dialog 分岐
		if( kind == CSTMDIALOG_KIND.SELECT_HUNGER ) { // 格納庫選択画面
			
			// Hangar selection switches off every other panel group and both honey icons, and
			// turns on only SelectHangar further down.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
	
			// In this method HoneyIcon0 is turned on only for CANNON_BUY and PARTS_BUY, and
			// HoneyIcon1 only for EMPTY_MEMORY. Every other branch turns both off.
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();	
				grpFont.text = GameStrings.GetString("UI_DIALOG_SELECTHANGAR_HEAD");			
			}
			
			// Body Font Update
			target = dialog.FindChild("MsgFont2");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_SELECTHUNGER_TEXT");
			}
			
			// SetActiveRecursively(true) turns on the whole SelectHangar subtree, including
			// LeftSwitch and RightSwitch. Those two are therefore switched off after this call;
			// doing it before would be undone by the recursive activation.
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild("LeftSwitch");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				grandChild = target.FindChild("RightSwitch");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				// The slash path walks two levels, Btn0 and then its Font child. The two buttons
				// receive the UI_CHANGE_CANNON and UI_CHANGE_PARTS strings.
				grandChild = target.FindChild( "Btn0/Font");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_CHANGE_CANNON");
					}
				}
				
				grandChild = target.FindChild( "Btn1/Font");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_CHANGE_PARTS");
					}
				}			
			}
		} else if( kind == CSTMDIALOG_KIND.CANNON_CREATE ) { // 大砲新規作成
			
			// Cannon creation uses the CannonCreate group, which it shares with CANNON_BUY. The
			// two branches differ in which of its CreatePanel, BuyPanel and EquipPanel children
			// stay on, and in the CostPanel captions.
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				// This header is a literal string, not a GameStrings key, so it is assigned as
				// written instead of being looked up like the other labels.
				grpFont.text = "This cannon hasn't been developed.";
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont2");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_IS_CREATE");
			}
			
			// Activating CannonCreate recursively turns on all its children. BuyPanel and
			// EquipPanel are switched off afterwards, which leaves CreatePanel as the only action
			// panel visible.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "CreatePanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(true);
				}
				
				grandChild = target.FindChild( "CreatePanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_CREATE");
					}
				}

				grandChild = target.FindChild( "BuyPanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				grandChild = target.FindChild( "EquipPanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				// In this branch CostPanel's two captions come from the NECMAT and POSMAT keys.
				// CANNON_BUY writes PRICE and PROC into the same two labels, so these captions
				// depend on which of the two branches ran last.
				grandChild = target.FindChild( "CostPanel/CostFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_DIALOG_NECMAT");
					}
				}
				
				grandChild = target.FindChild( "CostPanel/MyFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_DIALOG_POSMAT");
					}
				}
			}
			
			// BuyMatGrp is turned on only for CANNON_CREATE and EMPTY_MATERIAL, and both set its
			// BuyHead/BuyMatFont caption from the same key. Every other branch turns it off.
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
				
				grandChild = target.FindChild( "BuyHead/BuyMatFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_LAB_BUYMAT");
					}
				}
			}
			
			// PointGrp and its ShopPanel caption are shown for CANNON_CREATE, CANNON_BUY,
			// EMPTY_MATERIAL, EMPTY_MEMORY and PARTS_BUY. The remaining branches hide the group.
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "ShopPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_SETUP_SHOP");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.CANNON_BUY ) { // 大砲購入
			
			// Cannon purchase uses the same CannonCreate group as creation, but with BuyPanel on
			// instead of CreatePanel, and it shows HoneyIcon0.
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
			}
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
						
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_CANNONBUY");
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont2");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_IS_BUY");
			}
			
			// Order matters here as well. The recursive activation turns on CreatePanel and
			// EquipPanel together with BuyPanel, and the FindChild blocks that follow switch
			// CreatePanel and EquipPanel off again.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "CreatePanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				grandChild = target.FindChild( "BuyPanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(true);
				}
				
				grandChild = target.FindChild( "BuyPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_BUY");
					}
				}
				
				grandChild = target.FindChild( "EquipPanel");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				// EquipPanel's label is written after the panel has been switched off. Transform
				// lookups still find inactive children, so the text is already in place whenever
				// that panel is activated later.
				grandChild = target.FindChild( "EquipPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_EQUIP");
					}
				}
				
				grandChild = target.FindChild( "CostPanel/CostFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_DIALOG_PRICE");
					}
				}
				
				grandChild = target.FindChild( "CostPanel/MyFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_DIALOG_PROC");
					}
				}
			}
			
			// Purchase needs no material-buying group, so BuyMatGrp is hidden while PointGrp stays
			// on.
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "ShopPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_SETUP_SHOP");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.EMPTY_MATERIAL ) { // 素材枯渇
					
			// Material shortage hides all action panels and both icons. Only BuyMatGrp and
			// PointGrp remain on, the message goes into BgFont1, and HeadFont stays blank from the
			// clearing above.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
		
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_EMPTYMATERIAL");
			}
			
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
				
				grandChild = target.FindChild( "BuyHead/BuyMatFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_LAB_BUYMAT");
					}
				}
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "ShopPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_SETUP_SHOP");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.EMPTY_MEMORY ) { // 保存領域不足
	
			// Storage shortage follows the material layout, except that BuyMatGrp is off and
			// HoneyIcon1 is the icon shown.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_EMPTYMEMORY");
			}
			
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "ShopPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_SETUP_SHOP");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.EMPTY_COST ) { // コスト枯渇
					
			// Cost shortage hides all nine groups and icons this method controls, which reduces
			// the dialog to the single BgFont1 message.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_COSTOVER");
			}
		}
		else if( kind == CSTMDIALOG_KIND.EMPTY_CANNON ) { // 大砲空
		
			// This uses the same all-hidden layout as EMPTY_COST; only the BgFont1 key differs.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_EMPTYCANNON");
			}
		}
		else if( kind == CSTMDIALOG_KIND.CANNON_EQUIP ) { // 大砲装着
		
			// Equip notice switches off every group and icon except CannonRemove, which is turned
			// on at the end of this branch. HeadFont stays blank and the text goes into BgFont1.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_CANNONEQUIP");
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				// The remove panel shows the equipped cannon (UpdateCstmDialog). The cannon is
				// already on, so this is a notice that Fire1 closes, and its two switches are
				// switched off.
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "LeftSwitch");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
				
				grandChild = target.FindChild( "RightSwitch");
				if( grandChild != null ) {
					grandChild.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.CANNON_REMOVE ) { // 大砲解除

			// Removal confirmation hides the same groups as CANNON_EQUIP and also ends by showing
			// CannonRemove, but it fills the header and keeps the panel's switches.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_CANNONREMOVE");
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();			
				grpFont.text = GameStrings.GetString("UI_DIALOG_IS_OK");
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				// Unlike CANNON_EQUIP, the switches stay on after this recursive activation. Their
				// BgFont labels get UI_BTN_YES on the left and UI_BTN_NO on the right, which makes
				// the panel a two-choice prompt under the UI_DIALOG_IS_OK body text.
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "LeftSwitch/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_YES");
					}
				}
				
				grandChild = target.FindChild( "RightSwitch/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_NO");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.PARTS_BUY ) { // 武装購入
			
			// Parts purchase hides the cannon, hangar and downgrade groups and BuyMatGrp. It shows
			// HoneyIcon0, PointGrp and PartsBuy, and uses the same UI_DIALOG_IS_BUY prompt in
			// BgFont2 as cannon purchase.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("DownGrade");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
			}
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();	
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_PARTSBUY");
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont2");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();		
				grpFont.text = GameStrings.GetString("UI_DIALOG_IS_BUY");
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);

				grandChild = target.FindChild( "ShopPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_SETUP_SHOP");
					}
				}
			}
			
			// PartsBuy is activated last. Its CostPanel gets only the PRICE caption, and its
			// BuyPanel label gets the same UI_BTN_BUY key as the BuyPanel under CannonCreate.
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(true);
				
				grandChild = target.FindChild( "CostPanel/CostFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_DIALOG_PRICE");
					}
				}
	
				grandChild = target.FindChild( "BuyPanel/BgFont");
				if( grandChild != null ) {
					grpFont = grandChild.GetComponent<exSpriteFont>();
					if( grpFont != null ) {
						grpFont.text = GameStrings.GetString("UI_BTN_BUY");
					}
				}
			}
		}
		else if( kind == CSTMDIALOG_KIND.PARTS_DOWNGRADE ) { // 武装譲渡
			
			// The downgrade branch hides the cannon, hangar, parts-buy, material and point groups
			// and both icons. DownGrade itself is not switched here, so it keeps whatever state it
			// had before.
			target = dialog.FindChild("CannonCreate");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("CannonRemove");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PartsBuy");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("SelectHangar");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}

			target = dialog.FindChild("BuyMatGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("PointGrp");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon0");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			target = dialog.FindChild("HoneyIcon1");
			if( target != null ) {
				target.gameObject.SetActiveRecursively(false);
			}
			
			// Header Font Update
			target = dialog.FindChild("HeadFont");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();	
				grpFont.text = GameStrings.GetString("UI_DIALOG_HEAD_DOWNGRADE");
			}
			
			// Body Font Update
			target = dialog.FindChild("BgFont1");
			if( target != null ) {
				grpFont = target.GetComponent<exSpriteFont>();		
				// The body reuses the UI_DIALOG_IS_OK key from the CANNON_REMOVE prompt, placed
				// under the downgrade header.
				grpFont.text = GameStrings.GetString("UI_DIALOG_IS_OK");
			}
		}
	}
};
