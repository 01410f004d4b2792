/*
 * Draws and drives one beam: an instantiated object whose mesh is stretched along its local Y to
 * the current length, plus bottom, head and hit child sprites at root, tip and contact point.
 * setLazerInfo loads look, collision radius, animation and length limits from
 * SpriteManager.laserControl by enum name. One set overload then ties the beam to an enemy's
 * lazerSlot or a GunBarrel's laserSlot, and the delegate moves the root and angle every frame.
 * move grows the beam by speed, clips it at the nearest hit, animates it, and once rootless
 * carries it along its velocity. A negative start length plays a countdown sprite first. off parks
 * and disables it.
 */
using UnityEngine;

/// <summary>
/// [U[NX
/// </summary>
public class Laser {

	/// <summary>
	/// Parking coordinate used by the constructor and off to hold an idle beam off to the side.
	/// </summary>
	protected const float offPoint = -100000; // ANeBuȂƂ̍W
	
	/// <summary>
	/// v[̍WI2DϖĊh
	/// </summary>
	public static Vector3 oPlayerPosition;
	public static Vector3 pPlayerPosition;

	/// <summary>
	/// vC[́H
	/// vC[jvCPYEGlG̃[U[Au
	/// </summary>
	private bool isPlayer;

	/// <summary>
	/// Mapedp[^Ƃ肾[U[Û؎AtɔɈꂵAgbgx}jAB
	/// tpOBptOԂƐ؂Ƀ[U[ʒu肳΂p
	/// </summary>
	public bool rootless;

	/// <summary>
	/// 1ӂ̈ړʁA1ӂ̈ړʁApɔwAo
	/// </summary>
	public float xs, ys, xOffset, yOffset, angleOffset, rCos, rSin;

	/// <summary>
	/// Root-to-tip vector, length times (rCos, rSin), rebuilt in move and handed to the hit tests.
	/// </summary>
	public float xLength, yLength;

	/// <summary>
	/// Added to length every frame while attached; also the magnitude of xs, ys once rootless.
	/// </summary>
	public float speed; // [U[xFpeՂItFlaserSet_pXe[^B㏑\

	/// <summary>
	/// Direction in turns, multiplied by 2π before Cos and Sin, so 0.25 points along +Y and 0.5
	/// along -X.
	/// </summary>
	public float angle; // aɎgpB]ߖłÎpx W

	public float radianOffset;
	
	/// <summary>
	/// Current beam length in world units. It is negative during a countdown and is cut down by the
	/// hit fraction on contact.
	/// </summary>
	public float length; // [U[̒́i`Ælength1`jBߖłégp
	
	/// <summary>
	/// length clamped at zero, so a negative length never yields a reversed hit vector.
	/// </summary>
	public float realLength; // \l̃[U[_EC_KvcI
	/// <summary>
	/// Once length exceeds this, move calls cutting(true).
	/// </summary>
	public float maxLength;	// KvɉĒ܂B sp
	/// <summary>
	/// Distance along the beam from the root to where drawing starts; setAttribute and the
	/// delegates turn it into xOffset and yOffset.
	/// </summary>
	public float firstPosition; // gp[U[̒[ȂǊJnʒu

	/// <summary>
	/// JoVbgȂŒeƂUĂȂFPOFSΗiU_[WȂH
	/// </summary>
	public bool collider;

	/// <summary>
	/// _BVǓ_GŃ_[W͂Ȃ΁AȂTvCgFłO
	/// </summary>
	public SpriteManager.LaserSet lazerSet; // [_WQFe_[WƑ́AKv̂Ȃ͎肩_XgbNXۗ

	/// <summary>
	/// Va/2VLp[U[OtbVӏh𞦊Uls
	/// </summary>
	public float spCollider; // U"XpCanGт^FuberxXpCX"acX
// [U[ØF2006/01/22
	public float spColliderCal; // "(spCollider+spCollider)^2"̒l
	
	// 	[U[֘Aj~őpAeXge[rOpmF[U[Gn̓eꂼ
	// 	ۗp
	protected GunBarrel gunBarrelOwner;
	/// <summary>
	/// Enemy whose lazerSlot holds lazerEvent; cutting unsubscribes from it.
	/// </summary>
	protected IEnemy owner;
	protected bool advanceAngleFlag;

	/// <summary>
	/// [U摜D[U[摜EXvCgFLt[ኲ̓X}[g\[tgGR[h
	/// </summary>
	protected Sprite.Behavior behavior;
	protected float	depth;
	/// <summary>
	/// Animation clock. The mesh frame is now * timeRatioR, and restarts set it half a frame in so
	/// the floor lands inside a frame.
	/// </summary>
	protected float	now;

	/// <summary>
	/// Ossx[Xɒĺ摜𑜓x1feLp[U[̒s͂nCAgHufښv
	/// </summary>
	protected int laserLength;  // specify length of base rect of laser sprite.
	/// <summary>
	/// Sprite height. localScale.y is length / laserHeight, and a beam clipped below half of it is
	/// switched off.
	/// </summary>
	protected float laserHeight;    // specify height of base rect of laser sprite.
	
	/// <summary>
	/// prONs[UƂȂ|S
	/// specify the object's status whether actor moving or not.
	/// </summary>
    public bool state;
	
	/// <summary>
	/// poSvQ[ĢOI-uhOCƂԋʉɂࢍ̕j
	/// specify the object in common if there are many objects.
	/// </summary>
    public GameObject gameObject;
    public Transform gameObjectTransform;
	public Vector3 gameObjectTransformScale;
    protected Mesh[][] meshes;
    protected MeshFilter meshFilter;
    protected Renderer renderer;
    protected Material material;

	/// <summary>
	/// oxmu\bhvfpeꍇɁi񏸂Ȃ鎲x@0ȂΒʏ@ۗ
	/// </summary>
	protected bool countDown;
	
	/// <summary>
	/// oxmu\bhpeꍇɁi񏸂Ȃ鎲x@0ȂΒʏ@ۗ
	/// </summary>
	protected float countDownRatio;
	
	/// <summary>
	/// beB[_
	/// </summary>
	protected int countDownLength; // rs[| ]
	protected float countDownHeight;
	protected Renderer countDownRenderers;
	protected Mesh[][] countDownMeshes;
	protected Material countDownMaterial;

	/// <summary>
	/// CNN
	/// </summary>
	protected SpriteGizmo spriteGizmo;

	/// <summary>
	/// t[s\[X̃tbV
	/// </summary>
	public Sprite bottomSprite;
	
	/// <summary>
	/// t[s\[X̃fBO
	/// </summary>
	public Sprite headSprite;
	
	/// <summary>
	/// t[s\[X̕
	/// </summary>
	public Sprite hitSprite;

	/// <summary>
	/// specify 2 dimensional state of the actor. ex, position, velocity, accelaration,
	/// prONsIυRЃWAxAAxA
	/// </summary>
	public Vector2 pos = new Vector2();

	/// <summary>
	/// specify animation command.
	/// ponAjŁhA
	/// 
	/// jM[Rg[Aƃeur[Eł®ȂԊu(endTime - timeRatio)Ȃd
	/// AL̃INBNgnpecL̂邱Ɗړ𑱂jLq
	/// </summary>
	protected SpriteAnimation.AnimaCommand command = SpriteAnimation.AnimaCommand.Loop;

	/// <summary>
	/// specify ratio of the time of frame.// 20 msec
	/// ݂t[ԊuB20msex
	/// </summary>
	protected float timeRatio = 1;
	/// <summary>
	/// Reciprocal of timeRatio, kept in step with it so the frame index is a multiplication.
	/// </summary>
	protected float timeRatioR = 1;

	/// <summary>
	/// count section.
	/// J_E^
	/// </summary>
	protected float endTime = 1;

	/// <summary>
	/// specify speed of the rotation.
	/// 20[deg/sec]CA]ɕKvȎbx
	/// </summary>
	protected float rotationSpeed = 20;

	/// <summary>
	/// oxmu\bhpeꍇɁi񏸂Ȃ鎲x@0ȂΒʏ@ۗ
	/// </summary>
	protected float countDownEndTime = 1;

	// End of define protected variables

	/// <summary>
	/// specify the identification number of this actor.
	/// anoΌԍj
	/// </summary>
	public int generation = -1;

	/// <summary>
	/// [UĺRg[]BĉC`gx禆Zbgݒ肵ĂB
	/// </summary>
	public Laser(GameObject obj, float de) {
		// Created at the parking point with the renderer off, so nothing shows until a set call
		// runs. The prefab must have children named bottom, head and hit.
		gameObject = (GameObject)Object.Instantiate(obj, new Vector3(offPoint, offPoint, de), Quaternion.identity);
		
		gameObjectTransform = gameObject.transform;
		meshFilter = gameObject.GetComponent<MeshFilter>();
		renderer = gameObject.GetComponent<Renderer>();

		// Renderer.material gives this renderer its own copy; setLazerInfo destroys it before
		// swapping in another.
		material = renderer.material;

		spriteGizmo = gameObject.GetComponent<SpriteGizmo>();

		// AUNeBuvXgt@zu\sB

		GameObject so_bottom = gameObjectTransform.FindChild("bottom").gameObject;
		bottomSprite = new Sprite(false, so_bottom, -10);

		GameObject so_head = gameObjectTransform.FindChild("head").gameObject;
		headSprite = new Sprite(false, so_head, -10);

		GameObject so_hit = gameObjectTransform.FindChild("hit").gameObject;
		hitSprite = new Sprite(false, so_hit, -10);

		depth = de;
		pos.x = offPoint;
		pos.y = offPoint;

		state = false;
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Kept so cutting and the delegate itself can remove exactly this handler from
	/// owner.lazerSlot.
	/// </summary>
	private System.Action<bool, Vector3, float> lazerEvent = null;

	private SpriteManager.LaserSet lazerInfo_;


		/// <summary>
		/// [U[ɃpXZbggݒ
		/// </summary>
    public SpriteManager.LaserSet lazerInfo {
		// The enum value's name is the key into SpriteManager.laserControl.
		set {
			lazerInfo_ = value;
			string name = System.Enum.GetName(typeof(SpriteManager.LaserSet), (int)lazerInfo_);
			setLazerInfo(name);
		}
	}

	/// <summary>
	/// Projects ps onto the segment from sp to sp + vec and clamps t to 0..1. With sp (0,0), vec
	/// (10,0): ps (4,3) gives t 0.4 and point (4,0), and ps (-2,1) clamps to t 0 and point (0,0).
	/// </summary>
	private Vector2 closestPoint(Vector2 sp, Vector2 vec, Vector2 ps, out float t) {
		t = Vector2.Dot (ps - sp, vec) / Vector2.Dot (vec, vec);
		t = Mathf.Max (Mathf.Min (1.0f, t), 0);
		
		return sp + t * vec;
	}

	/// <summary>
	/// Returns the fraction along the beam of the closest point when ep lies within d of it, else
	/// 1. With d 5 and the (4,3) case above, dist2 9 &lt; 25, so it returns 0.4.
	/// </summary>
	private float lazerHitCheck(Vector2 ep, Vector2 ps, Vector2 vec, float d /*ʁ{G̓ђoꍇ̖߂̋*/) {
		float t;
		Vector2 cp = closestPoint (ps, vec, ep /*ʂGAċ[̃[U[̎̕ʉޓ_AH*/, out t);

		Vector2 v = ep - cp;

		float dist2 = v.x * v.x + v.y * v.y;


        if (dist2 < (d * d)) {
			return t;
		}
		return 1.0f;
	}

	/// <summary>
	/// Only the enemy nearest the root (smallest t) is damaged and clips the beam. A contact at
	/// exactly t 1 reads the same as a miss.
	/// </summary>
	private bool enemyHitCheck(Vector2 ps /*oʒu*/, Vector2 vec) {
		if (!this.collider) {
			return false;
		}

		float t = 0;
		float tMin = 1.0f;
		IEnemy hitEnemy = null; // [U[ɓ_chitG

		foreach (IEnemy enemy in EnemyManager.enemys) {
			if (enemy.colliderF) { // EA{X^[cȞ˔Uvi2.456u[bFŁj
				t = lazerHitCheck(enemy.pos, ps, vec, spCollider + enemy.spCollider);
				if (t < tMin) {
					tMin = t;
					hitEnemy = enemy;
				}
			}
		}
		if (hitEnemy != null) {
			// The contact point is mapped to screen space. A hit off screen deals no damage and
			// does not clip the beam.
			Vector4 sPoint = GameMain.g2uMatrix * new Vector4(ps.x + vec.x * tMin, ps.y + vec.y * tMin, ParamState.enemyDepth, 1);
			sPoint *= 1 / sPoint.w;

			if (sPoint.x < ParamState.screenArea.xMin || sPoint.x > ParamState.screenArea.xMax) {
				return false;
			}

			if (sPoint.y < ParamState.screenArea.yMin || sPoint.y > ParamState.screenArea.yMax) {
				return false;
			}

			// Damage by beam type: 5, 7, 9, 12, and 15 for any other set.
			if (lazerSet == SpriteManager.LaserSet.lazer00Mid) {
				hitEnemy.onDamage (5);
			}
			else if (lazerSet == SpriteManager.LaserSet.lazer10Mid) {
				hitEnemy.onDamage (7);
			}
			else if (lazerSet == SpriteManager.LaserSet.lazer20Mid) {
				hitEnemy.onDamage (9);
			}
			else if (lazerSet == SpriteManager.LaserSet.lazer30Mid) {
				hitEnemy.onDamage (12);
			}
			else {
				hitEnemy.onDamage (15);
			}

			// Cuts the beam at the contact: length 200 with tMin 0.4 becomes 80. With laserHeight
			// 32, anything under 16 switches the beam off.
			length *= tMin;
			if (length < laserHeight * 0.5f) {
				off();
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tests the single player against spColliderCal, the precomputed squared sum of both radii.
	/// coll false, used during countdown, measures the hit without calling onDeath.
	/// </summary>
	private bool playerHitCheck(bool coll, Vector2 ps /*oʒu*/, Vector2 vec) {
		if (!this.collider) {
			return false;
		}

		float t = 0;
		float tMin = 1.0f;
		bool hit = false;

		Vector2 vec1 = new Vector2(oPlayerPosition.x, oPlayerPosition.y);
		Vector2 cp = closestPoint(ps, vec, vec1, out t);
		Vector2 v = vec1 - cp;
		float dist2 = v.x * v.x + v.y * v.y;

		if (dist2 < spColliderCal) {
			tMin = t;
			hit = true;

			if (Player.colliderF && coll) {
				Player.playerScript.onDeath();
			};
		}

		if (hit) {
			length *= tMin;
			// During a countdown the beam is never switched off here, and move restores the length
			// it saved, so the clip only sets the hit flag.
			if (length < laserHeight * 0.5f && !countDown) {
				off();
			}
		}
		return hit;
	}
	

	/// <summary>
	/// specify movement of the actor.
	/// āGpr[^Ĺ[Egs
	/// </summary>
	public virtual void move(float tp) {
		
		// tp is the elapsed frame step; an inactive beam does nothing.
		if (!state) {
			return;
		} 


		// The drawn root is the attach point plus the firstPosition offset along the beam.
		float x = pos.x + xOffset; // OI[U[̊yoWe[VFŁ[U[̕oϕێACzICflagłCoORyg[KDI
		float y = pos.y + yOffset;

		bool hit = false;

		// Countdown: the warning sprite is drawn and hit-tested at a full 2048 units to show the
		// whole path. Then the real length is restored and raised by tp, so a start length of -60
		// with tp 1 lasts 60 frames.
		if (countDown && length < 0) {
			if (now >= countDownEndTime) {
				now = countDownRatio * 0.5f;
			}
			float savedLength = length;
			length = 2048;
			xLength = length * rCos;
			yLength = length * rSin;
			
			hit = false;
			
			if (isPlayer) {
				hit = enemyHitCheck(new Vector2(x, y), new Vector2(xLength, yLength));
			}
			else {
				hit = playerHitCheck(false, new Vector2(x, y), new Vector2(xLength, yLength));
			}
			
			gameObjectTransform.localScale = new Vector3(1, length / countDownHeight, 1);
			
			if (countDownMaterial != null) {
				countDownMaterial.mainTextureScale = new Vector2(1, length / countDownHeight);
			}
			renderer.sharedMaterial = countDownMaterial;
			// Countdown frames are indexed by now / countDownRatio; now wraps to half a frame when
			// it passes countDownEndTime.
			meshFilter.mesh = countDownMeshes[(int)(now / countDownRatio)][0];
			
			gameObjectTransform.position = new Vector3(x, y, depth);
			
			length = savedLength;
			length += tp;
		}
		else {
			// End freezes on the last frame by making each frame 10000 long. With timeRatio 4 and
			// 3 frames, endTime 12 gives now 10, then 20000 against endTime 30000, so index 2
			// holds. Loop restarts half a frame in, and Finish turns the beam off.
			if (now >= endTime) {
				switch (command) {
				case SpriteAnimation.AnimaCommand.End:
					// Stop at last frame
					now = endTime - timeRatio * 0.5f;
					// [0, ~)->[0, timeRatio), [timeRatio, 2 * timeRatio), ...
					timeRatio = 10000;
					now = Mathf.Floor(now * timeRatioR) * timeRatio;
					endTime = Mathf.Floor(endTime * timeRatioR) * timeRatio;
					timeRatioR = 1 / timeRatio;
					break;
				case SpriteAnimation.AnimaCommand.Finish:
					// Disappear at last frame
					now = endTime - timeRatio * 0.5f;
					off();
					break;
				case SpriteAnimation.AnimaCommand.Loop:
					now = timeRatio * 0.5f;
					break;
				default:
					now = endTime - timeRatio * 0.5f;
					break;
				}
			}
			
			realLength = Mathf.Max (length, 0);
			xLength = realLength * rCos;
			yLength = realLength * rSin;
			
			hit = false;
			
			// Hit tests run only for a positive length.
			if (length > 0) {
				if (isPlayer) {
					hit = enemyHitCheck(new Vector2(x, y), new Vector2(xLength, yLength));
				}
				else {
					hit = playerHitCheck(true, new Vector2(x, y), new Vector2(xLength, yLength));
				}
			}
			gameObjectTransform.localScale = new Vector3(1, length / laserHeight, 1);
			
			if (material != null) {
				material.mainTextureScale = new Vector2(1, length / laserHeight);
			}
			meshFilter.mesh = meshes[(int)(now * timeRatioR)][0];
		}
		
		now += tp;
		
		gameObjectTransform.position = new Vector3(x, y, depth);
		
		// Leaving the guard band with the root turns the beam off.
		if (x < ParamState.guardBand.xMin 
		    || x > ParamState.guardBand.xMax 
		    || y < ParamState.guardBand.yMin 
		    || y > ParamState.guardBand.yMax) {
			// Disappear when actor out of area
			off();
			return;
		}
		
		// A hit test or Finish may have called off above, so the rest is skipped then.
		if (!state) {
			return;
		}
		
		// Sets facing with LookAt toward a target at z -10000 and Vector3.forward as up.
		// LookForward aims along xs, ys and LookPlayer at oPlayerPosition. The two SlowLook cases
		// take a new angle from Util.calcAngleAndRotSpeed and rebuild rCos, rSin from it; the
		// AndGo case also rebuilds xs, ys.
		switch (behavior) {
		case Sprite.Behavior.LookForward:
			gameObjectTransform.LookAt(new Vector3(x+xs, y+ys, -10000), Vector3.forward);
			break;
		case Sprite.Behavior.LookPlayer:
			gameObjectTransform.LookAt(new Vector3(oPlayerPosition.x, oPlayerPosition.y, -10000), Vector3.forward);
			break;
		case Sprite.Behavior.SlowLookPlayer:
			float nx = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
			float ny = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
			angle = Util.calcAngleAndRotSpeed(new Vector2(nx, ny), new Vector2(oPlayerPosition.x - pos.x, oPlayerPosition.y - pos.y), rotationSpeed);
			
			angle += (angle / 180f) * Mathf.PI;
			
			nx = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
			ny = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
			
			gameObjectTransform.LookAt(new Vector3(pos.x + nx, pos.y + ny, -10000), Vector3.forward);
			break;
		case Sprite.Behavior.SlowLookPlayerAndGo:
			angle = Util.calcAngleAndRotSpeed(new Vector2(xs, ys), new Vector2(oPlayerPosition.x - pos.x, oPlayerPosition.y - pos.y), rotationSpeed);
			angle += (angle / 180f) * Mathf.PI;
			xs = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
			ys = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
			
			gameObjectTransform.LookAt(new Vector3(pos.x + xs, pos.y + ys, -10000), Vector3.forward);
			break;
		default:
			break;
		}
		
		// While length is negative the child sprites stay hidden. On the frame it reaches zero the
		// countdown ends: the main material returns, bottom and head show, and the beam moves 1
		// unit back in z.
		if (countDown) {
			Vector3 v = gameObjectTransform.position;
			if (length < 0) {
				if (bottomSprite!=null&&bottomSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					bottomSprite.hide();
				}
				if (headSprite!=null&&headSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					headSprite.hide();
				}
				if (hitSprite!=null&&hitSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					hitSprite.hide();
				}
			}
			else {
				v.z += 1;
				countDown = false;
				renderer.sharedMaterial = material;
				if (bottomSprite!=null&&bottomSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					bottomSprite.show();
				}
				if (headSprite!=null&&headSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					headSprite.show();
				}
				if (hitSprite!=null&&hitSprite.spriteSet != SpriteManager.SpriteSet.empty) {
					hitSprite.hide();
				}
			}
			gameObjectTransform.position = v;
		}
		
		// Each child sprite is drawn 0.1 nearer than the last. Head and hit sit at the tip, at
		// least half a sprite height out. Only one of head (no contact) and hit (contact) shows.
		if (!countDown) {
			Vector3 pV = gameObjectTransform.position;
			pV.z = pV.z - 0.1f;
			if (bottomSprite!=null&&bottomSprite.spriteSet != SpriteManager.SpriteSet.empty) {
				bottomSprite.move(tp);
				bottomSprite.setPosRot(pV, gameObjectTransform.rotation);
			}
			pV.z = pV.z - 0.1f;
			float t = Mathf.Max (length, laserHeight * 0.5f);
			pV.x += t * rCos;
			pV.y += t * rSin;
			if (headSprite!=null&&headSprite.spriteSet != SpriteManager.SpriteSet.empty) {
				if (!hit) {
					headSprite.show();
					headSprite.move(tp);
					headSprite.setPosRot(pV, gameObjectTransform.rotation);
				}
				else {
					headSprite.hide();
				}
			}
			if (hitSprite!=null&&hitSprite.spriteSet != SpriteManager.SpriteSet.empty) {
				if (hit) {
					hitSprite.show();
					hitSprite.move(tp);
					hitSprite.setPosRot(pV, gameObjectTransform.rotation);
				}
				else {
					hitSprite.hide();
				}
			}
			
			// A cut-loose beam travels at its velocity; an attached one keeps growing from its
			// root.
			if (rootless) {
				pos.x += xs * tp;
				pos.y += ys * tp;
			}
			else {
				length += speed;
			}
		}
		if (length > maxLength) {
			cutting(true);
		}
	}
	
	
	/// <summary>
	/// [U[pXZbggݒ
	/// </summary>
	public void setLazerInfo(string lName) {
		SpriteManager.LaserControl laserControl;

        // [U[ۗ
		if (!SpriteManager.laserControl.TryGetValue(lName, out laserControl))
        {
			return;
		}
		lazerSet = laserControl.lazerSet;
		spCollider = laserControl.spCollider;
		if (spriteGizmo != null) {
			spriteGizmo.spCollider = spCollider;
		}
		// Collision is on only for a positive radius.
		if (spCollider <= 0) {
			collider = false;
		}
		else {
			collider = true;
		}
		spColliderCal = (spCollider + Player.spCollider) * (spCollider + Player.spCollider);
		behavior = laserControl.spriteBehavior;
		if ((behavior & Sprite.Behavior.Iinitialized) != 0) {
			behavior &= Sprite.Behavior.IinitializedMASK;
			gameObjectTransform.rotation = Quaternion.identity;
		}
		command = laserControl.animaCommand;
		meshes = laserControl.spriteMeshes;
		meshFilter.mesh = meshes[0][0];
		if (material) {
			Object.Destroy (material);
		}

		// Clones the shared material so move's texture-scale changes touch only this beam.
		material = (Material)Object.Instantiate(laserControl.spriteRenderers.sharedMaterial);
		renderer.sharedMaterial = material;

		timeRatio = laserControl.animaTimeRatio;
		endTime = laserControl.animaSpriteLengrh * timeRatio;
		timeRatioR = 1 / timeRatio;
		now = timeRatio * 0.5f;
		
		laserLength = laserControl.lazerLength;
		laserHeight = laserControl.spriteHeight;
		
		length = laserControl.startLength;
		rotationSpeed = laserControl.rotationSpeed;
		firstPosition = laserControl.firstPosition;
		xOffset = 0;
		yOffset = 0;
		maxLength = laserControl.maxLength;
		
		Vector3 pV = gameObjectTransform.position;
		pV.z = pV.z - 0.1f;
		float startLength = laserControl.startLength;

		// în jL[_̃[U[
		SpriteManager.LaserSet countDownSprite = laserControl.countDownSprite;
		
		countDown = false;
		// A countdown is set up only for a negative start length with a countdown sprite other
		// than empty.
		if (startLength < 0 && countDownSprite != SpriteManager.LaserSet.empty) {
			SpriteManager.LaserControl lc = SpriteManager.laserControl[System.Enum.GetName (typeof(SpriteManager.LaserSet), (int)countDownSprite)];
			countDownRenderers = lc.spriteRenderers;
			countDownMeshes = lc.spriteMeshes;
			countDownMaterial = lc.spriteRenderers.sharedMaterial;
			countDownRatio = lc.animaTimeRatio;
			countDownEndTime = lc.animaSpriteLengrh * countDownRatio;
			countDownLength = lc.lazerLength;
			countDownHeight = lc.spriteHeight;
			countDown = true;
		}

		if (bottomSprite!=null) {
			bottomSprite.spriteInfo = laserControl.bottomSprite;
			bottomSprite.setAttribute (0, 0);
			bottomSprite.set (Sprite.Behavior.Iinitialized, 0, 0, -10);
			bottomSprite.setPosRot (pV, gameObjectTransform.rotation);

			if (laserControl.bottomSprite == SpriteManager.SpriteSet.empty) {
				bottomSprite.hide ();
			}
		}
		
		pV.z = pV.z - 0.1f;
		
		if (headSprite!=null) {
			headSprite.spriteInfo = laserControl.headSprite;
			headSprite.setAttribute (0, 0);
			headSprite.set (Sprite.Behavior.Iinitialized, 0, 0, -10);
			// The head is placed from the current rCos, rSin, which hold whatever the last
			// setAttribute or delegate call left.
			pV.x += length * rCos;
			pV.y += length * rSin;
			headSprite.setPosRot (pV, gameObjectTransform.rotation);
			
			if (laserControl.headSprite == SpriteManager.SpriteSet.empty) {
				headSprite.hide();
			}
		}
		
		if (hitSprite!=null) {
			hitSprite.spriteInfo = laserControl.hitSprite;
			hitSprite.setAttribute (0, 0);
			hitSprite.set (Sprite.Behavior.Iinitialized, 0, 0, -10);
			hitSprite.setPosRot (pV, gameObjectTransform.rotation);
			
			if (laserControl.hitSprite == SpriteManager.SpriteSet.empty) {
				hitSprite.hide();
			}
		}
	}
	
	/// <summary>
	/// specify parameter of the instance.
	/// CX^XɃpXZbggݒBo[WɃNGXgȂB
	/// </summary>
	public void setLazer(SpriteManager.LaserSet sp) {
		lazerInfo = sp;
	}

	/// <summary>
	/// Cg񂩂炪͂iG̈ړ͑]܂ȂVŎngłΗǂ
	/// specify information of spriteattribute, which can gather and analyse.
	/// </summary>
	public void setAttribute(float angle, float speed) {
		this.angle = angle;

		xs = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
		ys = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
		xOffset = firstPosition * rCos;
		yOffset = firstPosition * rSin;
		
		this.speed = speed;
	}

	/// <summary>HCAǂ
	/// specify whether relationship is free between actor and laser.
	/// </summary>
	public void cutting(bool fg) {
		rootless = fg;
		if (fg) {
			if (owner != null) {
				owner.lazerSlot -= lazerEvent;
			}
			if (countDown) {
				off();
			}
			else {
				bottomSprite.off();
			}
		}
	}

	/// <summary>
	/// Starts the beam. The position is moved along the velocity by startTime - ts, so xs 3, ts 0,
	/// startTime 2 puts pos.x at tx + 6. depth sits 10 below tz.
	/// </summary>
	private void setSub(Sprite.Behavior bh, float tx, float ty, float tz, float ts = 0, float startTime = 0) {
		rootless = false;

		if ((bh & Sprite.Behavior.Iinitialized) != 0) {
			bh &= Sprite.Behavior.IinitializedMASK;
			gameObjectTransform.rotation = Quaternion.identity;
		}
		if (bh != Sprite.Behavior.None) {
			behavior = bh;
		}
		
		collider = spCollider > 0;
		
		pos.x = tx + xs * (startTime - ts);
		pos.y = ty + ys * (startTime - ts);

		depth = tz - 10;
		
		state = true;
		renderer.enabled = true;
		gameObjectTransform.position = new Vector3(pos.x, pos.y, depth);
	}


	/// <summary>
	/// specify parameter of the instance.
	/// CX^XɃpXZbggݒBʂ̈ʒu
// [U[ØFȂ̃[U[͓Gɒǉ
	/// </summary>
	public void set(IEnemy own, bool advanceAngleFlag, Sprite.Behavior bh, float tx, float ty, float tz, float ts = 0, float startTime = 0) {
		// Runs each frame the enemy raises lazerSlot. It moves the root to ps and passes fg to
		// cutting, and with advanceAngleFlag it keeps the angle at the enemy's angle plus
		// angleOffset. After the beam goes off, the next call unsubscribes it.
		lazerEvent = delegate(bool fg, Vector3 ps, float ang) {
			if (!state && owner != null) {
				owner.lazerSlot -= lazerEvent;
				lazerEvent = null;

				angle = ang;
			}

			cutting(fg);
			
			if (advanceAngleFlag) {
				angle = ang + angleOffset;
				
				xs = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
				ys = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
				xOffset = firstPosition * rCos;
				yOffset = firstPosition * rSin;
			}

			pos.x = ps.x;
			pos.y = ps.y;
			
			depth = ps.z;

			return;
		};

		if (own != null) {
			own.lazerSlot += lazerEvent;
			this.advanceAngleFlag = advanceAngleFlag;
			// The root moves to the enemy's position, and the difference becomes part of the
			// offset.
			xOffset += tx - own.pos.x;
			yOffset += ty - own.pos.y;
			tx = own.pos.x;
			ty = own.pos.y;

			// Uses this.angle, so setAttribute must already have run.
			angleOffset = angle - own.getAngle();
		}
		owner = own;
		
        isPlayer = false;
		rootless = false;
		
		setSub(bh, tx, ty, tz, ts, startTime);
	}
	
	
	/// <summary>
	/// specify parameter of the instance.
	/// CX^XɃpXZbggݒB@vC[pCgԂ
// [U[ØFȂ̃[U[͎v[ɕt
	/// </summary>
	public void set(GunBarrel gun, Sprite.Behavior bh, float tx, float ty, float tz, float ts = 0, float startTime = 0) {
		// Runs each frame the gun raises laserSlot, always following its angle. After the beam
		// goes off, the next call clears the whole slot so the gun can fire again.
		gun.laserSlot += delegate(bool fg, Vector3 ps, float ang) {
			if (!state && gunBarrelOwner != null) {
				gunBarrelOwner.laserSlot = null;
			}
			
			cutting(fg);

			angle = ang;

			xs = (speed) * (rCos = Mathf.Cos(angle * Mathf.PI * 2f));
			ys = (speed) * (rSin = Mathf.Sin(angle * Mathf.PI * 2f));
			xOffset = firstPosition * rCos;
			yOffset = firstPosition * rSin;
			
			pos.x = ps.x;
			pos.y = ps.y;
			
			depth = ps.z - 10;
			
			return;
		};

		gunBarrelOwner = gun;
		isPlayer = true;
		rootless = false;
		
		setSub(bh, tx, ty, tz, ts, startTime);
	}
	
	/// <summary>
	/// this method suport to off. if it can't reset actors state.
	/// advPg[^Z bgłXg[gX间O܂œvIɂܐ}l[WȂH
	/// </summary>
	public virtual void off() {
		// Delegates stay subscribed here; each one removes itself on its next call, when it finds
		// state false.
		state = false;
		renderer.enabled = false;
		gameObjectTransform.position = new Vector3(offPoint, offPoint, ParamState.bulletDepth);
		if (bottomSprite != null) {
			bottomSprite.off();
		}
		if (headSprite != null) {
			headSprite.off();
        }
        if (hitSprite != null) {
            hitSprite.off();
        }
	}

	/// <summary>
	/// hide and show toggle only the beam's own renderer, not the child sprites.
	/// </summary>
	public void hide() {
		renderer.enabled = false;
	}

	public void show() {
		renderer.enabled = true;
	}
}
