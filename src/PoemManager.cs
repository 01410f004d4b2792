/*
 * Plays a poem overlay using static state, so any code can start one with SetPlayPoem. Awake
 * caches the text component, the parameters and this GameObject, then hides it; it must run before
 * SetPlayPoem is called. Update steps through states: 1 starts PoemOpen, 2 waits for it and then
 * counts seconds up to drawTime (or publicDrawTime when drawTime is 0 or less), 3 starts
 * PoemClose, and 4 waits for it before hiding. PARTS_COMP_0 is followed by PARTS_COMP_1. SetLock
 * pauses this sequence.
 */
using UnityEngine;

/// <summary>
/// 詩を再生するマネージャー
/// 動的ロードの余裕がなかったので静的に配置しておく感じで
/// </summary>
public class PoemManager : MonoBehaviour {

  private static int m_PlayState = 0;                   //現在の再生ステート
  private static POEM_TYPE m_PlayType;                  //プレイ中のタイプ
  private static float m_FlameCnt;                      //管理しているフレーム
  private static exSpriteFont m_Text;                   //詩文
  private static PoemParameter m_PoemParameter = null;  //詩を描くタイマー　詩の種類別で見る
  private static PoemParam m_PoemParam;                 //ポエムのパラメーター
  private static bool m_Lock;                           //シーン中央の演出を再生中
  private static GameObject m_this;                     //このオブジェクト
  
  public static bool IsPlay()
  {
    return m_PlayState != 0;
  }

  /// <summary>
  /// 再生式。ここからデータを参照する。
  /// </summary>
  /// <param name="type"></param>
  /// <returns>実行成功=true　実行失敗=false</returns>
  public static bool SetPlayPoem( POEM_TYPE type )
  {
    // Only one poem plays at a time; a request during playback is refused.
    if( m_PlayState != 0 )
    {
      Debug.Log( "m_PlayState : " + m_PlayState );
      return false;
    }
    m_PlayState = 1;
    m_PlayType = type;
    m_FlameCnt = 0;

    //データの取得
    if( m_PoemParameter != null )
    {
      // If no param is found, m_PoemParam is null and Update hides the object and ends the play.
      m_PoemParam = m_PoemParameter.GetParam( (int)m_PlayType );
      if( m_PoemParam != null )
      {
        //テキストを取得
        m_Text.text = m_PoemParam.word;
      }
    }

    //Objをアクティブにして再生開始
    m_this.active = true;

    return true;
  }

  /// <summary>
  /// リザルトの時にマップ中央の演出の再生が走るのでロック
  /// </summary>
  /// <param name="lk"></param>
  public static void SetLock(bool lk)
  {
    m_Lock = lk;
  }

  private void Awake()
  {
    m_PlayState = 0;
    m_FlameCnt = 0;
    m_Lock = false;

    /*exコンポーネント取得*/
    Transform text = null;
    text = transform.FindChild( "PoemFont" );
    if ( text != null )
    {
      m_Text = text.GetComponent< exSpriteFont >();
    }

    m_PoemParameter = ParamManager.GetPoemParam();

    // While inactive, Update does not run, so SetPlayPoem must activate the object to start the
    // sequence.
    gameObject.SetActiveRecursively( false );

    m_this = gameObject;
  }

  private void Update()
  {
    if( m_PlayState == 0 )
    {
      return;
    }

    //念の為
    if( m_PoemParam == null )
    {
      gameObject.SetActiveRecursively( false );
      m_PlayState = 0;
      return;
    }

    // Freezes the sequence at whatever state it is in without stopping a running animation.
    if( m_Lock )
    {
      return;
    }

    switch ( m_PlayState )
    {
      case 1:
        m_this.SetActiveRecursively( true );
        // Scale is reset to zero before PoemOpen plays.
        transform.localScale = Vector3.zero;
        animation.Play( "PoemOpen" );
        m_PlayState++;
        break;

      case 2:
        if( animation.isPlaying )
        {
          break;
        }
        // Counts seconds despite the name, and only after the open animation has finished. With
        // drawTime 3, the state advances on the first frame past 3 seconds.
        m_FlameCnt += Time.deltaTime;
        if( m_PoemParam.drawTime > 0 )
        {
          if( m_FlameCnt > m_PoemParam.drawTime )
          {
            m_PlayState++;
          }
        }
        else
        {
          if( m_FlameCnt > m_PoemParameter.publicDrawTime )
          {
            m_PlayState++;
          }
        }
        break;

      /// 終了
      case 3:
        animation.Play( "PoemClose" );
        m_PlayState++;
        break;

      /// アニメーション待ち
      case 4:
        if( animation.isPlaying )
        {
        }
        else if( m_PlayType == POEM_TYPE.PARTS_COMP_0 )
        {
          // The state is reset first because SetPlayPoem refuses to start while the state is
          // nonzero.
          m_PlayState = 0;
          SetPlayPoem( POEM_TYPE.PARTS_COMP_1 );
        }
        else
        {
          gameObject.SetActiveRecursively( false );
          m_PlayState = 0;
          break;
        }
        break;
    }
  }
}
