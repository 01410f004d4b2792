using UnityEngine;

/// <summary>
/// システム設定.
/// </summary>
public static class Property
{
	/// <summary>
	///Identifierの設定
	///プラットフォーム毎に異なるものを使いたい場合に使用
	/// </summary>
	public static string BundleIdentifier = "jp.brarovik.endanmaku2";

	/// <summary>
	///Endanmakuアナザー用
	///そちらのアプリのIDを設定する。
	/// </summary>
	public static bool enBinary = true;													// enダンマクアプリとして動く時は有効
	public static string enIdentifier = "jp.brarovik.endanmaku2";			// 開きたいアプリのID

	// ダンマクセーブバージョン
	public static string SAVE_VERSION = "0000";

	/// <summary>
	/// リリース.
	/// </summary>
	public static bool release = true;

	/// <summary>
	/// 言語設定.
	/// </summary>
	public static SystemLanguage language = SystemLanguage.English;

	/// <summary>
	/// ターゲット言語.
	/// </summary>
	public static SystemLanguage targetLanguage = SystemLanguage.English;

	/// <summary>
	/// 言語変更インデックス.
	/// </summary>
	public static int LanguageIndex = 1;

	/// <summary>
	/// google 解析クラスの有効性.
	/// </summary>
	public static bool analytics = false;

	/// <summary>
	/// サウンドの再開フレーム.
	/// </summary>
	public static int soundResume = 0;

	/// <summary>
	/// デバッグMAX.
	/// </summary>
	public static bool debugMax = true;

	/// <summary>
	/// スクリーンサイズ.
	/// </summary>
	public static Vector3 screen = new Vector3(480f, 800f, 0f);

	/// <summary>
	/// ステージのデバッグフラグ.
	/// </summary>
	public static bool stageDebug = false;

	/// <summary>
	/// セーブバージョン.
	/// </summary>
	public static string SaveVersion()
	{
		// Appends an underscore: "0000" gives "0000_", and release builds give "9999_".
		return SAVE_VERSION + "_";
	}

	/// <summary>
	/// 初期化メソッド.
	/// </summary>
	static Property()
	{
		// The static constructor runs after the field initializers, so init overrides their values
		// before any member is first read.
		init();
	}

	/// <summary>
	/// 初期化メソッド.
	/// </summary>
	public static void init()
	{
		// リリース用の設定
		if( release == true )
		{
			// SAVE_VERSION をいじるな !
			SAVE_VERSION = "9999";
			// Release builds follow the device language and turn off the debug values set above.
			language = Application.systemLanguage;
			LanguageIndex = 1;
			analytics = true;
			soundResume = 0;
			debugMax=false;
			if(enBinary == true)
			{
				// Only in release with enBinary set does BundleIdentifier take enIdentifier.
				BundleIdentifier = enIdentifier;
			}
		}
	}
}
