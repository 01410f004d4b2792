/*
 * Drags a child "list" transform inside a "clip" window, gives it inertia after release, lets it
 * stretch past the edges with resistance and springs it back. Each frame Update calls the subclass
 * hook UpdateArticle first and UpdateView second, and LateUpdate then refreshes the clip.
 * UpdateView, TouchMove, GetAddSpeed and CullingPosition all read and write the list's
 * localPosition and m_ScrollSpeed. InitAwake must have run before the first Update, because every
 * scroll step dereferences m_ListObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListViewBase<Type> : MonoBehaviour
{
  public enum SCROLL_DIR
  {
    HORIZON,
    VERTICAL,
    ALL,
  }

  //ここには継承先の値ではなく、インスタンス生成前に渡したい値を書く。
  public Camera p_UICamera;               //カメラObj
  public LayerMask p_ScrollLayer;         //スクロールエリアLayer
  public float p_ScrollWidth;             //スクロール可能な幅
  public float p_ScrollHeight;            //スクロール可能な高さ
  /// <summary>
  /// Compared against the SCROLL_DIR values cast to int: 0 scrolls horizontally, 1 vertically, 2 on
  /// both axes.
  /// </summary>
  public int p_ScrollDir = (int)SCROLL_DIR.VERTICAL;    //縦にスクロールするか横にスクロールするか選ぶ。０で横、１で縦
  public float p_ScrollFriction = 0.7f;   //スクロール摩擦
  public float p_ScrollPullLength = 60.0f;  //スクロールのクリップの引っぱり限度距離
  public float p_ScrollPullFriction = 0.5f; //スクロール摩擦
  public float p_ScrollPullSpeed = 10.0f;   //引っぱった時の戻るスピード
  /// <summary>
  /// Set only when a press begins over the scroll area and cleared on release; while false,
  /// TouchMove ignores movement and UpdateView applies inertia instead.
  /// </summary>
  private bool m_TouchFlag;               //スクロールタッチしているか
  /// <summary>
  /// Becomes true once the touch has moved 8 screen units from where it started. It is cleared on
  /// release inside UpdateView, which runs after UpdateArticle, so a subclass can still read it on
  /// the release frame.
  /// </summary>
  private bool m_CancelFlag;              //画面がタッチしているか、タップしたかを判別するためのフラグ
  protected exSoftClip m_ClipObject;            //クリップのObj

  private Vector3 m_TouchStartPos = Vector3.zero;   //タッチ開始時のタッチポジション
  private Vector3 m_TouchParentPos = Vector3.zero;  //ひとつ前のフレームのタッチポジション
  private Vector3 m_ScrollSpeed = Vector3.zero;   //スクロールのスピード

  protected Transform m_ListObject;           //リストの実ポインタ
  public float m_ClipWidth;               //クリップの横幅
  public float m_ClipHeight;              //クリップの高さ
  protected List<Type> m_List = new List<Type>();   //リストしているオブジェクトを入れるところ。継承先固有の型に依存


  //仮想関数
  //継承先でこの関数を使う場合は上書きしてスーパークラスを実行してひとつTypeを指定します
  //例：public bool AddList( TestListObj obj ){ return AddList( obj );}//TestListObj       //リスト追加
  //➊が　Type　➋が　継承先固有の拡張クラス　　　ex/ListViewBaseクラスを継承して　
  //public class TestListView : ListViewBase<TestListObj>{　変更後、呼び出し部分をTestListObjにしました　}
  //
  public virtual void Awake()//継承先ではStartもしくはAwakeを呼ぶ。
  {
    // A subclass that overrides Awake must still reach InitAwake, or m_ListObject stays null and
    // UpdateView fails.
    InitAwake();
  }
  /// <summary>
  /// These defaults store nothing and report success; subclasses override them to fill m_List.
  /// </summary>
  public virtual bool AddList( Type obj ) { return true; }          //リスト追加
  public virtual bool ReleaseList( Type obj ) { return true; }      //リスト削除
  public virtual void ClearList() { }       //リストのクリア
  
  private void Update()
  {
    // Runs before UpdateView, so subclass input handling sees the list where it was before this
    // frame's scroll.
    UpdateArticle();
    UpdateView();
  }

  
  /// <summary>
  /// 初期化用
  /// </summary>
  public void InitAwake()
  {
    // Expects a child "clip" that holds an exSoftClip and has a "list" child under it; if "clip"
    // is missing, both references stay null.
    Transform objParent = transform.FindChild( "clip" );
    if( objParent != null )
    {
      m_ClipObject = objParent.GetComponent< exSoftClip >();
      if( m_ClipObject != null )
      {
        // The clip size sets the scroll bounds; without the component, the values set in the
        // inspector are kept.
        m_ClipWidth = m_ClipObject.width;
        m_ClipHeight = m_ClipObject.height;
      }
    }

    if( objParent != null )
    {
      m_ListObject = objParent.transform.FindChild( "list" );
    }
  }

  /// <summary>
  /// スクロールするか、単純にタッチしたのかのフラグを返す
  /// </summary>
  /// <returns></returns>
  public bool IsCancelFlag()
  {
    return m_CancelFlag;
  }

  /// <summary>
  /// 継承先ではこれを上書きして毎フレームリスト全体の通常更新させる
  /// </summary>
  public virtual void UpdateArticle() { }

  /// <summary>
  /// 余分な値を付加するかチェック
  /// </summary>
  /// <param name="touch"></param>
  /// <param name="speed"></param>
  private void GetAddSpeed( bool touch, ref Vector3 speed)
  {
    // Reports how far the list has been pulled past a scrolling edge, as a fraction of
    // p_ScrollPullLength. The resting range is x from -(p_ScrollWidth - m_ClipWidth) to 0 and y
    // from 0 to p_ScrollHeight - m_ClipHeight.
    bool flag = false;

    float pullLeft = 0.0f;                                        //左寄せのスクロール
    float pullRight = -( p_ScrollWidth - m_ClipWidth );           //右寄せのスクロール
    float pullTop = 0.0f;                           //上寄せのスクロール
    float pullBottom = p_ScrollHeight - m_ClipHeight;               //下寄せのスクロール

    float radiusX = 0.0f;
    float radiusY = 0.0f;

    //左
    if ( m_ListObject.localPosition.x > pullLeft )
    {
      if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON ||
           p_ScrollDir == (int)SCROLL_DIR.ALL )
      {
        flag = true;
        // Example: x = 30 with pull length 60 gives radiusX = -0.5, which becomes a speed of -5 at
        // pull speed 10, pushing the list back left.
        radiusX = - ( m_ListObject.localPosition.x - pullLeft ) / p_ScrollPullLength;
      }
    }
    //上
    if( m_ListObject.localPosition.y < pullTop )
    {
      if ( p_ScrollDir == (int)SCROLL_DIR.VERTICAL ||
           p_ScrollDir == (int)SCROLL_DIR.ALL )
      {
        flag = true;
        radiusY = - ( m_ListObject.localPosition.y - pullTop ) / p_ScrollPullLength;
      }
    }
    //右
    if( m_ListObject.localPosition.x < pullRight )
    {
      if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON ||
           p_ScrollDir == (int)SCROLL_DIR.ALL )
      {
        flag = true;
        // Example: width 500 and clip 300 give pullRight -200; x = -230 gives radiusX = 0.5, so
        // speed.x = 5 at pull speed 10.
        radiusX = ( pullRight - m_ListObject.localPosition.x ) / p_ScrollPullLength;
      }
    }
    //下
    if( m_ListObject.localPosition.y > pullBottom )
    {
      if (p_ScrollDir == (int)SCROLL_DIR.VERTICAL ||
           p_ScrollDir == (int)SCROLL_DIR.ALL )
      {
        flag = true;
        radiusY = ( pullBottom - m_ListObject.localPosition.y ) / p_ScrollPullLength;
      }
    }

    //余分な値が入っていたら足す
    if( flag )
    {
      //タッチしている時　
      if ( touch )
      {
        //減速スピードを0～100％の間で運用
        speed = speed * p_ScrollPullFriction;
      }
      else
      {
        //速度を徐々に低下させつつ位置調整
        speed.x = radiusX * p_ScrollPullSpeed;
        // Both axes are overwritten here, so an axis that is still inside its bounds gets speed 0
        // and loses any inertia it had.
        speed.y = radiusY * p_ScrollPullSpeed;
      }
    }

  }


  /// <summary>
  /// スクロール計算（毎フレーム）
  /// </summary>
  private void UpdateView()
  {
    // Stays Stationary when no input is read; in that case the function returns before any phase
    // handling.
    Vector3 posTemp = Vector3.zero;
    TouchPhase phase = TouchPhase.Stationary;

    //スクロールの減速
    m_ScrollSpeed = m_ScrollSpeed * p_ScrollFriction;

    ///タッチ解除時
    if ( !m_TouchFlag )
    {
      //スクロールのスピードを足す
      Vector3 pos = m_ListObject.localPosition;
      // A copy is passed so that the spring-back speed from GetAddSpeed does not replace the
      // stored inertia.
      Vector3 speed = m_ScrollSpeed;
      GetAddSpeed(false, ref speed);
      if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON )
      {
        pos.x += speed.x;
      }
      if ( p_ScrollDir == (int)SCROLL_DIR.VERTICAL )
      {
        pos.y += speed.y;
      }
      if ( p_ScrollDir == (int)SCROLL_DIR.ALL )
      {
        pos += speed;
      }
      m_ListObject.localPosition = pos;

      /*リストの位置調整。ついでにスクロールスピードをリセットする*/
      if( CullingPosition() )
      {
        m_ScrollSpeed = Vector3.zero;
      }
    }

    ///=============================
    ///タッチコントローラー取得 start
    if ( Input.touchCount > 0 )
    {
      // Touch 0 takes priority; the mouse branches emulate the touch phases for the editor.
      posTemp = Input.GetTouch( 0 ).position;
      phase = Input.GetTouch( 0 ).phase;
    }
    else if ( Input.GetMouseButtonDown( 0 ) )
    {
      phase = TouchPhase.Began;
      posTemp = Input.mousePosition;
    }
    else if ( Input.GetMouseButtonUp( 0 ) )
    {
      phase = TouchPhase.Ended;
      posTemp = Input.mousePosition;
    }
    else if ( Input.GetMouseButton( 0 ) )
    {
      phase = TouchPhase.Moved;
      posTemp = Input.mousePosition;
    }
    else
    {
      // Inertia has already been applied above, so the list keeps gliding with no input.
      return;
    }
    ///タッチコントローラー取得 end
    ///=============================

    /*タッチしたかどうかの状態*/
    if ( phase == TouchPhase.Began )
    {
      // A drag only starts if the press lands on the scroll area found by this raycast; otherwise
      // m_TouchFlag stays false and later movement is ignored.
      GameObject obj = Common.RaycastNearObject( p_UICamera, posTemp, 1000.0f, "ListViewScroll", p_ScrollLayer.value );
      if( obj != null )
      {
        // スクロールエリアをクリックした
        m_TouchFlag = true;
        m_CancelFlag = false;
        m_ScrollSpeed = Vector3.zero;
        m_TouchStartPos = posTemp;
        m_TouchParentPos = m_TouchStartPos;
      }
    }
    /*タッチ中のスクロールの処理*/
    if ( phase == TouchPhase.Stationary || phase == TouchPhase.Moved )
    {
      TouchMove( posTemp );
    }
    /*タッチ解除時*/
    if ( phase == TouchPhase.Canceled || phase == TouchPhase.Ended )
    {
      // The final movement is applied before the flags are cleared, so the release position still
      // scrolls the list.
      TouchMove( posTemp );
      m_TouchFlag = false;
      m_CancelFlag = false;
    }
  }


  /// <summary>
  /// スクロールの移動処理
  /// </summary>
  /// <param name="touchPos">今回タッチした座標</param>
  private void TouchMove( Vector3 touchPos )
  {
    //移動量を計算
    Vector3 velocity = touchPos - m_TouchParentPos;
    //画面の比率
    float rateResolution = Property.screen.y / Screen.height;

    // Returns before m_TouchParentPos is updated, so a press that began outside the area never
    // scrolls.
    if( !m_TouchFlag )
    {
      return;
    }

    /*スクロールかタップか判別*/
    if ( !m_CancelFlag )
    {
      float length = Vector3.Distance( m_TouchStartPos, touchPos );
      // Measured in raw screen units, before the resolution scaling below.
      if ( length >= 8.0f )
      {
        m_CancelFlag = true;
      }
      
    }

    // Without this, each frame would add the whole distance since the last recorded point again.
    m_TouchParentPos = touchPos;    //スクロールしている時のみ、今回のタッチ座標を保持する
    

    // Scales screen pixels into list units; for example, a 10-pixel drag with a ratio of 2 moves
    // the list 20.
    velocity.x = velocity.x * rateResolution;
    velocity.y = velocity.y * rateResolution;

    if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON )
    {
      velocity.y = 0;
    }
    if ( p_ScrollDir == (int)SCROLL_DIR.VERTICAL )
    {
      velocity.x = 0;
    }
    if ( p_ScrollDir == (int)SCROLL_DIR.ALL )
    {
    }
    
    //はみ出していた場合はスクロールを減速させる
    GetAddSpeed(true, ref velocity);

    m_ListObject.localPosition += velocity;     //スクロール
    // Builds up the drag velocity, which UpdateView turns into inertia after release.
    m_ScrollSpeed += velocity;                  //スクロールのスピードを保持する

    /*リストの位置調整。ついでにスクロールスピードをリセットする*/
    if( CullingPosition() )
    {
      m_ScrollSpeed = Vector3.zero;
    }
  }

  /// <summary>
  /// リストの位置をカリングする
  /// </summary>
  private bool CullingPosition()
  {
    // Returns true only when an axis had to be clamped; callers then zero the stored speed.
    bool flag = false;
    // Each edge below clamps only its own axis of this one copy.
    Vector3 pos = m_ListObject.localPosition;
    // An axis that does not scroll is not clamped, so unset bounds on it cannot move the list.
    bool moveX = p_ScrollDir != (int)SCROLL_DIR.VERTICAL;
    bool moveY = p_ScrollDir != (int)SCROLL_DIR.HORIZON;

    // The hard limits are the resting bounds widened by p_ScrollPullLength. With width 500, clip
    // 300 and pull 60, x is held between -260 and 60.
    float pullLeft = 0.0f + p_ScrollPullLength;                       //左寄せのスクロール
    float pullRight = -( p_ScrollWidth - m_ClipWidth + p_ScrollPullLength );    //右寄せのスクロール
    float pullTop = 0.0f - p_ScrollPullLength;                        //上寄せのスクロール
    float pullBottom = p_ScrollHeight - m_ClipHeight + p_ScrollPullLength;      //下寄せのスクロール

    if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON )
    {
    }
    if ( p_ScrollDir == (int)SCROLL_DIR.VERTICAL )
    {
    }
    if ( p_ScrollDir == (int)SCROLL_DIR.ALL )
    {
    }

    //左
    if ( moveX && m_ListObject.localPosition.x > pullLeft )
    {
      pos.x = pullLeft;
      flag = true;
    }
    //上
    if( moveY && m_ListObject.localPosition.y < pullTop )
    {
      pos.y = pullTop;
      flag = true;
    }
    //右
    if( moveX && m_ListObject.localPosition.x < pullRight )
    {
      pos.x = pullRight;
      flag = true;
    }
    //下
    if( moveY && m_ListObject.localPosition.y > pullBottom )
    {
      pos.y = pullBottom;
      flag = true;
    }

    if( flag )
    {
      m_ListObject.localPosition = pos;
      return true;
    }
    return false;
  }


  /// <summary>
  /// Position divided by the scrollable extent. Vertical gives 0 at the top and 1 at the bottom,
  /// horizontal gives 0 to -1, and both can leave that range while stretched. ALL returns 0. If the
  /// content size equals the clip size, the divisor is zero.
  /// </summary>
  public float GetScrollPer()
  {
    if( p_ScrollDir == (int)SCROLL_DIR.HORIZON )
    {
      return m_ListObject.localPosition.x / ( p_ScrollWidth - m_ClipWidth );
    }
    if( p_ScrollDir == (int)SCROLL_DIR.VERTICAL )
    {
      return m_ListObject.localPosition.y / ( p_ScrollHeight - m_ClipHeight );
    }

    return 0;
  }

  /// <summary>
  /// 見えてる範囲の更新処理
  /// </summary>
  private void LateUpdate()
  {
    // Runs after every Update has moved the list, so the clip uses the final positions for this
    // frame.
    if( m_ClipObject != null )
    {
      m_ClipObject.UpdateClipInfo();
      m_ClipObject.UpdateClipList();
    }
  }
}
