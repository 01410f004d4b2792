/*
 * Drives two dialog objects: the main dialog under m_GUIDialog and the custom dialog under
 * m_GUIDialogCustome. OpenDialog stores the mode in m_DialogMode, hides every optional panel and
 * clears the text fonts, then lets the mode pick which panel to show and which background font
 * gets the text. CloseDialog reads that stored mode to set child visibility again, then plays the
 * close animation and stops tweens on both switches. Opening and closing are animation-driven, and
 * IsMoveDialog and IsMoveDialogCustom report whether one is still playing. The custom open and
 * close calls refuse to start while an animation runs.
 */
using UnityEngine;

public static partial class GUIManager{
  /// <summary>
  /// How text is used depends on mode. In ITEM, CLEAER_BONUS, SCORE_BONUS and DROP_BONUS it is a
  /// count or key for a panel, and it is emptied once the panel font takes it, so the background
  /// font ends up blank. In other modes it lands on the chosen background font. For example, ITEM
  /// with "3" puts "3" plus the UI_DIALOG_ITEMGET_COUNT string on CountFont, and BgFont2 gets an
  /// empty string.
  /// </summary>
  public static void OpenDialog(string text,
                                  GUIManager.DIALOG_MODE mode)
  {
    Transform tr = null;
    Transform tr1 = null;
    Transform textTr = null;
    exSpriteFont sf = null;

    // Unity's object-to-bool test is false for an unassigned or destroyed object. The method then
    // returns before m_DialogMode changes.
    if(!m_GUIDialog){
      return;
    }

    // Stored before any layout because CloseDialog later branches on this same value.
    m_DialogMode = mode;

    SetActive(GUIManager.KIND.DIALOG,  true);
    m_GUIDialog.animation.Play("DialogOpen");

    // Hides panels left visible by an earlier opening. These lookups are dereferenced without a
    // check, so these children must exist.
    tr = m_GUIDialog.transform.FindChild("ItemGet");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("Continue");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("ScoreBonus");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("DropBonus");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("HoneyIcon");
    tr.gameObject.SetActiveRecursively(false);
    // Empties all four text fonts so text from a previous mode cannot remain. These four children
    // and their fonts are optional.
    tr = m_GUIDialog.transform.FindChild("BgFont1");
    if(tr != null){
      sf = tr.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = string.Empty;
      }
    }
    tr = m_GUIDialog.transform.FindChild("BgFont2");
    if(tr != null){
      sf = tr.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = string.Empty;
      }
    }
    tr = m_GUIDialog.transform.FindChild("BgFont3");
    if(tr != null){
      sf = tr.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = string.Empty;
      }
    }
    tr = m_GUIDialog.transform.FindChild("MsgFont1");
    if(tr != null){
      sf = tr.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = string.Empty;
      }
    }

    // Default target font. A mode value with no branch below writes its text to BgFont2.
    textTr = m_GUIDialog.transform.FindChild("BgFont2");

    // NON_MEDAL moves the caller's text to BgFont3 and fills MsgFont1 with a fixed string, so the
    // two show together.
    if(m_DialogMode == DIALOG_MODE.NON_MEDAL){
      textTr = m_GUIDialog.transform.FindChild("BgFont3");
      tr = m_GUIDialog.transform.FindChild("MsgFont1");
      if(tr != null){
        sf = tr.GetComponent<exSpriteFont>();
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_NON_MEDAL_MSG");
        }
      }
    }

    // CHECK puts text on BgFont1 and hides both switches. No other panel is shown.
    if(m_DialogMode == DIALOG_MODE.CHECK){
      textTr = m_GUIDialog.transform.FindChild("BgFont1");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
    }

    // Same layout as CHECK, plus HoneyIcon. This is the only branch that shows HoneyIcon again
    // after the reset above.
    if(m_DialogMode == DIALOG_MODE.EMPTY_MEMORY){
      textTr = m_GUIDialog.transform.FindChild("BgFont1");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("HoneyIcon");
      tr.gameObject.SetActiveRecursively(true);
    }

    // ITEM shows the ItemGet panel with a fixed header and item name, hides MedalIcon and puts the
    // count on BombIcon's CountFont.
    if(m_DialogMode == DIALOG_MODE.ITEM){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("ItemGet");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("GetMsg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_ITEMGET");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("ItemName");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("DAILY_PRESENT_0");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("MedalIcon");
        if(tr1 != null){
          tr1.gameObject.SetActiveRecursively(false);
        }
        // From here tr points at CountFont, not ItemGet. Any step added after this that means
        // ItemGet must look it up again.
        tr1 = tr.FindChild("BombIcon");
        tr = tr1.FindChild("CountFont");
        if(tr != null){
          sf = tr.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text =
            text + GameStrings.GetString("UI_DIALOG_ITEMGET_COUNT");
          // Emptying text here makes the final write to textTr blank. This only happens when
          // CountFont's font was found.
          text = string.Empty;
        }

      }
    }

    // Mirrors ITEM with the icon roles swapped: BombIcon is hidden and the count goes under
    // MedalIcon, with the name from UI_DIALOG_CLEAR_BONUS.
    if(m_DialogMode == DIALOG_MODE.CLEAER_BONUS){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("ItemGet");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("GetMsg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_ITEMGET");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("ItemName");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_CLEAR_BONUS");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("BombIcon");
        if(tr1 != null){
          tr1.gameObject.SetActiveRecursively(false);
        }
        tr1 = tr.FindChild("MedalIcon");
        tr = tr1.FindChild("CountFont");
        if(tr != null){
          sf = tr.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text =
            text + GameStrings.GetString("UI_DIALOG_ITEMGET_COUNT");
          text = string.Empty;
        }
      }
    }

    // CONTINUE shows the Continue panel with its message and title and leaves both switches
    // untouched. The caller's text still goes to BgFont2.
    if(m_DialogMode == DIALOG_MODE.CONTINUE){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("Continue");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("Msg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_CONTINUE");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("TitleName");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_CONTINUE_TITLE");
        }
      }
    }

    // Reuses the Continue panel with another message and hides TitleName. A later CONTINUE shows
    // TitleName again, because activating Continue recursively also activates that child.
    if(m_DialogMode == DIALOG_MODE.RECOVERY){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("Continue");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("Msg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("SETUP_USE_COIN");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("TitleName");
        if(tr1 != null){
          tr1.gameObject.SetActiveRecursively(false);
        }
      }
    }

    // SCORE_BONUS treats text as a parts key. It selects one child image and builds the CountFont
    // label from the parts parameters.
    if(m_DialogMode == DIALOG_MODE.SCORE_BONUS){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("ScoreBonus");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("GetMsg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_ITEMGET");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("HeadFont");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_SCORE_BONUS");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("Parts");
        // Only the child named "Parts_" plus the key stays active. With key "h2", Parts_h2 is
        // shown and every sibling is hidden, and with a key no child matches, all of them are
        // hidden.
        foreach(Transform child in tr1){
          child.gameObject.SetActiveRecursively((child.name == "Parts_" + text));
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("CountFont");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          PartsParameter param = ParamManager.GetPartsParam();
          if(param != null){
            PartsParam partsParam = param.GetParam(text);
            if(partsParam != null){
              // The first letter found anywhere in the key picks the kind label, checked in the
              // order h, r, l, t. "h2" gives PARTS_KIND_0, a newline, then viewName. A key holding
              // both r and t gets PARTS_KIND_1. A key with none of the four leaves CountFont
              // empty.
              if(text.IndexOf("h") >= 0 ){
                  sf.text = GameStrings.GetString("PARTS_KIND_0") + "\n" + partsParam.viewName;
              }
              else if(text.IndexOf("r") >= 0 ){
                  sf.text = GameStrings.GetString("PARTS_KIND_1") + "\n" + partsParam.viewName;
              }
              else if(text.IndexOf("l") >= 0 ){
                  sf.text = GameStrings.GetString("PARTS_KIND_2") + "\n" + partsParam.viewName;
              }
              else if(text.IndexOf("t") >= 0 ){
                  sf.text = GameStrings.GetString("PARTS_KIND_3") + "\n" + partsParam.viewName;
              }
            }
          }else{
            sf.text = text;
          }
          // Runs whatever the lookup outcome, as long as CountFont's font exists.
          text = string.Empty;
        }
      }
    }

    // DROP_BONUS uses text as a suffix for a string key, a child name and a parts lookup. With "2"
    // it reads CANNON_TYPE_KANA_2, shows UIMaterial_2 and hides the other Mat children.
    if(m_DialogMode == DIALOG_MODE.DROP_BONUS){
      textTr = m_GUIDialog.transform.FindChild("BgFont2");
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("DropBonus");
      tr.gameObject.SetActiveRecursively(true);

      if(tr != null){
        tr1 = tr.FindChild("GetMsg");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_ITEMGET");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("HeadFont");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("UI_DIALOG_DROP_BONUS");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("ItemName");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          sf.text = GameStrings.GetString("CANNON_TYPE_KANA_" + text) + GameStrings.GetString("UI_MATERIAL_KANA");
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("Mat");
        foreach(Transform child in tr1){
          child.gameObject.SetActiveRecursively((child.name == "UIMaterial_" + text));
        }
      }

      if(tr != null){
        tr1 = tr.FindChild("CountFont");
        if(tr1 != null){
          sf = tr1.GetComponent<exSpriteFont>();
        }
        if(sf != null){
          PartsParameter param = ParamManager.GetPartsParam();
          if(param != null){
            PartsParam partsParam = param.GetParam(text);
            if(partsParam != null){
              // The same key also indexes the parts parameters, so one value drives the name, the
              // image and this label.
              sf.text = partsParam.viewName;
            }
          }else{
            sf.text = text;
          }
          text = string.Empty;
        }
      }
    }

    // Shows the chosen background font, then writes the text into it. After a panel mode has taken
    // the text, that write blanks the font.
    textTr.gameObject.SetActiveRecursively(true);

    if(textTr != null){
      sf = textTr.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = text;
      }
    }
  }

  /// <summary>
  /// Uses the mode stored by the last OpenDialog. It hides all panels, then sets again the per-mode
  /// visibility that opening set, but writes no text. Afterwards it plays DialogClose and stops
  /// tweens on both switches.
  /// </summary>
  public static void CloseDialog()
  {
    Transform tr = null;
    Transform tr1 = null;
    Transform left = null;
    Transform right = null;

    if(!m_GUIDialog){
      return;
    }

    SetActive(GUIManager.KIND.DIALOG,  true);

    // The switches are captured before any branch, so the tween cleanup at the end runs for every
    // mode, even modes that leave the switches alone.
    left = m_GUIDialog.transform.FindChild("LeftSwitch");
    right = m_GUIDialog.transform.FindChild("RightSwitch");
    tr = m_GUIDialog.transform.FindChild("ItemGet");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("Continue");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("ScoreBonus");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("DropBonus");
    tr.gameObject.SetActiveRecursively(false);
    tr = m_GUIDialog.transform.FindChild("HoneyIcon");
    tr.gameObject.SetActiveRecursively(false);

    if(m_DialogMode == DIALOG_MODE.CHECK){
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
    }

    if(m_DialogMode == DIALOG_MODE.EMPTY_MEMORY){
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("HoneyIcon");
      tr.gameObject.SetActiveRecursively(true);
    }

    // Only MedalIcon is handled here. The text and the BombIcon count from opening are left as
    // they were.
    if(m_DialogMode == DIALOG_MODE.ITEM){
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("ItemGet");
      tr.gameObject.SetActiveRecursively(true);
      tr1 = tr.FindChild("MedalIcon");
      if(tr1 != null){
        tr1.gameObject.SetActiveRecursively(false);
      }
    }

    if(m_DialogMode == DIALOG_MODE.CLEAER_BONUS){
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("ItemGet");
      tr.gameObject.SetActiveRecursively(true);
      tr1 = tr.FindChild("BombIcon");
      if(tr1 != null){
        tr1.gameObject.SetActiveRecursively(false);
      }
    }

    if(m_DialogMode == DIALOG_MODE.CONTINUE){
      tr = m_GUIDialog.transform.FindChild("Continue");
      tr.gameObject.SetActiveRecursively(true);
    }

    // The ScoreBonus and DropBonus panels stay hidden from the reset above, so only the switch
    // state matches opening.
    if(m_DialogMode == DIALOG_MODE.SCORE_BONUS ||
        m_DialogMode == DIALOG_MODE.DROP_BONUS){
      tr = m_GUIDialog.transform.FindChild("LeftSwitch");
      tr.gameObject.SetActiveRecursively(false);
      tr = m_GUIDialog.transform.FindChild("RightSwitch");
      tr.gameObject.SetActiveRecursively(false);
    }

    // IsMoveDialog returns true until this animation finishes.
    m_GUIDialog.animation.Play("DialogClose");

    Debug.Log("left " + left);
    // iTween.Stop halts any tweens still running on the switch object after Common.ClearAnim has
    // run.
    if(left != null){
      Common.ClearAnim(left.gameObject);
      iTween.Init(left.gameObject);
      iTween.Stop(left.gameObject);
    }
    Debug.Log("right " + right);
    if(right != null){
      Common.ClearAnim(right.gameObject);
      iTween.Init(right.gameObject);
      iTween.Stop(right.gameObject);
    }
  }

  /// <summary>
  /// True while either the open or the close animation plays, and false when no dialog object
  /// exists. Callers can poll this to wait for a transition to finish.
  /// </summary>
  public static bool IsMoveDialog()
  {
    if(!m_GUIDialog){
      return false;
    }

    return m_GUIDialog.animation.isPlaying;
  }

  /// <summary>
  /// Adding the count to an empty string turns the integer into text, so 5 becomes "5". Nothing
  /// happens when the count object is missing.
  /// </summary>
  public static void UpdateDialog()
  {
    if(m_GUIDialogMedalCount != null){
      exSpriteFont sf = m_GUIDialogMedalCount.GetComponent<exSpriteFont>();
      if(sf != null){
        sf.text = string.Empty + Data.GetRetryTicketCount();
      }
    }
  }

  /// <summary>
  /// Returns the stored m_CustomDialogKind without changing it.
  /// </summary>
  public static GUIManager.CSTMDIALOG_KIND GetCstmDialogKind()
  {
    return m_CustomDialogKind;
  }

  /// <summary>
  /// Returns false without changes if the dialog is absent or still animating, so an open cannot
  /// cut into an earlier open or close. Otherwise the order is: turn the barrel camera off,
  /// activate the dialog, fill it for kind, then start the animation.
  /// </summary>
  public static bool OpenDialogCustom(GUIManager.CSTMDIALOG_KIND kind)
  {
    if(m_GUIDialogCustome != null){
      if(m_GUIDialogCustome.animation.isPlaying == true){
        return false;
      }

      SetActiveBurrelCamera(false);
      SetActive(GUIManager.KIND.DIALOG_CUSTOM, true);
      UpdateDialogCustom(kind);
      m_GUIDialogCustome.animation.Play("DialogOpen");

      return true;
    }

    return false;
  }

  /// <summary>
  /// The caller's flag goes to SetActiveBurrelCamera, so the caller decides whether that camera
  /// returns. It uses the same busy check as opening, and it plays the close animation without
  /// deactivating the dialog.
  /// </summary>
  public static bool CloseDialogCustom(bool enable)
  {
    if(m_GUIDialogCustome != null){
      if(m_GUIDialogCustome.animation.isPlaying == true){
        return false;
      }
      SetActiveBurrelCamera(enable);
      m_GUIDialogCustome.animation.Play("DialogClose");

      return true;
    }

    return false;
  }

  /// <summary>
  /// Works like IsMoveDialog for the custom dialog. A missing object counts as not moving.
  /// </summary>
  public static bool IsMoveDialogCustom()
  {
    if(m_GUIDialogCustome != null){
      if(m_GUIDialogCustome.animation.isPlaying == true){
        return true;
      }
    }

    return false;
  }
}
