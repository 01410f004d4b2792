/*
 * A list entry that finds its TextDiff, TextCap and TextBonus sprite-font children in Awake, which
 * runs when the entry is instantiated. Its setters write text into whichever of them exist and
 * skip any child that was not found.
 */
using UnityEngine;

/// <summary>
/// リストビューに組み込むテスト表示用
/// </summary>
public class StageListObj : ListObjBase
{
  private exSpriteFont m_FontDifficult;
  private exSpriteFont m_FontCapture;
  private exSpriteFont m_FontBonus;

  /// <summary>
  /// Does nothing if the TextDiff child was not found.
  /// </summary>
  public void SetDiffText( string str )
  {
    if( m_FontDifficult != null )
    {
      m_FontDifficult.text = str;
    }
  }

  public void SetCapText( string str )
  {
    if( m_FontCapture != null )
    {
      m_FontCapture.text = str;
    }
  }

  public void SetBonusText( string str )
  {
    if( m_FontBonus != null )
    {
      m_FontBonus.text = str;
    }
  }

  /// <summary>
  /// StageListView calls the setters right after Instantiate, so these lookups must already be done
  /// by then.
  /// </summary>
  private void Awake()
  {
    /*exコンポーネント取得*/
    Transform text = null;
    text = transform.FindChild( "TextDiff" );
    if( text != null )
    {
      m_FontDifficult = text.GetComponent< exSpriteFont >();
    }
    text = transform.FindChild( "TextCap" );
    if( text != null )
    {
      m_FontCapture = text.GetComponent< exSpriteFont >();
    }
    text = transform.FindChild( "TextBonus" );
    if( text != null )
    {
      m_FontBonus = text.GetComponent< exSpriteFont >();
    }
  }

  // Use this for initialization
  void Start()
  {
  }
	
  // Update is called once per frame
  void Update()
  {
  }
}
