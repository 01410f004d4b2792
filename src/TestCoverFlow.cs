using UnityEngine;

/// <summary>
/// リストビューの使用テスト実施用
/// </summary>
public class TestCoverFlow : CoverFlowBase
{

  // Use this for initialization
  public override void Start()
  {
  }
	
  // Update is called once per frame
  public override void Update()
  {
  }
}
