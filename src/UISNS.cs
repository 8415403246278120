/*
 * Popup for Twitter, LINE, Facebook and Google+ sharing. Start fills the Facebook link name and
 * URL from game messages. Open scales the popup in and sets the LINE and Google+ buttons to match
 * their availability. Each share handler first asks GameControl by message to build the content,
 * picking the result variant when ResultMode is set, and then reads that content and posts it.
 * UIResultClear sets ResultMode before calling Open.
 */
using UnityEngine;

public class UISNS : UIController
{
	//--------------------------------------------------------------------
	// private members.
	//--------------------------------------------------------------------
	private bool		m_ResultMode = false;

	//--------------------------------------------------------------------
	// public(serialize) members.
	//--------------------------------------------------------------------
	[SerializeField]
	private GameObject	m_ScaleObject     = null;	// 表示/非表示用オブジェクト.
	[SerializeField]
	private GameObject	m_TwitterButton   = null;	// Twitterボタン.
	[SerializeField]
	private GameObject	m_LineButton      = null;	// LINEボタン.
	[SerializeField]
	private GameObject	m_FacebookButton  = null;	// Facebookボタン.
	[SerializeField]
	private GameObject	m_GooglePlusButton = null;	// GooglePlusボタン.

	//--------------------------------------------------------------------
	// Method.
	//-------------------------------------------------------------------- 
	//! 初期化
	void Start()
	{
		// Facebook(リンク先など).
		GameControllerBase.FacebookInfo facebook = App.GameControl.Facebook;
		facebook.LinkName = App.UI.GetGameMessage( Message.Game_msg.GAME_TITLE );
		facebook.LinkURL  = App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}

	//! 開く
	public override void Open()
	{
		base.Open();

		//演出
		m_ScaleObject.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		// The popup grows from 0.1 to full scale over 0.3 s. The scale is reset first so that
		// every Open replays the effect.
		iTween.ScaleTo( m_ScaleObject, iTween.Hash( "x",1.0f, "y",1.0f, "time",0.3f, "islocal",true ) );
		
		// SNSボタンの有無を確認.
		CheckSNSButton();
	}

	//! 閉じる
	public override void Close()
	{
		// Also runs as the oncomplete target of the shrink tween in OnPushClose, so the lock
		// clears once the popup has shrunk.
		ButtonLock = false;
		base.Close();
	}

	//! SNSボタンの有無を確認.
	private void CheckSNSButton()
	{
		bool	active = true;

		active = Native.checkInstallPackage("jp.naver.line.android");
		NGUITools.SetActive( m_LineButton, active );

		active = Native.isEnableGooglePlus();
		NGUITools.SetActive(m_GooglePlusButton,active);
	}


	//--------------------------------------------------------------------
	// ボタンコールバック.
	//-------------------------------------------------------------------- 
	//! 閉じるボタン.
	private void OnPushClose()
	{
		OnButtonPush( delegate{
			// 演出付サイズ縮小し非表示.
			iTween.ScaleTo( m_ScaleObject, iTween.Hash( "x",0.1f, "y",0.1f, "time",0.3f, "islocal",true, "oncomplete","Close", "oncompletetarget", gameObject ) );
		} );
	}
	
	//! Facebookボタン.
	private void OnPushFacebook()
	{
		Native.SNSTrackPageView( "/facebook" );	// 計測用.

		if( m_ResultMode )
		{
			// GameObject.SendMessage runs synchronously, so the Facebook fields read below already
			// hold the content built for the current mode.
			App.GameControl.SendMessage( "OnRequestCreateResultFacebookInfo" );
		}
		else
		{
			App.GameControl.SendMessage( "OnRequestCreateFacebookInfo" );
		}
		GameControllerBase.FacebookInfo facebook = App.GameControl.Facebook;
		Native.postFacebook( facebook.LinkURL, facebook.LinkName, facebook.Description, facebook.PictureURL );
	}

	//! Twitterボタン.
	private void OnPushTwitter()
	{
		Native.SNSTrackPageView( "/twitter" );	// 計測用.

		if( m_ResultMode )
		{
			App.GameControl.SendMessage( "OnRequestCreateResultTwitterMessage" );
		}
		else
		{
			App.GameControl.SendMessage( "OnRequestCreateTwitterMessage" );
		}

		// ButtonLock is cleared right after the post is handed to OnButtonPush, without waiting
		// for a result.
		OnButtonPush( delegate {
			App.UI.PostTwitter( App.GameControl.TwitterMessage, null );
		});

		ButtonLock=false;
	}

	//! LINEボタン.
	private void OnPushLine()
	{
		Native.SNSTrackPageView( "/line" );	// 計測用.

		if( m_ResultMode )
		{
			App.GameControl.SendMessage( "OnRequestCreateResultLineMessage" );
		}
		else
		{
			App.GameControl.SendMessage( "OnRequestCreateLineMessage" );
		}
		
		OnButtonPush( delegate {	
			App.UI.PostLine( App.GameControl.LineMessage, null );
		});

		ButtonLock=false;
	}

	//! Google+ボタンコールバック.
	private void OnPushGooglePlus()
	{
		// このボタンを押したのがリザルトか否かをUIに通知.
		App.UI.GooglePlus.ResultMode = m_ResultMode;

		// When not signed in, the flow continues in OnSuccessSigninGooglePlus, which makes the
		// same open-or-share choice. OnFailedSigninGooglePlus only clears the lock.
		if( Native.isConnectedGooglePlus() == false )
		{
			Native.signInGooglePlus();
		}
		else if( m_ResultMode == false )
		{
			// Outside the result screen the Google+ panel opens. On the result screen the share
			// starts directly.
			App.UI.GooglePlus.Open();
		}
		else
		{
			App.UI.GooglePlus.OnPushShare();
		}

	}
	//! Google+サインインに失敗したので、ボタンのロックを解除
	private void OnFailedSigninGooglePlus()
	{
		ButtonLock = false;
	}
	//! Google+サインインに成功したので、ボタンのロックを解除
	private void OnSuccessSigninGooglePlus()
	{
		ButtonLock = false;

		if( m_ResultMode == false )
		{
			App.UI.GooglePlus.Open();
		}
		else
		{
			App.UI.GooglePlus.OnPushShare();
		}

	}

	//--------------------------------------------------------------------
	// Get/Set.
	//--------------------------------------------------------------------
	// メンバガー リザルトメニュー状態.
	public bool ResultMode{	
		get{ return m_ResultMode; }
		set{ m_ResultMode = value; }	
	}
}
