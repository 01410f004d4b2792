using UnityEngine;

/// <summary>
/// öG߰έ̛݂
/// oq
/// </summary>
[System.Serializable]
public class ShotData {

	public float elapsedTime = 1f;  // time between two shots, in frames.
	public string bulletName;
	public BulletInfo[] bullet;

	public ShotData() {

	}

	public void Copy(ShotData sd) {
		elapsedTime = sd.elapsedTime;
		bulletName = sd.bulletName;
		// The array is shared with the source rather than copied.
		bullet = sd.bullet;
	}
}
