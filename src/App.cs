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

	public static UIManager UI					{ get{ return Found( ref m_UI ); } }
	public static SoundManager Sound			{ get{ return Found( ref m_Sound ); } }
	public static GameControllerBase GameControl	{ get{ return Found( ref m_GameControl ); } }
	public static RankingController Ranking		{ get{ return Found( ref m_Ranking ); } }
	public static ApplicationManager State		{ get{ return Found( ref m_State ); } }

	//! The scene's one T, looked up again once the kept one is gone.
	private static T Found<T>( ref T kept ) where T : UnityEngine.Object
	{
		if( kept == null ) kept = UnityEngine.Object.FindObjectOfType<T>();
		return kept;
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
