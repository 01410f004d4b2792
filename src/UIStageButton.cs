/*
 * Shows a stage number and lays out star sprites in a row as children of this object.
 */
using UnityEngine;

public class UIStageButton : MonoBehaviour {
		
	public exSpriteFont StageNumber;
	public GameObject StarPrefab;
	public Vector3 StarFirsrtPosition;
	public float StarDeltaX;
	
	// Use this for initialization
	void Start () {
		//デバッグ用　本来は、外部からのゲームデータを元にする
		SetStage(10,3);
	}
	
	public void SetStage(int iStageNumber)
	{
		StageNumber.text = iStageNumber.ToString();
	}
	
	public void SetStage(int iStageNumber, int StarCount)
	{
		StageNumber.text = iStageNumber.ToString();
		// Each call adds stars without removing earlier ones; a count of zero or less adds none.
		// With StarDeltaX 20 the stars sit at x offsets 0, 20, 40.
		for (int i = 0; i < StarCount; i++)
		{
			GameObject star = (GameObject) Instantiate(StarPrefab); //uGUIでは、star.transform.parent = this.transform;にするとレイアウトがくずれる
			// Each star draws with this button's render camera.
			star.GetComponent<exSprite>().renderCamera = GetComponent<exSprite>().renderCamera;
			star.transform.parent = transform;
			star.transform.localPosition = StarFirsrtPosition + Vector3.right * StarDeltaX * i;
		}
	}
}
