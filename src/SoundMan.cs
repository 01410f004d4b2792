/*
 * Singleton audio front end that plays music, ambient loops and sound effects from clip tables
 * searched by name, through a fixed pool of 32 SoundObject slots. Initialize creates the slots and
 * copies inspector clips, source objects and volumes into static state, which every static method
 * then uses. Music and ambient requests check their enable setting and refuse a name already
 * playing. They take the first ready slot, look the clip up by name, initialise the slot with that
 * kind's source and start it looping. Effects return a handle for StopSE. Update follows a native
 * pause flag each frame and ticks every slot.
 */
using UnityEngine;

public class SoundMan : EL_Singleton<SoundMan>
{
	public enum SOUND_KIND
	{
		SE,
		BGM,
		ENV,
		NUM
	}
	/// <summary>
	/// Size of the slot pool and of each clip table; inspector clips past the 32nd are not copied.
	/// </summary>
	private const int BufferSize = 32;
    public AudioClip[] g_BGM = null;
    public AudioClip[] g_SE = null;
    public AudioClip[] g_ENV = null;
    public GameObject g_BGMSource = null;
    public GameObject g_SESource = null;
    public GameObject g_EnvSource = null;
	public float g_VolumeBGM = 1;
	public float g_VolumeSE = 1;
	public float g_VolumeENV = 1;

	protected override void Initialize()
	{
		// The slots are created only here, so any static call that touches m_Object needs
		// Initialize to have run first.
		for (int i = 0; i < m_Object.Length; i++)
		{
			m_Object[i] = new SoundObject();
		}

		m_BGMSource = g_BGMSource;
		m_SESource = g_SESource;
		m_EnvSource = g_EnvSource;
		m_VolumeBGM = g_VolumeBGM;
		m_VolumeENV = g_VolumeENV;

		// A table stays null when its inspector array is empty, until a Load makes it.
		if (g_BGM.Length > 0)
		{
			m_BGM = new AudioClip[BufferSize];

			for (int i = 0; i < m_BGM.Length && i < g_BGM.Length; i++)
			{
				m_BGM[i] = g_BGM[i];
			}
		}
		if (g_SE.Length > 0)
		{
			m_SE = new AudioClip[BufferSize];

			for (int i = 0; i < m_SE.Length && i < g_SE.Length; i++)
			{
				m_SE[i] = g_SE[i];
			}
		}
		if (g_ENV.Length > 0)
		{
			m_ENV = new AudioClip[BufferSize];

			for (int i = 0; i < m_ENV.Length && i < g_ENV.Length; i++)
			{
				m_ENV[i] = g_ENV[i];
			}
		}
	}

	private void Update()
	{
		// A zero from Native.getSoundResume lets sound play. Any other value pauses and mutes the
		// global AudioListener, which silences every slot at once.
		if (Native.getSoundResume() == 0)
		{
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.pause = true;
			AudioListener.volume = 0;
		}


		for (int i = 0; i < m_Object.Length; i++)
		{
			// Every slot is ticked each frame, ready ones included.
			m_Object[i].Update();
		}
	}

	private static SoundObject GetWork()
	{
		// Returns the first ready slot in index order, or null when all 32 are busy, which makes
		// every play call fail.
		for (int i = 0; i < m_Object.Length; i++)
		{
			if (m_Object[i].IsReady())
			{
				return m_Object[i];
			}
		}

		return null;
	}

	private static int GetBGM(string str)
	{
		// Linear search by clip name, skipping entries that Release cleared; returns -1 when no
		// clip has that name.
		for (int i = 0; i < m_BGM.Length; i++)
		{
			if (m_BGM[i] == null)
			{
				continue;
			}

			if (m_BGM[i].name == str)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Same search as GetBGM, over the effect table.
	/// </summary>
	private static int GetSE(string str)
	{
		for (int i = 0; i < m_SE.Length; i++)
		{
			if (m_SE[i] == null)
			{
				continue;
			}
			if (m_SE[i].name == str)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Same search as GetBGM, over the ambient table.
	/// </summary>
	private static int GetENV(string str)
	{
		for (int i = 0; i < m_ENV.Length; i++)
		{
			if (m_ENV[i] == null)
			{
				continue;
			}

			if (m_ENV[i].name == str)
			{
				return i;
			}
		}

		return -1;
	}

	// BGM
	public static bool PlayBGM(string str, float fadeTime = 0.0f, float volume = 1.0f)
	{
		int work = -1;
		AudioClip clip = null;
		SoundObject sObj = null;

		// When music is disabled, the name is kept so PauseAll(false) can start it later; a
		// request while enabled supersedes it.
		bool bFlag = Data.GetBgmEnable();

		if (!bFlag)
		{
			m_LastBGMName = str;
			return false;
		}
		m_LastBGMName = string.Empty;

		// 再生中チェック
		if (CheckPlay(str) == true)
		{
			// The name check spans every slot of every kind, so a name already sounding as an
			// effect also blocks it here.
			return false;
		}

		// 作業場を取得
		sObj = GetWork();
		// The slot is only read here; it is initialised later, after the clip checks pass, so a
		// failed lookup leaves it ready.
		if (sObj == null)
		{
			return false;
		}

		// BGMのIDを検索
		work = GetBGM(str);
		if (work == -1)
		{
			return false;
		}

		// BGMを取得
		clip = m_BGM[work];
		if (clip == null)
		{
			return false;
		}

		// 初期化
		if (sObj.Init(m_BGMSource) == false)
		{
			return false;
		}

		// 再生
		if (sObj.Play(SOUND_KIND.BGM, clip, fadeTime, volume, true) == false)
		{
			return false;
		}

		return true;
	}
	/// <summary>
	/// Crossfades the first slot whose kind is BGM to the new clip. When no slot has that kind it
	/// falls back to PlayBGM and returns true whatever that call returns.
	/// </summary>
	public static bool FadeBGM(string str, float fadeTime, float volume)
	{
		bool flg = false;
		int work = -1;
		AudioClip clip = null;

		bool bFlag = Data.GetBgmEnable();

		if (!bFlag)
		{
			m_LastBGMName = str;
			return false;
		}
		m_LastBGMName = string.Empty;

		// 再生中チェック
		if (CheckPlay(str) == true)
		{
			return false;
		}

		// BGMのIDを検索
		work = GetBGM(str);
		if (work == -1)
		{
			return false;
		}

		// BGMを取得
		clip = m_BGM[work];
		if (clip == null)
		{
			return false;
		}

		// フラグチェック
		for (int i = 0; i < m_Object.Length; i++)
		{
			// BGMかをチェック
			if (m_Object[i].IsSounKind(SOUND_KIND.BGM) == true)
			{
				flg = true;
				work = i;
				break;
			}
		}

		// 再生成
		if (flg == false)
		{
			PlayBGM(str, fadeTime, volume);
			return true;
		}

		// フェード
		return m_Object[work].Fade2BGM(clip, fadeTime, volume);
	}
	/// <summary>
	/// Needs the name playing somewhere and present in the table. It then stops the first BGM slot
	/// that reports that name, fading over fadeTime; otherwise it returns false.
	/// </summary>
	public static bool StopBGM(string str, float fadeTime)
	{
		float time = 0.0f;
		bool flg = false;
		int work = -1;
		AudioClip clip = null;

		// 再生中チェック
		if (CheckPlay(str) == false)
		{
			return false;
		}

		// BGMのIDを検索
		work = GetBGM(str);
		if (work == -1)
		{
			return false;
		}

		// BGMを取得
		clip = m_BGM[work];
		if (clip == null)
		{
			return false;
		}

		// フラグチェック
		for (int i = 0; i < m_Object.Length; i++)
		{
			// BGMかをチェック
			if (m_Object[i].IsSounKind(SOUND_KIND.BGM) == true && m_Object[i].IsPlayCheck(str, ref time) == true)
			{
				flg = true;
				work = i;
				break;
			}
		}

		// 処理をしない
		if (flg == false)
		{
			return false;
		}

		// 停止
		return m_Object[work].Stop(SOUND_KIND.BGM, fadeTime);
	}

	// ENV
	public static bool FadeENV(string str, float fadeTime, float volume)
	{
		// Same flow as FadeBGM over the ambient table, enable setting and kind, using Fade2ENV and
		// falling back to PlayENV.
		bool flg = false;
		int work = -1;
		AudioClip clip = null;
		bool bFlag = Data.GetEnvEnable();

		if (!bFlag)
		{
			m_LastENVName = str;
			return false;
		}
		m_LastENVName = string.Empty;

		// 再生中チェック
		if (CheckPlay(str) == true)
		{
			return false;
		}

		// ENVのIDを検索
		work = GetENV(str);
		if (work == -1)
		{
			return false;
		}

		// ENVを取得
		clip = m_ENV[work];
		if (clip == null)
		{
			return false;
		}

		// フラグチェック
		for (int i = 0; i < m_Object.Length; i++)
		{
			// ENVかをチェック
			if (m_Object[i].IsSounKind(SOUND_KIND.ENV) == true)
			{
				flg = true;
				work = i;
				break;
			}
		}

		// 再生成
		if (flg == false)
		{
			PlayENV(str, fadeTime, volume);
			return true;
		}

		// フェード
		return m_Object[work].Fade2ENV(clip, fadeTime, volume);
	}
	/// <summary>
	/// Mirrors PlayBGM with the ambient source and enable setting; the clip is started looping.
	/// </summary>
	public static bool PlayENV(string str, float fadeTime, float volume)
	{
		int work = -1;
		AudioClip clip = null;
		SoundObject sObj = null;
		bool bFlag = Data.GetEnvEnable();

		if (!bFlag)
		{
			m_LastENVName = str;
			return false;
		}
		m_LastENVName = string.Empty;

		// 再生中チェック
		if (CheckPlay(str) == true)
		{
			return false;
		}

		// 作業場を取得
		sObj = GetWork();
		if (sObj == null)
		{
			return false;
		}

		// ENVのIDを検索
		work = GetENV(str);
		if (work == -1)
		{
			return false;
		}

		// ENVを取得
		clip = m_ENV[work];
		if (clip == null)
		{
			return false;
		}

		// 初期化
		if (sObj.Init(m_EnvSource) == false)
		{
			return false;
		}

		// 再生
		if (sObj.Play(SOUND_KIND.ENV, clip, fadeTime, volume, true) == false)
		{
			return false;
		}

		return true;
	}
	public static void StopENV(string str)
	{
		SoundObject sObj = null;

		// Every slot whose sound name matches is stopped with no fade. The slot's kind is not
		// checked here; ENV is passed to Stop.
		for (int i = 0; i < m_Object.Length; i++)
		{
			sObj = m_Object[i];
			if (sObj == null)
			{
				continue;
			}

			if (sObj.IsSoundName(str) == true)
			{
				sObj.Stop(SOUND_KIND.ENV, 0);
			}
		}
	}

	// SE
	public static int PlaySE(string str, float fadeTime = 0.0f, float volume = 1.0f, bool loop = false)
	{
		// Returns the slot's handle, or 0 on every failure. The name is not kept when effects are
		// disabled, so PauseAll never replays an effect.
		int work = -1;
		AudioClip clip = null;
		SoundObject sObj = null;
		float time = 0;
		bool bFlag = Data.GetSEEnable();

		if (!bFlag)
		{
			return 0;
		}

		// 作業場を取得
		sObj = GetWork();
		if (sObj == null)
		{
			return 0;
		}

		// SEのIDを検索
		work = GetSE(str);
		if (work == -1)
		{
			return 0;
		}

		// 再生中チェック
		if (CheckPlay(str, ref time) == true) { // SEが再生中の時
			// A one-shot is dropped while another copy of the same name reports a time under 0.1.
			// With copies at 0.4 and 0.05, the smallest (0.05) blocks it; at 0.12 a second copy
			// starts. Looping requests are never throttled.
			if (loop == false && time < 0.1f) { // 1回だけの再生
				return 0;
			}
		}

		// SEを取得
		clip = m_SE[work];
		if (clip == null)
		{
			return 0;
		}

		// 初期化
		if (sObj.Init(m_SESource) == false)
		{
			return 0;
		}

		for (int i = 0; i < m_Object.Length; i++)
		{
			SoundObject work_sObj = null;
			work_sObj = m_Object[i];

			// 未使用以外はスキップ
			if ((work_sObj.IsReady() == true))
			{
				continue;
			}

			// SE以外はスキップ
			if (work_sObj.IsSounKind(SOUND_KIND.SE) == false)
			{
				continue;
			}
		}

		// 再生
		if (sObj.Play(SOUND_KIND.SE, clip, fadeTime, volume, loop) == false)
		{
			return 0;
		}

		// This handle is what StopSE(int) compares against.
		return sObj.GetHandle();
	}

	//----------------------------------
	// ハンドルを使用しての効果音削除
	//----------------------------------
	public static bool StopSE(int handle)
	{
		SoundObject sObj = null;

		// Only the first slot with that handle is stopped, at once, and the result reports whether
		// one was found.
		for (int i = 0; i < m_Object.Length; i++)
		{
			sObj = m_Object[i];
			if (sObj == null)
			{
				continue;
			}

			if (sObj.GetHandle() == handle)
			{
				sObj.Stop(SOUND_KIND.SE, 0);
				return true;
			}
		}

		return false;
	}

	public static void StopSE(string str)
	{
		SoundObject sObj = null;

		// Unlike the handle overload, this stops every slot playing the name.
		for (int i = 0; i < m_Object.Length; i++)
		{
			sObj = m_Object[i];
			if (sObj == null)
			{
				continue;
			}

			if (sObj.IsSoundName(str) == true)
			{
				sObj.Stop(SOUND_KIND.SE, 0);
			}
		}
	}

	// サウンド全般
	public static void PauseAll(bool flg)
	{
		for (int i = 0; i < m_Object.Length; i++)
		{
			m_Object[i].Pause(flg);
		}

		if (flg == false)
		{
			// On resume, any music or ambient sound that was asked for while disabled is started;
			// the request clears its name, or keeps it while still disabled.
			if (m_LastBGMName != string.Empty)
			{
				// FadeBGM crossfades if a BGM slot exists and otherwise starts the music. The
				// stored BGM volume is used because the disabled request kept only its name.
				FadeBGM(m_LastBGMName, 0, m_VolumeBGM);
			}

			if (m_LastENVName != string.Empty)
			{
				PlayENV(m_LastENVName, 0, m_VolumeENV);
			}
		}
	}

	public static void StopAll()
	{
		for (int i = 0; i < m_Object.Length; i++)
		{
			// Each slot is released whatever its kind; Stop below instead passes a kind and fade
			// to every slot.
			m_Object[i].Release();
		}
	}

	public static void Stop(SOUND_KIND kind, float fadeTime)
	{
		for (int i = 0; i < m_Object.Length; i++)
		{
			m_Object[i].Stop(kind, fadeTime);
		}
	}

	public static bool CheckPlay(string str)
	{
		float time = 0.0f;

		// すべての作業場に対してチェック
		for (int i = 0; i < m_Object.Length; i++)
		{
			// 同じ物があれば終了
			if (m_Object[i].IsPlayCheck(str, ref time) == true)
			{
				// A match in any slot counts, whatever its kind.
				return true;
			}
		}

		return false;
	}

	public static bool CheckPlay(string str, ref float time)
	{
		float work = 0.0f;
		// The search starts at 1000, so matches reporting 1000 or more are ignored, and time is
		// left unchanged when nothing smaller turns up. Slots reporting 0.3 and 0.05 give time
		// 0.05.
		float save = 1000.0f;
		bool flg = false;

		for (int i = 0; i < m_Object.Length; i++)
		{
			if (m_Object[i].IsPlayCheck(str, ref work) == true)
			{
				if (work < save)
				{
					save = work;
					time = save;
					flg = true;
				}
			}
		}

		return flg;
	}

	// ロード関数
	public static bool LoadBGM(string str)
	{
		// The path under the Sound folder is "BGM/x"; the clip loaded from it is named "x", and
		// that name is what Load and Release look for.
		return Load("BGM/" + str, ref m_BGM);
	}
	public static bool LoadSE(string str)
	{
		return Load("SE/" + str, ref m_SE);
	}
	public static bool LoadENV(string str)
	{
		return Load("ENV/" + str, ref m_ENV);
	}
	private static bool Load(string str, ref AudioClip[] buff)
	{
		AudioClip clip = null;
		bool flg = false;

		// A clip already in the table counts as success, and nothing is loaded again.
		if (buff != null)
		{
			// 既に存在するかチェック
			for (int i = 0; i < buff.Length; i++)
			{
				if (buff[i] == null)
				{
					continue;
				}

				if (buff[i].name == str.Substring(str.LastIndexOf('/') + 1))
				{
					return true;
				}
			}
		}

		// リソースからロードする
		clip = (AudioClip)Resources.Load("Sound/" + str, typeof(AudioClip));
		// Resources paths are rooted at Sound/, so LoadSE("x") loads Sound/SE/x.
		if (clip == null)
		{
			return false;
		}

		// 空きを見つける
		if (buff == null)
		{
			// A table that Initialize left null is created on the first load, with 32 empty
			// entries.
			buff = new AudioClip[BufferSize];
		}
		for (int i = 0; i < buff.Length; i++)
		{
			if (buff[i] == null)
			{
				flg = true;
				buff[i] = clip;
				break;
			}
		}

		// When all 32 entries are filled, the clip just loaded is unloaded again and the load
		// fails.
		if (flg == false)
		{
			// 解放処理
			Resources.UnloadAsset(clip);
			clip = null;
			return false;
		}

		clip = null;
		return true;
	}

	// 解放関数
	public static bool ReleaseBGM(string str)
	{
		// Playback is stopped with no fade before the entry is removed.
		StopBGM(str, 0);

		return Release("BGM/" + str, ref m_BGM);
	}
	public static bool ReleaseSE(string str)
	{
		StopSE(str);

		return Release("SE/" + str, ref m_SE);
	}
	public static bool ReleaseENV(string str)
	{
		StopENV(str);

		return Release("ENV/" + str, ref m_ENV);
	}
	private static bool Release(string str, ref AudioClip[] buff)
	{
		if (buff != null)
		{
			// 既に存在するかチェック
			for (int i = 0; i < buff.Length; i++)
			{
				if (buff[i] == null)
				{
					continue;
				}

				if (buff[i].name == str.Substring(str.LastIndexOf('/') + 1))
				{
					// Only the table entry is cleared; this path does not unload the clip asset,
					// unlike the full-table case in Load.
					buff[i] = null;
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Clip tables searched by the Get methods; a null entry is a free place for Load.
	/// </summary>
	private static AudioClip[] m_BGM = null;
	private static AudioClip[] m_SE = null;
	private static AudioClip[] m_ENV = null;
	private static GameObject m_BGMSource = null;
	private static GameObject m_SESource = null;
	private static GameObject m_EnvSource = null;
	/// <summary>
	/// The array of 32 slots exists from class load, but its elements stay null until Initialize
	/// fills them.
	/// </summary>
	private static SoundObject[] m_Object = new SoundObject[BufferSize];
	/// <summary>
	/// Name of a request made while its kind was disabled; empty means none is pending.
	/// </summary>
	private static string m_LastBGMName = string.Empty;
	private static string m_LastENVName = string.Empty;
	/// <summary>
	/// Volumes that PauseAll passes when it starts a pending request.
	/// </summary>
	private static float m_VolumeBGM = 1;
	private static float m_VolumeENV = 1;
}
