/*
 * Describes an object in touch handling: events for init, began, moved and ended with matching On
 * methods, state flags, a generation, depth and touch frame rect, a hit test against a position,
 * and a check per touch phase.
 */
using UnityEngine;
using System;

public interface ITouchEvent{

	event		Action					onTouchInit;
	event		Action<Touch, Vector2>	onTouchBegan;
	event		Action<Touch, Vector2>	onTouchMoved;
	event		Action<Touch, Vector2,bool>	onTouchEnded;

	// 状態
	string		name				{ get; }
	bool		hoveredOver			{ get; set; }
	bool		hidden				{ get; set; }
	bool		highlighted			{ get; set; }
	bool		activeEvent			{ get; set; }
	bool		onBecameVisibleMode	{ get; set; }

	int			generation			{ get; set; }
	float		depth				{ get; set; }
	Rect		touchFrame			{ get; set; }

	bool		hitTest(Vector2 pos);
	void		transformRect();
	bool		haveTouchBegan();
	bool		haveTouchMoved();
	bool		haveTouchEnded();

	// 以下はTouchManagementに一任

	void		OnTouchInit();
	/// <summary>
	/// Each On method takes the same arguments as the event of the same name; OnTouchEnded adds a
	/// flag.
	/// </summary>
	void		OnTouchBegan(Touch touch, Vector2 pos);
	void		OnTouchMoved(Touch touch, Vector2 pos);
	void		OnTouchEnded(Touch touch, Vector2 pos, bool flag);
}
