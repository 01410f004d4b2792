/*
 * At Awake, loads one prefab per sprite, laser and number name from Resources and bakes each
 * prefab's exSprite components into standalone meshes. The meshes go into static tables that other
 * code reads without a reference to this component. Each sprite prefab yields an AnimaControl and
 * each laser prefab a LaserControl, keyed by enum name in animaControl and laserControl. Their
 * settings are copied from SpriteAnimation or SpriteLazer, or set to fixed defaults when those
 * components are absent. Number prefabs fill numberControl by index. Names without a prefab are
 * skipped, so the tables hold only what Resources provides.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SpriteManager : MonoBehaviour {

	public	enum	Anime
	{
		bullet0,			// 通常弾
		bullet1,
		bullet2,
		bullet3,
		bullet4,
		bullet5,
		bullet6,
		bullet7,
		shot0,
		end,				
	}

	/// <summary>
	/// Values are grouped by hundreds per kind, and members without a value follow their
	/// predecessor, so disappear10 is 101 and bullets200b is 2301.
	/// </summary>
	public	enum SpriteSet
	{
		empty

// 消滅用 100
	,	disappear00		= 100
	,	disappear10
	,	disappear20
	,	disappear30
	,	disappearSP0
	,	disappearSW0
	,	disappearSC0
	,	disappearSL0
	,	disappearS40
	,	disappearS50

// 敵 200
	,	enemy00			= 200
	,	enemyChaser
	,	enemyLooker
	,	enemyLookerRush
	,	enemyLookForward
	,	enemyLookForwardRush
	,	enemySlowLooker
	,	enemySlowLookerRush
	,	enemySometimeChaser
	,	enemySometimeLooker
	,	enemyVerySlowLooker
	,	enemyEscape			= 240
	,	enemyRush
	,	enemySlowEscape
	,	enemyBossFlight			= 250 
	,	enemyBossGround
	
// 弾 1000
	,	bullet00		= 1000
	,	bullet01
	
	,	bulletb000		= 1300
	,	bulletb100		= 1400
	,	bulletb200		= 1500
	,	bulletb300		= 1600
	
	,	bulletc000		= 1700		// 自機狙い
	,	bulletc100		= 1800
	,	bulletc200		= 1900
	,	bulletc300		= 2000

	,	bullets000		= 2100
	,	bullets100		= 2200
	,	bullets200		= 2300
	,	bullets200b
	,	bullets210		= 2310
	,	bullets210b
	,	bullets220		= 2320
	,	bullets220b
	,	bullets230		= 2330
	,	bullets230b
	,	bullets240		= 2340
	,	bullets240b
	
	,	bullets300		= 2400
	,	bullets300a
	,	bullets310		= 2410
	,	bullets310a
	,	bullets320		= 2420
	,	bullets320a	
	,	bullets330		= 2430
	,	bullets330a	
	,	bullets340		= 2440
	,	bullets340a	
	
	,	bullets400		= 2500
	,	bullets400a
	,	bullets410		= 2510
	,	bullets410a

// レーザー 500
	,	eLaserHit00		= 500
	,	eLaserHead00
	,	eLaserBottom00
	
// 自機弾 600
	,	shotP00		= 600
	,	shotP01
	,	shotP02
	,	shotP03
	,	shotP04
	
	,	shotW00		= 610
	,	shotW01
	,	shotW02
	,	shotW03
	,	shotW04
	
	,	shotC00		= 620
	,	shotC01
	,	shotC02
	,	shotC03
	,	shotC04
	
	,	shotS00		= 630
	,	shotS01
	,	shotS02
	,	shotS03
	,	shotS04
	
	,	shotS00b	= 650
	,	shotS01b
	,	shotS02b

// レーザー 700
	,	lazer00Hit		= 700
	,	lazer00Head
	,	lazer00Bottom
	,	lazer00CountDown
	,	lazer01Hit
	,	lazer01Head
	,	lazer01Bottom
	,	lazer01CountDown

// ハニーチップ 800
	,	honeyChip0		= 800
	,	honeyChip1
	,	honeyChip2
	,	honeyChip3
	,	honeyChip4
	,	honeyChip5

	,	dropPartC				= 800
	,	dropPartL
	,	dropPartP
	,	dropPartS
	,	dropPartW
	
// ヒット 900
	,	hitSprite = 900
	}
	
	/// <summary>
	/// Enum.GetNames orders names by value, not by declaration, so bullet00 (1000) comes after
	/// hitSprite (900). Each name is also a prefab path under SpriteTable.
	/// </summary>
	public	static string[]	spriteNames= Enum.GetNames( typeof( SpriteSet ));

	/// <summary>
	/// This is a class, so AnimaControl.tailControl stays null for prefabs without a SpriteTail.
	/// </summary>
	public	class	TailControl
	{
		public	Material		material;
		public	float			time		= 1.0f;
		public	float			startWidth	= 8.0f;
		public	float			endWidth	= 1.0f;
	};
	
	/// <summary>
	/// Entries are stored by value in animaControl, so changing a copy leaves the dictionary entry
	/// alone. The spriteMeshes array, however, is shared with the static spriteMeshes table.
	/// </summary>
	public	struct	AnimaControl
	{
		public	SpriteSet			spriteSet;
	
		public	float				spCollider;
		public	SpriteAnimation.AnimaCommand	animaCommand;
		public	SpriteSet			nextSpriteSet;
		public	SpriteSet			disappearSpriteSet;
		public	float				animaTimeRatio;
		public	float				lifeTime;
		public	float				rotationSpeed;
		public	Sprite.Behavior		spriteBehavior;
	
		/// <summary>
		/// Holds the number of exSprite components on the prefab, which is also the length of
		/// spriteMeshes.
		/// </summary>
		public	int					animaSpriteLengrh;
		public	MeshRenderer		spriteRenderers;
		public	MeshFilter			spriteMeshFilters;
		public	Mesh[]				spriteMeshes;
		
		public	TailControl			tailControl;
		public	TrailRenderer		trailRenderer;
	}

	public	enum LaserSet
	{
		empty,

		lazer00Mid,
		lazer10Mid,
		lazer20Mid,
		lazer30Mid,
		lazer40Mid,

		eLaserMid00,
		eLaserMid10,
		eLaserMid20,
		eLaserMid30,
		
		eLaserCountDown00,

		boss01Lazer,
		boss03Lazer,
		boss05Lazer
	}
	
	/// <summary>
	/// Static initializers run in textual order, so these names are filled before the arrays below
	/// read their Length; moving them below those arrays would leave them null at that point.
	/// </summary>
	public	static string[]	numberNames= Enum.GetNames( typeof( NumberSet ));
	public	static string[]	laserNames= Enum.GetNames( typeof( LaserSet ));

	public	struct	LaserControl
	{
		public	LaserSet			lazerSet;

		public	float				spCollider;
		public	SpriteAnimation.AnimaCommand	animaCommand;
		public	float				animaTimeRatio;
		public	float				rotationSpeed;
		public	float				spriteHeight;

		public	float				startLength;
		public	float				firstPosition;
		public	float				maxLength;
		
		public	Sprite.Behavior		spriteBehavior;
	
		public	int					lazerLength;
		public	int					animaSpriteLengrh;
		public	MeshRenderer		spriteRenderers;
		public	MeshFilter			spriteMeshFilters;
		/// <summary>
		/// Indexed as [exSprite component][segment count minus one]; the baking loop in Awake fills
		/// it.
		/// </summary>
		public	Mesh[][]			spriteMeshes;

		public	LaserSet			countDownSprite;
		public	SpriteSet			hitSprite;
		public	SpriteSet			headSprite;
		public	SpriteSet			bottomSprite;
	}

	public	enum NumberSet
	{
		
		number0,
		number1
	}

	public	struct	NumberControl
	{
		public	float				width;
		public	float				height;
		public	int					numberSpriteLengrh;
		public	MeshRenderer		spriteRenderers;
		public	MeshFilter			spriteMeshFilters;
		public	Mesh[]				spriteMeshes;
	}
	
	/// <summary>
	/// Shared by every instance and scene; the tables stay empty until a SpriteManager has run
	/// Awake.
	/// </summary>
	public static Dictionary<string,AnimaControl>		animaControl= new Dictionary<string, AnimaControl>();
	/// <summary>
	/// Sized for every SpriteSet name but filled in load order through spriteIndex. Slots past the
	/// number of prefabs found stay null, and a slot number is not the enum position, so meshes are
	/// reached through animaControl.
	/// </summary>
	public static Mesh[][]								spriteMeshes= new Mesh[spriteNames.Length][];

	// number
	public	static NumberControl[]				numberControl= new NumberControl[numberNames.Length];
	public static Mesh[][]						numberMeshes= new Mesh[numberNames.Length][];
	
	// laser
	public static Dictionary<string,LaserControl>		laserControl= new Dictionary<string, LaserControl>();
	public static Mesh[][][]							lazerMeshes= new Mesh[laserNames.Length][][];

	private void	Awake()
	{
		exSprite[]	sps;
		Mesh		mes= new Mesh();
		int			spriteIndex= 0;
	
		foreach( string	fn in spriteNames )
		{
			GameObject	go= Resources.Load( "SpriteTable/" + fn ) as GameObject;
			if( go != null )
			{
				AnimaControl ac;
				
				ac= new AnimaControl();
				
	    		// Enum.Parse cannot fail here, because fn comes from GetNames of the same enum.
	    		ac.spriteSet= (SpriteSet) Enum.Parse( typeof( SpriteSet ), fn );
				ac.spriteRenderers= go.GetComponent<MeshRenderer>();
				ac.spriteMeshFilters= go.GetComponent<MeshFilter>();
				ac.trailRenderer= go.GetComponent<TrailRenderer>();
				
				sps= go.GetComponents<exSprite>();
					
				SpriteAnimation sa= go.GetComponent<SpriteAnimation>();
				// Without a SpriteAnimation the entry gets no animation command, infinite time
				// ratio and lifetime, rotation speed 20, and disappear00 as both follow-up sets.
				if( sa != null )
				{
					ac.spCollider			= sa.spCollider;
					ac.animaCommand			= sa.animaMode;
					ac.nextSpriteSet		= sa.nextSpriteSet;
					ac.disappearSpriteSet	= sa.disappearSpriteSet;
					ac.animaTimeRatio		= sa.animaTimeRatio;
					ac.lifeTime				= sa.lifeTime;
					ac.rotationSpeed		= sa.rotationSpeed;
					ac.spriteBehavior		= sa.spriteBehavior;
				}
				else
				{
					ac.spCollider			= 0;
					ac.animaCommand			= SpriteAnimation.AnimaCommand.None;
					ac.nextSpriteSet		= SpriteSet.disappear00;
					ac.disappearSpriteSet	= SpriteSet.disappear00;
					ac.animaTimeRatio		= Mathf.Infinity;
					ac.lifeTime				= Mathf.Infinity;
					ac.rotationSpeed		= 20;
					ac.spriteBehavior		= Sprite.Behavior.None;
				}
				
				SpriteTail st= go.GetComponent<SpriteTail>();
				if( st != null )
				{
					ac.tailControl= new TailControl();
					
					ac.tailControl.time			= st.time;
					ac.tailControl.startWidth	= st.startWidth;
					ac.tailControl.endWidth		= st.endWidth;
					ac.tailControl.material		= st.material;
				}
				
				ac.animaSpriteLengrh= sps.Length;
				ac.spriteMeshes= spriteMeshes[spriteIndex]= new Mesh[sps.Length];
				// Each exSprite writes its current geometry into a fresh Mesh, so frame i is the
				// baked shape of the i-th component. The same Mesh object is referenced from both
				// the entry and the static table.
				for( int i = sps.Length-1; i >= 0; --i )
				{
					ac.spriteMeshes[i]= spriteMeshes[spriteIndex][i]= new Mesh();
					sps[i].ForceUpdateMesh( spriteMeshes[spriteIndex][i] );
				}

				// The dictionaries are static, so a second load of the scene replaces the entries.
				animaControl[ fn ]= ac;
				
				++	spriteIndex;
				go	= null;
			}
		}
		
		int		laserIndex= 0;
		
		foreach( string	fn in laserNames )
		{
			GameObject	go= Resources.Load( "SpriteTable/" + fn ) as GameObject;
			if( go != null )
			{
				LaserControl lc;
				
				lc= new LaserControl();
				
	    		lc.lazerSet= (LaserSet) Enum.Parse( typeof( LaserSet ), fn );
				lc.spriteRenderers	= go.GetComponent<MeshRenderer>();
				lc.spriteMeshFilters= go.GetComponent<MeshFilter>();

				sps= go.GetComponents<exSprite>();

				SpriteLazer sl= go.GetComponent<SpriteLazer>();
				// Without a SpriteLazer, a laser gets 32 segments, an infinite maxLength, no
				// countdown sprite, and the lazer00 hit, head and bottom sprites.
				if( sl != null )
				{
					lc.spCollider			= sl.spCollider;
					lc.animaCommand			= sl.animaMode;
					lc.animaTimeRatio		= sl.animaTimeRatio;
					lc.rotationSpeed		= sl.rotationSpeed;
					lc.spriteBehavior		= sl.spriteBehavior;
					
					lc.startLength			= sl.startLength;
					
					lc.lazerLength			= sl.lazerLength;
					lc.firstPosition		= sl.firstPosition;
					lc.maxLength			= sl.maxLength;
					lc.countDownSprite		= sl.countDownSprite;
				
					lc.hitSprite			= sl.hitSprite;
					lc.headSprite			= sl.headSprite;
					lc.bottomSprite			= sl.bottomSprite;
				}
				else
				{
					lc.spCollider			= 0;
					lc.animaCommand			= SpriteAnimation.AnimaCommand.None;
					lc.animaTimeRatio		= Mathf.Infinity;
					lc.rotationSpeed		= 20;
					lc.spriteBehavior		= Sprite.Behavior.None;
				
					lc.startLength			= 0;
				
					lc.lazerLength			= 32;
					lc.firstPosition		= 0;
					lc.maxLength			= Mathf.Infinity;
					lc.countDownSprite		= LaserSet.empty;
				
					lc.hitSprite			= SpriteSet.lazer00Hit;
					lc.headSprite			= SpriteSet.lazer00Head;
					lc.bottomSprite			= SpriteSet.lazer00Bottom;
				}

				lc.animaSpriteLengrh= sps.Length;
				
				// This reads the first exSprite, so a laser prefab needs at least one.
				// spriteHeight is one segment's height in world units; height 16 at y scale 2
				// gives 32.
				Vector2	tsc= sps[0].scale;
				lc.spriteHeight= sps[0].height * tsc.y;
				
				lc.spriteMeshes= lazerMeshes[laserIndex]= new Mesh[sps.Length][];
				for( int i = sps.Length-1; i >= 0; --i )
				{
					lc.spriteMeshes[i]= lazerMeshes[laserIndex][i]= new Mesh[lc.lazerLength];
					
					Vector2	sc= sps[i].scale;

					// Mesh j is baked with the y scale multiplied by j+1, so it spans j+1
					// segments: with a y scale of 2, j=3 bakes at 8. The result is one prebuilt
					// mesh per length, from 1 to lazerLength segments.
					for( int j= 0; j < lc.lazerLength; ++j )
					{
						lc.spriteMeshes[i][j]= new Mesh();
						
						Vector2	llsc= sc;
						llsc.y*= j+1;
						sps[i].scale= llsc;
						sps[i].ForceUpdateMesh( lazerMeshes[laserIndex][i][j] );
					}
					
					// Restores the prefab sprite's scale after stretching it, so the loaded asset
					// is left as it was.
					sps[i].scale= sc;
				}

				laserControl[ fn ]= lc;
				
				++	laserIndex;
				go	= null;
			}
		}
		
		// number
		for( int i = 0; i < numberNames.Length; ++i )
		{
			// Number prefabs come from their own folder and are stored at enum position i, unlike
			// sprites and lasers.
			GameObject go= Resources.Load( "BB/NumSpriteTable/" + numberNames[i] ) as GameObject;
			if( go != null )
			{
				// numberControl[i] is an array element, so its struct fields are set in place
				// rather than on a copy.
				numberControl[i].spriteRenderers= go.GetComponent<MeshRenderer>();
				numberControl[i].spriteMeshFilters= go.GetComponent<MeshFilter>();
				sps= go.GetComponents<exSprite>();
				numberControl[i].numberSpriteLengrh= sps.Length;

				numberControl[i].spriteMeshes= numberMeshes[i]= new Mesh[sps.Length];
				for( int j = sps.Length-1; j >= 0; --j )
				{
					numberControl[i].spriteMeshes[j]= numberMeshes[i][j]= new Mesh();
					sps[j].ForceUpdateMesh( numberMeshes[i][j] );
				}
				
				// Width and height come from the first exSprite, so a number prefab needs at least
				// one.
				numberControl[i].width		= sps[0].width;
				numberControl[i].height		= sps[0].height;

				go	= null;
			}
		}
		
		mes.Clear();
	}
	
	void Start()
	{        
	}
	
	void Update () {
    }
}
