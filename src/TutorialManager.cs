/*
 * Shows one tutorial dialog at a time as a state machine kept in static fields. PlayTutorial
 * starts a dialog only from state 0; otherwise it stores the id in a single queue slot. Update
 * then steps through the states: play the open animation, wait for it, wait for input, wait for
 * the close animation, then finish. The finish step records the tutorial as ended in Data. It then
 * shows the chained nextMessageId, the queued id, or hides the dialog. Awake must run first,
 * because it finds the child objects and loads the parameter table.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	static	int	s_PlayState;	// 演出状態(0:何もなし 1:DialogOpen演出中 2:演出終了 3:入力待ち 4:DialogClose演出中)
	static		int	s_PlayId;		// 現在再生中のID（何も流れていないときは、-1）	
	static		int		s_QueueId;	// 仮再生中のID	(再生キュー**未使用**は、-1)
	
	static Transform		s_Bg;			// メッセージBGオブジェクト
	static Transform		s_Hand;			// 指さしハンドオブジェクト
	static Transform		s_Plane;		// TutGrayPlane
	static Transform		s_PlaneTop;		// GrayPlaneTop
	static Transform		s_PlaneCenter;	// GrayPlaneCenter
	static Transform		s_PlaneUnder;	// GrayPlaneUnder
	
	static exSpriteFont		s_Text;			// テキストスプライト

	static	GameObject	s_this;				// 自オブジェクト

	static	TutorialParameter	s_TutParameter;	// チュートリアルパラメータ
	static	TutorialParam		s_CurrentParam;	// 現在再生中のパラメータ
	

	// 指定チュートリアルが再生中か？
	public static int getPlayId()
	{
		return s_PlayId;
	}
	
	public static bool isPlay()
	{
		// True from a successful PlayTutorial until state 5 resets the id to -1.
		return s_PlayId >= 0 ? true : false;
	}
		
	// チュートリアル再生
	public static bool	PlayTutorial( TUT_STATE id )
	{
		return PlayTutorial( (int)id );
	}

	// チュートリアル再生
	public static bool	PlayTutorial( int id )
	{
		// チュートリアルが既に開かれているときは、queueに積む
		if( !Property.release ) {	
			Debug.Log( "PlayTutorial:" + id );
			Debug.Log( "s_PlayState:" + s_PlayState );
		}
		
		// The queue holds one id, so a later call while busy overwrites an earlier queued id.
		if( s_PlayState != 0 ) {
			s_QueueId = id;
			return false;
		}
		
		if( !Property.release )	
			Debug.Log( "aaaa" );
		
		// An id without a table entry plays nothing and leaves the state idle.
		TutorialParam	param = s_TutParameter.GetParamID( id );
		if( param == null )	return false;
		
		s_PlayState = 1;
		s_PlayId = id;
		
		// The dialog is activated at zero scale; Update's state 1 then plays DialogOpen.
		s_this.SetActiveRecursively( true );
		s_this.transform.localScale = Vector3.zero;
		
		ActivationParam( param );

		return true;
	}
	
	// 箱枠閉じる前に、チュートリアルを再起動させたいとき
	static bool	PlayTutorialNext( int id )
	{
		// A chained id without a table entry ends the chain: the dialog hides and the state stays
		// idle.
		TutorialParam	param = s_TutParameter.GetParamID( id );
		if( param == null ) {
			s_this.SetActiveRecursively( false );
			return false;
		}
		
		// A chained message starts at state 3 and skips the open animation, because CloseWindow
		// left the dialog open.
		s_PlayState = 3;
		s_PlayId = id;
		
		ActivationParam( param );
				
		return true;
	}
	
	// パラメータを有効化
	static void	ActivationParam( TutorialParam param )
	{			
		// 絵の位置調整
		s_Bg.localPosition = param.bgPosition;
		s_Hand.localPosition = param.handPosition;
		s_Hand.localRotation = Quaternion.Euler( 0, 0, param.handRotationZ );
		s_Text.text = param.GetText();

		// オフオン状態の調整
		s_Bg.gameObject.SetActiveRecursively( param.isMessage );
		s_Hand.gameObject.SetActiveRecursively( param.isHand );
		// isGrayPlane picks one gray plane: 1 TutGrayPlane, 2 under, 3 center, 4 top. Any other
		// value hides all four.
		s_Plane.gameObject.SetActiveRecursively( param.isGrayPlane == 1 ? true : false );
		s_PlaneUnder.gameObject.SetActiveRecursively( param.isGrayPlane == 2 ? true : false );
		s_PlaneCenter.gameObject.SetActiveRecursively( param.isGrayPlane == 3 ? true : false );
		s_PlaneTop.gameObject.SetActiveRecursively( param.isGrayPlane == 4 ? true : false );
		
		s_CurrentParam = param;
	}
	
	
	void Awake()
	{
		s_this = gameObject;
		s_PlayState = 0;
		s_PlayId = -1;
		s_QueueId = -1;
			
		// Children that are not found leave their static fields unchanged.
		Transform	tra = null;
		Transform	tra2 = null;
		
		tra = transform.FindChild( "Bg" );
		if( tra != null ) {
			s_Bg = tra;
			
			tra2 = s_Bg.FindChild( "HandLocator" );
			if( tra2 != null ) {
				s_Hand = tra2;
			}

			tra2 = s_Bg.FindChild( "Text" );
			if( tra2 != null ) {
				s_Text = tra2.GetComponent<exSpriteFont>();
			}
		}
		
		tra = transform.FindChild( "TutGrayPlane" );
		if( tra != null ) {
			s_Plane = tra;
		}
		
		tra = transform.FindChild( "GrayPlaneTop" );
		if( tra != null ) {
			s_PlaneTop = tra;
		}

		tra = transform.FindChild( "GrayPlaneCenter" );
		if( tra != null ) {
			s_PlaneCenter = tra;
		}
		
		tra = transform.FindChild( "GrayPlaneUnder" );
		if( tra != null ) {
			s_PlaneUnder = tra;
		}
		
		s_TutParameter = ParamManager.GetTutorialParam();
		
		// The dialog stays hidden until a tutorial plays.
		s_this.SetActiveRecursively( false );
	}
	
	void	Update()
	{
		if( s_PlayState == 0 )	return;
		
		switch( s_PlayState ) {
		case 1:	// 演出開始
			animation.Play( "DialogOpen" );
			s_PlayState++;
			break;
			
		case 2:	// 演出終了待ち
			if( animation.isPlaying )	break;
			s_PlayState++;
			break;
			
		case 3:	// ボタン入力待ち(前に進む)
			// With the full gray plane the dialog advances only on the TutGrayPlane GUI button;
			// otherwise any Fire1 press advances it.
			if( s_CurrentParam.isGrayPlane == 1 ) {
				if( GUIManager.IsButtonPressed( "TutGrayPlane" ) ) {
					CloseWindow();
					SoundMan.PlaySE( "brg_se_ok" );
					s_PlayState++;
				}
			}
			else {
				if( Input.GetButtonDown( "Fire1" ) ) {
					CloseWindow();
					SoundMan.PlaySE( "brg_se_ok" );
					s_PlayState++;
				}
			}
			break;

		case 4:	// 演出終了待ち
			// The close animation is waited for only when nothing is chained, because CloseWindow
			// plays DialogClose only in that case.
			if( s_CurrentParam.nextMessageId < 0 ) {
				if( animation.isPlaying )	break;
			}
			s_PlayState++;
			break;
			
			
		case 5:	// 終了
			Data.SetTutorialEnd( s_PlayId );

			// The state returns to 0 before PlayTutorial, which would otherwise queue the id
			// instead of playing it.
			s_PlayState = 0;
			s_PlayId = -1;
			
			// 次のチュートリアルを再生
			if( s_CurrentParam.nextMessageId < 0 ) { 
				// A queued id waits through a whole chain. For example, after A → B, a queued C
				// plays once B finishes with nextMessageId below 0.
				if( s_QueueId != -1 ) {
					PlayTutorial( s_QueueId );
					s_QueueId = -1;
				}
				else {
					s_this.SetActiveRecursively( false );
				}
			}
		
			// NextIDを再生 (0 is a valid id)
			if( s_CurrentParam.nextMessageId >= 0 ) { 
				PlayTutorialNext( s_CurrentParam.nextMessageId );
			}
			break;
		}
	}
	
	/// <summary>
	/// Hides the pointing hand in every case.
	/// </summary>
	void	CloseWindow()
	{
		if( s_CurrentParam.nextMessageId < 0 ) { 
			animation.Play( "DialogClose" );
		}
		s_Hand.gameObject.SetActiveRecursively( false );
	}
}
