using UnityEngine;
using System.Collections.Generic;

public class CoverFlowManager : MonoBehaviour
{
	// Cover flow pos.
	public float m_CoverFlowPosition = 0.0f;
	// Cover flow size.
	public float m_CoverFlowSize = 0.0f;
	// Cover flow spacing.
	public float m_CoverFlowBlank = 0.0f;
	// Item list.
	private GameObject m_ListObject = null;
	// Black panel.
	private GameObject m_CmnBlackPanel = null;

	// Cover flow object list.
	private List<TestCoverFlow> m_CoverFlowList = new List<TestCoverFlow>();
	// Cover flow width.
	private float m_WidthLength = 0.0f;
	// Cover textures.
	private Texture2D[] m_CoverTex = null;

	// Touch push index.
	private int m_PushIndex = -1;
	// Touch click index.
	private int m_ClickIndex = -1;
	// Touch press index.
	private int m_PressIndex = -1;

	// True:Touch now.
	private bool m_TouchFlag = false;
	// True:Cancel it becauses much movement.
	private bool m_CancelFlag = false;
	
	// Prefab cover flow.
	public TestCoverFlow p_CoverFlowBase = null;
	// Cover flow count.
	public int p_CoverFlowLength = 20;
	// Cover flow max.
	private int p_CoverFlowMax = 10;
	// Cover flow width.
	private float p_CoverFlowWidth = 400.0f;

	// Flick friction.
	public float p_ScrollFriction = 0.7f;
	// Flick power.
	public float p_ScrollPower = 8.0f;

	// Touch pos.
	private Vector3 m_TouchStartPos = Vector3.zero;
	// Last touch pos.
	private Vector3 m_TouchParentPos = Vector3.zero;
	// Scroll speed.
	private Vector3 m_ScrollSpeed = Vector3.zero;
	
	// Cover flow offset.
	public Vector3 p_CoverFlowOffset = Vector3.zero;
	// Cover flow z pos.
	public float p_CoverFlowZ = 10.0f;
	
	// Touch start pos;
	private Vector3 m_StPos = Vector3.zero;
	// Touch end pos;
	private Vector3 m_EdPos = Vector3.zero;
	// Tap magnitude.
	public float p_TapMagnitude = 30.0f;

	// Cover flow load directory.
	public string p_CoverImgPath = string.Empty;
	
	// Set current index.
	public void SetCurrentIndexToPos( int index )
	{
		// A position of 0 shows item 0. Each later item is one spacing further to the left.
		// Example: spacing 100 and index 3 give -300.
		m_CoverFlowPosition = -( m_CoverFlowBlank * index );
	}
	// Get scroll speed.
	public Vector3 GetScrollSpeed()
	{
		return m_ScrollSpeed;
	}
	// Return touch status.
	public bool IsTouch()
	{
		return m_TouchFlag;
	}
	// Return press index.
	public int GetPressIndex()
	{
		return m_PressIndex;
	}
	// Resete index.
	void ResetIndex()
	{
		// click
		m_ClickIndex = -1;
		// press
		m_PressIndex = -1;
		// true touch on
		m_TouchFlag = true;
		// flag reset
		m_CancelFlag = false;
		// flick reset
		m_ScrollSpeed = Vector3.zero;
		// touch point reset
		m_TouchStartPos = Vector3.zero;
		// touch position reset
		m_TouchParentPos = Vector3.zero;
		// touch st point
		m_StPos = Vector3.zero;
		// touch end point
		m_EdPos = Vector3.zero;
	}

	// Use this for initialization
	void Awake ()
	{
		Transform tr = null;
		TestCoverFlow val = null;
		
		// size  = width / max
		m_CoverFlowSize = p_CoverFlowWidth / p_CoverFlowMax;
		// width.length = blank * count
		m_WidthLength = m_CoverFlowBlank * (p_CoverFlowLength - 1);
		
		tr = transform.FindChild( "CmnBlackPanel" );
        if( tr != null ) m_CmnBlackPanel = tr.gameObject;
		
        // Item object
        m_ListObject =  transform.FindChild("list").gameObject;
		m_ListObject.transform.localPosition = p_CoverFlowOffset;
		
		m_CoverTex = new Texture2D[p_CoverFlowLength];
		// makes cover flow object.
	    for( int i = 0; i < p_CoverFlowLength; i++ )
		{
			m_CoverTex[i] = null;
			val = (TestCoverFlow)Instantiate( p_CoverFlowBase );
	        if( val != null )
	        {
	        	val.transform.parent = m_ListObject.transform;
                val.transform.position = Vector3.zero;
	            val.transform.localPosition = new Vector3( i * m_CoverFlowBlank, 0.0f, 0.0f );
				
				// Set name to object.
				val.name = val.name.Replace( "(Clone)", string.Format( "{0:D2}", i ) );
	            // Init index.
	            val.Init( i );
	            // Store the objects.
	            m_CoverFlowList.Add( val );
	        }
		}

		// BlackPanel
        SetBlackPanel( false );
		// Load Cover texture.
		LoadCoverTex(0);
		// The item textures are loaded and the carousel is laid out once here, before the first
		// Update runs.
		Apply();
	}

	// Update cover flow position.
	void Apply()
	{
		CoverFlowBase val = null;
		float size = 0;
		float pos = 0.0f;
		int currentIndex = 0;
		Vector3 localPos = Vector3.zero;
		Quaternion get = Quaternion.identity;
		Quaternion set = Quaternion.identity;
		
		m_ListObject.transform.position = 
			new Vector3( m_CoverFlowPosition + p_CoverFlowOffset.x, p_CoverFlowOffset.y, p_CoverFlowOffset.z );
		// Example: spacing 100 and position -260 give index 2. Because -260 is more than half a
		// spacing past -200, the centred item becomes 3.
		currentIndex = (int)(Mathf.Abs(m_CoverFlowPosition) / m_CoverFlowBlank);
		// culling
		if( -m_CoverFlowBlank * currentIndex + ( -m_CoverFlowBlank / 2.0f ) > m_CoverFlowPosition )
		{
			m_PushIndex = currentIndex + 1;
		}
		else
		{
			m_PushIndex = currentIndex;
		}
		if( m_PushIndex < 0 )
		{
			m_PushIndex = 0;
		}
		if( m_PushIndex >= p_CoverFlowLength )
		{
			m_PushIndex = p_CoverFlowLength - 1;
		}
		
		// set first position
		for( int i = 0; i < m_CoverFlowList.Count; i++ )
		{
			val = m_CoverFlowList[i];
	        if( val != null )
	        {
				// offset addition
				pos = i * m_CoverFlowBlank + m_CoverFlowPosition;
				// Size is the centre size divided by the distance from the centre, capped at 1.
				// Example: centre size 40 at distance 80 gives 0.5. At exactly 0 the division
				// gives infinity, which the cap brings back to 1.
				size = m_CoverFlowSize / Mathf.Abs( pos );
				if( size > 1.0f ) size = 1.0f;
				
				// set local pos
            	localPos.x = i * m_CoverFlowBlank;
				// Items further from the centre are pushed back by up to p_CoverFlowZ.
				localPos.z = p_CoverFlowZ * ( 1.0f - size );
            	val.transform.LookAt ( transform );
				// rotate
				get = Quaternion.Euler(-val.transform.eulerAngles.x, 0, 0);
				if( pos < 0.0f ) 
				{
					set = Quaternion.Euler( 0.0f, -80f, 0.0f );
				}
				else
				{
					set = Quaternion.Euler( 0.0f, 80f, 0.0f );
				}
				
				// position set
				val.transform.localPosition = localPos;
				// rotate
				val.transform.rotation = Quaternion.Lerp( set, get, size );
	        }
		}
	}

	// Update is called once per frame
	void Update ()
	{
		TestCoverFlow val = null;
		Vector3 tPos = Vector3.zero;
		TouchPhase touchPhase = TouchPhase.Stationary;
		
		// reset press index
		m_PressIndex = -1;

		// flick postion
		m_ScrollSpeed *= p_ScrollFriction;

		// touch off
		if( m_TouchFlag == false )
		{
			// Friction is applied above, so the flick speed decays by p_ScrollFriction every
			// frame. The touch flag is false here, so GetAddSpeed leaves the speed unchanged.
			Vector3 speed = m_ScrollSpeed;
			// flick addition
			GetAddSpeed( false, ref speed );
			
			// Get distence position
			float sub = Mathf.Abs( m_CoverFlowPosition % m_CoverFlowBlank );
			// Move center position
			if( speed.magnitude < 10.0f && sub < m_CoverFlowBlank * 0.95f && sub > m_CoverFlowBlank * 0.05f )
			{
				if( sub > m_CoverFlowBlank / 2.0f )
				{
					speed.x += -p_ScrollPower;
				}
				else
				{
					speed.x += p_ScrollPower;
				}
			}
			
			// add push
			m_CoverFlowPosition += speed.x;
			// culling
			if( CullingPosition() )
			{
				m_ScrollSpeed = Vector3.zero;
			}
		}
			
		// Constant update
		Apply();

		// check screen touch
		if (Input.touchCount > 0)
		{
			// Touch input comes before the mouse. The mouse path gives editor and desktop testing
			// the same Began, Moved and Ended phases.
			touchPhase = Input.GetTouch( 0 ).phase;
			tPos = Input.GetTouch( 0 ).position;
		}
		// check screen tap?
		else if( Input.GetMouseButtonDown( 0 ) )
		{
			touchPhase = TouchPhase.Began;
			tPos = Input.mousePosition;
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			touchPhase = TouchPhase.Ended;
			tPos = Input.mousePosition;
		}
		else if( Input.GetMouseButton( 0 ) )
		{
			touchPhase = TouchPhase.Moved;
			tPos = Input.mousePosition;
		}
		else return;
		
		// magnitude distence calc.
		if( touchPhase == TouchPhase.Began )
		{
			m_StPos = tPos;
			m_EdPos = m_StPos;
		}
		if( touchPhase == TouchPhase.Ended )
		{
			m_EdPos = tPos;
		}

		// push
		if( touchPhase == TouchPhase.Began )	// true push screen
		{
			// raycast
			GameObject obj = Common.RaycastNearObject
				( gameObject.camera, tPos, 1000.0f, string.Empty, gameObject.camera.cullingMask );
			if( obj != null )
			{
				val = obj.GetComponent<TestCoverFlow>();
				if( val != null )
				{
			   		// magnitude length
			   		if( ( m_EdPos - m_StPos ).sqrMagnitude < p_TapMagnitude )
			   		{
						m_ClickIndex = val.GetIndex();
					}
				}
			
				// Dragging starts only when the raycast hits something. A touch that starts on
				// empty space never scrolls.
				m_TouchFlag = true;
				m_CancelFlag = false;
				m_ScrollSpeed = Vector3.zero; 
				m_TouchStartPos = tPos;
				m_TouchParentPos = m_TouchStartPos;
			}
		}
		
		// 押し続けている
		if( touchPhase == TouchPhase.Moved || 
			// マウスのボタン対策
			touchPhase == TouchPhase.Stationary )
		{
			TouchMove( tPos );
		}
		
		// タップ離した
		if( touchPhase == TouchPhase.Ended ||
			// マウスのボタン対策
			touchPhase == TouchPhase.Canceled )
		{
			TouchMove( tPos );
			// A tap counts only if the finger stayed within 8 pixels and the item under the finger
			// is also the centred item.
			if( m_TouchFlag && m_CancelFlag == false )
			{
				val = GetCurrent();
		   		// コンポーネント有り・同じインデックス
		   		if( val != null && val.GetIndex() == m_PushIndex && m_ClickIndex == m_PushIndex )
		   		{
		   			m_PressIndex = m_ClickIndex;
				}
			}
	   		
			// どうしても原点に戻して終了したい場合
			if( m_CancelFlag )
			{
				ResetIndex();
			}
			
			// toutch off
			m_TouchFlag = false;
			m_CancelFlag = false;
		}
	}
	
	void TouchMove( Vector3 touchPos )
	{
		Vector3 speed = touchPos - m_TouchParentPos;
			
		// scale
		float rate = Property.screen.y / Screen.height;
		// end push
		if( m_TouchFlag == false ) return;		
		// mouse magnitude
		if( m_CancelFlag == false )
		{
			// z・y軸補正
			m_TouchStartPos.y = 0.0f;	m_TouchStartPos.z = 0.0f;
			touchPos.y = 0.0f; 			touchPos.z = 0.0f;
			float distance = Vector3.Distance( m_TouchStartPos, touchPos );
			// Only horizontal movement counts. Once it reaches 8 pixels, the touch becomes a drag
			// and can no longer be a tap.
			if( distance >= 8.0f )
			{
				m_CancelFlag = true;
			}
		}
		// set last drag pos.
		m_TouchParentPos = touchPos;

		// correction
		speed.x = speed.x * rate;
		speed.y = 0.0f;
		speed.z = 0.0f;
		
		// flick addition
		GetAddSpeed( true, ref speed );
			
		// add
		m_CoverFlowPosition += speed.x;
		// add flick push
		m_ScrollSpeed += speed;
		// culling
		if( CullingPosition() )
		{
			m_ScrollSpeed = Vector3.zero;
		}
	}
	
	// add flick push
	void GetAddSpeed( bool touch, ref Vector3 speed )
	{
		// touch on
		if( touch )
		{
			// Drag deltas are damped before they move the position and add to the flick momentum.
			speed *= p_ScrollFriction;
		}
	}
	
	bool CullingPosition()
	{
		bool flag = false;
		Vector3 pos = Vector3.zero;
		float xMin = -m_WidthLength;
		float xMax = 0;
		
		pos.x = m_CoverFlowPosition;
		if( m_CoverFlowPosition < xMin ) { pos.x = xMin; flag = true; }
		if( m_CoverFlowPosition > xMax ) { pos.x = xMax; flag = true; }
		if( flag )
		{
			m_CoverFlowPosition = pos.x;
			return true;
		}
		return false;
	}
	
	public TestCoverFlow GetCurrent()
	{
		for( int i = 0; i < m_CoverFlowList.Count; i++ )
		{
			if( m_CoverFlowList[i].GetIndex() == m_PushIndex )
			{
				return m_CoverFlowList[i];
			}
		}
		return null;
	}
	
	// get percent
	public float GetScrollPer()
	{
		// This gives 0 at the first item and 1 at the last. A single item makes the width 0, so
		// the result is NaN.
		return Mathf.Abs( m_CoverFlowPosition / m_WidthLength );
	}
	
	// load cover texture (rating level)
	public void LoadCoverTex( int level )
	{
		for( int i = 0; i < p_CoverFlowLength; i++ )
		{
			GameObject obj = m_CoverFlowList[i].gameObject;
	        if( obj != null )
	        {
				// Load cover file.
				Texture2D tex = (Texture2D)Resources.Load( p_CoverImgPath + string.Format( "{0:D2}", i + 1 ), typeof( Texture2D ) );
				if( tex != null )
				{	
					obj.renderer.material.mainTexture = tex;
					tex = null;
				}
	        }
		}
	}
	
	// delete cover texture
	public void ClearCoverTex()
	{
	}
	
	// BlackPanel ON/OFF
	public void SetBlackPanel( bool act )
	{
	    if( null != m_CmnBlackPanel )
	    {
	    	m_CmnBlackPanel.SetActiveRecursively (act);
	    }
	}
}
