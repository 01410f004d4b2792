/*
 * Backdrop object for boss fights; Boss switches its spin on and off and sets its speed, and
 * SetAlpha fades it together with all its descendants.
 */
using UnityEngine;
using System;
public class BossMap : MonoBehaviour {
	public bool pause;
	public bool rotation;
	public float rotTime;
	public Vector3	rotAxis;
	public float rotSpeed;
	public void SetAlpha(float alpha) {
		if (gameObject.renderer != null && gameObject.renderer.material != null) {
			Color c = gameObject.renderer.material.color;
			c.a = alpha;
			gameObject.renderer.material.color = c;
		}
		SetAlphaSub(gameObject.transform, alpha);
	}
	private void SetAlphaSub(Transform tf, float alpha) {
		int count = tf.GetChildCount();
		for (int i = 0; i < count; i++) {
			Transform child = tf.GetChild(i);
			if (child.gameObject != null && child.gameObject.renderer != null) {
				Color c = child.gameObject.renderer.material.color;
				c.a = alpha;
				child.gameObject.renderer.material.color = c;
			}
			SetAlphaSub(child, alpha);
		}
	}
	private void Update() {
		// Time is counted at 30 units per second, so a rotTime of 90 picks a new random axis about
		// every 3 seconds.
		float ss = Time.deltaTime * 30.0f;
		if (rotation && !GameMain.gamePauseFlag) {
			rotTime -= ss;
			if (rotTime < 0.0f) {
				rotTime = 360f / 4f;
				rotAxis = UnityEngine.Random.insideUnitSphere;
			}
			// rotSpeed is applied as degrees per frame and is not scaled by deltaTime.
			gameObject.transform.Rotate(rotAxis, rotSpeed);
		} else {
			gameObject.transform.Rotate(rotAxis, 0.0f);
		}
	}
}
