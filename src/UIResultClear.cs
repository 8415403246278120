/*
 * Drives the stage-clear result screen. Awake wires child buttons to handlers by path and caches
 * the score, rank and star widgets. A caller then uses one of the two SetScoreAndRank overloads,
 * which shows either the star panel or the rank panel and may send a ranking point. The title,
 * stage-select and retry handlers may prompt once for a ranking user name before running the
 * UIRetryMenuBase transitions.
 */
using System;
using UnityEngine;

public class UIResultClear : UIRetryMenuBase
{
	private const int MAX_STAR_NUM = 3;

	//--------------------------------------------------------------------
	// public(serialize) members.
	//--------------------------------------------------------------------
	[SerializeField]
	private UISprite	m_HighScoreSprite	= null;
	public UILabel		m_BestScore			= null;

	//--------------------------------------------------------------------
	// private members.
	//--------------------------------------------------------------------
	private UILabel			m_ScoreLabel	= null;
	private GameObject		m_PanelStar		= null;
	private UISprite[]		m_BlankStarSprite = new UISprite[ MAX_STAR_NUM ];
	private UISprite[]		m_StarSprite = new UISprite[ MAX_STAR_NUM ];
	private GameObject		m_PanelRank		= null;
	private UILabel			m_RankLabel		= null;

	// ボタンとコールバックの対応.
	private ButtonCallbackInfo[] m_ButtonInfo = new ButtonCallbackInfo[]
	{
		new ButtonCallbackInfo( "Panel Background/Button SNS", "OnPushSNS" ),
		new ButtonCallbackInfo( "Panel Star/Button StageSelect Icon", "OnPushStageSelect" ),
		new ButtonCallbackInfo( "Panel Star/Button Retry Icon", "OnPushRetry" ),
		new ButtonCallbackInfo( "Panel Star/Button Next Icon", "OnPushNext" ),
		new ButtonCallbackInfo( "Panel Rank/Button Title", "OnPushReturnTitle" ),
		new ButtonCallbackInfo( "Panel Rank/Button Retry", "OnPushRetry" ),
	};

	//--------------------------------------------------------------------
	// Method.
	//-------------------------------------------------------------------- 
	private void Awake()
	{
		// Button wiring runs before any panel lookup. An entry whose path or UIButtonMessage is
		// missing is skipped without error.
		Transform	t = transform;
		
		// コールバック設定.
		for( int i=0; i<m_ButtonInfo.GetLength(0); ++i )
		{
			// 親を検索しボタンコールバックを設定.
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}

		// ランキング領域検索.
		Transform rank_panel = t.FindChild( "Panel Rank" );
		if( rank_panel != null )
		{
			m_PanelRank = rank_panel.gameObject;
			if( m_PanelRank != null ){
				// ランキングラベル検索.
				Transform t_rank_label = m_PanelRank.transform.FindChild("Label Rank");
				if( t_rank_label != null )	m_RankLabel = t_rank_label.gameObject.GetComponent<UILabel>();
			}
		}
		
		// スコアラベル検索.
		Transform score = t.FindChild( "Panel Middle/Label Score" );
		if( score != null )	m_ScoreLabel = score.gameObject.GetComponent<UILabel>();

		// Returns null when the parent, the named child or its UISprite is missing, so a missing
		// star leaves its slot null instead of throwing.
		Func<Transform, string, UISprite> sprite_loader = delegate( Transform parent, string obj_name )
		{
			if( parent == null ) return null;
			var child = parent.FindChild( obj_name );
			if( child == null ) return null;
			return child.gameObject.GetComponent<UISprite>();
		};

		// 星コンポーネント検索.
		Transform star = t.FindChild( "Panel Star" );
		if( star != null )
		{
			m_PanelStar = star.gameObject;
			m_BlankStarSprite[ 0 ] = sprite_loader( star, "Left Sprite (icon_nostar)" );
			m_BlankStarSprite[ 1 ] = sprite_loader( star, "Center Sprite (icon_nostar)" );
			m_BlankStarSprite[ 2 ] = sprite_loader( star, "Right Sprite (icon_nostar)" );
		}

		// LINEの有効性を確認
		{
			// The LINE button under the rank panel is shown only when Native reports the named
			// package as installed.
			Transform result_line = transform.FindChild( "Panel Rank/Button Line" );
			if( result_line != null ){
				NGUITools.SetActive( result_line.gameObject, Native.checkInstallPackage("jp.naver.line.android") );
			}
		}

	}
	//! SNSボタン押下
	private void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = true;
		App.UI.SNSMenu.Open();
	}
	//! 次のステージへ
	private void OnPushNext()
	{
		// Sends the request message, fades out for 1 s, sends the out-complete message, then fades
		// in for 1 s and sends the in-complete message. ButtonLock is cleared as the fade-in
		// starts, and this screen is not closed here.
		OnButtonPush( delegate{
			App.GameControl.SendMessage( "OnRequestNextStageFadeStart" );
			App.UI.FadeOut( delegate{
				App.GameControl.SendMessage( "OnCompleteNextStageFadeOut" );
				App.UI.FadeIn( delegate{
					App.GameControl.SendMessage( "OnCompleteNextStageFadeIn" );
				},1.0f );
				ButtonLock = false;
			}, 1.0f );
		} );
	}

	public override void Close()
	{
		base.Close();
		// Closing destroys the screen, so every result needs a new instance.
		Destroy( gameObject );
	}

	//! スコアとランクを見せる
	public void SetScoreAndRank( string score, int rank, int ranking_id, bool isHighScore = false )
	{
		// This integer-rank variant shows the star panel and never writes the rank label.
		NGUITools.SetActive( m_PanelRank, false );
		NGUITools.SetActive( m_PanelStar, true );
		m_ScoreLabel.text = score;
		//プレイヤー名登録済みならそのまま送信してよし
		if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) )
		{
			// Only runs when a user name is stored. A stored point of -1 skips the send, and
			// ranking_id must be a valid index into CurrentRankingPoint.
			App.GameControl.SendMessage( "OnRequestCreateRankingData" );
			if( SaveData.SystemSaveData.CurrentRankingPoint[ ranking_id ] != -1 )
			{
				App.Ranking.sendData( ranking_id );
			}
		}
		if( m_HighScoreSprite != null ){
			NGUITools.SetActive( m_HighScoreSprite.gameObject, isHighScore );
		}

	}

	public void SetScoreAndRank( string score, string rank, int ranking_id, bool isHighScore = false )
	{
		// This string-rank variant shows the rank panel with its label. It never sends for the
		// drawing ranking id, even when a user name exists.
		NGUITools.SetActive( m_PanelRank, true );
		NGUITools.SetActive( m_PanelStar, false );
		m_ScoreLabel.text = score;
		m_RankLabel.text = rank;
		if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName )	&&
			ranking_id != ( int )RankingController.MESSAGE_TYPE.RANKING_DRAWING )
		{
			App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );
			if( SaveData.SystemSaveData.CurrentRankingPoint[ ranking_id ] != -1 )
			{
				App.Ranking.sendData( ranking_id );
			}
		}
		if( m_HighScoreSprite != null )
		{
			NGUITools.SetActive( m_HighScoreSprite.gameObject, isHighScore );
		}
	}

	protected override void OnPushReturnTitle()
	{
		// Example: on the first result with no user name, ShouldOpenRegisterRanking sets the flag,
		// opens the dialog and returns true, so the transition waits for OK or Cancel.
		if( ShouldOpenRegisterRanking()) 
		{
			App.UI.RegisterRanking.SetActionPushOKButton( () => 
			{
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", () =>
				{
					base.OnPushReturnTitle();
				});
			});
			
			App.UI.RegisterRanking.SetActionPushCancelButton( () =>
			{
				// Cancel re-enters this handler. Because the flag is now saved as set, the prompt
				// is skipped and the base transition runs.
				OnPushReturnTitle();
			});
		}
		else
		{
			base.OnPushReturnTitle();
		}
	}

	protected override void OnPushStageSelect()
	{
		if( ShouldOpenRegisterRanking() )
		{
			App.UI.RegisterRanking.SetActionPushOKButton( () => 
			{
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", () =>
				{
					base.OnPushStageSelect();
				});
			});
			
			App.UI.RegisterRanking.SetActionPushCancelButton( () =>
			{
				OnPushStageSelect();
			});
		}
		else
		{
			base.OnPushStageSelect();
		} 
		
	}

	protected override void OnPushRetry()
	{
		// Uses the same prompt flow as OnPushReturnTitle. Without a prompt, the game mode decides
		// what happens below.
		if( ShouldOpenRegisterRanking() )
		{
			App.UI.RegisterRanking.SetActionPushOKButton( () => 
			{
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", () =>
				{
					base.OnPushRetry();
				});
			});
			
			App.UI.RegisterRanking.SetActionPushCancelButton( () =>
			{
				OnPushRetry();
			});
		}
		else
		{
			// With no prompt, retry runs in main or auto-tag mode, and in tag mode only on the
			// server. In any other case nothing happens here; AutoRetry covers the client.
			if (gameBase.GamePlayMode.MainMode == Singleton<gameBase>.GetInstance().GameMode ||
			    gameBase.GamePlayMode.AutoTagPlay == Singleton<gameBase>.GetInstance().GameMode)
			{
				base.OnPushRetry();	
			}
			else if (gameBase.GamePlayMode.TagMode == Singleton<gameBase>.GetInstance().GameMode)
			{
				if (ServerInfo.ServerCommon.IsServer)
				{
					base.OnPushRetry();	
				}
			}
		}
	}

	/// <summary>
	/// Client-side retry that skips the ranking prompt and the mode checks. It calls the base retry
	/// only when ClientCommon reports a client.
	/// </summary>
	public void AutoRetry()
	{
		if (ClientInfo.ClientCommon.IsClient)
		{
			base.OnPushRetry ();
		}

	}

	//ランキング登録用のユーザー名を登録する
	void OnPushRegisterUserNameOK( string func_name, Action action )
	{
		App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );

		var ranking_id = -1;
		// Normal stages map to the time-attack ranking and hard stages to the time-limit ranking.
		// Any other stage type returns here without running action.
		if (ConstGame.STAGETYPE_Normal == Singleton<gameBase>.GetInstance().p_StageType)
		{
			ranking_id = (int)RankingController.MESSAGE_TYPE.RANKING_TIMEATTACK;
		}
		else if (ConstGame.STAGETYPE_Hard == Singleton<gameBase>.GetInstance().p_StageType)
		{
			ranking_id = (int)RankingController.MESSAGE_TYPE.RANKING_TIMELIMIT;
		}
		else
		{
			return;
		}
		// A stored point of -1 skips the upload but still runs action.
		if( SaveData.SystemSaveData.CurrentRankingPoint[ ranking_id ] != -1 )
		{
			App.Ranking.sendData(ranking_id);
		}
		action();
	}

	//ランキング登録を促すかを返す
	bool ShouldOpenRegisterRanking()
	{
		//テストプレイなら登録を抑制.
		if( Singleton<gameBase>.GetInstance().p_StageType == (int)StageData.STAGE_TYPE.TEST )
		{
			return false;
		}
		
		//一度スキップして、もし登録フラグが立っていないなら、登録フラグを立てた上で確認する
		if( SaveData.SystemSaveData.RegisterFlag == true )
		{
			return false;
		}
		else
		{
			// The flag is set and saved before the name is checked, so the prompt opens at most
			// once per save data, even after a cancel.
			SaveData.SystemSaveData.RegisterFlag = true;
			SaveData.Save();
			
			//スキップしたタイミングでユーザー名登録済みならそのまま送信してよし
			if( !String.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) )
			{
				return false;
			}
		}
		
		// ButtonLock is cleared once the dialog opens, because the transition now waits on the
		// dialog's callbacks.
		App.UI.RegisterRanking.Open();
		ButtonLock = false;
		return true;
	}

	//自己ベストスコアを書き換える
	public void SetBestScoreLabel( string bestScore )
	{
		// Example: bestScore "42.5" gives "Best:42.5" followed by the SECONDS message text.
		// m_BestScore must be assigned in the inspector.
		m_BestScore.text = "Best:" + bestScore + App.UI.GetGameMessage( Message.Game_msg.SECONDS );
	}

}
