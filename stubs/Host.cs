// Stand-in for the engine's host side (the device's touch screen and display), written for this
// project: used by example/ and tests/ to tap a GUI object by name, click Fire1 and read the
// screen as text. It is not the engine.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Host
{
	static int s_Finger;

	// An object is shown when it and all its parents are active.
	public static bool Shown(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (!t.gameObject.active) return false;
		return true;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// Whether the object lies on the screen: a panel slid out (TweenMover) is active but off
	// screen. An object that no camera draws counts as on screen.
	public static bool OnScreen(GameObject go)
	{
		Vector3? p = ScreenPoint(go);
		return p == null || (p.Value.x >= 0 && p.Value.x <= Screen.width && p.Value.y >= 0 && p.Value.y <= Screen.height);
	}

	// The shown object on screen with an enabled collider named name (or ending in the path name).
	public static GameObject FindButton(string name)
	{
		foreach (Collider c in Object.FindObjectsOfType<Collider>())
		{
			GameObject go = c.gameObject;
			if (c.enabled && Shown(go) && OnScreen(go) && (go.name == name || PathOf(go.transform).EndsWith("/" + name))) return go;
		}
		return null;
	}

	// The screen point of an object through the first enabled camera that draws its layer.
	public static Vector3? ScreenPoint(GameObject go)
	{
		Vector3 world = go.transform.position;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null) world = go.transform.TransformPoint(box.center);
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
		{
			if (cam.enabled && cam.gameObject.active && (cam.cullingMask & (1 << go.layer)) != 0) return cam.WorldToScreenPoint(world);
		}
		return null;
	}

	// A touch that begins over the object in one frame and ends there in the next.
	public static bool Tap(string name)
	{
		GameObject go = FindButton(name);
		Vector3? point = go == null ? null : ScreenPoint(go);
		if (point == null) return false;
		int finger = s_Finger++;
		Input.SetTouches(new Touch(finger, TouchPhase.Began, point.Value));
		Engine.Step();
		Input.SetTouches(new Touch(finger, TouchPhase.Ended, point.Value));
		Engine.Step();
		return true;
	}

	// A finger held at a screen point for some frames, sliding a pixel to and fro (the player's
	// drag); it lifts at the end or once stop says so.
	public static void Hold(Vector2 at, int frames, System.Func<bool> stop = null)
	{
		int finger = s_Finger++;
		Input.SetTouches(new Touch(finger, TouchPhase.Began, at));
		Engine.Step();
		for (int i = 1; i < frames && (stop == null || !stop()); i++)
		{
			at.x += i % 120 < 60 ? -1f : 1f;
			Input.SetTouches(new Touch(finger, TouchPhase.Moved, at));
			Engine.Step();
		}
		Input.SetTouches(new Touch(finger, TouchPhase.Ended, at));
		Engine.Step();
	}

	// A click of Fire1 (mouse button 0) in the middle of the screen, down for one frame.
	public static void Fire()
	{
		Input.SetMouse(new Vector3(Screen.width / 2, Screen.height / 2, 0), false);
		Input.PressButton("Fire1");
		Engine.Step();
	}

	// The screen as text: each shown object on screen that can be tapped, and each shown text
	// (with its colour when not white: the game greys or half-fades a text that is off or not
	// available).
	public static string Dump()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
		{
			if (!Shown(go) || !OnScreen(go)) continue;
			exSpriteFont font = go.GetComponent<exSpriteFont>();
			Collider c = go.GetComponent<Collider>();
			bool button = c != null && c.enabled;
			bool text = font != null && font.enabled && !string.IsNullOrEmpty(font.text);
			if (!button && !text) continue;
			sb.Append(button ? "[" + PathOf(go.transform) + "]" : PathOf(go.transform));
			if (text) sb.Append(" \"" + font.text.Replace("\n", "\\n") + "\"");
			if (text && font.topColor != Color.white)
			{
				Color k = font.topColor;
				sb.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, " color({0:0.##},{1:0.##},{2:0.##},{3:0.##})", k.r, k.g, k.b, k.a));
			}
			sb.Append('\n');
		}
		return sb.ToString();
	}
}
