/*
 * Builds a grid of StageListObj entries from a prefab under the inherited "list" transform when
 * the scene starts, labels each one and records it in m_List. Each frame, UpdateArticle checks
 * whether a press was released over a visible entry without moving far and exposes that entry's
 * Index through GetPushIndex for that frame only. Scrolling, inertia and clamping come from
 * ListViewBase.
 */
using UnityEngine;

/// <summary>
/// リストビュースクロールイベントテスト用３
/// </summary>
public class StageListView : ListViewBase<StageListObj>
{
  public StageListObj p_StageListObj;						//リストobjのprefab
  public Vector2 p_ListOffset = Vector2.zero;			//Viewのはじめのオフセット
  public Vector2 p_ListSize = Vector2.zero;				//一つあたりのリストの大きさ
  public Vector3 p_ListBlank = (Vector3)Vector2.zero;		//リストの余白
  /// <summary>
  /// x is the number of columns and y the number of rows; both are truncated to int.
  /// </summary>
  public Vector2 p_ScrollElem = Vector2.zero;				//リストの生成量

  public float p_TapMagnitude = 30.0f;            //タッチした時に離したと認識する距離

  /// <summary>
  /// Reset to -1 at the start of every UpdateArticle, so a valid index lasts only for the release
  /// frame.
  /// </summary>
  private int m_PushIndex = -1;                   //タップした時におされたインデックス保持
  private float m_PressTime;                      //たっぷしてからの時間
  private Vector3 m_StPos;                        //ビュー上で指をおいた座標
  private Vector3 m_EdPos;                        //ビュー上で指を離した座標

  // Use this for initialization
  void Start()
  {
    m_PressTime = 0.0f;                        //時間の初期化
    m_StPos = Vector3.zero;
    m_EdPos = Vector3.zero;

    exCollisionHelper col = null;
    Vector3 offset = Vector3.zero;

    int elemX = (int)p_ScrollElem.x;
    int elemY = (int)p_ScrollElem.y;
    for ( int x = 0 ; x < elemX ; ++x )
    {
      for ( int y = 0 ; y < elemY ; ++y )
      {
        // The break only leaves the row loop, so a missing prefab is logged once per column.
        if( p_StageListObj == null )
        {
          Debug.Log( "ListObj is Null !" );
          break;
        }
        StageListObj obj =( StageListObj)Instantiate( p_StageListObj );
        if( obj != null )
        {
          ///座標計算		
          offset.x = p_ListOffset.x;
          // y goes downward, so offsets are negated.
          offset.y = -p_ListOffset.y;

          //はじめの位置
          offset += p_ListBlank;
          //サイズ計算
          offset.x += p_ListSize.x * x + x * p_ListBlank.x * 2;
          // Each step is the size plus twice the blank. Example: offset (10,20), blank (5,5), size
          // (100,50) puts column 1, row 2 at x 125 and y -135.
          offset.y -= p_ListSize.y * y + y * p_ListBlank.y * 2;

          //レイヤー位置の修正
          offset.z = -2;

          //スクロール方向が横か縦か
          if ( p_ScrollDir == (int)SCROLL_DIR.HORIZON )
          {
          }
          if ( p_ScrollDir == (int)SCROLL_DIR.VERTICAL )
          {
          }
          if ( p_ScrollDir == (int)SCROLL_DIR.ALL )
          {
          }

          /**リストの位置、当たり判定情報の更新**/
          obj.transform.parent = m_ListObject;//list
          obj.transform.localPosition = offset;
          // Numbered row-major from 0 and zero-padded, e.g. "obj07"; Index is the same number plus
          // 1.
          obj.name = "obj" + string.Format( "{0:00}", ( x + y * elemX ) );
          obj.Index = x + y * elemX + 1;
          obj.SetDiffText( string.Format( GameStrings.GetString( "UI_STGSLCT_LV" ), obj.Index ) );
          obj.SetCapText( string.Format( GameStrings.GetString( "UI_PERSENT" ), obj.Index * 4 ) );
          // Both texts show Index times 4, so entry 3 shows 12 in each.
          obj.SetBonusText( string.Format( GameStrings.GetString( "UI_PERSENT" ), obj.Index * 4 ) );

          col = obj.GetComponent< exCollisionHelper >();
          if( col != null )
          {
            col.UpdateCollider();		//手動で見えてる範囲の再描画
          }
          /******************************/
          AddList( obj );

        }
      }

    }

    // Refreshed once after all entries exist. This needs the m_ClipObject found by InitAwake in
    // Awake, which runs before Start.
    m_ClipObject.UpdateClipInfo();	//見えている範囲の更新
    m_ClipObject.UpdateClipList();
  }

  /// <summary>
  /// タッチ検知
  /// </summary>
  public override void UpdateArticle()
  {
    StageListObj obj = null;
    Vector3 posTemp = Vector3.zero;
    TouchPhase phase = TouchPhase.Stationary;

    m_PushIndex = -1;

    /*タッチコントローラー取得*/
    if ( Input.touchCount > 0 )
    {
      posTemp = Input.GetTouch( 0 ).position;
      phase = Input.GetTouch( 0 ).phase;

      //タイマーを進める
      if ( m_PressTime == 0 )
      {
        m_PressTime = Time.time;
      }
    }
    else if ( Input.GetMouseButtonDown( 0 ) )
    {
      phase = TouchPhase.Began;
      posTemp = Input.mousePosition;

      //タイマーを進める
      if ( m_PressTime == 0 )
      {
        m_PressTime = Time.time;
      }
    }
    else if ( Input.GetMouseButtonUp( 0 ) )
    {
      phase = TouchPhase.Ended;
      posTemp = Input.mousePosition;
    }
    else
    {
      ///長押しのタイマーリセット
      m_PressTime = 0;
      return;
    }

    if ( phase == TouchPhase.Began )
    {
      // Start and end are set to the same point, so a release with no recorded Began compares
      // against the last press.
      m_StPos = posTemp;
      m_EdPos = m_StPos;
    }

    if ( phase == TouchPhase.Ended )
    {
      m_EdPos = posTemp;
    }

    // Checks entries with a different string argument than the one the base class uses for the
    // scroll area.
    GameObject hitObj = Common.RaycastNearObject( p_UICamera, posTemp, 1000.0f, "ListView", p_ScrollLayer.value );
    if ( hitObj != null )
    {
      obj = hitObj.GetComponent< StageListObj >();
      ///タップ取得
      if ( obj != null && ( obj.renderer.enabled ) && phase == TouchPhase.Ended )
      {
        // A drift under p_TapMagnitude pixels between press and release still counts as a tap.
        if ( ( m_EdPos - m_StPos ).magnitude < p_TapMagnitude )
        {
          m_PushIndex = obj.Index;
        }
      }
    }
  }

  /// <summary>
  /// Rejects null; the same entry can be added more than once.
  /// </summary>
  public override bool AddList( StageListObj obj )
  {
    if( obj == null )
    {
      return false;
    }
    m_List.Add( obj );
    return true;
  }

  /// <summary>
  /// Returns false if the entry is not in the list; otherwise it removes the first match and
  /// destroys its GameObject.
  /// </summary>
  public override bool ReleaseList( StageListObj obj )
  {
    StageListObj listObj = null;
    int num = m_List.IndexOf( obj );
    if( num < 0 )
    {
      return false;
    }
    listObj = m_List[num];
    if( listObj != null )
    {
      m_List.Remove( listObj );
      Destroy( listObj.gameObject );
      listObj = null;
    }
    return true;
  }

  /// <summary>
  /// Destroys every entry's GameObject, which Unity carries out at the end of the frame, then
  /// empties the list.
  /// </summary>
  public override void ClearList()
  {
    foreach( StageListObj listObj in m_List )
    {
      Destroy( listObj.gameObject );
    }
    m_List.Clear();
  }

  /// <summary>
  /// タップした時のInstance番号
  /// </summary>
  /// <returns></returns>
  public int GetPushIndex()
  {
    return m_PushIndex;
  }
}
