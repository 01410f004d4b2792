/*
 * Routes each frame's touches to registered ITouchEvent targets. Targets join through
 * addToTouchables, which keeps the shared static list sorted by depth. Each Update refreshes the
 * hit areas of active targets, then hit-tests every touch. Each finger id maps to the target it
 * pressed, and that target gets began, moved and ended calls. Awake must run before Update or the
 * static calls that use the finger dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchEventManager : MonoBehaviour {

	public static TouchEventManager instance = null;
	public static bool displayTouchDebugAreas = false;

	private static Dictionary<int,ITouchEvent> _spriteSelected;
	
	private static int _generation = 0;
	/// <summary>
	/// The same list instance the touchableSprites property returns, so callers can read or modify
	/// it directly.
	/// </summary>
	public static List<ITouchEvent> _touchableSprites = new List<ITouchEvent>();
	public static List<ITouchEvent> touchableSprites
	{
		get
		{
		return _touchableSprites;
		}
	}
	
	protected void Awake(){
		instance = this;
		_spriteSelected = new Dictionary<int, ITouchEvent>();
	}
	
	public static bool useOutsideTouchControl = false;
	protected void Update()
	{
		// When set, the whole frame is skipped, including the generation count and the stale-entry
		// check.
		if(useOutsideTouchControl)return;

		_generation++;
		if (Input.touchCount > 0) {
		InitTouchArea();
			for(int i = 0; i < Input.touchCount; ++i){
				lookAtTouch(Input.GetTouch(i));
			}
		}
		
		List<int> _removeKey = new List<int>();
		// Any entry whose generation is at least two above the frame counter is ended as not
		// completed. Keys are collected and removed after the loop, because removing from a
		// dictionary while enumerating it throws.
		foreach (KeyValuePair<int, ITouchEvent> _kvp in _spriteSelected) {
		if(_kvp.Value.generation >= _generation + 2)
		{
			_kvp.Value.OnTouchEnded( new Touch(), new Vector2(0,0), false );
			_removeKey.Add( _kvp.Key );
		}
		}
		foreach( int _k in _removeKey ){
			_spriteSelected.Remove( _k );
		}		
	}

	public static void removeFromTouchables( ITouchEvent touchable )
	{
		bool _already = false;
		foreach( var itouch in _touchableSprites ){
			if( itouch == touchable )
			{
			_already = true;
			}
		}
		if(_already){
			_touchableSprites.Remove(touchable);
			// Removal also calls OnTouchInit, just as adding does.
			touchable.OnTouchInit();
		}
	}

	public static void addToTouchables( ITouchEvent touchable )
	{
		bool _already = false;
		foreach( var itouch in _touchableSprites ){
			if( itouch == touchable )
			{
			_already = true;
			}
		}
		if(!_already){
			_touchableSprites.Add(touchable);
			touchable.OnTouchInit();
		}
		// The list is re-sorted on every call, even for a duplicate. Depths are sorted ascending:
		// for x.depth 3 and y.depth 1 the sign is 1, so x sorts after y.
		_touchableSprites.Sort(
			delegate(ITouchEvent x, ITouchEvent y)
				{
					return System.Math.Sign(x.depth - y.depth);
				}
		);
	}
	
	/// <summary>
	/// Runs only on frames with at least one touch, before any hit test, and skips inactive
	/// targets.
	/// </summary>
	private void InitTouchArea(){
		for( int i = 0, max = _touchableSprites.Count; i < max; ++i ){
		if(_touchableSprites[i].activeEvent)
			_touchableSprites[i].transformRect();
		}
	}

	private void lookAtTouch( Touch touch ){
		Vector2 _mousePos  = new Vector2(touch.position.x, touch.position.y);
		// Hits keep the list order, so index 0 is the lowest-depth active target under the finger.
		List<ITouchEvent> _selected = getButtonForScreenPositions( _mousePos );
		if (touch.phase == TouchPhase.Began) {
			// On Began the finger takes the first hit as its owner, replacing any earlier owner.
			// The owner's generation is stamped with the current frame counter.
			if(_selected.Count > 0){
				if(_spriteSelected.ContainsKey(touch.fingerId))
				{
					_spriteSelected[touch.fingerId] = _selected[0];
				}else{
					_spriteSelected.Add(touch.fingerId,  _selected[0]);
				}
				_spriteSelected[touch.fingerId].generation = _generation;
				_selected[0].OnTouchBegan( touch, _mousePos );
				return;
			}else{
				// A press on empty space drops the finger's earlier owner without calling
				// OnTouchEnded on it.
				if(_spriteSelected.ContainsKey(touch.fingerId))
				{
					_spriteSelected.Remove(touch.fingerId);
				}
			}
		} else if (touch.phase == TouchPhase.Moved
				|| touch.phase == TouchPhase.Stationary) {

			// _lost stays true when the owner is no longer under the finger; the touch then ends
			// as not completed and the finger is released.
			bool _lost = true;
			foreach( var ss in _selected )
			{
			// The finger keeps its owner only while that same object is still among this frame's
			// hits.
			if(ss!=null && _spriteSelected.ContainsKey(touch.fingerId) && _spriteSelected[touch.fingerId] == ss){
						_spriteSelected[touch.fingerId].generation = _generation;
						_spriteSelected[touch.fingerId].OnTouchMoved( touch, _mousePos );
						_lost = false;
						break;
					}
			}
			if(_lost && _spriteSelected.ContainsKey(touch.fingerId))
			{
			_spriteSelected[touch.fingerId].OnTouchEnded( touch, _mousePos, false );
			_spriteSelected.Remove( touch.fingerId );
			}
			
				
		} else if (touch.phase == TouchPhase.Ended
				|| touch.phase == TouchPhase.Canceled) {
				
			bool _lost = true;
			foreach( var ss in _selected )
			{
				if(ss!=null && _spriteSelected.ContainsKey(touch.fingerId) 
					&& _spriteSelected[touch.fingerId] == ss){
					// The end counts as completed only when the finger lifts over its own owner.
					_spriteSelected[touch.fingerId].OnTouchEnded( touch, _mousePos, true );
					_lost = false;
					break;
				}
			}
			if(_lost && _spriteSelected.ContainsKey(touch.fingerId))
			{
			_spriteSelected[touch.fingerId].OnTouchEnded( touch, _mousePos, false );
			_spriteSelected.Remove( touch.fingerId );
			}
			
		}
	}
	
    /// <summary>
    /// Inactive targets are skipped before hitTest, so they never receive touches.
    /// </summary>
    private List<ITouchEvent> getButtonForScreenPositions(Vector2 touchPosition)
    {
        List<ITouchEvent> _selected = new List<ITouchEvent>();
        for (int i = 0, max = _touchableSprites.Count; i < max; ++i) {
			if(_touchableSprites[i].activeEvent)
           	 if (_touchableSprites[i].hitTest(touchPosition)) {
                _selected.Add(_touchableSprites[i]);
           }
        }
		
        return _selected;
    }

}
