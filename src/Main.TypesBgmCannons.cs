/*
 * Defines the game's state, dialog, type, level and material enumerations and the helpers that
 * build background music names from stage numbers and that move cannon (gun barrel) settings
 * between the player fighter's four parts and saved Data. Stage and boss track names come from one
 * shared wrap of the stage number, so every load, release, play and stop helper names the same
 * track for a given stage. PlayerCannonLoad either seeds the saved cannon tables on first run or
 * copies saved types and levels onto the barrels of the head, right wing, left wing and tail.
 * PlayerCannonSave writes them back in that same part order 0 to 3 and then calls Data.Save. The
 * count and cost helpers scan every barrel of PlayerFighter.playerParts, skipping Broken, None and
 * Dirty barrels.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームのメインスクリプト.
/// </summary>
public partial class Main : MonoBehaviour
{
	// ================================================================ //

	/// <summary>
	/// ゲーム状態.
	/// </summary>
	public enum STATE
	{
		NONE = 0,
		INIT,
		INIT01,						// すぐ消える
		DEMO_START,					// タイトルデモ用リザルト
		DEMO_RESULT,				// ↑
		START,
		TITLE00,					// すぐ消える
		TITLE01,
		TITLE02,
		GOTO_PREV,					// フェード中チェック
		SETUP_READY,				// 機体選択画面移行前
		SETUP_START00,				// 機体選択画面移行フェードの完了待ち
		SETUP_START01,
		SETUP_START02,
		SETUP01,
		SETUP02,
		SETUP_UNLOCK_DIALOG,		// 機体ロック解除画面
		SETUP_UNLOCK_NO_MONEY_DIALOG,
		SETUP_SELECT_00,
		SETUP_SELECT_01,
		SETUP_SELECT_02,
		SETUP_SELECT_03,
		SETUP_LEVEL_00,				// 機体レベル選択画面
		SETUP_LEVEL_NO_MONEY_DIALOG,

		CONFIG00,
		CONFIG01,
		CONFIG02,

		INFO00,						// 敵情報説明画面
		INFO01,

		SCORE00,
		SCORE01,

		HELP00,						// ヘルプトップ画面
		HELP01,
		HELP02,

		TUT_HELP00,					// ヘルプトップ画面(チュートリアル時)
		TUT_HELP01,
		TUT_HELP02,

		HELPPAGE00,					// 画像なしヘルプ画面
		HELPPAGE01,
		HELPPAGE02,

		SHOP00,
		SHOP01,
		SHOP02,

		STAGE_SELECT_00,			// ステージセレクト画面
		STAGE_SELECT_01,
		STAGE_SELECT_02,
		STAGE_SELECT_03,
		STAGE_SELECT_04,
		STAGE_SELECT_05,
		STAGE_SELECT_06,
		STAGE_SELECT_07,

		GAME_START_CHECK,			// 広告やダイアログでゲームスタートできなかったとき用
		REQ_NEXT,

		GAME_READY00,				// ゲーム開始時のロード待ち状態・無敵状態
		GAME_READY01,

		GAME_TUTORIAL00,			// チュートリアル説明
		GAME_TUTORIAL01,
		GAME_TUTORIAL02,
		GAME_TUTORIAL03,
		GAME_TUTORIAL04,

		GAME,

		GAME_OVER,					// リソース解放処理

		RESULT00,					// リザルト画面
		RESULT01,
		RESULT02,
		RESULT03,
		RESULT04,
		RESULT05,
		RESULT_COUNT_UP,
		RESULT09,
		RESULT_CLEAR_BONUS,
		RESULT_SCORE_BONUS,
		RESULT_SCORE_BONUSWAIT,
		RESULT_DROP_BONUSCHECK,
		RESULT_DROP_BONUSWAIT,
		RESULT10,
		RESULT11,
		RESULT_TO_HANGAR,
		RESULT13,
		RESULT_POEMCHECK00,
		RESULT_POEMCHECK01,
		RESULT_POEMCHECK02,
		RESULT_POEMWAIT00,
		RESULT_POEMWAIT01,
		RESULT_POEMWAIT02,
		
		CLEAR,

		REVIVAL_CHECK00,			// 復活できるかチェック
		REVIVAL_CHECK01,
		REVIVAL_CHECK02,
		
		MEDAL00,					// メダルゲット
		MEDAL01,
		NON_MEDAL00,				// メダルゲットならず
		NON_MEDAL01,
		NON_MEDAL02,
		
		DIALOG_SELECT_HANGAR,

		HUNGER00,					// 弾補給
		HUNGER01,
		HUNGER02,
		HUNGER_CANNONRESET,	
		
		HUNGER_PARTS00,
		HUNGER_PARTS01,
		HUNGER_PARTS02,
		HUNGER_PARTS03,
		
		SELECT_PARTS00,
		SELECT_PARTS01,
		SELECT_PARTS02,
		SELECT_PARTS03,
		
		HANGAR_LISTPARTS00,
		HANGAR_LISTPARTS01,
		HANGAR_LISTPARTS02,
		HANGAR_LISTPARTS03,
		HANGAR_LISTPARTS04,
		
		HANGAR_LISTCANNON00,
		HANGAR_LISTCANNON01,
		HANGAR_LISTCANNON02,
		
		LAB00,
		LAB01,
		LAB02,
		LAB03,
		
		LABCANNON00,
		LABCANNON01,
		LABCANNON02,
		
		BUY_MAT_CHECK,
		BUY_MAT_FAILED,
		
		DIALOG_CHECK,
		
		DEBUG,						// メニュー表示
		
		/// <summary>
		/// NUM follows the last state, so its integer value equals the number of states declared
		/// above it.
		/// </summary>
		NUM,
	};

	public enum DIALOG_STATE
	{
		READY = 0,
		DIALOG00,
		DIALOG01,
		
		NUM,
	}
	
	public enum TYPE
	{
		/// <summary>
		/// NONE is -1 so that A starts at 0 and NUM equals 3, the count of real types.
		/// </summary>
		NONE = -1,
		
		A,
		B,
		C,
		
		NUM,
	};
	
	public enum LEVEL
	{
		/// <summary>
		/// Levels are zero-based, so L1 is index 0 and NUM is 5, the same stride of 5 used for
		/// cannon parameter indices in GetEmptyCannonCost.
		/// </summary>
		L1 = 0,
		L2,
		L3,
		L4,
		L5,
		
		NUM,
	}

	public enum MATERIAL_TYPE
	{
		NONE = -1,
		P = 0,
		W,
		L,
		C,
		S,
		
		NUM,
	}
	
	/// <summary>
	/// Serializable lets Unity store and edit instances of this class when it is used as a field of
	/// a component.
	/// </summary>
	[Serializable]
	public class TypeParameter
	{
		public TYPE type;
		
		public LEVEL level;
		
		public int priceHoney;
		
		public int bulletPower;
	}
	
	[Serializable]
	public class TypePriceParameter
	{
		public TYPE type;
		
		public int price;
	}
	
	// ================================================================ //

	/// <summary>
	/// UIパーツテクスチャ開放用
	/// </summary>
	private void PartsTexRelease()
	{
		// Both arrays must be non-null; the loop runs over the material array's length and uses
		// the same index into the texture array, so the texture array must be at least as long.
		if (m_UIPartsMat != null &&
			m_UIPartsTex != null)
		{
			for(int i=0; i<m_UIPartsMat.Length; ++i)
			{
				if (m_UIPartsTex[i] != null)
				{
					// The material is detached before the texture is unloaded, and the slot is
					// then nulled so a repeated call skips entries already released.
					m_UIPartsMat[i].mainTexture = null;
					Resources.UnloadAsset(m_UIPartsTex[i]);
					m_UIPartsTex[i] = null;
				}
			}
		}
	}

	// ================================================================ //

	/// <summary>
	/// ステージBGM名を指定.
	/// </summary>
	/// <returns>
	/// BGM名.
	/// </returns>
	/// <param name='number'>
	/// ステージ番号.
	/// </param>
	static private string GetStageBGMName( int number )
	{
		//ステージ11以降は音楽を差し換え
		number = ((number-1) % 10)+1;

		// Example: stage 13 gives ((12 % 10) + 1) = 3 and "brg_bgm_stg03"; stage 10 stays 10; D2
		// pads to two digits; stage 0 wraps to 0 and gives "00".
		return "brg_bgm_stg" + string.Format("{0:D2}",number);
	}

	// ================================================================ //

	/// <summary>
	/// ボスBGM名を指定.
	/// </summary>
	/// <returns>
	/// BGM名.
	/// </returns>
	/// <param name='number'>
	/// ステージ番号.
	/// </param>
	static private string GetBossBGMName( int number )
	{
		//ステージ11以降は音楽を差し換え
		number = ((number-1) % 10)+1;

		// Uses the same wrap with a "_boss" suffix, so stage 21 gives "brg_bgm_stg01_boss".
		return "brg_bgm_stg" + string.Format("{0:D2}",number) + "_boss";
	}

	// ================================================================ //

	/// <summary>
	/// BGMをロード.
	/// </summary>
	/// <param name='stageNumber'>
	/// ステージ番号.
	/// </param>
	static public void LoadBGM( int stageNumber )
	{
		string bossBGM = string.Empty;	// ボス用BGM
		string BGM = string.Empty;			// 通常BGM

		// Both the normal and the boss track are loaded together, so one call prepares everything
		// PlayStageBGM and PlayBossBGM name for this stage.
		BGM = GetStageBGMName(stageNumber);
		bossBGM = GetBossBGMName(stageNumber);

		// BGMのロード
		SoundMan.LoadBGM(BGM);
		SoundMan.LoadBGM(bossBGM);
	}

	// ================================================================ //

	/// <summary>
	/// BGM破棄.
	/// </summary>
	/// <param name='stageNumber'>
	/// ステージ番号.
	/// </param>
	static public void ReleaseBGM( int stageNumber )
	{
		string bossBGM = string.Empty;	// ボス用BGM
		string BGM = string.Empty;			// 通常BGM

		// Stage numbers ten apart map to the same names, so releasing stage 12 releases the same
		// pair that loading stage 2 loaded.
		BGM = GetStageBGMName(stageNumber);
		bossBGM = GetBossBGMName(stageNumber);

		// BGMの破棄
		SoundMan.ReleaseBGM(BGM);
		SoundMan.ReleaseBGM(bossBGM);
	}
	
	// ================================================================ //
	
	/// <summary>
	/// BGM再生.
	/// </summary>
	/// <param name='stageNumber'>
	/// ステージ番号.
	/// </param>
	static public void PlayStageBGM( int stageNumber )
	{
		SoundMan.PlayBGM(GetStageBGMName(stageNumber), 1.0f, 1.0f);
	}
	
	// ================================================================ //
	
	/// <summary>
	/// ボスBGM 再生.
	/// </summary>
	/// <param name='stageNumber'>
	/// ステージ番号.
	/// </param>
	static public void PlayBossBGM( int stageNumber )
	{
		SoundMan.PlayBGM(GetBossBGMName(stageNumber), 1.0f, 1.0f);
	}
	
	// ================================================================ //
	
	/// <summary>
	/// BGM 停止.
	/// </summary>
	public void StopStageBGM( int stageNumber )
	{
		SoundMan.StopBGM(GetStageBGMName(stageNumber), 0.0f);
	}
	
	// ================================================================ //
	
	/// <summary>
	/// ボスBGM 停止.
	/// </summary>
	static public void StopBossBGM( int stageNumber )
	{
		SoundMan.StopBGM(GetBossBGMName(stageNumber), 0.0f);
	}
	
	// ================================================================ //
	
	/// <summary>
	/// プレイヤークリア.
	/// </summary>
	void PlayerClear()
	{
		// Order matters: shots are cleared and every barrel reset to None at level 0 before the
		// parts are reloaded.
		ShotManager.clear();
		ClearCannon();
		PlayerFighter.loadPlayerParts();
	}
	
	// ================================================================ //
	
	/// <summary>
	/// プレイヤーキャノンロード.
	/// </summary>
	void PlayerCannonLoad()
	{
		// The created flag for type 0, level 0 serves as the marker that saved cannon data exists;
		// when it is false, the 5 by 5 created table is reset to 0.
		if(Data.GetCannonCreated(0,0) == false)
		{//未初期化ならnormalのみ
			for(int i=0; i<5; ++i)
			{
				Data.SetCannonCreated(0,i,0);
				Data.SetCannonCreated(1,i,0);
				Data.SetCannonCreated(2,i,0);
				Data.SetCannonCreated(3,i,0);
				Data.SetCannonCreated(4,i,0);
			}
			//ノーマルキャノン設定
			Data.SetCannonCreated(0,0,1);
			// Grants three cannons of type 0 at level index 0.
			Data.SetCannonCount( 0,0,3 );
			
			
			// Since (0,0) was just marked created, later calls take the else branch;
			// PlayerCannonSave stores the new barrel setup and calls Data.Save.
			PlayerFighter.initPartsCannon();
			PlayerCannonSave();
		}
		else
		{
			// Part indices 0 to 3 map to Head, RWing, LWing and Tail, the same order
			// PlayerCannonSave writes; the stored integer is cast back to PlayerShots.
			PlayerPart parts = null;
			parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Head );
			for( int i = 0; i < parts.gunBarrels.Count; i++ )
			{
				parts.gunBarrels[i].playerShots = (PlayerShots)Data.GetPartCannonType( 0, i );
				parts.gunBarrels[i].level = Data.GetPartCannonLevel( 0, i );
			}
			
			parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.RWing );
			for( int i = 0; i < parts.gunBarrels.Count; i++ )
			{
				parts.gunBarrels[i].playerShots = (PlayerShots)Data.GetPartCannonType( 1, i );
				parts.gunBarrels[i].level = Data.GetPartCannonLevel( 1, i );
			}
			
			parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.LWing );
			for( int i = 0; i < parts.gunBarrels.Count; i++ )
			{
				parts.gunBarrels[i].playerShots = (PlayerShots)Data.GetPartCannonType( 2, i );
				parts.gunBarrels[i].level = Data.GetPartCannonLevel( 2, i );
			}
			
			parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Tail );
			for( int i = 0; i < parts.gunBarrels.Count; i++ )
			{
				parts.gunBarrels[i].playerShots = (PlayerShots)Data.GetPartCannonType( 3, i );
				parts.gunBarrels[i].level = Data.GetPartCannonLevel( 3, i );
			}
		}
	}
	
	// ================================================================ //
	
	/// <summary>
	/// プレイヤーキャノンのセーブ.
	/// </summary>
	static public void PlayerCannonSave()
	{
		// Each barrel is stored under its part index and its barrel index i as an integer shot
		// type plus a level, which PlayerCannonLoad reads back in the same layout.
		PlayerPart parts = null;
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Head );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			Data.SetPartCannonType( 0, i, (int)parts.gunBarrels[i].playerShots );
			Data.SetPartCannonLevel( 0, i, parts.gunBarrels[i].level );
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.RWing );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			Data.SetPartCannonType( 1, i, (int)parts.gunBarrels[i].playerShots );
			Data.SetPartCannonLevel( 1, i, parts.gunBarrels[i].level );
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.LWing );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			Data.SetPartCannonType( 2, i, (int)parts.gunBarrels[i].playerShots );
			Data.SetPartCannonLevel( 2, i, parts.gunBarrels[i].level );
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Tail );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			Data.SetPartCannonType( 3, i, (int)parts.gunBarrels[i].playerShots );
			Data.SetPartCannonLevel( 3, i, parts.gunBarrels[i].level );
		}
		
		// The save runs once, after all four parts have been written.
		Data.Save();
    }

	// ================================================================ //
	
	/// <summary>
	/// キャノンのクリア.
	/// </summary>
	void ClearCannon()
	{
		// Resets only the in-memory barrels to None at level 0; nothing is saved here.
		PlayerPart parts = null;
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Head );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			parts.gunBarrels[i].playerShots = PlayerShots.None;
			parts.gunBarrels[i].level = 0;
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.RWing );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			parts.gunBarrels[i].playerShots = PlayerShots.None;
			parts.gunBarrels[i].level = 0;
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.LWing );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			parts.gunBarrels[i].playerShots = PlayerShots.None;
			parts.gunBarrels[i].level = 0;
		}
		
		parts = Player.playerFighterScript.GetPlayerPart( PlayerParts.Tail );
		for( int i = 0; i < parts.gunBarrels.Count; i++ )
		{
			parts.gunBarrels[i].playerShots = PlayerShots.None;
			parts.gunBarrels[i].level = 0;
		}
	}
	
	// ================================================================ //
	
	/// <summary>
	/// リザルト時にゲームオーバーになった際のキャノン状態リセット.
	/// </summary>
	static public void ResultGunBarrelsClean()
	{
		PlayerPart parts = null;
		// Walks PlayerFighter.playerParts 0 to 3 directly; only Broken barrels become None, and
		// Dirty and equipped barrels keep their values before everything is saved.
		for( int i = 0; i < 4; i++ )
		{
			parts = PlayerFighter.playerParts[i];
			for( int j = 0; j < parts.gunBarrels.Count; j++ )
			{
				if(parts.gunBarrels[j].playerShots != PlayerShots.Broken)
					continue;
				
				if(parts.gunBarrels[j].playerShots == PlayerShots.Broken)
					parts.gunBarrels[j].playerShots = PlayerShots.None;
			}
		}
		
		PlayerCannonSave();
	}
	
	// ================================================================ //
	
	/// <summary>
	/// キャノン弾数の取得.
	/// </summary>
	/// <param name='type'>
	/// キャノンタイプ.
	/// </param>
	/// <param name='level'>
	/// キャノンレベル.
	/// </param>
	static public int GetEmptyCannonCount(int type, int level)
	{
		// Example: with a stored count of 3 for type 0, level 0 and two barrels equipped with that
		// cannon, the method returns 1; the result is not clamped, so it goes negative when more
		// matching barrels are equipped than the stored count.
		int value = Data.GetCannonCount(type, level);
		int use = 0;
		for( int k = 0; k < PlayerFighter.playerParts.Length; k++ )
		{
			for (int j = 0; j < PlayerFighter.playerParts[k].gunBarrels.Count; j++)
			{
				if(PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.Broken
				|| PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.None
				|| PlayerFighter.playerParts[k].gunBarrels[j].playerShots == PlayerShots.Dirty)
					continue;
			
				if(type == (int)PlayerFighter.playerParts[k].gunBarrels[j].playerShots &&
					level == PlayerFighter.playerParts[k].gunBarrels[j].level)
				{
					use++;
				}
			}
		}
		return value - use;
	}
		
	// ================================================================ //
	
	/// <summary>
	/// キャノンの値段取得.
	/// </summary>
	/// <param name='level'>
	/// キャノンレベル.
	/// </param>
    static public int GetEmptyCannonCost(int level)
	{
	    int cannonCost = 0;
	    int useCost = 0;
		int partsCost = 0;
		
		// キャノンLV2導入時
		if (!Data.GetTutorialEnd( (int)TUT_STATE.CANON_LV2 ) && 
			Data.GetTutorialEnd( (int)TUT_STATE.LV2 ) && (int)LEVEL.L2 == level)
		{
			TutorialManager.PlayTutorial( TUT_STATE.CANON_LV2 );
		}

		CannonParameter param = ParamManager.GetCannonParam();
		PartsParameter partsParam = ParamManager.GetPartsParam();
		CannonParam currentParam = null;
		PartsParam currentPartsParam = null;
		for (int i = 0; i < PlayerFighter.playerParts.Length; i++)
	    {
	        for (int j = 0; j < PlayerFighter.playerParts[i].gunBarrels.Count; j++)
	        {
				if (PlayerFighter.playerParts[i].gunBarrels[j].playerShots == PlayerShots.Broken ||
					PlayerFighter.playerParts[i].gunBarrels[j].playerShots == PlayerShots.None ||
					 PlayerFighter.playerParts[i].gunBarrels[j].playerShots == PlayerShots.Dirty)
	                continue;
				
				if (m_SelectCannonType == (int)PlayerFighter.playerParts[i].gunBarrels[j].playerShots &&
	                level == PlayerFighter.playerParts[i].gunBarrels[j].level)
	                cannonCost++;

                if (param != null)
				{
		            // The currently selected barrel is skipped so its present cannon's cost is
		            // left out; the candidate type and level are added after the loop instead.
		            // This continue skips only the inner iteration, so the part's own cost is
		            // still added.
		            if(i == (int)m_SelectCannonParentType && j == m_SelectCannonElem)
		            {
						Debug.Log("add cost continue : "+i + "/" + j);
		                continue;
		            }
				
		            // The parameter index is type * 5 + level; for example, type 2 at level 3
		            // gives index 13.
		            currentParam = param.GetParam((int)PlayerFighter.playerParts[i].gunBarrels[j].playerShots * 5 + PlayerFighter.playerParts[i].gunBarrels[j].level);		            
					if (currentParam != null)
		            {
		                Debug.Log("add cost -> "+currentParam.cost + "/ type : " + m_SelectCannonParentType + ", elem : " + m_SelectCannonElem);
		                useCost += currentParam.cost;
		            }
				}
	        }
			
			// When no parts parameters exist, no part cost is added, and partsCost stays 0.
			if( partsParam == null )
				continue;
			// Each part's capacity is looked up by its part index, type and level and summed into
			// partsCost.
			currentPartsParam = partsParam.GetParamData((PlayerParts)i, PlayerFighter.playerParts[i].type, PlayerFighter.playerParts[i].level);
			if( currentPartsParam != null )
			{
				partsCost += currentPartsParam.cost;
			}
        }
	    // Adds the candidate cannon's cost; for example, selected type 1 at level 2 uses index 7.
	    currentParam = param.GetParam(m_SelectCannonType * 5 + level);
	    if (currentParam != null)
	        useCost += currentParam.cost;
		
		// The breakdown is logged only when Property.release is false.
		if(false == Property.release)
			Debug.Log ("Cost : max(" + partsCost + ")-use(" + useCost + ")");
		
	    // Example: parts summing to 20, other barrels using 12 and a candidate costing 5 give 3;
	    // the value can be negative.
	    return partsCost - useCost;
	}
}
