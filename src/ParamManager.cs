/*
 * Gives static, lazily cached access to six parameter master components. Each getter searches for
 * the GameObject named "Parameter" only while its cache is null, takes the component from the
 * named child and stores it, so later calls skip the scene search. Awake calls all six getters to
 * fill the caches at scene start. GetStageMaterial reads the stage and material caches directly,
 * so it returns null until those two getters have succeeded.
 */
using UnityEngine;

/// <summary>
/// @brief パラムマスタ管理クラス
/// </summary>
public class ParamManager : MonoBehaviour
{
    /// <summary>
    /// Caches filled by the matching getters; while no "Parameter" object exists they stay null and
    /// the search repeats on the next call.
    /// </summary>
    private static CannonParameter	  CannonParam = null;			///< キャノンパラメータ
    private static MaterialParameter	  MeterialParam = null;			///< 素材パラメータ
    private static PartsParameter		  PartsParam = null;			///< 自機パーツパラメータ
    private static StageParameter	  StageParam = null;			///< ステージパラメータ
    private static PoemParameter	  PoemParam = null;			///< 詩パラメータ
    private static TutorialParameter	  TutParam = null;			///< チュトリアルパラメータ
    public static PartsParameter GetPartsParam() {
		GameObject paramBase = null;

		if (PartsParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				PartsParameter param = paramBase.transform.FindChild("PartsParam").GetComponent<PartsParameter>();
				if (param != null) {
					PartsParam = param;
				} else {
					Debug.LogWarning("PartsParameter is Not Found.");
				}
			} 
		} 
		
		return PartsParam;
	}
	
	public static CannonParameter GetCannonParam() {
		GameObject paramBase = null;
		
		if (CannonParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				CannonParameter param = paramBase.transform.FindChild("CannonParam").GetComponent<CannonParameter>();
				if (param != null) {
					CannonParam = param;
				} else {
					Debug.LogWarning("CannonParameter is Not Found.");
				}
			} 
		} 
		
		return CannonParam;
	}
	
	public static MaterialParameter GetMaterialParam() {
		GameObject paramBase = null;
		
		if (MeterialParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				MaterialParameter param = paramBase.transform.FindChild("MaterialParam").GetComponent<MaterialParameter>();
				if (param != null) {
					MeterialParam = param;
				} else {
					Debug.LogWarning("MaterialParameter is Not Found.");
				}
			} 
		} 
		
		return MeterialParam;
	}
	
	public static StageParameter GetStageParam() {
		// Unlike the other getters, this returns null whenever no "Parameter" object exists, even
		// if a StageParameter is already cached.
		if(GameObject.Find("Parameter") == null) return null;
		GameObject paramBase = null;
		
		if (StageParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				StageParameter param = paramBase.transform.FindChild("StageParam").GetComponent<StageParameter>();
				if (param != null) {
					StageParam = param;
				} else {
					Debug.LogWarning("StageParameter is Not Found.");
				}
			} 
		} 
		
		return StageParam;
	}
	
	public static PoemParameter GetPoemParam() {
		GameObject paramBase = null;
		
		if (PoemParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				PoemParameter param = paramBase.transform.FindChild("PoemParam").GetComponent<PoemParameter>();
				if (param != null) {
					PoemParam = param;
				} else {
					Debug.LogWarning("PoemParameter is Not Found.");
				}
			} 
		} 
		
		return PoemParam;
	}
	
	public static TutorialParameter GetTutorialParam() {
		GameObject paramBase = null;
		
		if (TutParam == null) {
			paramBase = GameObject.Find("Parameter");
			if (paramBase != null) {
				TutorialParameter param = paramBase.transform.FindChild("TutorialParam").GetComponent<TutorialParameter>();
				if (param != null) {
					TutParam = param;
				} else {
					Debug.LogWarning("TutorialParameter is Not Found.");
				}
			} 
		} 
		
		return TutParam;
	}
	
	/// <summary>
	/// ステージ番号から落とし物を取得する
	/// </summary>
	/// <returns>The stage material.</returns>
	public static MaterialParam GetStageMaterial(int stage) {
		if (StageParam == null || MeterialParam == null) {
			return null;
		}
		
		// stage is a position in StageParameter.list, not a StageParam.id; a position out of range
		// gives null.
		StageParam stageParam = StageParam.GetParam(stage);
		if (!Property.release) {
			Debug.Log("Stage num : " + stage);
		}
		if (stageParam == null) {
			return null;			
		}
		
		if (stageParam.isDrop == false) {
			return null;
		}
		MaterialParam param 
			= MeterialParam.GetParam((int)stageParam.dropItem);
		return param;
	}
	
	void Awake () {
		// The local results are used only for the non-release log; the real effect is filling
		// every static cache.
		PartsParameter partsParam = GetPartsParam();
		CannonParameter cannonParam = GetCannonParam();
		MaterialParameter materialParam = GetMaterialParam();
		StageParameter stageParam = GetStageParam();
		PoemParameter poemParam = GetPoemParam();
		TutorialParameter tutorialParam = GetTutorialParam();
		if (!Property.release) {
			Debug.Log(partsParam);
			Debug.Log(cannonParam);
			Debug.Log(materialParam);
			Debug.Log(stageParam);
			Debug.Log(poemParam);
			Debug.Log(tutorialParam);
		}
	}
}
