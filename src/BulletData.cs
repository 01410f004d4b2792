using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 3DēGo^p
/// </summary>
[System.Serializable]
public class BulletInfo {
	/// <summary>
	/// oq0FXvCggʍԍ
	/// </summary>
	public int bulletInfoIndex;
	/// <summary>
	/// oq1Fvݒ⃏[NVbgȂǗp
	/// </summary>
	public string bulletInfoName;
	/// <summary>
	/// eɃ^CvʁAFs夻̏ꍇ_C[쐬
	/// </summary>
	public BulletParam bulletParam;
	/// <summary>
	/// @e̖{
	/// </summary>
	public BulletData bulletData;
	/// <summary>
	/// Ov̂͂Oȋꍇ@gp
	/// </summary>
	public BulletData bulletDataCopy;  // copy of bulletData

	public bool showBulletEditor = true;

	public BulletInfo() {

	}

	public void Copy(BulletInfo bi) {
		bulletInfoIndex = bi.bulletInfoIndex;
		bulletInfoName = bi.bulletInfoName;
		// Only references are copied; bulletParam, bulletData and bulletDataCopy stay shared with
		// the source.
		bulletParam = bi.bulletParam;
		bulletData = bi.bulletData;
		bulletDataCopy = bi.bulletDataCopy;
	}
}

/// <summary>
/// Ԋup@@シEɊOԊ牽e_񂷂Ȃoq
/// </summary>
[System.Serializable]
public class BulletDatas {
	/// <summary>
	/// X}bhԍ
	/// </summary>
	public int index;
	/// <summary>
	/// 邩ԍ0dmFs̑I
	/// </summary>
	public List<BulletData> bulletdata = new List<BulletData>();

	public BulletDatas() {
		
	}
}

/// <summary>
/// Q[ȕة
/// </summary>
[System.Serializable]
public class BulletData {
	/// <summary>
	/// E_ The initial position point
	/// </summary>
	public float	firstPosition;

	/// <summary>
	/// vゲ[Tumuxd{񂪓G֌ΓIteB
	/// falsȅꍇAvEGɌΗ^ȂT[P
	/// </summary>
	public bool lookForward;

	/// <summary>
	/// ŖێFgpB  
	/// ߉dqR TirsAɓĂĂق AʓG͔ݒbpp^[UG e܂łǂ`Łig[v 3dmFsB
	/// T[sǂB
	/// </summary>
	public float periodicAngle;

	/// <summary>
	/// Q[Xs[hνp iphmFs 
	/// specify initialize speed of bullet
	/// </summary>
	public float speed = 10;

	/// <summary>
	/// ΏۂɒۂFX\bhݒԍ̉]͈́idecGH楟Оw肷Ədmii
	/// </summary>
	public float angleRange = 360;

	/// <summary>
	/// 킩Rg[[
	/// </summary>
	public float angleVariate;

	/// <summary>
	/// ̏ꍇdfd bps
	/// </summary>
	public float speedVariate;

	/// <summary>
	/// ݒϐfR|Jɐݒtpd`Buū͂ݒƂȂȂȂ̂ł悳Ȃ
	/// </summary>
	public float setSpeedVariate;

	/// <summary>
	/// ݂̃TBclsgpANP[
	/// </summary>
	public int rangeCount = 1; // n無

	/// <summary>
	/// nsRbg܂ŉĂj~Oi񏸂Ĉړ͔̂͂xFj~ݒB
	/// </summary>
	public float firstWait; // n0nCl1

	/// <summary>
	/// ݒ̏ꍇ\ɂƂt[z}u񕪂ɂ而ꍇj
	/// </summary>
	public int setCount = 1; // R]܂ŎÖł

	/// <summary>
	/// 1񔭖ڂm邩RgƑԒug̔Ȃ֍l̗mFAsA
	/// oTcCu\bh
	/// </summary>
	public float cycleWait = float.PositiveInfinity;

	/// <summary>
	/// 1ڂɕԔXg[` w̐g܂Estop_[Wežcacбﮒ钷流
	/// 
	/// i蔭ڂ܂ŉĐgpvXztlʁg
	/// </summary>
	public int cycleCount = 1;


	/// <summary>
	/// sOrbg[ vSdagγ~h~C܂ɒˑvY悤qܘ蔽܂ 
	/// ӂайサ zhR礪ɂȂ邩nС݂߂łĂ\ɂ
	/// specify wait for next wave of bullet. // ݂OgutPaniĂł
	/// </summary>
	public float waveWait = 1;

	/// <summary>
	/// wŌɋO܂łɑEg
	/// The cnd that emitting of bullet validate.// bullet shot limit
	/// </summary>
	public int waveCount = 1;


	/// <summary>
	/// 킩 ݂̏Ԕԍbptg
	/// </summary>
	public float angle;

	/// <summary>
	/// Defaults come from field initializers: speed 10, angleRange 360, cycleWait infinite, and
	/// counts of 1.
	/// </summary>
	public BulletData() {

	}

	/// <summary>
	/// Copies each setting field by field, so later edits to this instance leave the source alone.
	/// </summary>
	public void Copy(BulletData bu) {
		firstPosition = bu.firstPosition;
		lookForward = bu.lookForward;
		periodicAngle = bu.periodicAngle;

		angle = bu.angle;
		speed = bu.speed;
		angleVariate = bu.angleVariate;
		speedVariate = bu.speedVariate;
		setSpeedVariate = bu.setSpeedVariate;
		angleRange = bu.angleRange;
		firstWait = bu.firstWait;
		cycleWait = bu.cycleWait;
		waveWait = bu.waveWait;
		rangeCount = bu.rangeCount;
		setCount = bu.setCount;
		cycleCount = bu.cycleCount;
		waveCount = bu.waveCount;
	}
}
