/*
 * Holds the screens wired in the scene and exposes them read-only. It also loads two tab-separated
 * message tables from Resources on their first lookup and fades a full-screen sprite with
 * coroutines that call back when done. UIMenu chains screen changes through these callbacks: the
 * FadeOut callback closes a screen and then starts FadeIn. SNS posts go to Native, and each call
 * to CreateBestResult adds a new result screen from the prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens (set by the scene), the message tables, the fade, the result screen and SNS posts.
/// </summary>
public class UIManager : MonoBehaviour
{
	//--------------------------------------------------------------------
	// public(serialize) members.
	//--------------------------------------------------------------------
	public UIMenu				m_Menu				= null;
	public UIPrivacyPolicy		m_PrivacyPolicy		= null;
	public UIRecommendApp		m_RecommendApp		= null;
	public UIHowTo				m_HowTo				= null;
	public UISNS				m_SNSMenu			= null;
	public UIGooglePlus			m_GooglePlus		= null;
	public UIRegisterRanking	m_RegisterRanking	= null;
	public UIRanking			m_Ranking			= null;
	public UIGameOver			m_GameOver			= null;
	public UIPauseMenu			m_PauseMenu			= null;
	public UISprite				m_FadeSprite		= null;	// フェード用スプライト.

	//--------------------------------------------------------------------
	// private members.
	//--------------------------------------------------------------------
	private Dictionary<string, string> m_GameMessage = null;
	private Dictionary<string, string> m_CommonMessage = null;

	public UIMenu Menu						{ get{ return m_Menu; } }
	public UIPrivacyPolicy PrivacyPolicy	{ get{ return m_PrivacyPolicy; } }
	public UIRecommendApp RecommendApp		{ get{ return m_RecommendApp; } }
	public UIHowTo HowTo					{ get{ return m_HowTo; } }
	public UISNS SNSMenu					{ get{ return m_SNSMenu; } }
	public UIGooglePlus GooglePlus			{ get{ return m_GooglePlus; } }
	public UIRegisterRanking RegisterRanking	{ get{ return m_RegisterRanking; } }
	public UIRanking Ranking				{ get{ return m_Ranking; } }
	public UIGameOver GameOver				{ get{ return m_GameOver; } }
	public UIPauseMenu PauseMenu			{ get{ return m_PauseMenu; } }

	//--------------------------------------------------------------------
	// メッセージ
	//--------------------------------------------------------------------
	public string GetGameMessage( Message.Game_msg id )
	{
		// Loaded on the first lookup and then kept for every later call.
		if( m_GameMessage == null ) m_GameMessage = LoadMessageTable( "GameMessage" );
		return GetMessage( m_GameMessage, id.ToString() );
	}

	public string GetCommonMessage( Message.Common_msg id )
	{
		if( m_CommonMessage == null ) m_CommonMessage = LoadMessageTable( "CommonMessage" );
		return GetMessage( m_CommonMessage, id.ToString() );
	}

	//! One line per key: KEY<TAB>text.
	private static Dictionary<string, string> LoadMessageTable( string name )
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>( name );
		foreach( string line in asset.text.Split( '\n' ) )
		{
			// The split happens only at the first tab, so the text may hold tabs: "TITLE\tA\tB\r"
			// gives key "TITLE" and text "A\tB". A line with no tab is skipped, and if a key
			// repeats, the later line wins.
			string[] columns = line.TrimEnd( '\r' ).Split( new char[]{ '\t' }, 2 );
			if( columns.Length == 2 ) table[ columns[ 0 ] ] = columns[ 1 ];
		}
		return table;
	}

	private static string GetMessage( Dictionary<string, string> table, string key )
	{
		string text;
		// An unknown key gives an empty string rather than throwing.
		return table.TryGetValue( key, out text ) ? text : string.Empty;
	}

	//--------------------------------------------------------------------
	// フェード
	//--------------------------------------------------------------------
	//! alpha 0 hides the fade sprite.
	public void DispFade( float alpha )
	{
		// At zero the sprite is deactivated, not just made transparent, so it is not drawn at all.
		NGUITools.SetActive( m_FadeSprite.gameObject, alpha > 0f );
		Color color = m_FadeSprite.color;
		color.a = alpha;
		m_FadeSprite.color = color;
	}

	//! 暗くする
	public void FadeOut( Action onComplete, float time = 0.5f )
	{
		StartCoroutine( Fading( 1f, time, onComplete ) );
	}

	//! 明るくする
	public void FadeIn( Action onComplete, float time = 0.5f )
	{
		StartCoroutine( Fading( 0f, time, onComplete ) );
	}

	private IEnumerator Fading( float to, float time, Action onComplete )
	{
		// A hidden sprite counts as clear.
		float from = m_FadeSprite.gameObject.activeSelf ? m_FadeSprite.color.a : 0f;
		// Unscaled time keeps the fade running while Time.timeScale is 0. From 0 to 1 over 0.5 s,
		// alpha is 0.5 after 0.25 s. A time of 0 or less skips the loop.
		for( float t = 0f; t < time; t += Time.unscaledDeltaTime )
		{
			DispFade( Mathf.Lerp( from, to, t / time ) );
			yield return null;
		}
		// The loop stops with t still below time, so this sets the exact target before the
		// callback runs.
		DispFade( to );
		if( onComplete != null ) onComplete();
	}

	//--------------------------------------------------------------------
	// SNS
	//--------------------------------------------------------------------
	public void PostTwitter( string message, Action onComplete )
	{
		Native.postTwitter( message );
		// The callback runs as soon as Native.postTwitter returns.
		if( onComplete != null ) onComplete();
	}

	public void PostLine( string message, Action onComplete )
	{
		Native.postLine( message );
		if( onComplete != null ) onComplete();
	}

	//--------------------------------------------------------------------
	// リザルト
	//--------------------------------------------------------------------
	public void CreateBestResult( string score, string rank, int resultIndex, bool isUpdate, string bestScore )
	{
		GameObject prefab = Resources.Load( "prefabs/UIResultClear" ) as GameObject;
		// AddChild parents the new screen under this object. UIResultClear then finds its children
		// by the paths the prefab lays out.
		UIResultClear result = NGUITools.AddChild( gameObject, prefab ).GetComponent<UIResultClear>();
		result.Open();
		result.SetScoreAndRank( score, rank, resultIndex, isUpdate );
		result.SetBestScoreLabel( bestScore );
	}
}
