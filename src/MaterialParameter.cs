using UnityEngine;

/// <summary>
/// @brief 素材パラメータマスタクラス
/// </summary>
[System.Serializable]
public class MaterialParam
{
	/// <summary>
	/// ID名
	/// </summary>
	public string name;
	
	/// <summary>
	/// ID
	/// </summary>
	public MATERIAL_TYPE id;
	
	public string stringId;
	
	/// <summary>
	/// 報酬確率
	/// </summary>
	public float dropPer;
	
	/// <summary>
	/// 購入価格
	/// </summary>
	public int memoryPrice;
}

/// <summary>
/// @brief 素材パラメータマスタクラス
/// </summary>
public class MaterialParameter : MonoBehaviour
{
	/// <summary>
	/// リスト
	/// </summary>
	public MaterialParam[] list;
	public int[] buyCount;
	
	//--------------------------
	
	/// <summary>
	/// インデックス番号参照
	/// </summary>
	/// <param name="index">インデックス番号</param>
	/// <returns>パーツデータ</returns>
	public MaterialParam GetParam(int index) {
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
	
	/// <summary>
	/// Returns the first match by string ID, or null when nothing matches.
	/// </summary>
	public MaterialParam GetParamStringId(string id) {
		foreach (MaterialParam material in list) {
			if (material.stringId == id) {
				return material;
			}
		}
		return null;
	}
}
