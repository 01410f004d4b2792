using UnityEngine;
using System;

/// <summary>
/// Each member is a separate bit, so several parameters combine into one int mask with bitwise OR.
/// </summary>
[Flags]
public enum BulletParam : int {
	firstPosition	= 1 << 0,	// 弾の初期位置
	lookForward		= 1 << 1,	// 自機の方向を向く
	periodicAngle	= 1 << 2,	// 指定角度に固定以外の時の角度を毎回変える
	angle			= 1 << 3,	// 角度
	speed			= 1 << 4,	// 速度
	angleVariate	= 1 << 5,	// 角度のばらつき
	speedVariate	= 1 << 6,	// 速度のばらつき
	angleRange		= 1 << 7,	// 射程範囲を指定した角度
	setSpeedVariate = 1 << 8,	
	firstWait		= 1 << 9,	// 発射間隔
	cycleWait		= 1 << 10,
	waveWait		= 1 << 11,	// 波間隔
	rangeCount		= 1 << 12,	// 角度範囲の弾の数
	setCount		= 1 << 13,	// 波の中の回数
	cycleCount		= 1 << 14,
	/// <summary>
	/// Highest bit used is 1 &lt;&lt; 15; new members need an unused bit.
	/// </summary>
	waveCount		= 1 << 15,	// 波数
}
