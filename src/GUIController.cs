/*
 * Sorts touch input into two fixed TouchParameter slots and turns each slot's start, move and end
 * states into UI animations and button-name queries. Each unlocked frame, Update records swipe end
 * points from the first touch, gives free slots to new finger IDs, then updates every slot and
 * plays the matching animation. The IsButton queries read the same slots, so they reflect the
 * state from this frame's Update. SetActive(false) stops all of this and empties the slots until
 * SetActive(true) is called.
 */
using UnityEngine;

public class GUIController : MonoBehaviour
{
	/// <summary>
	/// Size of the slot pool; a third finger held at once finds no free slot and is dropped in
	/// AddTouch.
	/// </summary>
	public const int TouchMax = 2;
	public const int TouchMouseID = 123214123;

	// Rayのレイヤーマスク
	public LayerMask GUILayerMask;
	// Standard animations.
	public AnimationClip p_UIDefaultAnim;
	public AnimationClip p_UIStartAnim;
	public AnimationClip p_UIEndAnim;
	public AnimationClip p_UIMoveAnim;
	// Debug panel.
	public GameObject p_Debug;

	// Debug panel.
	GameObject m_Debug = null;

	// TouchParams.
	TouchParameter[] m_TouchParam = new TouchParameter[TouchMax];

	// Lock touch event.
	bool m_Lock = false;

	// Reference on the scroll-list-object.
	StageListView m_StageListView = null;
	/// <summary>
	/// スワイプの開始時の座標.
	/// </summary>
	Vector3 m_fp = Vector3.zero;
	
	/// <summary>
	/// スワイプの終了時の座標.
	/// </summary>
	Vector3 m_ep = Vector3.zero;
	
	/// <summary>
	/// 前回の指の状態.
	/// </summary>
	TouchPhase m_swPhase = TouchPhase.Ended;

	/// <summary>
	/// The m_ move object.
	/// </summary>
	private GameObject m_MoveObj;
	
	public void Awake()
	{
		// 2重タップ有効
		Input.multiTouchEnabled = true;

		for( int i = 0; i < TouchMax; i++ )
		{
			// Slots are built once here and reused; AddTouch and Clear refill them instead of
			// creating new ones.
			m_TouchParam [i] = new TouchParameter( camera, GUILayerMask );
		}
		
		if( !Property.release )
		{
			// Debug panel.
			m_Debug = (GameObject)Instantiate( p_Debug );
			if( m_Debug != null )
			{
				// The debug panel starts hidden and is only shown through DebugMenuEnable, which
				// also does nothing in release builds.
				m_Debug.SetActiveRecursively( false );
				m_Debug.transform.parent = this.transform;
			}
		}
		
		GameObject obj = GUIManager.GetStageListVew();
		if (obj != null)
		{
			m_StageListView = obj.GetComponent<StageListView>();
		}
		else
		{
			// m_StageListView stays null in this case, so GetPushIndex can only be used after the
			// lookup here found the list object.
			Debug.Log ("obj null");
		}
	}

	// For scene change.
	public void Clear()
	{
		for( int i = 0; i < TouchMax; i++ )
		{
			if (m_TouchParam [i] != null) 
			{
				m_TouchParam [i].Clear();
			}
		}
	}
	
	public GameObject GetDebugMenu()
	{
		return m_Debug;
	}
	
	public void DebugMenuEnable( bool act )
	{
		// デバッグリリース
		if( !Property.release )
		{
			// Debug panel.
			if( m_Debug != null )
			{
				m_Debug.SetActiveRecursively( act );
			}
		}
	}
	
	/// <summary>
	/// Locking also clears every slot, so a touch held when the lock is lifted starts again as a
	/// new touch.
	/// </summary>
	public void SetActive( bool act )
	{
		// Lock
		if( act ) m_Lock = false;
		else m_Lock = true;
		// Clear
		Clear();
	}
	
	void PlayAnim( TouchParameter.UI_ACTION action, TouchParameter touch )
	{
		TouchParameter.UI_KIND kind = TouchParameter.UI_KIND.NONE;
		GameObject obj = null;
		// Stays DEFAULT unless the slot's kind is TYPE_A, so TYPE_B and NONE slots still get
		// SetAnim(DEFAULT) at the end.
		TouchParameter.ANIM_KIND anim = TouchParameter.ANIM_KIND.DEFAULT;
		
		if( touch == null ) return;
		obj = touch.GetOject();
		if( obj == null ) return;
		kind = touch.GetUIKind();
		// アニメーションフラグ
		if( !touch.CheckUIAnim( kind ) )
		{
			// Nothing is played when the slot has no object or CheckUIAnim rejects the kind.
			return;
		}
		// Aアニメーション
		if( kind == TouchParameter.UI_KIND.TYPE_A )
		{
			// スタートのアニメーション
			if( action == TouchParameter.UI_ACTION.START )
			{
				anim = TouchParameter.ANIM_KIND.START;
			}
			// ムーブアニメーション
			if( action == TouchParameter.UI_ACTION.MOVE )
			{
				anim = TouchParameter.ANIM_KIND.MOVE;
			}
			// エンドのアニメーション
			if( action == TouchParameter.UI_ACTION.END )
			{
				anim = TouchParameter.ANIM_KIND.END;
			}
		}
		// B型
		else if( kind == TouchParameter.UI_KIND.TYPE_B )
		{
		}
		// NONE
		else
		{
			if( !Property.release )
			{
				Debug.LogWarning("GUIController PlayAnim Warning!!");
			}
		}
		
		// アニメーション
		touch.SetAnim( anim );
	}
	
	// Update is called once per frame
	public void Update()
	{
		string outButtonName = string.Empty;
		TouchParameter val = null;
		
		// While locked, swipe tracking and slot updates are both skipped, so all queries keep
		// their last results.
		if( m_Lock ) return;
		
		/*============================================================*/
		// Swipe
		/*============================================================*/
		UpdateSwipe();

		/*============================================================*/
		for( int i = 0; i < Input.touchCount; i++ )
		{	// マルチタッチ
			Touch touch = Input.GetTouch(i);
			// AddTouch ignores finger IDs that already hold a slot, so only the first phase and
			// position seen for a finger are written here.
			AddTouch(touch.fingerId, touch.phase, touch.position);
		}
		/*============================================================*/
		for( int i = 0; i < TouchMax; i++ )
		{
			val = m_TouchParam[i];
			// The else-if chain plays at most one animation per slot per frame, with start taking
			// priority over move and move over end.
			val.Update();
	
			// Touch start
			if( val.IsStart( ref outButtonName ) )
			{
				PlayAnim( TouchParameter.UI_ACTION.START, val );
			}
			// Press.
			else if( val.IsMove( ref outButtonName ) )
			{
				PlayAnim( TouchParameter.UI_ACTION.MOVE, val );
			}
			// Release.
			else if( val.IsEnd( ref outButtonName ) )
			{
				PlayAnim( TouchParameter.UI_ACTION.END, val );
			}
		}
	}

	/*============================================================*/
	// Check button.
	/*============================================================*/
	
	// Return true:When the button is released.
	public bool IsButtonPressed( string buttonName )
	{
		string outButtonName = string.Empty;
		
		for( int i = 0; i < TouchMax; i++ )
		{
			// Does the same check as IsButtonRelease: true on the frame a slot reports its end
			// with this button name.
			if( m_TouchParam[i].IsEnd( ref outButtonName ) )
			{
				if( outButtonName == buttonName ) return true;
			}
		}
		return false;
	}

	// Return true:Touch start.
	public bool IsButtonPush( string buttonName )
	{
		string outButtonName = string.Empty;
		
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsStart( ref outButtonName ) )
			{
				if( outButtonName == buttonName ) return true;
			}
		}
		return false;
	}

	// Return true:Touch move.
	public bool IsButtonPress( string buttonName )
	{
		string outButtonName = string.Empty;
		
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsMove( ref outButtonName ) )
			{
				if( outButtonName == buttonName ) return true;
			}
		}
		return false;
	}

	// Return true:When the button is released.
	public bool IsButtonRelease( string buttonName )
	{
		string outButtonName = string.Empty;
		
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].IsEnd( ref outButtonName ) )
			{
				if( outButtonName == buttonName ) return true;
			}
		}
		return false;
	}

	// This method is called when a button is pressed.
	public virtual void OnButtonPressed( string iButtonName )
	{
		GUIManager.SetButtonPress( iButtonName );
	}
	
	/*============================================================*/
	// Touch.
	/*============================================================*/
	// Check for overlapping touches.
	bool CheckTouch( int fingerID )
	{
		// Returns false when any slot already holds this finger ID, which stops one finger from
		// taking two slots.
		for( int i = 0; i < TouchMax; i++ )
		{
			if( m_TouchParam[i].GetFingerID () == fingerID ) 
			{
				return false;
			}
		}
		return true;
	}
	// Find the objects of blank.
	TouchParameter GetTouchBlank()
	{
		for( int i = 0; i < TouchMax; i++ )
		{
			// A finger ID of -1 marks a free slot; the first free one in array order is returned.
			if( m_TouchParam[i].GetFingerID () == -1 ) 
			{
				return m_TouchParam[i];
			}
		}
		return null;
	}
	// Add touch info.
	void AddTouch( int fingerId, TouchPhase phase, Vector2 position )
	{
		TouchParameter val = null;
		
		// 同じタッチ
		if( !CheckTouch( fingerId ) ) return;
		
		// touchObject
		val = GetTouchBlank();
		if( val == null ) return;
		
		// set info
		val.Clear();
		val.SetFingerID( fingerId );
		val.SetPhase( phase );
		val.SetPosition( position );
	}

	public int GetPushIndex()
	{
		return m_StageListView.GetPushIndex();
	}

	/// <summary>
	/// Sets the move object.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	public void SetMoveObject(GameObject obj)
	{
		m_MoveObj = obj;
	}

	/// <summary>
	/// Sets the animation move.
	/// </summary>
	public void SetAnimMove()
	{
		if (m_MoveObj == null)
		{
			return;
		}

		GameObject move = m_MoveObj;
		Debug.Log("SetAnimMove()");
		iTween.Init(move);
		// Stopping running tweens first keeps repeated calls from stacking moves on the same
		// object.
		iTween.Stop(move);
		// A zero-time MoveFrom from 500 units to the right, followed by a five-second MoveTo
		// toward the zero position.
		iTween.MoveFrom(move, Vector3.right * 500f, 0f);
		iTween.MoveTo(move, Vector3.zero, 5f);
	}

	/// <summary>
	/// スワイプの更新.
	/// </summary>
	public void UpdateSwipe()
	{
		// The swipe from the previous frame's Ended phase is discarded here, so a finished swipe
		// can be read for one frame only.
		if (m_swPhase == TouchPhase.Ended)
		{
			ClearSwipe();
		}
		
		if (Input.touchCount > 0)
		{
			// Only the first touch is tracked, and only its Began and Ended positions are kept.
			Touch touch = Input.GetTouch(0);
			m_swPhase = touch.phase;
 			// 開始座標を保存.
 			if (touch.phase == TouchPhase.Began)
 			{
 				m_fp = touch.position;
 			}
			// 終了座標.
			else if (touch.phase == TouchPhase.Ended)
			{
				m_ep = touch.position;
			}
		}
	}

	/// <summary>
	/// Gets the swipe x.
	/// </summary>
	/// <returns>
	/// The swipe x.
	/// </returns>
	public float GetSwipeX()
	{
		// Gives the horizontal screen distance of the last finished swipe, for example 300 - 100 =
		// 200 for a rightward swipe. Before the swipe ends it gives 0.
		float x = m_ep.x - m_fp.x;
		if (m_swPhase == TouchPhase.Ended)
		{
			return x;
		}
		
		return 0f;
	}


	/// <summary>
	/// Clears the swipe.
	/// </summary>
	public void ClearSwipe()
	{
		m_fp = Vector3.zero;
		m_ep = Vector3.zero;
		// Canceled, rather than Ended, stops the next UpdateSwipe from clearing again before a new
		// touch arrives.
		m_swPhase = TouchPhase.Canceled;
	}
}
