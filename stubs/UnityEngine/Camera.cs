// Stand-in for the engine's Camera, colliders and ray casts (Camera, Collider, BoxCollider,
// Physics, RaycastHit), written for this project, not the engine. The camera draws nothing; it
// maps between the world and the 480 x 800 screen with the engine's conventions: the camera looks
// down its +Z in the world, its view space looks down -Z, the screen origin is bottom left and a
// screen point's z is its distance in front of the camera. Physics.RaycastAll tests each enabled
// BoxCollider of the active scene objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		bool m_Orthographic;
		float m_OrthographicSize = 5f;
		float m_FieldOfView = 60f;
		float m_Near = 0.3f;
		float m_Far = 1000f;
		int m_CullingMask = -1;

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		// Half the view height in world units, for an orthographic camera.
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		// The vertical field of view in degrees, for a perspective camera.
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_Near; } set { m_Near = value; } }
		public float farClipPlane { get { return m_Far; } set { m_Far = value; } }
		// Width over height: the screen's.
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }

		// The camera covers the whole screen.
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

		// World to view space: the camera's position and rotation (not its scale), then z flipped.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 camToWorld = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * camToWorld.inverse;
			}
		}

		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_Orthographic)
				{
					float h = m_OrthographicSize, w = h * aspect;
					return Matrix4x4.Ortho(-w, w, -h, h, m_Near, m_Far);
				}
				return Matrix4x4.Perspective(m_FieldOfView, aspect, m_Near, m_Far);
			}
		}

		// Screen pixels; z is the distance in front of the camera along its view axis.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		// Viewport 0..1 across the camera; z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(view);
			return new Vector3((ndc.x + 1f) * 0.5f, (ndc.y + 1f) * 0.5f, -view.z);
		}

		// The world point at screen x, y and z units in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return cameraToWorldMatrix.MultiplyPoint3x4(ViewPoint(position.x, position.y, position.z));
		}

		// From the screen point on the near plane, through the point (along the view axis when
		// orthographic).
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = (position.x - r.x) / r.width, vy = (position.y - r.y) / r.height;
			Matrix4x4 camToWorld = cameraToWorldMatrix;
			Vector3 origin = camToWorld.MultiplyPoint3x4(ViewPoint(vx, vy, m_Near));
			Vector3 dir = m_Orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}

		// The view space point at viewport x, y and distance d.
		Vector3 ViewPoint(float vx, float vy, float d)
		{
			// The point on the near plane, then moved along the view axis (orthographic) or along
			// the line from the eye (perspective) to distance d.
			Vector3 near = projectionMatrix.inverse.MultiplyPoint(new Vector3(vx * 2f - 1f, vy * 2f - 1f, -1f));
			if (m_Orthographic) return new Vector3(near.x, near.y, -d);
			return near * (d / -near.z);
		}
	}

	// Colliders are Components with their own enabled flag, as in the engine.
	public class Collider : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	// A box in the object's local space.
	public class BoxCollider : Collider
	{
		Vector3 m_Center = Vector3.zero;
		Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		// The distance along the world ray at which it enters the box, or -1 for a miss; a ray
		// starting inside the box does not hit it, as in the engine.
		internal float Intersect(Ray ray, float maxDistance)
		{
			Matrix4x4 toLocal = transform.localToWorldMatrix.inverse;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
			// Not normalized: a local step of t is a world step of t along the unit world ray.
			Vector3 d = toLocal.MultiplyVector(ray.direction);
			Vector3 half = new Vector3(Mathf.Abs(m_Size.x), Mathf.Abs(m_Size.y), Mathf.Abs(m_Size.z)) * 0.5f;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float min = m_Center[i] - half[i], max = m_Center[i] + half[i];
				if (d[i] == 0f)
				{
					if (o[i] < min || o[i] > max) return -1f;
					continue;
				}
				float t0 = (min - o[i]) / d[i], t1 = (max - o[i]) / d[i];
				if (t0 > t1) { float s = t0; t0 = t1; t1 = s; }
				if (t0 > enter) enter = t0;
				if (t1 < exit) exit = t1;
				if (enter > exit) return -1f;
			}
			if (enter < 0f || enter > maxDistance) return -1f;
			return enter;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	public static class Physics
	{
		// Every enabled BoxCollider of an active scene object on a layer in layerMask that the
		// ray enters within distance. The hits come in no particular order, as in the engine.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.m_Active || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (!box.enabled) continue;
					float t = box.Intersect(ray, distance);
					if (t < 0f) continue;
					hits.Add(new RaycastHit { m_Collider = box });
				}
			}
			return hits.ToArray();
		}
	}
}
