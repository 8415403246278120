using System;
using UnityEngine;

/// <summary>
/// Access to the scene's managers, each found once (and again when destroyed).
/// </summary>
public static class App
{
	private static UIManager			m_UI			= null;
	private static SoundManager			m_Sound			= null;
	private static GameControllerBase	m_GameControl	= null;
	private static RankingController	m_Ranking		= null;
	private static ApplicationManager	m_State			= null;

	public static UIManager UI
	{
		get{
			if( m_UI == null ) m_UI = UnityEngine.Object.FindObjectOfType<UIManager>();
			return m_UI;
		}
	}

	public static SoundManager Sound
	{
		get{
			if( m_Sound == null ) m_Sound = UnityEngine.Object.FindObjectOfType<SoundManager>();
			return m_Sound;
		}
	}

	public static GameControllerBase GameControl
	{
		get{
			if( m_GameControl == null ) m_GameControl = UnityEngine.Object.FindObjectOfType<GameControllerBase>();
			return m_GameControl;
		}
	}

	public static RankingController Ranking
	{
		get{
			if( m_Ranking == null ) m_Ranking = UnityEngine.Object.FindObjectOfType<RankingController>();
			return m_Ranking;
		}
	}

	public static ApplicationManager State
	{
		get{
			if( m_State == null ) m_State = UnityEngine.Object.FindObjectOfType<ApplicationManager>();
			return m_State;
		}
	}

	//! Web view on its own object; destroy that object to close it.
	public static WebViewObject CreateWebView( string url, Action<string> callback, bool visible )
	{
		GameObject go = new GameObject( "WebViewObject" );
		WebViewObject web_view = go.AddComponent<WebViewObject>();
		web_view.Init( callback );
		web_view.LoadURL( url );
		web_view.SetVisibility( visible );
		return web_view;
	}
}
