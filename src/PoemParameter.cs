using UnityEngine;

/// <summary>
/// @brief 詩
/// </summary>
[System.Serializable]
public class PoemParam
{
	public string name = "Poem";			//////名前
	public float drawTime;						///描画時間
	public float fontScale = 0.8f;						///フォントの大きさ
	public string word = 
		"Poem words.";						///文
}

/// <summary>
/// @brief 詩パラメータマスタクラス
/// </summary>
public class PoemParameter : MonoBehaviour
{
	/// <summary>
	/// リスト
	/// </summary>
	public PoemParam[] list;
	/// <summary>
	/// 文書表示時間
	/// </summary>
	public float publicDrawTime = 3f;
	/// <summary>
	/// 文字の大きさ
	/// </summary>
	public Vector2 publicFontSize = Vector2.one;
	
	//--------------------------
	
	/// <summary>
	/// インデックス番号参照
	/// </summary>
	/// <param name="index">インデックス番号</param>
	/// <returns>パーツデータ</returns>
	public PoemParam GetParam(int index) {
		// Out-of-range indexes give null, not an exception.
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
}
