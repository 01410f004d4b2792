/*
 * Fires the player's shots from one barrel each frame while GameMain.shooting or GameMain.demoMode
 * is on. Update moves the barrel's world position and facing (its local Z axis) through
 * PlayerFighter.ShotTarnsformMatrix into shot space. It then fires a homing shot, spin shot,
 * drill, straight shot or laser according to gunType, and spaces the shots with the deltaFrame
 * accumulator. A fired laser hooks itself into laserSlot and is steered through it each frame;
 * when shooting ends the slot is told to cut loose and is cleared.
 */
using UnityEngine;

/// <summary>
/// 乁[arbVbȂ֍}l^
/// </summary>
public class GunBarrel : MonoBehaviour {

	public PlayerScript playerScript;            // eɑ΂Ent@Cgp郁\bƂK邽߂̎Q

	/// <summary>
	/// Holds last frame's GameMain.shooting, so Update can spot the frame shooting turns on and
	/// prime deltaFrame on that frame.
	/// </summary>
	protected bool	shooting;
	/// <summary>
	/// CgȏĂ邩H
	/// </summary>
	
	// 3p15x
	public Vector4 gunVector;	// CgɉԂ\
															// i͂Ȃ̂Œlς
	/// <summary>
	/// unloc\[JȈʒuJｻΓňʒu]
	/// </summary>
	protected Vector4	oGunPosition;
	protected Vector4 pGunPosition;

	public Vector3 gunVectorN;
	public float gunRot;

	/// <summary>
	/// 2D\WϊpӏsBo[eBJƂ񎟌WWƂȂ΁A
	/// oGunPositionƂ3DԂWƂȂ}gbNX
	/// </summary>
	public Matrix4x4	p2oMatrix;

	/// <summary>
	/// Cg3Dǂꏊ[[hɎq@jgbNX
	/// </summary>
	public Matrix4x4	localToWorldMatrix;
	
	public Matrix4x4	lp2oMatrix;

	/// <summary>
	/// CgweȂ{ԂɕωꍇAweꃌCvɓn
	/// 
	/// ԂXgbNXggp
	/// </summary>
	public System.Action<bool, Vector3, float> laserSlot;

	/// <summary>
	/// Frame time accumulated since the last shot. Firing subtracts the period instead of zeroing,
	/// so fractions carry over: with period 2 and 1.5 added per frame it reads 1.5, then 3 (fire,
	/// leaves 1), then 2.5 (fire, leaves 0.5).
	/// </summary>
	protected float deltaFrame;
	public PlayerShots gunType;

	private int level_;
	/// <summary>
	/// Clamped to 0..4 because it is added to a base enum entry (shotC00, shotS00, shotP00,
	/// shotW00, lazer00Mid) to pick the sprite; setting 7 stores 4 and setting -1 stores 0.
	/// </summary>
	public int level {
		get { return level_; }
		set {
			if (value < 0) {
				value = 0;
			}
			else if (value > 4) {
				value = 4;
			}
			level_ = value;
		}
	}

	/// <summary>
	/// The one persistent drill sprite of a Special gun at level 3 or more. It is shot again only
	/// when null or its status is false; otherwise it is moved to the barrel each frame.
	/// </summary>
	private Sprite drill;

	// Use this for initialization
	void Start () {
		laserSlot = null;
		drill = null;

		// Matches the name's second character against the lowercased first letter of each
		// PlayerShots name. The last match wins, and no match leaves the default value; the name
		// needs at least two characters.
		foreach (var t in System.Enum.GetValues (typeof(PlayerShots))) {
			if (name.Substring (1, 1).CompareTo (t.ToString ().ToLower ().Substring (0, 1)) == 0) {
				gunType = (PlayerShots)t;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (!shooting && GameMain.shooting) {
			setDeltaFrame();
		}
		shooting = GameMain.shooting;

		if (GameMain.shooting || GameMain.demoMode) {
			deltaFrame += GameMain.deltaFrameCount;

			Vector3 barrelPos = transform.position;
			pGunPosition = new Vector4(barrelPos.x, barrelPos.y, barrelPos.z, 1); // vC[Wn
			oGunPosition = PlayerFighter.ShotTarnsformMatrix * pGunPosition; // [J_Wn
			// Divides by w, since the transform matrix may leave w other than 1.
			oGunPosition *= 1 / oGunPosition.w;
			gunVector = (Vector4)Vector3.up;

			// The third column of localToWorldMatrix is the barrel's local Z axis in world space;
			// w is 0, so the matrix below turns it without adding translation.
			gunVector.x = transform.localToWorldMatrix.m02;
			gunVector.y = transform.localToWorldMatrix.m12;
			gunVector.z = transform.localToWorldMatrix.m22;
			gunVector.w = 0;
			
			gunVector = PlayerFighter.ShotTarnsformMatrix * gunVector;
			
			gunVectorN = gunVector.normalized;
			// Radians; the calls below use gunRot * Mathf.Rad2Deg / 360, which turns radians into
			// turns, e.g. pi/2 becomes 0.25.
			gunRot = Mathf.Atan2 (gunVectorN.y, gunVectorN.x);	// rB

			if (gunType == PlayerShots.Chase) {
				if (deltaFrame >= HomingShotFrame) {
					deltaFrame -= HomingShotFrame;
					SpriteManager.SpriteSet sp = SpriteManager.SpriteSet.shotC00 + level;

					ShotManager.homing(sp, oGunPosition.x, oGunPosition.y, oGunPosition.z, gunRot * Mathf.Rad2Deg / 360f, 24);
				}
			} else if ((gunType == PlayerShots.Special)) {
				if (level <3) {
					if (deltaFrame >= HomingShotFrame) {
						deltaFrame -= HomingShotFrame;
						SpriteManager.SpriteSet sp = SpriteManager.SpriteSet.shotS00 + level;
						ShotManager.shotSpin(sp, oGunPosition.x, oGunPosition.y, oGunPosition.z, gunRot * Mathf.Rad2Deg / 360f, 8);
					}
				}
				else {
					if (drill == null || !drill.status) {
						SpriteManager.SpriteSet sp = SpriteManager.SpriteSet.shotS00 + level;
						drill = ShotManager.shot (sp, oGunPosition.x, oGunPosition.y, oGunPosition.z, gunRot * Mathf.Rad2Deg / 360f, 0);
					}
					else {
						drill.setPosAngDrill(new Vector2(oGunPosition.x, oGunPosition.y), 40.0f, gunRot * Mathf.Rad2Deg / 360f);
					}
				}
			} else if (gunType == PlayerShots.Parallel) {
				if (deltaFrame >= NormalShotFrame) {
					deltaFrame -= NormalShotFrame;
					SpriteManager.SpriteSet sp = SpriteManager.SpriteSet.shotP00 + level;

					ShotManager.shot(sp, oGunPosition.x, oGunPosition.y, oGunPosition.z, gunRot * Mathf.Rad2Deg / 360f, 24);
				}
			} else if (gunType == PlayerShots.Wide) {
				if (deltaFrame >= NormalShotFrame) {
					deltaFrame -= NormalShotFrame;
					SpriteManager.SpriteSet sp = SpriteManager.SpriteSet.shotW00 + level;
					ShotManager.shot(sp, oGunPosition.x, oGunPosition.y, oGunPosition.z, gunRot * Mathf.Rad2Deg / 360f, 24);
				}
			} else if (gunType == PlayerShots.Laser) {
				// While a laser is attached, it gets the new root and angle with false (stay
				// attached) every frame, and no new laser fires until the slot is cleared.
				if (laserSlot != null) {
					laserSlot(false, oGunPosition, gunRot * Mathf.Rad2Deg / 360f);
				}
				else if (deltaFrame >= LaserShotFrame) {
					deltaFrame -= LaserShotFrame;

					SpriteManager.LaserSet sp = SpriteManager.LaserSet.lazer00Mid + level;

					ShotManager.laser(this, sp, 
					                               oGunPosition.x, oGunPosition.y, oGunPosition.z,
					                               gunRot * Mathf.Rad2Deg / 360f, 48);
				}
			}
		}
		else {
			// On leaving shooting, the laser is told true so it cuts loose, and then the slot is
			// dropped.
			if (laserSlot != null) {
				laserSlot(true, oGunPosition, gunRot * Mathf.Rad2Deg / 360f);
				laserSlot = null;
			}
			if (drill != null) {
				drill.off();
			}
			drill = null;
		}
	}

	private static float NormalShotFrame = 2; // ʂ̒ePϐ
	private static float HomingShotFrame = 20; // zui ۂ̊
	private static float LaserShotFrame = 10; // [U[tw

	/// <summary>
	/// hormingShotDelta1f { ۂ̔ԍ@1/delta b@i60@č,2fvZj
	/// </summary>
	public float hormingShotDelta = 1;

	/// <summary>
	/// Special is not listed, so its deltaFrame keeps whatever it held before.
	/// </summary>
	private void setDeltaFrame(){
		switch (gunType) {
		case PlayerShots.Parallel :
			deltaFrame = NormalShotFrame;
			break;
		case PlayerShots.Wide :
			deltaFrame = NormalShotFrame;
			break;
		case PlayerShots.Chase :
			deltaFrame = HomingShotFrame * hormingShotDelta;
			break;
		case PlayerShots.Laser :
			deltaFrame = LaserShotFrame;
			break;
		}
	}
}
