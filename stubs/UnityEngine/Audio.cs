// Stand-in for the engine's audio playback (AudioSource, AudioListener), written for this project,
// not the engine. Nothing is heard: a source keeps its state, and a non-looping clip counts as
// playing until its length has passed (by Time.time). Every Play and PlayOneShot is recorded in
// AudioSource.Played (stand-in only) for hosts and tests. AudioClip is in Resources.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		// Stand-in only: one entry per Play or PlayOneShot, in order.
		public struct PlayRecord
		{
			public AudioSource source;
			public AudioClip clip;
			// As heard: the source's volume, times volumeScale for a one-shot.
			public float volume;
			public bool oneShot;
			public float time;
		}

		// Stand-in only: every sound started, for hosts and tests (they may Clear it).
		public static readonly List<PlayRecord> Played = new List<PlayRecord>();

		AudioClip m_Clip;
		bool m_Loop;
		float m_Volume = 1f;
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_StartTime;
		// How far a paused clip had played; -1 when not paused.
		[NonSerialized] float m_PausedAt = -1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		// From Play until Stop; a clip that does not loop ends once its length has passed.
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Clip == null) return false;
				return m_Loop || Time.time - m_StartTime < m_Clip.length;
			}
		}

		// Starts the clip from its beginning, or a paused one from where it was paused.
		public void Play()
		{
			if (m_Clip == null) return;
			m_Playing = true;
			m_StartTime = Time.time - Mathf.Max(m_PausedAt, 0f);
			m_PausedAt = -1f;
			Played.Add(new PlayRecord { source = this, clip = m_Clip, volume = m_Volume, oneShot = false, time = Time.time });
		}

		public void Stop() { m_Playing = false; m_PausedAt = -1f; }

		public void Pause()
		{
			if (!isPlaying) return;
			m_PausedAt = Time.time - m_StartTime;
			m_Playing = false;
		}

		// Plays a clip over whatever plays; clip and isPlaying are untouched, as in the engine.
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			Played.Add(new PlayRecord { source = this, clip = clip, volume = m_Volume * volumeScale, oneShot = true, time = Time.time });
		}
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1f;
	}
}
