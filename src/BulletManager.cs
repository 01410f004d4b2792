/*
 * Fixed pool of Bullet objects shared by all shooters; init must run before any other call. The
 * add methods claim the next free slot with a round-robin cursor and count it in
 * GameMain.bulletCount, and update moves every slot each frame. killAll and killGeneration switch
 * bullets to their disappear animation. addHoney and addDropPart reuse the same pool for pickup
 * chips and store each chip's value in rotationSpeed.
 */
using UnityEngine;
using System;
public static class BulletManager {
	public static Bullet[] bullets = null;
	private static int lookNum = 0;
	public static void init(GameObject parent, GameObject obj) {
		bullets = new Bullet[ParamState.bulletMaxNum];
		Transform tf = parent.transform;
		for (int i = 0; i < ParamState.bulletMaxNum; i++) {
			bullets[i] = new Bullet(obj, ParamState.bulletDepth);
			if (null != tf) {
				bullets[i].gameObject.transform.parent = tf;
			}
		}
	}
	public static void clear() {
		for (int i = 0; i < ParamState.bulletMaxNum; i++) {
			bullets[i].off();
		}
		GameMain.bulletCount = 0;
	}
	public static void update(float tp) {
		for (int i = 0; i < ParamState.bulletMaxNum; i++) {
			bullets[i].move(tp);
		}
	}
	public static bool add(SpriteManager.SpriteSet sp, float x, float y, float angle, float angleRate, float speed, float speedRate) {
		// Bullets added from a SpriteSet get generation -1.
		String name = Enum.GetName(typeof(SpriteManager.SpriteSet), (int)sp);
		return add(name, -1, x, y, angle, angleRate, speed, speedRate);
	}
	private static bool addHoneySub(string bulletName, float honey, int chipCount, float radius, float x, float y, float z, float speed) {
		//放射状にばら撒くようにします
		float ss = (chipCount - 1) / 40.0f;
		// Spread grows with the total chip count: 8 chips give (8 - 1) / 40 = 0.175, a jitter of
		// up to ±0.175 × radius on each axis, while a single chip lands exactly at x, y.
		x += UnityEngine.Random.Range(-radius * ss, radius * ss);
		y += UnityEngine.Random.Range(-radius * ss, radius * ss);
		for (int cnt = 0; cnt < ParamState.bulletMaxNum; cnt++) {
			// The search starts at lookNum and wraps; with 100 slots and lookNum 98 it checks 98,
			// 99, 0, 1 and so on, and the cursor then moves past the slot taken. When every slot
			// is busy, the chip is not placed and false is returned.
			int look = (cnt + lookNum) % ParamState.bulletMaxNum;
			if (!bullets[look].status) {
				bullets[look].generation = -1;
				bullets[look].setSpriteInfo(bulletName);
				// The angle 0.75 is in turns, as in EShooter, and each chip gets a speed within
				// ±20% of the given one.
				bullets[look].setAttribute(0.75f, speed * UnityEngine.Random.Range(0.8f, 1.2f));
				bullets[look].set(Sprite.Behavior.None, x, y, z, 0, 0);
				bullets[look].rotationSpeed = honey;
				lookNum = (look + 1) % ParamState.bulletMaxNum;
				++GameMain.bulletCount;
				return true;
			}
		}
		return false;
	}
	public static void addDropPart(float x, float y, float radius) {
		float speed = 2.0f;
		SoundMan.PlaySE("brg_se_drop", 0.0f, 1.0f, false);
		// Passing Mathf.Infinity as the honey value is how Bullet.move tells a drop part apart
		// from honey.
		addHoneySub(GameMain.dropPartName[GameMain.dropPartNum], Mathf.Infinity, 1, radius, x, y, ParamState.bulletDepth - 10, speed);
	}
	public static void addHoney(int honey, float x, float y, float radius) {
		float speed = 2.0F;
		int chipCount = 0;
		int mod1;
		// honey is split into chips worth 10, 40, 160, 640, 2560 and 10240, plus one chip holding
		// the 0–9 remainder. For 125: mod1 = 5, then 12 gives mod10 = 0 and 3 gives mod40 = 3, so
		// the chips are three honeyChip1 (120) and one honeyChip0 worth 5. chipCount adds the
		// remainder's value rather than 1, giving 5 + 3 = 8 here; it only affects the spread.
		if ((mod1 = honey % 10) >= 0) { chipCount += mod1; }
		honey /= 10;
		int mod10;
		if ((mod10 = honey % 4) >= 0) { chipCount += mod10; }
		honey /= 4;
		int mod40;
		if ((mod40 = honey % 4) >= 0) { chipCount += mod40; }
		honey /= 4;
		int mod160;
		if ((mod160 = honey % 4) >= 0) { chipCount += mod160; }
		honey /= 4;
		int mod640;
		if ((mod640 = honey % 4) >= 0) { chipCount += mod640; }
		honey /= 4;
		int mod2560;
		if ((mod2560 = honey % 4) >= 0) { chipCount += mod2560; }
		honey /= 4;
		int honeyChip5 = honey;
		chipCount += honeyChip5;
		// The largest chips are spawned first, so when the pool fills up, the smaller chips are
		// the ones left out.
		for (int i = 0; i < honeyChip5; i++) {
			addHoneySub("honeyChip5", 10240, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		int honeyChip4 = mod2560;
		for (int i = 0; i < honeyChip4; i++) {
			addHoneySub("honeyChip4", 2560, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		int honeyChip3 = mod640;
		for (int i = 0; i < honeyChip3; i++) {
			addHoneySub("honeyChip3", 640, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		int honeyChip2 = mod160;
		for (int i = 0; i < honeyChip2; i++) {
			addHoneySub("honeyChip2", 160, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		int honeyChip1 = mod40;
		for (int i = 0; i < honeyChip1; i++) {
			addHoneySub("honeyChip1", 40, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		int honeyChip0 = mod10;
		for (int i = 0; i < honeyChip0; i++) {
			addHoneySub("honeyChip0", 10, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
		if (mod1 > 0) {
			addHoneySub("honeyChip0", mod1, chipCount, radius, x, y, ParamState.bulletDepth, speed);
		}
	}
	public static bool add(string bulletName, int generation, float x, float y, float angle, float angleRate, float speed, float speedRate) {
		for (int cnt = 0; cnt < ParamState.bulletMaxNum; cnt++) {
			int look = (cnt + lookNum) % ParamState.bulletMaxNum;
			if (!bullets[look].status) {
				bullets[look].generation = generation;
				bullets[look].setSpriteInfo(bulletName);
				bullets[look].setAttribute(angle, speed);
				bullets[look].set(Sprite.Behavior.None, x, y, ParamState.bulletDepth, 0, 0);
				lookNum = (look + 1) % ParamState.bulletMaxNum;
				++GameMain.bulletCount;
				return true;
			}
		}
		return false;
	}
	public static bool add(IEnemy eobj, bool advanceAngleFlag, string bulletName, int generation, float x, float y, float angle, float angleRate, float speed, float speedRate) {
		// Names registered in SpriteManager.animaControl are sprite bullets; any other name goes
		// to ShotManager as a laser.
		if (true == SpriteManager.animaControl.ContainsKey(bulletName)) {
			return BulletManager.add(bulletName, generation, x, y, angle, angleRate, speed, speedRate);
		} else {
			return ShotManager.addLazer(eobj, advanceAngleFlag, bulletName, generation, x, y, ParamState.bulletDepth, angle, angleRate, speed, speedRate);
		}
	}
	public static void killAll() {
		for (int i = 0; i < ParamState.bulletMaxNum; i++) {
			// Every slot is visited, active or not; honey chips are skipped so they survive a
			// clear.
			if (bullets[i].behavior != Sprite.Behavior.HoneyChip) {
				bullets[i].generation = -1;
				bullets[i].disappear();
			}
		}
	}
	public static void killGeneration(int generation) {
		// Does nothing unless GameMain.useGeneration is set.
		if (!GameMain.useGeneration) {
			return;
		}
		for (int i = 0; i < ParamState.bulletMaxNum; i++) {
			// Chips and SpriteSet bullets carry generation -1, so only a call with -1 reaches
			// them.
			if (bullets[i].generation == generation) {
				bullets[i].generation = -1;
				bullets[i].disappear();
			}
		}
	}
}
