/*
 * Turns an ex2D sprite into a touch target. It keeps a screen-space rectangle (touchFrame) built
 * from the sprite's size, scale, anchor and offset as seen through GameMain.uICamera, registers
 * itself with TouchEventManager, and forwards touch callbacks to subscribed events. Awake caches
 * the transform that transformRect and the touch handlers read, so it must run before them; Start
 * then computes the first rectangle. Registration follows activeEvent, or the renderer's
 * visibility callbacks when onBecameVisibleMode is set. While activeEvent is set, a touch scales
 * the sprite to 1.2 on begin and back to 1 on end, before the events are raised.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("ex2D Sprite/Sprite Event")]
public class SpriteEvent : exSprite, ITouchEvent
{
	public 	string	name					{ get { return gameObject.name; } }
	
	public event Action onTouchInit;
	public event Action <Touch,Vector2> onTouchBegan;
	public event Action <Touch,Vector2> onTouchMoved;
	public event Action <Touch,Vector2,bool> onTouchEnded;
	
	private	Transform	ltransform;
	
	[SerializeField]
	protected 	Rect		touchFrame_;
	public Rect		touchFrame				{ get{ return touchFrame_; } set { touchFrame_= value; } }
	
	[SerializeField]
	protected	bool		hidden_;
	/// <summary>
	/// Hiding only switches the renderer off; activeEvent and registration are left as they are.
	/// </summary>
	public bool		hidden					{ get{ return hidden_; }
										set	{ hidden_= value;
											  if( gameObject.renderer != null ) { gameObject.renderer.enabled= ! hidden_; } } }
	
	[SerializeField]
	protected bool	hoveredOver_	= true;
	public bool		hoveredOver				{ get { return	hoveredOver_; } set { hoveredOver_ =value; } }
	
	[SerializeField]
	protected bool	highlighted_	= true;
	public bool		highlighted				{ get { return	highlighted_; } set { highlighted_= value; } }
	
	[SerializeField]
	protected bool	onBecameVisibleMode_;
	public bool		onBecameVisibleMode		{ get { return onBecameVisibleMode_; } set { onBecameVisibleMode_= value; } }
	
	[SerializeField]
	protected bool	activeEvent_;
	public bool		activeEvent				{	get { return activeEvent_; }
												// The assignment sits inside the condition, so the
												// field is stored first and then tested. In
												// onBecameVisibleMode the setter only stores the
												// flag, and OnBecameVisible and OnBecameInvisible do
												// the registering.
												set	{ if( activeEvent_= value )
													  { if( ! onBecameVisibleMode_ ) { addEventManager(); } }
													  else
													  { if( ! onBecameVisibleMode_ ) { removeEventManager(); } }
													}
												}
	
	[SerializeField]
	protected int	generation_;
	public int		generation				{ get { return generation_; } set { generation_= value; } }
	
	[SerializeField]
	protected float	depth_;
	public float	depth					{ get { return depth_; } set { depth_= value; } }

	/// <summary>
	/// Bounds are inclusive and in screen pixels: with a frame at x=10 and width 20, x=10 and x=30
	/// hit while 30.1 misses. The frame is only as current as the last transformRect call.
	/// </summary>
	public bool	hitTest( Vector2 pos )
	{
		if( pos.x >= touchFrame_.x
		&&	pos.y >= touchFrame_.y
		&&	pos.x <= (touchFrame_.x+touchFrame_.width)
		&&	pos.y <= (touchFrame_.y+touchFrame_.height) )
		{ return	true; }
		else
		{ return	false; }
	}
	
	public	bool	haveTouchBegan()
	{	return	( onTouchBegan != null )? true : false; }
	
	public	bool	haveTouchMoved()
	{	return	( onTouchMoved != null )? true : false; }
	
	public	bool	haveTouchEnded()
	{	return	( onTouchEnded != null )? true : false; }
	
	public void	transformRect()
	{
		// Without a UI camera nothing is updated, depth included.
		if( GameMain.uICamera != null )
		{
			depth= ltransform.position.z;
			
			// Size is scale_ times ppfScale_, so a 32-wide sprite at scale 2 with a factor of 1
			// gives widthsc 64.
			Vector2 scale= new Vector2( scale_.x*ppfScale_.x, scale_.y*ppfScale_.y );
			
			float	offsetX= 0f;
			float	offsetY= 0f;
			
			float	widthsc= width_ * scale.x;
			float	heightsc= height_ * scale.y;
			float	offX		= widthsc * 0.5f;
			float	offY		= heightsc * 0.5f;
			
			// The offsets move from the anchor point to the lower-left corner in world units; for
			// MidCenter with widthsc 64 that corner is 32 left of the position. An unlisted anchor
			// is treated as centred.
			switch( anchor_ )
			{
			case Anchor.TopLeft:		offsetX= 0;				offsetY= -heightsc;	break;
			case Anchor.TopCenter:		offsetX= -offX;			offsetY= -heightsc;	break;
			case Anchor.TopRight:		offsetX= -widthsc;		offsetY= -heightsc;	break;
			case Anchor.MidLeft:		offsetX= 0;				offsetY= -offY;		break;
			case Anchor.MidCenter:		offsetX= -offX;			offsetY= -offY;		break;
			case Anchor.MidRight:		offsetX= -widthsc;		offsetY= -offY;		break;
			case Anchor.BotLeft:		offsetX= 0;				offsetY= 0;			break;
			case Anchor.BotCenter:		offsetX= -offX;			offsetY= 0;			break;
			case Anchor.BotRight:		offsetX= -widthsc;		offsetY= 0;			break;
			default:					offsetX= -offX;			offsetY= -offY;		break;
			}
		
			offsetX	+= offset_.x;
			// offset_.y is subtracted, so a positive value moves the rectangle down.
			offsetY	-= offset_.y;
			
			Vector3	p1= new Vector3( offsetX+ltransform.position.x, offsetY+ltransform.position.y, 0.0f );
			Vector3	p2= new Vector3( offsetX+widthsc+ltransform.position.x, offsetY+heightsc+ltransform.position.y, 0.0f );
			// Both corners are projected, and min and max are taken, so width and height stay
			// non-negative even if the camera mirrors an axis.
			p1= GameMain.uICamera.WorldToScreenPoint(p1);
			p2= GameMain.uICamera.WorldToScreenPoint(p2);
			
			touchFrame_.x	= Mathf.Min( p1.x, p2.x );
			touchFrame_.y	= Mathf.Min( p1.y, p2.y );
			touchFrame_.width	= Mathf.Max( p1.x, p2.x ) - touchFrame_.x;
			touchFrame_.height	= Mathf.Max( p1.y, p2.y ) - touchFrame_.y;
		}
	}
	
	private	void	addEventManager()
	{
		// The rectangle is refreshed before registering, so hit tests after registration use the
		// current position.
		transformRect();
		TouchEventManager.addToTouchables(this);
		
	}
	
	private	void	removeEventManager()
	{
		TouchEventManager.removeFromTouchables(this);	
	}
	
	void	OnBecameVisible()
	{ if( onBecameVisibleMode_ ) { addEventManager(); } }
	
	void	OnBecameInvisible()
	{ if( onBecameVisibleMode_ ) { removeEventManager(); } }
	
	public	void	OnTouchInit()
	{
		// This is raised even when activeEvent is false.
		if( onTouchInit != null ) { onTouchInit(); }
	}
	
	public	void	OnTouchBegan( Touch touch, Vector2 pos )
	{
		if( activeEvent_ )
		{
			// This overwrites any localScale set elsewhere; OnTouchEnded restores exactly 1, not
			// the earlier scale.
			ltransform.localScale= new Vector3(1.2f, 1.2f, 1.0f);
			
			if( onTouchBegan != null )
			{ onTouchBegan( touch, pos ); }
		}

	}
	
	public	void	OnTouchMoved( Touch touch, Vector2 pos )
	{
		if( activeEvent_ )
		{ if( onTouchMoved != null ) { onTouchMoved( touch, pos ); } }
	}
	
	public	void	OnTouchEnded( Touch touch, Vector2 pos, bool onSprite )
	{
		if( activeEvent_ )
		{
			ltransform.localScale= new Vector3(1, 1, 1);
			
			if( onTouchEnded != null )
			{ onTouchEnded( touch, pos, onSprite ); }
		}
	}
	
	public void	Awake()
	{
		ltransform = gameObject.transform;
	}
	
	public void	Start () {
		
		transformRect();
	}
	
	// Update is called once per frame
	public void	Update () {
	}
}
