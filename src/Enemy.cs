/*
 * Drives one enemy: a Sprite with health, score and honey values, a state machine of Healthy,
 * Damage, Death and None, and a separate fighter model instantiated from a prefab. Each frame
 * EnemyManager calls move and then bullet. move advances the damage or death timer and reports the
 * laser state to lazerSlot subscribers. It then lets every IMoveControler in moveControler add to
 * angle and speed, and projects the sprite position through GameMain.g2pMatrix onto the model. An
 * enemy is built with ready true and filled from its model by setModelInfo. It only takes damage
 * and can be removed once ready is cleared, as setAttribute does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Enemy:Sprite, IEnemy{
	/// <summary>
	/// Damage and Death each last until dTimer runs out; Damage then returns to Healthy, and Death
	/// moves on to None, where the enemy is switched off.
	/// </summary>
	public enum Condition{
		None,
		Healthy,
		Damage,
		Death,
	}
	
	/**
			Defenition for create sub-class
	*/
	public interface IMoveControler{
		float angleRate{ get; }
		float speedRate{ get; }
		void timeReset();
		/// <summary>
		/// Called once per frame with the frame time; implementations add to self.angle and
		/// self.speed rather than overwrite them, so several controllers stack.
		/// </summary>
		void moveOne(Enemy self,float tp);
	}
	
	private bool hasLazerShooter_;
	/// <summary>
	/// Raised on every move call with whether the enemy is dead, its position and its angle.
	/// </summary>
	public event Action<bool,Vector3,float> lazerSlot;
	public virtual bool isBoss(){ return false; }
	
	/**
		Difenitions
	*/
	protected const float DAMAGETIME = 15.0f;
	/// <summary>
	/// Timer lengths in the same units as the tp passed to move: a hit sets dTimer to DAMAGETIME,
	/// death sets it to DEATHTIME.
	/// </summary>
	protected const float DEATHTIME = 20.0f;
	
	protected float angleRate;
	protected float speedRate;
	/// <summary>
	/// Last clock value written by PathMove; if the path clock goes backwards, timeReset is set
	/// true.
	/// </summary>
	protected float pathTime;
	protected bool timeReset = true;
	
	/// <summary>
	/// Does nothing once dead or switched off; subclasses put their firing in bulletControl.
	/// </summary>
	public void bullet(float tp){
		if(healthMode == Condition.Death || healthMode == Condition.None)
			return;
		bulletControl(tp);
	}
	protected virtual void bulletControl(float tp){
		
	}
	/// <summary>
	/// Stays true from construction until set false; while it is true, hits cost no health and off
	/// refuses to remove the enemy.
	/// </summary>
	public bool ready{
		get{
			return ready_;
		}
		set{
			ready_ = value;
		}
	}
	private bool ready_ = true;
	public bool hasLazerShooter{
		get{
			return hasLazerShooter_;
		}
		set{
			hasLazerShooter_ = value;
		}
	}
	
	private bool hasGeneration_;
	public bool hasGeneration{
		get{
			return hasGeneration_;
		}
		set{
			hasGeneration_ = value;
		}
	}
	private int generation_ = -1;
	public int generation{
		get{
			return generation_;
		}
		set{
			generation_ = value;
		}
	}
	
	private float healthCount_ = 2.0f;
	public float healthMax = 2.0f;
	/// <summary>
	/// Setting healthCount also sets healthMax, so the damage ratio 1 - healthCount_/healthMax
	/// starts at 0; later hits lower only healthCount_.
	/// </summary>
	public float healthCount{ 
		get{
			return healthCount_;
		}
		set{
			healthCount_ = value;
			healthMax = value;
		}
	}
	
	private float point_ = 2.0f;
	public float point{
		get{
			return point_;
		}
		set{
			point_ = value;
		}
	}
	
	private float honeyPoint_ = 10.0f;
	public float honeyPoint{
		get{
			return honeyPoint_;
		}
		set{
			honeyPoint_ = value;
		}
	}
	
	public float defaultSpeed = 5.0f;
	public GameObject enemyFighter;
	public Transform enemyFighterTransform;
	public EnemyFighter enemyFighterScript;
	protected Condition healthMode;
	protected float dTimer;
	
	public System.DateTime dateTime;
	
	public System.DateTime createTime;
	
	/// <summary>
	/// Instantiates the given prefab as the fighter model at offPoint, offPoint, bulletDepth and
	/// also stores it in GameMain.bossInstantiate.
	/// </summary>
	public Enemy (
	             GameObject obj, 
	             GameObject boss, 
	             float de
	             ):base(true,obj,de){
		moveControler = new List<IMoveControler>();
		ready = true;
		dateTime = createTime = System.DateTime.Now;
		colliderF = true;
		healthMode = Condition.Healthy;
		GameMain.bossInstantiate = enemyFighter = UnityEngine.Object.Instantiate(
			boss,
			new Vector3( 
			            offPoint,
			            offPoint,
			            ParamState.bulletDepth
			            ),
			Quaternion.identity) as GameObject;
		enemyFighterTransform = enemyFighter.transform;
		//terms to get enemy animation
		enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
	}
	
	protected string enemyName = string.Empty;
	
	/// <summary>
	/// Instantiates the model registered in EnemyManager.enemyModel under ename, so that name must
	/// already be loaded; ename is also kept to choose the death effect.
	/// </summary>
	public Enemy (
	             GameObject obj, 
	             string ename,
	             float de
	             ):base(true,obj,de){
		moveControler = new List<IMoveControler>();
		ready = true;
		dateTime = createTime = System.DateTime.Now;
		colliderF = true;
		healthMode = Condition.Healthy;
		enemyName = ename;
		enemyFighter = UnityEngine.Object.Instantiate(
			EnemyManager.enemyModel[ename],
			new Vector3( 
			            offPoint,
			            offPoint,
			            ParamState.bulletDepth
			            ),
			Quaternion.identity) as GameObject;
		enemyFighterTransform = enemyFighter.transform;
		//terms to get enemy animation
		enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
	}
	
	/// <summary>
	/// Picks the model by cycling: totalEnemyCount modulo the number of loaded models indexes
	/// EnemyModels by position, e.g. with 10 models loaded and 13 enemies created so far it takes
	/// index 3, e030.
	/// </summary>
	public Enemy (
	             GameObject obj, 
	             float de
	             ):base(true,obj,de){
		moveControler = new List<IMoveControler>();
		ready = true;
		dateTime = createTime = System.DateTime.Now;
		colliderF = true;
		healthMode = Condition.Healthy;
		string enemyModelName = Enum.GetName(
			typeof(EnemyManager.EnemyModels),
			EnemyManager.totalEnemyCount % EnemyManager.enemyModel.Count
			);
		enemyName = enemyModelName;
		enemyFighter = UnityEngine.Object.Instantiate(
			EnemyManager.enemyModel[enemyModelName],
			new Vector3( 
			            offPoint,
			            offPoint,
			            ParamState.bulletDepth
			            ),
			Quaternion.identity) as GameObject;
		enemyFighterTransform = enemyFighter.transform;
		//terms to get enemy animation
		enemyFighterScript = enemyFighter.GetComponent<EnemyFighter>();
	}
	
	public virtual void removeShooter(EShooter es){
	}
	
	public void setModelColor(Color col){
		if(enemyFighterScript != null){
			enemyFighterScript.setModelColor(col);
		}
	}
	
	/// <summary>
	/// Copies stats from the fighter script, scaled by the GameMain ratios. For example, a model
	/// healthCount of 2 with hitpointRatio 1.5 gives 3, which also becomes healthMax. Nothing
	/// changes when the model has no EnemyFighter.
	/// </summary>
	public void setModelInfo(){
		if(enemyFighterScript != null){
			healthCount = enemyFighterScript.healthCount*GameMain.hitpointRatio;
			point = enemyFighterScript.point*GameMain.scorepointRatio;
			honeyPoint = enemyFighterScript.honeyPoint*GameMain.honeyRatio;
			spCollider = enemyFighterScript.collider;
			if(spriteGizmo != null){
				spriteGizmo.spCollider = spCollider_;
			}
			// Squared sum of this collider and the player's, e.g. 10 and 5 give 225.
			spColliderCal = (spCollider_+Player.spCollider) * (spCollider_+Player.spCollider);
		}
	}
	
	/// <summary>
	/// Shows the disappear sprite and starts the death timer. The e000 to e020 group and the e030
	/// to e050 group each play one of three effects at random and differ only in the sound and its
	/// volume. e060 to e090 play a single other effect. Any other name gets no effect or sound
	/// here.
	/// </summary>
	protected virtual void setDeathState(){
		setSprite(disappearSpriteSet);
		dTimer = DEATHTIME;
		if(enemyName.CompareTo("e000") == 0 ||
		   enemyName.CompareTo("e010") == 0 ||
		   enemyName.CompareTo("e020") == 0
		   ){
			// Range with int bounds excludes the upper bound, so variant is 0, 1 or 2.
			int variant = UnityEngine.Random.Range(0,3);
			if(variant == 0){
				EffectManager.play("FireSAa",new Vector3(
					pos.x,pos.y,depth));
			}else if(variant == 1){
				EffectManager.play("FireSAb",new Vector3(
					pos.x,pos.y,depth));
			}else{
				EffectManager.play("FireSAc",new Vector3(
					pos.x,pos.y,depth));
			}
			SoundMan.PlaySE("brg_se_expS",0,0.5f,false);
		}else if(enemyName.CompareTo("e030") == 0 ||
		   enemyName.CompareTo("e040") == 0 ||
		   enemyName.CompareTo("e050") == 0
		   ){
			int variant = UnityEngine.Random.Range(0,3);
			if(variant == 0){
				EffectManager.play("FireSAa",new Vector3(
					pos.x,pos.y,depth));
			}else if(variant == 1){
				EffectManager.play("FireSAb",new Vector3(
					pos.x,pos.y,depth));
			}else{
				EffectManager.play("FireSAc",new Vector3(
					pos.x,pos.y,depth));
			}
			SoundMan.PlaySE("brg_se_expM",0,0.7f,false);
		}else if(enemyName.CompareTo("e060") == 0 ||
		   enemyName.CompareTo("e070") == 0 ||
		   enemyName.CompareTo("e080") == 0 ||
		   enemyName.CompareTo("e090") == 0
		   ){
			EffectManager.play("FireSA2",new Vector3(
				pos.x,pos.y,depth));
			SoundMan.PlaySE("brg_se_expL",0,1.0f,false);
		}
	}
	
	/// <summary>
	/// Stops the sprite and zeroes health. It also turns off collisions so later onDamage calls
	/// return false, then starts the death sequence before scoring.
	/// </summary>
	protected virtual void onDeath(){
		spd.x = spd.y = 0;
		healthCount_ = 0;
		healthMode = Condition.Death;
		colliderF = false;
		setDeathState();
		
		// Checked before killEnemys is incremented, so the drop goes to the non-boss kill made
		// while the count equals dropPartEnemy, e.g. with dropPartEnemy 5 it is the sixth kill.
		if(GameMain.killEnemys == GameMain.dropPartEnemy && !isBoss()){
			BulletManager.addDropPart(
				pos.x,
				pos.y,
				spCollider_*4f);
		}
		GameMain.killEnemys++;
		Main.killEnemys++;
		// point and honeyPoint are truncated to int, e.g. 2.7 adds 2.
		Main.score += (int)point;
		BulletManager.addHoney(
			(int)honeyPoint,
			pos.x,
			pos.y,
			spCollider_*4);
		if(enemyFighterScript != null){
			enemyFighterScript.onDeath(true);
		}
	}
	
	/// <summary>
	/// Returns true whenever collisions are on, even if no health was lost. Health only falls while
	/// ready is false and the state is Healthy, so the Damage window takes no damage. With 2
	/// health, a hit of 1.5 leaves 0.5 and enters Damage; a second 1.5 after the window kills.
	/// </summary>
	public virtual bool onDamage(float damage = 1.0f){
		if(!colliderF){
			return false;
		}
		if(!ready && healthMode == Condition.Healthy ){
			SoundMan.PlaySE("brg_se_hit",0,0.7f,false);
			if((healthCount_ -= damage)<=0){
				onDeath();
			}else{
				healthMode = Condition.Damage;
				dTimer = DAMAGETIME;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Counts the damage timer down; the fighter tint toggles every 3 time units because
	/// (int)(dTimer/3) alternates parity, e.g. dTimer 14 gives 4, even, tinted, and 11 gives 3,
	/// odd, normal. The second argument is the fraction of health lost.
	/// </summary>
	private void damageState(float tp){
		if((dTimer -= tp) <= 0){
			dTimer = 0;
			healthMode = Condition.Healthy;
			if(enemyFighterScript != null){
				enemyFighterScript.onDamage(false,(1.0f - healthCount_/healthMax));
			}
		}else if(enemyFighterScript != null){
			if(((int)(dTimer/3f))%2==0){
				enemyFighterScript.onDamage(true,(1.0f - healthCount_/healthMax));
			}else{
				enemyFighterScript.onDamage(false,(1.0f - healthCount_/healthMax));
			}
		}
	}
	
	/// <summary>
	/// When the timer ends the enemy becomes None and off is called; off still returns false if
	/// ready is true.
	/// </summary>
	private void deathState(float tp){
		if((dTimer -= tp) <= 0){
			dTimer = 0;
			healthMode = Condition.None;
			off();
		}
	}
	
	/// <summary>
	/// Timers run first, so a state change made this frame is already seen by lazerSlot and
	/// moveOne; moveOne recomputes spd before base.move runs.
	/// </summary>
	public override void move(float tp){
		if(!status)return;
		
		if(healthMode == Condition.Damage){
			damageState(tp);
		}else if(healthMode == Condition.Death){
			deathState(tp);
		}
		if(
			lazerSlot != null
			){
			if(
				healthMode == Condition.Death
				){
				lazerSlot(
					true,
					pos,
					getAngle());
			}else{
				lazerSlot(
					false,
					pos,
					getAngle());
			}
		}
		moveOne(tp);
		base.move(tp);
		if(!colliderF || ready){
			return;
		}
	}
	
	/// <summary>
	/// Places the fighter model by taking the sprite position in game space, multiplying it by
	/// GameMain.g2pMatrix and dividing by w.
	/// </summary>
	protected virtual void moveOne(float tp){
		if(enemyFighter != null){
			// A dying non-boss enemy sinks: z grows each frame by DEATHTIME - dTimer, e.g. 5 after
			// 5 time units, so the fall speeds up while the model spins about two axes.
			if(healthMode == Condition.Death && !isBoss()){
				Vector3 current = gameObjectTransform.position;
				Vector4 moved = new Vector4(
					current.x,
					current.y,
					current.z + 1.0f*(DEATHTIME - dTimer),
					1f
					);
				gameObjectTransform.position = moved;
				
				Vector4 calc = GameMain.g2pMatrix*moved;
				calc *= 1.0f/calc.w;
				
				enemyFighterTransform.position = calc;
				enemyFighterTransform.Rotate(Vector3.up,DEATHTIME*tp);
				enemyFighterTransform.Rotate(Vector3.left,10f*tp);
			}else{
				
				Vector3 tmpPos = gameObjectTransform.position;
				// z is replaced with playerDepth, so every living enemy projects from the same
				// plane.
				Vector4 posGlobal = new Vector4(
					tmpPos.x,
					tmpPos.y,
					ParamState.playerDepth,
					1f
					);
				
				
				Vector4 calc = GameMain.g2pMatrix*posGlobal;
				calc *= 1.0f/calc.w;
				
				// Ground bosses are kept at height 0 in the model space.
				if(behavior == Behavior.GroundBoss){
					calc.y = 0f;
				}
				enemyFighterTransform.position = calc;
				
				// A point 10000 units along the sprite's local up axis is projected the same way
				// and used as the LookAt target, so the model turns with the sprite.
				tmpPos = (Vector3)(
					gameObjectTransform.localToWorldMatrix*
					(Vector4)(gameObjectTransform.localPosition+Vector3.up*10000)
					);
				
				calc = GameMain.g2pMatrix*new Vector4(
					tmpPos.x,
					tmpPos.y,
					tmpPos.z,
					1
					);
				calc *= 1.0f/calc.w;
				
				if(behavior == Behavior.GroundBoss){
					calc.y = 0f;
				}
				enemyFighterTransform.LookAt(
					calc,
					Vector3.up);
			}
			
		}
		if(!(healthMode == Condition.Death || healthMode == Condition.None)){
			// Iterates over a copy because PathMove removes itself from moveControler inside its
			// own moveOne.
			new List<IMoveControler>(moveControler).ForEach(
				(e)=>{
				e.moveOne(this,tp);
			});
			
			// angle is in turns, so 0.25 with speed 5 gives spd of about (0, 5).
			spd.x = speed*Mathf.Cos(angle*Mathf.PI*2);
			spd.y = speed*Mathf.Sin(angle*Mathf.PI*2);
		}
	}
	
	public void set(float tx,float ty){
		set(Sprite.Behavior.None,tx,ty,depth,0,0);
	}
	
	/// <summary>
	/// Restarts every existing controller's clock, sets angle and speed, then appends a SimpleMove
	/// with no end time. Each call appends another SimpleMove, so their rates add up. Also makes
	/// the sprite active and visible.
	/// </summary>
	public void setMove(
		float tangle,
		float tangleRate,
		float tspeed,
		float tspeedRate
		){
		moveControler.ForEach(
			(e)=>{
			e.timeReset();
		});
		setAttribute(tangle,tspeed);
		addSimpleMove(0,float.PositiveInfinity,tangleRate,tspeedRate);
		status = true;
		renderer.enabled = true;
	}
	
	public void clearMove(){
		moveControler = new List<IMoveControler>();
	}
	
	public void removeMove(IMoveControler mc){
		moveControler.Remove(mc);
	}
	
	public void setSpeed(
		float tspeed,
		float tspeedRate
		){
		setSpeed(tspeed);
		addSimpleMove(0,float.PositiveInfinity,0,tspeedRate);
		status = true;
		renderer.enabled = true;
	}
	
	/// <summary>
	/// Same as setMove, but also clears ready, which turns on damage and removal.
	/// </summary>
	public void setAttribute(
		float tangle,
		float tangleRate,
		float tspeed,
		float tspeedRate
		){
		setMove(tangle,tangleRate,tspeed,tspeedRate);
		ready = false;
	}
	
	/**
		Modes defenition and code
	*/
	
	
	private List<IMoveControler> moveControler;
	
	/// <summary>
	/// Heading is the angle, in turns, of the vector (cos(π·now·delta + 2π·offset),
	/// width·cos(π·now·delta·freq + 2π·offset)). Only its change since the previous frame is added
	/// to the enemy's angle, so it combines with other controllers. innerAngle starts at 0, so the
	/// first active frame adds the whole heading.
	/// </summary>
	private class LissajousMove:IMoveControler{
		private float angleRate_;
		private float speedRate_;
		private float now;
		private float startTime;
		private float endTime;
		private float innerAngle;
		private float delta;
		private float freq;
		private float width;
		private float offset;
		
		public LissajousMove(
			float startTime, float endTime,
			float delta,
			float freq,
			float width,
			float offset
			){
			now = 0;
			setLissajousMove(startTime,endTime,delta,freq,width,offset);
		}
		
		public float angleRate{
			get{return angleRate_;}
		}
		public float speedRate{
			get{return speedRate_;}
		}
		
		public void timeReset(){
			now = 0;
		}
		
		public void moveOne(Enemy self,float tp){
			now += tp;
			// The clock keeps running outside the start to end window; the controller only steers
			// inside it.
			if(now < startTime || now > endTime){
				return;
			}
			float heading = Mathf.Atan2(
				Mathf.Cos(now*Mathf.PI*delta*freq+offset*Mathf.PI*2)*width,
				Mathf.Cos(now*Mathf.PI*delta+offset*Mathf.PI*2)
			)/(Mathf.PI*2.0f);
			float turn = heading - innerAngle;
			innerAngle = heading;
			self.angle += turn;
		}
		
		public void setLissajousMove(
			float startTime, float endTime,
			float delta,
			float freq,
			float width,
			float offset
			){
			this.startTime = startTime;
			this.endTime = endTime;
			this.delta = delta;
			this.freq = freq;
			this.width = width;
			this.offset = offset;
			innerAngle = 0;
		}
	}
	
	public void addLissajousMove(
		float startTime,float endTime,
		float delta,
		float freq,
		float width,
		float offset){
		moveControler.Add(
			new LissajousMove(startTime,endTime,delta,freq,width,offset)
		);
	}
	
	/// <summary>
	/// Heading is atan(width·cos(π·now·delta + 2π·offset)) in turns and stays within a quarter turn
	/// either way; with width 1 it swings between -0.125 and 0.125, applied as frame-to-frame
	/// changes.
	/// </summary>
	private class SinMove:IMoveControler{
		private float angleRate_;
		private float speedRate_;
		private float now;
		private float startTime;
		private float endTime;
		private float innerAngle;
		private float delta;
		private float width;
		private float offset;
		
		public SinMove(
			float startTime, float endTime,
			float delta,
			float width,
			float offset
			){
			now = 0;
			setSinMove(startTime,endTime,delta,width,offset);
		}
		
		public float angleRate{
			get{return angleRate_;}
		}
		public float speedRate{
			get{return speedRate_;}
		}
		
		public void timeReset(){
			now = 0;
		}
		
		public void moveOne(Enemy self,float tp){
			now += tp;
			if(now < startTime || now > endTime){
				return;
			}
			float heading = Mathf.Atan(
				Mathf.Cos(now*Mathf.PI*delta+offset*Mathf.PI*2)*width
			)/(Mathf.PI*2.0f);
			float turn = heading - innerAngle;
			innerAngle = heading;
			self.angle += turn;
		}
		
		public void setSinMove(
			float startTime, float endTime,
			float delta,
			float width,
			float offset
			){
			this.startTime = startTime;
			this.endTime = endTime;
			this.delta = delta;
			this.width = width;
			this.offset = offset;
			innerAngle = 0;
		}
	}
	
	public void addSinMove(
		float startTime,float endTime,
		float delta,
		float width,
		float offset){
		moveControler.Add(
			new SinMove(startTime,endTime,delta,width,offset)
		);
	}
	
	/// <summary>
	/// Heading is atan2 of width·cos(π·now·delta) against the phase minus 2·sin of the phase; for
	/// positive delta that second term keeps growing, so the swings shrink over time. Only the
	/// frame-to-frame change is added.
	/// </summary>
	private class TrochoidMove:IMoveControler{
		private float angleRate_;
		private float speedRate_;
		private float now;
		private float startTime;
		private float endTime;
		private float innerAngle;
		private float delta;
		private float width;
		private float offset;
		
		public TrochoidMove(
			float startTime, float endTime,
			float delta,
			float width,
			float offset
			){
			now = 0;
			setTrochoidMove(startTime,endTime,delta,width,offset);
		}
		
		public float angleRate{
			get{return angleRate_;}
		}
		public float speedRate{
			get{return speedRate_;}
		}
		
		public void timeReset(){
			now = 0;
		}
		
		public void moveOne(Enemy self,float tp){
			now += tp;
			if(now < startTime || now > endTime){
				return;
			}
			float heading = Mathf.Atan2(
				Mathf.Cos(now*Mathf.PI*delta)*width,
				now*Mathf.PI*delta+offset*Mathf.PI*2-2f*Mathf.Sin(now*Mathf.PI*delta+offset*Mathf.PI*2)
			)/(Mathf.PI*2.0f);
			float turn = heading - innerAngle;
			innerAngle = heading;
			self.angle += turn;
		}
		
		public void setTrochoidMove(
			float startTime, float endTime,
			float delta,
			float width,
			float offset
			){
			this.startTime = startTime;
			this.endTime = endTime;
			this.delta = delta;
			this.width = width;
			this.offset = offset;
			innerAngle = 0;
		}
	}
	
	public void addTrochoidMove(
		float startTime,float endTime,
		float delta,
		float width,
		float offset){
		moveControler.Add(
			new TrochoidMove(startTime,endTime,delta,width,offset)
		);
	}
	
	/// <summary>
	/// Adds constant rates per unit time, e.g. angleRate 0.01 with tp 2 turns the enemy 0.02 turns
	/// in that frame.
	/// </summary>
	private class SimpleMove:IMoveControler{
		private float angleRate_;
		private float speedRate_;
		private float now;
		private float startTime;
		private float endTime;
		
		public SimpleMove(float startTime, float endTime,float angleRate,float speedRate){
			now = 0;
			setSimpleMove(startTime,endTime,angleRate,speedRate);
		}
		
		public float angleRate{
			get{return angleRate_;}
		}
		public float speedRate{
			get{return speedRate_;}
		}
		
		public void timeReset(){
			now = 0;
		}
		
		public void moveOne(Enemy self,float tp){
			now += tp;
			if(now < startTime || now > endTime){
				return;
			}
			self.angle += angleRate_*tp;
			self.speed += speedRate_*tp;
		}
		
		public void setSimpleMove(float startTime, float endTime,float angleRate,float speedRate){
			this.startTime = startTime;
			this.endTime = endTime;
			this.angleRate_ = angleRate;
			this.speedRate_ = speedRate;
		}
	}
	
	public void addSimpleMove(float startTime,float endTime,float angleRate,float speedRate){
		moveControler.Add(
			new SimpleMove(startTime, endTime,angleRate,speedRate)
		);
	}
	
	/// <summary>
	/// path[0].z holds the duration. SplineUtil.DeffInterp advances currTime, now and currPt by
	/// reference and returns this frame's step d. Heading and speed come from d, and only their
	/// differences from the last frame are added, so angle and speed track the path. innerAngle
	/// starts at 0.75 turns.
	/// </summary>
	private class PathMove:IMoveControler{
		private float angleRate_;
		private float speedRate_;
		private Vector3[] path;//path[0].z = time
		private float innerAngle;
		private float innerSpeed;
		private float now;
		private float currTime;
		private int currPt;
		
		public PathMove(Vector3[] path){
			innerAngle = .75f;
			innerSpeed = 0;
			now = currTime = 0f;
			currPt = 0;
			setPathMove(path);
		}
		
		public float angleRate{
			get{return angleRate_;}
		}
		public float speedRate{
			get{return speedRate_;}
		}
		
		public void timeReset(){
			innerAngle = .75f;
			innerSpeed = 0;
			now = currTime = 0f;
			currPt = 0;
		}
		
		public void moveOne(Enemy self,float tp){
			Vector2 d = SplineUtil.DeffInterp(path,tp/30f,ref currTime,ref now,ref currPt);
			// Past the duration, the controller removes itself, advances the sprite and restores
			// defaultSpeed.
			if(now > path[0].z){
				self.removeMove(this);
				self.nextSprite();
				self.speed = self.defaultSpeed;
				return;
			}
			if(now < self.pathTime){
				self.timeReset = true;
			}
			self.pathTime = now;
			
			float heading = (Mathf.Atan2(d.y,d.x))/(Mathf.PI*2.0f);
			// Speed is step length per unit time, e.g. a step of 3 over tp 1.5 gives 2.
			float pathSpeed = d.magnitude/tp;
			angleRate_ = heading - innerAngle;
			speedRate_ = pathSpeed - innerSpeed;
			innerAngle = heading;
			innerSpeed = pathSpeed;
			self.angle += angleRate_;
			self.speed += speedRate_;
		}
		
		public void setPathMove(Vector3[] path){
			this.path = path;
		}
	}
	
	public void addPathMove(Vector3[] path){
		moveControler.Add(new PathMove(path));
	}
	
	/// <summary>
	/// Refuses while ready. Once Sprite's off succeeds, it decrements GameMain.enemyCount, destroys
	/// the sprite object and the fighter model, and unlinks the enemy from EnemyManager.
	/// </summary>
	public override bool off(){
		if(ready)return false;
		bool ret;
		if(ret = base.off()){
			GameMain.enemyCount--;
			UnityEngine.Object.Destroy(gameObject);
			EnemyManager.remove(this);
			if(enemyFighter != null){
				UnityEngine.Object.Destroy(enemyFighter);
				enemyFighter = null;
			}
		}
		return ret;
	}
}
