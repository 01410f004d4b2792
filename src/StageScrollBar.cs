/*
 * Moves a marker along this sprite to show how far a linked list or cover flow has scrolled. Start
 * caches the sprite's height or width, depending on p_ScrollType. Update reads GetScrollPer from
 * p_ListView (or from p_CoverView if no list is set), clamps it to p_MinScrollPer..p_MaxScrollPer
 * and places p_ScrollPoint at that fraction of the cached size.
 */
using UnityEngine;

/// <summary>
/// 手抜き
/// </summary>
public class StageScrollBar : MonoBehaviour
{
  public enum ScrollType
  {
    VERTICAL,	  //縦
    HRIZONTAL,	//横
    /// <summary>
    /// Counts the kinds and is not handled by either switch.
    /// </summary>
    NUM,	      //種類の数
  }

  public StageScrollBar.ScrollType p_ScrollType;

  public StageListView p_ListView;	  //接続するリスト

  public CoverFlowManager p_CoverView; //接続するカバーフロー

  public GameObject p_ScrollPoint;	  //スクロールポイント

  public float p_MinScrollPer = 0.0f;	//スクロールの割合
  public float p_MaxScrollPer = 1.0f;	//スクロールの割合

  private exSprite m_ScrollBar;         //スクロールのバーの大きさ保存用
  private float m_BarSizeMax;           //↑の最大縦幅

  // Use this for initialization
  void Start()
  {
    m_ScrollBar = null;
    m_BarSizeMax = 0.0f;

    // These checks only log in non-release builds; Update then skips silently while anything is
    // missing.
    if( p_ListView == null && p_CoverView == null && Property.release == false)
    {
      Debug.LogError( "p_ListView and p_CoverView !" );
    }

    if( p_ScrollPoint == null && Property.release == false)
    {
      Debug.LogError( "p_ScrollPoint !" );
    }

    exSprite sp = null;
    sp = gameObject.GetComponent< exSprite >();
    if( sp != null )
    {
      m_ScrollBar = sp;
      switch( p_ScrollType )
      {
        case ScrollType.VERTICAL:
          m_BarSizeMax = m_ScrollBar.height;
          break;

        case ScrollType.HRIZONTAL:
          m_BarSizeMax = m_ScrollBar.width;
          break;
      }
    }
  }
	
  // Update is called once per frame
  void Update()
  {
    if ( ( p_ListView == null && p_CoverView == null ) || ( p_ScrollPoint == null || m_ScrollBar == null ) )
    {
      return;
    }

    float scroll = 0;
    // Starts as (0,0,-1), so the axis that is not set stays 0 and z stays -1.
    Vector3 pos = Vector3.back;
    float length = 0;

    if( p_ListView != null )
    {
      scroll = p_ListView.GetScrollPer();
    }
    else if( p_CoverView != null )
    {
      scroll = p_CoverView.GetScrollPer();
    }
    // A ratio of exactly zero leaves the marker where it last was.
    if ( scroll == 0 )
    {
      return;
    }
    if ( scroll < p_MinScrollPer )
    {
      scroll = p_MinScrollPer;
    }
    if ( scroll > p_MaxScrollPer)
    {
      scroll = p_MaxScrollPer;
    }

    //スクロールの割合を距離にする
    length = m_BarSizeMax * scroll;
    //移動する方向指定
    switch( p_ScrollType )
    {
      case ScrollType.VERTICAL:
        pos.y = length;
        break;

      case ScrollType.HRIZONTAL:
        pos.x = length;
        break;
    }

    p_ScrollPoint.transform.localPosition = pos;
  }
}
