using UnityEngine;

/// <summary>
/// @brief パーツパラメータマスタクラス
/// </summary>
[System.Serializable]
public class PartsParam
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
	/// スロット数
	/// </summary>
	public int slotCnt;
	
	/// <summary>
	/// ビル練成力-コスト
	/// </summary>
	public int cost;
	
	/// <summary>
	/// メモリー購入価格
	/// </summary>
	public int price;
	
	/// <summary>
	/// ビューワー用パーツ名
	/// </summary>
	public string viewName;
}

/// <summary>
/// @brief キャノン名文字の配置情報
/// </summary>
[System.Serializable]
public class CannonNameLocate
{
	public string name;
	public Vector3 arrowLocalPotision; 	///< 矢印のローカル座標
	public float arrowRotateZ;			///< 矢印のローカル回転
	public Vector3 balloonLocalPotision;	///< フキダシのローカル座標
}

/// <summary>
/// @brief 自機パーツ配置情報
/// </summary>
[System.Serializable]
public class PartsLocator
{
	public string name;
	public Vector3 location;
	public Vector3 scale;
	/// <summary>
	/// Where this part's cannon name label goes; it may be left null.
	/// </summary>
	public CannonNameLocate dateLocation = null;
}

/// <summary>
/// @brief パーツパラメータマスタクラス
/// </summary>
public class PartsParameter : MonoBehaviour
{
	public string[] typeName;					///< タイプ分けの名前
	/// <summary>
	/// パーツリスト
	/// </summary>
	public PartsParam[] list;
	
	/// <summary>
	/// 自機部位の配置テーブル
	/// </summary>
	public PartsLocator[] partsLocation;
	
	public CannonNameLocate[] cannonLocationList; ///< キャノン情報表示配置テーブル
	
	//--------------------------
	
	/// <summary>
	/// パーツ名検索
	/// </summary>
	/// <param name="name">パーツ名</param>
	/// <returns>パーツデータ</returns>
	public PartsParam GetParam(string name) {
		foreach (PartsParam data in list) {
			if (data.name == name) {
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// インデックス番号参照
	/// </summary>
	/// <param name="index">インデックス番号</param>
	/// <returns>パーツデータ</returns>
	public PartsParam GetParam(int index) {
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
	
	/// <summary>
	/// IDの参照
	/// </summary>
	/// <param name="index">ID</param>
	/// <returns>パーツデータのリスト</returns>
	public PartsParam GetParamIndex(int index) {
		foreach (PartsParam data in list) {
			if (data.id == index) {
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 自機パーツから参照する
	/// </summary>
	/// <param name="partType">パーツタイプ</param>
	/// <param name="type">
	/// タイプ
	/// 0:ノーマル
	/// 1:ボス
	/// 3:エキスパート
	/// 4:転記他
	/// </param>
	/// <param name="level">レベル</param>
	/// <returns>パーツデータ</returns>
	public PartsParam GetParamData(PlayerParts partType, int type, int level) {
		// Indexed by the PlayerParts value, so that enum must stay in this order with at most four
		// values.
		string[] head = { "h", "r", "l", "t" };
		// Builds a name from a head letter, the type, "0" and the level, e.g. type 1, level 2 on
		// part 0 gives "h102".
		return GetParam(head[(int)partType] + type + "0" + level);
	}
}
