using UnityEngine;

/// <summary>
/// サウンドオブジェクト
/// </summary>
public class SoundObject {
	/// <summary>
	/// Values are ordered from READY so that NUM equals the count of real states.
	/// </summary>
	public enum STATE {
					READY = 0,
					FADE_IN,
					PLAY,
					FADE_OUT,
					PAUSE,
					FADE2_OUT,
					NUM,
	};
			
	private SoundMan.SOUND_KIND	m_SoundKind;			// サウンドの種類
	private GameObject			m_Object;				// 生成オブジェクト
	private AudioSource			m_AudioSource;			// オーディオソース
	private STATE				m_State;				// 状態
	private STATE				m_PrevState;			// 一つ前の状態
	private float				m_Volume;				// ボリューム値
	private float				m_VolumeMax;			// ボリューム値最大値
	private float				m_FadeTimeMax;			// フェード時間最大値
	private float				m_FadeTime;				// フェード時間
	private bool				m_OneShotFlag;			// ONE SHOT再生か？
	private float				m_PlayTime;				// 再生時間(ONE SHOT再生時)
	private float				m_TimeLength;			// サウンドの長さ(ONE SHOT再生時)
	private AudioClip			m_Fade2Clip;			// フェードイン予定のAudioClip

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SoundObject(){
		Clear();
	}

	// クリアー処理
	public void Clear(){
		m_SoundKind			= SoundMan.SOUND_KIND.NUM;
		m_Object			= null;
		m_AudioSource		= null;
		m_State				= STATE.READY;
		m_PrevState			= STATE.READY;
		m_Volume			= 0;
		m_VolumeMax			= 0;
		m_FadeTime			= 0;
		m_FadeTimeMax		= 0;
		m_OneShotFlag		= false;
		m_PlayTime			= 0;
		m_TimeLength		= 0;
		m_Fade2Clip			= null;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	public bool Init(GameObject obj){
		// Only a READY object may be initialized; a live one must be released first so its
		// instantiated GameObject is not lost.
		if( m_State != STATE.READY ){
			return false;
		}
		if( obj == null ){
			return false;
		}
		m_Object			= (GameObject)Object.Instantiate( obj );
		if( m_Object == null ){
			return false;
		}
		m_AudioSource		= m_Object.GetComponent<AudioSource>();
		if( m_AudioSource == null ){
			return false;
		}
		return true;
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void Release(){
		// Destroying the clone and clearing fields returns this object to READY, which is how
		// callers see it as free for reuse.
		Object.Destroy(m_Object);
		Clear();
	}

	/// <summary>
	/// GameObjectのハンドルを返す
	/// </summary>
	/// <returns></returns>
	public int GetHandle(){
		// Zero is returned when nothing is instantiated, so callers can treat zero as having no
		// handle.
		if( m_Object == null ){
			return 0;
		}
		return m_Object.GetInstanceID();
	}
			
	/// <summary>
	/// 停止処理
	/// </summary>
	/// <param name="flg"></param>
	public void Pause( bool flg ){
		if( flg ){					// ポーズセット
			if( IsReady() ){
				return;
			}
			if( m_SoundKind == SoundMan.SOUND_KIND.BGM || m_SoundKind == SoundMan.SOUND_KIND.ENV ){		// BGM、ENVのみポーズ対応とする
				// サウンドの停止
				if( m_State != STATE.PAUSE ){
					// The state is saved once per pause (a second pause keeps the first), so
					// unpausing restores the fade or play state that was interrupted.
					m_PrevState		= m_State;
					m_AudioSource.Pause();
				}
				SetState(STATE.PAUSE);
			}
			// SEのときは廃棄
			if( m_SoundKind == SoundMan.SOUND_KIND.SE ){
				Release();
			}
		}
		else{						// ポーズ解除
			if( m_State != STATE.PAUSE ){
				return;
			}
			if( m_SoundKind == SoundMan.SOUND_KIND.BGM || m_SoundKind == SoundMan.SOUND_KIND.ENV ){		// BGM、ENVのみポーズ対応とする
				// サウンドの再生
				if( !m_AudioSource.isPlaying ){
					m_AudioSource.Play();
					SetState(m_PrevState);
					m_PrevState		= STATE.READY;
				}
			}
		}
	}

	/// <summary>
	/// 準備OKか？
	/// </summary>
	/// <returns>STATE.READYならtrue、それ以外はfalse</returns>
	public bool IsReady(){
		if( m_State == STATE.READY ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 引数に渡された種類と一致しているか？
	/// </summary>
	/// <param name="kind"></param>
	/// <returns></returns>
	public bool IsSounKind(SoundMan.SOUND_KIND kind){
		if( m_SoundKind == kind ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// サウンド名が一致しているかどうかを調べる
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public bool IsSoundName( string str ){
		if( IsReady() ){
			return false;
		}
		if( m_AudioSource.clip.name != str ){
			return false;
		}
		return true;
	}

	/// <summary>
	/// 再生検索
	/// </summary>
	/// <param name="str"></param>
	/// <param name="time"></param>
	/// <returns></returns>
	public bool IsPlayCheck(string str, ref float time){
		if( IsReady() ){
			return false;
		}
		// A sound queued by a cross-fade counts as already playing, so a request for the next
		// track is matched before it starts.
		if( m_AudioSource.clip.name == str ){
			time	= GetPlayTime();
			return true;
		}
		if( m_Fade2Clip != null ){
			if( m_Fade2Clip.name == str ){
				time	= GetPlayTime();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 現在の再生時間
	/// </summary>
	/// <returns></returns>
	public float GetPlayTime(){
		return m_PlayTime;
	}

	/// <summary>
	/// サウンドの再生
	/// </summary>
	/// <param name="kind"></param>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <param name="loop"></param>
	/// <returns></returns>
	public bool Play( SoundMan.SOUND_KIND kind, AudioClip clip, float fadeTime, float volume, bool loop ){
		m_SoundKind						= kind;
		m_FadeTime						= fadeTime;
		m_FadeTimeMax					= m_FadeTime;
		m_VolumeMax						= volume;
		// With no fade the volume starts at its maximum; with a fade the source starts silent and
		// ExecFadeIn raises it.
		m_Volume						= m_VolumeMax;
		m_AudioSource.clip				= clip;
		m_Fade2Clip						= null;
		m_AudioSource.volume			= m_Volume;
		m_AudioSource.loop				= loop;
		SetState(STATE.PLAY);
		if( m_FadeTime > 0 ){
			m_AudioSource.volume		= 0;
			SetState(STATE.FADE_IN);
		}
		// A non-looping effect is timed by clip length, since PlayOneShot does not set the
		// source's clip playback state.
		if( kind == SoundMan.SOUND_KIND.SE && ! loop ){
			m_OneShotFlag				= true;
			m_PlayTime					= 0.0f;
			m_TimeLength				= clip.length;
			m_AudioSource.PlayOneShot( clip, m_Volume );
		}
		else{
			m_OneShotFlag				= false;
			m_AudioSource.Play();
		}
		return true;
	}

	/// <summary>
	/// サウンドの停止
	/// </summary>
	/// <param name="fadeTime"></param>
	/// <returns></returns>
	public bool Stop(SoundMan.SOUND_KIND kind, float fadeTime){
		if( IsReady() ){
			return false;
		}
		if( IsSounKind(kind) == false ){
			return false;
		}
		if( fadeTime <= 0 ){
			Release();
			return true;
		}
		m_FadeTime					= fadeTime;
		m_FadeTimeMax				= m_FadeTime;
		// The fade-out starts from the current volume, so stopping midway through a fade-in has no
		// jump in loudness.
		m_VolumeMax					= m_Volume;
		SetState(STATE.FADE_OUT);
		return true;
	}

	/// <summary>
	/// BGM専用のフェードアウトからフェードイン２を実装
	/// </summary>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <returns></returns>
	public bool Fade2BGM(AudioClip clip, float fadeTime, float volume){
		// A zero or negative fade time replaces the sound at once with no cross-fade, on the same
		// source (a released object has none to play on); any queued clip is dropped.
		if( fadeTime <= 0 ){
			m_AudioSource.Stop();
			Play(SoundMan.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		// If another kind is playing here it is stopped and replaced, because a cross-fade is
		// only between sounds of the same kind.
		if( IsReady() == false && IsSounKind(SoundMan.SOUND_KIND.BGM) == false){
			m_AudioSource.Stop();
			Play(SoundMan.SOUND_KIND.BGM, clip, fadeTime, volume, true);
			return true;
		}
		m_FadeTime						= fadeTime;
		m_FadeTimeMax					= m_FadeTime;
		m_VolumeMax						= volume;
		m_Fade2Clip						= clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}
	/// <summary>
	/// ENV専用のフェードアウトからフェードイン２を実装
	/// </summary>
	/// <param name="clip"></param>
	/// <param name="fadeTime"></param>
	/// <param name="volume"></param>
	/// <returns></returns>
	public bool Fade2ENV(AudioClip clip, float fadeTime, float volume){
		if( fadeTime <= 0 ){
			m_AudioSource.Stop();
			Play(SoundMan.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		if( IsReady() == false && IsSounKind(SoundMan.SOUND_KIND.ENV) == false){
			m_AudioSource.Stop();
			Play(SoundMan.SOUND_KIND.ENV, clip, fadeTime, volume, true);
			return true;
		}
		// When a fade is already running only the next clip is replaced, so the fade keeps its
		// remaining time instead of restarting.
		if( m_State == STATE.FADE2_OUT ){			// あらかじめフェード中なら次のクリップに変更を行うだけ
			m_Fade2Clip					= clip;
			return true;
		}
		m_FadeTime						= fadeTime;
		m_FadeTimeMax					= m_FadeTime;
		m_VolumeMax						= volume;
		m_Fade2Clip						= clip;
		SetState(STATE.FADE2_OUT);
		return true;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public void Update(){
		switch( m_State ){
			case STATE.FADE_IN:
				ExecFadeIn();
				break;
				
			case STATE.PLAY:
				ExecPlay();
					break;
					
			case STATE.FADE_OUT:
				ExecFadeOut();
				break;

			case STATE.FADE2_OUT:
				ExecFade2Out();
				break;
		}
	}

	/// <summary>
	/// サウンド時間チェック
	/// </summary>
	/// <returns></returns>
	private bool CheckSound(){
		// One-shot sounds end when the counted time reaches the clip length; non-looping sounds
		// end when the source stops.
		if( m_OneShotFlag ){				// ONE SHOT
			if( m_PlayTime >= m_TimeLength ){
				Release();
				return true;
			}
		}
		else{								// LOOP
			if( m_AudioSource.loop == false ){
				if( m_AudioSource.isPlaying == false ){
					Release();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	private void ExecFadeIn(){
		if( CheckSound() ){
			return;
		}
		m_FadeTime						-=	Time.deltaTime;
		if( m_FadeTime < 0 ){
			m_FadeTime					= 0;
		}
		// The rate goes from 0 to 1 as time runs out, e.g. max 2s with 0.5s left gives 0.75 of
		// full volume.
		float rate						= (m_FadeTimeMax - m_FadeTime)/m_FadeTimeMax;
		m_Volume						= m_VolumeMax * rate;
		m_AudioSource.volume			= m_Volume;
		// 終了？
		if( m_FadeTime <= 0 ){
			SetState(STATE.PLAY);
		}
	}
	
	/// <summary>
	/// プレイ中
	/// </summary>
	private void ExecPlay(){
		// Play time is capped at the clip length so CheckSound sees it as finished.
		if( m_OneShotFlag ){			// ONE SHOTならば終了前までプレイ時間更新
			m_PlayTime					+=	Time.deltaTime;
			if( m_PlayTime >= m_TimeLength ){
				m_PlayTime				= m_TimeLength;
			}
		}
		if( CheckSound() ){
			return;
		}
	}
	 
	/// <summary>
	/// フェードアウト中
	/// </summary>
	private void ExecFadeOut(){
		if( CheckSound() ){
			return;
		}
		m_FadeTime						-=	Time.deltaTime;
		if( m_FadeTime < 0 ){
			m_FadeTime					= 0;
		}
		// The rate goes from 1 to 0 linearly; the object is released once it reaches zero.
		float rate						= m_FadeTime/m_FadeTimeMax;
		m_Volume						= m_VolumeMax * rate;
		m_AudioSource.volume			= m_Volume;
		// 終了？
		if( m_FadeTime <= 0 ){
			Release();
		}
	}
	
	/// <summary>
	/// フェードアウト中
	/// </summary>
	private void ExecFade2Out(){
		if( CheckSound() ){
			return;
		}
		m_FadeTime						-=	Time.deltaTime;
		if( m_FadeTime < 0 ){
			m_FadeTime					= 0;
		}
		float rate						= m_FadeTime/m_FadeTimeMax;
		m_Volume						= m_VolumeMax * rate;
		m_AudioSource.volume			= m_Volume;
		// 終了？
		if( m_FadeTime <= 0 ){
			// The next clip fades in over the same time and up to the volume given to the
			// cross-fade call.
			if( ! Play( m_SoundKind, m_Fade2Clip, m_FadeTimeMax, m_VolumeMax, true) ){
				Release();
			}
		}
	}

	/// <summary>
	/// 状態セット
	/// </summary>
	/// <param name="state"></param>
	private void SetState(STATE state){
		m_State							= state;
	}

	/// <summary>
	/// サウンド種類設置
	/// </summary>
	public void SetKind(){
	}
}
