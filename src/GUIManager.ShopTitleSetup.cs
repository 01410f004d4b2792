/*
 * Fills the shop, title and setup screens with localized text and counters, and shows, hides,
 * tints or animates scene objects that are kept in static GUIManager fields. Each method finds
 * objects by child name with FindChild. Most lookups are followed by a null check, so a missing
 * panel, child or component skips only that step. Values come from Data: the continue count
 * controls the start button, retry tickets and continues control the recovery button, and the
 * daily-present flag chooses white or grey styling. The Is* methods report whether an animation is
 * still running, so callers can poll them before going on.
 */
using UnityEngine;

public static partial class GUIManager
{
    /// <summary>
    /// Shop Present GUI 設定
    /// </summary>
    public static void SetDailyPresentText(string str, int mode)
    {
        // Holds the BombIcon child found further down. If the label has no such child it stays
        // null, and the whole colour branch is skipped.
        Transform shopBomb = null;
	
	
	//	判定
        if(!m_GUIShopDailyFont ) 
        {
            return;
        }

        //	フォント設定
        exSpriteFont oFont = m_GUIShopDailyFont.GetComponent<exSpriteFont>();
        // Text is written only when the label carries an exSpriteFont. The colour changes further
        // down use this same reference.
        if( oFont != null ) 
        {
            oFont.text = str;
        }

        //	ボムアイコン	表示制御
        shopBomb = m_GUIShopDailyFont.transform.FindChild("BombIcon");
        if( shopBomb != null ) 
        {
            // Any mode other than -1 counts as available. UpdateShop passes 0 when a present can
            // be claimed, which shows the bomb icon with white text. It passes -1 otherwise, which
            // hides the icon and greys the text.
            if( mode != -1 ) 
            {
                // SetActiveRecursively switches the icon and all of its descendants together.
                shopBomb.gameObject.SetActiveRecursively(true);
                // Both the top and bottom gradient colours are set, so the label shows as one flat
                // tint.
                oFont.topColor = Color.white;
                oFont.botColor = Color.white;
            }
            else    
            {
                shopBomb.gameObject.SetActiveRecursively(false);
                oFont.topColor = Color.grey;
                oFont.botColor = Color.grey;
            }
        }
    }

    /// <summary>
    /// Shop GUI 設定
    /// </summary>
    public static void UpdateShop(  )
    {
        exSpriteFont oFont;
        Transform	 oParent = null;
        Transform	 oChild = null;
        Transform	 oTmp = null;

        // Each block below follows one pattern: find a panel under m_GUIShop by name, find its
        // font child, then write a localized string. If the panel, the child or the component is
        // missing, only that block is skipped.
        oParent = m_GUIShop.transform.FindChild("BgPanel");
        if( oParent != null ) 
        {
            oChild = oParent.transform.FindChild("BgFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SHOP_HEAD");
                }
            }
        }
        //----
        oParent = m_GUIShop.transform.FindChild("BackPanel");
        if( oParent != null ) 
        {
            oChild = oParent.transform.FindChild("BgFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                }
            }
        }
        //----
        oParent = m_GUIShop.transform.FindChild("LinePanel1");
        if( oParent != null ) 
        {
            oChild = oParent.transform.FindChild("BgFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SHOP_MSG_LINE1");
                }
            }
        }
        //----
        oParent = m_GUIShop.transform.FindChild("LinePanel2");
        if( oParent != null ) 
        {
            // Font child names differ per panel (RetryFont, BombFont, AdFont), so renaming a node
            // in the scene means changing the matching string here.
            oChild = oParent.transform.FindChild("RetryFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SHOP_MSG_LINE2");
                }
            }
        }
        //----
        oParent = m_GUIShop.transform.FindChild("LinePanel3");
        if( oParent != null ) 
        {
            oChild = oParent.transform.FindChild("BombFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SHOP_MSG_LINE3");
                }
            }
        }

        //----
        oParent = m_GUIShop.transform.FindChild("LinePanel4");
        if( oParent != null ) 
        {
            oChild = oParent.transform.FindChild("AdFont");
            if( oChild != null ) 
            {
                oFont = oChild.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SHOP_MSG_LINE4");
                }
            }

            
            // AdPanel is a second child of LinePanel4, and its label sits one level deeper under
            // ItemFont, so two lookups are chained.
            oChild = oParent.transform.FindChild("AdPanel");
            if( oChild != null ) 
            {
                oTmp = oChild.transform.FindChild("ItemFont");
                if( oTmp != null ) 
                {
                    oFont = oTmp.GetComponent<exSpriteFont>();
                    if( oFont != null ) 
                    {
                        oFont.text = GameStrings.GetString("UI_SHOP_MSG_AD");
                    }
                }
            }
        }
        //----
        oParent = m_GUIShop.transform.FindChild("PowerUpFont");
        if( oParent != null ) 
        {
            oFont = oParent.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
            }
        }

        //	デイリー・プレゼント表示
        if( Data.IsDailyPresent() ) 
        {
            SetDailyPresentText( GameStrings.GetString("DAILY_PRESENT_0"), 0 );
        }
        else 
        {
            SetDailyPresentText( GameStrings.GetString("DAILY_PRESENT_0"), -1 );
        }
	

        //	はちみつ数
        oFont = m_GUIShopHoney.GetComponent<exSpriteFont>();
        if( oFont != null ) 
        {
            oFont.text = "" + Data.GetHoneyCount();
        }

        //	ボム数
        oFont = m_GUIShopBomb.GetComponent<exSpriteFont>();
        if( oFont != null ) 
        {
            oFont.text = "" + Data.GetBombCount();
        }

        //	コイン数
        oFont = m_GUIShopCoin.GetComponent<exSpriteFont>();
        if( oFont != null ) 
        {
            // The coin label shows the retry ticket count, the same value UpdateRetryCoin writes
            // on the setup screen.
            oFont.text = "" + Data.GetRetryTicketCount();
        }
    }

    /// <summary>
    /// MOVE PRESS
    /// </summary>
	public static void TitleMovePush(bool act)
	{
        // Does nothing when the press prompt is null or destroyed.
        if(!m_GUITitlePush ) 
        {
            return;
        }
        // act true shows the prompt and every child under it; false hides them all.
        m_GUITitlePush.SetActiveRecursively(act);
	}

    /// <summary>
    /// ロゴ表示演出
    /// </summary>
    public static void TitleMoveLogo(bool act)
    {
        // Does nothing when the logo object is null or destroyed; otherwise the logo and its
        // children take the active state given by act.
        if(!m_GUITitleLogo ) 
        {
            return;
        }
        m_GUITitleLogo.SetActiveRecursively(act);
    }

    /// <summary>
    /// ボタン表示演出
    /// </summary>
    public static void TitleMoveButton(bool act)
    {
        // Does nothing when the button group is null or destroyed; otherwise the group and its
        // children take the active state given by act.
        if(!m_GUITitleButton ) 
        {
            return;
        }
        m_GUITitleButton.SetActiveRecursively(act);
    }

    /// <summary>
    /// 演出
    /// </summary>
    public static bool IsTitleMoveLogo()
    {
        // A missing logo reports false, so a caller polling for the logo animation to end moves on
        // at once.
        if(!m_GUITitleLogo ) 
        {
            return false;
        }
        // True while the logo animation plays.
        if(m_GUITitleLogo.animation.isPlaying ) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// SETUP GUI 設定
    /// </summary>
    public static void UpdateSetup(int stage, int stock, System.DateTime time, int honey)
    {
		exSpriteFont oFont = null;
        exSprite	 oExSprite = null;
        Transform	 oTmp = null;

        //	デイリープレゼント・カレンダー .

	//	プレゼント取得判定
        Data.UpdateDailyPresentStatus();
	
        //	デイリープレゼント・カレンダー状態更新
        if( m_GUIShopDailyCall != null ) 
        {
            // The calendar marker is shown while a present is available and hidden otherwise.
            // UpdateSetupString repeats this toggle.
            if( Data.IsDailyPresent() ) 
            {
                m_GUIShopDailyCall.SetActiveRecursively(true);
            }
            else 
            {
                m_GUIShopDailyCall.SetActiveRecursively(false);
            }
        }

        //	クマストック
        if( m_GUISetupKumaStock != null ) 
        {
            oFont = m_GUISetupKumaStock.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                // stock comes from the caller, not from Data, so the label shows whatever count
                // was passed in.
                oFont.text = "" + stock;
            }
        }

        //	クマストック回復残時間
        if( m_GUISetupTime != null ) 
        {
            oFont = m_GUISetupTime.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                // span is the time elapsed since Data.GetLastTime. Only its Minutes and Seconds
                // components are used below.
                System.TimeSpan span = System.DateTime.Now - Data.GetLastTime();

                // The countdown appears only while continues are below Main.ContinueMax; at or
                // above it the label reads 00:00. The figure is 4 minus Minutes and 59 minus
                // Seconds. After 1 min 20 s it shows 03:39, and right after the last time it shows
                // 04:59. TimeSpan.Minutes is only the minute component, so 1 h 2 min 10 s shows
                // 02:49.
                if( Data.GetContinueCount() < Main.ContinueMax ) 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + string.Format( "{0:D2}", 4-span.Minutes ) + ":" + string.Format( "{0:D2}", 59-span.Seconds );    //"00:00"
                }
                else 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + "00:00";
                }
            }
        }

        //	はちみつ数
        if( m_GUISetupHoney != null ) 
        {
            oFont = m_GUISetupHoney.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                oFont.text = "" + honey;
            }
        }

        //	ステージ開始ボタン
        if( m_GUISetupStart != null ) 
        {
            //	色反映
            oExSprite = m_GUISetupStart.GetComponent<exSprite>();
            if( oExSprite != null ) 
            {
                // The start button is white and clickable only with at least one continue. At zero
                // it is greyed and its collider is disabled, so taps no longer reach it.
                if( Data.GetContinueCount() > 0 ) 
                {
                    oExSprite.color = Color.white;
                    m_GUISetupStart.collider.enabled = true;
                }
                else 
                {
                    oExSprite.color = Color.grey;
                    m_GUISetupStart.collider.enabled = false;
                }
            }

            //	文字反映
            oTmp = m_GUISetupStart.transform.FindChild("StartFont");
            if( oTmp != null ) 
            {
                // The button's label is tinted with the same continue test as the sprite, so the
                // text and the button always match.
                oFont = oTmp.GetComponent<exSpriteFont>();

                if( Data.GetContinueCount() > 0 ) 
                {
                    oFont.botColor = Color.white;
                    oFont.topColor = Color.white;
                }
                else 
                {
                    oFont.botColor = Color.grey;
                    oFont.topColor = Color.grey;
                }
            }
        }

        //	クマ２ボタン
        if( m_GUISetupKumaMsg != null ) 
        {
            //	色反映
            oExSprite = m_GUISetupKumaMsg.GetComponent<exSprite>();
            if( oExSprite != null ) 
            {
                // The recovery button is active when the player holds a retry ticket or has no
                // continues left. With 0 tickets and 3 continues it is grey and has no collider.
                // With 0 tickets and 0 continues it is white and clickable.
                if( Data.GetRetryTicketCount() > 0 || Data.GetContinueCount() <= 0 ) 
                {
                    oExSprite.color = Color.white;
                    m_GUISetupKumaMsg.collider.enabled = true;
                }
                else 
                {
                    oExSprite.color = Color.grey;
                    m_GUISetupKumaMsg.collider.enabled = false;
                }
            }

            //	文字反映
            oTmp = m_GUISetupKumaMsg.transform.FindChild("Font");
            if( oTmp != null ) 
            {
                // The label tint uses the same two-part test as the sprite above; both tests must
                // change together.
                oFont = oTmp.GetComponent<exSpriteFont>();

                if( Data.GetRetryTicketCount() > 0 || Data.GetContinueCount() <= 0 ) 
                {
                    oFont.botColor = Color.white;
                    oFont.topColor = Color.white;
                }
                else 
                {
                    oFont.botColor = Color.grey;
                    oFont.topColor = Color.grey;
                }
            }

            //	メダル・回復ボタン
            if( Data.GetContinueCount() <= 0 ) 
            {
                m_GUISetupKumaMsg.animation.Play("SetupMedalLoop");
            }
            else 
            {
                m_GUISetupKumaMsg.animation.Stop("SetupMedalLoop");
            }
        }

        // Sends the retry ticket count to the setup coin label through the shared helper.
        UpdateRetryCoin(Data.GetRetryTicketCount());

        // Each call to this method places the player model at the setup locator again.
        GameMain.setPlayerModelToLocater( GUIManager.PLAYER_LOCATOR.SETUP );

        //	Hunger機能有無
        if( m_GUISetupHungerPanel != null ) 
        {
            // Iterating a Transform visits its direct children. Each child's renderer, then the
            // panel's own renderer and collider, follow IsCustomizeOpen. Until customization
            // opens, the hunger panel is invisible and cannot be tapped; deeper descendants are
            // not touched.
            foreach( Transform oPanel in m_GUISetupHungerPanel.transform ) 
            {
                oPanel.renderer.enabled = Data.IsCustomizeOpen();
            }
            m_GUISetupHungerPanel.renderer.enabled = Data.IsCustomizeOpen();
            m_GUISetupHungerPanel.collider.enabled = Data.IsCustomizeOpen();
        }
    }

    /// <summary>
    /// SETUP文章 設定
    /// </summary>
    public static void UpdateSetupString(int stage, int stock, int honey)
    {
		exSpriteFont oFont;
        exSprite	 oExSprite;
        Transform	 oTmp;
        Transform	 oParent;

        //	ヘッダー
        oParent = m_GUISetup.transform.FindChild("BgPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("BgFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_HEAD");
                }
            }
        }
        //------------------------------------------
        //	戻るボタン
        oParent = m_GUISetup.transform.FindChild("BackPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("BgFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("BUTTON_BACK");
                }
            }
        }
        //------------------------------------------
        //	各種機能
        oParent = m_GUISetup.transform.FindChild("ConfigPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("ConfigFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_CONFIG");
                }
            }
        }
        //------------------------------------------
        //	情報
        oParent = m_GUISetup.transform.FindChild("InfoPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("InfoFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_INFO");
                }
            }
        }
        //------------------------------------------
        //	ヘルプ
        oParent = m_GUISetup.transform.FindChild("HelpPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("HelpFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_HELP");
                }
            }
        }
        //------------------------------------------
        //	その他アプリ
        oParent = m_GUISetup.transform.FindChild("MoreGamesPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("MoreGamesFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_MORE");
                }
            }
        }
        //------------------------------------------
        //	ショップ
        oParent = m_GUISetup.transform.FindChild("ShopPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("ShopFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_SHOP");
                }
            }

            //	デイリープレゼント・カレンダー状態更新
            if( m_GUIShopDailyCall != null ) 
            {
                if( Data.IsDailyPresent() ) 
                {
                    m_GUIShopDailyCall.SetActiveRecursively(true);
                }
                else 
                {
                    m_GUIShopDailyCall.SetActiveRecursively(false);
                }
            }
        }
        //------------------------------------------
        //	ステージセレクト
        oParent = m_GUISetup.transform.FindChild("StagePanel");
        if( oParent != null ) 
        {//	ステージセレクト
            oTmp = oParent.FindChild("BgFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_STAGE");
                }
            }
        }
        //------------------------------------------
        //	ステージ掲示ボタン
        oParent = m_GUISetup.transform.FindChild("StartPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("StartFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_SELECT");
                }
            }
        }
        //------------------------------------------
        //	ランキング
        oParent = m_GUISetup.transform.FindChild("RankingPanel");
        if( oParent != null ) 
        {//	グローバルランキングメーター
            oTmp = oParent.FindChild("RankingFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_RANK");
                }
            }
        }
        //------------------------------------------
        //	ハンガーゲージ
        oParent = m_GUISetup.transform.FindChild("HungerPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("HungerFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_SETUP_HUNGER");
                }
            }
        }
        //-----------
        //	クマストック
        if( m_GUISetupKumaStock != null ) 
        {
            oFont = m_GUISetupKumaStock.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                oFont.text = "" + stock;
            }
        }

        //	クマストック回復残時間
        if( m_GUISetupTime != null ) 
        {
            oFont = m_GUISetupTime.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                // Same countdown rule as in UpdateSetup and UpdateRecoveryTime. All three copies
                // must change together to keep the timer consistent across screens.
                System.TimeSpan span = System.DateTime.Now - Data.GetLastTime();

                if( Data.GetContinueCount() < Main.ContinueMax ) 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + string.Format( "{0:D2}", 4-span.Minutes ) + ":" + string.Format( "{0:D2}", 59-span.Seconds );    //"00:00"
                }
                else 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + "00:00";
                }
            }
        }

        //	はちみつ数
        if( m_GUISetupHoney != null ) 
        {
            oFont = m_GUISetupHoney.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                oFont.text = "" + honey;
            }
        }

        //	ステージ開始ボタン
        if( m_GUISetupStart != null ) 
        {
            //	色反映
            oExSprite = m_GUISetupStart.GetComponent<exSprite>();
            if( oExSprite != null ) 
            {
                // Same continue test as in UpdateSetup: at zero continues the start button is
                // greyed and its collider turned off.
                if( Data.GetContinueCount() > 0 ) 
                {
                    oExSprite.color = Color.white;
                    m_GUISetupStart.collider.enabled = true;
                }
                else 
                {
                    oExSprite.color = Color.grey;
                    m_GUISetupStart.collider.enabled = false;
                }
            }

            //	文字反映
            oTmp = m_GUISetupStart.transform.FindChild("StartFont");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();

                if( Data.GetContinueCount() > 0 ) 
                {
                    oFont.botColor = Color.white;
                    oFont.topColor = Color.white;
                }
                else 
                {
                    oFont.botColor = Color.grey;
                    oFont.topColor = Color.grey;
                }
            }
        }

        //	クマ２メッセージ
        oParent = m_GUISetup.transform.FindChild("RecoveryPanel/MsgPanel");
        if( oParent != null ) 
        {
            oTmp = oParent.FindChild("Msg");
            if( oTmp != null ) 
            {
                oFont = oTmp.GetComponent<exSpriteFont>();
                if( oFont != null ) 
                {
                    oFont.text = GameStrings.GetString("UI_MEDAL_RECOVER");
                }
            }
        }

        // Both setup updaters end by refreshing the coin label and moving the player model to the
        // setup locator.
        UpdateRetryCoin(Data.GetRetryTicketCount());

        GameMain.setPlayerModelToLocater( GUIManager.PLAYER_LOCATOR.SETUP );
    }

    /// <summary>
    /// SetupTypeA選択開始演出
    /// </summary>
	public static void OpenSetupTypeA()
	{
        if(!m_GUISetupTypeA ) 
        {
            return;
        }
        // SetupTypeOpen is played on the type A panel. CloseSetupTypeA plays SetupTypeClose on the
        // same object.
        m_GUISetupTypeA.animation.Play("SetupTypeOpen");
	}

    /// <summary>
    /// SetupTypeB選択開始演出
    /// </summary>
    public static void OpenSetupTypeB()
    {
        if(!m_GUISetupTypeB ) 
        {
            return;
        }
        // Same open clip as type A, played on the type B panel.
        m_GUISetupTypeB.animation.Play("SetupTypeOpen");
    }

    /// <summary>
    /// SetupTypeC選択開始演出
    /// </summary>
    public static void OpenSetupTypeC()
    {
        if(!m_GUISetupTypeC ) 
        {
            return;
        }
        // Same open clip as type A, played on the type C panel.
        m_GUISetupTypeC.animation.Play("SetupTypeOpen");
    }

    /// <summary>
    /// SetupTypeA選択終了演出
    /// </summary>
    public static void CloseSetupTypeA()
    {
        if(!m_GUISetupTypeA ) 
        {
            return;
        }
        // Plays the closing clip that pairs with the one started by OpenSetupTypeA.
        m_GUISetupTypeA.animation.Play("SetupTypeClose");
    }

    /// <summary>
    /// SetupTypeB選択終了演出
    /// </summary>
    public static void CloseSetupTypeB()
    {
        if(!m_GUISetupTypeB ) 
        {
            return;
        }
        m_GUISetupTypeB.animation.Play("SetupTypeClose");
    }

    /// <summary>
    /// SetupTypeC選択終了演出
    /// </summary>
    public static void CloseSetupTypeC()
    {
        if(!m_GUISetupTypeC ) 
        {
            return;
        }
        m_GUISetupTypeC.animation.Play("SetupTypeClose");
    }

    /// <summary>
    /// MovePress使用時のTypeA
    /// </summary>
    public static void MoveSetupTypeA()
    {	
        if(!m_GUISetupTypeA ) 
        {
            return;
        }
    }

    /// <summary>
    /// MovePress使用時のTypeB
    /// </summary>
    public static void MoveSetupTypeB()
    {	
        if(!m_GUISetupTypeB ) 
        {
            return;
        }
    }

    /// <summary>
    /// MovePress使用時のTypeC
    /// </summary>
    public static void MoveSetupTypeC()
    {	
        if(!m_GUISetupTypeC ) 
        {
            return;
        }
    }

    /// <summary>
    /// MovePress使用時のTypeA
    /// </summary>
    public static void BackSetupTypeA()
    {	
        if(!m_GUISetupTypeA ) 
        {
            return;
        }
    }

    /// <summary>
    /// MovePress使用時のTypeB
    /// </summary>
    public static void BackSetupTypeB()
    {	
        if(!m_GUISetupTypeB ) 
        {
            return;
        }
    }

    /// <summary>
    /// MovePress使用時のTypeC
    /// </summary>
    public static void BackSetupTypeC()
    {	
        if(!m_GUISetupTypeC ) 
        {
            return;
        }
    }

    /// <summary>
    /// Setup演出
    /// </summary>
    public static bool IsMoveSetupType()
    {
        return false;
    }

    /// <summary>
    /// アカウントエディット演出
    /// </summary>
    public static void OpenSetupAccount(Main.TYPE type, int cost)
    {	
    }

    /// <summary>
    /// アカウント状態を更新
    /// </summary>
    public static void UpdateAccountLevel(Main.TYPE type, int cost)
    {	
    }

    /// <summary>
    /// アカウント状態を更新
    /// </summary>
    public static void UpdateAccountNowLevel(Main.TYPE type)
    {	
    }

    /// <summary>
    /// アカウント状態を更新
    /// </summary>
    public static void UpdateAccountNextLevel(Main.TYPE type)
    {	
    }

    /// <summary>
    /// アカウント状態を更新
    /// </summary>
    public static void UpdateAccountCost(Main.TYPE type, int cost)
    {	
    }

    /// <summary>
    /// リトライコイン数を更新
    /// </summary>
    public static void UpdateRetryCoin(int count)
    {
        exSpriteFont oFont = null;

        // count is written as decimal text. Both setup updaters pass Data.GetRetryTicketCount.
        oFont = m_GUISetupCoinNum.GetComponent<exSpriteFont>();
        if( oFont != null ) 
        {
            oFont.text = "" + count;
        }
    }

    /// <summary>
    /// アカウントエディット演出
    /// </summary>
    public static void CloseSetupAccount()
    {	
        if(!m_GUISetupAccount ) 
        {
            return;
        }
    }

    /// <summary>
    /// アカウントエディット演出
    /// </summary>
    public static void CloseSetupClsBtn()
    {	
    }

    /// <summary>
    /// Setup演出
    /// </summary>
    public static bool IsMoveSetupAccount()
    {
        if( !m_GUISetupAccount ) 
        {
            return false;
        }
        // isPlaying is true while any clip on the account object runs, so this stays true until
        // all of them have ended.
        if( m_GUISetupAccount.animation.isPlaying ) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// GetObject
    /// </summary>
    public static GameObject GetSetupTypeA()
    {    
        // Returns null when the type A panel was never assigned. The Open and Close helpers below
        // accept such a value and return early.
        return m_GUISetupTypeA;
    }

    /// <summary>
    /// GetObject
    /// </summary>
    public static GameObject GetSetupTypeB()
    {    
        return m_GUISetupTypeB;
    }

    /// <summary>
    /// GetObject
    /// </summary>
    public static GameObject GetSetupTypeC()
    {    
        return m_GUISetupTypeC;
    }

    /// <summary>
    /// プレイヤー画像表示演出
    /// </summary>
    public static void OpenSetupFighter(GameObject obj)
    {
        // A null or destroyed object ends the call. Otherwise the typeFighter child gets the open
        // clip, and a missing child is skipped.
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        oX = obj.transform.FindChild("typeFighter");
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypePlayerOpen");
        }
    }

    /// <summary>
    /// プレイヤー画像非表示演出
    /// </summary>
    public static void CloseSetupFighter(GameObject obj)
    {
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        oX = obj.transform.FindChild("typeFighter");
        if( oX != null ) 
        {
            // Reverses OpenSetupFighter on the same typeFighter child.
            oX.animation.Play("SetupTypePlayerClose");
        }
    }

    /// <summary>
    /// ステータス画像表示演出
    /// </summary>
    public static void OpenSetupStatus(GameObject obj)
    {
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        // The status child is a direct child of the object passed in; a missing child means no
        // clip plays.
        oX = obj.transform.FindChild("status");
        if( oX != null ) 
        {
            oX.animation.Play("SetupStatusOpen");
        }
    }

    /// <summary>
    /// ステータス画像非表示演出
    /// </summary>
    public static void CloseSetupStatus(GameObject obj)
    {
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        oX = obj.transform.FindChild("status");
        if( oX != null ) 
        {
            // Pairs with OpenSetupStatus on the same status child.
            oX.animation.Play("SetupStatusClose");
        }
    }

    /// <summary>
    /// SetupType表示演出
    /// </summary>
    public static void OpenSetupType(GameObject obj, string str, Main.LEVEL level)
    {	
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        // The fill child is chosen by suffix: str "A" looks up selectA, so the caller's string
        // must match the names in the scene.
        oX = obj.transform.FindChild("select" + str);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeOpenFill");
        }
        // Frame and bottom parts are fixed child names shared by every type panel. Each plays its
        // own open clip at the same time as the fill.
        oX = obj.transform.FindChild("type01");
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeOpenFrame");
        }
        oX = obj.transform.FindChild("type02");
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeOpenBottom");
        }
        // Shot children are numbered from one. (int)level 0 opens shot1 and 3 opens shot4. Values
        // of 4 or more would give 5 or more and are capped to shot4.
        int temp = (int) level + 1;
        if( temp >= 5 ) 
        {
            temp = 4;
        }
        oX = obj.transform.FindChild("shot" + temp);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeShotOpen");
        }
    }
    
    /// <summary>
    /// SetupType非表示演出
    /// </summary>
    public static void CloseSetupType(GameObject obj, string str, Main.LEVEL level)
    {
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        oX = obj.transform.FindChild("select" + str);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeCloseFill");
        }
        oX = obj.transform.FindChild("type01");
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeCloseFrame");
        }
        oX = obj.transform.FindChild("type02");
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeCloseBottom");
        }
        // Uses the same mapping as OpenSetupType, so a close always targets the shot child that
        // was opened for the same level.
        int temp = (int) level + 1;
        if( temp >= 5 ) 
        {
            temp = 4;
        }
        oX = obj.transform.FindChild("shot" + temp);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeShotClose");
        }
    }

    /// <summary>
    /// SetupTypeのショットレベルだけ初期化
    /// </summary>
    public static void UpdateSetupShot(GameObject obj, Main.LEVEL now, Main.LEVEL next)
    {	
        if( !obj ) 
        {
            return;
        }
        Transform oX = null;
        // The caller passes the levels already one up (level+1, level+2), so with the cap at L5
        // these name the same shot children as the Open/Close mapping.
        if( (int) now >= 5 ) 
        {
            now = Main.LEVEL.L5;
        }
        if( (int) next >= 5 ) 
        {
            next = Main.LEVEL.L5;
        }
        // When both levels clamp to the same value nothing plays, so one shot child is not closed
        // and reopened at once. Any two values at or above 5 both become L5 and end the call here.
        if( now == next ) 
        {
            return;
        }
        // The current shot child closes before the next one opens. Names use the enum's integer
        // value, so now 2 and next 3 close shot2 and open shot3.
        oX = obj.transform.FindChild("shot" + (int) now);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeShotClose");
        }
        oX = obj.transform.FindChild("shot" + (int) next);
        if( oX != null ) 
        {
            oX.animation.Play("SetupTypeShotOpen");
        }
    }

    /// <summary>
    /// Setup演出
    /// </summary>
    public static bool IsSetupType(GameObject obj, string str)
    {
        if( !obj ) 
        {
            return false;
        }
        Transform oX = null;
        oX = obj.transform.FindChild("select" + str);
        // Returns true as soon as the fill, frame or bottom child is animating. Shot children are
        // not checked, so a shot clip may still be running when this returns false.
        if( oX != null && oX.animation.isPlaying ) 
        {
            return true;
        }
        oX = obj.transform.FindChild("type01");
        if( oX != null && oX.animation.isPlaying ) 
        {
            return true;
        }
        oX = obj.transform.FindChild("type02");
        if( oX != null && oX.animation.isPlaying ) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// UpdateSetupType
    /// </summary>
    public static void UpdateSetupType()
    {
        // Runs the per-type overload for each of the three player objects, each paired with its
        // setup panel.
        UpdateSetupType(m_GUIPlayerA, m_GUISetupTypeA, Main.TYPE.A);
        UpdateSetupType(m_GUIPlayerB, m_GUISetupTypeB, Main.TYPE.B);
        UpdateSetupType(m_GUIPlayerC, m_GUISetupTypeC, Main.TYPE.C);
    }

    /// <summary>
    /// UpdateSetupType
    /// </summary>
    public static void UpdateSetupType(GameObject obj, GameObject uiObj, Main.TYPE type)
    {	
    }

    /// <summary>
    /// GUI 回復時間
    /// </summary>
    public static void UpdateRecoveryTime( )
    {
        exSpriteFont oFont;

        if( m_GUISetupTime != null ) 
        {
            oFont = m_GUISetupTime.GetComponent<exSpriteFont>();
            if( oFont != null ) 
            {
                System.TimeSpan span = System.DateTime.Now - Data.GetLastTime();

                // Does only the timer part of the setup refresh. For example, 2 min 5 s after the
                // last time the label reads 02:54, and at Main.ContinueMax continues it reads
                // 00:00.
                if( Data.GetContinueCount() < Main.ContinueMax ) 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + string.Format( "{0:D2}", 4-span.Minutes ) + ":" + string.Format( "{0:D2}", 59-span.Seconds );    //"00:00"
                }
                else 
                {
                    oFont.text = GameStrings.GetString("RECOVERY_TIME") + "00:00";
                }
            }
        }
    }
}
