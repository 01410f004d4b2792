using UnityEngine;

/// <summary>
/// @brief ステージパラメータ
/// </summary>
[System.Serializable]
public class StageParam
{
	/// <summary>
	///  名称
	/// </summary>
	public string name;
	
	/// <summary>
	/// ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// 落とし物フラグ
	/// </summary>
	public bool isDrop;
	public MATERIAL_TYPE dropItem;						///報酬
	public float dropPer;						///報酬確率

    /// <summary>
	/// スコアを出すか？
	/// </summary>
	public bool isScore;
	public string scoreBonus;
	public int scoreBoarder;					///ハイスコアのボーダー

	/// <summary>
	/// 報酬ロックを解除するステージ
	/// </summary>
	public int unlockStageId;
}

/// <summary>
/// @brief ステージ毎の報酬抽出条件
/// </summary>
[System.Serializable]
public class StageBonusParam
{
	/// <summary>
	/// Together with interbal, stageMax and bonusCount, this describes which stages yield a bonus.
	/// </summary>
	public int stageMin;			///報酬抽出条件 ステージ下限
	public int interbal = 10;		///報酬抽出条件 間隔
	public int stageMax = 100;		///報酬抽出条件 ステージ上限
	public int bonusCount = 3;		///報酬抽出条件 進行報酬
}

/// <summary>
/// @brief ステージパラメータマスタクラス
/// </summary>
public class StageParameter : MonoBehaviour
{
	public StageBonusParam[] bonus;			///< ステージ毎の報酬抽出条件
	/// <summary>
	/// リスト
	/// </summary>
	public StageParam[] list;
	
	//--------------------------
	
	/// <summary>
	/// インデックス番号参照
	/// </summary>
	/// <param name="index">インデックス番号</param>
	/// <returns>パーツデータ</returns>
	public StageParam GetParam(int index) {
		// Indexes by position in the list, not by the stage's id field.
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
}
