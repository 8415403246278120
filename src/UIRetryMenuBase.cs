/*
 * Base for end-of-stage menus with retry, title and stage-select buttons. Subclasses wire their
 * buttons through AttachEventToButtonMessage. Each virtual handler gives OnButtonPush a chain:
 * send a request message to GameControl, fade out for 1 s, send a completion message, fade in,
 * close the menu and clear ButtonLock. AutoRetryPush and TimeOutToTitle let outside code trigger
 * the same transitions.
 */
using UnityEngine;

public class UIRetryMenuBase : UIController 
{
	//! コールバック情報のタイプ.
	protected struct ButtonCallbackInfo
	{
		private string		m_ObjectName;		//!< コールバック登録オブジェクト名.
		private string		m_FunctionName;		//!< 登録関数名.

		//! コンストラクタ
		public ButtonCallbackInfo( string obj_name, string func_name )
		{
			m_ObjectName = obj_name;
			m_FunctionName = func_name;
		}
		//! メンバ:Unityオブジェクト名
		public string Object_Name	{ get{ return m_ObjectName; } }
		//! メンバ:Unity関数名
		public string Function_Name	{ get{ return m_FunctionName; } }
	}


	//! ボタンとコールバックをイベントにアタッチ.
	protected void AttachEventToButtonMessage( ref ButtonCallbackInfo info )
	{
		AttachEventToButtonMessage( info.Object_Name, info.Function_Name );
	}

	//! ボタンとコールバックをイベントにアタッチ.
	protected void AttachEventToButtonMessage( string button_name, string event_func_name )
	{
		Transform t = transform;

		// button_name can be a slash-separated path relative to this menu. A missing child or
		// UIButtonMessage leaves the button unwired without error.
		Transform button = t.FindChild( button_name );
		if( button == null )	return;

		UIButtonMessage m = button.gameObject.GetComponent<UIButtonMessage>();
		if( m == null )		return;

		// The button then sends event_func_name to this object, so the name must match a method on
		// the menu.
		m.target = gameObject;
		m.functionName = event_func_name;

	}

	//! タイトルに戻る、ボタンプッシュ時.
	protected virtual void OnPushReturnTitle()
	{
		// In tag mode the title request goes to both the server and the client side before the
		// local fade.
		if (Singleton<gameBase>.GetInstance().GameMode == gameBase.GamePlayMode.TagMode)
		{
			ServerInfo.ServerSend.GoTitle();
			ClientInfo.ClientSend.GoTitle();
			
		}
		
		OnButtonPush( delegate{
			App.GameControl.SendMessage( "OnRequestTitleFadeStart" );
			App.UI.FadeOut( delegate{
				App.GameControl.SendMessage( "OnCompleteTitleFadeOut" );
				App.State.Change( ApplicationManager.STATE.MENU );
				App.UI.FadeIn( null, 1.0f );
				Close();
				ButtonLock = false;
			}, 1.0f );

		} );
	}

	//! ステージセレクト遷移ボタン、ボタンプッシュ時.
	protected virtual void OnPushStageSelect()
	{
		OnButtonPush( delegate{
			App.GameControl.SendMessage( "OnRequestStageSelectFadeStart" );
			App.UI.FadeOut( delegate{
				App.GameControl.SendMessage( "OnCompleteStageSelectFadeOut" );
				App.UI.FadeIn( null, 1.0f );
				Close();
				ButtonLock = false;
			}, 1.0f );
		} );
	}

	//! リトライ、ボタンプッシュ時.
	protected virtual void OnPushRetry()
	{
		// Server and client data are reset in every game mode, before the fade starts.
		ServerInfo.ServerData.DataInit();
		ClientInfo.ClientCommon.DataInit();
		
		OnButtonPush( delegate{

			App.GameControl.SendMessage( "OnRequestRetryFadeStart" );
			App.UI.FadeOut( delegate{
				App.GameControl.SendMessage( "OnCompleteRetryFadeOut" );
				App.UI.FadeIn( delegate{
					App.GameControl.SendMessage( "OnCompleteRetryFadeIn" );
				}, 1.0f );
				Close();
				ButtonLock = false;
			}, 1.0f );

		} );
	}
	//**************
	//自動遷移
	//*************
	public void AutoRetryPush()
	{

		// UIGameOver is checked before UIResultClear. Any other menu runs the virtual OnPushRetry.
		if( gameObject.GetComponent<UIGameOver>() != null )
		{
			gameObject.GetComponent<UIGameOver>().AutoRetry();
		}
		else if( gameObject.GetComponent<UIResultClear>() != null )
		{
			gameObject.GetComponent<UIResultClear>().AutoRetry();
		}
		else
		{
			OnPushRetry();
		}
	}

	public void AutoGoTitle()
	{
		OnButtonPush( delegate{
			App.GameControl.SendMessage( "OnRequestTitleFadeStart" );
			App.UI.FadeOut( delegate{
				App.GameControl.SendMessage( "OnCompleteTitleFadeOut" );
				App.State.Change( ApplicationManager.STATE.MENU );
				App.UI.FadeIn( null, 1.0f );
				Close();
				ButtonLock = false;
			}, 1.0f );
			
		} );
	}



	public void TimeOutToTitle()
	{
		// This is a virtual call, so an override such as the one in UIResultClear can still prompt
		// for ranking registration first.
		OnPushReturnTitle();
	}

}
