using UnityEngine;

/// <summary>
/// @brief ゲームのステータスで共通のパラメータ
/// </summary>
/// <remarks>
///  ゲーム中のパラメータを設定する。
///  Screen.width / Screen.heightで、0 ~ 1のスクリーンの座標が取得できる。
/// </remarks>
public static class ParamState
{
	/// <summary>
	/// Must run before anything reads width, the touch ratios, vSize or screenArea, since they are
	/// only filled in here.
	/// </summary>
	static public void init() {
		
		/* 画面の値をゲームで使う座標系に合わせるために必要な生成 */
		// スクリーン幅
		width = (float)Screen.width / (float)Screen.height * height;
		
		// 画面のスクリーン値をゲーム座標値に
		touchHeightRatio = height / Screen.height;
		touchWidthRatio = width / Screen.width;

		// 描画する
		vSize.x = vWidth / width;
		// Scales from screen units to game units; with the defaults this is 600/480 = 1.25 and
		// 1000/800 = 1.25.
		vSize.y = vHeight / height;


		// スクリーンサイズ
		gHeight = Screen.height;
		gWidth = width * (Screen.height / height);
		
		screenArea.Set(
			-width / 2, -height / 2,
			width, height);
		
		// The guard band extends guardBandBorderSize on each side of the game area, so 100 by
		// default gives -100,-100 with size 800x1200.
		guardBand.Set(
			-guardBandBorderSize, -guardBandBorderSize ,
			vWidth + guardBandBorderSize * 2, vHeight + guardBandBorderSize * 2);
		
	}
	
	/// <summary>
	/// マップ上を移動する速さ
	/// </summary>
	public static float	mapPerTime = 15;
	
	/// <summary>
	/// 画面の高さ(スクリーンサイズ値)
	/// </summary>
	public static float height = 800f;
	
	/// <summary>
	/// 画面の幅(スクリーンサイズ値)
	/// </summary>
	public static float width  = 480f;
	
	/// <summary>
	/// 画面のゲーム上の高さ
	/// </summary>
	public static float	vHeight = 1000f;
	
	/// <summary>
	/// 画面のゲーム上の幅
	/// </summary>
	public static float	vWidth = 600f;
	
	/// <summary>
	/// 可動エリアの座標
	/// </summary>
	public static Rect moveArea;
	
	/// <summary>
	/// 移動する設置の境目
	/// </summary>
	public static float	 borderSize = 40f;
	
	/// <summary>
	/// 見えない境界線
	/// </summary>
	public static float guardBandBorderSize = 100f;
	
	/// <summary>
	/// グラフィック上の高さと本来のサイズを補正する
	/// </summary>
	public static Vector2 vSize;			
	
	/// <summary>
	/// 画面の高さ
	/// </summary>
	public static float gHeight;
	
	
	/// <summary>
	/// 画面の幅
	/// </summary>
	public static float gWidth;
	
	/// <summary>
	/// タッチできる座標の割合
	/// </summary>
	public static float touchHeightRatio;
	
	/// <summary>
	/// タッチできる座標の割合
	/// </summary>
	public static float touchWidthRatio;
	
	/// <summary>
	/// プレイヤーの深度共通化する
	/// </summary>
	public static float	playerDepth = 30f;
	
	/// <summary>
	/// 弾の深度
	/// </summary>
	public static float	bulletDepth = 30.5f;
	
	/// <summary>
	/// 各自機ごとの弾の数
	/// </summary>
	public static int	bulletMaxNum = 1200;
	
	/// <summary>
	/// 自機の弾
	/// </summary>
	public static int	eLazerMaxNum = 400;
	
	/// <summary>
	/// 敵の数
	/// </summary>
	public static int	enemyMaxNum = 120;
	
	/// <summary>
	/// 敵の深度
	/// </summary>
	public static float	enemyDepth = 30f;
	
	/// <summary>
	/// キャノンの深度
	/// </summary>
	public static float	shotDepth = 30f;
	
	/// <summary>
	/// キャノンの弾総数
	/// </summary>
	public static int	shotMaxNum = 400;
	
	/// <summary>
	/// キャノンのレーザー総数
	/// </summary>
	public static int	lazerMaxNum = 50;
	
	/// <summary>
	/// キャノンのホーミング総数
	/// </summary>
	public static int	homingMaxNum = 100;
	
	/// <summary>
	/// スクリーン上の画面エリア
	/// </summary>
	public static Rect  screenArea;
	
	/// <summary>
	/// 見えない境界線の設定値
	/// </summary>
	public static Rect 	guardBand;
}
