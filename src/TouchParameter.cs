using UnityEngine;

/// <summary>
/// One finger's slot for GUIController. GUIController hands it a new finger (SetFingerID, SetPhase,
/// SetPosition); Update then follows that finger through Input, raycasts through the GUI camera
/// with the layer mask and reports the name of the nearest hit object on the frame the finger
/// begins (IsStart), while it is held (IsMove) and on the frame it lifts (IsEnd). Each answer
/// stays the same until the next Update, so it can be asked any number of times in a frame.
/// </summary>
public class TouchParameter
{
	public enum UI_ACTION
	{
		START,
		MOVE,
		END,
	}

	/// <summary>
	/// NONE: nothing under the finger, or an object without Animation. TYPE_A: its Animation holds
	/// the touch clips (AnimName), so it follows the finger. TYPE_B: an Animation without them.
	/// </summary>
	public enum UI_KIND
	{
		NONE,
		TYPE_A,
		TYPE_B,
	}

	public enum ANIM_KIND
	{
		DEFAULT,
		START,
		MOVE,
		END,
	}

	// Clip names played by SetAnim, in ANIM_KIND order (GUIController's p_UI*Anim clips).
	static readonly string[] AnimName = { "UIDefaultAnim", "UIStartAnim", "UIMoveAnim", "UIEndAnim" };
	// Rayの長さ
	const float RayDistance = 1000.0f;

	Camera m_Camera;
	LayerMask m_LayerMask;

	// -1 = 空き
	int m_FingerID = -1;
	TouchPhase m_Phase = TouchPhase.Canceled;
	Vector2 m_Position = Vector2.zero;

	// Events of this frame.
	bool m_Start = false;
	bool m_Move = false;
	bool m_End = false;

	// Object under the finger and its name.
	GameObject m_Object = null;
	string m_Name = string.Empty;

	// Object last animated by this finger and the clip it plays.
	GameObject m_AnimObject = null;
	ANIM_KIND m_Anim = ANIM_KIND.DEFAULT;

	public TouchParameter( Camera camera, LayerMask layerMask )
	{
		m_Camera = camera;
		m_LayerMask = layerMask;
	}

	public void Update()
	{
		bool ended = m_End;
		m_Start = false;
		m_Move = false;
		m_End = false;
		if( m_FingerID == -1 ) return;

		// GUIController adds a finger only once: its later phases are read here.
		bool found = false;
		for( int i = 0; i < Input.touchCount; i++ )
		{
			Touch touch = Input.GetTouch( i );
			if( touch.fingerId == m_FingerID )
			{
				m_Phase = touch.phase;
				m_Position = touch.position;
				found = true;
				break;
			}
		}
		// The end was reported last frame: the slot is free again (a new Began of the same finger
		// starts over instead).
		if( ended && ( !found || m_Phase == TouchPhase.Ended || m_Phase == TouchPhase.Canceled ) )
		{
			Clear();
			return;
		}
		// A finger gone without an Ended counts as lifted where it was last seen.
		if( !found ) m_Phase = TouchPhase.Ended;

		// GUI object under the finger.
		GameObject obj = Common.RaycastNearObject( m_Camera, m_Position, RayDistance, string.Empty, m_LayerMask.value );
		// The finger left the object it animated: put that one back to rest.
		if( m_AnimObject != null && m_AnimObject != obj )
		{
			PlayClip( m_AnimObject, ANIM_KIND.DEFAULT );
			m_AnimObject = null;
		}
		m_Object = obj;
		m_Name = ( obj != null ) ? obj.name : string.Empty;

		if( m_Phase == TouchPhase.Began )
		{
			m_Start = true;
		}
		else if( m_Phase == TouchPhase.Moved || m_Phase == TouchPhase.Stationary )
		{
			m_Move = true;
		}
		else
		{
			m_End = true;
		}
	}

	// True on the frame the finger begins; buttonName = object under it ("" for none).
	public bool IsStart( ref string buttonName )
	{
		if( !m_Start ) return false;
		buttonName = m_Name;
		return true;
	}

	// True while the finger is held.
	public bool IsMove( ref string buttonName )
	{
		if( !m_Move ) return false;
		buttonName = m_Name;
		return true;
	}

	// True on the frame the finger lifts.
	public bool IsEnd( ref string buttonName )
	{
		if( !m_End ) return false;
		buttonName = m_Name;
		return true;
	}

	public void Clear()
	{
		m_FingerID = -1;
		m_Phase = TouchPhase.Canceled;
		m_Position = Vector2.zero;
		m_Start = false;
		m_Move = false;
		m_End = false;
		m_Object = null;
		m_Name = string.Empty;
		m_AnimObject = null;
		m_Anim = ANIM_KIND.DEFAULT;
	}

	public int GetFingerID()
	{
		return m_FingerID;
	}

	public void SetFingerID( int id )
	{
		m_FingerID = id;
	}

	public void SetPhase( TouchPhase phase )
	{
		m_Phase = phase;
	}

	public void SetPosition( Vector2 pos )
	{
		m_Position = pos;
	}

	public GameObject GetOject()
	{
		return m_Object;
	}

	public UI_KIND GetUIKind()
	{
		if( m_Object == null || m_Object.animation == null ) return UI_KIND.NONE;
		if( m_Object.animation[ AnimName[ (int)ANIM_KIND.START ] ] != null ) return UI_KIND.TYPE_A;
		return UI_KIND.TYPE_B;
	}

	// Whether the object under the finger takes touch animation of this kind.
	public bool CheckUIAnim( UI_KIND kind )
	{
		return kind != UI_KIND.NONE && m_Object != null && m_Object.animation != null;
	}

	// Plays the clip of anim on the object under the finger; the same clip is not restarted while
	// the finger stays on it.
	public void SetAnim( ANIM_KIND anim )
	{
		if( m_Object == null ) return;
		if( m_AnimObject == m_Object && m_Anim == anim ) return;
		PlayClip( m_Object, anim );
		m_AnimObject = m_Object;
		m_Anim = anim;
	}

	static void PlayClip( GameObject obj, ANIM_KIND anim )
	{
		Animation animation = obj.animation;
		string name = AnimName[ (int)anim ];
		if( animation != null && animation[ name ] != null )
		{
			animation.Play( name );
		}
	}
}
