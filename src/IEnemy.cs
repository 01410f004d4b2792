/*
 * Declares what an enemy exposes: state flags, position, collision size, generation data, per-step
 * move and fire calls, damage and shooter removal, and a three-value lazer event.
 */
using UnityEngine;
using System;

public interface IEnemy {

	event Action<bool, Vector3, float>	lazerSlot;

	bool		colliderF			{get; set;}
	bool		ready				{get; set;}
	bool		status				{get; set;}
	float		spCollider			{get; set;}
	Vector2		pos					{get; set;}
	bool		hasLazerShooter		{get; set;}
	bool		hasGeneration		{get; set;}
	int			generation			{get; set;}

	float		getAngle();		// 定位置向いている方向を返す
	bool 		off();			// ステータスをfalseにして破壊する（スコアも加算しない）
	void		move(float tp);
	void		bullet(float tp);
	void		removeShooter(EShooter es);
	bool		onDamage(float d);
}
