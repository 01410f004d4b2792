using UnityEngine;

/// <summary>
/// ゲーム用GUIマネージャ
/// </summary>
public static partial class GUIManager
{
    /// <summary>
    /// Fixes the number of help pages at 10, counted from 1.
    /// </summary>
    public const int HelpMax = 10;//ヘルプの最大ページ数

    /// <summary>
    /// All references start null and are filled in later, so a screen element must be assigned
    /// before it is used.
    /// </summary>
    static GUIController	m_GUIController		= null;	///< GUICont
    static GameObject		m_GUIGroup			= null; ///< GUIグループ

	//フェイス
	private	static GameObject	m_GUIFace			= null;	///< GUI プレイ中画面
	private	static GameObject	m_GUIFaceScore		= null; ///< GUI スコア
	private	static GameObject	m_GUIFaceHoney		= null; ///< GUI ハチミツ
	private	static GameObject	m_GUIFaceKumaStock	= null; ///< GUI クマ残機
	/// <summary>
	/// The lit and unlit stock arrays are separate lists of icons for the same set of stock slots.
	/// </summary>
	private	static GameObject[]	m_GUIFaceKumaStockOn= null;	///< GUI 残機点灯
	private	static GameObject[]	m_GUIFaceKumaStockOff=null; ///< GUI 残機消灯
	private	static GameObject[]	m_GUIFaceCheckBonus	= null; ///< GUI　チェック達成チェック
	private	static GameObject[]	m_GUIFaceCheckScore	= null; //プレイエリアチェック
	private	static GameObject	m_GUIFaceMedalStock	= null; ///< GUI メダル残機
	private	static GameObject	m_GUIFaceBomb		= null; ///< GUI ボムー!!
	private	static GameObject	m_GUIFaceBombBTN	= null; ///< GUI ボムーボタン
	private	static GameObject	m_GUIFacePauseBTN	= null; ///< GUI ポーズボタン

	private	static GameObject	m_GUIFaceTutorial	= null;

	private	static GameObject 	m_GUIFacePauseBG	= null; ///< GUI ポーズBLACK BG

	//タイトル
	private	static GameObject	m_GUITitle			= null; ///< GUI タイトル
	private	static GameObject	m_GUITitlePush		= null; ///< GUI タイトル プッシュ
	private	static GameObject	m_GUITitleLogo		= null; ///< GUI タイトル ロゴ
	private	static GameObject	m_GUITitleButton	= null; ///< GUI タイトル ボタン

	//フェード
	private	static GameObject	m_GUIFadeIn			= null; ///< GUI フェードイン
	private	static GameObject	m_GUIFadeOut		= null; ///< GUI フェードアウト
	private	static GameObject	m_GUIFadeInCover	= null; ///< GUI フェードインカバー
	private	static GameObject	m_GUIFadeOutCover	= null; ///< GUI フェードアウトカバー

	//確認ダイアログ
	private	static GameObject	m_GUIDialog			= null; ///< GUI ダイアログ
	private	static GameObject	m_GUIDialogMedalCount=null; ///< GUI メダル所持数

	//セットアップ画面
	private	static GameObject	m_GUISetup			= null; ///< GUI セットアップ画面
	private	static GameObject	m_GUISetupTypeA		= null; ///< GUI タイプAセレクトボタン
	private	static GameObject	m_GUISetupTypeB		= null; ///< GUI タイプBセレクトボタン
	private	static GameObject	m_GUISetupTypeC		= null; ///< GUI タイプCセレクトボタン
	private	static GameObject	m_GUISetupKumaStock	= null; ///< GUI セットアップ クマストック
	private	static GameObject	m_GUISetupTime      = null; ///< GUI セットアップ タイム残り時間
	private	static GameObject	m_GUISetupHoney     = null; ///< GUI セットアップ ハチミツ所持数
	private	static GameObject	m_GUISetupAccount   = null; ///< GUI セットアップ アカウント
	private	static GameObject	m_GUISetupCoinNum   = null; ///< GUI セットアップ コイン所持数
	private	static GameObject	m_GUISetupStart	    = null; ///< GUI セットアップ スタートボタン
	private	static GameObject	m_GUISetupKumaMsg	= null; ///< GUI セットアップ クマメッセージ
	private	static GameObject	m_GUISetupHoneyPanel= null; ///< GUI セットアップ ハチミツパネル
	private	static GameObject	m_GUISetupHungerPanel= null; ///< GUI セットアップ ハングリーパネル

	//ヘルプ画面
	private	static GameObject	m_GUIHelp			= null;	///< GUI ヘルプ画面
	private	static GameObject	m_GUIHelpPage		= null; ///< GUIヘルプページ

	//コンフィグ画面
	private	static GameObject	m_GUIConfig			= null; ///< GUI コンフィグ画面

	//ショップ
	private	static GameObject	m_GUIShop			= null; ///< GUI ショップ
	private	static GameObject	m_GUIShopBlackPanel	= null; ///< GUI ショップ BlackPanel.
	private	static GameObject	m_GUIShopDaily		= null; ///< GUI ショップ デイリー ボタン.
	private	static GameObject	m_GUIShopDailyFont	= null; ///< GUI ショップ デイリー ボタン フォント.
	private	static GameObject	m_GUIShopDailyCall	= null; ///< GUI ショップ デイリー ボタン 告知.
	private	static GameObject	m_GUIShopHoney		= null; ///< GUI ショップ ハチミツ
	private	static GameObject	m_GUIShopBomb		= null; ///< GUI ショップ ボム
	private	static GameObject	m_GUIShopCoin		= null; ///< GUI ショップ コイン

	//プレイヤー操作
	private	static GameObject	m_GUIPlayerControl	= null; ///< GUI プレイヤー操作
	private	static GameObject	m_GUIPlayerMoveArea	= null; ///< GUI プレイヤー移動範囲

	//リザルト
	private	static GameObject	m_GUIResult			= null; ///< GUI リザルト画面
	private	static GameObject	m_GUIResultBG		= null; ///< GUI リザルト画面 背景
	private	static GameObject	m_GUIResultHead		= null; ///< GUI リザルト画面 HEAD
	private	static GameObject	m_GUIResultTitle	= null; ///< GUI リザルト画面 Title
	private	static GameObject	m_GUIResultScore	= null; ///< GUI リザルトスコア
	private	static GameObject	m_GUIResultHoney	= null; ///< GUI リザルトハチミツ
	private	static GameObject	m_GUIResultShotDown	= null; ///< GUI リザルト撃墜数
	private	static GameObject	m_GUIResultBomb		= null; ///< GUI リザルトボム数
	private	static GameObject	m_GUIResultDead		= null; ///< GUI リザルト被弾数
	private	static GameObject	m_GUIResultFaceBook	= null; ///< GUI リザルトFaceBookImg
	private	static GameObject	m_GUIResultTwitter	= null; ///< GUI リザルトTwitterImg
	private	static GameObject	m_GUIResultToStage	= null; ///< GUI リザルト返信タグ
	private	static GameObject	m_GUIResultToHangar	= null; ///< GUI リザルト返信タグ

    private	static GameObject   m_GUIResultBreakInfo    = null; ///< GUI リザルト撃破情報

	private	static GameObject	m_GUIMovieFadeIn	= null; ///< GUI ムービー後のフェード

	//インフォ
	private	static GameObject	m_GUIInfo			= null; ///< GUI インフォ・エラー

	private	static GameObject	m_GUICmnBlackPanel	= null; ///< GUI BlackPanel


	private	static GameObject	m_GUIScore			= null; ///< GUI スコア + フィーバー表示

	//機種別
	private	static GameObject	m_GUIPlayerA		= null; ///< GUIタブA
	private	static GameObject	m_GUIPlayerB		= null; ///< GUIタブB
	private	static GameObject	m_GUIPlayerC		= null; ///< GUIタブC

        //デバッグ
	private	static GameObject	m_GUIListView		= null; ///< リストビュー
	private	static GameObject	m_GUIDebugMenu		= null; ///< GUIデバッグメニュー

	//ステージセレクト画面
	private	static GameObject	m_GUIStageSelect	= null;	///< GUIステージセレクト
	private	static GameObject	m_GUIStageListView	= null; ///< GUIステージリストビュー 
	private	static GameObject	m_GUIStageSelectCover=null;	///< GUIカバーフローカバー
	private	static GameObject	m_GUIStageCoverView	= null; ///< GUIカバーフロービュー

	//メイン
	private	static GameObject	m_GUIMainiBg		 = null; ///< GUIメインiBg
	
	//カバーフローマネージャ
	private	static GameObject	m_GUICoverFlowManager= null; ///< GUIメインカバーフローマネージャ

	//Hunger
	private	static GameObject	m_GUIHunger			= null; ///< GUIハングリー戦

	private	static GameObject	m_GUIHungerParts	= null; ///< ハングリー戦 パーツ一覧

	//研究所
	private	static GameObject	m_GUILab			= null; ///< GUIハングリー研究所

	private	static GameObject	m_GUILabTabArea		= null; ///< GUIハングリー研究所

	private	static GameObject	m_GUILabCannon		= null; ///< GUIハングリー研究所

	private	static GameObject	m_GUIGrayPlane		= null; ///< GUIハングリーグレープレーン
	private	static GameObject	m_GUIGrayPlane1		= null; ///< GUIハングリーグレープレーン
	private	static GameObject	m_GUIGrayPlane2		= null; ///< GUIハングリーグレープレーン

	private	static GameObject	m_GUIDialogCheck	= null; //確認用ダイアログ
	private	static GameObject	m_GUIDialogParts	= null; //パーツをカスタマイズするダイアログ
	private	static GameObject	m_GUIDialogCustome	= null; //キャノンのカスタマイズが出来るダイアログ
	private	static GameObject   m_GUISelectParts    = null; //オプションパーツの一覧が入ってるやつ
	private	static GameObject   m_GUIListParts      = null; //特殊レーザーを出すボタン・パーツ情報・装備オプション一覧入ってるやつ
	private static GameObject   m_GUIListCannon     = null; //キャノン情報入れるやつ

	//プレイ中操作
	public	static GameObject[]	m_PlayerLocator		= null;	///< プレイヤー移動範囲選択ロケータ

	/// <summary>
	/// Stays null until the barrels are assigned.
	/// </summary>
	private	static GameObject[]	m_Barrels			= null; ///< コンフィグ、選択中の砲先端
	private	static GameObject	m_BaseBarrel		= null; //研究所砲台

	private	static GameObject   m_BaseParts			= null; //研究所砲台に入ってる予定の、砲台をセットする座標

	private	static GameObject	m_BarrelBalloon		= null; ///< コンフィグ、風船砲
	
	/// <summary>
	/// Both button fields start empty, and the empty string means no button has been recorded.
	/// </summary>
	private static string		m_TempButtonPress	=string.Empty;	///< ボタン押した先
	private static string		m_ButtonPress		=string.Empty;	///< ボタン押した先

	//ボス体力
	private static int			m_BossMaxHP			=0;
	private static int			m_BossNowHP			=0;
	/// <summary>
	/// Holds -1 while no boss health entry is selected; the index and both HP fields start at zero
	/// or -1 before any boss fight begins.
	/// </summary>
	private static int			m_BossNowIndex		=-1;

	//確認用ダイアログの状態
	private static DIALOG_MODE	m_DialogMode		=DIALOG_MODE.CHECK;

	/// <summary>
	/// Starts at NONE, which is value 0.
	/// </summary>
	private static CSTMDIALOG_KIND m_CustomDialogKind = CSTMDIALOG_KIND.NONE;

	/// <summary>
	/// The gauge flag starts false and the gauge value starts at 0.
	/// </summary>
	private static bool m_BossGaugeFlag = false;
	private static float m_NowBossGauge = 0.0f;

	/// <summary>
	/// Counts the honey used and the score gained during the current play.
	/// </summary>
	private	static int			m_FaceNowHoney		=0;		//ゲーム中に使用したハニー
	private	static int			m_FaceNowScore		=0;		//ゲーム中に獲得したスコア
	
	/// <summary>
	/// Null until a part is chosen for editing, so callers must check for null before using it.
	/// </summary>
	public  static PlayerPart	m_EditParts			=null;
	public  static PlayerParts  m_EditType			=PlayerParts.Head;
	/// <summary>
	/// Type and level both start at -1 while no part is being edited.
	/// </summary>
	public  static int			m_EditPartsType		=-1;
	public  static int			m_EditPartsLevel	=-1;

	/// <summary>
	/// Stays null until the help textures are loaded.
	/// </summary>
	private static Texture2D[]	m_HelpTex = null; ///< ヘルプテクスチャ

	/// <summary>
	/// Chooses which place the cross-fade leads into.
	/// </summary>
	private static bool m_isCannonSet				=false; //クロスフェードで入る場所が違うかどうかを判断するフラグ
	/// <summary>
	/// Records whether going back leaves the cannon screen or the customize screen.
	/// </summary>
	private static bool m_isToCustom				=false; //キャノンの画面から戻るか、カスタマイズ画面から戻るかを判断する為のフラグ

	private static bool m_isCreateCannon			=false; //キャノンを作る為かを判断する為のフラグ

	private static GameObject m_PartsEquipObj		=null;
}
