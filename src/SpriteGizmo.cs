/*
 * In the editor, draws a white wire sphere of radius spCollider at the object's position.
 */
using UnityEngine;

public class SpriteGizmo : MonoBehaviour {
	public float spCollider;

	// オブジェクトの表示状況にポイント描画
	void OnDrawGizmos() {
		// 中心点にあたり判定を可視化
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, spCollider);
	}
}
