/*
 * Moves the player's fighter in response to touch input. Most of its state is in static fields, so
 * other classes read the player's position and health through Player. Start finds the fighter
 * objects, hooks the touch callbacks and calls setPlayerPosition, which derives the scale factors
 * and the starting uPosition. The touch handlers only record finger positions and phases.
 * LateUpdate turns each frame's finger movement into a clamped shift of both cameras, then maps
 * uPosition through GameMain's matrices to place this object and the fighter. onDeath and respawn
 * switch healthMode, and LateUpdate counts dTimer down to animate the fall or the respawn
 * blinking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	/// <summary>
	/// Health states. LateUpdate animates Death and Respawn, and Respawn turns into Healthy when
	/// its timer runs out.
	/// </summary>
	public enum Condition{
		None = 0,
		Healthy,
		Damage,
		Death,
		Respawn
	}	

	/// <summary>
	/// Finger state for a touch. Ended is kept until LateUpdate applies the last movement and
	/// resets it to None.
	/// </summary>
	private enum Phase{
		None = 0,
		Began,
		Moved,
		Ended,
	}
	
	public enum PlayerModels{
		c000,
		c010,
		c020,
	}
	/// <summary>
	/// Timer lengths in units that LateUpdate removes at Time.deltaTime * 30 per frame. RESPAWNTIME
	/// 60 therefore lasts about 2 seconds.
	/// </summary>
	protected const float DAMAGETIME = 15.0f;
	protected const float DEATHTIME = 20.0f;
	protected const float RESPAWNTIME = 60.0f;
	
	protected static Condition healthMode = Condition.None;
	/// <summary>
	/// dTimer counts down during Death and Respawn. dTimerBack holds its value at the last respawn
	/// blink.
	/// </summary>
	protected static float dTimer = 0.0f;
	protected static float dTimerBack = 0.0f;
	protected static bool respawnFlash = false;
	protected static int respawnSecondFrame = 2;
	protected static bool DeadFlag = false;
	
	/// <summary>
	/// Filled by Awake with the prefabs found under Resources/Player, in PlayerModels order,
	/// skipping names that do not load.
	/// </summary>
	public static List<GameObject> playerModel = new List<GameObject>();
	public static string[] playerNames = System.Enum.GetNames( typeof( Player.PlayerModels ) );
	public static int playerFighterNum = -1;

	protected static bool shooting = false;
	public System.DateTime dateTime;
	public System.DateTime createTime;
	public static bool colliderF = true;
	public static float spCollider = 5.0f;
	public static GameObject player = null;
	public static Player playerScript = null;
	public static GameObject playerFighterModel = null;
	public static GameObject playerFighter = null;
	public static Transform playerTransform = null;
	public static PlayerFighter playerFighterScript = null;
	private static Transform playerFighterPos = null;
	public static Quaternion pFighterFirstRot = Quaternion.identity;
	/// <summary>
	/// Decides whether the meshes of the control sprite and the move-area sprite are visible.
	/// </summary>
	[SerializeField]private static bool showControlRect = false;
	/// <summary>
	/// Screen-space rectangle, taken from the move-area sprite's touchFrame, that bounds the
	/// player's screen position.
	/// </summary>
	private static Rect moveArea;
	private static Vector3 firstPos;
	private static Quaternion firstRot;
	public static Vector2 pSize;
	/// <summary>
	/// tSize is derived from vSize as (vSize - 1) / vSize. For example, vSize.x 4 gives 0.75.
	/// </summary>
	public static Vector2 vSize;
	public static Vector2 tSize;
	/// <summary>
	/// uPosition is a world point of the UI camera. It is mapped by u2gMatrix into gPosition and by
	/// g2pMatrix into pPosition.
	/// </summary>
	public static Vector4 gPosition;
	public static Vector4 uPosition;
	public static Vector4 firstUPos;
	public static Vector4 pPosition;

	public static Vector2 lastPosition = Vector2.zero;
	public static Vector2 touchPosition;
	public static ITouchEvent playerControl;
	private static Phase touchPhase = Phase.None;
	/// <summary>
	/// fingerId of the first tracked finger, which is the only finger that moves the player and
	/// fires.
	/// </summary>
	private int touchID = 0;

	/// <summary>
	/// A second finger is tracked only so that its release can be recognised. It never moves the
	/// player.
	/// </summary>
	private Phase secondTouchPhase = Phase.None;
	private int secondTouchID = 0;

	void Awake()
	{
		foreach( string str in Enum.GetNames( typeof( Player.PlayerModels ) ))
		{
			GameObject obj = Resources.Load( "Player/" + str ) as GameObject;
			if( obj != null )
			{
				playerModel.Add( obj );
			}
		}
	}

	/// <summary>
	/// Activates and then deactivates the sprite's events, leaving them off, and then copies its
	/// touchFrame into moveArea.
	/// </summary>
	public static void initMoveArea()
	{
		GameObject playerMoveArea = GUIManager.GetPlayerMoveArea();
		playerMoveArea.GetComponent<MeshRenderer>().enabled = showControlRect;
		ITouchEvent scr = playerMoveArea.GetComponent<SpriteEvent>();
		scr.activeEvent = true;
		scr.activeEvent = false;
		moveArea = scr.touchFrame;
	}

	public static void initControlBTN()
	{
	}

	/// <summary>
	/// Restores the camera and uPosition saved in Start and resets the death flags. It sets Respawn
	/// so that LateUpdate runs the blinking, then places the fighter at the saved start, pointing
	/// 270 degrees about x.
	/// </summary>
	public static void initPlayerPosition()
	{
		uPosition = firstUPos;
		GameMain.gameCameraObject.transform.position = firstPos;
		GameMain.persCameraObject.transform.localPosition = new Vector3(0, 0, 0);
		// A zero move still clamps the restored point into moveArea and rewrites uPosition.
		playerMove( new Vector2(0,0) );
		Player.healthMode = Player.Condition.None;
		Player.DeadFlag = false;
		Player.respawnFlash = true;
		Player.respawnSecondFrame = 2;
		Player.DeadFlag = false;
		healthMode = Condition.Respawn;
		// Overwrites the result of playerMove so that the fighter is placed from the saved start
		// point.
		uPosition = firstUPos;
		for(int i = 0; i < 1; ++i) // Distant.
		{
			Vector4 newPosition = GameMain.g2pMatrix*GameMain.u2gMatrix*uPosition;
			// Perspective divide: scales the homogeneous vector so that w becomes 1.
			newPosition *= 1.0f/newPosition.w;
			playerFighter.transform.position = newPosition;
			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3( 270, 0, 0 );
			playerFighter.transform.localRotation = q;
		}	
		
	}
	
	/// <summary>
	/// Derives the scale factors that relate screen movement to movement of each camera. It also
	/// re-centres the game camera on the fighter and records the depths used for enemies and
	/// bullets.
	/// </summary>
	public void setPlayerPosition()
	{
		if( playerFighter != null )
		{
			vSize = ParamState.vSize;
			tSize.x = (1f / vSize.x) * (vSize.x - 1f);
			tSize.y = (1f / vSize.y) * (vSize.y - 1f);
			// Projects the fighter, and a point 1 unit further along local x, into game space. The
			// distance between them is how far 1 perspective unit reaches in game space, so
			// pSize.x = tSize.x / distance.
			Vector4 target = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
			target = GameMain.p2gMatrix * GameMain.persCamera.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;

			Vector4 backTarget = new Vector4( playerFighter.transform.localPosition.x + 1.0f, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
			backTarget = GameMain.p2gMatrix * GameMain.persCamera.transform.localToWorldMatrix * backTarget;
			backTarget *= 1.0f / backTarget.w;
			target -= backTarget;
			target.w = 0.0f;
			
			pSize.x = tSize.x / target.magnitude;

			target = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z, 1.0f );
			target = GameMain.p2gMatrix * GameMain.persCamera.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;

			// Repeats the measurement for y, using a point 3.4 units along local z.
			backTarget = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z + 3.4f, 1.0f );
			backTarget = GameMain.p2gMatrix * GameMain.persCamera.transform.localToWorldMatrix * backTarget;
			backTarget *= 1.0f / backTarget.w;
			target -= backTarget;
			target.w = 0.0f;
			
			pSize.y = tSize.y / target.magnitude;
			pPosition = (Vector4)playerFighter.transform.localPosition;
			target = new Vector4( pPosition.x, pPosition.y, pPosition.z, 1.0f );
			target = GameMain.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;
			ParamState.playerDepth = target.z;
			// Offset of the fighter from the (0, 0, z) axis in game space. The game camera is
			// shifted by this offset, scaled by tSize.
			backTarget = new Vector4( 0, 0, pPosition.z, 1.0f );
			backTarget = GameMain.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * backTarget;
			backTarget *= 1.0f / backTarget.w;
			Vector4 diff = target - backTarget;
			Vector3 pos = GameMain.gameCameraObject.transform.position;
			pos.x += diff.x * tSize.x;
			pos.y += diff.y * tSize.y;
			GameMain.gameCameraObject.transform.position = pos;
			// Rebuilds the matrices after the camera move so that the next projection uses the new
			// camera.
			GameMain.UpdateMatrix();
			target = new Vector4( pPosition.x, pPosition.y, pPosition.z, 1.0f );
			target = GameMain.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;
			this.transform.position = target;
			uPosition = new Vector4( target.x, target.y, target.z, 1.0f );
			// The same point converted back through g2uMatrix gives the starting uPosition.
			uPosition = GameMain.g2uMatrix * uPosition;
			uPosition *= 1.0f / uPosition.w;
			pPosition = playerFighter.transform.position;
			// Depths in game space of points 5 units ahead along local z (for enemies) and 10
			// units behind (for bullets).
			target = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z + 5.0f, 1.0f );
			target = GameMain.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;
			ParamState.enemyDepth = target.z;
			target = new Vector4( playerFighter.transform.localPosition.x, playerFighter.transform.localPosition.y, playerFighter.transform.localPosition.z - 10.0f, 1.0f );
			target = GameMain.p2gMatrix * playerFighter.transform.parent.transform.localToWorldMatrix * target;
			target *= 1.0f / target.w;
			ParamState.bulletDepth = target.z;
		}
	}

	// Use this for initialization
	void Start () {
		// Both objects are found by absolute scene path.
		playerFighter		= GameObject.Find( "/cameraPath/3D camera/playerFighter" );
		playerFighterModel	= GameObject.Find( "/cameraPath/3D camera/playerFighter/fighterModel" );
		playerFighterScript	= playerFighterModel.GetComponent< PlayerFighter >();

		Player.playerScript = this;
		Player.player = this.gameObject;
		Player.playerTransform = player.transform;

		GameObject playerControl = GUIManager.GetPlayerControl();
		playerControl.GetComponent<MeshRenderer>().enabled = showControlRect;
		Player.playerControl = playerControl.GetComponent<SpriteEvent>();
		Player.playerControl.onTouchInit += touchInit;
		Player.playerControl.onTouchBegan += touchBegan;
		Player.playerControl.onTouchMoved += touchMoved;
		Player.playerControl.onTouchEnded += touchEnded;

		// Must run before firstUPos and firstPos are saved below, because it computes uPosition
		// and moves the game camera.
		setPlayerPosition();

		Player.pFighterFirstRot = playerTransform.rotation;
		
		// Control input starts disabled. respawn enables it.
		Player.playerControl.activeEvent = false;
		
		Player.firstUPos				= uPosition;
		Player.firstPos				= GameMain.gameCameraObject.transform.position;
		initMoveArea();
	}

	private void touchInit()
	{
		touchPhase = Phase.None;
		touchID = 0;
	}
	
	private void touchBegan(Touch touch,Vector2 pos)
	{
		// A new finger becomes the first touch only when no first touch is held. Setting shooting
		// makes GameMain.shooting true in the next LateUpdate.
		if( touchPhase == Phase.None || touchPhase == Phase.Ended ) // Disable two-finger touch when one finger is being down.
		{
			touchID = touch.fingerId;
			lastPosition = touchPosition = touch.position;
			touchPhase = Phase.Began;
			shooting = true;
		}
		else if( touchID != touch.fingerId )
		{
			// A different finger pressed while the first is down is recorded as the second touch.
			if( secondTouchPhase == Phase.None || secondTouchPhase == Phase.Ended )
			{
				secondTouchID = touch.fingerId;
				secondTouchPhase = Phase.Began;
				// Can't fire during two fingers touch.
			}
		}

	}
	
	/// <summary>
	/// The tracked finger updates touchPosition. Every move is also passed to touchBegan, so a
	/// moving finger is taken as the first touch when none is held; when the tracked finger itself
	/// moves, touchBegan changes nothing.
	/// </summary>
	private void touchMoved(Touch touch,Vector2 pos)
	{
		if( touchPhase != Phase.None && touch.fingerId == touchID )
		{
			touchPosition = touch.position;
			touchPhase = Phase.Moved;
			shooting = true;
		}
		touchBegan( touch, pos );
	}
	
	/// <summary>
	/// Marks the finger as ended. LateUpdate still applies its final movement before clearing the
	/// phase.
	/// </summary>
	private void touchEnded(Touch touch,Vector2 pos,bool flag)
	{
		if( touchPhase != Phase.None && touch.fingerId == touchID )
		{
		    touchPosition = touch.position;
			touchPhase = Phase.Ended;
		}
		else if( touchID != touch.fingerId && secondTouchPhase != Phase.None && touch.fingerId == secondTouchID )
		{
			secondTouchPhase = Phase.Ended;
		}
	}

	/// <summary>
	/// Applies a screen-space move to both cameras, clamped to moveArea, and rewrites uPosition.
	/// The else-if chain corrects only the first bound the moved point crosses, x before y. For
	/// example, with pos.x 100, move.x -150 and xMin 0, movedPos.x is -50, so move.x becomes -100
	/// and the point lands on xMin.
	/// </summary>
	private static void playerMove(Vector2 move)
	{
		Vector4 newPosition;
		Vector3 pos = GameMain.uICamera.WorldToScreenPoint(uPosition);
		Vector2 movedPos = pos;
		movedPos.x += move.x;
		movedPos.y += move.y;
		if(movedPos.x < moveArea.xMin){
			move.x += moveArea.xMin - movedPos.x;
		}else if(movedPos.x > moveArea.xMax){
			move.x -= movedPos.x - moveArea.xMax;
		}else if(movedPos.y < moveArea.yMin){
			move.y += moveArea.yMin - movedPos.y;
		}else if(pos.y > moveArea.yMax){
			move.y -= movedPos.y - moveArea.yMax;
		}

		newPosition = GameMain.gameCameraObject.transform.position;
		// The game camera moves by tSize per screen unit and the perspective camera by pSize, so
		// the two views stay in step.
		newPosition.x += move.x * tSize.x;
		newPosition.y += move.y * tSize.y;
		GameMain.gameCameraObject.transform.position = newPosition;
		newPosition = GameMain.persCameraObject.transform.localPosition;
		newPosition.x += move.x * pSize.x;
		newPosition.y += move.y * pSize.y;
		GameMain.persCameraObject.transform.localPosition = newPosition;

		pos.x += move.x;
		pos.y += move.y;
		// The screen depth from WorldToScreenPoint is kept, so uPosition stays on the same UI
		// plane.
		pos = GameMain.uICamera.ScreenToWorldPoint(pos);
		Player.uPosition.x = pos.x;
		Player.uPosition.y = pos.y;
		Player.uPosition.z = pos.z;
		Player.uPosition.w = 1.0f;
	}

	void LateUpdate()
	{
		if(healthMode == Condition.Death)
		{
			// Elapsed time in thirtieths of a second.
			float s = Time.deltaTime * 30.0f;
			dTimer -= s;
			Vector3 vec = playerFighter.transform.position;

			// Each frame the fall adds 0.2 * (DEATHTIME - dTimer), so it speeds up. Once dTimer
			// reaches 10, the fighter drops 2 units per frame.
			Vector4 newPosition = new Vector4( vec.x, vec.y - 0.2f * (DEATHTIME - dTimer), vec.z, 1.0f );
			playerFighter.transform.position = newPosition;
			Vector4 diff  = GameMain.g2pMatrix * newPosition;
			diff *= 1.0f/diff.w;
			playerFighter.transform.Rotate( Vector3.up, DEATHTIME*s );
			playerFighter.transform.Rotate( Vector3.left, 10.0f*s );

			// healthMode stays Death. Only DeadFlag, read by IsDeath, marks the end of the
			// animation.
			if( dTimer < 0 )
			{
				DeadFlag = true;
			}
		}
		else if(healthMode == Condition.Respawn){
			float s = Time.deltaTime * 30.0f;
			dTimer -= s;
			// Toggles visibility each time dTimer has dropped another unit, about every 1/30
			// second.
			if(dTimerBack - dTimer > 1.0f){
				dTimerBack = dTimer;
				if(respawnFlash){
					Util.setRenderer(playerFighter , respawnFlash);
					respawnFlash = false;
				}else{
					Util.setRenderer(playerFighter , respawnFlash);
					respawnFlash = true;
				}
			}
			// Ends the respawn: re-reads the move area, shows the fighter, turns collisions and
			// animations back on, and becomes Healthy.
			if(dTimer < 0.0f){
				initMoveArea();
				Util.setRenderer(playerFighter , true);
				healthMode = Condition.Healthy;
				colliderF = true;
				Util.switchAnimations( playerFighterModel, true );
	
				// NOTE:	Reset lastPosition when player touch screen while respawning.
				if(touchPhase != Phase.None)
					lastPosition = touchPosition;
			}
		}

		// Reports whether a touch began or moved since the last frame, then clears the latch.
		if( shooting ) GameMain.shooting = true;
		else GameMain.shooting = false;
		shooting = false;

		gPosition = this.transform.position;
		gPosition.w = 1.0f;

		// Touch movement is applied only outside demo mode, while a finger is tracked, and not
		// during the death fall.
		if( GameMain.demoMode == false && touchPhase != Phase.None && healthMode != Condition.Death ) // NOTE:	trace to player.
		{
			if(touchPhase == Phase.Ended)
				touchPhase = Phase.None;
			
			Vector4 newPosition;
			// Finger movement in screen pixels since the previous frame, clamped the same way as
			// in playerMove.
			Vector2 move = touchPosition - lastPosition;
			Vector3 pos = GameMain.uICamera.WorldToScreenPoint( uPosition );
			lastPosition = touchPosition;
			Vector2 movedPos = pos;
			movedPos.x += move.x;
			movedPos.y += move.y;
			if(movedPos.x < moveArea.xMin){
				move.x += moveArea.xMin - movedPos.x;
			}else if(movedPos.x > moveArea.xMax){
				move.x -= movedPos.x - moveArea.xMax;
			}else if(movedPos.y < moveArea.yMin){
				move.y += moveArea.yMin - movedPos.y;
			}else if(movedPos.y > moveArea.yMax){
				move.y -= movedPos.y - moveArea.yMax;
			}
			
			newPosition = GameMain.gameCameraObject.transform.position;
			newPosition.x += move.x * tSize.x;
			newPosition.y += move.y * tSize.y;
			GameMain.gameCameraObject.transform.position = newPosition;
			newPosition = GameMain.persCameraObject.transform.localPosition;
			newPosition.x += move.x * pSize.x;
			newPosition.y += move.y * pSize.y;
			GameMain.persCameraObject.transform.localPosition = newPosition;
			
			pos.x += move.x;
			pos.y += move.y;
			pos = GameMain.uICamera.ScreenToWorldPoint(pos);
			Player.uPosition.x = pos.x;
			Player.uPosition.y = pos.y;
			Player.uPosition.z = pos.z;
			Player.uPosition.w = 1.0f;
		}
		
		// After the cameras move, the matrices are rebuilt and uPosition is projected to place
		// this object and the fighter. During Death the fighter is left to the fall animation.
		GameMain.UpdateMatrix();
		gPosition = GameMain.u2gMatrix * uPosition;
		gPosition *= 1.0f/gPosition.w;			
		this.transform.position = gPosition;

		pPosition = GameMain.g2pMatrix * gPosition;
		pPosition *= 1.0f/pPosition.w;
		if( healthMode != Condition.Death )
		{
			playerFighter.transform.position = pPosition;
		}

		// Publishes both positions to Sprite and Laser.
		Sprite.oPlayerPosition = this.transform.position;
		Sprite.pPlayerPosition = playerFighter.transform.position;
		Laser.oPlayerPosition  = this.transform.position;
		Laser.pPlayerPosition  = playerFighter.transform.position;
	}

	/// <summary>
	/// Puts the player back at the start and runs the 60-unit blinking respawn. The control and the
	/// face bomb button are enabled again.
	/// </summary>
	public static void respawn()
	{
		initPlayerPosition();

		// dTimerBack starts equal to dTimer, so the first blink toggle comes after one unit.
		Player.dTimerBack		= Player.dTimer = Player.RESPAWNTIME;
		Player.respawnFlash		= true;

		if( Player.touchPhase != Phase.None )
		{
			lastPosition = touchPosition;
		}
		
		GameObject playerControl = GUIManager.GetPlayerControl();
		playerControl.GetComponent<SpriteEvent>().activeEvent = true;
		GameObject faceBombBtn = GUIManager.GetFaceBombBTN();
		faceBombBtn.GetComponent<SpriteEvent>().activeEvent = true;
	}

	/// <summary>
	/// Vibrates and removes every bullet on each call. Only a positive damage also plays the bomb
	/// effect and sound and damages all enemies.
	/// </summary>
	public static void onBomb( float damage )
	{
		Common.Vibrate();
		BulletManager.killAll();
		if( damage > 0 )
		{
			EffectManager.playBomb();
			// NOTE:	Sound.
			SoundMan.PlaySE( "SE_030", 0, 1, false );

			EnemyManager.damageALL( damage );
		}
	}

	/// <summary>
	/// Clears bullets without damaging enemies, switches to Death with collisions off and a 20-unit
	/// fall timer, and plays an explosion at the player's game x and y at bulletDepth.
	/// </summary>
	public void onDeath()
	{
		onBomb(0);	// NOTE:	set damage = 0.
		Player.healthMode = Condition.Death;
		Player.colliderF = false;
		Player.dTimer = Player.DEATHTIME;

		// NOTE:	Sound.
		SoundMan.PlaySE( "brg_se_exp_self", 0, 1, false );
		
		Vector3 newPosition = new Vector3( gPosition.x, gPosition.y, ParamState.bulletDepth );
		EffectManager.play( "FireSB", newPosition );
	}
	
	/// <summary>
	/// True from the end of the death fall until initPlayerPosition clears DeadFlag.
	/// </summary>
	public static bool IsDeath()
	{
		if( Player.DeadFlag ) return true;
		return false;
	}
	
	private void onDamage( float damage )
	{
	}
	
	/// <summary>
	/// Draws the player's collision radius in the editor.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(this.transform.position, Player.spCollider);
	}
}
