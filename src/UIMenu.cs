using System;
using UnityEngine;

/// <summary>
/// The title panel: starts a game behind a fade and holds the header web view.
/// </summary>
public class UIMenu : MonoBehaviour
{
	private WebViewObject m_HeaderWebView = null;

	//! タイトル表示中はヘッダーのWebビューを出す
	void OnEnable()
	{
		CreateHeaderWebView();
	}

	void OnDisable()
	{
		DestroyWebView();
	}

	public void Open()
	{
		gameObject.SetActive( true );
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}

	//! ゲーム開始: フェードアウトしてタイトルを閉じ、フェードイン
	public void OnPushGameStart()
	{
		App.UI.FadeOut( () => {
			Close();
			App.State.Change( ApplicationManager.STATE.GAME );
			App.GameControl.SendMessage( "OnCompleteGameStartFadeOut" );
			App.UI.FadeIn( () => {
				App.GameControl.SendMessage( "OnCompleteGameStartFadeIn" );
			} );
		} );
	}

	//! 共有ボタン: SNSメニューを通常のメッセージで開く
	public void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open();
	}

	//! ランキング: フェードアウトしてタイトルを閉じ、ランキングを開く (ランキングがフェードインする)
	public void OnPushRanking()
	{
		App.UI.FadeOut( () => {
			Close();
			App.UI.Ranking.Open();
		} );
	}

	//! タグ(ホスト): ゲストにGameStartを送ってからゲーム開始
	public void PushBluetoothStartButton()
	{
		ServerInfo.ServerData.DataInit();
		OnPushGameStart();
	}

	//! タグ(ゲスト): ホストのGameStartで、ホストと同じくロビーのページを閉じてゲーム開始
	public void ClientAutoGameStart()
	{
		foreach( NextTagUI page in GetComponentsInChildren<NextTagUI>() ) page.Close();
		OnPushGameStart();
	}

	public void CreateHeaderWebView()
	{
		DestroyWebView();
		m_HeaderWebView = App.CreateWebView( Property.ApiUrl + "ads/header?app=" + Property.BundleIdentifier, new Action<string>( OnEvent ), true );
	}

	public void DestroyWebView()
	{
		if( m_HeaderWebView != null )
		{
			Destroy( m_HeaderWebView.gameObject );
		}
	}

	//! Links from the header open in the browser.
	private void OnEvent( string message )
	{
		if( message != null && message.Contains( "http" ) )
		{
			Application.OpenURL( message );
		}
	}
}
