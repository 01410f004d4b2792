/*
 * Turns a scene of tagged objects into a serialized stage and plays it back. CreateDB snapshots
 * map pieces, the boss map piece, controllers, enemies and bosses into plain part objects sorted
 * by z, and SaveDB writes them with BinaryFormatter under Resources/Stage. LoadDB reads a stage
 * back, resets the static spawn and generation counters and rolls which enemy index drops a part.
 * LoadMaps instantiates the pieces and adds the "mapPath" clip, whose end points set the boss
 * thresholds. UpdateStageDB then, on each call, drives the boss transition and spawns every part
 * the camera path object has passed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// StageDB
/// </summary>
[Serializable]
public class StageDB
{
	/// <summary>
	/// ボスマップ
	/// </summary>
	[NonSerialized]
	public static BossMap bossMap;
	/// <summary>
	/// ボスマップのオブジェクト
	/// </summary>
	[NonSerialized]
	public static GameObject bossMapObject;
	/// <summary>
	/// マップ配置部分
	/// </summary>
	private List<MapParts> mapParts;
	/// <summary>
	/// ボスマップ部分
	/// </summary>
	private MapParts bMapPart;
	/// <summary>
	/// ボスの数
	/// </summary>
	public int bossNum;
	/// <summary>
	/// 敵の数
	/// </summary>
	public int enemyNum;
	/// <summary>
	/// 敵・制御パーツ
	/// </summary>
	private List<ObjectParts> objectParts;
	/// <summary>
	/// dropPartを落とす敵
	/// </summary>
	[NonSerialized]
	private int dropPartEnemy;
	/// <summary>
	/// 敵の親オブジェクト
	/// </summary>
	[NonSerialized]
	public static GameObject enemy;

	/// <summary>
	/// 敵を生成し始めるオフセット
	/// </summary>
	[NonSerialized]
	private static readonly float GenerateOffset = 150.0f;
	/// <summary>
	/// 敵を生成している中を示す変数
	/// </summary>
	[NonSerialized]
	private static int genEnemyIndex = 0;

	/// <summary>
	/// マップ終点
	/// </summary>
	[NonSerialized]
	private static float mapEndZ = 0.0f;
	/// <summary>
	/// ボスマップ出現場所
	/// </summary>
	[NonSerialized]
	private static float mapBossZ = 0.0f;

	/// <summary>
	/// ゲームスピード
	/// </summary>
	[NonSerialized]
	public static float gameSpeed = 1.0f;
	/// <summary>
	/// ボスのHP
	/// </summary>
	[NonSerialized]
	public static float bossHealth = 1.0f;
	/// <summary>
	/// Enemyの色
	/// </summary>
	[NonSerialized]
	public static Color enemyColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	/// <summary>
	/// 弾などを生成したインデックス番号ー＞弾幕を判別するのに使う
	/// </summary>
	[NonSerialized]
	private static int generation;

	/// <summary>
	/// Needs a stage scene open: the scene is snapshotted, written to a file named after the loaded
	/// level, and only then is the enemy parent looked up.
	/// </summary>
	public StageDB()
	{
		this.CreateDB();

		this.SaveDB(Application.loadedLevelName);

		enemy = GameObject.Find("/main/enemy");
	}

	/// <summary>
	/// 次の子を取る
	/// </summary>
	/// <returns>The generation.</returns>
	public static int getGeneration()
	{
		// Post-increment: the first call after a reset returns 0, the next 1, and so on; LoadDB
		// and ClearScene reset the counter.
		return generation++;
	}

	/// <summary>
	/// シーンを破棄する
	/// </summary>
	public static void ClearScene()
	{
		// Resetting both counters means the next UpdateStageDB spawns from the first part again.
		// Destroy takes effect at the end of the frame, so the objects found below still exist
		// until then.
		genEnemyIndex = 0;
		generation = 0;
		// MapObjectを破棄
		GameObject[] objects = GameObject.FindGameObjectsWithTag("MapParts");
		int count = objects.Length;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Object.Destroy(objects[i]);
		}
		// BMapObjectを破棄
		objects = GameObject.FindGameObjectsWithTag("BMapParts");
		count = objects.Length;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Object.Destroy(objects[i]);
		}
		// MapControllerを破棄
		objects = GameObject.FindGameObjectsWithTag("MapController");
		count = objects.Length;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Object.Destroy(objects[i]);
		}
		// EnemyObjectを破棄
		objects = GameObject.FindGameObjectsWithTag("EnemyParts");
		count = objects.Length;
		for (int i = 0; i < count; i++)
		{
			UnityEngine.Object.Destroy(objects[i]);
		}
	}

	/// <summary>
	/// マップ配置部ロード
	/// </summary>
	/// <param name="mapData">マップ配置部分</param>
	private void LoadMap(GameObject obj, MapParts mapData)
	{
		// The stored euler angles rebuild the rotation; the prefab is loaded by name from
		// Resources/Map, so part names must match prefab names, and the instance is kept in
		// mapData.map for Clear.
		Quaternion temp = Quaternion.identity;
		temp.eulerAngles = new Vector3(mapData.angX, mapData.angY, mapData.angZ);
		mapData.map = UnityEngine.Object.Instantiate(Resources.Load("Map/"+ mapData.name) as GameObject, new Vector3(mapData.posX, mapData.posY, mapData.posZ), temp) as GameObject;
		mapData.map.transform.parent = obj.transform;
	}

	/// <summary>
	/// ボスマップ部分ロード
	/// </summary>
	/// <param name="obj">生成先</param>
	/// <param name="loc">相対位置</param>
	public void LoadBMap(GameObject obj, Vector3 loc)
	{
		LoadMap(obj, this.bMapPart);
		// LoadMap first places the piece at its saved world position; this then overrides it with
		// loc relative to obj. The statics set next are what UpdateStageDB uses for the boss fade.
		this.bMapPart.map.transform.localPosition = loc;

		bossMapObject = this.bMapPart.map;
		bossMap = this.bMapPart.map.GetComponent<BossMap>();
	}

	/// <summary>
	/// マップ配置部分ロード
	/// </summary>
	/// <param name="obj">生成先</param>
	public void LoadMaps(GameObject obj)
	{
		// mapParts is in ascending z from CreateDB, and the indexes below rely on that order and
		// on at least three pieces.
		foreach (MapParts part in this.mapParts)
		{
			this.LoadMap(obj, part);
		}
		//アニメーションクリップ
		float time = (this.mapParts.Count - 2) * ParamState.mapPerTime;
		// Example: six pieces with mapPerTime 10 give time 40; if pieces 3 and 4 sit at z 400 and
		// 500, mapEndZ is 500 and mapBossZ is 450. The last piece lies beyond the path.
		mapEndZ = this.mapParts[this.mapParts.Count - 2].posZ;
		mapBossZ = (this.mapParts[this.mapParts.Count - 2].posZ + this.mapParts[this.mapParts.Count - 3].posZ) / 2.0f;

		// z goes linearly from 0 at time 0 to mapEndZ at time, while the second curve holds y at
		// 100 for the whole clip.
		AnimationCurve apath = AnimationCurve.Linear(0.0f, 0.0f, time, mapEndZ);
		AnimationClip mapclip = new AnimationClip();
		mapclip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", apath);
		// 高さ調整(ボスが大きいときは海を低くしないと気持ち悪い)
		apath = AnimationCurve.Linear(0.0f, 100.0f, time, 100.0f);
		mapclip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", apath);
		// This clip name is what ControllerParts.MakeParts looks up to change playback speed.
		GameMain.stageAnimation.AddClip(mapclip, "mapPath");
	}

	/// <summary>
	/// マップ配置部分クリア
	/// </summary>
	public void ClearMaps()
	{
		// Only instances are destroyed; mapParts is null afterwards, so LoadMaps on this object
		// would need a freshly loaded DB.
		foreach (MapParts part in this.mapParts)
		{
			part.Clear();
		}
		this.mapParts = null;
	}

	/// <summary>
	/// ボスマップ部分クリア
	/// </summary>
	public void ClearBMap()
	{
		// bMapPart itself stays, so LoadBMap can instantiate it again; clearing the static bossMap
		// makes UpdateStageDB skip its alpha and rotation changes.
		this.bMapPart.Clear();

		bossMap = null;
	}

	/// <summary>
	/// モデル部のロード
	/// </summary>
	public void LoadModel()
	{
		// Controller parts inherit the empty LoadParts; enemy and boss parts load their model by
		// name.
		foreach (ObjectParts part in this.objectParts)
		{
			part.LoadParts();
		}
	}

	/// <summary>
	/// モデル部のクリア
	/// </summary>
	public void ClearModel()
	{
		EnemyManager.clearModel();
	}

	/// <summary>
	/// ステージ読み込み
	/// </summary>
	/// <param name="stageNum">ステージ番号</param>
	/// <returns>読み込んだステージデータ</returns>
	public static StageDB LoadDB(int stageNum)
	{
		// StageDB.enemy is static and EnemyParts.MakeParts parents new creatures to it, so it is
		// refreshed on every load.
		enemy = GameObject.Find("/main/enemy");

		// D3 pads to three digits: stage 7 reads Resources/Stage/stage007.
		string stageFile = "stage" + stageNum.ToString("D3");
		TextAsset version1File = Resources.Load("Stage/" + stageFile) as TextAsset;
		if (version1File != null)
		{
			BinaryFormatter f = new BinaryFormatter();
			using (MemoryStream st = new MemoryStream(version1File.bytes))
			{
				// This overload does not catch, so a deserialization failure reaches the caller,
				// unlike LoadDB(string).
				StageDB db = f.Deserialize(st) as StageDB;
				// 静的変数の初期化
				genEnemyIndex = 0;
				// Counters restart at 0 for this stage. A drop then happens only when the
				// probability is above 0 and the roll is at most it; Random.Range with ints
				// excludes the upper bound, so the index is 0 to enemyNum - 1.
				generation = 0;
				
				// dropPart取得イベント
				if(GameMain.dropPartProbability > 0.0f && UnityEngine.Random.value <= GameMain.dropPartProbability)
				{
					// enemy
					db.dropPartEnemy = UnityEngine.Random.Range(0, db.enemyNum);
					GameMain.dropPartEnemy = db.dropPartEnemy;
				}
				else
				{
					// 出現しない
					db.dropPartEnemy = 1000000;
					// GameMain gets the same no-drop value as the DB so both agree.
					GameMain.dropPartEnemy = 1000000;
				}
				return db;
			}
		}
		else
		{
			//個別に名前の設定されたパーツがない場合は通常のステージデータを全体の進行度で設定にしたがって利用する.
			int read_sn = (stageNum - 1) % 10 + 1;
			stageFile = "stageX" + read_sn.ToString("D2");
			return LoadDB(stageFile);
		}		
	}

	/// <summary>
	/// ステージデータのロード
	/// </summary>
	/// <param name="stageName">ステージ名</param>
	/// <returns>検索したステージデータ</returns>
	public static StageDB LoadDB(string stageName)
	{
		enemy = GameObject.Find("/main/enemy");
		// Any failure, including a missing asset leaving version1File null or a wrong type in the
		// cast, is caught and turns into a null return.
		try
		{
			BinaryFormatter f = new BinaryFormatter();
			TextAsset version1File = Resources.Load("Stage/" + stageName) as TextAsset;
			StageDB load;
			using (MemoryStream st = new MemoryStream(version1File.bytes))
			{
				// SerializeしたStageDBへデシリアライズ
				load = (StageDB)f.Deserialize(st);
			}
			// 静的変数の初期化
			genEnemyIndex = 0;
			// Same reset and drop roll as LoadDB(int), so both entry points leave GameMain in the
			// same state.
			generation = 0;
			// dropPart取得イベント
			if(GameMain.dropPartProbability > 0.0f && UnityEngine.Random.value <= GameMain.dropPartProbability)
			{
				// enemy
				load.dropPartEnemy = UnityEngine.Random.Range(0, load.enemyNum);
				GameMain.dropPartEnemy = load.dropPartEnemy;
			}
			else
			{
				// 出現しない
				load.dropPartEnemy = 1000000;
				GameMain.dropPartEnemy = 1000000;
			}
			return load;
		}
		catch(Exception) {}

		return null;
	}

	/// <summary>
	///　ステージデータの更新
	/// </summary>
	public void UpdateStageDB()
	{
        // カメラの位置を更新
        Transform camTransform = GameMain.cameraPathObject.transform;
        // 上昇時はいったん終了する
        if (GameMain.demoMode)
        {
            // Once the camera path passes z 60 in demo mode, the demo ends and gameClear runs
            // once, since demoMode is cleared first.
            if (camTransform.position.z > 60.0f)
            {
                GameMain.demoMode = false;
                Main.gameClear();
            }
        }
       
        // ボスマップ突入演出
		// ボスの時かどうかを確認
		if (camTransform.position.z > mapBossZ)
		{
			// 最後のパーツに達したか
			if (camTransform.position.z >= mapEndZ)
			{
				// 2Dカメラも切り替えて、Fadeで移行する
				if (GameMain.persCamera.enabled)
				{
					// The boss section spans mapBossZ to mapEndZ. Past its end, checking enabled
					// makes this a one-time switch: the perspective camera is turned off and the
					// boss map set to alpha 1.
					GameMain.persCamera.enabled = false;
					if (bossMap != null)
					{
						bossMap.SetAlpha(1.0f);
					}
				}
			}
			else
			{
				// マップ回転を始めさせる
				if (!GameMain.bossCamera.enabled)
				{
					// 3Dカメラ移行準備
					GameMain.bossCamera.enabled = true;
					// Reached once per entry, because bossCamera.enabled was still false: the
					// current BGM stops with a 2.0 argument, the other track starts, and the boss
					// map begins rotating.
					SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 2.0f);
					SoundMan.PlayBGM("brg_bgm_alt", 1.0f, 0.5f);
					if (bossMap != null)
					{
						bossMap.rotation = true;
						bossMap.rotSpeed = 0.1f;
					}
				}
				// マップのアルファ値を変更する
				// マップ丁度50%で境界
				float sinVal = (camTransform.position.z - mapBossZ ) / (mapEndZ - mapBossZ);
				sinVal = sinVal * sinVal * sinVal * 147.65486f + Mathf.PI;
				// The cubic makes the angle grow slowly near the start and fast near the end; the
				// cosine maps it into 0..1, e.g. t 0 gives cos(π)/2 + 0.5 = 0.
				sinVal = Mathf.Cos(sinVal) / 2.0f + 0.5f;
				if (bossMap != null)
				{
					bossMap.SetAlpha(sinVal);
				}
			}
		}

		// 敵を生成していく 必要になったら生成する
		while (genEnemyIndex < this.objectParts.Count)
		{
			// objectParts is sorted by posZ, so the loop stops at the first part still ahead and
			// may spawn several on one call. Enemy posZ is already 150 less than the placed z: an
			// enemy placed at 500 spawns once the camera passes 350.
			ObjectParts parts = this.objectParts[genEnemyIndex];
			if (parts.posZ < camTransform.position.z)
			{
				parts.MakeParts(this);
				genEnemyIndex++;
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// Controllerの分解
	/// </summary>
	/// <param name="controller">対象となるController</param>
	private void CreateController(GameObject controller)
	{
		MapController ct = controller.GetComponent<MapController>();
		// Only z and the speed and color settings are kept from the MapController.
		ControllerParts parts = new ControllerParts(ct);
		this.objectParts.Add(parts);
	}

	/// <summary>
	/// Enemyを分解
	/// </summary>
	/// <param name="enemy">対象となるEnemy</param>
	private void CreateEnemy(GameObject enemy)
	{
		DanmakuPath enemyPath = enemy.GetComponent<DanmakuPath>();
		// CalculateGenPosition supplies position in xyz and angle in w; the EnemyParts constructor
		// shifts z back by GenerateOffset.
		EnemyParts parts = new EnemyParts(enemy.name, enemyPath.enemyModel, enemyPath.enemySpriteInfo, enemyPath.hasGeneration, enemyPath.hasLazerShooter, enemyPath.healthCount, enemyPath.point, enemyPath.honeyPoint, enemyPath.defaultSpeed, enemyPath.waveWide, enemyPath.waveDelta, enemyPath.waveOffset, enemyPath.tilt, enemyPath.scale.x, enemyPath.scale.y, enemyPath.speed, enemyPath.pathData, enemyPath.CalculateGenPosition());
		this.objectParts.Add(parts);
		if (enemyPath.shotCount > 0 && parts != null)
		{
			List<BulletParts> bullets = new List<BulletParts>();
			
			foreach (ShotData shotDat in enemyPath.shotData)
			{
				// Only the first bullet of a shot waits, scaled by the path speed: elapsedTime 2
				// at speed 4 gives 0.5; the rest of the shot gets 0.
				float wait = shotDat.elapsedTime / enemyPath.speed;
				// Bullet i of a shot takes template i of the named entry in DanmakuPath.bullets,
				// so a shot may not list more bullets than that entry has templates.
				List<BulletData> bulletDatList = DanmakuPath.bullets[shotDat.bulletName].bulletdata;
				int index = 0;
				foreach (BulletInfo bullet in shotDat.bullet)
				{
					BulletParts b = new BulletParts();
					b.elapsedTime = wait;
					wait = 0.0f;
					b.bulletInfoName = bullet.bulletInfoName;
					// The template is copied first, then reflectBulletData overwrites only the
					// flagged fields.
					b.bulletData.Copy(bulletDatList[index++]);
					reflectBulletData(b, bullet);
					bullets.Add(b);
				}
			}
			parts.bulletParts = bullets.ToArray();
		}
	}

	/// <summary>
	/// Bossを分解
	/// </summary>
	/// <param name="boss">対象となるBoss</param>
	private void CreateBoss(GameObject boss)
	{
		DanmakuPath bossPath = boss.GetComponent<DanmakuPath>();
		// Same breakdown as CreateEnemy; the only difference is BossParts, which marks the part as
		// Boss so MakeParts creates a Boss.
		BossParts parts = new BossParts(boss.name, bossPath.enemyModel, bossPath.enemySpriteInfo, bossPath.hasGeneration, bossPath.hasLazerShooter, bossPath.healthCount, bossPath.point, bossPath.honeyPoint, bossPath.defaultSpeed, bossPath.waveWide, bossPath.waveDelta, bossPath.waveOffset, bossPath.tilt, bossPath.scale.x, bossPath.scale.y, bossPath.speed, bossPath.pathData, bossPath.CalculateGenPosition());
		this.objectParts.Add(parts);
		if (bossPath.shotCount > 0 && parts != null)
		{
			List<BulletParts> bullets = new List<BulletParts>();
			foreach (ShotData shotDat in bossPath.shotData)
			{
				float wait = shotDat.elapsedTime / bossPath.speed;
				List<BulletData> bulletDatList = DanmakuPath.bullets[shotDat.bulletName].bulletdata;
				int index = 0;
				foreach (BulletInfo bullet in shotDat.bullet)
				{
					BulletParts b = new BulletParts();
					b.elapsedTime = wait;
					wait = 0.0f;
					b.bulletInfoName = bullet.bulletInfoName;
					b.bulletData.Copy(bulletDatList[index++]);
					reflectBulletData(b, bullet);
					bullets.Add(b);
				}
			}
			parts.bulletParts = bullets.ToArray();
		}
	}

	/// <summary>
	/// DataBaseの作成
	/// </summary>
	public void CreateDB()
	{
		// マップ部分をzで整列
		this.mapParts = new List<MapParts>();
		// Only world position and euler angles are kept per piece. FindGameObjectsWithTag order is
		// arbitrary, hence the sort; Math.Sign turns the float difference into -1, 0 or 1, and
		// List.Sort is unstable, so pieces with equal z may come out in any order.
		GameObject[] obs = GameObject.FindGameObjectsWithTag("MapParts");
		foreach (GameObject mp in obs)
		{
			this.mapParts.Add(new MapParts(mp.name, mp.transform.position, mp.transform.eulerAngles));
		}
		// ボスマップは特別扱い
		GameObject ob = GameObject.FindGameObjectWithTag("BMapParts");
		// FindGameObjectWithTag takes a single BMapParts object, so the scene must contain one.
		this.bMapPart = new MapParts(ob.name, ob.transform.position, ob.transform.eulerAngles);
		// zでsort
		this.mapParts.Sort((MapParts x, MapParts y) => 	{return Math.Sign(x.posZ - y.posZ);});
		// 敵以外（制御系）
		this.objectParts = new List<ObjectParts>();
		// Controllers, enemies and bosses go into one list that is sorted by z at the end, so
		// UpdateStageDB spawns them interleaved in z order.
		foreach (GameObject controllerObject in GameObject.FindGameObjectsWithTag("MapController"))
		{
			this.CreateController(controllerObject);
		}
		// 敵
		foreach (GameObject enemyObject in GameObject.FindGameObjectsWithTag("EnemyParts"))
		{
			// enemyNum counts enemies only, bosses excluded; LoadDB uses it as the range for the
			// drop roll.
			this.enemyNum++;
			this.CreateEnemy(enemyObject);
		}
		// ボス
		this.bossNum = 0;
		foreach (GameObject bossObject in GameObject.FindGameObjectsWithTag("BossParts"))
		{
			this.bossNum++;
			this.CreateBoss(bossObject);
		}
		// zでsort
		this.objectParts.Sort((ObjectParts x, ObjectParts y) => { return Math.Sign(x.posZ - y.posZ); });
	}

	/// <summary>
	/// BulletDataのリフレクション
	/// </summary>
	/// <param name="bU">bU</param>
	/// <param name="bI">bI</param>
	private void reflectBulletData(BulletParts bU, BulletInfo bI)
	{
		BulletParam bulletParam = bI.bulletParam;
		BulletData bulletDataCopy = bI.bulletDataCopy;

		// Each set bit in bulletParam copies one field from bI.bulletDataCopy; with only speed and
		// cycleWait set, those two change and the others keep the template values.
		if((bulletParam & BulletParam.firstPosition) != 0)
		{
			bU.bulletData.firstPosition = bulletDataCopy.firstPosition;
		}
		if((bulletParam & BulletParam.lookForward) != 0)
		{
			bU.bulletData.lookForward = bulletDataCopy.lookForward;
		}
		if((bulletParam & BulletParam.periodicAngle) != 0)
		{
			bU.bulletData.periodicAngle = bulletDataCopy.periodicAngle;
		}
		if((bulletParam & BulletParam.angle) != 0)
		{
			bU.bulletData.angle = bulletDataCopy.angle;
		}
		if((bulletParam & BulletParam.angleRange) != 0)
		{
			bU.bulletData.angleRange = bulletDataCopy.angleRange;
		}
		if((bulletParam & BulletParam.angleVariate) != 0)
		{
			bU.bulletData.angleVariate = bulletDataCopy.angleVariate;
		}
		if((bulletParam & BulletParam.speed) != 0)
		{
			bU.bulletData.speed = bulletDataCopy.speed;
		}
		if((bulletParam & BulletParam.speedVariate) != 0)
		{
			bU.bulletData.speedVariate = bulletDataCopy.speedVariate;
		}
		if((bulletParam & BulletParam.setSpeedVariate) != 0)
		{
			bU.bulletData.setSpeedVariate = bulletDataCopy.setSpeedVariate;
		}
		if((bulletParam & BulletParam.firstWait) != 0)
		{
			bU.bulletData.firstWait = bulletDataCopy.firstWait;
		}
		if((bulletParam & BulletParam.cycleWait) != 0)
		{
			bU.bulletData.cycleWait = bulletDataCopy.cycleWait;
		}
		if((bulletParam & BulletParam.waveWait) != 0)
		{
			bU.bulletData.waveWait = bulletDataCopy.waveWait;
		}
		if((bulletParam & BulletParam.rangeCount) != 0)
		{
			bU.bulletData.rangeCount = bulletDataCopy.rangeCount;
		}
		if((bulletParam & BulletParam.setCount) != 0)
		{
			bU.bulletData.setCount = bulletDataCopy.setCount;
		}
		if((bulletParam & BulletParam.cycleCount) != 0)
		{
			bU.bulletData.cycleCount = bulletDataCopy.cycleCount;
		}
		if((bulletParam & BulletParam.waveCount) != 0)
		{
			bU.bulletData.waveCount = bulletDataCopy.waveCount;
		}
	}
  
	/// <summary>
	/// SaveToBinaryFile
	/// </summary>
	/// <param name="path">ステージDBのパス</param>
	private void SaveToBinaryFile(string path)
	{
		// 上書き保存前に削除
		File.Delete(path);

		// シリアライズするデータを受け取り先File指定、開きモードCreate
		FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
		// BinaryFormatterクラス
		BinaryFormatter bf = new BinaryFormatter();

		//  ファイルにデータを書き込み = シリアライズ
		bf.Serialize(fileStream, this);

		// ファイルクローズ
		fileStream.Close();
	}

	/// <summary>
	/// ステージのセーブ
	/// </summary>
	/// <param name="stageName">ステージ名</param>
	public void SaveDB(string stageName)
	{
		// 保存するファイル名
		string fileName = stageName + ".bytes";

		// 保存する場所を指定 Unityからのパス指定
		string basePath = Application.dataPath + "/Resources/Stage/";
		// A level named stage001 is written to Resources/Stage/stage001.bytes under
		// Application.dataPath, which LoadDB later reads as the TextAsset Stage/stage001.
		this.SaveToBinaryFile(basePath + fileName);
	}

	/// <summary>
	/// MapPartsのみ
	/// </summary>
	[Serializable]
	public class MapParts
	{
		/// <summary>
		/// パーツ名
		/// </summary>
		public string name;
		/// <summary>
		/// 位置X
		/// </summary>
		public float posX;
		/// <summary>
		/// 位置Y
		/// </summary>
		public float posY;
		/// <summary>
		/// 位置Z
		/// </summary>
		public float posZ;
		/// <summary>
		/// 角度X
		/// </summary>
		public float angX;
		/// <summary>
		/// 角度Y
		/// </summary>
		public float angY;
		/// <summary>
		/// 角度Z
		/// </summary>
		public float angZ;
		/// <summary>
		/// Mapのインスタンス
		/// </summary>
		[NonSerialized]
		public GameObject map;

		/// <summary>
		/// MapPartsコンストラクタ
		/// </summary>
		/// <param name="name">パーツ名</param>
		/// <param name="pos">位置</param>
		/// <param name="ang">角度</param>
		public MapParts(string name, Vector3 pos, Vector3 ang)
		{
			// Position and angles are kept as separate floats; LoadMap rebuilds the vector and
			// rotation from them.
			this.name = name;
			this.posX = pos.x;
			this.posY = pos.y;
			this.posZ = pos.z;
			this.angX = ang.x;
			this.angY = ang.y;
			this.angZ = ang.z;
		}

		/// <summary>
		/// 消去処理
		/// </summary>
		public void Clear()
		{
			// map exists only after LoadMap, so a second Clear does nothing.
			if (this.map != null) 
			{
				UnityEngine.Object.Destroy(this.map);
				this.map = null;
				return;
			}
			return ;
		}
	}

	/// <summary>
	/// ObjectPartsタイプ
	/// </summary>
	public enum PartsType
	{
		// 敵
		Enemy,
		// ボス
		Boss,
		// 制御パーツ
		Controller,
	}

	/// <summary>
	/// サイズ削減のためBulletParamで指定されたBulletDataの値のみ保持
	/// </summary>
	[Serializable]
	public class BulletParts
	{
		// 経過時間
		public float elapsedTime = 1.0f;
		// 弾の種類
		public string bulletInfoName = string.Empty;
		// 弾のデータ参照
		public BulletData bulletData = new BulletData();
	}
  
	/// <summary>
	/// 各種Partsのスーパー
	/// </summary>
	[Serializable]
	public class ObjectParts
	{
		/// <summary>
		/// PartsType ゲーム再生中に利用するような
		/// EnemyPartsTypeの値
		/// </summary>
		public PartsType partsType;
		/// <summary>
		/// posZ
		/// </summary>
		public float posZ;

		public ObjectParts()
		{
			//Do Nothing
		}

		/// <summary>
		/// Controllerの操作の登録はゲーム再生中にはしないのでロード処理はない
		/// </summary>
		public virtual void LoadParts()
		{
			//Do Nothing
		}

		/// <summary>
		/// ゲーム再生中は次に操作対象のObjectPartsは親トップを参照して
		/// 　MakePartsを呼び出す。
		/// </summary>
		/// <param name="db">ゲーム実行中のDB</param>
		public virtual void MakeParts(StageDB db)
		{
			//Do Nothing
		}
	}

	/// <summary>
	/// Controllerのパーツ
	/// </summary>
	[Serializable]
	public class ControllerParts : ObjectParts
	{
		/// <summary>
		/// GameSpeedを変更するかどうか
		/// </summary>
		public bool useSpeed = false;
		/// <summary>
		/// Enemyの色を変更するかどうか
		/// </summary>
		public bool useEnemyColor = false;
		/// <summary>
		/// GameSpeed
		/// </summary>
		public float speed = 1.0f;
		/// <summary>
		/// Enemyの色(RGB)
		/// </summary>
		public float[] enemyColor = new float[3] {1.0f, 1.0f, 1.0f};
		/// <summary>
		/// Controllerコンストラクタ
		/// </summary>
		/// <param name="ct">これをコピーする MapController</param>
		public ControllerParts(MapController ct)
		{
			// Only RGB is stored; MakeParts rebuilds the color with Color(r, g, b), whose alpha is
			// 1.
			this.partsType = PartsType.Controller;
			this.posZ = ct.gameObject.transform.position.z;
			this.useSpeed = ct.useGameSpeed;
			this.speed = ct.gameSpeed;
			this.useEnemyColor = ct.useEnemyColor;
			this.enemyColor[0] = ct.enemyColor.r;
			this.enemyColor[1] = ct.enemyColor.g;
			this.enemyColor[2] = ct.enemyColor.b;
		}

		/// <summary>
		/// Controllerの機能を作成する
		/// </summary>
		/// <param name="db">ゲーム中のDB</param>
		public override void MakeParts(StageDB db)
		{
			if (this.useSpeed)
			{
				// Changes both the static speed and the playback speed of the "mapPath" state
				// added by LoadMaps, so that clip must exist before a controller spawns.
				StageDB.gameSpeed = speed;
				GameMain.stageAnimation["mapPath"].speed = this.speed;
			}
			if (this.useEnemyColor)
			{
				StageDB.enemyColor = new Color(this.enemyColor[0], this.enemyColor[1], this.enemyColor[2]);
			}
		}
	}

	/// <summary>
	/// Enemyのパーツ
	/// </summary>
	[Serializable]
	public class EnemyParts : ObjectParts
	{
		/// <summary>
		/// パーツ名
		/// </summary>
		public string name;  
		/// <summary>
		/// posX
		/// </summary>
		public float posX;
		/// <summary>
		/// posY
		/// </summary>
		public float posY;
		/// <summary>
		/// 利用するモデル
		/// </summary>
		public string modelName;
		/// <summary>
		/// 利用するスプライト名
		/// </summary>
		public string spriteInfo;
		/// <summary>
		/// 次世代に弾を作れるかどうか
		/// </summary>
		public bool hasGeneration;
		/// <summary>
		/// レーザー撃つかどうか
		/// </summary>
		public bool hasLazerShooter;
		/// <summary>
		/// HP
		/// </summary>
		public float healthCount;
		/// <summary>
		/// 得点
		/// </summary>
		public float point;
		/// <summary>
		/// 得点
		/// </summary>
		public float honeyPoint;
		/// <summary>
		/// ゲーム中の速さ
		/// </summary>
		public float defaultSpeed;
		/// <summary>
		/// 角度
		/// </summary>
		public float angle;
		/// <summary>
		/// よじれのワイド
		/// </summary>
		public float waveWide;
		/// <summary>
		/// よじれの細さ
		/// </summary>
		public float waveDelta;
		/// <summary>
		/// よじれのあそび
		/// </summary>
		public float waveOffset;
		/// <summary>
		/// 傾くか否か
		/// </summary>
		public bool tilt;
		/// <summary>
		/// フリップ
		/// </summary>
		public float scaleX;
		/// <summary>
		/// フリップ
		/// </summary>
		public float scaleY;
		/// <summary>
		/// 速さ
		/// </summary>
		public float speed;
		/// <summary>
		/// パス
		/// </summary>
		public PathData path;
		/// <summary>
		/// 技リスト
		/// </summary>
		public BulletParts[] bulletParts; 

		/// <summary>
		/// EnemyPartsコンストラクタ
		/// </summary>
		/// <param name="name">パーツ名</param>
		/// <param name="enemyModel">モデル</param>
		/// <param name="enemySpriteInfo">利用するスプライト名</param>
		/// <param name="hasGeneration">次世代に弾を作れるかどうか</param>
		/// <param name="hasLazerShooter">レーザー撃つかどうか</param>
		/// <param name="healthCount">HP</param>
		/// <param name="point">得点</param>
		/// <param name="honeyPoint">Honey</param>
		/// <param name="defaultSpeed">中の速さ</param>
		/// <param name="waveWide">よじれのワイド</param>
		/// <param name="waveDelta">よじれの細さ</param>
		/// <param name="waveOffset">よじれのあそび</param>
		/// <param name="tilt">傾くか否か</param>
		/// <param name="scaleX">フリップ</param>
		/// <param name="scaleY">フリップ</param>
		/// <param name="speed">track</param>
		/// <param name="path">パス</param>
		/// <param name="pos">xyzは位置,wは角度</param>
		public EnemyParts(string name, EnemyManager.EnemyModels enemyModel, string enemySpriteInfo, bool hasGeneration, bool hasLazerShooter, float healthCount, float point, float honeyPoint, float defaultSpeed, float waveWide, float waveDelta, float waveOffset, bool tilt, float scaleX, float scaleY, float speed, PathData path, Vector4 pos)
		{
			this.name = name;
			this.partsType = PartsType.Enemy;
			// The model enum is stored by name, which LoadParts and MakeParts pass on to
			// EnemyManager and the creature.
			this.modelName = Enum.GetName(typeof(EnemyManager.EnemyModels), (int)enemyModel);
			this.spriteInfo = enemySpriteInfo;

			this.hasGeneration = hasGeneration;
			this.hasLazerShooter = hasLazerShooter;

			this.healthCount = healthCount;
			this.point = point;
			this.honeyPoint = honeyPoint;
			this.defaultSpeed = defaultSpeed;
			this.waveWide = waveWide;
			this.waveDelta = waveDelta;
			this.waveOffset = waveOffset;
			this.tilt = tilt;
			this.scaleX = scaleX;
			this.scaleY = scaleY;
			this.speed = speed;
			this.path = path;

			this.posX = pos.x;
			this.posY = pos.y;
			// The spawn trigger sits GenerateOffset (150) before the enemy's own z.
			this.posZ = pos.z - GenerateOffset;
			this.angle = pos.w;
		}

		/// <summary>
		/// 計算
		/// </summary>
		/// <param name="en">EnemyParts</param>
		/// <returns>Enemy生成地点</returns>
		private Vector2 CalcLocation(EnemyParts en)
		{
			// Maps posX and posY from -1..1 onto the view, centred at half width and height;
			// mirror and flip negate the offset. vWidth 640 and posX 0.5 give 480, or 160 when
			// mirror is -1.
			Vector2 pos = new Vector2(
				en.posX * GameMain.mirror * ParamState.vWidth / 2.0f + ParamState.vWidth / 2.0f,
				en.posY * GameMain.flip * ParamState.vHeight / 2.0f + ParamState.vHeight / 2.0f);

			return pos;
		}

		/// <summary>
		/// モデル読み込み
		/// </summary>
		public override void LoadParts()
		{
			EnemyManager.loadModel(this.modelName);
		}

		/// <summary>
		/// ゲーム中のDBからEnemy作成
		/// </summary>
		/// <param name="db">ゲーム中のDB</param>
		public override void MakeParts(StageDB db)
		{
			// Enemy生成
			EnemyShooter creature;

			// Bosses reset the shared boss health to 1; ordinary enemies take the color last set
			// by a controller part.
			if (this.partsType == PartsType.Boss)
			{
                creature = new Boss(StageDB.enemy, this.modelName, ParamState.enemyDepth, true, true);
				StageDB.bossHealth = 1.0f;
			}
			else
			{
                creature = new EnemyShooter(StageDB.enemy, this.modelName, ParamState.enemyDepth, true, true);
				creature.setModelColor(StageDB.enemyColor);
			}

			// スプライトを設定
			creature.setSpriteInfo(this.spriteInfo);

			EnemyManager.add(creature);

			Vector2 pos = this.CalcLocation(this);
			creature.set(pos.x, pos.y);

			// パスを作る
			Vector3[] path = SplineUtil.PathGenerator(db, this);
			// A generated path is followed when SplineUtil returns one; otherwise the creature
			// gets the straight-line attributes below using the part's angle and defaultSpeed.
			if (path != null)
			{
				// Create Path
				creature.addPathMove(path);
				// 弾・技撃たない
				creature.setAttribute(0.75f, 0.0f, 0.0f, 0.0f);
			}
			else
			{
				// Under a mirror, angles within 0.01 of 0 and of 0.5 swap; the swapped value is
				// written back to this.angle.
				if (GameMain.mirror < 0.0f)
				{
					if (this.angle >= -0.01f && this.angle <= 0.01f)
					{
						this.angle = 0.50f;
					}
					else if (this.angle >= 0.49f && this.angle <= 0.51f)
					{
						this.angle = 0.00f;
					}
				}
				// Under a flip, angles within 0.01 of 0.75 and of 0.25 swap, also written back to
				// this.angle.
				if (GameMain.flip < 0.0f)
				{
					if (this.angle >= 0.74f && this.angle <= 0.76f)
					{
						this.angle = 0.25f;
					}
					else if (this.angle >= 0.24f && this.angle <= 0.26f)
					{
						this.angle = 0.75f;
					}
				}
				// 直線に
				creature.setAttribute(this.angle, 0.0f, this.defaultSpeed, 0.0f);
			}

			// 横移動を入れる
			if (this.waveWide > 0.0f)
			{
				// 時間0 -> 継続時間無限
				creature.addSinMove(0.00f, float.PositiveInfinity, this.waveDelta, this.waveWide, this.waveOffset);
			}
			// パラメータ設定
			creature.hasGeneration = this.hasGeneration;
			creature.hasLazerShooter = this.hasLazerShooter;
			creature.healthCount = this.healthCount;
			creature.point = this.point;
			creature.honeyPoint = this.honeyPoint;
			creature.defaultSpeed = this.defaultSpeed;
			// 撃つ弾をリストに記録しているので渡す
			creature.bulletParts = this.bulletParts;
			// 描画設定
			creature.setModelInfo();	
		}
	}

	/// <summary>
	/// Bossパーツ
	/// </summary>
	[Serializable]
	public class BossParts : EnemyParts
	{
		/// <summary>
		/// BossPartsコンストラクタ
		/// </summary>
		/// <param name="name">パーツ名</param>
		/// <param name="enemyModel">モデル</param>
		/// <param name="enemySpriteInfo">利用するスプライト名</param>
		/// <param name="hasGeneration">次世代に弾を作れるかどうか</param>
		/// <param name="hasLazerShooter">レーザー撃つかどうか</param>
		/// <param name="healthCount">HP</param>
		/// <param name="point">得点</param>
		/// <param name="honeyPoint">Honey</param>
		/// <param name="defaultSpeed">ゲーム中の速さ</param>
		/// <param name="waveWide">よじれのワイド</param>
		/// <param name="waveDelta">よじれの細さ</param>
		/// <param name="waveOffset">よじれのあそび</param>
		/// <param name="tilt">傾くか否か</param>
		/// <param name="scaleX">フリップ</param>
		/// <param name="scaleY">フリップ</param>
		/// <param name="speed">track</param>
		/// <param name="path">パス</param>
		/// <param name="pos">xyzは位置,wは角度</param>
		public BossParts(
			string name,
			EnemyManager.EnemyModels enemyModel,
			string enemySpriteInfo,
			bool hasGeneration,
			bool hasLazerShooter,
			float healthCount,
			float point,
			float honeyPoint,
			float defaultSpeed,
			float waveWide,
			float waveDelta,
			float waveOffset,
			bool tilt,
			float scaleX,
			float scaleY,
			float speed,
			PathData path,
			Vector4 pos)
			: base(
			name,
			enemyModel,
			enemySpriteInfo,
			hasGeneration,
			hasLazerShooter,
			healthCount,
			point,
			honeyPoint,
			defaultSpeed,
			waveWide,
			waveDelta,
			waveOffset,
			tilt,
			scaleX,
			scaleY,
			speed,
			path,
			pos
		)
		{
			// 少し違うので書き換え
			this.partsType = PartsType.Boss;
		}
	}
}
