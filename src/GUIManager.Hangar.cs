using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 格納庫(ハンガー)画面: パーツ編集、パーツ選択、パーツリスト、キャノンリスト、研究所
/// </summary>
public static partial class GUIManager {

	/// <summary>
	/// Type of parts shown on the parts list page (0 to PartTypeMax-1).
	/// </summary>
	private static int			m_ListPartsPage		= 0;	///< パーツリストの表示ページ
	/// <summary>
	/// Cannon kind opened on the cannon list; -1 while no kind is open.
	/// </summary>
	private static int			m_ListCannonKind	= -1;	///< キャノンリストで開いている種類

	private const int			CannonKindMax		= 5;	///< キャノンの種類数(Parallel..Special)
	private const int			CannonLevelMax		= 5;	///< キャノンのレベル数
	private const int			EditButtonMax		= 10;	///< 筒ボタンの数、この番号がパーツボタン

	#region 共通

	// 子のフォントに文字を設定
	private static exSpriteFont SetChildFontText( Transform parent, string path, string text )
	{
		if( parent == null ) {
			return null;
		}
		Transform child = parent.FindChild( path );
		if( child == null ) {
			return null;
		}
		exSpriteFont font = child.GetComponent<exSpriteFont>();
		if( font != null ) {
			font.text = text;
		}
		return font;
	}

	// 子の表示切替
	private static void SetChildActive( Transform parent, string path, bool act )
	{
		if( parent == null ) {
			return;
		}
		Transform child = parent.FindChild( path );
		if( child != null ) {
			child.gameObject.SetActiveRecursively( act );
		}
	}

	// 子のスプライトとフォントの色を設定(選択中は白、それ以外は灰色)
	private static void SetButtonColor( Transform button, bool enable )
	{
		if( button == null ) {
			return;
		}
		Color col = enable ? Color.white : Color.gray;
		exSprite sprite = button.GetComponent<exSprite>();
		if( sprite != null ) {
			sprite.color = col;
		}
		foreach( Transform ctr in button ) {
			exSpriteFont font = ctr.GetComponent<exSpriteFont>();
			if( font != null ) {
				font.topColor = col;
				font.botColor = col;
			}
		}
	}

	// アイコン群のうち、名前が一致するものだけ表示
	private static void ShowOnlyChild( Transform parent, string name )
	{
		if( parent == null ) {
			return;
		}
		foreach( Transform ctr in parent ) {
			ctr.gameObject.SetActiveRecursively( ctr.name == name );
		}
	}

	// 編集中の部位のパーツ
	private static PlayerPart GetEditPlayerPart()
	{
		int idx = (int)m_EditType;
		if( idx < 0 || idx >= PlayerFighter.playerParts.Length ) {
			return null;
		}
		return PlayerFighter.playerParts[idx];
	}

	// パーツの名前とデータ(スロット数、コスト)
	private static string GetPartsDateText( PlayerParts editType, int type, int level )
	{
		PartsParameter partsParam = ParamManager.GetPartsParam();
		if( partsParam == null ) {
			return string.Empty;
		}
		PartsParam param = partsParam.GetParamData( editType, type, level );
		if( param == null ) {
			return string.Empty;
		}
		return param.viewName + "\n"
			+ string.Format( GameStrings.GetString( "UI_DIALOG_SLOT" ), param.slotCnt ) + "  "
			+ string.Format( GameStrings.GetString( "UI_DIALOG_PARTSCOST" ), param.cost );
	}

	// キャノン名(種類とLv)、空・破損の筒は空文字
	private static string GetCannonNameText( PlayerShots shots, int level )
	{
		if( (int)shots < 0 || (int)shots >= CannonKindMax ) {
			return string.Empty;
		}
		return GameStrings.GetString( "CANNON_TYPE_KANA_" + (int)shots ) + " " + string.Format( GameStrings.GetString( "UI_LV" ), level + 1 );
	}

	// 装備中のキャノンのコスト合計(exceptPart/exceptElem の筒は数えない)
	private static int GetEquipCannonCost( int exceptPart, int exceptElem )
	{
		CannonParameter cannonParam = ParamManager.GetCannonParam();
		if( cannonParam == null ) {
			return 0;
		}
		int cost = 0;
		for( int i = 0; i < PlayerFighter.playerParts.Length; i++ ) {
			PlayerPart part = PlayerFighter.playerParts[i];
			if( part == null || part.gunBarrels == null ) {
				continue;
			}
			for( int j = 0; j < part.gunBarrels.Count; j++ ) {
				if( i == exceptPart && j == exceptElem ) {
					continue;
				}
				GunBarrels barrel = part.gunBarrels[j];
				// 空・破損・未設定の筒はコストなし
				if( barrel.playerShots == PlayerShots.None
				 || barrel.playerShots == PlayerShots.Broken
				 || barrel.playerShots == PlayerShots.Dirty ) {
					continue;
				}
				// キャノンのパラメータは 種類*5+レベル
				CannonParam param = cannonParam.GetParam( (int)barrel.playerShots * CannonLevelMax + barrel.level );
				if( param != null ) {
					cost += param.cost;
				}
			}
		}
		return cost;
	}

	// 装備パーツのコスト合計(キャノンを載せられる予算)
	private static int GetPartsCostTotal()
	{
		PartsParameter partsParam = ParamManager.GetPartsParam();
		if( partsParam == null ) {
			return 0;
		}
		int cost = 0;
		for( int i = 0; i < PlayerFighter.playerParts.Length; i++ ) {
			PlayerPart part = PlayerFighter.playerParts[i];
			if( part == null ) {
				continue;
			}
			PartsParam param = partsParam.GetParamData( (PlayerParts)i, part.type, part.level );
			if( param != null ) {
				cost += param.cost;
			}
		}
		return cost;
	}

	// パーツのプレハブから筒の数を数える(PlayerFighter と同じ名前の規則)
	private static int GetPartsBarrelCount( int editType, int type )
	{
		string key = ((PlayerParts)editType).ToString().Substring( 0, 1 ).ToLower() + type.ToString( "D1" ) + "00";
		GameObject prefab = Resources.Load( "Player/" + key ) as GameObject;
		if( prefab == null ) {
			return 0;
		}
		int count = 0;
		foreach( Transform tr in prefab.transform ) {
			if( tr.name.Length >= 4 && tr.name.Substring( 1, 3 ) == "_c0" ) {
				count++;
			}
		}
		return count;
	}

	// 部位のタイプとレベルを保存
	private static void SavePlayerParts( PlayerParts editType, int type, int level )
	{
		switch( editType ) {
			case PlayerParts.Head:
				Data.SetPlayerPartHeadType( type );
				Data.SetPlayerPartHeadLevel( level );
				break;
			case PlayerParts.RWing:
				Data.SetPlayerPartRWingType( type );
				Data.SetPlayerPartRWingLevel( level );
				break;
			case PlayerParts.LWing:
				Data.SetPlayerPartLWingType( type );
				Data.SetPlayerPartLWingLevel( level );
				break;
			case PlayerParts.Tail:
				Data.SetPlayerPartTailType( type );
				Data.SetPlayerPartTailLevel( level );
				break;
		}
	}

	// TweenMoverでの出入り、無ければ退場で非表示
	private static void MoveListUI( GameObject obj, TweenMover.STATE state )
	{
		if( obj == null ) {
			return;
		}
		TweenMover mover = obj.GetComponent<TweenMover>();
		if( mover != null ) {
			mover.Play( state );
			// 移動中はボタンを止める、TweenMoverが移動後に戻す
			if( m_GUIController != null ) {
				m_GUIController.SetActive( false );
			}
		}
		else if( state == TweenMover.STATE.DISMISS ) {
			obj.SetActiveRecursively( false );
		}
	}

	#endregion

	#region パーツ編集(HungerParts)

	/// <summary>
	/// Starts (or restarts) editing the part m_EditType: PlayerFighter builds its editing copy,
	/// which gets the part's cannons and is shown on the parts screen's locator.
	/// </summary>
	private static void SetupEditParts()
	{
		PlayerPart part = GetEditPlayerPart();
		if( part == null ) {
			return;
		}
		int idx = (int)m_EditType;

		// 前の編集用モデルを破棄
		if( m_EditParts != null && m_EditParts.obj != null ) {
			UnityEngine.Object.Destroy( m_EditParts.obj );
			m_EditParts.obj = null;
		}

		// PlayerFighterが編集用のコピーを作る
		PlayerFighter.partIndex = idx;
		m_EditParts         = PlayerFighter.editPart;
		m_EditPartsType     = part.type;
		m_EditPartsLevel    = part.level;

		// コピーは空の筒で作られるので、装備中のキャノンを写す
		for( int i = 0; i < m_EditParts.gunBarrels.Count && i < part.gunBarrels.Count; i++ ) {
			m_EditParts.gunBarrels[i].playerShots = part.gunBarrels[i].playerShots;
			m_EditParts.gunBarrels[i].level       = part.gunBarrels[i].level;
		}

		// 部位とタイプ別のロケータに置く(PARTS_HEAD0..PARTS_TAIL2)
		GameObject locator = null;
		if( part.type >= 0 && part.type < PlayerFighter.PartTypeMax ) {
			locator = GetPlayerLocator( (PLAYER_LOCATOR)((int)PLAYER_LOCATOR.PARTS_HEAD0 + idx * PlayerFighter.PartTypeMax + part.type) );
		}
		if( locator == null ) {
			locator = GetPlayerLocator( PLAYER_LOCATOR.PARTS );
		}
		m_PartsEquipObj = m_EditParts.obj;
		if( locator != null && m_PartsEquipObj != null ) {
			m_EditParts.location = locator;
			m_PartsEquipObj.transform.parent = locator.transform;
			Util.clearTransform( m_PartsEquipObj );
		}
	}

	/// <summary>
	/// Ends part editing: the editing copy is destroyed and the edit values are reset.
	/// </summary>
	public static void ClearEditParts()
	{
		// PlayerFighterのコピー更新を止める
		PlayerFighter.partIndex = -1;
		if( m_EditParts != null && m_EditParts.obj != null ) {
			UnityEngine.Object.Destroy( m_EditParts.obj );
			m_EditParts.obj = null;
		}
		m_EditParts         = null;
		m_PartsEquipObj     = null;
		m_EditPartsType     = -1;
		m_EditPartsLevel    = -1;
	}

	/// <summary>
	/// Chooses the part (type, level) for the edited body part; ApplyEditParts() puts it on.
	/// </summary>
	public static void ApplyEditParts( int type, int level )
	{
		m_EditPartsType     = type;
		m_EditPartsLevel    = level;
	}

	/// <summary>
	/// Puts the chosen part on the fighter and saves it. A new type is a new hull, so its barrels
	/// start empty with the count of the new hull. The editing copy is rebuilt while editing.
	/// </summary>
	public static void ApplyEditParts()
	{
		PlayerPart part = GetEditPlayerPart();
		if( part == null || m_EditPartsType < 0 || m_EditPartsLevel < 0 ) {
			return;
		}

		if( part.type != m_EditPartsType ) {
			int count = GetPartsBarrelCount( (int)m_EditType, m_EditPartsType );
			part.gunBarrels = new List<GunBarrels>();
			for( int i = 0; i < count; i++ ) {
				GunBarrels barrel   = new GunBarrels();
				barrel.playerShots  = PlayerShots.None;
				barrel.level        = 0;
				part.gunBarrels.Add( barrel );
			}
		}
		part.type   = m_EditPartsType;
		part.level  = m_EditPartsLevel;

		SavePlayerParts( m_EditType, part.type, part.level );
		Data.Save();

		// 編集中ならモデルを作り直す
		if( m_EditParts != null ) {
			SetupEditParts();
		}
	}

	/// <summary>
	/// Shows the edited part on the parts screen: its name and data, and one button and one name
	/// balloon per barrel. Editing starts here when it has not started yet.
	/// </summary>
	public static void UpdatePartsDialogBarrels()
	{
		if( m_GUIHungerParts == null ) {
			return;
		}
		PlayerPart part = GetEditPlayerPart();
		if( part == null ) {
			return;
		}
		if( m_EditParts == null ) {
			SetupEditParts();
		}

		// 選んだパーツ(未装着なら筒は空)
		int type  = ( m_EditPartsType  >= 0 ) ? m_EditPartsType  : part.type;
		int level = ( m_EditPartsLevel >= 0 ) ? m_EditPartsLevel : part.level;
		bool same = ( type == part.type );
		int count = same ? part.gunBarrels.Count : GetPartsBarrelCount( (int)m_EditType, type );

		Transform nowObj = m_GUIHungerParts.transform;
		SetChildFontText( nowObj, "Window/BgPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)m_EditType ) );

		// パーツ名とデータ
		if( m_BarrelBalloon != null ) {
			SetChildFontText( m_BarrelBalloon.transform, "Balloon/NameFont", GetPartsDateText( m_EditType, type, level ) );
		}

		// 筒のボタンと名前
		if( m_BaseBarrel == null ) {
			return;
		}
		for( int i = 0; i < EditButtonMax; i++ ) {
			PlayerShots shots = PlayerShots.None;
			int shotLevel     = 0;
			if( same && i < count ) {
				shots     = part.gunBarrels[i].playerShots;
				shotLevel = part.gunBarrels[i].level;
			}

			Transform button = m_BaseBarrel.transform.FindChild( "UISelectCannon" + i );
			if( button != null ) {
				SetButtonShown( button, i < count );
				if( i < count ) {
					Transform icon = button.FindChild( "CannonIcon" );
					if( icon != null ) {
						foreach( Transform ctr in icon ) {
							SetButtonShown( ctr, ctr.name == "Cannon" + (int)shots + shotLevel );
						}
					}
				}
			}
			Transform balloon = m_BaseBarrel.transform.FindChild( "Balloon" + i );
			if( balloon != null ) {
				SetButtonShown( balloon, i < count );
				SetChildFontText( balloon, "NameFont", GetCannonNameText( shots, shotLevel ) );
			}
		}
	}

	/// <summary>
	/// Turns the selected edit button: 0-9 a barrel button, 10 the part button, -1 none.
	/// </summary>
	public static void RotateEditButton( int index )
	{
		if( m_BaseBarrel != null ) {
			for( int i = 0; i < EditButtonMax; i++ ) {
				RotateButton( m_BaseBarrel.transform.FindChild( "UISelectCannon" + i ), i == index );
			}
		}
		if( m_BaseParts != null ) {
			RotateButton( m_BaseParts.transform, index == EditButtonMax );
		}
	}

	// 表示切替。SetMoveUI(BRINGIN)のSetActiveRecursively(true)で戻らないよう
	// レンダラーとコライダーも切り替える
	private static void SetButtonShown( Transform obj, bool show )
	{
		SetRenderAndCollider( obj, show );
		obj.gameObject.SetActiveRecursively( show );
	}

	private static void SetRenderAndCollider( Transform obj, bool enable )
	{
		if( obj.renderer != null ) {
			obj.renderer.enabled = enable;
		}
		if( obj.collider != null ) {
			obj.collider.enabled = enable;
		}
		foreach( Transform child in obj ) {
			SetRenderAndCollider( child, enable );
		}
	}

	// 選択中は回転アニメ、それ以外は止めて向きを戻す
	private static void RotateButton( Transform button, bool rotate )
	{
		if( button == null ) {
			return;
		}
		Animation anim = button.animation;
		if( rotate ) {
			if( anim != null ) {
				anim.Play( "EditButtonRotate" );
			}
		} else {
			if( anim != null ) {
				anim.Stop();
			}
			button.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Mounts cannon (type, level) on barrel elem of the edited part; type None (6) empties it.
	/// Refused (false) for a bad barrel or cannon, with no free owned cannon of that kind and
	/// level, or when the cannon costs would pass the parts' budget.
	/// </summary>
	public static bool SetCannonToParts( int elem, int type, int level )
	{
		PlayerPart part = GetEditPlayerPart();
		if( part == null || part.gunBarrels == null ) {
			return false;
		}
		if( elem < 0 || elem >= part.gunBarrels.Count ) {
			return false;
		}
		GunBarrels barrel = part.gunBarrels[elem];

		if( type == (int)PlayerShots.None ) {
			// 取り外し
			barrel.playerShots  = PlayerShots.None;
			barrel.level        = level;
		}
		else {
			if( type < 0 || type >= CannonKindMax || level < 0 || level >= CannonLevelMax ) {
				return false;
			}
			// 既に同じキャノンが載っている
			if( barrel.playerShots == (PlayerShots)type && barrel.level == level ) {
				return true;
			}
			// 所持していて空きがあるか
			if( Main.GetEmptyCannonCount( type, level ) <= 0 ) {
				return false;
			}
			// コストが予算内か
			CannonParameter cannonParam = ParamManager.GetCannonParam();
			if( cannonParam == null ) {
				return false;
			}
			CannonParam param = cannonParam.GetParam( type * CannonLevelMax + level );
			if( param == null ) {
				return false;
			}
			if( GetEquipCannonCost( (int)m_EditType, elem ) + param.cost > GetPartsCostTotal() ) {
				return false;
			}
			barrel.playerShots  = (PlayerShots)type;
			barrel.level        = level;
		}

		// 編集中のモデルと画面にも反映
		if( m_EditParts != null ) {
			if( elem < m_EditParts.gunBarrels.Count ) {
				m_EditParts.gunBarrels[elem].playerShots = barrel.playerShots;
				m_EditParts.gunBarrels[elem].level       = barrel.level;
			}
			UpdatePartsDialogBarrels();
		}
		return true;
	}

	#endregion

	#region パーツ選択(SelectParts)

	// 編集中のパーツのタイプとレベル
	private static void GetNowEditParts( out int type, out int level )
	{
		type  = 0;
		level = 0;
		PlayerPart part = GetEditPlayerPart();
		if( part != null ) {
			type  = part.type;
			level = part.level;
		}
		if( m_EditParts != null && m_EditPartsType >= 0 ) {
			type  = m_EditPartsType;
			level = m_EditPartsLevel;
		}
	}

	/// <summary>
	/// Gives the current part of the edited body part (type, and its level in level[type]) and
	/// shows it on the part selector.
	/// </summary>
	public static void UpdateSelectParts( ref int type, ref int[] level )
	{
		int nowType;
		int nowLevel;
		GetNowEditParts( out nowType, out nowLevel );
		if( nowType < 0 || nowType >= PlayerFighter.PartTypeMax ) {
			nowType = 0;
		}
		if( nowLevel < 0 || nowLevel >= PlayerFighter.PartLevelMax ) {
			nowLevel = 0;
		}
		type = nowType;
		if( level != null && nowType < level.Length ) {
			level[nowType] = nowLevel;
		}

		if( m_GUISelectParts != null ) {
			Transform nowObj = m_GUISelectParts.transform;
			SetChildFontText( nowObj, "BgPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)m_EditType ) );
			SetChildFontText( nowObj, "BackPanel/BgFont", GameStrings.GetString( "BUTTON_BACK" ) );
		}
		UpdateSelectPartsType( nowType );
		UpdateSelectPartsLevel( nowType, nowLevel );
		UpdateSelectPartsCheck( nowType, nowLevel );
	}

	/// <summary>
	/// Marks the chosen type tab; the others are dimmed.
	/// </summary>
	public static void UpdateSelectPartsType( int type )
	{
		if( m_GUISelectParts == null ) {
			return;
		}
		for( int i = 0; i < PlayerFighter.PartTypeMax; i++ ) {
			SetButtonColor( m_GUISelectParts.transform.FindChild( "Type" + i + "Panel" ), i == type );
		}
	}

	/// <summary>
	/// Shows part (type, level) of the edited body part: level, name and data, and its picture.
	/// </summary>
	public static void UpdateSelectPartsLevel( int type, int level )
	{
		if( m_GUISelectParts == null ) {
			return;
		}
		Transform nowObj = m_GUISelectParts.transform;
		SetChildFontText( nowObj, "LvFont", string.Format( GameStrings.GetString( "UI_LV" ), level + 1 ) );
		SetChildFontText( nowObj, "DatePanel/BgFont", GetPartsDateText( m_EditType, type, level ) );

		// レベル別の画像(テクスチャはMain.PartsTexLoad)
		Transform view = nowObj.FindChild( "PartsView" );
		if( view != null ) {
			for( int i = 0; i < PlayerFighter.PartLevelMax; i++ ) {
				SetChildActive( view, "Level" + i, i == level );
			}
		}
	}

	/// <summary>
	/// Shows the equip check for an owned part, the buy button and price for a part not owned.
	/// Returns whether part (type, level) is owned, so it can be selected.
	/// </summary>
	public static bool UpdateSelectPartsCheck( int type, int level )
	{
		bool possess = Data.GetPlayerPartPossess( (int)m_EditType, type, level );
		if( m_GUISelectParts == null ) {
			return possess;
		}
		Transform nowObj = m_GUISelectParts.transform;

		int nowType;
		int nowLevel;
		GetNowEditParts( out nowType, out nowLevel );

		// 所持していれば装着チェック
		SetChildActive( nowObj, "CheckPanel", possess );
		if( possess ) {
			SetChildFontText( nowObj, "CheckPanel/BgFont", GameStrings.GetString( "UI_BTN_EQUIP" ) );
			SetChildActive( nowObj, "CheckPanel/CheckIcon", ( type == nowType && level == nowLevel ) );
		}

		// 未所持なら購入
		SetChildActive( nowObj, "BuyPanel", !possess );
		if( !possess ) {
			int price = 0;
			PartsParameter partsParam = ParamManager.GetPartsParam();
			if( partsParam != null ) {
				PartsParam param = partsParam.GetParamData( m_EditType, type, level );
				if( param != null ) {
					price = param.price;
				}
			}
			SetChildFontText( nowObj, "BuyPanel/BgFont", GameStrings.GetString( "UI_BTN_BUY" ) );
			SetChildFontText( nowObj, "BuyPanel/HoneyIcon/CountFont", "" + price );
			// ハニーが足りなければ暗く
			SetButtonColor( nowObj.FindChild( "BuyPanel" ), Data.GetHoneyCount() >= price );
		}

		SetChildFontText( nowObj, "HoneyPanel/HoneyPot/HoneyFont", "" + Data.GetHoneyCount() );

		return possess;
	}

	/// <summary>
	/// Buys part (type, level) of the edited body part with honey and records it as owned.
	/// False when it is already owned, unknown, or the honey is short.
	/// </summary>
	public static bool BuyParts( int honey, int type, int level )
	{
		if( Data.GetPlayerPartPossess( (int)m_EditType, type, level ) ) {
			return false;
		}
		PartsParameter partsParam = ParamManager.GetPartsParam();
		if( partsParam == null ) {
			return false;
		}
		PartsParam param = partsParam.GetParamData( m_EditType, type, level );
		if( param == null ) {
			return false;
		}
		if( honey - param.price < 0 ) {
			return false;
		}

		Data.AddHoneyCount( -param.price );
		Data.SetPlayerPartPossess( (int)m_EditType, type, level, 1 );
		Data.Save();

		return true;
	}

	#endregion

	#region パーツリスト(ListParts)

	/// <summary>
	/// Fills the parts list of body part editType with the parts of type (one frame per level)
	/// and the data of the part now equipped.
	/// </summary>
	public static void UpdateListParts( PlayerParts editType, int type )
	{
		if( m_GUIListParts == null ) {
			return;
		}
		m_ListPartsPage = type;
		SetChildFontText( m_GUIListParts.transform, "BgPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)editType ) );
		UpdateListPartsPage( editType, type );
		UpdateListPartsDate( editType );
	}

	// ページのフレーム(レベル毎のパーツ)
	private static void UpdateListPartsPage( PlayerParts editType, int type )
	{
		Transform page = m_GUIListParts.transform.FindChild( "Page" );
		if( page == null ) {
			return;
		}
		PartsParameter partsParam = ParamManager.GetPartsParam();
		for( int i = 0; i < PlayerFighter.PartLevelMax; i++ ) {
			Transform frame = page.FindChild( "Frame" + i );
			if( frame == null ) {
				continue;
			}
			PartsParam param = null;
			if( partsParam != null ) {
				param = partsParam.GetParamData( editType, type, i );
			}
			// 無いパーツのフレームは出さない
			frame.gameObject.SetActiveRecursively( param != null );
			if( param == null ) {
				continue;
			}
			bool possess = Data.GetPlayerPartPossess( (int)editType, type, i );
			SetChildFontText( frame, "NameFont", param.viewName );
			SetChildFontText( frame, "LvFont", string.Format( GameStrings.GetString( "UI_LV" ), i + 1 ) );
			SetChildFontText( frame, "CostFont", string.Format( GameStrings.GetString( "UI_DIALOG_PARTSCOST" ), param.cost ) );
			// 未所持は鍵と値段
			SetChildActive( frame, "LockIcon", !possess );
			SetChildActive( frame, "HoneyIcon", !possess );
			SetChildFontText( frame, "HoneyIcon/CountFont", "" + param.price );
		}

		PlayerPart part = PlayerFighter.playerParts[(int)editType];
		if( part != null ) {
			UpdateListPartsEquipFrame( part.type, part.level );
		}
	}

	// 装備中のパーツのデータ
	private static void UpdateListPartsDate( PlayerParts editType )
	{
		PlayerPart part = PlayerFighter.playerParts[(int)editType];
		if( part == null ) {
			return;
		}
		Transform nowObj = m_GUIListParts.transform;
		SetChildFontText( nowObj, "DatePanel/BgFont", GetPartsDateText( editType, part.type, part.level ) );
		PartsParameter partsParam = ParamManager.GetPartsParam();
		if( partsParam != null ) {
			ShowOnlyChild( nowObj.FindChild( "DatePanel/Parts" ), partsParam.typeName[(int)editType] );
		}
	}

	/// <summary>
	/// Shows the equipped frame on the level of the equipped part (type, level) when its type is
	/// the page shown.
	/// </summary>
	public static void UpdateListPartsEquipFrame( int type, int level )
	{
		if( m_GUIListParts == null ) {
			return;
		}
		Transform page = m_GUIListParts.transform.FindChild( "Page" );
		if( page == null ) {
			return;
		}
		for( int i = 0; i < PlayerFighter.PartLevelMax; i++ ) {
			Transform frame = page.FindChild( "Frame" + i );
			// 出していないフレームはそのまま
			if( frame == null || !frame.gameObject.active ) {
				continue;
			}
			SetChildActive( frame, "EquipFrame", ( m_ListPartsPage == type && i == level ) );
		}
	}

	/// <summary>
	/// Brings the parts list in.
	/// </summary>
	public static void OpenListParts( PlayerParts editType )
	{
		MoveListUI( m_GUIListParts, TweenMover.STATE.BRINGIN );
	}

	/// <summary>
	/// Takes the parts list out.
	/// </summary>
	public static void CloseListParts( PlayerParts editType )
	{
		MoveListUI( m_GUIListParts, TweenMover.STATE.DISMISS );
	}

	/// <summary>
	/// Turns the parts list to the next type, sliding in from the right.
	/// </summary>
	public static void RightPageListParts( int nowIndex, int nextIndex )
	{
		TurnPageListParts( nextIndex, "ListPartsMoveOpen1" );
	}

	/// <summary>
	/// Turns the parts list to the previous type, sliding in from the left.
	/// </summary>
	public static void LeftPageListParts( int nowIndex, int nextIndex )
	{
		TurnPageListParts( nextIndex, "ListPartsMoveOpen" );
	}

	// ページを次のタイプに書き換えてスライド
	private static void TurnPageListParts( int nextIndex, string animName )
	{
		if( m_GUIListParts == null ) {
			return;
		}
		m_ListPartsPage = nextIndex;
		UpdateListPartsPage( m_EditType, nextIndex );

		Transform page = m_GUIListParts.transform.FindChild( "Page" );
		if( page != null && page.animation != null ) {
			page.animation.Play( animName );
		}
	}

	/// <summary>
	/// True while the parts list moves in or out or its page slides.
	/// </summary>
	public static bool IsMovePageListParts()
	{
		if( m_GUIListParts == null ) {
			return false;
		}
		TweenMover mover = m_GUIListParts.GetComponent<TweenMover>();
		if( mover != null && mover.IsPlay() ) {
			return true;
		}
		Transform page = m_GUIListParts.transform.FindChild( "Page" );
		if( page != null && page.animation != null && page.animation.isPlaying ) {
			return true;
		}
		return false;
	}

	#endregion

	#region キャノンリスト(ListCannon)

	/// <summary>
	/// Brings the cannon list in with no kind open.
	/// </summary>
	public static void OpenListCannon( PlayerParts editType )
	{
		m_ListCannonKind = -1;
		MoveListUI( m_GUIListCannon, TweenMover.STATE.BRINGIN );
	}

	/// <summary>
	/// Takes the cannon list out.
	/// </summary>
	public static void CloseListCannon( PlayerParts editType )
	{
		m_ListCannonKind = -1;
		MoveListUI( m_GUIListCannon, TweenMover.STATE.DISMISS );
	}

	/// <summary>
	/// Fills the cannon list for body part editType: the kind buttons with their free counts,
	/// the level panels (of the open kind, else of kind page), the remove button and the
	/// cannons now on the part's barrels.
	/// </summary>
	public static void UpdateListCannon( int editType, int page )
	{
		if( m_GUIListCannon == null ) {
			return;
		}
		Transform nowObj = m_GUIListCannon.transform;
		SetChildFontText( nowObj, "BgPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + editType ) );
		SetChildFontText( nowObj, "CannonPanel_5/BgFont", GameStrings.GetString( "UI_DIALOG_REMOVE" ) );
		UpdateListCannonKind();

		// レベル一覧は種類を開いている時だけ表示
		if( m_ListCannonKind >= 0 ) {
			SetChildActive( nowObj, "CannonLevel", true );
			UpdateListCannonLevel( m_ListCannonKind );
		} else {
			UpdateListCannonLevel( page );
			SetChildActive( nowObj, "CannonLevel", false );
		}
		UpdateListCannonDate( editType );
	}

	// 種類ボタン(名前と空き数)
	private static void UpdateListCannonKind()
	{
		for( int k = 0; k < CannonKindMax; k++ ) {
			Transform kind = m_GUIListCannon.transform.FindChild( "CannonKind_" + k );
			if( kind == null ) {
				continue;
			}
			int count = 0;
			for( int l = 0; l < CannonLevelMax; l++ ) {
				int empty = Main.GetEmptyCannonCount( k, l );
				if( empty > 0 ) {
					count += empty;
				}
			}
			SetChildFontText( kind, "NameFont", GameStrings.GetString( "CANNON_TYPE_" + k ) );
			SetChildFontText( kind, "CountFont", string.Format( GameStrings.GetString( "UI_COUNT" ), count ) );
			// 開いている種類以外は暗く
			SetButtonColor( kind, ( m_ListCannonKind < 0 || m_ListCannonKind == k ) );
		}
	}

	// 種類のレベル別パネル
	private static void UpdateListCannonLevel( int kind )
	{
		Transform grp = m_GUIListCannon.transform.FindChild( "CannonLevel" );
		if( grp == null ) {
			return;
		}
		CannonParameter cannonParam = ParamManager.GetCannonParam();
		for( int l = 0; l < CannonLevelMax; l++ ) {
			Transform panel = grp.FindChild( "CannonPanel_" + l );
			if( panel == null ) {
				continue;
			}
			CannonParam param = null;
			if( cannonParam != null ) {
				param = cannonParam.GetParam( kind * CannonLevelMax + l );
			}
			SetChildFontText( panel, "NameFont", GetCannonNameText( (PlayerShots)kind, l ) );
			SetChildFontText( panel, "AttackFont", ( param != null ) ? string.Format( GameStrings.GetString( "UI_DIALOG_ATTACK" ), param.attack ) : string.Empty );
			SetChildFontText( panel, "CostFont", ( param != null ) ? string.Format( GameStrings.GetString( "UI_DIALOG_COST" ), param.cost ) : string.Empty );
			// 未作成か、空き数
			if( Data.GetCannonCreated( kind, l ) ) {
				SetChildFontText( panel, "CountFont", string.Format( GameStrings.GetString( "UI_CANNONCOUNT" ), Main.GetEmptyCannonCount( kind, l ) ) );
			} else {
				SetChildFontText( panel, "CountFont", GameStrings.GetString( "UI_LAB_NOCREATE" ) );
			}
			ShowOnlyChild( panel.FindChild( "CannonIcon" ), "Cannon" + kind + l );
		}
	}

	// 部位の筒に載っているキャノン
	private static void UpdateListCannonDate( int editType )
	{
		if( editType < 0 || editType >= PlayerFighter.playerParts.Length ) {
			return;
		}
		PlayerPart part = PlayerFighter.playerParts[editType];
		if( part == null || part.gunBarrels == null ) {
			return;
		}
		Transform nowObj = m_GUIListCannon.transform;
		SetChildFontText( nowObj, "DatePanel/BgFont", GetPartsDateText( (PlayerParts)editType, part.type, part.level ) );
		for( int j = 0; j < CannonLevelMax; j++ ) {
			Transform barrel = nowObj.FindChild( "DatePanel/Barrel" + j );
			if( barrel == null ) {
				continue;
			}
			barrel.gameObject.SetActiveRecursively( j < part.gunBarrels.Count );
			if( j < part.gunBarrels.Count ) {
				SetChildFontText( barrel, "NameFont", GetCannonNameText( part.gunBarrels[j].playerShots, part.gunBarrels[j].level ) );
			}
		}
	}

	/// <summary>
	/// Opens cannon kind type: its level panels are shown and filled.
	/// </summary>
	public static void OpenCannonKind( int type )
	{
		if( m_GUIListCannon == null ) {
			return;
		}
		m_ListCannonKind = type;
		SetChildActive( m_GUIListCannon.transform, "CannonLevel", true );
		UpdateListCannonLevel( type );
		UpdateListCannonKind();
	}

	/// <summary>
	/// Closes cannon kind type when it is the open one: the level panels are hidden.
	/// </summary>
	public static void CloseCannonKind( int type )
	{
		if( m_GUIListCannon == null ) {
			return;
		}
		if( m_ListCannonKind != type ) {
			return;
		}
		m_ListCannonKind = -1;
		SetChildActive( m_GUIListCannon.transform, "CannonLevel", false );
		UpdateListCannonKind();
	}

	#endregion

	#region 格納庫(Hunger)

	/// <summary>
	/// Writes the hangar's labels, the cannon cost against the parts' budget and the honey.
	/// </summary>
	public static void UpdateHungerStrings()
	{
		if( m_GUIHunger == null ) {
			return;
		}
		Transform nowObj = m_GUIHunger.transform;

		SetChildFontText( nowObj, "BgPanel/BgFont", GameStrings.GetString( "UI_SETUP_HUNGER" ) );
		SetChildFontText( nowObj, "BackPanel/BgFont", GameStrings.GetString( "BUTTON_BACK" ) );
		SetChildFontText( nowObj, "StartPanel/BgFont", GameStrings.GetString( "UI_SETUP_SELECT" ) );
		SetChildFontText( nowObj, "SetupPanel/BgFont", GameStrings.GetString( "UI_SETUP_HEAD" ) );
		SetChildFontText( nowObj, "LabPanel/BgFont", GameStrings.GetString( "UI_HUNGER_LAB" ) );
		SetChildFontText( nowObj, "CannonPanel/BgFont", GameStrings.GetString( "UI_HUNGER_CANNONRESET" ) );
		// 部位ボタン(PARTS_KIND はPlayerPartsの順)
		SetChildFontText( nowObj, "HeadPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)PlayerParts.Head ) );
		SetChildFontText( nowObj, "RWingPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)PlayerParts.RWing ) );
		SetChildFontText( nowObj, "LWingPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)PlayerParts.LWing ) );
		SetChildFontText( nowObj, "TailPanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + (int)PlayerParts.Tail ) );

		// コスト 装備 / 予算
		SetChildFontText( nowObj, "CostPanel/CostHead", GameStrings.GetString( "UI_HUNGER_COST" ) );
		SetChildFontText( nowObj, "CostPanel/CostFont", GetEquipCannonCost( -1, -1 ).ToString() + " / " + GetPartsCostTotal().ToString() );

		SetChildFontText( nowObj, "HoneyPanel/HoneyPot/HoneyFont", "" + Data.GetHoneyCount() );
	}

	/// <summary>
	/// Names the part being changed on the hangar; editType -1 hides the name.
	/// </summary>
	public static void UpdateHungerPartsName( int editType, int type, int level )
	{
		if( m_GUIHunger == null ) {
			return;
		}
		Transform nowObj = m_GUIHunger.transform;
		if( editType < 0 ) {
			// 画面の出し直しで古い名前が出ないよう文字も消す
			SetChildFontText( nowObj, "PartsNamePanel/BgFont", string.Empty );
			SetChildActive( nowObj, "PartsNamePanel", false );
			return;
		}
		SetChildActive( nowObj, "PartsNamePanel", true );
		string name = string.Empty;
		PartsParameter partsParam = ParamManager.GetPartsParam();
		if( partsParam != null ) {
			PartsParam param = partsParam.GetParamData( (PlayerParts)editType, type, level );
			if( param != null ) {
				name = param.viewName;
			}
		}
		SetChildFontText( nowObj, "PartsNamePanel/BgFont", GameStrings.GetString( "PARTS_KIND_" + editType ) + "\n" + name );
	}

	/// <summary>
	/// Refreshes the hangar lists' data after a change: mode 0 the cannon list (barrels, kind
	/// counts, open kind), mode 1 the parts list (equipped part, owned parts).
	/// </summary>
	public static void UpdateHungerDateString( int mode )
	{
		if( mode == 0 ) {
			if( m_GUIListCannon == null ) {
				return;
			}
			UpdateListCannonKind();
			if( m_ListCannonKind >= 0 ) {
				UpdateListCannonLevel( m_ListCannonKind );
			}
			UpdateListCannonDate( (int)m_EditType );
		} else {
			if( m_GUIListParts == null ) {
				return;
			}
			UpdateListPartsDate( m_EditType );
			UpdateListPartsPage( m_EditType, m_ListPartsPage );
		}
	}

	#endregion

	#region 研究所(Lab)

	/// <summary>
	/// Refreshes the lab: labels, honey, and the tab area of cannon kind type (barrel elem is being
	/// edited when 0 or more).
	/// </summary>
	public static void UpdateLab( int type, int honey, int elem )
	{
		if( m_GUILab == null ) {
			return;
		}
		Transform nowObj = m_GUILab.transform;
		SetChildFontText( nowObj, "BgPanel/BgFont", GameStrings.GetString( "UI_LAB_HEAD" ) );
		SetChildFontText( nowObj, "BackPanel/BgFont", GameStrings.GetString( "BUTTON_BACK" ) );
		SetChildFontText( nowObj, "BuyHead/BuyMatFont", GameStrings.GetString( "UI_LAB_BUYMAT" ) );
		SetChildFontText( nowObj, "HoneyPanel/HoneyPot/HoneyFont", "" + honey );

		UpdateLabTab( type, elem );
	}

	#endregion
}
