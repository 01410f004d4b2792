/*
 * Static helpers: a vibration gated by a stored setting, an unload of unused assets followed by a
 * forced garbage collection, a screen-point raycast that picks the matching hit with the smallest
 * world z, and an iTween scale back to 1 on x and y over one second.
 */
using System;
using UnityEngine;
using System.Security;
using System.Security.Cryptography;

public static class Common
{
	/// <summary>
	/// 振動
	/// </summary>
	public static void Vibrate()
	{
		bool vibrate = Data.GetVibrateEnable();
		if (vibrate == true)
		{
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// 使用していないアセットの解放
	/// </summary>
	public static void GarbageCollection()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// レイキャストで最も近いオブジェクトを取得
	/// </summary>
	/// <param name="cam">カメラ</param>
	/// <param name="pos">pos</param>
	/// <param name="distance">distance</param>
	/// <param name="tagStr">tag文字</param>
	/// <param name="layerMask">layerMask</param>
	/// <returns>GameObject</returns>
	public static GameObject RaycastNearObject(Camera cam, Vector3 pos, float distance, string tagStr, int layerMask)
	{
		int count = 0;
		GameObject closeObj = null;

		// The ray starts at the camera and passes through screen point pos; every hit within
		// distance on layerMask is gathered, in no guaranteed order.
		Ray ray = cam.ScreenPointToRay(pos);
		RaycastHit[] hitObjects;
		hitObjects = Physics.RaycastAll(ray, distance, layerMask);
		if (hitObjects.Length > 0)
		{
			for (int i = 0; i < hitObjects.Length; ++i)
			{
				count++;
				// An empty tagStr accepts every hit. count ends one past the first match, so the
				// second loop resumes after it; with no match, null is returned.
				if (hitObjects[i].transform.tag == tagStr || tagStr == string.Empty)
				{
					closeObj = hitObjects[i].transform.gameObject;
					break;
				}
			}
		}
		// もっとも近くにあるオブジェクト取得しておく
		if (closeObj == null)
		{
			return closeObj;
		}
		for (int i = count; i < hitObjects.Length; ++i)
		{
			if (hitObjects[i].transform.tag == tagStr || tagStr == string.Empty)
			{
				// Nearest here means smallest world z, not ray distance: a first match at z 30 is
				// replaced by a later match at z 20.
				if (closeObj.transform.position.z > hitObjects[i].transform.position.z)
				{
					closeObj = hitObjects[i].transform.gameObject;
				}
			}
		}
		return closeObj;
	}

	/// <summary>
	/// くり抜かれていたオブジェクトをくり抜きが戻る感じにする
	/// </summary>
	/// <param name="obj">元に戻すGameObject</param>
	public static void ClearAnim(GameObject obj)
	{
		// 1秒でidentity
		iTween.ScaleTo(obj, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f));
	}
}
