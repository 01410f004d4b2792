// Stand-in for the iTween plug-in, written for this project from the game's calls, not the
// plug-in's code. Each call adds an iTween component to the object that, frame by frame, moves it
// (world position), scales it (local scale) or colours it (an exSprite's colour, an exSpriteFont's
// top and bottom colours, or else its renderer's material colour), easing out, then removes
// itself. Hash keys read (any case): "position", "scale", "color", "x", "y", "time" (default 1 s),
// "includechildren" (colour; default true). Other keys are ignored. A tween of one kind (move,
// scale, colour) that starts replaces the one of that kind already running on the object, so a
// From call followed by a To call jumps to the From point and tweens from there to the To point.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { None, Move, Scale, Color }

	[SerializeField] Kind m_Kind;
	[SerializeField] float m_Time = 1f;
	[SerializeField] bool m_Running;
	[SerializeField] float m_Elapsed;
	// Move and scale: the given axes of m_Target (the whole vector once m_HasEnd).
	[SerializeField] Vector3 m_Target;
	[SerializeField] bool m_HasX, m_HasY, m_HasZ, m_HasEnd;
	[SerializeField] Vector3 m_Start, m_End;
	// Colour: a is an exSprite's or material's colour or a font's top, b a font's bottom.
	[SerializeField] Color m_StartA, m_StartB, m_EndA, m_EndB;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Readies an object for tweens: a tween of no length that changes nothing.
	public static void Init(GameObject target)
	{
		Launch(target, new Hashtable(), Kind.None).m_Time = 0f;
	}

	// Stops and removes the object's tweens.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	// Puts the object at the point at once and tweens it back to where it was.
	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		MoveFrom(target, Hash("position", position, "time", time));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		From(target, args, Kind.Move);
	}

	// The "From" forms: the aimed value at once, then back to what the object had.
	static void From(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = Launch(target, args, kind);
		Vector3 was = tween.GetVector();
		tween.SetVector(tween.Aimed(was));
		tween.SetEnd(was);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		From(target, args, Kind.Scale);
	}

	// Sets the colour at once and tweens back to the colours the object had; with
	// "includechildren" (the default) each child does the same.
	public static void ColorFrom(GameObject target, Hashtable args)
	{
		Hashtable a = Lower(args);
		if (!a.ContainsKey("includechildren") || (bool)a["includechildren"])
		{
			foreach (Transform child in target.transform) ColorFrom(child.gameObject, args);
		}
		iTween tween = Launch(target, args, Kind.Color);
		Color color = a.ContainsKey("color") ? (Color)a["color"] : Color.white;
		tween.GetColors(out tween.m_EndA, out tween.m_EndB);
		tween.m_HasEnd = true;
		tween.SetColors(color, color);
	}

	// Draws a path in the editor's scene view; there is no such view here.
	public static void DrawPath(Vector3[] path, Color color)
	{
	}

	static Hashtable Lower(Hashtable args)
	{
		Hashtable a = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return a;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable a = Lower(args);
		iTween tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		if (a.ContainsKey("time")) tween.m_Time = Convert.ToSingle(a["time"]);
		string whole = kind == Kind.Move ? "position" : "scale";
		if (a.ContainsKey(whole))
		{
			tween.m_Target = (Vector3)a[whole];
			tween.m_HasX = tween.m_HasY = tween.m_HasZ = true;
		}
		if (a.ContainsKey("x")) { tween.m_Target.x = Convert.ToSingle(a["x"]); tween.m_HasX = true; }
		if (a.ContainsKey("y")) { tween.m_Target.y = Convert.ToSingle(a["y"]); tween.m_HasY = true; }
		return tween;
	}

	// Takes over from a running tween of the same kind and reads the values to start from.
	void Start()
	{
		m_Running = true;
		if (m_Kind != Kind.None)
		{
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other.m_Running && other.m_Kind == m_Kind) other.Dispose();
		}
		if (m_Kind == Kind.Color)
		{
			GetColors(out m_StartA, out m_StartB);
		}
		else if (m_Kind != Kind.None)
		{
			m_Start = GetVector();
			if (!m_HasEnd) SetEnd(Aimed(m_Start));
		}
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
		if (t >= 1f)
		{
			Apply(1f);
			Dispose();
			return;
		}
		Apply(1f - Mathf.Pow(2f, -10f * t));
	}

	void Apply(float t)
	{
		if (m_Kind == Kind.Color) SetColors(m_StartA + (m_EndA - m_StartA) * t, m_StartB + (m_EndB - m_StartB) * t);
		else if (m_Kind != Kind.None) SetVector(m_Start + (m_End - m_Start) * t);
	}

	void Dispose()
	{
		m_Running = false;
		enabled = false;
		Destroy(this);
	}

	void SetEnd(Vector3 end)
	{
		m_End = end;
		m_HasEnd = true;
	}

	// v with the given axes taken from the tween's target.
	Vector3 Aimed(Vector3 v)
	{
		if (m_HasX) v.x = m_Target.x;
		if (m_HasY) v.y = m_Target.y;
		if (m_HasZ) v.z = m_Target.z;
		return v;
	}

	Vector3 GetVector()
	{
		return m_Kind == Kind.Scale ? transform.localScale : transform.position;
	}

	void SetVector(Vector3 v)
	{
		if (m_Kind == Kind.Scale) transform.localScale = v;
		else transform.position = v;
	}

	void GetColors(out Color a, out Color b)
	{
		exSprite sprite = GetComponent<exSprite>();
		exSpriteFont font = GetComponent<exSpriteFont>();
		Renderer r = renderer;
		if (sprite != null) a = b = sprite.color;
		else if (font != null) { a = font.topColor; b = font.botColor; }
		else if (r != null && r.sharedMaterial != null) a = b = r.material.color;
		else a = b = Color.white;
	}

	void SetColors(Color a, Color b)
	{
		exSprite sprite = GetComponent<exSprite>();
		exSpriteFont font = GetComponent<exSpriteFont>();
		Renderer r = renderer;
		if (sprite != null) sprite.color = a;
		else if (font != null) { font.topColor = a; font.botColor = b; }
		else if (r != null && r.sharedMaterial != null) r.material.color = a;
	}
}
