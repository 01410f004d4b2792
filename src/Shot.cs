/*
 * A player shot that the base sprite moves each frame, then tests for circle overlap against enemy
 * bullets and enemies. The two beam sprite sets erase each overlapping enemy bullet, skipping
 * honey-chip ones, and keep hitting after an enemy reports a hit. Every other set stops, switches
 * to its disappear sprite and drops its collider at the first enemy whose onDamage returns true.
 * Damage per hit is a fixed value chosen by sprite set. off lowers GameMain.shotCount, which
 * ShotManager raises on each spawn.
 */
using UnityEngine;
using System;

public class Shot : Sprite {

	protected DateTime date;

	public Shot(GameObject obj, float de): base(true, obj, de) { }

	// 移動
	//-----------------------------------------------------------
	public override void move(float tp) {

		if (status_ == false) return;

		base.move(tp);

		// 当たり判定を有効にしていなければ終了
		if (colliderF_ == false) return;

		Vector2 pos;
		float dx;
		float dy;
		float dist;
		float c;

		// ビームは敵弾を消す
		if(spriteSet == SpriteManager.SpriteSet.shotS03 || spriteSet == SpriteManager.SpriteSet.shotS04) {
			foreach(Bullet eb in BulletManager.bullets) {
				if(eb.behavior == Behavior.HoneyChip) continue;		// はちみー
				pos = eb.pos;
				dx = pos.x - pos_.x;
				dy = pos.y - pos_.y;
				// Squared distance is compared with the squared sum of radii, so no square root is
				// taken. Radii 0.5 and 1.0 give c = 1.5; dx = dy = 1 gives 2 < 2.25, a hit.
				dist = dx * dx + dy * dy;
				c = spCollider_ + eb.spCollider;
				if(dist < c * c) {
					eb.disappear();
				}
			}
		}

		// ショットと敵キャラとの当たり判定
		foreach(IEnemy obj in EnemyManager.enemys) {
			pos = obj.pos;
			dx = pos.x - pos_.x;
			dy = pos.y - pos_.y;
			dist = dx * dx + dy * dy;
			c = spCollider_ + obj.spCollider;
			if(dist < c * c) {
				// ヒット範囲内だったらエネミー側が当たり判定を行う

				// 画面外カットチェック
				//===================================================================
				Vector4 spos = GameMain.g2uMatrix * new Vector4(this.pos.x, this.pos.y, ParamState.enemyDepth, 1);
				spos = spos * (1.0f / spos.w);
				if(spos.x < ParamState.screenArea.xMin || spos.x > ParamState.screenArea.xMax ||
					spos.y < ParamState.screenArea.yMin || spos.y > ParamState.screenArea.yMax) return;

				// ダメージ数値の設定
				float damage = 1.0f;

				// Within the P, W and C families damage rises from level 00 to 04; P runs 1 to 8,
				// W 3 to 12 and C 9 to 24. Any set not listed deals 1.
				switch(spriteSet) {
					case SpriteManager.SpriteSet.shotP04:
						damage = 8;
						break;
					case SpriteManager.SpriteSet.shotP03:
						damage = 6;
						break;
					case SpriteManager.SpriteSet.shotP02:
						damage = 4;
						break;
					case SpriteManager.SpriteSet.shotP01:
						damage = 2;
						break;
					case SpriteManager.SpriteSet.shotP00:
						damage = 1;
						break;

					case SpriteManager.SpriteSet.shotW04:
						damage = 12;
						break;
					case SpriteManager.SpriteSet.shotW03:
						damage = 9;
						break;
					case SpriteManager.SpriteSet.shotW02:
						damage = 7;
						break;
					case SpriteManager.SpriteSet.shotW01:
						damage = 5;
						break;
					case SpriteManager.SpriteSet.shotW00:
						damage = 3;
						break;

					case SpriteManager.SpriteSet.shotC04:
						damage = 24;
						break;
					case SpriteManager.SpriteSet.shotC03:
						damage = 18;
						break;
					case SpriteManager.SpriteSet.shotC02:
						damage = 15;
						break;
					case SpriteManager.SpriteSet.shotC01:
						damage = 12;
						break;
					case SpriteManager.SpriteSet.shotC00:
						damage = 9;
						break;

					case SpriteManager.SpriteSet.shotS04:
						damage = 70;
						break;
					case SpriteManager.SpriteSet.shotS03:
						damage = 24;
						break;
					case SpriteManager.SpriteSet.shotS02b:
						damage = 30;
						break;
					case SpriteManager.SpriteSet.shotS01b:
						damage = 15;
						break;
					case SpriteManager.SpriteSet.shotS00b:
						damage = 12;
						break;

					default:
						damage = 1;
						break;
				}

				// ダメージ判定処理を行い、消滅か?
				if(obj.onDamage(damage)) {
					// Speed is zeroed for every set, beams included, when onDamage returns true. A
					// false result lets the loop go on to the next enemy.
					spd.x = spd.y = 0.0f;

					// ビームの時は何もしない
					if(spriteSet != SpriteManager.SpriteSet.shotS03 && spriteSet != SpriteManager.SpriteSet.shotS04) {
						// ヒットした
						// 消滅用スプライトに変更して当たり判定を切る
						setSprite(disappearSpriteSet);
						colliderF_ = false;
						return;
					}
				}

			}
		}
	}

	// 削除
	//-------------------------------------------------
	public override bool off() {

		bool ret;
		// The counter only drops when base.off returns true.
		if(ret = base.off()) {
			GameMain.shotCount--;
		}
		return ret;

	}
}
