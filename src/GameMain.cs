using UnityEngine;

/// <summary>
/// The game core: finds the cameras and the camera path, keeps the matrices between their spaces,
/// loads and clears a stage and drives the enemy, bullet and shot pools each frame.
/// Spaces: g is the play plane of the orthographic game camera, p the world of the perspective
/// camera on the camera path, u the world of the UI camera. A point taken through one of the
/// matrices must be divided by its w.
/// </summary>
public static class GameMain {
	// The boss gauge has three bars; Boss sheds a part at 2/3 and at 1/3 of its health.
	private const int BossBarNum = 3;

	// Pool prefabs, set by Main.Awake before Init.
	public static GameObject bullet;
	public static GameObject shot;
	public static GameObject lazer;

	// Scene objects (Init).
	public static GameObject cameraPathObject;
	public static Animation stageAnimation;
	public static GameObject gameCameraObject;
	public static GameObject persCameraObject;
	public static Camera persCamera;
	public static GameObject uICameraObject;
	public static Camera uICamera;
	public static Camera bossCamera;
	public static GameObject whiteOutPlane;
	// The model of a boss made from a prefab (Enemy sets it).
	public static GameObject bossInstantiate;
	private static Camera gameCamera;
	private static GameObject bossCameraObject;
	private static GameObject mapObject;

	public static Matrix4x4 g2pMatrix;
	public static Matrix4x4 p2gMatrix;
	public static Matrix4x4 u2gMatrix;
	public static Matrix4x4 g2uMatrix;

	// The stage being played, 1-based like Data.GetStageNumber, and its data.
	public static int stageNum = 0;
	public static StageDB stageDB = null;

	// The fighter fires by itself (attract demo, shot preview on the setup screen).
	public static bool demoMode = false;
	public static bool gamePauseFlag = false;
	// The player is firing (Player.LateUpdate).
	public static bool shooting = false;
	// A boss is in its death sequence (Boss).
	public static bool bossDeathNow = false;
	// Bullets and lasers are cleared with the enemy that fired them (killGeneration).
	public static bool useGeneration = true;

	// Frame step in 1/30 s units and frame counters (Main.LateUpdate).
	public static float deltaFrameCount = 0.0f;
	public static int mainTiming = 0;
	public static int shotTiming = 0;
	// Shot index of the chosen fighter type and level (Main.setPlayerFighterLevel).
	public static int shotNum = 0;

	// Counters kept by the managers, enemies and sprites.
	public static int enemyCount = 0;
	public static int killEnemys = 0;
	public static int bulletCount = 0;
	public static int shotCount = 0;
	public static int lazerCount = 0;

	// Ratios applied to the stage's enemies and their shooters.
	public static float hitpointRatio = 1.0f;
	public static float scorepointRatio = 1.0f;
	public static float honeyRatio = 1.0f;
	public static float bulletspeedRatio = 1.0f;
	public static float bossWayRatio = 1.0f;
	public static float bossSetRatio = 1.0f;
	// 1 or -1: enemy placements and paths mirrored in x, flipped in y.
	public static float mirror = 1.0f;
	public static float flip = 1.0f;

	// Drop part: picked up, its material id, the chance it appears and the kill that drops it.
	public static bool dropPart = false;
	public static int dropPartNum = 0;
	public static float dropPartProbability = 0.0f;
	public static int dropPartEnemy = 0;
	// Sprite of the dropped part, by MATERIAL_TYPE.
	public static string[] dropPartName = { "dropPartP", "dropPartW", "dropPartL", "dropPartC", "dropPartS" };

	// The boss on the gauge and the bars it has lost.
	private static Enemy boss = null;
	private static int bossBreak = 0;

	// Next demo loadout (PlayerFighter.SetDemoFighter wraps it).
	private static int demoFighterNum = 0;
	// Shot preview on the setup screen, and the play field's guard band it narrows.
	private static bool shotPreview = false;
	private static Rect playGuardBand;

	/// <summary>
	/// Main.Awake, after ParamState.init and GUIManager.Initialize.
	/// </summary>
	public static void Init() {
		cameraPathObject = GameObject.Find("/cameraPath");
		stageAnimation = cameraPathObject.animation;
		persCameraObject = GameObject.Find("/cameraPath/3D camera");
		persCamera = persCameraObject.camera;
		gameCameraObject = GameObject.Find("2D camera");
		gameCamera = gameCameraObject.camera;
		uICameraObject = GameObject.Find("game UICamera");
		uICamera = uICameraObject.camera;
		bossCameraObject = GameObject.Find("boss camera");
		bossCamera = bossCameraObject.camera;
		whiteOutPlane = GameObject.Find("whiteOutPlane");
		mapObject = GameObject.Find("/stage");

		bossCamera.enabled = false;
		whiteOutPlane.renderer.enabled = false;
		playGuardBand = ParamState.guardBand;

		GameObject parent = GameObject.Find("/main");
		EnemyManager.init();
		EffectManager.init();
		BulletManager.init(parent, bullet);
		ShotManager.init(parent, shot, lazer);

		// Player.Start reads p2g before it first calls UpdateMatrix.
		UpdateMatrix();
	}

	/// <summary>
	/// Rebuilds the matrices from the three cameras as they stand. Two spaces meet in clip space,
	/// which every camera maps onto the same screen.
	/// </summary>
	public static void UpdateMatrix() {
		Matrix4x4 g = gameCamera.projectionMatrix * gameCamera.worldToCameraMatrix;
		Matrix4x4 p = persCamera.projectionMatrix * persCamera.worldToCameraMatrix;
		Matrix4x4 u = uICamera.projectionMatrix * uICamera.worldToCameraMatrix;
		g2pMatrix = p.inverse * g;
		p2gMatrix = g.inverse * p;
		u2gMatrix = g.inverse * u;
		g2uMatrix = u.inverse * g;
	}

	public static void gameStart(int stage) {
		loadStage(stage);
	}

	/// <summary>
	/// The attract demo: the demo stage with the next demo loadout; the fighter fires by itself.
	/// </summary>
	public static void demoStart() {
		loadStage(Main.DemoStageNumber);
		demoMode = true;
		PlayerFighter.SetDemoFighter(demoFighterNum++);
	}

	private static void loadStage(int stage) {
		// A run left without stageClear (retire) is cleared first.
		if (stageDB != null) {
			stageClear();
		}
		stageNum = stage;
		demoMode = false;
		shotPreview = false;
		ParamState.guardBand = playGuardBand;

		// Counters and ratios start afresh.
		enemyCount = 0;
		killEnemys = 0;
		mainTiming = 0;
		shotTiming = 0;
		shooting = false;
		bossDeathNow = false;
		boss = null;
		bossBreak = 0;
		hitpointRatio = 1.0f;
		scorepointRatio = 1.0f;
		honeyRatio = 1.0f;
		bulletspeedRatio = 1.0f;
		bossWayRatio = 1.0f;
		bossSetRatio = 1.0f;
		mirror = 1.0f;
		flip = 1.0f;
		StageDB.gameSpeed = 1.0f;
		StageDB.enemyColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		EnemyManager.clear();
		BulletManager.clear();
		ShotManager.clear();

		// Stage data (the drop part is drawn from dropPartProbability), maps, boss map, models.
		Main.LoadBGM(stage);
		stageDB = StageDB.LoadDB(stage);
		stageDB.LoadMaps(mapObject);
		// The boss map is a backdrop around the boss camera.
		stageDB.LoadBMap(bossCameraObject, Vector3.zero);
		stageDB.LoadModel();

		persCamera.enabled = true;
		bossCamera.enabled = false;
		whiteOutPlane.renderer.enabled = false;

		setPlayerModelToGame();

		// The camera path runs "mapPath" from its start; it waits while the game is paused, and
		// the pose is sampled now so the first update sees the start.
		stageAnimation.Stop();
		stageAnimation.Play("mapPath");
		Util.pauseAnimations(cameraPathObject, gamePauseFlag);

		UpdateMatrix();
		Player.respawn();

		Main.PlayStageBGM(stage);
	}

	/// <summary>
	/// One game frame (Main.ExecGame, ExecDemoResult); nothing moves while paused.
	/// </summary>
	public static void Update() {
		if (gamePauseFlag || stageDB == null) {
			return;
		}
		UpdateMatrix();
		// Enemies and their bullets keep the pace of the camera path (StageDB.gameSpeed).
		float tp = deltaFrameCount * StageDB.gameSpeed;
		EnemyManager.update(tp);
		BulletManager.update(tp);
		ShotManager.update(deltaFrameCount);
		updateBoss();
	}

	/// <summary>
	/// Setup screen frame: the fighter on the UI fires while the shot preview is on.
	/// </summary>
	public static void UIUpdate() {
		UpdateMatrix();
		ShotManager.update(deltaFrameCount);
	}

	/// <summary>
	/// Clears the stage: pools, maps, boss map, enemy models and the stage BGM.
	/// </summary>
	public static void stageClear() {
		EnemyManager.clear();
		BulletManager.clear();
		ShotManager.clear();
		if (stageDB != null) {
			stageDB.ClearMaps();
			stageDB.ClearBMap();
			stageDB.ClearModel();
			Main.ReleaseBGM(stageNum);
			stageDB = null;
		}
		stageAnimation.Stop();
		persCamera.enabled = true;
		bossCamera.enabled = false;
		whiteOutPlane.renderer.enabled = false;
		demoMode = false;
		shooting = false;
		bossDeathNow = false;
		boss = null;
		bossBreak = 0;
	}

	/// <summary>
	/// Pauses or resumes the game. The touch and position are unused (callers pass empty ones).
	/// </summary>
	public static void gamePause(Touch touch, Vector2 pos, bool pause) {
		gamePauseFlag = pause;
		// The camera path and the fighter's animations stop and go with the game.
		Util.pauseAnimations(cameraPathObject, pause);
		if (stageDB != null) {
			if (!pause) {
				// Resuming sets every speed to 1; the path goes back to the stage's game speed.
				stageAnimation["mapPath"].speed = StageDB.gameSpeed;
			}
			Main.SetPlayerControl(!pause);
		}
	}

	public static bool getBossDeath() {
		return bossDeathNow;
	}

	/// <summary>
	/// Health left in one bar of the boss gauge; index -1 is the current bar. 0 without a boss.
	/// </summary>
	public static int getBossHealthCount(int index) {
		if (boss == null) {
			return 0;
		}
		int bar = (index < 0) ? bossBreak : index;
		float size = boss.healthMax / BossBarNum;
		float left = boss.healthCount - size * (BossBarNum - 1 - bar);
		if (left <= 0.0f) {
			return 0;
		}
		if (left > size) {
			left = size;
		}
		return Mathf.CeilToInt(left);
	}

	/// <summary>
	/// Size of one bar of the boss gauge; never 0, as the gauge divides by it.
	/// </summary>
	public static int getBossHealthCountMax(int index) {
		if (boss == null) {
			return 1;
		}
		int size = Mathf.CeilToInt(boss.healthMax / BossBarNum);
		return (size > 0) ? size : 1;
	}

	/// <summary>
	/// The setup screen's player panel, in screen pixels: the fighter there fires by itself and
	/// its shots end at the panel's edges.
	/// </summary>
	public static void setPlayerShotRect(Rect rect) {
		Vector3 p1 = gameCamera.ScreenToWorldPoint(new Vector3(rect.xMin, rect.yMin, 0.0f));
		Vector3 p2 = gameCamera.ScreenToWorldPoint(new Vector3(rect.xMax, rect.yMax, 0.0f));
		ParamState.guardBand.Set(Mathf.Min(p1.x, p2.x), Mathf.Min(p1.y, p2.y), Mathf.Abs(p2.x - p1.x), Mathf.Abs(p2.y - p1.y));
		shotPreview = true;
		demoMode = true;
	}

	/// <summary>
	/// Ends the shot preview (callers pass an empty rect). Also called by GUIManager.Initialize
	/// before Init, when there is no preview.
	/// </summary>
	public static void clearPlayerShotRect(Rect rect) {
		if (!shotPreview) {
			return;
		}
		shotPreview = false;
		demoMode = false;
		ShotManager.clear();
		ParamState.guardBand = playGuardBand;
	}

	/// <summary>
	/// Shows the fighter model at a locator of the UI; its barrels then fire through u2g.
	/// </summary>
	public static void setPlayerModelToLocater(GUIManager.PLAYER_LOCATOR locator) {
		GameObject loc = GUIManager.GetPlayerLocator(locator);
		GameObject model = Player.playerFighterModel;
		if (loc == null || model == null) {
			return;
		}
		if (model.transform.parent != loc.transform) {
			model.transform.parent = loc.transform;
			Util.clearTransform(model);
		}
		PlayerFighter.guiMode = true;
	}

	// The fighter model goes back under the player's fighter on the camera path, shown again: a
	// menu screen hidden while it stood at the screen's locator has hidden it too.
	private static void setPlayerModelToGame() {
		GameObject model = Player.playerFighterModel;
		if (model.transform.parent != Player.playerFighter.transform) {
			model.transform.parent = Player.playerFighter.transform;
			Util.clearTransform(model);
		}
		model.SetActiveRecursively(true);
		PlayerFighter.guiMode = false;
	}

	// Opens the gauge when a boss appears and reports each bar it loses.
	private static void updateBoss() {
		if (boss == null || boss.healthCount <= 0.0f) {
			foreach (IEnemy e in EnemyManager.enemys) {
				Enemy en = e as Enemy;
				if (en != null && en != boss && en.isBoss() && en.healthCount > 0.0f) {
					boss = en;
					bossBreak = 0;
					GUIManager.OpenBossGauge(Mathf.CeilToInt(boss.healthMax));
					break;
				}
			}
			if (boss == null) {
				return;
			}
		}
		// Same thresholds as Boss.onDamage.
		int breaks = 0;
		if (boss.healthCount < boss.healthMax * 1 / 3) {
			breaks = 2;
		} else if (boss.healthCount < boss.healthMax * 2 / 3) {
			breaks = 1;
		}
		while (bossBreak < breaks) {
			bossBreak++;
			Main.ReqBossBreak();
		}
	}
}
