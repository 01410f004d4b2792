// Stand-in for the ex2D plug-in's exPlane and exSpriteBase, written for this project from the
// game's calls, not the plug-in's code. A plane is a flat rectangle of width x height placed at
// its anchor on the object (y up), moved by offset; a sprite base adds its scale, shear and
// pixel-perfect scale. Changes are flagged in updateFlags and committed in LateUpdate, as the game's
// SpriteNumber expects (it overrides Commit). Nothing is drawn.
using System;
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor
	{
		TopLeft,
		TopCenter,
		TopRight,
		MidLeft,
		MidCenter,
		MidRight,
		BotLeft,
		BotCenter,
		BotRight
	}

	[Flags]
	public enum UpdateFlags
	{
		None = 0,
		Vertex = 1,
		Color = 2,
		Text = 4
	}

	[SerializeField] protected Anchor anchor_ = Anchor.MidCenter;
	[SerializeField] protected float width_;
	[SerializeField] protected float height_;
	[SerializeField] protected Vector2 offset_ = Vector2.zero;
	[SerializeField] protected Camera renderCamera_;

	// Fetched in Awake (or on first use), not copied by Instantiate.
	protected MeshFilter meshFilter_;

	// What changed since the last Commit.
	[NonSerialized] public UpdateFlags updateFlags = UpdateFlags.None;

	public Anchor anchor
	{
		get { return anchor_; }
		set { if (anchor_ != value) { anchor_ = value; updateFlags |= UpdateFlags.Vertex; } }
	}

	public float width
	{
		get { return width_; }
		set { if (width_ != value) { width_ = value; updateFlags |= UpdateFlags.Vertex; } }
	}

	public float height
	{
		get { return height_; }
		set { if (height_ != value) { height_ = value; updateFlags |= UpdateFlags.Vertex; } }
	}

	public Vector2 offset { get { return offset_; } }

	// The camera that draws the plane: unless set, the first enabled camera that draws its layer.
	public Camera renderCamera
	{
		get { return renderCamera_; }
		set { renderCamera_ = value; }
	}

	public MeshFilter meshFilter
	{
		get
		{
			if (meshFilter_ == null) meshFilter_ = GetComponent<MeshFilter>();
			return meshFilter_;
		}
	}

	protected virtual void Awake()
	{
		meshFilter_ = GetComponent<MeshFilter>();
		if (renderCamera_ == null)
		{
			foreach (Camera cam in FindObjectsOfType<Camera>())
			{
				if (cam.enabled && cam.gameObject.active && (cam.cullingMask & (1 << gameObject.layer)) != 0) { renderCamera_ = cam; break; }
			}
		}
	}

	// Applies the flagged changes to the mesh. A bare plane has no mesh of its own, so it only
	// clears the flags.
	public virtual void Commit()
	{
		updateFlags = UpdateFlags.None;
	}

	void LateUpdate()
	{
		if (updateFlags != UpdateFlags.None) Commit();
	}

	// The bounds of a mesh whose rectangle starts at (x, y) and spans w by h (either may be
	// negative), moved by offset.
	protected Bounds GetMeshBounds(float x, float y, float w, float h)
	{
		Vector3 center = new Vector3(x + w * 0.5f + offset_.x, y + h * 0.5f + offset_.y, 0f);
		return new Bounds(center, new Vector3(Mathf.Abs(w), Mathf.Abs(h), 0f));
	}

	// The scale the rectangle is drawn at; a sprite base applies its own.
	internal virtual Vector2 meshScale { get { return Vector2.one; } }

	// The plane's rectangle in the object's space, before offset: its anchor point sits at the
	// origin, e.g. MidCenter of 64 x 16 gives (-32, -8, 64, 16).
	internal Rect AnchoredRect()
	{
		Vector2 s = meshScale;
		float w = width_ * s.x;
		float h = height_ * s.y;
		float x, y;
		switch (anchor_)
		{
		case Anchor.TopLeft: x = 0f; y = -h; break;
		case Anchor.TopCenter: x = -w * 0.5f; y = -h; break;
		case Anchor.TopRight: x = -w; y = -h; break;
		case Anchor.MidLeft: x = 0f; y = -h * 0.5f; break;
		case Anchor.MidRight: x = -w; y = -h * 0.5f; break;
		case Anchor.BotLeft: x = 0f; y = 0f; break;
		case Anchor.BotCenter: x = -w * 0.5f; y = 0f; break;
		case Anchor.BotRight: x = -w; y = 0f; break;
		default: x = -w * 0.5f; y = -h * 0.5f; break;
		}
		return new Rect(x, y, w, h);
	}

	// The plane's rectangle (with offset) in world x and y.
	internal Rect WorldRect()
	{
		Rect r = AnchoredRect();
		Matrix4x4 m = transform.localToWorldMatrix;
		float x0 = r.x + offset_.x, y0 = r.y + offset_.y;
		float xMin = float.PositiveInfinity, yMin = float.PositiveInfinity;
		float xMax = float.NegativeInfinity, yMax = float.NegativeInfinity;
		for (int i = 0; i < 4; i++)
		{
			Vector3 p = m.MultiplyPoint3x4(new Vector3(x0 + (i & 1) * r.width, y0 + (i >> 1) * r.height, 0f));
			xMin = Mathf.Min(xMin, p.x); xMax = Mathf.Max(xMax, p.x);
			yMin = Mathf.Min(yMin, p.y); yMax = Mathf.Max(yMax, p.y);
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}
}

public class exSpriteBase : exPlane
{
	[SerializeField] protected Vector2 scale_ = Vector2.one;
	[SerializeField] protected Vector2 shear_ = Vector2.zero;
	// The pixel-perfect scale the plug-in works out from the camera; 1 unless a scene sets it.
	[SerializeField] protected Vector2 ppfScale_ = Vector2.one;

	public Vector2 scale
	{
		get { return scale_; }
		set { if (scale_ != value) { scale_ = value; updateFlags |= UpdateFlags.Vertex; } }
	}

	internal override Vector2 meshScale { get { return new Vector2(scale_.x * ppfScale_.x, scale_.y * ppfScale_.y); } }
}
