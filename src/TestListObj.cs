/*
 * A list entry that finds its "Text" child in Awake and writes into it through SetText; g_Index
 * holds the number assigned by TestListView.
 */
using UnityEngine;

/// <summary>
/// リストビューに組み込むテスト表示用
/// </summary>
public class TestListObj : MonoBehaviour
{
  private exSpriteFont m_SpriteFont;
  /// <summary>
  /// Stays -1 until TestListView assigns it a 1-based number.
  /// </summary>
  public int g_Index = -1;

  private void Awake()
  {
    /*exコンポーネント取得*/
    Transform find = null;
    find = transform.FindChild( "Text" );

    if( find != null )
    {
      m_SpriteFont = find.GetComponent< exSpriteFont >();
    }

  }

  public void SetText( string str )
  {
    if( m_SpriteFont != null )
    {
      m_SpriteFont.text = str;
    }
  }

}
