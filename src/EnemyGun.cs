/*
 * Runs one enemy as a small health state machine (Healthy, Damage, Death, then None) and fires
 * bullets through a list of EShooter objects. Start caches components, records the names of the
 * object's animation clips and registers the enemy with EnemyManager. Each call to move(tp) does
 * the following in order: advances the damage flash or the death animation, reports to lazerSlot,
 * projects the world position into the 2D pos_, runs every shooter, and optionally turns toward
 * the player. onDamage lowers hitpoint only while Healthy. At zero it calls onDeath, whose timer
 * later leads to off(), which unregisters the enemy. The set*Bullet helpers each add one EShooter
 * and do nothing once death has begun.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("EnemyGun")]
public class EnemyGun :
MonoBehaviour, IShooter, IEnemy {

	/// <summary>
	/// None is reached only after the death timer ends. The bullet setters reject both None and
	/// Death.
	/// </summary>
	public enum Condition {
		None = 0,
		Healthy,
		Damage,
		Death,
	};

	protected Vector2 pos_ = new Vector2(0, 0);
	/// <summary>
	/// This is static, so every enemy shares it; the first Start to run finds it.
	/// </summary>
	protected static Transform playerTransform = null;

	protected bool ready_ = true;
	protected bool status_ = false;

	/// <summary>
	/// While this is false, onDamage reports a miss. onDeath clears it so a dying enemy cannot be
	/// hit again.
	/// </summary>
	[SerializeField] protected bool colliderF_ = true;
	[SerializeField] protected float spCollider_ = 16.0f;
	protected bool hasLazerShooter_ = false;
	protected bool hasGeneration_ = false;
	/// <summary>
	/// -1 means no generation. onDeath removes bullets and lasers only when this is 0 or more.
	/// </summary>
	protected int generation_ = -1;
	[SerializeField] private float point_ = 10.0f;
	[SerializeField] private float honeyPoint_ = 10.0f;

	protected Transform gameObjectTransform;
	protected Animation gameObjectAnimation;
	public float rotSpeed = 0.8f;
	public bool lookPlayer = false;
	public float hitpoint = 10.0f;
	/// <summary>
	/// These are measured in the same units as the tp passed to move. With tp 1 per call, the
	/// damage flash lasts 15 calls and the death sequence 20.
	/// </summary>
	protected const float DAMAGETIME = 15.0f;
	protected const float DEATHTIME = 20.0f;
	/// <summary>
	/// Counts down whichever timed phase is active. onDamage or onDeath set it, and damageState or
	/// deathState decrease it.
	/// </summary>
	protected float dTimer;
	public DateTime dateTime;
	public DateTime createTime;
	protected Condition healthMode = Condition.Healthy;
	/// <summary>
	/// DAMAGECOLOR alternates with white while damageState flashes. DEATHCOLOR is applied once in
	/// onDeath.
	/// </summary>
	readonly Color DAMAGECOLOR = new Color(2.0f, 0.5f, 0.5f, 1.0f);
	readonly Color DEATHCOLOR = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	/// <summary>
	/// Filled in Start from the Animation component so that onDeath plays "death" only when such a
	/// clip exists.
	/// </summary>
	protected List<string> animaName = new List<string>();

	//DrawLazerのスロット
	public event Action<bool, Vector3, float> lazerSlot;

	/// <summary>
	/// Every shooter gets bulletControl(this, tp) on each move call.
	/// </summary>
	protected List<EShooter> eShooter = new List<EShooter>();
	public Vector2 pos {
		get { return pos_; }
		set { pos_ = value; }
	}

	public bool status {
		get { return status_; }
		set { status_ = value; }
	}

	public bool ready {
		get { return ready_; }
		set { ready_ = value; }
	}

	public bool colliderF {
		get { return colliderF_; }
		set { colliderF_ = value; }
	}

	public float spCollider {
		get { return spCollider_; }
		set { spCollider_ = value; }
	}

	public bool hasLazerShooter {
		get { return hasLazerShooter_; }
		set { hasLazerShooter_ = value; }
	}

	public bool hasGeneration {
		get { return hasGeneration_; }
		set { hasGeneration_ = value; }
	}

	public int generation {
		get { return generation_; }
		set { generation_ = value; }
	}

	public float point {
		get { return point_; }
		set { point_ = value; }
	}

	public float honeyPoint {
		get { return honeyPoint_; }
		set { honeyPoint_ = value; }
	}

	/// <summary>
	/// This body and setAttribute's are empty, so calling them does nothing.
	/// </summary>
	public void bullet(float tp) {}

	/// <summary>
	/// Decrements the global enemy count, removes this enemy from EnemyManager, and always returns
	/// true.
	/// </summary>
	public virtual bool off() {

		GameMain.enemyCount --;

		// EnemyManageから削除
		EnemyManager.removeFortScript(this);
		return true;
	}

	// アニメーションの再生
	public void setAnima(string animation) {
		gameObjectAnimation.Play(animation);
	}

	//色指定
	private void setColor(Color col) {
		// The object's own renderer is optional. Direct children are tinted below either way.
		if (gameObject.renderer != null &&
			gameObject.renderer.material != null) {
			gameObject.renderer.material.color = col;
		}

		// Only direct children are visited here; Util.setColor is given each child's object.
		int len = gameObject.transform.GetChildCount();
		for (int i = 0; i < len; i++) {
			Transform child = gameObject.transform.GetChild(i);
			if (child.gameObject != null) {
				Util.setColor(child.gameObject, col);
			}
		}
	}

	// 初期時に持っていたアニメーションか確認
	private bool haveAnima(string aname) {
		
		// Linear search over the clip names collected in Start. It returns false if the object had
		// no Animation component.
		foreach (string name in animaName) {
			if (aname.CompareTo(name) == 0) {
				return true;
			}
		}
		return false;
	}

	// 破壊時のプレハブの配置や爆発SEなど
	protected virtual void setDeathState() {
		SoundMan.PlaySE("SE_032", 0.0f, 1.0f, false);
		EffectManager.play("FireSA", new Vector3(pos.x, pos.y, ParamState.enemyDepth));
	}

	/// <summary>
	/// Order matters here: hitpoint and state change first, then the collider is disabled, the
	/// timer starts, and effects, grey color and the optional death clip follow.
	/// </summary>
	public virtual void onDeath() {
		// 配置した弾の削除
		if (generation >= 0 ) {
			BulletManager.killGeneration(generation);
			ShotManager.killGenerationLazer(generation);
		}
		hitpoint = 0;
		healthMode = Condition.Death;
		// Disabling the collider makes later onDamage calls return false, so onDeath cannot run
		// twice through damage.
		colliderF_ = false;
		dTimer = DEATHTIME;
		setDeathState();
		setColor(DEATHCOLOR);

		// 再生できるアニメーションがある場合
		if (haveAnima("death")) {
			gameObjectAnimation.Play("death");
		}
	}

	// ダメージを受ける
	public bool onDamage(float damage = 1.0f) {
		// 判定が消えてるなら
		if (!colliderF_) {
			// false tells the caller the hit did not register.
			return false;
		}

		// 正常状態の場合、ダメージ判定
		if (healthMode == Condition.Healthy) {

			// Damage counts only while Healthy. A hit during the Damage window still returns true
			// but costs nothing. Example: hitpoint 10, damage 4 leaves 6 and starts a 15-unit
			// flash, and further hits are ignored until it ends.
			if ((hitpoint -= damage) <= 0) {
				onDeath();
			}
			else {
				healthMode = Condition.Damage;
				dTimer = DAMAGETIME;
			}
		}
		return true;
	}

	/// <summary>
	/// Flashes during the damage window. (int)(dTimer/3) % 2 switches color every 3 units: dTimer
	/// 14 gives 4, which is even, so white; 11 gives 3, which is odd, so DAMAGECOLOR.
	/// </summary>
	protected void damageState(float tp = 1f) {
		// When the timer runs out it is clamped to 0, the enemy becomes Healthy and vulnerable
		// again, and white is restored.
		if ((dTimer -= tp) <= 0) {
			dTimer = 0;
			healthMode = Condition.Healthy;
			setColor(Color.white);	
		}
		else if (((int)(dTimer / 3) % 2) == 0) {
			setColor(Color.white);	
		}
		else {
			setColor(DAMAGECOLOR);	
		}
	}

	/// <summary>
	/// The base version ignores its arguments and returns false.
	/// </summary>
	public virtual bool awake(bool hasGeneration, int hitpoint, int point, int honey) { return false; }
	public void setAttribute(float angle, float angleRate, float speed, float speedRate) {}

	/// <summary>
	/// The white sphere is drawn at pos_ in game coordinates. The red one sits at the real
	/// transform, with a radius found by projecting the centre and a point spCollider_ to its right
	/// through g2pMatrix and measuring the distance between them.
	/// </summary>
	public void OnDrawGizmos() {
		if (colliderF_) {
			Gizmos.color = Color.white;
			Gizmos.DrawWireSphere(pos_, spCollider_);

			//実際の値を描く場合
			Vector4 p;
			Vector4 projected;

			p = new Vector4(pos_.x, pos_.y, ParamState.enemyDepth, 1);
			projected = GameMain.g2pMatrix * p;
			// Divides by w, the homogeneous coordinate, to get the projected point.
			projected *= 1.0f / projected.w;
			Vector4 p1 = new Vector4(pos_.x + spCollider_, pos_.y, ParamState.enemyDepth, 1);
			Vector4 projectedEdge = GameMain.g2pMatrix * p1;
			projectedEdge *= 1.0f / projectedEdge.w;
			projectedEdge = projectedEdge - projected;
			float radius = projectedEdge.magnitude;

			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(gameObject.transform.position, radius);
		}
	}

	// Use this for initialization
	public virtual void Start() {

		// Needs an object at the root path "/player"; the static cache is filled only once.
		if (playerTransform == null) {
			playerTransform = GameObject.Find("/player").GetComponent<Transform>();
		}

		gameObjectTransform = gameObject.GetComponent<Transform>();
		gameObjectAnimation = gameObject.GetComponent<Animation>();

		// アニメーションが存在するなら、アニメーション名を取得
		if (gameObjectAnimation != null) {
			// Enumerating an Animation yields one AnimationState per clip, and its name is what
			// Play expects.
			foreach (AnimationState a in gameObjectAnimation) {
				animaName.Add(a.name);
			}
		}

		// Registration here pairs with removeFortScript in off().
		EnemyManager.addFortScript(this);
	}

	// 自分の角度
	public float getAngle() {
		// Takes the forward axis (third column) of the world matrix, using its x and z parts.
		// Atan2 gives radians, and dividing by 2π turns them into turns between -0.5 and 0.5.
		// Forward along +z gives cos 0, sin 1, so 0.25.
		Matrix4x4 localMat = gameObjectTransform.localToWorldMatrix;
		float cos = localMat[0, 2];
		float sin = localMat[2, 2];
		return Mathf.Atan2(sin, cos) / (2 * Mathf.PI);
	}

	// 自分の正面ベクトル
	public Vector2 getVector() {
		Matrix4x4 localMat = gameObjectTransform.localToWorldMatrix;
		// The forward axis flattened to (x, z) and not normalised.
		return new Vector2(localMat[0, 2], localMat[2, 2]);
	}

	// 自分の破壊時
	private void deathState(float tp) {
		// Setting None leaves both timed branches of move idle, so off() runs only once.
		if ((dTimer -= tp) <= 0) {
			dTimer = 0;
			healthMode = Condition.None;
			off();
		}	
	}

	// 移動
	public virtual void move(float tp) {
		if (healthMode == Condition.Damage) {
			damageState(tp);
		}
		else if (healthMode == Condition.Death) {
			Vector3 curPos = gameObjectTransform.position;
			// The rise per call grows as the timer drains: (20 - dTimer)/10, so 0 on the first
			// call after onDeath and 1 when dTimer is 10.
			Vector4 destination = new Vector4(curPos.x, curPos.y + 1.0f * (DEATHTIME - dTimer) / 10, curPos.z, 1);
			gameObjectTransform.position = destination;
			// Spins DEATHTIME*tp degrees around up and tilts 10*tp around left each call.
			gameObjectTransform.Rotate(Vector3.up, DEATHTIME * tp);
			gameObjectTransform.Rotate(Vector3.left, 10 * tp);
			deathState(tp);
		}

		//DrawLazerにパラメータを送る
		if (lazerSlot != null) {

			// The first argument tells the listener whether the enemy is dying. pos is the value
			// from the previous call, because it is refreshed below.
			if(healthMode == Condition.Death) {
				lazerSlot(true, pos, getAngle());
			} else {
				lazerSlot(false, pos, getAngle());
			}
		}
		
		Vector3 p3 = gameObjectTransform.position;
		// Maps the world position through p2gMatrix and divides by w to refresh the 2D pos_ that
		// shooters and player tracking use.
		Vector4 projected = GameMain.p2gMatrix * new Vector4( p3.x, p3.y, p3.z, 1);
		projected *= 1.0f/projected.w;
		pos_ = new Vector2(projected.x, projected.y);

		if (eShooter != null) {
			// Shooters run after pos_ is refreshed, so they fire from this call's position.
			eShooter.ForEach((o) => {
				o.bulletControl(this, tp); }
			);
		}

		// プレイヤーを向く場合
		if (lookPlayer && healthMode != Condition.Death) {
			Vector3 tv = playerTransform.position;
			Vector2 mv = getVector();
			// The angle is computed from the 2D facing toward the player's position, negated, then
			// turned from degrees into radians for RotateAround.
			float diffang = -Util.calcAngleAndRotSpeed(new Vector2(mv.x, mv.y), new Vector2(tv.x - pos_.x, tv.y - pos_.y), rotSpeed);
			gameObjectTransform.RotateAround(Vector3.up, diffang / 360f * Mathf.PI * 2f);
		}
	}

	public void removeShooter(EShooter es) {
		eShooter.Remove(es);
	}

	protected static GameObject player = null;
	private string labelName_;
	public string labelName {
		get { return labelName_; }
		set { labelName_ = value; }
	}

	/// <summary>
	/// Replaces the list with a new one instead of clearing it.
	/// </summary>
	public void clearShooter() {
		eShooter = new List<EShooter>();
	}


	// 弾のセット
	public void setLookRangeBullet(string bulletName, float firstPosition = 20.0f,
		float angleRange = 0f, float speed = 10, float setSpeedVariate = 1, 
		float firstWait = 0, float waveWait = 1, int rangeCount = 1,
		int setCount = 1, int waveCount = 100) {

		// This same guard is in every bullet setter: no new shooters once death has started or
		// ended.
		if (healthMode == Condition.Death || healthMode == Condition.None) {
			return;
		}

		EShooter shooter = new EShooter();
		// Arguments follow the order of this class's setBullet: lookForward is true with a base
		// angle of 0, cycleWait is infinite and cycleCount is 1.
		shooter.setBullet(bulletName, false, firstPosition, true, 0, 0, angleRange, 0,
			speed, 0, setSpeedVariate, firstWait, float.PositiveInfinity, waveWait, rangeCount,
			setCount, 1, waveCount);
		eShooter.Add(shooter);
	}

	public void setRangeBullet(string bulletName, float firstPosition = 20.0f, float angle = 0.75f,
		float angleRange = 0f, float speed = 10, float setSpeedVariate = 1, 
		float firstWait = 0, float waveWait = 1, int rangeCount = 1,
		int setCount = 1, int waveCount = 100) {

		if (healthMode == Condition.Death || healthMode == Condition.None) {
			return;
		}

		EShooter shooter = new EShooter();
		// Same as setLookRangeBullet, but with lookForward false and the given fixed angle.
		shooter.setBullet(bulletName, false, firstPosition, false, 0, angle, angleRange, 0,
			speed, 0, setSpeedVariate, firstWait, float.PositiveInfinity, waveWait, rangeCount,
			setCount, 1, waveCount); 
		eShooter.Add(shooter);
	}
	
	public void setAroundBullet(string bulletName,
		float firstPosition = 20.0f, float angle = 0.75f,
		float angleVariate = 10, float speed = 10, float firstWait = 0,
		float cycleWait = 0.033333f, float waveWait = 10,
		int rangeCount = 4, int cycleCount = 32, int waveCount = 1) {
		if (healthMode == Condition.Death || healthMode == Condition.None) {
			return;
		}
		EShooter shooter = new EShooter();
		// A rangeCount above 1 is raised by one, so the default 4 becomes 5. angleRange is fixed
		// at 1 and setCount at 1.
		if (rangeCount > 1) { rangeCount += 1; }
		shooter.setBullet(bulletName, false, firstPosition, false, 0, angle, 1,
			angleVariate, speed, 0, 0, firstWait,
			cycleWait, waveWait, rangeCount, 1, cycleCount, waveCount); 
		eShooter.Add(shooter);
	}

	public void setBullet(string bulletName, bool boss = false, float firstPosition = 0f, 
		bool lookForward = false, float periodicAngle = 0f, float angle = 0, 
		float angleRange = 360, float angleVariate = 0, float speed = 10, 
		float speedVariate = 0, float setSpeedVariate = 0, float firstWait = 0, 
		float cycleWait = float.PositiveInfinity, float waveWait = 1, int rangeCount = 1,
		int setCount = 1, int cycleCount = 1, int waveCount = 1) {

		if (healthMode == Condition.Death || healthMode == Condition.None) {
			return;
		}

		// Passes every parameter unchanged to a fresh EShooter.
		EShooter shooter = new EShooter();
		shooter.setBullet(bulletName, boss, firstPosition, lookForward, periodicAngle, angle, angleRange, angleVariate,
			speed, speedVariate, setSpeedVariate, firstWait, 
			cycleWait, waveWait, rangeCount, setCount, cycleCount, waveCount);
		eShooter.Add(shooter);
	}
}
