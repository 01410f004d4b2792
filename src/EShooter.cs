/*
 * Bullet pattern generator for one enemy: setBullet configures it, and the owner calls
 * bulletControl each frame with the elapsed time. Firing runs as a timer state machine. After
 * firstWait a wave begins and fires cycleCount cycles spaced cycleWait apart, then waits waveWait
 * before the next wave; when waveCount reaches zero, the shooter asks its parent to remove it.
 * Each cycle fires a fan of rangeCount ways, repeated setCount times, with angles given as
 * fractions of a full turn.
 */
using UnityEngine;
using System;
public class EShooter {
	private String bulletName = "bullet00";
	private float totalTime;
	private float cycleTime;
	private float waveTime;
	float firstPosition = 20.0f;// 発射位置は敵から何dotはなれれているか
	float angle = 0.75f;// nWay形のときの発射方向…0.25は下0.75が上
	float angleRange;
	// ０～１．０で射出口の位置です（具体的に示すとA地点からB地点など）
	float angleVariate;
	// １回あたりに変移する角度
	float speed = 10;// 発射速度
	float speedVariate;
	float setSpeedVariate = 1;
	float firstWait = 0;	// 最初のウェイト
	float waveWait = 0.5f;	// 砲声と砲声のウェイト
	float waveWaitCount = 0.5f;	// 砲声と砲声のウェイト
	float cycleWait = 0.5f;// サイクルとサイクルのウェイト
	float cycleWaitCount = 0.5f;	// サイクルとサイクルのウェイトのカウント
	int waveCount = 1;// wave数(１ならwave１回発射されるということ)
	int cycle = 1;
	int cycleCount = 1;// サイクル数（１なら1回発射されるということ)
	int rangeCount = 1;// n-Way数(2なら発射するごとに二方向に発射される)
	int setCount = 1;	// 同時射出数
	float periodicAngle; //周期Angle
	float sAngle;	//sAngleは撃つときの現在のangle
	float sAngleFirst;
	float sSinCount;
	float sSpeed;	//sSpeedは撃つときの現在のspeed
	
	bool advanceAngleFlag = true;
	
	public EShooter() {
		cycleTime = totalTime = 0;
	}
	public void bulletControl(IEnemy parent, float tp)
	{
		// 撃ち方の処理
		shot(parent, tp);
	}
	public void setBullet(
		String bulletName
		, bool boss = false
		, float firstPosition = 0f
			, bool lookForward = false
		, float periodicAngle = 0f
		, float angle = 0f
		, float angleRange = 1f
			, float angleVariate = 0f
		, float speed = 10f
		, float speedVariate = 0f
		, float setSpeedVariate = 0f
		, float firstWait = 0f
		, float cycleWait = float.PositiveInfinity
		, float waveWait = 1f
		, int rangeCount = 1
		, int setCount = 1
		, int cycleCount = 1
		, int waveCount = 1
		)
	{
		// Speed is scaled once here by GameMain.bulletspeedRatio.
		this.speed = speed * GameMain.bulletspeedRatio;
		this.bulletName = bulletName;//弾の名前を決めれる
		this.firstPosition = firstPosition;//スプライトを描画するときの発射位置
		advanceAngleFlag = lookForward;
		this.periodicAngle = periodicAngle;
		this.angle = angle;//弾幕内の微妙な角度変化を指定します
		this.angleRange = angleRange;
		this.angleVariate = angleVariate;//弾丸の角度を指定します
		this.speedVariate = speedVariate;
		this.setSpeedVariate = setSpeedVariate;
		this.firstWait = firstWait;
		this.cycleWait = cycleWait;//waveの間の時間を指定します
		this.waveWait = waveWait;
		this.rangeCount = rangeCount;//一度に何発のATフィールドなのか
		// Boss counts are rounded to the nearest whole number with a minimum of 1; rangeCount 5 at
		// a ratio of 1.5 gives (int)(7.5 + 0.5) = 8.
		if (boss) {// 多くしたい分岐追加
			this.rangeCount = (int)(rangeCount * GameMain.bossWayRatio + 0.5f);
			if (this.rangeCount <= 0) { this.rangeCount = 1; }
		}
		this.setCount = setCount;// 玉が移動するごとに並んでくる数
		// setCount is scaled only when it is above 1, so single-row patterns stay single.
		if (boss && setCount > 1) {// 多くしたい分岐追加
			this.setCount = (int)(setCount * GameMain.bossSetRatio + 0.5f);
			if (this.setCount <= 0) { this.setCount = 1; }
		}
		this.cycleCount = cycleCount;//waveの間に連射する弾数を示します
		this.waveCount = waveCount;//waveは何回分用意されているか
		// Both waits start at infinity, so nothing fires until shot sees firstWait elapse.
		cycleWaitCount = Mathf.Infinity;
		waveWaitCount = Mathf.Infinity;
	}
	private void singleShot(IEnemy parent, float angle, float speed) {
		float sp = speed;
		float ag = angle;//ATフィールドの最初の角度
		float angle_variate = 0;
		int cnt = rangeCount;
		// With one way, the bullet goes straight along angle and angleRange is unused; otherwise
		// the ways are spread evenly from angle - angleRange/2 to angle + angleRange/2.
		if (rangeCount > 1) {
			ag = angle - angleRange * 0.5f;
			angle_variate = angleRange / (rangeCount - 1);
			// Near a full turn the last way would land on the first, so the count is cut:
			// rangeCount 8 with angleRange 1 gives a step of 1/7, and 0.997 × 7 = 6.979, so 7
			// ways.
			if (angleRange > 0.997f) {
				cnt = (int)((0.997f / angle_variate)) + 1;
			}
		}
		for(int row = 0;row < setCount;row++) {
			for (int r = 0; r < cnt; r++) {
				float range_angle = ag + angle_variate * r;
				// Bullets start firstPosition away from the parent, along their own direction.
				float px = parent.pos.x + firstPosition * Mathf.Cos(range_angle * Mathf.PI * 2.0f);
				float py = parent.pos.y + firstPosition * Mathf.Sin(range_angle * Mathf.PI * 2.0f);
				// ハードコーディング すまぬ
				if (parent.hasLazerShooter) {
					BulletManager.add(parent, advanceAngleFlag, bulletName, parent.generation, px, py, range_angle, 0, sp, 0);
				} else {
					BulletManager.add(null, advanceAngleFlag, bulletName, parent.generation, px, py, range_angle, 0, sp, 0);
				}
			}
			// Each extra row repeats the fan at a higher speed, which lines the bullets up.
			sp += setSpeedVariate;
		}
	}
	// 攻撃頻度の定まっているもの
	private void shot(IEnemy parent, float tp) {
		// 撃つ弾がない場合はshooterを削除リストに加える。
		if (waveCount <= 0) {
			parent.removeShooter(this);
			return;
		}
		// Waits are measured in units of tp × 33.333332, so a tp of 0.03 adds about 1.
		totalTime += tp * 33.333332f;
		//時を刻み記録する処理です
		if (totalTime >= firstWait) {
			waveTime = totalTime;
			waveWaitCount = 0;
			cycleWaitCount = Mathf.Infinity;
			firstWait = Mathf.Infinity;
		}
		//弾を打ち終わっていて、Waveの合間を待つ
		float wt = totalTime - waveTime;
		// At wave start the cycle counter is reloaded and the firing angle and speed are reset,
		// with the parent's angle added when lookForward was set.
		if (wt >= waveWaitCount) {
			waveWaitCount = Mathf.Infinity;	// 無限大
			//時を刻み記録する
			cycleTime = totalTime;//時間にして開始
			cycle = cycleCount;
			cycleWaitCount = 0;
			sAngle = angle;
			if (advanceAngleFlag) {
				sAngle += parent.getAngle();
			}
			sAngleFirst = sAngle;
			sSpeed = speed;
		}
		float ct = totalTime - cycleTime;
		if (ct >= cycleWaitCount) {
			cycleWaitCount = cycleWait;
			cycleTime = totalTime;
			// サイクルを一回(サイクル数が２なら次回のサイクルでカウントアップしてゼロ)
			if ((--cycle) <= 0) {
				waveWaitCount = waveWait;
				waveCount--;
				waveTime = totalTime;
				cycleWaitCount = Mathf.Infinity;	// 無限大
			}
			singleShot(parent, sAngle, sSpeed);//サイクルごとのペースを刻みます
			// サイクル数が0になるまでここが回っていく
			sSpeed += speedVariate;
			// Without periodicAngle the direction turns by angleVariate on each cycle; with it,
			// the direction swings around the wave's first angle by up to periodicAngle along a
			// sine. sSinCount is not reset at wave start, so the swing carries over from one wave
			// to the next.
			if (periodicAngle <= 0.0f) {
				sAngle = (sAngle + angleVariate) % 1.0f;//発射する方向を変移させます(angleVariate)
			} else {
				sSinCount += angleVariate * Mathf.PI * 2;
				float sSin = Mathf.Sin(sSinCount) * periodicAngle;
				sAngle = sAngleFirst + sSin;
			}
		}
	}
}
