// Stand-in for the ex2D plug-in's exSprite and exSpriteAnimation, written for this project from
// the game's calls, not the plug-in's code. A sprite's mesh is one quad of width x height (times
// its scale) at its anchor, in its colour, over the whole texture. Nothing is drawn.
using System;
using UnityEngine;

public class exSprite : exSpriteBase
{
	[SerializeField] protected Color color_ = Color.white;

	public Color color
	{
		get { return color_; }
		set { if (color_ != value) { color_ = value; updateFlags |= UpdateFlags.Color; } }
	}

	public exSpriteAnimation spanim { get { return GetComponent<exSpriteAnimation>(); } }

	// Each sprite in the scene gets a mesh of its own.
	protected override void Awake()
	{
		base.Awake();
		if (meshFilter_ != null)
		{
			meshFilter_.sharedMesh = new Mesh();
			ForceUpdateMesh(meshFilter_.sharedMesh);
		}
	}

	public override void Commit()
	{
		if (meshFilter && meshFilter_.sharedMesh != null) ForceUpdateMesh(meshFilter_.sharedMesh);
		updateFlags = UpdateFlags.None;
	}

	// Rebuilds mesh as the sprite's quad: vertices 0 and 1 along the top (left, right), 2 and 3
	// along the bottom, triangles (0,1,2) and (2,1,3). Shear slants x by y and y by x, relative to
	// the quad's centre.
	public void ForceUpdateMesh(Mesh mesh)
	{
		if (mesh == null) return;
		Rect r = AnchoredRect();
		Vector3[] vertices = new Vector3[4];
		Vector2[] uv = new Vector2[4];
		Color[] colors = new Color[4];
		for (int yIndex = 0; yIndex < 2; ++yIndex)
		{
			for (int xIndex = 0; xIndex < 2; ++xIndex)
			{
				int i = yIndex * 2 + xIndex;
				float cx = xIndex - 0.5f;
				float cy = 0.5f - yIndex;
				float x = cx + cy * shear_.x + 0.5f;
				float y = cy + cx * shear_.y + 0.5f;
				vertices[i] = new Vector3(r.x + x * r.width + offset_.x, r.y + y * r.height + offset_.y, 0f);
				uv[i] = new Vector2(xIndex, 1 - yIndex);
				colors[i] = color_;
			}
		}
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.colors = colors;
		mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
		mesh.bounds = GetMeshBounds(r.x, r.y, r.width, r.height);
		updateFlags = UpdateFlags.None;
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	// The frames are not drawn.
	public void Play(string name) { }
}
