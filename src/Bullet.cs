/*
 * Pooled enemy bullet, also used for pickup chips, that checks its own contact with the player on
 * each move.
 */
using UnityEngine;
public class Bullet : Sprite {
	public int generation = -1; // 世代ボム消去用
	public Bullet(GameObject obj, float de)
		: base(true, obj, de) {
	}
	public override void move(float tp) {
		if (!status_) { return; }
		base.move(tp);
		if (!colliderF_) { return; }
		float xx = oPlayerPosition.x - pos_.x, yy = oPlayerPosition.y - pos_.y;
		float dc = xx * xx + yy * yy;
		// The squared distance is compared with spColliderCal directly, without a square root. A
		// HoneyChip carries its honey value in rotationSpeed, and Infinity marks the drop part
		// spawned by BulletManager.addDropPart.
		if (dc < spColliderCal) {
			if (behavior == Behavior.HoneyChip) {
				if (rotationSpeed == Mathf.Infinity) {
					SoundMan.PlaySE("brg_se_item", 0.0f, 0.8f, false);
					EffectManager.playHoney();
					GameMain.dropPart = true;
					off();
				} else {
					SoundMan.PlaySE("brg_se_point", 0.0f, 0.5f, false);
					EffectManager.playHoney();
					Main.honey += (int)(rotationSpeed);
					off();
				}
			} else {
				disappear();
				if (Player.colliderF) { Player.playerScript.onDeath(); }
			}
		}
	}
	public void disappear() {
		spd.x = spd.y = 0;
		setSprite(disappearSpriteSet);
		// Collision is switched off so that a disappearing bullet cannot hit again while its
		// disappear sprite plays.
		colliderF_ = false;
	}
	public override bool off() {
		bool result;
		// bulletCount drops only when base.off reports a change, which keeps it in step with the
		// increment in BulletManager's add methods.
		if (result = base.off()) {
			--GameMain.bulletCount;
		}
		return result;
	}
}
