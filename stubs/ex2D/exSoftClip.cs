// Stand-in for the ex2D plug-in's exSoftClip and exCollisionHelper, written for this project from
// the game's calls, not the plug-in's code. A soft clip is a plane that shows only what lies in
// its rectangle: a plane below it that lies wholly outside has its renderer turned off (the game's
// list views take a tap on an entry only while its renderer is on). A collision helper fits its
// object's BoxCollider to the object's plane.
using UnityEngine;

public class exSoftClip : exPlane
{
	[System.NonSerialized] Rect m_ClipRect;

	// Works out the clip rectangle in world x and y from the transform, size, anchor and offset.
	public void UpdateClipInfo()
	{
		m_ClipRect = WorldRect();
	}

	// Goes through the active planes below the clip (by the last UpdateClipInfo) and shows each
	// that overlaps the clip rectangle (edges count), hiding the rest.
	public void UpdateClipList()
	{
		foreach (exPlane plane in GetComponentsInChildren<exPlane>())
		{
			if (plane == this) continue;
			Renderer r = plane.renderer;
			if (r == null) continue;
			Rect p = plane.WorldRect();
			r.enabled = p.xMin <= m_ClipRect.xMax && p.xMax >= m_ClipRect.xMin && p.yMin <= m_ClipRect.yMax && p.yMax >= m_ClipRect.yMin;
		}
	}
}

public class exCollisionHelper : MonoBehaviour
{
	// Sets the BoxCollider's centre and size (x, y) to the plane's rectangle; the depth is kept.
	public void UpdateCollider()
	{
		exPlane plane = GetComponent<exPlane>();
		BoxCollider box = GetComponent<BoxCollider>();
		if (plane == null || box == null) return;
		Rect r = plane.AnchoredRect();
		Vector2 offset = plane.offset;
		box.center = new Vector3(r.x + r.width * 0.5f + offset.x, r.y + r.height * 0.5f + offset.y, box.center.z);
		box.size = new Vector3(Mathf.Abs(r.width), Mathf.Abs(r.height), box.size.z);
	}
}
