/*
 * Fills a grid of TestListObj entries from a prefab under the inherited "list" transform when the
 * scene starts. Here the grid size comes from the scroll area divided by the cell pitch, and each
 * entry shows its number. Each frame, UpdateArticle reports the entry under the input point
 * through GetPushIndex. Scrolling itself comes from ListViewBase.
 */
using UnityEngine;

public class TestListView : ListViewBase<TestListObj>
{

  public TestListObj p_TestListObj;					//リストobjのprefab
  public Vector2 p_ListOffset = Vector2.zero;			//Viewのはじめのオフセット
  public Vector2 p_ListSize = Vector2.zero;			//一つあたりのリストの大きさ
  public Vector3 p_ListBlank = (Vector3)Vector2.zero;	//リストの余白

  private int m_PushIndex = -1;

  // Use this for initialization
  void Start()
  {
    exCollisionHelper col = null;
    Vector3 offset = Vector3.zero;

    // Pitch is the size plus twice the blank, truncated to a whole count. A width of 600 with size
    // 100 and blank 10 gives 5 columns.
    int elemX = (int)( p_ScrollWidth / ( p_ListSize.x + p_ListBlank.x * 2 ) );
    int elemY = (int)( p_ScrollHeight / ( p_ListSize.y + p_ListBlank.y * 2 ) );
    for ( int x = 0 ; x < elemX ; ++x )
    {
      for ( int y = 0 ; y < elemY ; ++y )
      {

        TestListObj obj =( TestListObj)Instantiate( p_TestListObj );
        if( obj != null )
        {

          ///Listの座標計算			
          offset.x = p_ListOffset.x;			//スクロールの影響を受けないリストの基本座標の設定
          offset.y = -p_ListOffset.y;

          offset += p_ListBlank;				//切れ目のない状態
          offset.x += p_ListSize.x * x + x * p_ListBlank.x * 2;	//一つ分のサイズ＋ブランクで一定間隔を開けるようにする（2はプラスマイナスの両方）
          // Same layout as StageListView: each step is the size plus two blanks, and y goes
          // downward.
          offset.y -= p_ListSize.y * y + y * p_ListBlank.y * 2;	//一つ分のサイズ＋ブランクで一定間隔を開けるようにする（2はプラスマイナスの両方）

          offset.z = -2;			//レイヤー位置の修正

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
          obj.name = "obj" + string.Format( "{0:00}", ( x + y * elemX ) );
          // 1-based row-major number, one more than the number in the object name.
          obj.g_Index = x + y * elemX + 1;
          obj.SetText( "" + obj.g_Index );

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

    // Needs the m_ClipObject found by InitAwake in Awake.
    m_ClipObject.UpdateClipInfo();	//見えている範囲の更新
    m_ClipObject.UpdateClipList();
  }

  //仮想関数を継承している場合ここで更新する。
  //UpdateView()よりも先に呼ばれる
  public override void UpdateArticle()
  {
    TestListObj obj = null;
    Vector3 posTemp = Vector3.zero;

    // Cleared every frame, so a hit is reported only on the frame it happens.
    m_PushIndex = -1;

    // Any touch phase counts, so a finger resting on an entry reports it every frame; the mouse
    // only counts on release.
    if ( Input.touchCount > 0 )
    {
      posTemp = Input.GetTouch( 0 ).position;
    }
    else if ( Input.GetMouseButtonUp( 0 ) )
    {
      posTemp = Input.mousePosition;
    }
    else
    {
      return;
    }

    GameObject hitObj = Common.RaycastNearObject( p_UICamera, posTemp, 1000.0f, "ListView", p_ScrollLayer.value );
    if ( hitObj != null )
    {
      obj = hitObj.GetComponent< TestListObj >();
      if( obj != null )
      {
        m_PushIndex = obj.g_Index;
        Debug.Log( "m_PushIndex " + m_PushIndex );
      }
    }
  }

  /// <summary>
  /// Rejects null; duplicates are allowed.
  /// </summary>
  public override bool AddList( TestListObj obj )
  {
    if( obj == null )
    {
      return false;
    }
    m_List.Add( obj );
    return true;
  }

  /// <summary>
  /// Returns false when the entry is not listed; otherwise it removes and destroys the first match.
  /// </summary>
  public override bool ReleaseList( TestListObj obj )
  {
    TestListObj listObj = null;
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
  /// Destroys each entry's GameObject and then empties the list.
  /// </summary>
  public override void ClearList()
  {
    foreach( TestListObj listObj in m_List )
    {
      Destroy( listObj.gameObject );
    }
    m_List.Clear();
  }

  /// <summary>
  /// -1 means no entry was hit this frame.
  /// </summary>
  public int GetPushIndex()
  {
    return m_PushIndex;
  }
}
