using UnityEngine;

/// <summary>
/// @brief キャノン性能パラメータマスタクラス
/// </summary>
[System.Serializable]
public class CannonParam
{	
	/// <summary>
	/// ID名
	/// </summary>
	public string name;
	
	/// <summary>
	/// ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// 威力
	/// </summary>
	public int attack;
	
	/// <summary>
	/// 脆弱値
	/// </summary>
	public float breakPer;
	
	/// <summary>
	/// ビル必要時間
	/// </summary>
	public int cost;
	
	/// <summary>
	/// メモリー購入価格
	/// </summary>
	public int price;
	/// <summary>
	/// Together with materialCount, describes the material consumed when this cannon is made.
	/// </summary>
	public int materialId;
	public int materialCount;
}

/// <summary>
/// @brief キャノンパラメータマスタクラス
/// </summary>
public class CannonParameter : MonoBehaviour
{
	/// <summary>
	/// リスト
	/// </summary>
	public CannonParam[] list;
	public string[] cannonType;
	public string[] cannonDescription;
	public Color[] cannonColor;
	
	//--------------------------
	
	/// <summary>
	/// インデックス番号参照
	/// </summary>
	/// <param name="index">インデックス番号</param>
	/// <returns>パーツデータ</returns>
	public CannonParam GetParam(int index) {
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
	
	/// <summary>
	/// Assumes the list is laid out type by type, each block as long as cannonType; e.g. type 2,
	/// level 1 with 3 types gives index 7.
	/// </summary>
	public CannonParam GetParam(int type, int level) {
		int index = type * cannonType.Length + level;
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
}
