/*
 * Main is a MonoBehaviour that runs the game's screens and menus as a frame-by-frame state machine
 * kept in static fields, so every static helper sees the same state. Awake stores the instance in
 * m_This, hands the bullet prefabs to GameMain and initialises the GUI. Start then runs ExecInit,
 * and each Update calls the Exec method matching m_State. The Exec methods and the Req helpers
 * move the machine on through ReqState and ReqNextState. Before leaving a screen, the Req helpers
 * record the current state in m_PrevStartState, and ExecGotoPrev later uses it to go back. Saved
 * progress lives in Data and is saved whenever the app pauses or quits.
 */
using UnityEngine;

public partial class Main : MonoBehaviour {
	
	//２回目以降のプレイ判定時間
	public const int ContinueMinutes = 5;

	//コンティニュー最大回数
	public const int ContinueMax = 5;

	// 最高ショットレベル
	public const int ShotLevelMax = 5;

	//歴史の道標に残すステージ数
	public const int StageCount = 5;

	//デモステージ番号
	public const int DemoStageNumber = 1;

	public Material		m_dAtlasMat;
	public Material		m_FaceMat;
	public Material		m_TitleMat;
	public Material		m_UIAtlas00Mat;
	public Material		m_UIAtlas01Mat;
	public Material		m_UITutorial01Mat;
	public Material		m_UITutorial02Mat;
	public Material		m_UITutorial03Mat;

	public Material		m_UITutorial04Mat;
	public Material		m_UITutorial05Mat;
	public Material		m_UIMenu00Mat;
	public Material[]	m_UIPartsMat;
	public GameObject	p_Bullet;
	public GameObject	p_Shot;
	public GameObject	p_Lazer;

	public	TypePriceParameter[]	TypePriceParam;
	public	TypeParameter[]			TypeParam;

	/// <summary>
	/// Starts on the demo stage. ExecDemoResult resets it to 0, and the static ReqGameStart(int)
	/// overwrites it.
	/// </summary>
	static int m_StageNumber = Main.DemoStageNumber;
	static int m_GetMaterialId = -1;
	static string m_SetupPlayerPreFix = string.Empty;
	static GameObject m_SetupPlayer = null;
	static TYPE m_PlayerType = TYPE.NONE;
	static int m_PresentRetryCoin = 1;
	static float m_FaceOpenTime = 0.0f;
	static bool m_FaceFlag = false;
	static int score_ = 0;
	/// <summary>
	/// These static properties only wrap public backing fields. ReqGameClear reads the backing
	/// fields directly, so a write through either path reaches the result screen.
	/// </summary>
	static public int score { get { return score_; } set { score_ = value; } }
	public static int honey_ = 0;
	public static int honey { get { return honey_; } set { honey_ = value; } }
	public static int killEnemys_ = 0;
	public static int killEnemys { get { return killEnemys_; } set { killEnemys_ = value; } }
	public static int stageEnemyCount_ = 0;
	public static int stageEnemyCount { get { return stageEnemyCount_; } set { stageEnemyCount_ = value; } }
	public static bool dropItem_ = false;
	public static bool dropItem { get { return dropItem_; } set { dropItem_ = value; } }

	static public string m_StageBGM = string.Empty;
	static public string m_BossBGM = string.Empty;
	static string m_BonusPartsName = string.Empty;

	//プレイヤー死亡数
	static int m_PlayerDeathCount = 0;
	public static int PlayerDeathCount { get { return m_PlayerDeathCount; } }

	/// <summary>
	/// Awake sets this, and static entry points such as ReqGameClear reach instance methods through
	/// it. They depend on Awake having run first.
	/// </summary>
	static Main m_This = null;
	/// <summary>
	/// The machine starts in INIT, and Start also calls ExecInit directly, so the init work can run
	/// from either entry.
	/// </summary>
	static STATE m_State = STATE.INIT;
	static STATE m_NextState = STATE.NONE;
	static DIALOG_STATE m_DialogState = DIALOG_STATE.READY;
	static int m_DialogSelect = -1;
	static GUIManager.DIALOG_MODE m_DialogMode = GUIManager.DIALOG_MODE.CHECK;
	static GUIManager.KIND m_NonActGUIKind = GUIManager.KIND.NONE;

	static float m_ResultWaitTime = 0.0f;
	static int m_ResultScore = 0;
	static int m_ResultHoney = 0;
	static int m_ResultShotDown = 0;
	static int m_ResultBomb = 0;
	static int m_ResultDead = 0;
	static int m_ResultNowScore = 0;
	static int m_ResultNowHoney = 0;
	static int m_ResultNowShotDown = 0;
	static int m_ResultNowBomb = 0;
	static int m_ResultNowDead = 0;

	static bool m_GUIGameOverFlag = false;
	static bool m_GameClearFlag = false;
	static bool m_GetMaterial = false;
	static bool m_GetPlayerPart = false;

	static int m_ListViewIndex = -1;
	static int m_ListViewIndexOld = -1;
	public static int ListViewIndex { get { return m_ListViewIndex; } }
	
	static int m_CoverFlowIndex = -1;
	static int m_SelectCannonElem = -1;
	static int m_SelectCannonType = -1;
	static int m_SelectCannonLevel = -1;

	static int m_EditCannonElem = -1;
	static int m_BuyMatCount = -1;
	static int m_BuyMatCost = -1;
	/// <summary>
	/// Cycles through 0, 1 and 2 in ReqBossBreak and returns to 0 through ClearBossScoreIndex.
	/// </summary>
	static int m_BossScoreIndex = 0;
	static int m_UseBombCount = 0;
	static int m_DeadCount = 0;
	static int m_StageEnemyCount = 0;
	static int m_isCustomParts = -1;
	static int m_TypePrice = 0;

	static int m_HelpPageIndex = 0;
	static bool m_TutorialFlag = false;

	public static void setPlayerFighterLevel (TYPE type, LEVEL level)
	{
		// Maps type and level to a shot index from 0 to 14 for non-negative inputs. For example,
		// type 2 with level 3 gives (10 + 3) % 15 = 13, and type 3 with level 0 gives 15 % 15 = 0.
		GameMain.shotNum = ((int)type * 5 + (int)level) % 15;
	}

	/// <summary>
	/// This is the state to return to. The Req helpers and ReqDialogCheckStart set it, ExecGotoPrev
	/// reads it and resets it to NONE, and the setup entry steps also reset it.
	/// </summary>
	static STATE m_PrevStartState = STATE.NONE;
	static STATE m_PrevDialogState = STATE.NONE;

	static ItemShop m_ItemShop = null;
	
	static CoverFlowManager m_Cover = null;

	static STATE m_SelectStateLeft  = STATE.NONE;
	static STATE m_SelectStateRight = STATE.NONE;

	static GUIManager.KIND m_DismissKind = GUIManager.KIND.NONE;

	/// <summary>
	/// Holds one level per part slot, five entries in all.
	/// </summary>
	static int[] m_SelectPartsLevel = new int[]{0,0,0,0,0};
	static int m_SelectPartLevel = 0;
	static int m_SelectPartsType = 0;
	static int m_SelectPartsTypeOld = 0;
	static int m_CurrentPartsLevel = 0;
	static int m_CurrentPartsType = 0;
	static PlayerParts m_SelectCannonParentType = PlayerParts.Head;
	int dataIndex = -1 ;

	UnityEngine.Texture2D[] m_UIPartsTex = null;
	int[] m_currentType = new int[5];
	int[] m_currentLevel = new int[5];

	static bool m_FacePauseFlag = false;
	static bool m_FaceBombFlag = false;

	static bool m_DialogYesFlag = false;
	static bool m_DialogNoFlag = false;

	static bool m_PlayDemo = false;
	static bool isBreak = false;
	static bool m_isEquipCannon = false;
	private bool s_nextPartsCheck = false;

	UnityEngine.Texture2D m_TitleTex = null;
	UnityEngine.Texture2D m_UIAtlas00Tex = null;
	UnityEngine.Texture2D m_UIAtlas01Tex = null;
	UnityEngine.Texture2D m_UIMenu00Tex = null;

	Texture2D m_TexTutorial01 = null;
	Texture2D m_TexTutorial02 = null;
	Texture2D m_TexTutorial03 = null;
	Texture2D m_TexTutorial04 = null;
	Texture2D m_TexTutorial05 = null;

	public static void initControlBTN() {
		// もうコントロールボタンは参照しない
	}
	
	public static void SetPlayerControl(bool act)
	{
		// Switches whether the player-control sprite reacts to events. This needs the GUIManager
		// object to carry a SpriteEvent component.
		GameObject playerControl = GUIManager.GetPlayerControl();
		playerControl.GetComponent<SpriteEvent>().activeEvent = act;
	}

	public static void ReqGameClear() {
		// Stops the animations under the object at "/cameraPath", then passes the running totals
		// for score, honey, kills, bombs used and deaths to ReqResult.
		Util.switchAnimations (GameObject.Find ("/cameraPath"), false);
		m_This.ReqResult(false, score_, honey_, killEnemys_, m_UseBombCount, m_DeadCount);
	}

	// Use this for initialization
	void Start() {

		SocialManager.ReleaseFlag = Property.release;

		// If the scene has no object named ItemShop, m_ItemShop stays null.
		GameObject objShop = GameObject.Find("ItemShop");
		if (objShop != null)
		{
			m_ItemShop = objShop.GetComponent<ItemShop>();
		}

		// Deactivating and then reactivating the START GUI leaves it active when ExecInit runs.
		GUIManager.SetActive(GUIManager.KIND.START, false);
		GUIManager.SetActive(GUIManager.KIND.START, true);
		ExecInit();

	}

	/// <summary>
	/// Unity calls Awake before Start, so m_This, the GameMain prefabs and GUIManager are ready
	/// before the first ExecInit.
	/// </summary>
	void Awake()
	{
		m_This = this;
		
		// The demo is only queued in release builds. ExecInit01 cancels it again when the loaded
		// scene is not "danmaku".
		m_PlayDemo = false;
		if (Property.release)
		{
			m_PlayDemo = true;
		}

		GameMain.bullet		= p_Bullet;
		GameMain.shot		= p_Shot;
		GameMain.lazer		= p_Lazer;

		// Creates one empty texture slot for each parts material, filled in later.
		m_UIPartsTex = new UnityEngine.Texture2D[m_UIPartsMat.Length];
		for (int i = 0; i < m_UIPartsMat.Length; i++) {
			m_UIPartsTex[i] = null;
		}

		ParamState.init();

		GUIManager.Initialize();

		// Asks Unity for 60 frames per second. LateUpdate scales deltaTime against a 30-frame
		// base.
		UnityEngine.Application.targetFrameRate = 60;

		GameMain.Init();
	}

	void OnApplicationPause(bool iPause)
	{
		// A pause is handled exactly like a quit, so data is saved and a page view is sent each
		// time the app goes to the background.
		if (iPause)
		{
			OnApplicationQuit();
		}
	}

	void OnApplicationQuit()
	{
		Data.Save();

		// The screen name encodes the stage number counted from 1 and the payer flag. For example,
		// stageNum 0 gives "/S/1/P" for a paying user and "/S/1/N" otherwise.
		string screenName = string.Empty;
		if (Data.GetPayUser())
		{
			screenName = "/S/" + (GameMain.stageNum + 1) + "/P";
			Native.TrackPageView(screenName);
		}
		else
		{
			screenName = "/S/" + (GameMain.stageNum + 1) + "/N";
			Native.TrackPageView(screenName);
		}
	}
	
	public static void ReqBossBreak()
	{
		m_BossScoreIndex++;
		// Wraps after the third break. For example, an index of 2 becomes 3 and is reset to 0.
		if (m_BossScoreIndex > 2)
		{
			m_BossScoreIndex = 0;
		}
	}
	
	public static void SetBossScoreIndex(int index) { }

	public static void ClearBossScoreIndex() { m_BossScoreIndex = 0; }
	
	public static int GetBossScoreIndex() { return m_BossScoreIndex; }

	/// <summary>
	/// This static overload only records the stage number. The instance ReqGameStart(STATE)
	/// performs the continue check and the transition.
	/// </summary>
	public static void ReqGameStart(int stage) {
		m_StageNumber = stage;
	}

	/// <summary>
	/// Each frame runs exactly one Exec step for the current state. A state with no case runs
	/// nothing, but the shared steps below still run.
	/// </summary>
	void Update() {
		switch(m_State) {
		case STATE.INIT:
			ExecInit();
			break;
		case STATE.INIT01:
			ExecInit01();
			break;
		case STATE.DEMO_START:
			ExecDemoStart();
			break;
		case STATE.DEMO_RESULT:
			ExecDemoResult();
			break;
		case STATE.START:
			ExecStart();
			break;
		case STATE.TITLE00:
			ExecTitle00();
			break;
		case STATE.TITLE01:
			ExecTitle01();
			break;
		case STATE.TITLE02:
			ExecTitle02();
			break;
		case STATE.GOTO_PREV:
			ExecGotoPrev();
			break;
		case STATE.SETUP_READY:
			ExecSetupReady();
			break;
		case STATE.SETUP_START00:
			ExecSetupStart00();
			break;
		case STATE.SETUP_START01:
			ExecSetupStart01();
			break;
		case STATE.SETUP_START02:
			ExecSetupStart02();
			break;
		case STATE.SETUP01:
			ExecSetup01();
			break;
		case STATE.SETUP02:
			ExecSetup02();
			break;
		case STATE.GAME_START_CHECK:
			ExecGameStartCheck();
			break;
		case STATE.SETUP_UNLOCK_DIALOG:
			ExecSetupUnLockDialog();
			break;
		case STATE.SETUP_UNLOCK_NO_MONEY_DIALOG:
			ExecSetUnLockNoMoney();
			break;
		case STATE.SETUP_SELECT_00:
			ExecSetupSelect00();
			break;
		case STATE.SETUP_SELECT_01:
			ExecSetupSelect01();
			break;
		case STATE.SETUP_SELECT_02:
			ExecSetupSelect02();
			break;
		case STATE.SETUP_SELECT_03:
			ExecSetupSelect03();
			break;
		case STATE.SETUP_LEVEL_00:
			ExecSetupLevel00();
			break;
		case STATE.SETUP_LEVEL_NO_MONEY_DIALOG:
			ExecSetLevelNoMoney();
			break;
		case STATE.CONFIG00:
			ExecConfig00();
			break;
		case STATE.CONFIG01:
			ExecConfig01();
			break;
		case STATE.CONFIG02:
			ExecConfig02();
			break;
		case STATE.INFO00:
			ExecInfo00();
			break;
		case STATE.INFO01:
			ExecInfo01();
			break;
		case STATE.SCORE00:
			ExecScore00();
			break;
		case STATE.SCORE01:
			ExecScore01();
			break;
		case STATE.SHOP00:
			ExecShop00();
			break;
		case STATE.SHOP01:
			ExecShop01();
			break;
		case STATE.SHOP02:
			ExecShop02();
			break;
		case STATE.STAGE_SELECT_00:
			ExecStageSelect00();
			break;
		case STATE.STAGE_SELECT_01:
			ExecStageSelect01();
			break;
		case STATE.STAGE_SELECT_02:
			ExecStageSelect02();
			break;
		case STATE.STAGE_SELECT_03:
			ExecStageSelect03();
			break;
		case STATE.STAGE_SELECT_04:
			ExecStageSelect04();
			break;
		case STATE.STAGE_SELECT_05:
			ExecStageSelect05();
			break;
		case STATE.STAGE_SELECT_06:
			ExecStageSelect06();
			break;
		case STATE.HELP00:
			ExecHelp00();
			break;
		case STATE.HELP01:
			ExecHelp01();
			break;
		case STATE.HELP02:
			ExecHelp02();
			break;

		case STATE.TUT_HELP00:
			ExecTutHelp00();
			break;
		case STATE.TUT_HELP01:
			ExecTutHelp01();
			break;
		case STATE.TUT_HELP02:
			ExecTutHelp02();
			break;
			
		case STATE.HELPPAGE00:
			ExecHelpPage00();
			break;
		case STATE.HELPPAGE01:
			ExecHelpPage01();
			break;
		case STATE.HELPPAGE02:
			ExecHelpPage02();
			break;
		case STATE.REQ_NEXT:
			ExecReqNext();
			break;
		case STATE.GAME_READY00:
			ExecGameReady00();
			break;
		case STATE.GAME_READY01:
			ExecGameReady01();
			break;
		case STATE.GAME_TUTORIAL00:
			ExecGameTutorial00();
			break;
		case STATE.GAME_TUTORIAL01:
			ExecGameTutorial01();
			break;
		case STATE.GAME_TUTORIAL02:
			ExecGameTutorial02();
			break;
		case STATE.GAME_TUTORIAL03:
			ExecGameTutorial03();
			break;
		case STATE.GAME_TUTORIAL04:
			ExecGameTutorial04();
			break;
		case STATE.GAME:
			ExecGame();
			break;
		case STATE.GAME_OVER:
			ExecGameOver();
			break;
		case STATE.RESULT00:
			ExecResult00();
			break;
		case STATE.RESULT01:
			ExecResult01();
			break;
		case STATE.RESULT02:
			ExecResult02();
			break;
		case STATE.RESULT03:
			ExecResult03();
			break;
		case STATE.RESULT04:
			ExecResult04();
			break;
		case STATE.RESULT05:
			ExecResult05();
			break;
		case STATE.RESULT_COUNT_UP:
			ExecResultCountUp();
			break;
		case STATE.RESULT_CLEAR_BONUS:
			ExecResultClearBonus();
			break;
		case STATE.RESULT_SCORE_BONUS:
			ExecResultHiscoreBonus();
			break;
		case STATE.RESULT_SCORE_BONUSWAIT:
			ExecResultHiscoreBonusWait();
			break;
		case STATE.RESULT_DROP_BONUSCHECK:
			ExecResultDropBonusCheck();
			break;
		case STATE.RESULT_DROP_BONUSWAIT:
			ExecResultDropBonusWait();
			break;
		case STATE.RESULT09:
			ExecResult09();
			break;
		case STATE.RESULT10:
			ExecResult10();
			break;
		case STATE.RESULT11:
			ExecResult11();
			break;
		case STATE.RESULT_TO_HANGAR:
			ExecResultToHangar();
			break;
		case STATE.RESULT13:
			ExecResult13();
			break;
		case STATE.RESULT_POEMCHECK00:
			ExecResultPoemCheck0();
			break;
		case STATE.RESULT_POEMCHECK01:
			ExecResultPoemCheck1();
			break;
		case STATE.RESULT_POEMCHECK02:
			ExecResultPoemCheck2();
			break;
		case STATE.RESULT_POEMWAIT00:
			ExecResultPoemWait0();
			break;
		case STATE.RESULT_POEMWAIT01:
			ExecResultPoemWait1();
			break;
		case STATE.RESULT_POEMWAIT02:
			ExecResultPoemWait2();
			break;
		case STATE.CLEAR:
			ExecClear();
			break;
		case STATE.REVIVAL_CHECK00:
			ExecRevival00();
			break;
		case STATE.REVIVAL_CHECK01:
			ExecRevival01();
			break;
		case STATE.REVIVAL_CHECK02:
			ExecRevival02();
			break;
		case STATE.MEDAL00:
			ExecMedal00();
			break;
		case STATE.MEDAL01:
			ExecMedal01();
			break;
		case STATE.NON_MEDAL00:
			ExecNonMedal00();
			break;
		case STATE.NON_MEDAL01:
			ExecNonMedal01();
			break;
		case STATE.NON_MEDAL02:
			ExecNonMedal02();
			break;
		case STATE.DIALOG_SELECT_HANGAR:
			ExecSelectHangar();
			break;
		case STATE.HUNGER00:
			ExecHunger00();
			break;
		case STATE.HUNGER01:
			ExecHunger01();
			break;
		case STATE.HUNGER02:
			ExecHunger02();
			break;
		case STATE.HUNGER_CANNONRESET:
			ExecHungerCannonReset();
			break;
		case STATE.HUNGER_PARTS00:
			ExecHungerParts00();
			break;
		case STATE.HUNGER_PARTS01:
			ExecHungerParts01();
			break;
		case STATE.HUNGER_PARTS02:
			ExecHungerParts02();
			break;
		case STATE.HUNGER_PARTS03:
			ExecHungerParts03();
			break;
		case STATE.SELECT_PARTS00:
			ExecSelectParts00();
			break;
		case STATE.SELECT_PARTS01:
			ExecSelectParts01();
			break;
		case STATE.SELECT_PARTS02:
			ExecSelectParts02();
			break;
		case STATE.SELECT_PARTS03:
			ExecSelectParts03();
			break;
		case STATE.HANGAR_LISTPARTS00:
			ExecListParts00();
			break;
		case STATE.HANGAR_LISTPARTS01:
			ExecListParts01();
			break;
		case STATE.HANGAR_LISTPARTS02:
			ExecListParts02();
			break;
		case STATE.HANGAR_LISTPARTS03:
			ExecListParts03();
			break;
		case STATE.HANGAR_LISTPARTS04:
			ExecListParts04();
			break;
		case STATE.HANGAR_LISTCANNON00:
			ExecListCannon00();
			break;
		case STATE.HANGAR_LISTCANNON01:
			ExecListCannon01();
			break;
		case STATE.HANGAR_LISTCANNON02:
			ExecListCannon02();
			break;
		case STATE.LAB00:
			ExecLab00();
			break;
		case STATE.LAB01:
			ExecLab01();
			break;
		case STATE.LAB02:
			ExecLab02();
			break;
		case STATE.LAB03:
			ExecLab03();
			break;
		case STATE.LABCANNON00:
			ExecLabCannon00();
			break;
		case STATE.LABCANNON01:
			ExecLabCannon01();
			break;
		case STATE.LABCANNON02:
			ExecLabCannon02();
			break;
		case STATE.BUY_MAT_CHECK:
			ExecBuyMaterialCheck();
			break;
		case STATE.BUY_MAT_FAILED:
			ExecBuyMaterialFailed();
			break;
		case STATE.DIALOG_CHECK:
			ExecDialogCheck00();
			break;
		case STATE.DEBUG:
			ExecDebug();
			break;
		}
		ExexDialog();
		CheckTutorial();
		
		// Button presses are cleared last, so the Exec step, the dialog handler and the tutorial
		// check all see the same presses, and only during this frame.
		GUIManager.ClearButtonPress();
	}

	/// <summary>
	/// LateUpdate runs after every Update. During play it recenters the UI camera and advances the
	/// timing counters once per rendered frame.
	/// </summary>
	void LateUpdate() {
		if (IsGame()) {
			setUICamera(0.0f);
		}
		// Converts frame time into 30 fps frame units. At 60 fps, a deltaTime of about 0.0167 s
		// gives about 0.5.
		GameMain.deltaFrameCount = Time.deltaTime * 30.0f;
		if (IsGame()) {
			GameMain.shotTiming++;
			GameMain.mainTiming++;
		}
	}

	static void setUICamera(float xp) {
		Vector3 pos = GameMain.uICameraObject.transform.position;
		// Only x changes; the camera keeps its y and z.
		pos.x = xp;
		GameMain.uICameraObject.transform.position = pos;
	}

	public int GetTypePrice(TYPE type) {
		// Scans the entries in order and returns the price of the first one whose type matches. If
		// no entry matches, it returns 0.
		for (int i = 0; i < TypePriceParam.Length; i++) {
			if (TypePriceParam[i].type == type) {
				return TypePriceParam[i].price;
			}
		}
		return 0;
	}

	public static void gameClear() {
		m_GameClearFlag = true;
	}

	void ExecInit() {
		// First launch only: seeds a fresh save with stage 0, stage 1 opened, 5 continues (the
		// current ContinueMax value), 3 bombs, no honey or tickets, one of each of four parts and
		// zero of five materials.
		if (Data.GetGameInitialize()) {
			// 初回起動時のデータ作成
			Data.SetLastTime(System.DateTime.Now);
			Data.SetStageNumber(0);
			Data.SetStageOpen(1, 1);
			Data.SetContinueCount(5);
			Data.SetBombCount(3);
			Data.SetHoneyCount(0);
			
			
			Data.SetRetryTicketCount(0);
			
			Data.SetPlayerPartPossess(0, 0, 0, 1);
			Data.SetPlayerPartPossess(1, 0, 0, 1);
			Data.SetPlayerPartPossess(2, 0, 0, 1);
			Data.SetPlayerPartPossess(3, 0, 0, 1);
			Data.SetMaterialCount(0,0);
			Data.SetMaterialCount(1,0);
			Data.SetMaterialCount(2,0);
			Data.SetMaterialCount(3,0);
			Data.SetMaterialCount(4,0);

			// Debug builds replace the tickets, honey and material counts with large values.
			if( Property.debugMax)
			{	
				Data.SetRetryTicketCount(99);
				
				Data.SetHoneyCount(1500);
				
				Data.SetMaterialCount(0,3);
				Data.SetMaterialCount(1,33);
				Data.SetMaterialCount(2,33);
				Data.SetMaterialCount(3,33);
				Data.SetMaterialCount(4,	33);

			
			}

			// Marks the save as initialised, so later launches skip the seeding above.
			Data.SetGameInitialize();
		}

		// デイリープレゼント更新
		Data.UpdateDailyPresentStatus();
		// コンティニュー回数最大時間内に回復
		Data.UpdateContinueCount(ContinueMinutes, ContinueMax);

		ReqState(STATE.INIT01);
	}

	void ExecInit01() {
		// タイトル画面へ
		if(Application.loadedLevelName != "danmaku") {
			m_PlayDemo = false;
			Property.stageDebug = true;
			GUIManager.SetActive(GUIManager.KIND.START, false);
			ReqState(STATE.GAME_READY00);
		} else {
			if (m_PlayDemo)
			{
				ReqState (STATE.DEMO_START);
			}
			else
			{
				ReqState (STATE.START);
			}
		}
	}

	void ExecDemoStart() {
		// The demo stage is stored so game setup loads that stage.
		m_StageNumber = DemoStageNumber;
		Data.SetStageNumber(m_StageNumber);
		
		// Shows the black panel while the demo stage is prepared in GAME_READY01.
		GUIManager.SetActive(GUIManager.KIND.CMN_BLACK_PANEL, true);
		
		ReqState(STATE.GAME_READY01);
	}
	
	void ExecDemoResult() {
		// GameMain keeps updating while the fade runs, and nothing else happens until the fade
		// ends.
		GameMain.Update ();
		
		if (GUIManager.IsFade ()) {
			return;
		}
		
		// After the fade, the demo stage is cleared, the demo is recorded in Data and the demo
		// flag is dropped. The next stage setup then starts from stage 0 rather than the demo
		// stage.
		GameMain.stageClear ();
		Data.SetFirstDemo ();
		
		m_PlayDemo = false;
		m_StageNumber = 0;
		
		GUIManager.SetActive(GUIManager.KIND.FACE, false);
		
		GUIManager.FadeIn();
		
		ReqState (STATE.START);
	}

	void ExecStart() {
		Native.SetProgressBar(false);
		
		// タイトルを初期化
		TitleLoad();
		
		GUIManager.SetActive(GUIManager.KIND.TITLE,	true);
		
		SoundMan.Stop (SoundMan.SOUND_KIND.BGM, 1);
		SoundMan.PlayBGM ("brg_bgm_ttl", 0.0f);
		
		ReqState(STATE.TITLE00);
	}

	void ExecTitle00() {
		GUIManager.TitleMoveLogo(true);
		ReqState(STATE.TITLE01);
	}

	void ExecTitle01() {
		// Waits each frame until the logo tween ends, then shows the press prompt and the buttons.
		if(GUIManager.IsTitleMoveLogo()) {
			return;
		}
		GUIManager.SetActive(GUIManager.KIND.START,		false);
		GUIManager.TitleMovePush(true);
		GUIManager.TitleMoveButton(true);
		ReqState(STATE.TITLE02);
	}

	void ExecTitle02() {
		// The first Fire1 press clears the player, fades out, loads the menu and switches to the
		// menu BGM. It then queues SETUP_START00 together with the title GUI kind.
		if( Input.GetButtonDown("Fire1") ) {
			PlayerClear();
			SoundMan.PlaySE("brg_se_ok");
			GUIManager.FadeOut();
			
			MenuLoad();
			
			SoundMan.Stop (SoundMan.SOUND_KIND.BGM, 1);
			SoundMan.PlayBGM ("brg_bgm_mnu", 3);
			
			ReqNextState(STATE.SETUP_START00, GUIManager.KIND.TITLE);
		}
	}

	void ExecGotoPrev() {
		
		// SETUP01 slides the setup UI back in before returning. SETUP_SELECT_02 restarts setup
		// from SETUP_START00. REVIVAL_CHECK00 and NON_MEDAL00 resume at the step after them rather
		// than the recorded one. Every other state is returned to as stored.
		if (m_PrevStartState == STATE.SETUP01)
		{
			GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.BRINGIN);
			ReqState(STATE.SETUP01);
		}
		else if (m_PrevStartState == STATE.SETUP_SELECT_02)
		{
			ReqState(STATE.SETUP_START00);
		}
		else if (m_PrevStartState == STATE.REVIVAL_CHECK00)
		{
			ReqState(STATE.REVIVAL_CHECK01);
		}
		else if (m_PrevStartState == STATE.NON_MEDAL00)
		{
			ReqState(STATE.NON_MEDAL01);
		}
		else
		{
			ReqState(m_PrevStartState);
		}
		
		// The return target is used once and then cleared.
		m_PrevStartState = STATE.NONE;
	}
	
	void ExecSetupReady() {
		SoundMan.Stop (SoundMan.SOUND_KIND.BGM, 1);
		SoundMan.PlayBGM ("brg_bgm_mnu");
		
		// Destroys the title GUI and releases its textures before the menu assets load.
		GUIManager.DestroyTitle();
		
		TitleRelease();
		
		MenuLoad();

		ReqState(STATE.SETUP_START00);
	}
	
	void ExecSetupStart00() {
		// プレイヤー機の初期化
		PlayerCannonLoad();
		
		ResultGunBarrelsClean();
		
		GUIManager.SetActive(GUIManager.KIND.BG,			true);
		GUIManager.SetActive(GUIManager.KIND.SETUP,			true);
		GUIManager.SetActive(GUIManager.KIND.SETUP_ACCOUNT,	false);
		

		
		GUIManager.CloseSetupType(m_SetupPlayer, m_SetupPlayerPreFix, Data.GetTypeLevel(m_PlayerType));
	
		GUIManager.CloseSetupClsBtn();
		

		
		GUIManager.UpdateHungerStrings();
		
		// Pauses the game while the setup menu is shown.
		GameMain.gamePause(default(Touch), Vector2.zero, true);
		GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.BRINGIN);
		
		m_PrevStartState = STATE.NONE;

		ReqState(STATE.SETUP_START01);
	}
	
	void ExecSetupStart01() {
		// Waits each frame until the setup-type tween finishes.
		if(GUIManager.IsMoveSetupType()) {
			return;
		}
		
		GUIManager.BackSetupTypeA();
		GUIManager.BackSetupTypeB();
		GUIManager.BackSetupTypeC();
		
		// A return from SHOP01 slides the setup panel in, while every other entry fades the screen
		// in.
		if(m_PrevStartState==STATE.SHOP01) {
			GUIManager.SetMoveUI(GUIManager.KIND.SETUP, TweenMover.STATE.BRINGIN);
		} else {
			GUIManager.FadeIn();
		}
		// Refreshes the stage, continue and honey figures from the saved data before the player
		// can interact.
		GUIManager.UpdateSetupString(Data.GetStageNumber(), Data.GetContinueCount(), Data.GetHoneyCount());
		
		GUIManager.SetActive(GUIManager.KIND.SETUP_ACCOUNT,	false);
		
		ReqState(STATE.SETUP01);
	}
	
	void ExecSetupStart02() {
		// An alternative entry to setup: it shows the account panel along with setup and goes
		// straight to SETUP_SELECT_02.
		GUIManager.DestroyTitle();
		
		GUIManager.SetActive(GUIManager.KIND.SETUP,			true);
		GUIManager.SetActive(GUIManager.KIND.SETUP_ACCOUNT,	true);
		
		GUIManager.FadeIn();
		
		m_PrevStartState = STATE.NONE;

		ReqState(STATE.SETUP_SELECT_02);
	}
	
	
	// ゲーム開始
	void ReqGameStart(STATE state) {
		// コンティニュー回数がある場合
		if (Data.GetContinueCount() > 0)
		{
			// The calling state is kept so ExecGotoPrev can return to it.
			m_PrevStartState = state;

			SoundMan.PlaySE("brg_se_ok");
			GUIManager.FadeOut();

			ReqState(STATE.SETUP02);
		}
		else
		{
			// キャンセル音を鳴らして終了
			SoundMan.PlaySE("brg_se_cancel");
		}
	}
	
	// ステージ選択へ
	void ReqStageSelectStart() {
		SoundMan.PlaySE("brg_se_ok");

		// 直前の状態を登録
		m_PrevStartState = m_State;
		
		ReqNextState(STATE.STAGE_SELECT_00, GUIManager.KIND.SETUP);
	}
	
	// system setting
	void ReqConfigStart() {
		SoundMan.PlaySE("brg_se_ok");

		// 直前の状態を登録
		m_PrevStartState = m_State;

		ReqNextState(STATE.CONFIG00, GUIManager.KIND.SETUP);
	}
	
	// Infomation
	void ReqInfoStart() {
		SoundMan.PlaySE("brg_se_ok");

		// 直前の状態を登録
		m_PrevStartState = m_State;
		
		ReqNextState(STATE.INFO00, GUIManager.KIND.SETUP);
	}
	
	// ショップ
	void ReqShopStart() {
		SoundMan.PlaySE("brg_se_ok");

		// 直前の状態を登録
		m_PrevStartState = m_State;

		ReqNextState(STATE.SHOP00, GUIManager.KIND.SETUP);
	}
	
	// ヘルプ
	void ReqHelpStart() {
		SoundMan.PlaySE("brg_se_ok");
		
		// 直前の状態を登録
		m_PrevStartState = m_State;
		
		ReqNextState(STATE.HELP00, GUIManager.KIND.SETUP);
	}
	
	// 復活用のメダル取得（確認ダイアログ表示）
	void ReqMedalStart() {
		// With a ticket and continues below the cap, this opens the recovery dialog. With no
		// continues, it opens the shop even if tickets are held. Otherwise it plays the cancel
		// sound. For example, with 2 tickets and 5 continues, only the cancel sound plays.
		if (Data.GetRetryTicketCount() > 0 && Data.GetContinueCount() < ContinueMax)
		{
			GUIManager.SetActiveBurrelCamera (false);
			SoundMan.PlaySE("brg_se_ok");
			
			// 直前の状態を登録
			m_PrevStartState = m_State;
			
			ReqDialog(GUIManager.DIALOG_KIND.RECOVERY_CHECK, string.Empty);
			ReqState(STATE.MEDAL00);
		}
		else if (Data.GetContinueCount() <= 0)
		{
			ReqShopStart();
		}
		else
		{
			SoundMan.PlaySE("brg_se_cancel");
		}
	}

	/// <summary>
	/// Sets up the two-button check dialog by storing the GUI kind to dismiss and the states each
	/// button leads to. If backState is left as NONE, the return target is the current state.
	/// </summary>
	void ReqDialogCheckStart(GUIManager.KIND dismissKind, STATE leftState, string leftString, STATE rightState, string rightString, STATE backState = STATE.NONE) {
		m_DismissKind	= dismissKind;							// 消去ページを登録
		m_SelectStateLeft	= leftState;						// 左側のボタンに設定するState
		m_SelectStateRight	= rightState;						// 右側のボタンに設定するState
		GUIManager.SetActive (GUIManager.KIND.GRAY_PLANE2, true);
		GUIManager.SetMoveUI(	GUIManager.KIND.DIALOG_CHECK, TweenMover.STATE.BRINGIN);
		GUIManager.UpdateDialogCheck(leftString, rightString);
		SoundMan.PlaySE("brg_se_ok");


		if (backState == STATE.NONE)
		{
			m_PrevStartState = m_State;
		}
		else
		{
			m_PrevStartState = backState;
		}

		ReqState(STATE.DIALOG_CHECK);
	}
	
	
	/// <summary>
	/// Undoes everything ReqDialogCheckStart stored, including the return target, and hides the
	/// gray backdrop.
	/// </summary>
	void ClearDialogCheck() {
		m_SelectStateLeft   = STATE.NONE;
		m_SelectStateRight  = STATE.NONE;
		m_PrevStartState		= STATE.NONE;
		m_DismissKind			= GUIManager.KIND.NONE;
		GUIManager.SetActive (GUIManager.KIND.GRAY_PLANE2, false);
	}
}
