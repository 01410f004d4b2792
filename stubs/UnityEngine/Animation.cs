// Stand-in for the engine's legacy animation (Animation, AnimationState, AnimationClip,
// AnimationCurve, WrapMode), written for this project, not the engine. An Animation holds named
// clips, one state each. A playing state advances by dt * speed in the frame loop's animation pass
// and stops (rewound to 0) once its time passes the clip's length, unless the clip loops. Clips
// made in code carry curves (AnimationClip.SetCurve) that are sampled onto Transforms while their
// state plays; clips from the scene files have a name and a length, and may carry curves too:
//   {"type":"Animation", "clips":[{"name":"in","length":0.5},{"name":"out","length":0.5}],
//    "clip":{"name":"in"}, "playAutomatically":false}
//   {"name":"open","length":0.3,"m_Bindings":[{"path":"","property":"localScale.x",
//    "curve":{"m_Times":[0,0.3],"m_Values":[0,1]}}, ...]}
// The default clip (Play(), autoplay) is `clip` - matched by name with `clips` - or else the first
// of `clips`, as the editor sets it. With playAutomatically (true unless set, as in the engine) the
// default clip plays from 0 whenever the object becomes active: the game's fade and logo panels
// rely on this.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }

	public sealed class AnimationCurve
	{
		float[] m_Times;
		float[] m_Values;

		AnimationCurve(float[] times, float[] values)
		{
			m_Times = times;
			m_Values = values;
		}

		// For the scene files, which set m_Times and m_Values.
		AnimationCurve() : this(new float[0], new float[0]) { }

		// A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new[] { timeStart, timeEnd }, new[] { valueStart, valueEnd });
		}

		internal float lastTime { get { return m_Times.Length == 0 ? 0f : m_Times[m_Times.Length - 1]; } }

		// Linear between the keys, held at the first and last key outside them.
		public float Evaluate(float time)
		{
			if (m_Times.Length == 0) return 0f;
			if (time <= m_Times[0]) return m_Values[0];
			for (int i = 1; i < m_Times.Length; i++)
			{
				if (time > m_Times[i]) continue;
				float span = m_Times[i] - m_Times[i - 1];
				float k = span <= 0f ? 1f : (time - m_Times[i - 1]) / span;
				return m_Values[i - 1] + (m_Values[i] - m_Values[i - 1]) * k;
			}
			return m_Values[m_Values.Length - 1];
		}
	}

	public sealed class AnimationClip : Object
	{
		internal sealed class Binding
		{
			internal string path;
			internal string property;
			internal AnimationCurve curve;
		}

		internal List<Binding> m_Bindings = new List<Binding>();
		float m_Length = -1f;

		// The last key time of its curves, unless set (clips of the scene files set it).
		public float length
		{
			get
			{
				if (m_Length >= 0f) return m_Length;
				float len = 0f;
				foreach (Binding b in m_Bindings) len = Mathf.Max(len, b.curve.lastTime);
				return len;
			}
			set { m_Length = value; }
		}

		public WrapMode wrapMode { get; set; }

		// Only Transform "localPosition.x/y/z" and "localScale.x/y/z" curves are sampled by the
		// stand-in.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (type != typeof(Transform) || Axis(propertyName) < 0)
				throw new NotSupportedException("stand-in AnimationClip.SetCurve: " + type.Name + "." + propertyName);
			m_Bindings.RemoveAll(b => b.path == relativePath && b.property == propertyName);
			if (curve != null) m_Bindings.Add(new Binding { path = relativePath ?? string.Empty, property = propertyName, curve = curve });
		}

		// 0, 1, 2 for "localPosition.x/y/z" or "localScale.x/y/z", else -1.
		static int Axis(string propertyName)
		{
			string prefix = IsScale(propertyName) ? "localScale." : "localPosition.";
			if (propertyName.Length != prefix.Length + 1 || !propertyName.StartsWith(prefix, StringComparison.Ordinal)) return -1;
			return "xyz".IndexOf(propertyName[prefix.Length]);
		}

		static bool IsScale(string propertyName)
		{
			return propertyName.StartsWith("localScale.", StringComparison.Ordinal);
		}

		// Writes the curves' values at time onto the Transforms under root.
		internal void SampleOnto(Transform root, float time)
		{
			foreach (Binding b in m_Bindings)
			{
				Transform t = b.path.Length == 0 ? root : root.Find(b.path);
				if (t == null) continue;
				bool scale = IsScale(b.property);
				Vector3 p = scale ? t.localScale : t.localPosition;
				p[Axis(b.property)] = b.curve.Evaluate(time);
				if (scale) t.localScale = p;
				else t.localPosition = p;
			}
		}

		// A copy under another name, for Animation.AddClip.
		internal AnimationClip Renamed(string newName)
		{
			AnimationClip c = (AnimationClip)CloneAsset();
			c.name = newName;
			c.m_Bindings = new List<Binding>(m_Bindings);
			return c;
		}
	}

	public sealed class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Enabled;

		internal AnimationState(AnimationClip clip, string name)
		{
			m_Clip = clip;
			this.name = name;
		}

		public string name { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return m_Clip.length; } }
		public WrapMode wrapMode { get { return m_Clip.wrapMode; } }

		internal void Rewind()
		{
			m_Enabled = false;
			time = 0f;
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		AnimationClip[] m_Clips = new AnimationClip[0];
		bool m_PlayAutomatically = true;
		// One state per clip, in clip order; built from the clips when first needed, so a copy
		// made by Instantiate builds its own.
		[NonSerialized] List<AnimationState> m_States;

		// Stand-in: the clips as the scene files give them.
		public AnimationClip[] clips
		{
			get { return (AnimationClip[])m_Clips.Clone(); }
			set { m_Clips = value ?? new AnimationClip[0]; m_States = null; }
		}

		// The default clip: the first clip.
		public AnimationClip clip { get { return m_Clips.Length > 0 ? m_Clips[0] : null; } }

		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

		List<AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new List<AnimationState>();
					foreach (AnimationClip c in m_Clips) if (c != null && State(c.name) == null) m_States.Add(new AnimationState(c, c.name));
				}
				return m_States;
			}
		}

		AnimationState State(string name)
		{
			foreach (AnimationState s in States) if (s.name == name) return s;
			return null;
		}

		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States) if (s.m_Enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = State(name);
			return s != null && s.m_Enabled;
		}

		public bool Play()
		{
			AnimationClip c = clip;
			return c != null && Play(c.name);
		}

		// Stops the other states; a state already playing goes on without rewinding, as in the
		// engine.
		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found! (" + name + ")");
				return false;
			}
			foreach (AnimationState other in States) if (other != s) other.Rewind();
			s.m_Enabled = true;
			return true;
		}

		// Stopping rewinds.
		public void Stop()
		{
			foreach (AnimationState s in States) s.Rewind();
		}

		public void Stop(string name)
		{
			State(name)?.Rewind();
		}

		// Adds the clip as the state newName, replacing a state of that name.
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationClip c = clip.name == newName ? clip : clip.Renamed(newName);
			List<AnimationClip> list = new List<AnimationClip>(m_Clips);
			list.RemoveAll(x => x != null && x.name == newName);
			list.Add(c);
			m_Clips = list.ToArray();
			List<AnimationState> states = States;
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(c, newName));
		}

		// Applies the playing states at their current times.
		public void Sample()
		{
			foreach (AnimationState s in States) if (s.m_Enabled) s.m_Clip.SampleOnto(transform, s.time);
		}

		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		internal override void OnCloned(Component source) { m_States = null; }

		internal override void OnEngineEnable()
		{
			if (!m_PlayAutomatically) return;
			AnimationClip c = clip;
			if (c == null) return;
			Stop();
			Play(c.name);
		}

		internal override void OnEngineAnimate(float dt)
		{
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.m_Enabled) continue;
				s.time += dt * s.speed;
				float len = s.length;
				if (s.wrapMode == WrapMode.Loop)
				{
					s.m_Clip.SampleOnto(transform, len > 0f ? Mathf.Repeat(s.time, len) : 0f);
				}
				else if (s.time >= len || s.time < 0f)
				{
					// The last pose is the end the state ran to, then it stops and rewinds.
					s.m_Clip.SampleOnto(transform, s.time < 0f ? 0f : len);
					s.Rewind();
				}
				else
				{
					s.m_Clip.SampleOnto(transform, s.time);
				}
			}
		}
	}
}
