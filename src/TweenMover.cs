/*
 * Slides a list of objects into or out of view one after another. Awake records each object's
 * current position as its default. It also derives entry and exit positions shifted 600 along x,
 * then parks every object at the entry position. Play sets a state, and Update then starts one
 * object's iTween move every p_CallSpan seconds. After the last one starts, the component returns
 * to NONE on the following frame and turns the controller on.
 */
using UnityEngine;

public class TweenMover : MonoBehaviour {

public enum STATE{
	NONE = 0,
	DEFAULT,
	BRINGIN,
	DISMISS,
	NUM,
}

	public GameObject[] p_MoveObjList;
	public float p_CallSpan = 0.01f;	//Time:次のオブジェクトが動くまで
	public bool p_RightToLeft = true;	//BringIn始点位置の左右判定
	public string p_EndCallFunction = string.Empty;

	private bool m_Play;
	private STATE m_PlayState;
	private float m_EndTime;
	private float m_CallTime;
	private int m_CallCount;

	private Vector3[] m_ListObjPosDef;
	private Vector3[] m_ListObjPosToIn;
	private Vector3[] m_ListObjPosToOut;
	
	public const float MOVE_OFFSET_X = 600.0f;
	private const float END_TIME = 10.0f;
	
	public bool IsPlay()
	{
		// Stays true both while objects are still being started and during the short end wait.
		if(m_Play || m_PlayState != STATE.NONE){
			return true;
		}else{
			return false;
		}
	}

	public void Play(STATE iState)
	{
		m_Play = true;
		m_PlayState = iState;
		m_CallTime = 0;
		m_CallCount = 0;
	}
	
	void Awake()
	{
		if(p_MoveObjList.Length > 0)
		{
			// The inspector value is overridden so all starts spread over 0.5 s; for 4 objects
			// each gap is 0.125 s.
			p_CallSpan = 0.5f / (float)p_MoveObjList.Length;
			if(!Property.release) Debug.Log("p_CallSpan : " + p_CallSpan);
		}

		m_ListObjPosDef = new Vector3[p_MoveObjList.Length];
		m_ListObjPosToIn = new Vector3[p_MoveObjList.Length];
		m_ListObjPosToOut = new Vector3[p_MoveObjList.Length];

		m_Play = false;
		m_PlayState = STATE.NONE;
		m_CallTime = 0;
		m_CallCount = 0;
	
		ResetPos();
		SetBeforePos();

	}

	void Update()
	{
		if(m_PlayState == STATE.NONE){
			return;
		}
		if(!m_Play){
			m_CallTime += Time.deltaTime;
			if(m_CallTime > m_EndTime)
			{
				// Only an object named "Setup" finishing BRINGIN sets the player shot rect.
				if(m_PlayState == STATE.BRINGIN && gameObject.name == "Setup")
				{					
					GUIManager.SetPlayerShotRect();
				}

				m_PlayState = STATE.NONE;
				m_CallTime = 0;
				
				//入場アニメが終わってるので、行動ボタンを表示
				GUIManager.SetControllerActive(true);
			}
			return;
		}
		if(p_MoveObjList.Length <= 0){
			return;
		}
		m_CallTime += Time.deltaTime;
		if(m_CallTime < p_CallSpan){
			return;
		}
		m_CallTime = 0;
		// One more span passes after the last object starts. With 4 objects, starts come at spans
		// 1 to 4 and the fifth span ends playback.
		if(m_CallCount >= p_MoveObjList.Length){
			m_Play = false;
			m_EndTime = 0;
			return;
		}
		GameObject obj = p_MoveObjList[m_CallCount];
		if(obj != null){
			// Each state snaps to a start point with a zero-length MoveFrom, then tweens. BRINGIN
			// goes from entry to default over 0.5 s, and DISMISS goes from default to exit over
			// 1.5 s.
			switch(m_PlayState){
			case STATE.DEFAULT:
				iTween.MoveFrom(obj, m_ListObjPosDef[m_CallCount], 0);
				iTween.MoveTo(obj, m_ListObjPosDef[m_CallCount] , 1.0f);
				break;
			case STATE.BRINGIN:
				iTween.MoveFrom(obj, m_ListObjPosToIn[m_CallCount], 0.0f);
				iTween.MoveTo(obj, m_ListObjPosDef[m_CallCount], 0.5f);
				break;
				
			case STATE.DISMISS:
				iTween.MoveFrom(obj, m_ListObjPosDef[m_CallCount], 0.0f);
				iTween.MoveTo(obj, m_ListObjPosToOut[m_CallCount], 1.5f); 
				break;
			}
		}
		// Null slots still use up a span, so the spacing of the remaining objects stays the same.
		m_CallCount++;
	}
	
	
	public void SetBeforePos()
	{
		// Guards calls made before Awake has allocated the arrays.
		if(m_ListObjPosToIn == null){
			return;
		}
		for(int i = 0; i < p_MoveObjList.Length; ++i){
			if(p_MoveObjList[i] == null){
				continue;
			}
			p_MoveObjList[i].transform.position = m_ListObjPosToIn[i];
			iTween.Init(p_MoveObjList[i]);
			iTween.Stop(p_MoveObjList[i]);
		}
	}

	/// <summary>
	/// Takes the current positions as the new defaults, so calling it while objects are displaced
	/// shifts them.
	/// </summary>
	public void ResetPos()
	{
		for(int i = 0; i < p_MoveObjList.Length; ++i){
			if(p_MoveObjList[i] == null){
				continue;
			}
			m_ListObjPosDef[i] = p_MoveObjList[i].transform.position;
			// With p_RightToLeft true and x 100, entry is 700 and exit is -500; false mirrors
			// both.
			m_ListObjPosToIn[i] = p_MoveObjList[i].transform.position + Vector3.right * MOVE_OFFSET_X * (p_RightToLeft ? 1 : -1);
			m_ListObjPosToOut[i] = p_MoveObjList[i].transform.position + Vector3.right * MOVE_OFFSET_X * (p_RightToLeft ? -1 : 1);
			p_MoveObjList[i].transform.position = m_ListObjPosToIn[i];
			iTween.Init(p_MoveObjList[i]);
			iTween.Stop(p_MoveObjList[i]);
			if(!Property.release) Debug.Log(p_MoveObjList[i].name + "[Def] : " + m_ListObjPosDef[i] + " -> " +m_ListObjPosToIn[i]);
		}
	}
}
