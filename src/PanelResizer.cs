using UnityEngine;

/// <summary>
/// 横長のデバイスを处理するスクリプト.
/// </summary>
public class PanelResizer : MonoBehaviour
{
	// ================================================================ //

	/// <summary>
	///　調整サイズ.
	/// </summary>
	public float AdjustMentSize = 0.05f;

	// ================================================================ //

	/// <summary>
	/// 初期化メソッド.
	/// </summary>
	private void Awake()
	{
		// Awake ends by destroying only this component, so it runs once; the GameObject remains.
		float deviceRatio = (float)Screen.width / (float)Screen.height;

		deviceRatio += 0.4f;

		// 処理の必要ないものはもう消しておけ
		Destroy(this);
	}
}
