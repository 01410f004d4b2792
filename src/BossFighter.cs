/*
 * View script for the boss fighter. Start gathers the health-gauge materials and the two
 * detachable part objects from the child hierarchy. onDamage scrolls the gauge texture, and
 * KillPart hides a part by disabling every renderer beneath it. Boss calls KillPart with 0 and
 * then 1 as its health stages advance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class BossFighter : EnemyFighter {
	List<Material> healthGauge = new List<Material>();
	GameObject bp001;//カマくん
	GameObject bp002;//ハサミ左右
	private void Start() {
		var renderers = gameObject.GetComponentsInChildren<Renderer>();
		foreach (var child in renderers) {
			// Only materials whose names begin with b000c count as gauge; their texture scale and
			// offset are reset so that SetHealth's offset starts from zero.
			if (child.material!=null && child.material.name.Substring(0, 5).CompareTo("b000c") == 0) {
				child.material.SetTextureScale("_MainTex", new Vector2(1, 1));
				child.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
				healthGauge.Add(child.material);
			}
		}
		var transforms = gameObject.GetComponentsInChildren<Transform>();
		foreach (var tf in transforms) {
			if (tf.gameObject.name.CompareTo("bp001") == 0) {
				bp001 = tf.gameObject;
			} else if (tf.gameObject.name.CompareTo("bp002") == 0) {
				bp002 = tf.gameObject;
			}
		}
	}

	private void KillPart(GameObject part) {
		if (part == null || part.transform == null) {
			return;
		}
		if (part.renderer != null) {
			part.renderer.enabled = false;
		}
		int count = part.transform.GetChildCount();
		for (int i = 0; i < count; i++) {
			Transform tf = part.transform.GetChild(i);
			KillPart(tf.gameObject);
		}
	}
	/// <summary>
	/// 0 selects bp001 and any other number selects bp002; a part not found in Start stays null,
	/// and the call then does nothing.
	/// </summary>
	public override void KillPart(int num) {
		GameObject part;
		if (num == 0) {
			part = bp001;
		} else {
			part = bp002;
		}
		KillPart(part);
	}
	public void SetHealth(float h) {
		foreach (Material m in healthGauge) {
			// The gauge scrolls horizontally by half of h; for example, h = 1 gives an offset of
			// 0.5.
			m.SetTextureOffset(
				"_MainTex"
				, new Vector2(h / 2, 0)
			);
		}
	}
	public override void onDamage(bool flag, float hp) {
		base.onDamage(flag, hp);
		SetHealth(hp);
	}
	private void Update() {
	}
}
