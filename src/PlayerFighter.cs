/*
 * Keeps the player's fighter as one part per PlayerParts value, each with a model, a level
 * material and an ordered list of gun barrels, and turns their plain type, level and shot values
 * into spawned Unity objects. Each part in playerParts is paired with an entry in playerPartsCopy
 * that records what was last built. Every frame Update hands each pair to UpdatePlayerParts, which
 * rebuilds only the pieces whose values differ from that record. Other code changes a part by
 * editing its fields, as loadPlayerParts, initPartsCannon and SetDemoFighter do, and the next
 * UpdatePlayerParts call makes the objects match. Setting partIndex clones one part into editPart
 * and editPartCopy and builds it at once with BuildPlayerParts, after which Update keeps that
 * clone in step the same way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerFighter : MonoBehaviour
{
	public static readonly int PartLevelMax = 10;
	public static readonly int PartTypeMax = 3;
	/// <summary>
	/// When true, Update sets ShotTarnsformMatrix from GameMain.u2gMatrix instead of
	/// GameMain.p2gMatrix.
	/// </summary>
	public static bool guiMode = false;
	/// <summary>
	/// Live parts, one slot per PlayerParts value; a part's enum value is its index here and in
	/// playerPartsCopy.
	/// </summary>
	public static PlayerPart[] playerParts = new PlayerPart[Enum.GetValues(typeof(PlayerParts)).Length];
	/// <summary>
	/// Record of what was last built for each slot of playerParts; UpdatePlayerParts compares
	/// against it and writes it after each rebuild, and a level of -1 here forces the next call to
	/// reload.
	/// </summary>
	public static PlayerPart[] playerPartsCopy = new PlayerPart[Enum.GetValues(typeof(PlayerParts)).Length];
	
	/// <summary>
	/// Barrel tint indexed by barrel level 0 to 4, which is why the build methods empty any barrel
	/// whose level is above 4.
	/// </summary>
	public static readonly Color[] barrelsLevelColor = {
		new Color(1f,1f,0f,0f),
		new Color(0f,120f/255f,1f,0f),
		new Color(1f,120f/255f,0f,0f),
		new Color(0f,1f,0f,0f),
		new Color(150f/255f,0f,1f,0f)
	};
	
	/// <summary>
	/// Selects the part being edited. Any value is stored, but only an in-range index clones that
	/// part into editPart and editPartCopy and builds a new instance; a negative value such as -1
	/// stops Update from refreshing editPart.
	/// </summary>
	public static int partIndex
	{
		get
		{
			return partIndex_;
		}
		set
		{
			partIndex_ = value;
			if( (value >= 0)&&(value < Enum.GetValues(typeof(PlayerParts)).Length) )
			{
				editPart = new PlayerPart();
				editPart.Copy(playerParts[partIndex_]);
				editPartCopy = new PlayerPart();
				editPartCopy.Copy(playerParts[partIndex_]);
				BuildPlayerParts(partIndex_,editPart,editPartCopy);
			}
		}
	}
	/// <summary>
	/// -1 means no part is being edited.
	/// </summary>
	private static int partIndex_ = -1;
	public static PlayerPart editPart = new PlayerPart();
	public static PlayerPart editPartCopy = new PlayerPart();
	
	public static Matrix4x4 ShotTarnsformMatrix = GameMain.p2gMatrix;
	
	static GameObject thisObj;
	
	/// <summary>
	/// Parts are indexed by the PlayerParts enum values: head, right wing, left wing, tail.
	/// </summary>
	void Start ()
	{
		thisObj = gameObject;
		// Each part starts at type 0 and level 0 and is given the child transform its instance
		// will be parented under; nothing is instantiated here, so the first Update builds
		// whatever differs from playerPartsCopy.
		for(int i=0;i<Enum.GetValues(typeof(PlayerParts)).Length;i++)
		{
			playerParts[i] = new PlayerPart();
			playerPartsCopy[i] = new PlayerPart();
			playerParts[i].level = 0;
			playerParts[i].type = 0;
		}
		// These anchors must be set before any UpdatePlayerParts type change, which parents the
		// new instance to location.
		playerParts[(int)PlayerParts.Head].location = transform.FindChild("h_l000").gameObject;
		playerParts[(int)PlayerParts.LWing].location = transform.FindChild("l_l000").gameObject;
		playerParts[(int)PlayerParts.RWing].location = transform.FindChild("r_l000").gameObject;
		playerParts[(int)PlayerParts.Tail].location = transform.FindChild("t_l000").gameObject;
		loadPlayerParts();
	}
	
	/// <summary>
	/// Resets every barrel of all four parts to no shot at level -1, then gives barrel 0 of the
	/// head and both wings a Parallel shot at level 0, leaving the tail without a gun. It only
	/// edits values, so the next Update respawns the barrel objects; each of those three parts must
	/// already have at least one barrel.
	/// </summary>
	public static void initPartsCannon()
	{
		for(int i=0;i<playerParts[(int)PlayerParts.Head].gunBarrels.Count;i++)
		{
			playerParts[(int)PlayerParts.Head].gunBarrels[i].playerShots = PlayerShots.None;
			playerParts[(int)PlayerParts.Head].gunBarrels[i].level = -1;
		}
		for(int i=0;i<playerParts[(int)PlayerParts.RWing].gunBarrels.Count;i++)
		{
			playerParts[(int)PlayerParts.RWing].gunBarrels[i].playerShots = PlayerShots.None;
			playerParts[(int)PlayerParts.RWing].gunBarrels[i].level = -1;
		}
		for(int i=0;i<playerParts[(int)PlayerParts.LWing].gunBarrels.Count;i++)
		{
			playerParts[(int)PlayerParts.LWing].gunBarrels[i].playerShots = PlayerShots.None;
			playerParts[(int)PlayerParts.LWing].gunBarrels[i].level = -1;
		}
		for(int i=0;i<playerParts[(int)PlayerParts.Tail].gunBarrels.Count;i++)
		{
			playerParts[(int)PlayerParts.Tail].gunBarrels[i].playerShots = PlayerShots.None;
			playerParts[(int)PlayerParts.Tail].gunBarrels[i].level = -1;
		}
		playerParts[(int)PlayerParts.Head].gunBarrels[0].playerShots = PlayerShots.Parallel;
		playerParts[(int)PlayerParts.Head].gunBarrels[0].level = 0 ;
		playerParts[(int)PlayerParts.LWing].gunBarrels[0].playerShots = PlayerShots.Parallel;
		playerParts[(int)PlayerParts.LWing].gunBarrels[0].level = 0 ;
		playerParts[(int)PlayerParts.RWing].gunBarrels[0].playerShots = PlayerShots.Parallel;
		playerParts[(int)PlayerParts.RWing].gunBarrels[0].level = 0 ;
	}
	
	/// <summary>
	/// Copies the saved type and level of each part from Data; models and materials change on the
	/// next UpdatePlayerParts pass, not here.
	/// </summary>
	public static void loadPlayerParts()
	{
		playerParts[(int)PlayerParts.Head].type = Data.GetPlayerPartHeadType();
		playerParts[(int)PlayerParts.Head].level = Data.GetPlayerPartHeadLevel();
		playerParts[(int)PlayerParts.LWing].type = Data.GetPlayerPartLWingType();
		playerParts[(int)PlayerParts.LWing].level = Data.GetPlayerPartLWingLevel();
		playerParts[(int)PlayerParts.RWing].type = Data.GetPlayerPartRWingType();
		playerParts[(int)PlayerParts.RWing].level = Data.GetPlayerPartRWingLevel();
		playerParts[(int)PlayerParts.Tail].type = Data.GetPlayerPartTailType();
		playerParts[(int)PlayerParts.Tail].level = Data.GetPlayerPartTailLevel();
	}
	
	
	/// <summary>
	/// One preset part: type and level left out of an initializer stay 0, and entry j of
	/// playerShots and shotLevel is applied to barrel j.
	/// </summary>
	private class DemoParts
	{
		public int type;
		public int level;
		public List<PlayerShots> playerShots;
		public List<int> shotLevel;
	}
	private class DemoFighter
	{
		public List<DemoParts> demoParts;
	}
	
	/// <summary>
	/// Six presets for SetDemoFighter; entry i of each demoParts list goes to playerParts[i].
	/// </summary>
	private static List<DemoFighter> demoFighter = new List<DemoFighter>
	{
		// test
		new DemoFighter {
			demoParts = new List<DemoParts>
			{
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Parallel},shotLevel = new List<int>{0}},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Parallel,PlayerShots.None,PlayerShots.None},shotLevel = new List<int>{0,0,0}},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Parallel,PlayerShots.None,PlayerShots.None},shotLevel = new List<int>{0,0,0}},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.None},shotLevel = new List<int>{0}},
			}
		},
		// LevelMax
		new DemoFighter{
			demoParts = new List<DemoParts>
			{
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Special,PlayerShots.Special},shotLevel = new List<int>{4,4,4},level=9},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Special,PlayerShots.Special,PlayerShots.Special,PlayerShots.Special},shotLevel = new List<int>{4,4,4,4,4},level=9},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Special,PlayerShots.Special,PlayerShots.Special,PlayerShots.Special},shotLevel = new List<int>{4,4,4,4,4},level=9},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Special,PlayerShots.Special},shotLevel = new List<int>{4,4,4},level=9},
			}
		},
		// Lazer
		new DemoFighter{
			demoParts = new List<DemoParts>
			{
				new DemoParts{type=1,playerShots = new List<PlayerShots>{PlayerShots.Laser,PlayerShots.Laser},shotLevel = new List<int>{3,3},level=9},
				new DemoParts{type=1,playerShots = new List<PlayerShots>{PlayerShots.Parallel,PlayerShots.Wide,PlayerShots.Parallel,PlayerShots.Wide},shotLevel = new List<int>{3,3,3,3},level=9},
				new DemoParts{type=1,playerShots = new List<PlayerShots>{PlayerShots.Parallel,PlayerShots.Wide,PlayerShots.Parallel,PlayerShots.Wide},shotLevel = new List<int>{3,3,3,3},level=9},
				new DemoParts{type=1,playerShots = new List<PlayerShots>{PlayerShots.Chase,PlayerShots.Chase},shotLevel = new List<int>{2,2},level=9},
			}
		},
		// Parallel
		new DemoFighter{
			demoParts = new List<DemoParts>
			{
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Laser},shotLevel = new List<int>{1},level=9},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide},shotLevel = new List<int>{1,1,1},level=9},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide},shotLevel = new List<int>{1,1,1},level=9},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Special},shotLevel = new List<int>{3},level=9},
			}
		},
		// Wide
		new DemoFighter{
			demoParts = new List<DemoParts>
			{
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Laser,PlayerShots.Laser,PlayerShots.Laser},shotLevel = new List<int>{2,2,2},level=8},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide},shotLevel = new List<int>{2,2,2,3,3},level=7},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide},shotLevel = new List<int>{2,2,2,3,3},level=7},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Chase,PlayerShots.Chase},shotLevel = new List<int>{4,1,1},level=6},
			}
		},
		// Chase
		new DemoFighter{
			demoParts = new List<DemoParts>
			{
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Special,PlayerShots.Laser,PlayerShots.Laser},shotLevel = new List<int>{3,1,1},level=7},
				new DemoParts{playerShots = new List<PlayerShots>{PlayerShots.Laser,PlayerShots.Laser,PlayerShots.Laser},shotLevel = new List<int>{0,0,0},level=5},
				new DemoParts{type=2,playerShots = new List<PlayerShots>{PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide,PlayerShots.Wide},shotLevel = new List<int>{2,2,2,2,2},level=5},
				new DemoParts{type=1,playerShots = new List<PlayerShots>{PlayerShots.None,PlayerShots.None,PlayerShots.None},shotLevel = new List<int>{0,0},level=5},
			}
		},
	};
	
	public static void SetDemoFighter(int num)
	{
		// num wraps over the six presets, so 7 gives 1, the second preset; because C# % keeps the
		// sign, num must not be negative.
		num %= 6;
		DemoFighter fighter = demoFighter[num];
		for(int i=0;i<Enum.GetValues(typeof(PlayerParts)).Length;i++)
		{
			playerParts[i].level = fighter.demoParts[i].level;
			playerParts[i].type = fighter.demoParts[i].type;
			// This first update rebuilds the model and barrel list for the preset's type, so the
			// barrel count is known before shots are assigned; each preset list needs at least
			// that many entries, and extra ones are ignored.
			UpdatePlayerParts(i,playerParts[i],playerPartsCopy[i]);
			for(int j=0;j<playerParts[i].gunBarrels.Count;j++)
			{
				playerParts[i].gunBarrels[j].playerShots = fighter.demoParts[i].playerShots[j];
				playerParts[i].gunBarrels[j].level = fighter.demoParts[i].shotLevel[j];
			}
			// The second update spawns and tints the barrel objects for the shots just set.
			UpdatePlayerParts(i,playerParts[i],playerPartsCopy[i]);
		}
	}
	
	
	public PlayerPart GetPlayerPart(PlayerParts part)
	{
		return playerParts[(int)part];
	}
	
	
	static void GetPlayerParts(int index,PlayerPart pPart)
	{
	}
	
	/// <summary>
	/// Unconditional rebuild of one part, used for the edited clone: unlike UpdatePlayerParts it
	/// compares nothing, leaves the instance at the origin with no parent, and resets every barrel
	/// to no shot at level 0 before spawning.
	/// </summary>
	static void BuildPlayerParts(int index,PlayerPart pPart,PlayerPart pPartCopy)
	{
		pPartCopy.type = pPart.type;
		if(pPart.obj != null)
		{
       		UnityEngine.Object.Destroy(pPart.obj);
			pPart.obj = null;
		}
		// Prefab key is the lower-case first letter of the part name, the type as one digit, then
		// "00"; Head of type 2 gives "h200".
		string key = ((PlayerParts)index).ToString().Substring(0,1).ToLower() + pPart.type.ToString("D1") + "00";
        GameObject prefab = Resources.Load( "Player/" + key ) as GameObject;
		pPart.obj = UnityEngine.Object.Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
		// The prefab needs a direct child named key plus "_model"; it receives the level material
		// below.
		pPart.model = pPart.obj.transform.FindChild(key + "_model").gameObject;
		
		List<GameObject> barrels = new List<GameObject>(); 
		
		pPartCopy.gunBarrels = null;
		// Barrel anchors are direct children with "_c0" at characters 1 to 3; every direct child
		// needs a name of at least four characters for Substring not to throw.
		foreach (Transform tr in pPart.obj.transform)
		{
			string trName = tr.gameObject.name;
			if(trName.Substring(1,3).CompareTo("_c0") == 0)
			{
				barrels.Add(tr.gameObject);
			}
		}
		// Sorting by name fixes the barrel order, so barrel index j means the same anchor on every
		// build and lines up with preset shot lists.
		barrels.Sort(
			delegate(GameObject x,GameObject y){ 
				return x.name.CompareTo(y.name);
			}
		);
		if(pPart.gunBarrels != null)
		{
			foreach (GunBarrels barrel in pPart.gunBarrels)
			{
				if(barrel.obj != null)
				{
		       		UnityEngine.Object.Destroy(barrel.obj);
					barrel.obj = null;
				}
			}
		}
		pPart.gunBarrels = new List<GunBarrels>();
		// The copy gets one blank entry per barrel so both lists keep the same length.
		pPartCopy.gunBarrels = new List<GunBarrels>();
		foreach (GameObject gobj in barrels)
		{
			GunBarrels barrel = new GunBarrels();
			barrel.location = gobj;
			barrel.level = 0;
			barrel.playerShots = PlayerShots.None;
			pPart.gunBarrels.Add(barrel);
			pPartCopy.gunBarrels.Add(new GunBarrels());
		}
		
		
		pPartCopy.level = pPart.level;
		// Material key appends "0" and the level digit; Head type 2 at level 7 gives "h207".
		key = ((PlayerParts)index).ToString().Substring(0,1).ToLower() + pPart.type.ToString("D1") + "0" + pPart.level.ToString("D1");
		Material material = Resources.Load( "Player/Materials/" + key ) as Material;
		pPart.model.renderer.material = material;
		
		for(int i=0;i<pPart.gunBarrels.Count;i++)
		{
			GunBarrels pBarrel = pPart.gunBarrels[i];
			// second build
			if(pBarrel.obj != null)
			{
       			UnityEngine.Object.Destroy(pBarrel.obj);
				pBarrel.obj = null;
			}
			
			// Levels above 4 have no color in barrelsLevelColor, so such a barrel gets no shot and
			// no object.
			if( (pBarrel.level >= 0)&&(pBarrel.level > 4) )
			{
				pBarrel.playerShots = PlayerShots.None;
			}
			// Only shot values 0 to 5 spawn an object; the key is "c", the shot name's lower-case
			// first letter and "000", so Parallel gives "cp000".
			if( ((int)pBarrel.playerShots >= 0)&&((int)pBarrel.playerShots < 6) )
			{
				string barrelKey = "c" + pBarrel.playerShots.ToString().Substring(0,1).ToLower() + "000";
        		prefab = Resources.Load( "Player/" + barrelKey ) as GameObject;
				pBarrel.obj = UnityEngine.Object.Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
				pBarrel.obj.transform.parent = pBarrel.location.transform;
				Util.clearTransform(pBarrel.obj);
				// These shot kinds are turned to face away from the part's origin.
				if( (pBarrel.playerShots == PlayerShots.Wide)||(pBarrel.playerShots == PlayerShots.Chase)||(pBarrel.playerShots == PlayerShots.Special) )
				{
					wideTransform(pPart.obj,pBarrel.obj);
				}
			}
			else
			{
				pBarrel.playerShots = PlayerShots.None;
				pBarrel.obj = null;
			}
			
			pPartCopy.gunBarrels[i].playerShots = pBarrel.playerShots;
			
			pPartCopy.gunBarrels[i].level = pBarrel.level;
			if(pBarrel.obj != null)
			{
				// Tint and the GunBarrel script both follow the barrel level, which indexes
				// barrelsLevelColor.
				pBarrel.obj.renderer.material.color = barrelsLevelColor[pPartCopy.gunBarrels[i].level];
				GunBarrel barrelScript = pBarrel.obj.GetComponent<GunBarrel>();
				barrelScript.level = pBarrel.level;
			}
		}
	}
	
	/// <summary>
	/// A type change rebuilds the instance under the part's location and replaces the whole barrel
	/// list, dropping shots on the old barrels; a level change swaps only the material; a barrel
	/// shot change respawns that barrel; a barrel level change retints it. Each change is then
	/// recorded in pPartCopy.
	/// </summary>
	static void UpdatePlayerParts(int index,PlayerPart pPart,PlayerPart pPartCopy)
	{
		if(pPart.type != pPartCopy.type)
		{
			pPartCopy.type = pPart.type;
			// -1 never equals a real level, so the level block below always loads a material for
			// the new model.
			pPartCopy.level = -1;
			// first build
			if(pPart.obj != null)
			{
       			UnityEngine.Object.Destroy(pPart.obj);
				pPart.obj = null;
			}
			string key = ((PlayerParts)index).ToString().Substring(0,1).ToLower() + pPart.type.ToString("D1") + "00";
        	GameObject prefab = Resources.Load( "Player/" + key ) as GameObject;
			pPart.obj = UnityEngine.Object.Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			pPart.obj.transform.parent = pPart.location.transform;
			Util.clearTransform(pPart.obj);
			pPart.model = pPart.obj.transform.FindChild(key + "_model").gameObject;
			
			List<GameObject> barrels = new List<GameObject>(); 
			
			pPartCopy.gunBarrels = null;
			foreach (Transform tr in pPart.obj.transform)
			{
				string trName = tr.gameObject.name;
				if(trName.Substring(1,3).CompareTo("_c0") == 0)
				{
					barrels.Add(tr.gameObject);
				}
			}
			barrels.Sort(
				delegate(GameObject x,GameObject y){ 
					return x.name.CompareTo(y.name);
				}
			);
			// Old barrel objects are destroyed before the list is replaced, or they would stay in
			// the scene with nothing referring to them.
			foreach (GunBarrels barrel in pPart.gunBarrels)
			{
				if(barrel.obj != null)
				{
       				UnityEngine.Object.Destroy(barrel.obj);
					barrel.obj = null;
				}
			}
			pPart.gunBarrels = new List<GunBarrels>();
			pPartCopy.gunBarrels = new List<GunBarrels>();
			foreach (GameObject gobj in barrels)
			{
				GunBarrels barrel = new GunBarrels();
				barrel.location = gobj;
				barrel.playerShots = PlayerShots.None;
				pPart.gunBarrels.Add(barrel);
				pPartCopy.gunBarrels.Add(new GunBarrels());
			}
		}
		
		if(pPart.level != pPartCopy.level)
		{
			pPartCopy.level = pPart.level;
			string key = ((PlayerParts)index).ToString().Substring(0,1).ToLower() + pPart.type.ToString("D1") + "0" + pPart.level.ToString("D1");
			Material material = Resources.Load( "Player/Materials/" + key ) as Material;
			pPart.model.renderer.material = material;
		}
		for(int i=0;i<pPart.gunBarrels.Count;i++)
		{
			GunBarrels pBarrel = pPart.gunBarrels[i];
			
			if( (pBarrel.level >= 0)&&(pBarrel.level > 4) )
			{
				pBarrel.playerShots = PlayerShots.None;
			}
			
			// A barrel emptied by the level check above is only torn down if the copy still
			// records a shot for it.
			if(pBarrel.playerShots != pPartCopy.gunBarrels[i].playerShots)
			{
				// second build
				if(pBarrel.obj != null)
				{
       				UnityEngine.Object.Destroy(pBarrel.obj);
					pBarrel.obj = null;
				}
				if( ((int)pBarrel.playerShots >= 0)&&((int)pBarrel.playerShots < 6) )
				{
					string key = "c" + pBarrel.playerShots.ToString().Substring(0,1).ToLower() + "000";
        			GameObject prefab = Resources.Load( "Player/" + key ) as GameObject;
					pBarrel.obj = UnityEngine.Object.Instantiate(prefab,new Vector3(0,0,0),Quaternion.identity) as GameObject;
					pBarrel.obj.transform.parent = pBarrel.location.transform;
					Util.clearTransform(pBarrel.obj);
					if( (pBarrel.playerShots == PlayerShots.Wide)||(pBarrel.playerShots == PlayerShots.Chase)||(pBarrel.playerShots == PlayerShots.Special) )
					{
						wideTransform(pPart.obj,pBarrel.obj);
					}
					// -1 makes the level block below tint the new object and set its script level
					// even when the level is unchanged. Parallel at level 0 changed to Wide at
					// level 0 spawns "cw000", the copy level becomes -1, and the block then sees 0
					// against -1 and applies color 0.
					pPartCopy.gunBarrels[i].level = -1;
				}
				else
				{
					pBarrel.playerShots = PlayerShots.None;
					pBarrel.obj = null;
				}
				pPartCopy.gunBarrels[i].playerShots = pBarrel.playerShots;
				
			}
			
			if(pBarrel.level != pPartCopy.gunBarrels[i].level)
			{
				pPartCopy.gunBarrels[i].level = pBarrel.level;
				if(pBarrel.obj != null)
				{
					pBarrel.obj.renderer.material.color = barrelsLevelColor[pBarrel.level];
					GunBarrel barrelScript = pBarrel.obj.GetComponent<GunBarrel>();
					barrelScript.level = pBarrel.level;
				}
			}
		}
	}
	
	/// <summary>
	/// Points obj's forward axis along the line from parent's position through obj's position,
	/// outward from the part.
	/// </summary>
	static void wideTransform(GameObject parent,GameObject obj)
	{
		Vector3 dir = (obj.transform.position - parent.transform.position);
		obj.transform.LookAt(obj.transform.position + dir);
	}
	
	void Update()
	{
		if(guiMode)
		{
			ShotTarnsformMatrix = GameMain.u2gMatrix;
		}
		else
		{
			ShotTarnsformMatrix = GameMain.p2gMatrix;
		}
		
		// Parts check	
		for(int i=0;i<playerParts.Length;i++)
		{
			UpdatePlayerParts(i,playerParts[i],playerPartsCopy[i]);
		}
		// The edited clone is diffed too, so changes to editPart fields reach the instance built
		// by BuildPlayerParts.
		if(partIndex_ >= 0)
		{
			UpdatePlayerParts(partIndex_,editPart,editPartCopy);
		}
	}
}
