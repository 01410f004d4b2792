/*
 * Draws the lab (cannon part shop) and help screens by finding child transforms by name under the
 * class's GUI roots (m_GUILab, m_GUILabTabArea, m_GUILabCannon, m_GUIHelp, m_GUIHelpPage) and
 * writing their text, colours, active state and collider flags. The lab views read cannon and
 * material parameters from ParamManager and balances from Data. AddCannonLab and BuyHoneyToMat are
 * the two methods here that change Data, and each saves only after a successful payment, so the
 * lab views show new counts only once they are redrawn. UpdateLabCannon also records the detail
 * window's button mode in the shared flags m_isCreateCannon, m_isToCustom and m_isCannonSet. The
 * help methods switch page panels with named animations, and IsMoveHelpPage reports whether any of
 * them is still playing.
 */
using UnityEngine;

/// <summary>
/// ゲーム中UI
/// </summary>
public static partial class GUIManager {
	/// <summary>
	/// ラボ用タブ部分の更新
	/// </summary>
	/// <param name="page">Page.</param>
	/// <param name="elem">Elem.</param>
	public static void UpdateLabTab( int page, int elem  )
	{
		// Redraws the lab tab area for cannon kind `page` in four passes: tab headers, per-level
		// seats, per-level buy buttons, then the three material purchase panels. elem is the
		// barrel index being edited; a negative elem hides every in/out check frame.
		exSprite exsp = null;
		exSpriteFont font  = null;
		Transform  nowObj  = null;
		Transform  child   = null;
		Transform  font_tr = null;

		CannonParameter cannonParam = ParamManager.GetCannonParam();
		// With no cannon parameters loaded nothing is redrawn, so every lab widget keeps what it
		// last showed.
		if( cannonParam == null ) {
			return;
		}

		nowObj = m_GUILab.transform;
		if( nowObj != null ) {
			// タブ内表示の更新
			PlayerPart playerPart = Player.playerFighterScript.GetPlayerPart( m_EditType );
			// Each tab i stands for one cannon kind. The selected tab (i == page) is drawn white
			// and the others gray, with their text at half alpha, so page 2 highlights only Tab2.
			// Names and material counts are written for every tab, not only the selected one.
			for( int i = 0; i < CannonKindMax; i++ ) {
				child = m_GUILabTabArea.transform.FindChild( "Tab" + i );
				if( child != null ) {
					// タイプ名
					font_tr = child.FindChild( "NameFont" );
					if( font_tr != null ) {
						font           = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							font.text    = GameStrings.GetString( "CANNON_TYPE_" + i );
						}
					}
					font_tr = child.FindChild( "ValueFont" );
					if( font_tr != null ) {
						font            = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							// UI_COUNT is a format string, filled here with the owned material
							// count of kind i.
							font.text    = string.Format(GameStrings.GetString( "UI_COUNT" ),Data.GetMaterialCount( i ));
						}
					}

					// Enumerating a Transform visits direct children only, so only sprites and
					// fonts one level below each tab are recoloured.
					foreach( Transform ctr in child ) {
						exsp  = ctr.GetComponent<exSprite>();
						if( exsp != null ) {
							if( page == i ) {
								exsp.color = Color.white;
							} else {
								exsp.color = Color.gray;
							}
						}
						font  = ctr.GetComponent<exSpriteFont>();
						if( font != null ) {
							if( page == i ) {
								font.topColor = Color.white;
								font.botColor = Color.white;
							} else {
								font.topColor = new Color( 1f, 1f, 1f, 0.5f );
								font.botColor = new Color( 1f, 1f, 1f, 0.5f );
							}
						}
					}
				}
			}

			// 残りパーツ表示の更新
			for(int i = 0; i < CannonLevelMax; i++ ) {
				// 現在のパーツ所持個数を取得
				int emptyElement = Data.GetCannonCount( page, i );

				// 作成可能なパーツかを取得
				CannonParam cannonParam_tmp  = cannonParam.GetParam( page, i );
				// emptyElement above is Data's stored count for this kind and level and only
				// decides, further down, whether the check frames can show. A level with no
				// parameter entry is skipped, leaving its seat as last drawn.
				if( cannonParam_tmp == null ) {
					continue;
				}

				child = m_GUILabTabArea.transform.FindChild( "Seat" + i );
				if( child != null ) {
					// 攻撃力
					font_tr = child.FindChild( "AttackFont" );
					if( font_tr != null ) {
						font            = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							font.text    = GameStrings.GetString( "UI_LAB_ATTACK" ) + cannonParam_tmp.attack;
						}
					}
					// 消費MP
					font_tr = child.FindChild( "CostFont" );
					if( font_tr != null ) {
						font            = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							font.text    = GameStrings.GetString( "UI_LAB_COST" ) + cannonParam_tmp.cost;
						}
					}
					// Lv
					font_tr = child.FindChild( "LvFont" );
					if( font_tr != null ) {
						font            = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							// Levels are zero-based here, so level index 0 is labelled Lv1.
							font.text    = "Lv" + (i + 1);
						}
					}

					// 個数
					font_tr = child.FindChild( "CountFont" );
					if( font_tr != null ) {
						font            = font_tr.GetComponent<exSpriteFont>();
						if( font        != null ) {
							// An uncreated level shows the not-created label instead of a count; a
							// created one shows the count from Main.GetEmptyCannonCount rather
							// than the Data count read above.
							if( !Data.GetCannonCreated(page, i) ) {
								font.text = GameStrings.GetString( "UI_LAB_NOCREATE" );
							} else {
								// 残り個数を取得
								int i_count = Main.GetEmptyCannonCount( page, i );
								font.text = string.Format(GameStrings.GetString( "UI_CANNONCOUNT" ), i_count);
							}
						}
					}

					// セットされてるかどうかの表示関連***************
					Transform in_frame  = null;
					Transform out_frame = null;
					exSprite in_sprite  = null;
					exSprite out_sprite = null;
					BoxCollider in_col	= null;
					BoxCollider out_col	= null;
					// Frame names carry the level index, so level 1 looks for CheckIn1 and
					// CheckOut1 under Seat1. Both frames are first activated and enabled, and the
					// branches below then turn off whichever should not show.
					in_frame			= child.FindChild( "CheckIn"  + i );
					out_frame			= child.FindChild( "CheckOut" + i );
					if( in_frame != null ) {
						// 表示を有効に
						in_frame.gameObject.SetActiveRecursively( true );
						// 表示のenabledをtrue
						in_sprite  = in_frame.GetComponent<exSprite>();
						in_sprite.enabled = true;
						// コライダーを取得
						in_col = in_frame.GetComponent<BoxCollider>();
					}
					if( out_frame != null ) {
						// 表示を有効に
						out_frame.gameObject.SetActiveRecursively( true );
						// 表示のenabledをtrue
						out_sprite = out_frame.GetComponent<exSprite>();
						out_sprite.enabled = true;
						// コライダーを取得
						out_col = out_frame.GetComponent<BoxCollider>();
					}

					// 改造中
					if( elem >= 0 ) {
						// While editing, both frames hide when no parts of this level are held or
						// no edit target is set.
						if( emptyElement <= 0 || m_EditParts == null ) {
							// 表示のenabledをfalse
							if( in_sprite  != null ) { in_sprite.enabled  = false; in_col.enabled  = false; }
							if( out_sprite != null ) { out_sprite.enabled = false; out_col.enabled = false; }
						}
						else if( m_EditParts != null ) {
							if( playerPart != null ) {
								// For the edited barrel, the seat whose kind and level match the
								// barrel's current shot shows CheckIn and every other seat shows
								// CheckOut; page is cast to PlayerShots for the comparison.
								// Colliders follow their sprites, so a hidden frame also stops
								// taking clicks.
								if( playerPart.gunBarrels[elem].playerShots == (PlayerShots)(page) &&
								    playerPart.gunBarrels[elem].level       == i    ) {
									// In
									if( in_frame != null ) { in_sprite.enabled = true; in_col.enabled = true; }
									// Out
									if( out_frame != null ) { out_sprite.enabled = false; out_col.enabled = false; }
								}
								else {
									// In
									if( in_frame != null ) { in_sprite.enabled = false; in_col.enabled = false; }
									// Out
									if( out_frame != null ) { out_sprite.enabled = true; out_col.enabled = true; }
								}
							} else {
								// In
								if( in_frame != null ) { in_sprite.enabled  = false; in_col.enabled  = false; }
								// Out
								if( out_frame != null ) { out_sprite.enabled = false; out_col.enabled = false; }
							}
						}
					}
					// 非改造中
					else {
						// 表示のenabledをfalse
						if( in_sprite  != null ) { in_sprite.enabled  = false; in_col.enabled  = false; }
						// Outside editing neither check frame shows on any seat.
						if( out_sprite != null ) { out_sprite.enabled = false; out_col.enabled = false; }
					}

					// タイプ別フレームの表示****************
					for( int j = 0; j < CannonKindMax; j++ ) {
						// Seat art is named by kind then level, so kind 2 at level 1 is
						// "Cannon21"; only the art for the current kind stays active.
						font_tr = child.FindChild( "Cannon" + j + i );
						if( font_tr != null ) {
							if( page == j ) {
								// 現在のタイプのみ表示
								font_tr.gameObject.SetActiveRecursively( true );
							} else {
								// それ以外は非表示
								font_tr.gameObject.SetActiveRecursively( false );
							}
						}
					}
				}
			}

			// 購入タブ表示の更新************************
			int now_mat         = Data.GetMaterialCount( page );
			int now_price       = Data.GetHoneyCount();
			int now_cost        = 0;
			for ( int i = 0; i < CannonLevelMax; i++ ) {
				// 現在ページのパーツデータを取得
				CannonParam cParam   = cannonParam.GetParam( page, i );
				if( cParam == null ) {
					continue;
				}
				child = m_GUILabTabArea.transform.FindChild( "Buy" + i );
				if( child != null ) {
					// An uncreated level offers creation paid in materials of this kind; a created
					// level offers another copy paid in honey. The button is white with its
					// collider on when the balance covers the cost, as 5 materials against a
					// materialCount of 3 does, and gray with its collider off otherwise.
					if( !Data.GetCannonCreated( page, i ) ) {
						now_cost = cParam.materialCount;
						if( now_mat >= now_cost ) {
							// 作成ボタンの表示設定
							font_tr = child.FindChild( "BuyFrame" + i );
							if( font_tr != null ) {
								font_tr.gameObject.SetActiveRecursively( true );
								font_tr.GetComponent<exSprite>().color = Color.white;
								font_tr.GetComponent<BoxCollider>().enabled = true;
							}
							font_tr = child.FindChild( "BuyFrame" + i + "/BuyFont" );
							if( font_tr != null ) {
								font      = font_tr.GetComponent<exSpriteFont>();
								if( font != null ) {
									font.text      = GameStrings.GetString( "UI_LAB_CREATE" );
									font.topColor  = Color.white;
									font.botColor  = Color.white;
								}
							}
						}
						else {
							// 作成ボタンの表示設定
							font_tr = child.FindChild( "BuyFrame" + i );
							if( font_tr != null ) {
								font_tr.GetComponent<exSprite>().color = Color.gray;
								font_tr.GetComponent<BoxCollider>().enabled = false;
							}
							font_tr = child.FindChild( "BuyFrame" + i + "/BuyFont" );
							if( font_tr != null ) {
								font      = font_tr.GetComponent<exSpriteFont>();
								if( font != null ) {
									font.text      = GameStrings.GetString( "UI_LAB_CREATE" );
									font.topColor  = Color.gray;
									font.botColor  = Color.gray;
								}
							}
						}

						// H表示の非表示
						font_tr = child.FindChild( "HoneyIcon" );
						// Creation is paid in materials, so the honey icon is hidden and only the
						// current kind's material icon shows next to the cost.
						if( font_tr != null ) {
							font_tr.gameObject.SetActiveRecursively( false );
						}

						// Mat表示
						for( int j = 0; j < CannonKindMax; j++ ) {
							font_tr = child.FindChild( "Mat/UIMaterial_" + j );
							if( font_tr != null ) {
								font_tr.gameObject.SetActiveRecursively( ( page == j ) ? true : false );
							}
						}
						font_tr = child.FindChild( "Mat/CountFont" );
						if( font_tr != null ) {
							font      = font_tr.GetComponent<exSpriteFont>();
							if( font != null ) {
								font.text = string.Format(GameStrings.GetString( "UI_COUNT" ),now_cost);
							}
						}
					} else {
						// For a created level the cost becomes the honey price, e.g. 120 honey
						// held against a price of 150 grays the button out.
						now_cost = cParam.price;
						if( now_price >= now_cost ) {
							// 購入ボタンの表示設定
							font_tr = child.FindChild( "BuyFrame" + i );
							if( font_tr != null ) {
								font_tr.gameObject.SetActiveRecursively( true );
								font_tr.GetComponent<exSprite>().color = Color.white;
								font_tr.GetComponent<BoxCollider>().enabled = true;
							}
							font_tr = child.FindChild( "BuyFrame" + i + "/BuyFont" );
							if( font_tr != null ) {
								font      = font_tr.GetComponent<exSpriteFont>();
								if( font != null ) {
									font.text      = GameStrings.GetString( "UI_BUY" );
									font.topColor  = Color.white;
									font.botColor  = Color.white;
								}
							}
						}
						else {
							// 購入ボタンの表示設定
							font_tr = child.FindChild( "BuyFrame" + i );
							if( font_tr != null ) {
								font_tr.GetComponent<exSprite>().color = Color.gray;
								font_tr.GetComponent<BoxCollider>().enabled = false;
							}
							font_tr = child.FindChild( "BuyFrame" + i + "/BuyFont" );
							if( font_tr != null ) {
								font      = font_tr.GetComponent<exSpriteFont>();
								if( font != null ) {
									font.text      = GameStrings.GetString( "UI_BUY" );
									font.topColor  = Color.gray;
									font.botColor  = Color.gray;
								}
							}
						}
		
						// H表示のを表示
						font_tr = child.FindChild( "HoneyIcon" );
						// Buying shows the honey icon with the price, hides every material icon
						// and clears the material count text.
						if( font_tr != null ) {
							font_tr.gameObject.SetActiveRecursively( true );
						}

						font_tr = child.FindChild( "HoneyIcon/PriceFont" );
						if( font_tr != null ) {
							font      = font_tr.GetComponent<exSpriteFont>();
							if( font != null ) {
								font.text = string.Format(GameStrings.GetString( "UI_POINT" ),cParam.price);
							}
						}

						// Mat表示
						for( int j = 0; j < CannonKindMax; j++ ) {
							font_tr = child.FindChild( "Mat/UIMaterial_" + j );
							if( font_tr != null ) {
								font_tr.gameObject.SetActiveRecursively( false );
							}
						}
						font_tr = child.FindChild( "Mat/CountFont" );
						if( font_tr != null ) {
							font      = font_tr.GetComponent<exSpriteFont>();
							if( font != null ) {
								font.text = string.Empty;
							}
						}
					}
				}
			}

			// マテリアル追加タブのデータの更新
			if( nowObj != null ) {
				// Fills exactly three material panels, BuyMatPanel0 to BuyMatPanel2, each showing
				// the current kind's material icon, the bundle size matParam.buyCount[i] and a
				// price of buyCount[i] times the kind's memoryPrice, so a bundle of 10 at
				// memoryPrice 30 shows 300.
				MaterialParameter matParam  = ParamManager.GetMaterialParam();
				MaterialParam param         = null;
				GameObject      mat_obj     = null;
				if( matParam    != null ) {
					param = matParam.GetParam( page );
				}
				for( int i = 0; i < 3; i++ ) {
					child = nowObj.FindChild( "BuyMatPanel" + i + "/Mat" );
					for( int j = 0; j < CannonKindMax; j++ ) {
						mat_obj = child.FindChild("UIMaterial_" + j).gameObject;
						if( mat_obj != null ) {
							mat_obj.SetActiveRecursively( ( page == j ) ? true : false );
						}
					}
					font_tr = child.FindChild("CountFont");
					if( font_tr != null ) {
						font = font_tr.GetComponent<exSpriteFont>();
						// The bundle size is written only when a per-kind parameter exists;
						// otherwise the label keeps its previous text.
						if( font != null && param != null ) {
							font.text = string.Format(GameStrings.GetString( "UI_COUNT" ),matParam.buyCount[i]);
						}
					}

					child = nowObj.FindChild( "BuyMatPanel" + i + "/HoneyIcon" );
					font_tr = child.FindChild("BuyMatFont");
					if( font_tr != null ) {
						font = font_tr.GetComponent<exSpriteFont>();
						if( font != null ) {
							// The price is cleared first, so a missing per-kind parameter leaves
							// it blank instead of showing an earlier kind's price.
							font.text = string.Empty;
							if( param != null ) {
								// Concatenating with string.Empty prints the bare number, without
								// the UI_COUNT format used for counts.
								font.text = string.Empty + matParam.buyCount[i] * param.memoryPrice;
							}
						}
					}
				}
			}
		}

		return;
	}

	/// <summary>
	/// ラボ用のパーツ追加または購入処理
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public static bool AddCannonLab( int type, int level )
	{
		// Pays for cannon kind type at level. An uncreated level costs its materialCount of that
		// kind's materials and is marked created without adding a copy; a created level costs its
		// honey price and raises the stored count by one. Returns false with nothing changed when
		// parameters are missing or the balance is short; otherwise saves and returns true.
		if( !Property.release ) {
			// The log is written only when Property.release is false.
			Debug.Log( "AddCannonLab : type[" + type + "] / level[" + level + "]" );
		}

		// 残りカノン枚数を割り出し
		int cNum = Data.GetCannonCount( type, level );
		// 各タイプの素材数を支払う
		int mNum = Data.GetMaterialCount( type );
		// pri holds whichever cost applies to the branch taken below.
		int pri  = 0;

		CannonParameter cannonParam = ParamManager.GetCannonParam();
		if( cannonParam == null ) {
			return false;
		}

		CannonParam param = cannonParam.GetParam( type, level );
		if( param == null ) {
			return false;
		}

		if( !Data.GetCannonCreated( type,level ) ) {
			pri = param.materialCount;
			// Refuses when the balance would go negative, e.g. 4 materials against a cost of 5
			// gives -1.
			if(( Data.GetMaterialCount( type ) - pri ) < 0 ) {
				return false;
			}
			mNum -= pri;
			// Writes back the reduced total, e.g. 7 materials minus a cost of 5 leaves 2. The
			// level is then marked created, and the CANNON_BYU_MEMORY tutorial starts only if it
			// has not ended and CANNON_CREATE has.
			Data.SetMaterialCount( type, mNum );
			// 作成済みにしておく
			Data.SetCannonCreated( type,level, 1 );
			// マテリアル追加チュートリアル
			if( !Data.GetTutorialEnd( (int)TUT_STATE.CANNON_BYU_MEMORY ) &&
			     Data.GetTutorialEnd( (int)TUT_STATE.CANNON_CREATE )       ) {
				// パーツショップ(マテリアル追加)チュートリアルへ移行
				TutorialManager.PlayTutorial( TUT_STATE.CANNON_BYU_MEMORY );
			}
		}
		else {
			pri = param.price;
			// Buying a copy is refused when the honey held is below the price.
			if(( Data.GetHoneyCount() - pri ) < 0 ) {
				return false;
			}
			// cNum was read before the checks, so each successful call adds exactly one copy.
			cNum++;
			Data.SetCannonCount( type, level, cNum );
			// The CANNON_BYU tutorial starts only if it has not ended and CANNON_BYU_MEMORY has,
			// so an ended step is not replayed.
			Data.AddHoneyCount( -pri );
			// パーツ購入チュートリアル
			if( !Data.GetTutorialEnd( (int)TUT_STATE.CANNON_BYU ) &&
			     Data.GetTutorialEnd( (int)TUT_STATE.CANNON_BYU_MEMORY ) ) {
				// パーツショップ(パーツ購入)チュートリアルへ移行
				TutorialManager.PlayTutorial( TUT_STATE.CANNON_BYU );
			}
		}
		// Every refusal returns earlier, so saving happens only after a payment has gone through.
		Data.Save();

		return true;
	}

	/// <summary>
	/// マテリアル購入処理
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="add"> Add.</param>
	/// <param name="cost">Cost.</param>
	public static bool BuyHoneyToMat( int type, int add, int cost )
	{
		// 現在の季節ハニーを取得
		int nHoney = Data.GetHoneyCount();
		
		// Trades cost honey for add materials of kind type. It refuses when cost exceeds the honey
		// held, e.g. 90 honey against a cost of 100; otherwise it adds the materials, subtracts
		// the honey and saves. The amounts are used as given, and nothing here compares them with
		// the material parameters.
		if( nHoney - cost < 0 ) {
			return false;
		}

		// マテリアル追加
		int nMat  = Data.GetMaterialCount( type );
		nMat     += add;
		Data.SetMaterialCount( type, nMat );

		// ハニー支払い
		Data.AddHoneyCount( -cost );

		// Saving after both writes stores the new material and honey counts together.
		Data.Save();

		return true;
	}

	/// <summary>
	/// ラボ用カノン改造フレームの更新
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public static void UpdateLabCannon( int type, int level, int cannonElem )
	{
		// Fills the cannon detail window for one kind and level, then sets the start button. A
		// negative cannonElem gives the customise label; otherwise the button offers set or remove
		// for barrel cannonElem of part m_EditType. Missing parameters blank the cost and stat
		// texts.
		Transform nowObj      = m_GUILabCannon.transform;
		Transform prog_obj    = nowObj.FindChild( "Window" );
		Transform start_obj   = nowObj.FindChild( "StartPanel" );
		Transform child       = null;
		exSpriteFont font     = null;

		// 生成済みかの判定を取る
		bool      is_create   = Data.GetCannonCreated( type, level );
		// プレイヤーパーツに対する編集かの判定を取る
		bool      is_edit     = ( cannonElem < 0 );

		// パラメータ取得
		CannonParameter cannonParam = ParamManager.GetCannonParam();
		CannonParam     param       = null;
		if( cannonParam != null ) {
			param = cannonParam.GetParam( type, level );
		}

		if( prog_obj != null ) {
			// 名前パネル
			child = prog_obj.FindChild( "BgPanel/NameFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					// Shows the kind name followed by the UI_LV format filled with level + 1, so
					// level 0 reads as level 1.
					font.text = GameStrings.GetString( "CANNON_TYPE_" + type ) + " " + string.Format(GameStrings.GetString( "UI_LV" ),(level + 1));
				}
			}

			// カノン画像
			child = prog_obj.FindChild( "CannonIcon" );
			if( child != null ) {
				foreach( Transform ctr in child ) {
					// Only the child named "Cannon" + type + level, such as Cannon03 for kind 0 at
					// level 3, stays active.
					ctr.gameObject.SetActiveRecursively( ( ctr.name == "Cannon" + type + level ) ? true : false );
				}
			}

			// 残りパーツ表示
			child = prog_obj.FindChild( "CountFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					font.text = string.Format(GameStrings.GetString( "UI_LAB_CANNONCOUNT" ),Main.GetEmptyCannonCount( type, level ));
				}
			}

			// 画像表示/文字表示
			m_isCreateCannon = false;
			child = prog_obj.FindChild( "CreatePanel/BgFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					if( is_create ) {
						font.text = GameStrings.GetString( "UI_BUY" );
						m_isCreateCannon = false;
					} else {
						font.text = GameStrings.GetString( "UI_LAB_CREATE" );
						m_isCreateCannon = true;
					}
				}
			}
			// 個数表示
			child = prog_obj.FindChild( "MatPanel/CostFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					if( param  != null ) {
						int count = 0;
						// A created level shows its honey price; an uncreated one shows its
						// material cost clamped at zero, so a negative materialCount displays as
						// 0.
						if( is_create ) {
							count = param.price;
						} else {
							count = param.materialCount;
							if( count < 0 ) {
								count = 0;
							}
						}
						font.text = string.Format(GameStrings.GetString( "UI_COUNT" ),count);
					} else {
						font.text = string.Empty;
					}
				}
			}
			// ハニーのアイコンを表示
			child = prog_obj.FindChild( "MatPanel/HoneyIcon" );
			if( child != null ) {
				// The honey icon is shown exactly when the level is created, matching the price
				// shown in that case.
				child.gameObject.SetActiveRecursively( Data.GetCannonCreated( type, level ) );
			}
			// マテリアルのタイプ別アイコンを表示
			child = prog_obj.FindChild( "MatPanel/Mat" );
			if( child != null ) {
				// Material icons show only for creation, and then only the icon for this kind,
				// e.g. UIMaterial_2 for kind 2.
				if( is_create ) {
					// 何も表示しない
					child.gameObject.SetActiveRecursively( false );
				} else {
					// タイプ別のアイコンを表示
					child.gameObject.SetActiveRecursively( true );
					foreach( Transform ctr in child ) {
						ctr.gameObject.SetActiveRecursively( ( ctr.name == "UIMaterial_" + type ) ? true : false );
					}
				}
			}

			// 攻撃力
			child = prog_obj.FindChild( "StatePanel/AttackFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					if( param  != null ) {
						font.text = GameStrings.GetString( "UI_LAB_ATTACK" ) + param.attack;
					} else {
						font.text = string.Empty;
					}
				}
			}
			// 消費MP
			child = prog_obj.FindChild( "StatePanel/CostFont" );
			if( child != null ) {
				font       = child.GetComponent<exSpriteFont>();
				if( font   != null ) {
					if( param  != null ) {
						font.text = GameStrings.GetString( "UI_LAB_COST" ) + param.cost;
					} else {
						font.text = string.Empty;
					}
				}
			}
		}

		// The button mode goes into m_isToCustom and m_isCannonSet; in the customise case
		// m_isCannonSet keeps whatever value it had before.
		if( start_obj != null ) {
			// ボタンの表示切り替え
			font  = start_obj.FindChild( "StartFont" ).GetComponent<exSpriteFont>();
			// プレイヤーパーツの改造かどうか
			if( is_edit ) {
				// 装着フレーム
				font.text        = GameStrings.GetString( "UI_LABCANNON_CSTM" );
				m_isToCustom     = true;
			}
			// プレイヤーパーツの改造ではない時の処理
			else {
				m_isToCustom     = false;
				bool    is_set   = false;
				// Set is offered when the barrel exists and is either empty (PlayerShots.None) or
				// holds a different level; only the level is compared here, not the shot kind. An
				// index past the barrel list leaves is_set false, giving the remove label.
				if( PlayerFighter.playerParts[(int)m_EditType].gunBarrels.Count > cannonElem ) {
					if( PlayerFighter.playerParts[(int)m_EditType].gunBarrels[cannonElem].playerShots != PlayerShots.None ) {
						Debug.Log( PlayerFighter.playerParts[(int)m_EditType].gunBarrels[cannonElem].level + " != " + level );
						if( PlayerFighter.playerParts[(int)m_EditType].gunBarrels[cannonElem].level != level ) {
							is_set = true;
						}
					} else {
						is_set = true;
					}
				}
				// The set label also needs an edit target in m_EditParts; without one the button
				// shows remove.
				if(( m_EditParts != null ) &&
				    is_set ) {
					// セットフレーム
					font.text        = GameStrings.GetString( "UI_LABCANNON_SET" );
					m_isCannonSet    = true;
				} else {
					// 脱着フレーム
					font.text        = GameStrings.GetString( "UI_DIALOG_REMOVE" );
					m_isCannonSet    = false;
				}
			}
		}

		return;
	}

	#region カノン改造ヘルプ

	/// <summary>
	/// ヘルプメニューの各表示項目ページ表示を更新
	/// </summary>
	/// <param name="mode">Mode.</param>
	/// <param name="page">Page.</param>
	public static void ApplyHelpPage( int mode, int page )
	{
		// Activates only Page{page}Panel out of the HelpMax panels, rewrites the heading, then
		// plays HelpMoveOpen on the page now shown.
		Transform nowObj    = null;
		Transform fontObj   = null;
		exSpriteFont font   = null;

		for( int i = 0; i < HelpMax; i++ ) {
			nowObj      = m_GUIHelp.transform.FindChild( "Page" + i + "Panel" );
			if( nowObj != null ) {
				nowObj.gameObject.SetActiveRecursively( ( i == page ) ? true : false );
			}
		}

		nowObj    = m_GUIHelp.transform.FindChild( "BgPanel" );
		if( nowObj != null ) {
			fontObj = nowObj.transform.FindChild( "BgFont" );
			font    = fontObj.GetComponent<exSpriteFont>();
			if( font != null ) {
				font.text = GameStrings.GetString( "UI_HELP_HEAD" );
			}
		}

		// 説明部分はアニメーションにて上下にスライド
		nowObj = m_GUIHelp.transform.FindChild( "Page" + page + "Panel" );
		if( nowObj != null ) {
			// The slide uses the legacy Animation component on the panel, so the clip name must
			// exist on that component.
			nowObj.animation.Play( "HelpMoveOpen" );
		}
	}

	/// <summary>
	/// ヘルプメニューのページ送り(右展開)
	/// </summary>
	public static void RightHelpPage( int nowIndex, int nextIndex )
	{
		// Both panels are activated first so the outgoing page stays visible while HelpMoveClose1
		// plays and the incoming one runs HelpMoveOpen1. Neither page is deactivated here
		// afterwards.
		Transform nowObj    = null;
		Transform nextObj   = null;

		nowObj = m_GUIHelp.transform.FindChild( "Page" + nowIndex + "Panel" );
		nextObj = m_GUIHelp.transform.FindChild( "Page" + nextIndex + "Panel" );

		if( nowObj != null ) {
			nowObj.gameObject.SetActiveRecursively( true );
			nowObj.animation.Play( "HelpMoveClose1" );
		}
		if( nextObj != null ) {
			nextObj.gameObject.SetActiveRecursively( true );
			nextObj.animation.Play( "HelpMoveOpen1" );
		}
	}
	/// <summary>
	/// ヘルプメニューのページ送り(左展開)
	/// </summary>
	public static void LeftHelpPage( int nowIndex, int nextIndex )
	{
		// The opposite direction from RightHelpPage, using the unsuffixed HelpMoveClose and
		// HelpMoveOpen clips on the same two panels.
		Transform nowObj    = null;
		Transform nextObj   = null;
		
		nowObj = m_GUIHelp.transform.FindChild( "Page" + nowIndex + "Panel" );
		nextObj = m_GUIHelp.transform.FindChild( "Page" + nextIndex + "Panel" );
		
		if( nowObj != null ) {
			nowObj.gameObject.SetActiveRecursively( true );
			nowObj.animation.Play( "HelpMoveClose" );
		}
		
		if( nextObj != null ) {
			nextObj.gameObject.SetActiveRecursively( true );
			nextObj.animation.Play( "HelpMoveOpen" );
		}
	}

	/// <summary>
	/// 各項目ページが移動中かどうか
	/// </summary>
	/// <returns><c>true</c>, if help page was moved, <c>false</c> otherwise.</returns>
	public static bool IsMoveHelpPage()
	{
		// Returns true as soon as any of the HelpMax page panels has an animation playing; panels
		// that are not found count as idle.
		Transform nowObj    = null;

		for( int i = 0; i < HelpMax; i++ ) {
			nowObj = m_GUIHelp.transform.FindChild( "Page" + i + "Panel" );
			if( nowObj != null &&
			    nowObj.animation.isPlaying ) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// ヘルプ表示の文字を更新
	/// </summary>
	public static void UpdateHelpPage()
	{
		// Writes the heading and every item label on both help roots, m_GUIHelp and m_GUIHelpPage,
		// then reloads the help textures. Item keys are UI_HELP_ITEM plus a two-digit index, so i
		// = 3 uses UI_HELP_ITEM03.
		Transform nowObj    = null;
		Transform fontObj   = null;
		exSpriteFont font   = null;

		nowObj    = m_GUIHelp.transform;
		if( nowObj != null ) {
			fontObj = nowObj.FindChild( "BgPanel/BgFont" );
			if( fontObj != null ) {
				font    = fontObj.GetComponent<exSpriteFont>();
				if( font != null ) {
					font.text = GameStrings.GetString( "UI_HELP_HEAD" );
				}
			}
			// 各ページの内容を更新
			for( int i = 0; i < HelpMax; i++ ) {
				fontObj     = nowObj.FindChild( "Page" + i + "Panel/HelpItem/BgFont" );
				// A page without a label or font is skipped, and the remaining pages are still
				// filled.
				if( fontObj == null ) {
					continue;
				}
				font        = fontObj.GetComponent<exSpriteFont>();
				if( font    == null ) {
					continue;
				}
				font.text   = GameStrings.GetString( "UI_HELP_ITEM" + string.Format("{0:D2}",i) );
			}
		}

		nowObj    = m_GUIHelpPage.transform;
		if( nowObj != null ) {
			fontObj = nowObj.FindChild( "BgPanel/BgFont" );
			if( fontObj != null ) {
				font    = fontObj.GetComponent<exSpriteFont>();
				if( font != null ) {
					font.text = GameStrings.GetString( "UI_HELP_HEAD" );
				}
			}
			// 各ページの内容を更新
			for( int i = 0; i < HelpMax; i++ ) {
				// On m_GUIHelpPage the same key is written to Items/Help03/BgFont when i = 3.
				fontObj     = nowObj.FindChild( "Items/Help" + string.Format("{0:D2}",i) + "/BgFont" );
				if( fontObj == null ) {
					continue;
				}
				font        = fontObj.GetComponent<exSpriteFont>();
				if( font    == null ) {
					continue;
				}
				font.text   = GameStrings.GetString( "UI_HELP_ITEM" + string.Format("{0:D2}",i) );
			}
		}

		// Textures are loaded after both roots have their text.
		LoadHelpTex();
	}

	/// <summary>
	/// ヘルプ画面表示中、チュートリアル中ならば戻るボタンの表示を切り替える
	/// </summary>
	public static void UpdateTutHelpArrow( bool isMaxLeft )
	{
		Transform nowObj;

		// The back panel shows only when isMaxLeft is false and is hidden when it is true.
		nowObj    = m_GUIHelp.transform.FindChild( "ArrowGrp/TutBackPanel" );
		if( nowObj != null ) {
			nowObj.gameObject.SetActiveRecursively( (!isMaxLeft) ? true : false );
		}
	}

	#endregion
}
