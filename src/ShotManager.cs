/*
 * Fixed pools of player shots and lasers are built once by init and reused rather than allocated
 * per spawn. Each spawn method scans its pool from a rotating cursor for the first inactive entry.
 * It sets that entry's sprite, angle, speed and behavior, moves the cursor past it and raises
 * GameMain.shotCount or GameMain.lazerCount. A full pool yields null or false and changes nothing.
 * update moves only active entries, clear switches everything off and zeroes both counters, and
 * the kill methods switch lasers off by generation or all at once. init must run first, since
 * every method indexes the arrays it creates.
 */
using UnityEngine;

public static class ShotManager {

	// ショット
	static Shot[] shots;

	// ショット検索位置
	static int lookShotNum = 0;

	// レーザー
	static Laser[] lazers;

	// レーザー検索位置
	static int lookLazerNum = 0;

	// 初期化
	public static void init (GameObject parent, GameObject sobj, GameObject lobj) {

		// ショット初期化
		//---------------------------------------------
		shots = new Shot[ParamState.shotMaxNum];

		// レーザー初期化
		//---------------------------------------------
		lazers = new Laser[ParamState.lazerMaxNum];

		// 親のtransform情報取得
		//----------------------------------------------
		Transform parentTransform = parent.transform;

		// ショット初期化
		//-----------------------------------------------
		for(int i = 0; i < ParamState.shotMaxNum; i++) {
			// Each pool entry is built from the same template object at a fixed depth; lasers sit
			// 1000 units below the shot depth.
			shots[i] = new Shot(sobj, ParamState.shotDepth);
			if(parentTransform != null) shots[i].gameObject.transform.parent = parentTransform;		// 親設定
		}

		// レーザー初期化
		//-----------------------------------------------
		for(int i = 0; i < ParamState.lazerMaxNum; i++) {
			lazers[i] = new Laser(lobj, ParamState.shotDepth - 1000.0f);
			if(parentTransform != null) lazers[i].gameObject.transform.parent = parentTransform;		// 親設定
		}

	}

	// 全部消去
	//--------------------------
	public static void clear() {

		// ショット
		for(int i = 0; i < ParamState.shotMaxNum; i++) shots[i].off();
		// This is set to 0 after the loop, so the result does not depend on how many of the off
		// calls lowered it through Shot.off.
		GameMain.shotCount = 0;

		// レーザー
		for(int i = 0; i < ParamState.lazerMaxNum; i++) lazers[i].off();
		GameMain.lazerCount = 0;
	}

	// update
	//-------------------------------------------------
	public static void update(float tp) {

		// ショット
		for(int i = 0; i < ParamState.shotMaxNum; i++) {
			if(shots[i].status_ == false) continue;
			shots[i].move(tp);
		}

		// レーザー
		for(int i = 0; i < ParamState.lazerMaxNum; i++) {
			if(lazers[i].state == false) continue;
			lazers[i].move(tp);
		}
	}

	// ショット生成
	//---------------------------------------------------
	public static Sprite shot(SpriteManager.SpriteSet sp, float x, float y, float z, float angle, float speed) {

		// The loop visits each slot at most once, starting at lookShotNum and wrapping. With
		// shotMaxNum 4 and lookShotNum 3, slot 3 is tried, then 0, 1 and 2. If 0 is the first
		// inactive slot it is used and lookShotNum becomes 1.
		for(int i = 0; i < ParamState.shotMaxNum; i++) {

			// lookNum番目からshots.lengthまで一回ループ
			int j = (i + lookShotNum) % ParamState.shotMaxNum;		// 検索位置決定

			// 見つかったか
			if(shots[j].status_ == false) {
				// 情報入力して動作を実行
				shots[j].setSprite(sp);
				shots[j].setAttribute(angle, speed);

				// The behavior passed here decides the motion. shotSpin and homing use the same
				// search and differ only in the behavior they give to set.
				shots[j].set(Sprite.Behavior.IinitializedLookFirst, x, y, z, 0.0f, 0.0f);


				// 検索開始位置を進める
				lookShotNum = (j + 1) % ParamState.shotMaxNum;
				GameMain.shotCount++;
				// The pooled entry itself is returned, so a caller holding it sees the same object
				// again once it is switched off and reused.
				return shots[j];
			}

		}

		// 見つからなかった
		return null;

	}

	// みつー
	//--------------------------
	public static Sprite shotSpin(SpriteManager.SpriteSet sp, float x, float y, float z, float angle, float speed) {

		// Same rotating search and cursor as shot, sharing lookShotNum with every shot spawn
		// method.
		for(int i = 0; i < ParamState.shotMaxNum; i++) {

			// lookNum番目からshots.lengthまで一回ループ
			int j = (i + lookShotNum) % ParamState.shotMaxNum;		// 検索位置決定

			// 見つかったか
			if(shots[j].status_ == false) {
				// 情報入力して動作を実行
				shots[j].setSprite(sp);
				shots[j].setAttribute(angle, speed);

				shots[j].set(Sprite.Behavior.IinitializedSpin, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookShotNum = (j + 1) % ParamState.shotMaxNum;
				GameMain.shotCount++;
				return shots[j];
			}
		}

		// 見つからなかった
		return null;

	}

	// 誘導ショット生成
	//---------------------------------------------------
	public static bool homing(SpriteManager.SpriteSet sp, float x, float y, float z, float angle, float speed) {

		// Same search as shot, but it reports success as a bool instead of returning the entry.
		for(int i = 0; i < ParamState.shotMaxNum; i++) {

			// lookNum番目からshots.lengthまで一回ループ
			int j = (i + lookShotNum) % ParamState.shotMaxNum;				// 検索位置決定

			// 見つかったか
			if(shots[j].status_ == false) {
				// 情報入力して動作を実行
				shots[j].setSprite(sp);
				shots[j].setAttribute(angle, speed);

				shots[j].set(Sprite.Behavior.SlowLookEnemyAndGo, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookShotNum = (j + 1) % ParamState.shotMaxNum;
				GameMain.shotCount++;
				return true;
			}
		}

		// 見つからなかった
		return false;

	}

	// レーザー生成
	//------------------------------------------------------
	public static bool laser(GunBarrel gun, SpriteManager.LaserSet sp, float x, float y, float z, float angle, float speed) {

		// Lasers have their own cursor and counter and are searched the same way over lazerMaxNum
		// slots.
		for(int i = 0; i < ParamState.lazerMaxNum; i++) {

			// lookNum番目からlazers.lengthまで一回ループ
			int j = (i + lookLazerNum) % ParamState.lazerMaxNum;			// 検索位置決定

			// 見つかったか
			if(lazers[j].state == false) {
				// 情報入力して動作を実行
				lazers[j].setLazer(sp);
				lazers[j].setAttribute(angle, speed);

				lazers[j].set(gun, Sprite.Behavior.LookForward, x, y, z, 0.0f, 0.0f);

				// 次位置保存
				lookLazerNum = (j + 1) % ParamState.lazerMaxNum;
				GameMain.lazerCount++;

				// One step with zero elapsed time runs right after setup, so the new laser is
				// moved once before the next update call.
				lazers[j].move(0);

				return true;
			}
		}

		// 見つからなかった
		return false;
	}

	#region 特定形ショット生成

	// ショットの生成
	//------------------------------------------------------
	public static bool addShot(Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate) {

		// The sprite set is fixed to shotP00 here and to shotC00 in addHoming; the caller supplies
		// the behavior.
		for(int i = 0; i < ParamState.shotMaxNum; i++) {

			// lookNum番目からshots.lengthまで一回ループ
			int j = (i + lookShotNum) % ParamState.shotMaxNum;				// 検索位置決定

			// 見つかったか
			if(shots[j].status_ == false) {
				// 情報入力して動作を実行
				shots[j].setSprite(SpriteManager.SpriteSet.shotP00);
				shots[j].setAttribute(angle, speed);

				shots[j].set(bh, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookShotNum = (j + 1) % ParamState.shotMaxNum;
				GameMain.shotCount++;
				return true;
			}
		}

		// 見つからなかった
		return false;
	}

	// ショットの生成
	//------------------------------------------------------
	public static bool addHoming(Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate) {

		for(int i = 0; i < ParamState.shotMaxNum; i++) {

			// lookNum番目からshots.lengthまで一回ループ
			int j = (i + lookShotNum) % ParamState.shotMaxNum;				// 検索位置決定

			// 見つかったか
			if(shots[j].status_ == false) {
				// 情報入力して動作を実行
				shots[j].setSprite(SpriteManager.SpriteSet.shotC00);
				shots[j].setAttribute(angle, speed);

				shots[j].set(bh, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookShotNum = (j + 1) % ParamState.shotMaxNum;
				GameMain.shotCount++;
				return true;
			}
		}

		// 見つからなかった
		return false;
	}

	// レーザーを世代指定で一気に消す関数
	//-----
	public static void killGenerationLazer(int generation) {

		// When generations are turned off in GameMain, nothing is killed.
		if(!GameMain.useGeneration) return;

		for(int i = 0; i < ParamState.lazerMaxNum; i++) {
			if(lazers[i].generation == generation) {
				// Generation is reset to -1 before off, so this laser no longer matches a later
				// kill of the same generation until addLazer tags it again.
				lazers[i].generation = -1;
				lazers[i].off();
			}
		}
	}

	// レーザーを全部消す関数
	//-----
	public static void killAllLazer() {
		// Every slot is switched off whether active or not. Unlike clear, this does not touch
		// GameMain.lazerCount.
		for(int i = 0; i < ParamState.lazerMaxNum; i++) {
			lazers[i].generation = -1;
			lazers[i].off();
		}
	}

	// レーザーの生成
	//------------------------------------------------------
	public static bool addLazer(IEnemy eny,
						bool advanceAngleFlag,
						string lazerName,
						int generation,
						float x, float y, float z,
						float angle, float angleRate,
						float speed, float speedRate) {

		for(int i = 0; i < ParamState.lazerMaxNum; i++) {

			// lookNum番目からlazerMaxNumまで一回ループ
			int j = (i + lookLazerNum) % ParamState.lazerMaxNum;				// 検索位置決定

			// 見つかったか
			if(lazers[j].state == false) {
				// 情報入力して動作を実行
				lazers[j].generation = generation;				// 世代情報をショットにも記録する
				lazers[j].setLazerInfo(lazerName);
				lazers[j].setAttribute(angle, speed);

				// This overload of set takes the firing enemy and the angle flag, with
				// Behavior.None.
				lazers[j].set(eny, advanceAngleFlag, Sprite.Behavior.None, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookLazerNum = (j + 1) % ParamState.lazerMaxNum;
				GameMain.lazerCount++;
				return true;
			}
		}

		// 見つからなかった
		return false;
	}

	// レーザーの生成
	//------------------------------------------------------
	public static bool addLaser(GunBarrel gun, Sprite.Behavior bh, float x, float y, float z, float angle, float angleRate, float speed, float speedRate) {

		for(int i = 0; i < ParamState.lazerMaxNum; i++) {

			// lookNum番目からlazerMaxNumまで一回ループ
			int j = (i + lookLazerNum) % ParamState.lazerMaxNum;				// 検索位置決定

			// 見つかったか
			if(lazers[j].state == false) {
				// 情報入力して動作を実行
				lazers[j].setLazer(SpriteManager.LaserSet.lazer00Mid);
				lazers[j].setAttribute(angle, speed);

				lazers[j].set(gun, bh, x, y, z, 0.0f, 0.0f);

				// 検索開始位置を進める
				lookLazerNum = (j + 1) % ParamState.lazerMaxNum;
				GameMain.lazerCount++;
				return true;
			}
		}

		// 見つからなかった
		return false;
	}

	#endregion

}
