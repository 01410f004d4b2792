/*
 * Holds tutorial step data with per-language text, and looks a step up either by its position in
 * the list or by its id field.
 */
using UnityEngine;

/// <summary>
/// @brief チュトリアルのマスタ
/// </summary>
[System.Serializable]
public class TutorialParam
{
	public string name;
	
	public int id;								///< id
	public bool isMessage = true;				///< メッセージステージ挿入
	public bool isHand;							///< 手を出すかどうか
	public int isGrayPlane;						///< 灰色面を出すか
	public int nextMessageId = -1;				///< メッセージステージの次のID
	public string[] text;	    				///< 各国語テキストの配列
	
	public Vector3 bgPosition;					///< 灰色面の座標
	public Vector3 handPosition;				///< 手の座標
	public float handRotationZ;					///< 手の回転Z
	
	/// <summary>
	/// Allocates four text slots, one per language index, and places the gray plane and hand at
	/// fixed depths.
	/// </summary>
	public TutorialParam() {
		text = new string[4];
		bgPosition = new Vector3(0f, 0f, -500f);
		handPosition = new Vector3(0f, 0f, -10f);
		handRotationZ = 0f;
	}
	
	/// <summary>
	/// 現在の言語設定に沿ったテキストを取得する
	/// </summary>
	/// <returns>現在の言語設定に沿ったテキスト</returns>
	public string GetText() {
		return text[Property.LanguageIndex];
	}
}

/// <summary>
/// @brief チュトリアルのパラメータ
/// </summary>
public class TutorialParameter : MonoBehaviour
{
	public int[] helpList;
	public TutorialParam[] list;
	
	public TutorialParam GetParam(int index) {
		if (index < 0 || index >= list.Length) {
			return null;
		}
		return list[index];
	}
	
	/// <summary>
	/// Linear scan returning the first step whose id matches, or null when none does.
	/// </summary>
	public TutorialParam GetParamID(int id) {
		for (int i = 0; i < list.Length; i++) {
			if (list[i].id == id) {
				return list[i];
			}
		}
		return null;
	}
}
