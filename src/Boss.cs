/*
 * Boss enemy built on EnemyShooter: on creation it starts the boss map spinning slowly and
 * switches to the boss music for the current stage. As health falls, onDamage speeds the spin and
 * moves bossStage forward at two health thresholds, clearing bullets and lasers and hiding one
 * fighter part at each. onDeath switches the boss into the Death condition. moveOne then plays
 * explosions, fades the white-out plane and finally clears the game, all timed from dTimer.
 */
using UnityEngine;
using System;
public class Boss : EnemyShooter {
	protected const float BOSSDEATHTIME = 90;
	private int bossStage;              //遷移段階
	private float deathcount;
	private float whiteOutTime;
	public Boss(GameObject obj, GameObject objm, float de)
		: base(obj, objm, de) {
		if (StageDB.bossMap != null) {
			StageDB.bossMap.rotation = true;
			StageDB.bossMap.rotSpeed = 0.1f;
		}
		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 0.5f);
		Main.PlayBossBGM(GameMain.stageNum);
		bossStage = 0;
		if (StageDB.bossMap != null) {
			StageDB.bossMap.rotSpeed = 0.1f;
		}
	}
	public Boss(GameObject obj, string st, float de, bool hasGeneration, bool hasLazerShooter)
		: base(obj, st, de, hasGeneration, hasLazerShooter) {
		if (StageDB.bossMap != null) {
			StageDB.bossMap.rotation = true;
			StageDB.bossMap.rotSpeed = 0.1f;
		}
		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 0.5f);
		Main.PlayBossBGM(GameMain.stageNum);
		bossStage = 0;
		if (StageDB.bossMap != null) {
			StageDB.bossMap.rotSpeed = 0.1f;
		}
	}
	public override bool isBoss() {
		return true;//ボスはtrue
	}
	public override bool onDamage(float damage = 1) {
		if (base.onDamage(damage)) {
			if (StageDB.bossMap != null) {
				// Spin grows linearly with lost health: 0.1 at full health and 2.0 at zero; at
				// half health it is 0.5 × 1.9 + 0.1 = 1.05.
				StageDB.bossMap.rotSpeed = (1 - healthCount / healthMax) * 1.9f + 0.1f;
			}
			// Because of the else-if, one hit advances at most one stage, so a hit that drops
			// health below both thresholds reaches stage 2 only on the next damaging hit.
			if (bossStage == 0 && healthCount < healthMax * 2 / 3) {
				bossStage++;
				if (generation >= 0) {
					BulletManager.killAll();
					ShotManager.killAllLazer();
					EffectManager.play("bh000", new Vector3(pos.x, pos.y, depth - 10));
					SoundMan.PlaySE("brg_se_expL", 0, 1, false);
					enemyFighterScript.KillPart(0);
				}
			} else if (bossStage == 1 && healthCount < healthMax * 1 / 3) {
				bossStage++;
				if (generation >= 0) {
					BulletManager.killAll();
					ShotManager.killAllLazer();
					EffectManager.play("bh000", new Vector3(pos.x, pos.y, depth - 10));
					SoundMan.PlaySE("brg_se_expL", 0, 1, false);
					enemyFighterScript.KillPart(1);
				}
			}
			return true;
		} else {
			return false;
		}
	}
	protected override void moveOne(float tp) {
		if (healthMode == Enemy.Condition.Death) {
			// healthMode is set to None only around the base call, so base.moveOne runs under the
			// None condition; Death is restored right after for the checks below and for later
			// frames.
			healthMode = Enemy.Condition.None;
			base.moveOne(tp);
			healthMode = Enemy.Condition.Death;
			deathcount += tp;
			whiteOutTime -= tp;
			// deathcount starts at 10 in onDeath, so the first explosion appears on the first
			// dying update and then about every 10 time units, within twice the collider radius of
			// the boss.
			if (deathcount > 10) {
				deathcount = 0;
				//爆発エフェクトをランダムに起こす処理です
				var Randompos = new Vector2(pos.x + UnityEngine.Random.Range(-spCollider_ * 2, spCollider_ * 2), pos.y + UnityEngine.Random.Range(-spCollider_ * 2, spCollider_ * 2));
				EffectManager.play("FireLA", new Vector3(Randompos.x, Randompos.y, ParamState.bulletDepth));
			}
			if (dTimer < 60) {
				// The white-out plane goes from black to white as dTimer falls from 60 to 30; for
				// example, dTimer 45 gives cc = 1 - 15/30 = 0.5.
				float cc = 1 - (dTimer - 30) / 30;
				GameMain.whiteOutPlane.renderer.material.color = new Color(cc, cc, cc, 0);
			}
			if (dTimer <= 30) {
				ready = false;
				off();
				Main.gameClear();
				GameMain.bossDeathNow = false;
			}
		} else {
			base.moveOne(tp);
		}
	}
	protected override void onDeath() {
		if (StageDB.bossMap != null) {
			StageDB.bossMap.rotation = false;
		}
		deathcount = 0;
		spd.x = spd.y = 0;
		clearShooter();
		Common.Vibrate();
		GameMain.bossDeathNow = true;
		base.onDeath();
		behavior = Behavior.None;
		BulletManager.killAll();
		ShotManager.killAllLazer();
		dTimer = 180;
		deathcount = 10;
		SoundMan.PlaySE("brg_se_expL_long", 0, 1, false);
		this.enemyFighterScript.onDeath(true);
		// healthMode is set to Death after base.onDeath, so moveOne takes the dying branch from
		// the next update; dTimer 180 and deathcount 10 are that branch's starting values.
		healthMode = Enemy.Condition.Death;
		ready = true;
		SoundMan.Stop(SoundMan.SOUND_KIND.BGM, 1);
		GameMain.whiteOutPlane.renderer.enabled = true;
		GameMain.whiteOutPlane.renderer.material.color = new Color(0, 0, 0, 0);
		whiteOutTime = BOSSDEATHTIME;
	}
}
