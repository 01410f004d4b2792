/*
 * A pooled, frame-stepped 2D sprite that wraps a Unity GameObject and moves it on the XY plane at
 * a fixed depth. Construction parks it hidden at offPoint. setSpriteInfo, reached by sprite set
 * name through spriteInfo, loads meshes, collider radius, behavior, animation timing, lifetime and
 * trail settings from SpriteManager.animaControl; set() then places and activates it. Each
 * move(tp) picks the animation mesh, counts down the lifetime, adds spd*tp to pos_, deactivates
 * outside ParamState.guardBand, then steers or rotates by behavior. Headings are in turns, where
 * 1.0 is a full circle. The static oPlayerPosition and lookEnemyNum are shared by every sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Sprite
{
	/// <summary>
	/// Bit 0 (Iinitialized) asks set() and nextSprite() to reset the rotation to identity once,
	/// after which IinitializedMASK clears it. The other values are matched exactly by the switch
	/// in move, so they are codes rather than combinable flags: 6 means LookFirst, not Spin plus
	/// LookForward.
	/// </summary>
	public enum Behavior
	{
		None = 0,
		Iinitialized = 1,
		Spin = 2, // 回転するスプライト
		IinitializedSpin = Spin | Iinitialized,
		LookForward = 4, // 進行方向に向く
		LookFirst = 6, // 最初に進行方向に向く
		IinitializedLookFirst = 6 | Iinitialized, // 最初に進行方向に向く
		LookPlayer = 8, // Playerを見続ける
		LookPlayerSometime = 10, // Playerを時々見続ける
		LookPlayerSometimeAndGo = 12, // Playerを時々見続けた直線の動き
		SlowLookPlayer = 14, // Playerを指定された速度でしか見ていいない動き
		SlowLookPlayerAndGo = 16, // Playerを指定された速度でしか見ていいない直線の動き
		SlowLookEnemy = 18, // Enemyを指定された速度でしか見ていいない動き
		SlowLookEnemyAndGo = 20, // Enemyを指定された速度でしか見ていいない直線の動き
		LookAroundPlayer = 24, // Playerの周りを回る動き
		LookAroundPlayerAndGo = 26, // Playerの周りをうろちょろする動き
		AroundPlayerAndGo = 28, // Playerの周りを回る直線の動き
		HoneyChip = 30, // ハニーチップの動き
		IinitializedHoneyChip = 31,
		LookPlayerGoAndBack= 32, // 進行方向に向く
		LookPlayerBack = 34, // 逆を向いて進む
		RandamRot = 36,
		LookPlayerGoAndBackSpin = 38, // インベーダー
		FlightBoss = 40, // 空中に浮かんだボスの動き(going状態でない時)
		GroundBoss = 42, // 地上にいるボスの動き(going状態でない時)
		StopSpin = 44, // 回転するだけで進行しないスプライト
		IinitializedStopSpin = StopSpin | Iinitialized,
		StopRandamRot = 46,
		IinitializedMASK = 0xFFFE,
	}
	
	/// <summary>
	/// Player position read by every Player-relative behavior in move and shared by all sprites.
	/// </summary>
	public static Vector3 oPlayerPosition;
	public static Vector3 pPlayerPosition;
	/// <summary>
	/// Current target of the SlowLookEnemy behaviors, chosen by getEnemy and re-chosen once it is
	/// inactive or gone from EnemyManager.enemys.
	/// </summary>
	IEnemy lEnemy = null;
	protected const float offPoint = -100000.0f;

	/// <summary>
	/// Frame countdown for the LookPlayerSometime behaviors, where a negative value means the
	/// sprite may turn now. sometimeLength is recomputed from speed by setSpeed, setAngle and
	/// setAttribute.
	/// </summary>
	int sometime = -1;
	int sometimeLength = 8;
	
	protected Vector2 pos_ = new Vector2(0.0f, 0.0f);
	public Vector2 spd = new Vector2(0.0f, 0.0f);
	public Vector2 pos
	{
		get
		{
			return pos_;
		}
		set
		{
			pos_ = value;
		}
	}
	public bool status_ = false;
	public bool status
	{
		get
		{
			return status_;
		}
		set
		{
			status_ = value;
		}
	}
	protected bool colliderF_ = false;
    public bool colliderF
	{
		get
		{
			return colliderF_;
		}
		set
		{
			colliderF_ = value;
		}
	}
	protected float spCollider_ = 0.0f;
	public float spCollider
	{
		get
		{
			return spCollider_;
		}
		set
		{
			spCollider_ = value;
		}
	}
	public SpriteManager.SpriteSet spriteSet;
	public float localAngle;
	
	/// <summary>
	/// Heading in turns, from which spd is rebuilt as speed times cos and sin of angle*2π.
	/// localAngle is the facing used by behaviors that turn without moving.
	/// </summary>
	protected float angle;
	protected float radian;
	protected float speed;
	public float minCos;
	/// <summary>
	/// Squared sum of this radius and Player.spCollider, so a hit test can compare squared
	/// distances.
	/// </summary>
	protected float spColliderCal;
	
	protected SpriteAnimation.AnimaCommand command = SpriteAnimation.AnimaCommand.Loop;
	/// <summary>
	/// timeRatio is the clock length of one animation frame and timeRatioR its reciprocal. endTime
	/// is the frame count times timeRatio, and the mesh index is floor(now*timeRatioR). With
	/// timeRatio 2 and 4 frames, endTime is 8 and now 7 shows mesh 3.
	/// </summary>
	protected float timeRatio = 1.0f;
	protected float timeRatioR = 1.0f;
	protected float endTime = 1.0f;
	/// <summary>
	/// Counted down by tp in move. setSpriteInfo sets it to lifeTime*30.
	/// </summary>
	protected float lifeTimeFrame = 300.0f;
	public float rotationSpeed = 20.0f;
	public Behavior behavior;
	bool hasTail;
	float totalTime;
	
	protected SpriteManager.SpriteSet nextSpriteSet;
	protected SpriteManager.SpriteSet disappearSpriteSet;
	
	protected float depth;
	protected float now;

	public GameObject gameObject;
	protected Transform gameObjectTransform;
	
	protected Mesh[] meshes;
	protected MeshFilter meshFilter;
	protected Renderer renderer;
	protected GameObject tailObject;
	protected TrailRenderer tailRenderer;
	protected SpriteGizmo spriteGizmo;

	/// <summary>
	/// With makeInstance the template is cloned at (offPoint, offPoint, de), otherwise obj itself
	/// is wrapped. The tail TrailRenderer is cached only if a child named "tail" exists. The sprite
	/// starts inactive and hidden until set() is called.
	/// </summary>
	public Sprite(bool makeInstance, GameObject obj, float de)
	{
		if(makeInstance) {
			gameObject = UnityEngine.Object.Instantiate(obj, new Vector3(offPoint, offPoint, de), Quaternion.identity) as GameObject;
		} else {
			gameObject = obj;
		}
		gameObjectTransform = gameObject.transform;
		meshFilter = gameObject.GetComponent<MeshFilter>();
		renderer = gameObject.GetComponent<Renderer>();
		Transform tailT =  gameObjectTransform.FindChild("tail");
		if(tailT != null) {
			tailObject = tailT.gameObject;
			if(tailObject != null) {
				tailRenderer = tailObject.GetComponent<TrailRenderer>();
			}
		}
		spriteGizmo = gameObject.GetComponent<SpriteGizmo>();
		depth = de;
		
		pos_.x = offPoint;
		pos_.y = offPoint;
		status_ = false;
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Swaps to nextSpriteSet, which reloads every setting and restarts the animation clock and
	/// lifetime.
	/// </summary>
	public void nextSprite()
	{
		spriteInfo = nextSpriteSet;
		// A behavior with the Iinitialized bit gets its rotation reset once, and the bit is
		// dropped so the reset does not repeat.
		if((behavior & Behavior.Iinitialized) != 0) {
			behavior &= Behavior.IinitializedMASK;
			gameObjectTransform.rotation = Quaternion.identity;
		}
	}
	
	public virtual void move(float tp)
	{
		if(!status_) {
			return;
		}
		
		// Every command except Loop first puts now at the middle of the last frame. The half-frame
		// offset keeps now*timeRatioR clear of integer boundaries so floor picks the intended
		// mesh.
		if(now >= endTime) {
			switch(command) {
			case SpriteAnimation.AnimaCommand.End:
				// Holds the last frame by making frames 10000 clock units long. With 4 frames of 2
				// units: now 7 becomes floor(3.5)*10000 = 30000, endTime becomes 40000, and the
				// index stays 3.
				now = endTime - timeRatio / 2;
				timeRatio = 10000;
				now = Mathf.Floor(now * timeRatioR) * timeRatio;
				endTime = Mathf.Floor(endTime * timeRatioR) * timeRatio;
				timeRatioR = 1/timeRatio;
				break;
			case SpriteAnimation.AnimaCommand.Finish:
				now = endTime - timeRatio / 2;
				off();
				break;
			case SpriteAnimation.AnimaCommand.Next:
				now = endTime - timeRatio / 2;
				nextSprite();
				break;
			case SpriteAnimation.AnimaCommand.Loop:
				// Restarts at the middle of the first frame.
				now = timeRatio / 2;
				break;
			default:
				now = endTime - timeRatio / 2;
				break;
			}
		}
		meshFilter.mesh = meshes[(int)(now * timeRatioR)];

		// When the lifetime runs out, the sprite moves on to its next sprite set, which reloads
		// lifeTimeFrame.
		if((lifeTimeFrame -= tp) < 0) {
			nextSprite();
		}
		now += tp;
		pos_.x += spd.x * tp;
		pos_.y += spd.y * tp;
		gameObjectTransform.position = new Vector3(pos_.x, pos_.y, depth);
		if(pos_.x < ParamState.guardBand.xMin || pos_.x > ParamState.guardBand.xMax || pos_.y < ParamState.guardBand.yMin || pos_.y > ParamState.guardBand.yMax) {
			// The base off() returns true, so the rest of move is skipped once the sprite leaves
			// the guard band.
			if(off()) return;
		}
		
		// Largest turn allowed this step, in degrees (the results of Util.calcAngle are divided by
		// 360 to give turns). Note that the circling behaviors below use rotationSpeed as a radius
		// instead.
		float rs = rotationSpeed * tp;
		switch(behavior) {
		case Behavior.LookForward:
			// A far target at z -10000 with world forward as the up hint turns the sprite's local
			// Y axis toward (spd.x, spd.y). getAngle reads that axis back.
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			break;
		case Behavior.LookFirst:
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			behavior = Behavior.None;
			break;
		case Behavior.LookPlayer:
			gameObjectTransform.LookAt(new Vector3(oPlayerPosition.x, oPlayerPosition.y, - 10000), Vector3.forward);
			break;
		case Behavior.LookPlayerSometime:
			float ttcos = Mathf.Cos(localAngle * Mathf.PI * 2);
			float ttsin = Mathf.Sin(localAngle * Mathf.PI * 2);
			float angl = Util.calcAngle(new Vector2(ttcos, ttsin), new Vector2(oPlayerPosition.x - pos_.x, oPlayerPosition.y - pos_.y));
			float angls = Mathf.Abs(angl);
			// Turns only when the countdown is below zero and the error is over half a step, and
			// only by whole multiples of rs, at least one. With rs 10: an error of 37 turns 30,
			// and an error of 7 turns 10. After a turn it waits sometimeLength calls.
			if(sometime < 0 && angls > rs * 0.5f) {
				float toSpin = (Mathf.Floor(Mathf.Max(angls, rs) / rs) * rs) * System.Math.Sign(angl);
				localAngle += toSpin / 360;
				ttcos = Mathf.Cos(localAngle * Mathf.PI * 2);
				ttsin = Mathf.Sin(localAngle * Mathf.PI * 2);
				gameObjectTransform.LookAt(new Vector3(pos_.x + ttcos, pos_.y + ttsin, - 10000), Vector3.forward);
				sometime = sometimeLength;
			} else {
				sometime--;
			}
			break;
		case Behavior.LookPlayerSometimeAndGo:
			float angll = Util.calcAngle(new Vector2(spd.x, spd.y), new Vector2(oPlayerPosition.x - pos_.x, oPlayerPosition.y - pos_.y));
			float anglls = Mathf.Abs(angll);
			// Same stepping as above, but the sprite stops for the turning frame and then moves on
			// at speed along the new angle.
			if(sometime < 0 && anglls > rs * 0.5f) {
				float toSpin = (Mathf.Floor(Mathf.Max(anglls, rs) / rs) * rs) * System.Math.Sign(angll);
				angle += toSpin / 360;
				spd.x = 0;
				spd.y = 0;
				sometime = sometimeLength;
			} else {
				spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
				spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
				gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
				sometime--;
			}
			localAngle = angle;
			break;
		case Behavior.SlowLookPlayer:
			float tcos = Mathf.Cos(localAngle * Mathf.PI * 2);
			float tsin = Mathf.Sin(localAngle * Mathf.PI * 2);
			float rotAng = Util.calcAngleAndRotSpeed(new Vector2(tcos, tsin), new Vector2(oPlayerPosition.x - pos_.x, oPlayerPosition.y - pos_.y), rs);
			localAngle += rotAng  / 360 ;
			tcos = Mathf.Cos(localAngle * Mathf.PI * 2);
			tsin = Mathf.Sin(localAngle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + tcos, pos_.y + tsin, - 10000), Vector3.forward);
			break;
		case Behavior.SlowLookPlayerAndGo:
			float ang =  Util.calcAngleAndRotSpeed(new Vector2(spd.x, spd.y), new Vector2(oPlayerPosition.x - pos_.x, oPlayerPosition.y - pos_.y), rs);
			angle += ang / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			localAngle = angle;
			break;
		case Behavior.SlowLookEnemy:
			tcos = Mathf.Cos(localAngle * Mathf.PI * 2);
			tsin = Mathf.Sin(localAngle * Mathf.PI * 2);
			lookEnemy(rs, tcos, tsin, ref localAngle);
			tcos = Mathf.Cos(localAngle * Mathf.PI * 2);
			tsin = Mathf.Sin(localAngle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + tcos, pos_.y + tsin, - 10000), Vector3.forward);
			break;
		case Behavior.SlowLookEnemyAndGo:
			// Speed is scaled by the factor lookEnemy returns, so the sprite slows while it faces
			// away from its target.
			float angss = lookEnemy(rs, spd.x, spd.y, ref angle);
			spd.x = speed * angss * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * angss * Mathf.Sin(angle * Mathf.PI * 2);
			localAngle = angle;
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			break;
		// One-shot: faces along angle, then drops to None.
		case Behavior.LookAroundPlayer:
			float aa = rotationSpeed * Mathf.Cos(angle * Mathf.PI * 2);
			float bb = rotationSpeed * Mathf.Sin(angle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + aa, pos_.y + bb, - 10000), Vector3.forward);
			behavior = Behavior.None;
			break;
		case Behavior.AroundPlayerAndGo:
			// Picks a random point on a circle of radius rotationSpeed around the player and turns
			// fully toward it in one step, without limit. It then switches to None and keeps
			// flying straight.
			float pa = UnityEngine.Random.Range(0.0f, 1.0f);
			float aca = oPlayerPosition.x + rotationSpeed * Mathf.Cos(pa * Mathf.PI * 2);
			float acb = oPlayerPosition.y + rotationSpeed * Mathf.Sin(pa * Mathf.PI * 2);
			float ag =  Util.calcAngle(new Vector2(spd.x, spd.y), new Vector2(aca - pos.x, acb - pos.y));
			angle += ag / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			localAngle = angle;
			behavior = Behavior.None;
			break;
		case Behavior.LookAroundPlayerAndGo:
			float pp = UnityEngine.Random.Range(0.0f, 1.0f);
			float acc = oPlayerPosition.x + rotationSpeed * Mathf.Cos(pp * Mathf.PI * 2);
			float acd = oPlayerPosition.y + rotationSpeed * Mathf.Sin(pp * Mathf.PI * 2);
			float agg =  Util.calcAngle(new Vector2(spd.x, spd.y), new Vector2(acc - pos.x, acd - pos.y));
			angle += agg / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			localAngle = angle;
			// Unlike AroundPlayerAndGo, this one keeps facing its heading through LookForward
			// afterwards.
			behavior = Behavior.LookForward;
			break;
		case Behavior.LookPlayerGoAndBack:
			// totalTime is reset in setSpriteInfo, so the toward and away phases restart with each
			// sprite set.
			totalTime += tp;
			// The sign flips the target between the player and the opposite direction. The +0.2
			// bias makes the towards-player phases longer than the away phases.
			// LookPlayerGoAndBackSpin uses +0.6, which lengthens them further.
			float totalTimeSignSin = Mathf.Sign(Mathf.Sin(totalTime / 4) + Mathf.Cos(totalTime / 16) + 0.2f);
			float ang1 =  Util.calcAngleAndRotSpeed(new Vector2(spd.x, spd.y), new Vector2((oPlayerPosition.x - pos_.x) * totalTimeSignSin, (oPlayerPosition.y - pos_.y) * totalTimeSignSin), rs);
			angle += ang1 / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			localAngle = angle;
			break;
		case Behavior.LookPlayerGoAndBackSpin:
			totalTime += tp;
			float totalTimeSignSin1 = Mathf.Sign(Mathf.Sin(totalTime / 4) + Mathf.Cos(totalTime / 16) + 0.6f);
			float ang2 =  Util.calcAngleAndRotSpeed(new Vector2(spd.x, spd.y), new Vector2((oPlayerPosition.x - pos_.x) * totalTimeSignSin1, (oPlayerPosition.y - pos_.y) * totalTimeSignSin1), rs);
			angle += ang2 / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			// Steers like LookPlayerGoAndBack, but the visual spins at 20 degrees per unit of tp
			// instead of facing the heading, and localAngle is left unchanged.
			gameObjectTransform.Rotate (Vector3.forward, 20 * tp);
			break;
		case Behavior.LookPlayerBack:
			// Flipping the vector to the player steers the sprite directly away from the player.
			float bcsM = -1.0f;
			float ang3 =  Util.calcAngleAndRotSpeed(new Vector2(spd.x, spd.y), new Vector2((oPlayerPosition.x - pos_.x) * bcsM, (oPlayerPosition.y - pos_.y) * bcsM), rs);
			angle += ang3 / 360;
			spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
			spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
			gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
			localAngle = angle;
			break;
		case Behavior.HoneyChip:
			Vector3 p = new Vector3(oPlayerPosition.x - pos.x, oPlayerPosition.y - pos.y, 0);
			float mag = p.magnitude;
			// Within 200 units of the player it homes at 15 times speed along the unit vector to
			// the player. Otherwise it falls straight down at speed.
			if(mag < 200) {
				p /= mag;
				spd.x = speed * p.x * 15.0f;
				spd.y = speed * p.y * 15.0f;
			} else {
				spd.x = 0;
				spd.y = -speed;
			}
			break;
		case Behavior.Spin:
			gameObjectTransform.Rotate (Vector3.forward, rs);
			break;
		case Behavior.StopSpin:
			// Velocity is zeroed on every step, so only the rotation changes.
			spd.x = spd.y = 0;
			speed = 0;
			gameObjectTransform.Rotate (Vector3.forward, rs);
			break;
		case Behavior.RandamRot:
			// One-shot random facing between 0 and 360 degrees, then None.
			float pr = UnityEngine.Random.Range(0.0f, 1.0f);
			gameObjectTransform.rotation = Quaternion.identity;
			gameObjectTransform.Rotate (Vector3.forward, pr * 360);
			behavior = Behavior.None;
			break;
		case Behavior.StopRandamRot:
			spd.x = spd.y = 0;
			speed = 0;
			float sr = UnityEngine.Random.Range(0.0f, 1.0f);
			gameObjectTransform.rotation = Quaternion.identity;
			gameObjectTransform.Rotate (Vector3.forward, sr * 360);
			behavior = Behavior.None;
			break;
		default:
			break;
		}
	}
	private static int lookEnemyNum = 0;
	/// <summary>
	/// Round-robin search shared by all sprites. It starts at lookEnemyNum modulo the count and
	/// checks at most count nodes, wrapping to First. It takes the first enemy whose status is true
	/// and advances lookEnemyNum past each one checked, so successive callers spread their targets.
	/// With 5 enemies and lookEnemyNum 7, the search starts at index 2. An empty list or no active
	/// enemy gives null.
	/// </summary>
	void getEnemy() 
	{
		// 指定された数字までEnemyをスキップする
		LinkedListNode<IEnemy> chk = EnemyManager.enemys.First;
		int cnt = EnemyManager.enemys.Count;
		// 総数を超えていたら頭に持っていく
		if(cnt > 0) {
			lookEnemyNum = lookEnemyNum % cnt;
			for(int lrp = 0; lrp < lookEnemyNum; lrp++) {
				chk = chk.Next;
			}
			for(int lp = 0; lp < cnt; lp++) {
				IEnemy checkEnemy = chk.Value;
				lookEnemyNum++;
				if(checkEnemy.status) {
					lEnemy = checkEnemy;
					return;
				}
				chk = chk.Next;
				if(chk == null) {
					chk = EnemyManager.enemys.First;
				}
			}
		}
		lEnemy = null;
	}
	
	// rotSp 回転する速度(-360.0f～360.0f)
	// xv    移動のx軸の速度
	// yv    移動のy軸の速度
	float lookEnemy(float rotSp, float xv, float yv, ref float ang) 
	{
		// Re-acquires a target when there is none, when the last one left EnemyManager.enemys, or
		// when it is inactive.
		if(lEnemy == null || !EnemyManager.enemys.Contains(lEnemy) || !lEnemy.status) {
			getEnemy();
		}
		Vector2 sc; 
		if(lEnemy == null) {
			// Without a target it aims at a point far above the horizontal centre of the screen.
			sc = new Vector2(ParamState.width / 2, 10000.0f);
		} else {
			sc = lEnemy.pos;
		}

		// Error to the target in turns. The returned factor 1 - a² uses this unclamped value: 90
		// degrees off (0.25) gives 0.9375, and 180 degrees off gives 0.75.
		float angle = Util.calcAngle(new Vector2(xv, yv), sc - pos_) / 360.0f;
		
		float cosAngle = 1.0f - angle * angle; // 角度による減算を現象指せる程度に速度に係数をかける
		// Clamps the turn to ±rotSp degrees and adds it to ang through the ref parameter.
		angle = Mathf.Min(Mathf.Max(angle, -rotSp / 360.0f), rotSp / 360.0f);
		ang = ang + angle;
		return  cosAngle;
	}
		
	
	public void setSpriteInfo(string aName)
	{
		SpriteManager.AnimaControl aControl;
		// An unknown name leaves every setting unchanged.
		if(!SpriteManager.animaControl.TryGetValue(aName, out aControl)) {
			return;
		}
		spriteSet = aControl.spriteSet;
		
		spCollider_ = aControl.spCollider;
		if(spriteGizmo != null) spriteGizmo.spCollider = spCollider_;
		spColliderCal = (spCollider_ + Player.spCollider) * (spCollider_ + Player.spCollider);
		// A radius of zero or less turns collision off.
		if(spCollider_ <= 0.0f) {
			colliderF_ = false;
		} else {
			colliderF_ = true;
		}
		
		behavior = aControl.spriteBehavior;

		command = aControl.animaCommand;
		nextSpriteSet = aControl.nextSpriteSet;
		disappearSpriteSet = aControl.disappearSpriteSet;
		
		meshes = aControl.spriteMeshes;
		// Shows the first mesh at once, before move first runs.
		meshFilter.mesh = meshes[0];
		renderer.sharedMaterial = aControl.spriteRenderers.sharedMaterial;
		
		timeRatio = aControl.animaTimeRatio;
		// endTime spans all frames, and now starts at the middle of the first frame.
		endTime = aControl.animaSpriteLengrh * timeRatio;
		timeRatioR = 1 / timeRatio;
		now = timeRatio / 2;

		lifeTimeFrame = aControl.lifeTime * 30.0f;
		rotationSpeed = aControl.rotationSpeed;
		// Stores cos(rotationSpeed/180 + π) in minCos.
		minCos = Mathf.Cos(rotationSpeed / 180 + Mathf.PI);
		
		hasTail = false;
		totalTime = 0.0f;
		// A trail is used only when both the sprite set defines one and the object has a tail
		// child. show() checks hasTail.
		if(aControl.tailControl != null && tailRenderer != null) {
			hasTail = true;
			// How long the trail should be
			tailRenderer.time = aControl.tailControl.time;
			// The width of the trail
			tailRenderer.startWidth = aControl.tailControl.startWidth;
			tailRenderer.endWidth = aControl.tailControl.endWidth;
			tailRenderer.material = aControl.tailControl.material;
		}

	}

	public SpriteManager.SpriteSet spriteInfo {
		set {
			// Converts the enum value to its name, because animaControl is looked up by name.
			string aName = System.Enum.GetName( typeof(SpriteManager.SpriteSet), (int)value );
			setSpriteInfo(aName);
		}
	}

	public void setSprite(SpriteManager.SpriteSet sp)
	{
		spriteInfo = sp;
	}

	/// <summary>
	/// Reports whether the current behavior drives the heading through angle (angle) or the facing
	/// through localAngle (local). All other behaviors report both false.
	/// </summary>
	public void getAngleBehaviorFlag(out bool angle, out bool local)
	{
		angle = local = false;
		switch(behavior) {
		case Behavior.LookPlayerSometime:
			local = true;
			break;
		case Behavior.LookPlayerSometimeAndGo:
			angle = true;
			break;
		case Behavior.SlowLookPlayer:
			local = true;
			break;
		case Behavior.SlowLookPlayerAndGo:
			angle = true;
			break;
		case Behavior.SlowLookEnemy:
			local = true;
			break;
		case Behavior.SlowLookEnemyAndGo:
			angle = true;
			break;
		case Behavior.AroundPlayerAndGo:
			angle = true;
			break;
		case Behavior.LookAroundPlayerAndGo:
			angle = true;
			break;
		case Behavior.LookPlayerGoAndBack:
			angle = true;
			break;
		default:
			break;
		}
	}
	
	public float getAngle()
	{
		// Column 1 of the world matrix is the local Y axis, which LookAt points along the heading.
		// atan2 divided by 2π gives that heading in turns, in the range -0.5 to 0.5.
		Matrix4x4 matrix = gameObjectTransform.localToWorldMatrix;
		float x = matrix[0, 1];
		float y = matrix[1, 1];
		return Mathf.Atan2(y, x) / (Mathf.PI*2);
	}
	
	public void setSpeed(float sp)
	{
		bool anglef, localf;
		getAngleBehaviorFlag(out anglef, out localf);
		// For behaviors that do not own angle, the heading comes from the current facing, so a
		// sprite aimed with LookAt moves where it points.
		if(!anglef) {
			angle = getAngle();
		}
		speed = sp;
		// sometimeLength is 24/|speed| truncated, and at least 1. Speed 4 gives 6 calls, and speed
		// 30 gives 1.
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f / speed), 1);
		spd.x = sp * Mathf.Cos(angle * Mathf.PI * 2);
		spd.y = sp * Mathf.Sin(angle * Mathf.PI * 2);
	}
	
	public void setAngle(float ang)
	{
		bool anglef, localf;
		getAngleBehaviorFlag(out anglef, out localf);
		angle = ang;
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f / speed), 1);
		spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
		spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
		// Faces the new heading immediately.
		gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
	}
	public void setAttribute(float ag, float sp)
	{
		// Sets both the heading and the facing to ag, in turns.
		angle = localAngle = ag;
		speed = sp;
		sometimeLength = (int)Mathf.Max(Mathf.Abs(24.0f / speed), 1);
		spd.x = speed * Mathf.Cos(angle * Mathf.PI * 2);
		spd.y = speed * Mathf.Sin(angle * Mathf.PI * 2);
		gameObjectTransform.LookAt(new Vector3(pos_.x + spd.x, pos_.y + spd.y, - 10000), Vector3.forward);
	}
	
	/// <summary>
	/// Places the sprite ofs units from pos along ang, in turns, and aims it with LookAt along that
	/// offset.
	/// </summary>
	public void setPosAngDrill(Vector2 pos, float ofs, float ang)
	{
		float x = ofs * Mathf.Cos(ang * Mathf.PI * 2);
		float y = ofs * Mathf.Sin(ang * Mathf.PI * 2);
		gameObjectTransform.LookAt(new Vector3(pos_.x + x, pos_.y + y, - 10000), Vector3.forward);
		pos_.x = pos.x + x;
		pos_.y = pos.y + y;
	}
	
	public void setPosRot(Vector3 pos, Quaternion rot) 
	{
		// Writes only the transform. The next move overwrites the position from pos_.
		gameObjectTransform.position = pos;
		gameObjectTransform.rotation = rot;
	}

	public void setLocalPosRot(Vector3 pos, Quaternion rot) 
	{
		gameObjectTransform.localPosition = pos;
		gameObjectTransform.localRotation = rot;
	}
	
	public virtual void set(Behavior bh, float tx, float ty, float tz, float ts = 0, float startTime = 0)
	{
		// Passing 0 keeps the current behavior.
		if(bh != 0) {
			behavior = bh;
		}
		if((behavior & Behavior.Iinitialized) != 0) {
			behavior &= Behavior.IinitializedMASK;
			gameObjectTransform.rotation = Quaternion.identity;
		}
		// Extrapolates along spd by startTime - ts. With spd (2, 0), ts 0 and startTime 3, x
		// becomes tx + 6.
		pos_.x = tx + spd.x * (startTime - ts);
		pos_.y = ty + spd.y * (startTime - ts);
		depth = tz;
		status_ = true;
		show();
		
		gameObjectTransform.position = new Vector3(pos_.x, pos_.y, depth);
	}
	
	/// <summary>
	/// Deactivates, hides and parks the sprite. move returns early when this returns true.
	/// </summary>
	public virtual bool off()
	{
		status_ = false;
		hide();
		gameObjectTransform.position = new Vector3(Sprite.offPoint, Sprite.offPoint, ParamState.bulletDepth); // 見えない位置に移動する
		return true;
	}

	public void hide()
	{
		renderer.enabled = false;
		if(tailRenderer != null) {
			tailRenderer.enabled = false;
		}
	}
	
	public void show()
	{
		renderer.enabled = true;
		// The trail is re-enabled only when the current sprite set configured one.
		if(hasTail && tailRenderer != null) {
			tailRenderer.enabled = true;
		}
	}
}
