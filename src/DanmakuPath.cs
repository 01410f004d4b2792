/*
 * Describes one enemy movement path and its shot patterns as a scene component. On Awake it
 * publishes the path and each shot's bullet data into static name-keyed dictionaries shared by
 * every instance, which PutPath, MakePath, GetPath and RemovePath then manage by name.
 * CalculateGenPosition and OnDrawGizmosSelected both work from the object's scene position, scaled
 * by editorScale and ParamState's virtual screen size.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanmakuPath : MonoBehaviour
{
	public string enemySpriteInfo = "enemy00";
	public bool hasGeneration = true;
	public bool hasLazerShooter = true;
	public float healthCount = 2;
	public float point = 10;
	public float honeyPoint = 20;
	public EnemyManager.EnemyModels enemyModel;
	
	public int enemyInfo;
	
	void Awake()
	{
		Debug.Log ("test test\n");
		// Registers this path and its shots' bullet data by name; the stage capture (StageDB)
		// reads bullets[shotData.bulletName]. A later object with the same name replaces it.
		if (pathName != string.Empty)
			paths[pathName] = pathData;
		// Bullet data is published only when shotCount is positive, but the loop walks the whole
		// shotData array, copying each shot's BulletInfo entries in order into a fresh
		// BulletDatas.
		if (shotCount > 0)
		{
			foreach (ShotData shot in shotData)
			{
				BulletDatas datas = new BulletDatas();
				foreach (BulletInfo info in shot.bullet)
					datas.bulletdata.Add(info.bulletData);
				bullets[shot.bulletName] = datas;
			}
		}
	}
	
	public float defaultSpeed = 5;
	
	public string pathName = string.Empty;
	public Color pathColor = Color.cyan;
	public PathData pathData = new PathData();
	
	public Vector2 scale = new Vector2(1,1);
	public float speed = 1;
	
	public GenerateDirection generateDirection;
	public GenerateVerticalPosition generateVerticalPosition;
	public bool groundLock;

    public float waveWide;
    public float waveDelta;
    public float waveOffset;

	
	/// <summary>
	/// Static, so every DanmakuPath and every caller share one registry keyed by path name.
	/// </summary>
	public static Dictionary<string, PathData> paths = new Dictionary<string, PathData>();
	public static Dictionary<string, BulletDatas> bullets = new Dictionary<string, BulletDatas>();
	
	public static string[] bulletNames;

	public int nodeCount = 0;

	public static readonly float editorScale = 1f/4;

	static void DanmakuPathe()
	{
	}
	
	public int shotCount;
	public ShotData[] shotData;

	public bool tilt;
	
	public bool initialized;
	public Material mat;
	/// <summary>
	/// Static and overwritten with the calling instance's transform at the start of each method
	/// that reads it.
	/// </summary>
	static private Transform _transform;

	public Vector4 CalculateGenPosition()
	{
		_transform = gameObject.transform;
		Vector3 vt = _transform.position;
		
		Vector4 GenPos = new Vector4();
		if (generateDirection == GenerateDirection.Left)
		{
			GenPos.x = -1f;
			// Maps the vertical position's integer value onto +1..-1 in steps of 0.25: value 0
			// gives 1, 4 gives 0, 8 gives -1. With the default vHeight 1000 (editor span 250), the
			// z line then gives vt.z for y 1 and vt.z + 250 for y -1.
			GenPos.y = -(int)generateVerticalPosition/8f * 2f + 1;
			GenPos.z = vt.z - ParamState.vHeight * editorScale * GenPos.y/2 + ParamState.vHeight * editorScale/2;
			GenPos.w = 0;
		}
		else if (generateDirection == GenerateDirection.Right)
		{
			GenPos.x = 1f;
			GenPos.y = -(int)generateVerticalPosition/8f * 2f + 1;
			GenPos.z = vt.z - ParamState.vHeight * editorScale * GenPos.y/2 + ParamState.vHeight * editorScale/2;
			GenPos.w = 0.5f;
		}
		else if (generateDirection == GenerateDirection.Upper)
		{
			// Normalizes x against half the editor-scaled virtual width; with the default vWidth
			// 600 that half is 75, so vt.x 75 gives 1.
			GenPos.x = vt.x / (ParamState.vWidth / 2 * editorScale);
			GenPos.y = 1f;
			
			GenPos.z = vt.z;
			GenPos.w = 0.75f;
		}
		else if (generateDirection == GenerateDirection.Lower)
		{
			GenPos.x = vt.x / (ParamState.vWidth / 2 * editorScale);
			GenPos.y = -1f;
			GenPos.z = vt.z + ParamState.vHeight * editorScale;
			GenPos.w = 0.25f;
		}
		
		return GenPos;
	}
	void OnDrawGizmosSelected()
	{
		_transform = gameObject.transform;
		Vector3[] vectorPath;
		if(pathData.loopFlag)
		{
			// Slot 0 holds the object's own position and one slot follows per node; a looping path
			// gets one extra slot to close the loop.
			vectorPath = new Vector3[pathData.pathNode.Count + 2];
		}
		else
		{
			vectorPath = new Vector3[pathData.pathNode.Count + 1];
		}
		Vector3 vt = _transform.position;
		vectorPath[0].x = vt.x;
		vectorPath[0].y = vt.y;
		vectorPath[0].z = vt.z;
		int i;
		for(i = 0; i < pathData.pathNode.Count; i++)
		{
			vectorPath[i+1].y = vt.y;
			
			// With tilt set, node posY drives scene x and posX drives scene z; the drawn height
			// always stays at the object's y.
			if(tilt)
			{
				vectorPath[i+1].x = pathData.pathNode[i].posY * scale.x * editorScale + vt.x;
				vectorPath[i+1].z = pathData.pathNode[i].posX * scale.y * editorScale + vt.z;
			}
			else
			{
				vectorPath[i+1].x = pathData.pathNode[i].posX * scale.x * editorScale + vt.x;
				vectorPath[i+1].z = pathData.pathNode[i].posY * scale.y * editorScale + vt.z;
			}
		}
		if(pathData.loopFlag)
		{
			// loopNode indexes vectorPath, where slot 0 is the object's position, so loopNode k
			// reconnects to node k-1.
			vectorPath[i+1] = vectorPath[pathData.loopNode];
		}
		
		if(enabled && pathData.pathNode.Count > 0)
		{
			iTween.DrawPath(vectorPath, pathColor);
		}
	}
	
	
	public bool showPathEditor = true;
	public bool showShotEditor = true;
	
	public string initialName = string.Empty;
	
	
	public static bool PutPath(string requestedName, PathData path) {
	        // Replaces only a name already registered; an unknown name is logged and rejected.
	        if (paths.ContainsKey(requestedName)) {
	            paths[requestedName] = path;
	            return true;
	        }
		
		//nope not here, don't put it here.
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
	        return false;
	}
	public static bool MakePath(string requestedName, PathData path) {
	        if (!paths.ContainsKey(requestedName)) {
	            paths.Add(requestedName, path);
	            return true;
	        }
		
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
	        return false;
	}
	public static PathData GetPath(string requestedName) {
	        if (paths.ContainsKey(requestedName)) {
	            // Hands back a new PathData filled by Copy instead of the registered instance, or
	            // null for an unknown name.
	            PathData toPut = new PathData();
				toPut.Copy(paths[requestedName]);
	            return toPut;
	        }
		
		//nope not here, don't put it here.
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
		return null;
	}
	public static bool RemovePath(string requestedName) {
	        if (paths.ContainsKey(requestedName)) {
	            paths.Remove(requestedName);
	            return true;
	        }
		
		//nope not here, don't put it here.
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
	        return false;
	}
}
