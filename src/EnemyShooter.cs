using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage enemy that fires the shots captured in the stage file. bulletParts is a sequence: each
/// entry becomes an EShooter once its elapsedTime (in tp units) has passed since the previous entry
/// was launched, so an entry with 0 starts together with the one before it.
/// </summary>
public class EnemyShooter : Enemy {
	// 撃つ弾のリスト（StageDBが設定する）
	public StageDB.BulletParts[] bulletParts;
	// 次にEShooterにするbulletPartsの番号
	private int partsIndex = 0;
	// 前のbulletPartsを撃ってからの経過時間
	private float partsTime = 0f;

	protected List<EShooter> eShooter = new List<EShooter>();

	public EnemyShooter(GameObject obj, GameObject objm, float de)
		: base(obj, objm, de) {
	}

	public EnemyShooter(GameObject obj, string st, float de, bool hasGeneration, bool hasLazerShooter)
		: base(obj, st, de) {
		this.hasGeneration = hasGeneration;
		this.hasLazerShooter = hasLazerShooter;
		// 世代を持つ敵は弾幕の番号を取る（弾に記録され、ボスの段階変化が使う）
		if (hasGeneration) {
			generation = StageDB.getGeneration();
		}
	}

	// Enemy.bulletから生きている間だけ呼ばれる
	protected override void bulletControl(float tp) {
		if (bulletParts != null) {
			partsTime += tp;
			while (partsIndex < bulletParts.Length && partsTime >= bulletParts[partsIndex].elapsedTime) {
				partsTime -= bulletParts[partsIndex].elapsedTime;
				addShooter(bulletParts[partsIndex++]);
			}
		}
		// A shooter that has fired all its waves removes itself, so a copy is walked.
		foreach (EShooter es in eShooter.ToArray()) {
			es.bulletControl(this, tp);
		}
	}

	// BulletPartsの値でEShooterを作る
	private void addShooter(StageDB.BulletParts parts) {
		BulletData d = parts.bulletData;
		EShooter shooter = new EShooter();
		shooter.setBullet(parts.bulletInfoName, isBoss(), d.firstPosition, d.lookForward, d.periodicAngle, d.angle,
			d.angleRange, d.angleVariate, d.speed, d.speedVariate, d.setSpeedVariate, d.firstWait,
			d.cycleWait, d.waveWait, d.rangeCount, d.setCount, d.cycleCount, d.waveCount);
		eShooter.Add(shooter);
	}

	public override void removeShooter(EShooter es) {
		eShooter.Remove(es);
	}

	public void clearShooter() {
		eShooter = new List<EShooter>();
	}
}
