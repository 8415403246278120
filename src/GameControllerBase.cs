/*
 * Default hooks for the game's controller, which a subclass overrides. The UI calls the protected
 * On... methods by name with SendMessage (UIMenu sends "OnCompleteGameStartFadeOut", UIGooglePlus
 * sends "OnRequestCreateGooglePlusMessage"), so renaming one silently stops it from running. The
 * SNS hooks are where a subclass fills m_TwitterMessage and the other messages, which the getters
 * expose; the base hooks do nothing, so those messages stay empty. Ranking data flows from
 * OnRequestCreateRankingData through OnRequestCreateRankingSendData to
 * OnRequestEncordRankingSendData, and the result ends in the save data.
 */
using UnityEngine;

/// <summary>
/// Base of the game's controller: the hooks the UI sends by name (fades, retry, title, ranking,
/// SNS messages), the ranking settings and the share texts.
/// </summary>
public class GameControllerBase : MonoBehaviour
{
	public enum MARKET
	{
		GOOGLE_PLAY,
		AU_ONE,
		T_STORE,
	}

	//! Facebook投稿情報
	public class FacebookInfo
	{
		public string LinkName;
		public string LinkURL;
		public string Description;
		public string PictureURL;
	}

	//! ランキングの設定
	public class RankingModeInfo
	{
		public int APP_ID;
		public RankingController.RANKING_TYPE Type;
		public RankingController.SCORE_CONDITION Condition;
		public RankingController.ORDER_TYPE Order;
		public int RankingReadNum;
	}

	public static GameControllerBase BaseInstance { get; set; }

	protected string m_TwitterMessage = string.Empty;
	protected string m_LineMessage = string.Empty;
	protected string m_GooglePlusMessage = string.Empty;

	private FacebookInfo m_Facebook = new FacebookInfo();
	private string m_RankingHighScore = string.Empty;
	private RankingModeInfo m_RankingMode = new RankingModeInfo {
		APP_ID = Property.APP_ID,
		Type = RankingController.RANKING_TYPE.HIGH_SCORE,
		Condition = RankingController.SCORE_CONDITION.HIGHSCORE,
		Order = RankingController.ORDER_TYPE.DESC,
		RankingReadNum = Property.RANKING_MAX_LIMIT,
	};

	public static MARKET GetMarketKind()
	{
		// Fixed here, so MarketName always yields "GOOGLE_PLAY" through the enum's ToString.
		return MARKET.GOOGLE_PLAY;
	}

	public static string MarketName()
	{
		return GetMarketKind().ToString();
	}

	public bool LandscapeMode { get { return true; } }
	public bool UseStageSelect { get { return false; } }
	public FacebookInfo Facebook { get { return m_Facebook; } }
	public string TwitterMessage { get { return m_TwitterMessage; } }
	public string LineMessage { get { return m_LineMessage; } }
	public string GooglePlusMessage { get { return m_GooglePlusMessage; } }
	public RankingModeInfo RankingMode { get { return m_RankingMode; } }

	//! Made afresh on each read (OnRequestCreateMyHighScore).
	public string RankingHighScore
	{
		get{
			// m_RankingHighScore is private, so an override of this hook must refresh it through
			// the RankingHighScore setter; the setter does not call the hook, so there is no
			// recursion.
			OnRequestCreateMyHighScore();
			return m_RankingHighScore;
		}
		set{ m_RankingHighScore = value; }
	}

	//! ランキングのスコアを表示用の文字列に
	public string CreateDispRankingData( int score )
	{
		// The base decoder is a plain ToString, so a score of 1234 shows as "1234".
		return OnRequestDecordRankingRecieveData( score );
	}

	// 各シーン遷移——————————————————————————————
	protected virtual void OnCompleteGameStartFadeOut() {}
	protected virtual void OnCompleteGameStartFadeIn() {}
	protected virtual void OnRequestRetryFadeStart() {}
	protected virtual void OnCompleteRetryFadeOut() {}
	protected virtual void OnCompleteRetryFadeIn() {}
	protected virtual void OnRequestTitleFadeStart() {}
	protected virtual void OnCompleteTitleFadeOut() {}
	protected virtual void OnRequestStageSelectFadeStart() {}
	protected virtual void OnCompleteStageSelectFadeOut() {}
	protected virtual void OnRequestNextStageFadeStart() {}
	protected virtual void OnCompleteNextStageFadeOut() {}
	protected virtual void OnCompleteNextStageFadeIn() {}
	protected virtual void OnRequestClosePauseMenu() {}

	// ランキング——————————————————————————————
	protected virtual void OnRequestCreateMyHighScore() {}

	protected virtual int[] OnRequestEncordRankingSendData()
	{
		// Without an override, the data sent is RankingController.ERROR_SCORE.
		return RankingController.ERROR_SCORE;
	}

	protected virtual string OnRequestDecordRankingRecieveData( int data )
	{
		return data.ToString();
	}

	//! 送信するスコアをセーブデータの現在のランキングポイントに
	protected virtual void OnRequestCreateRankingSendData()
	{
		int[] send_data = OnRequestEncordRankingSendData();
		// The element's position is its slot: send_data[0] goes to slot 0, send_data[1] to slot 1.
		// An empty array stores nothing.
		for( int i = 0; i < send_data.Length; ++i )
		{
			SaveData.SystemSaveData.SetCurrentRankingPoint( send_data[ i ], i );
		}
	}

	protected virtual void OnRequestCreateRankingData()
	{
		OnRequestCreateRankingSendData();
	}

	// SNS——————————————————————————————
	protected virtual void OnRequestCreateTwitterMessage() {}
	protected virtual void OnRequestCreateResultTwitterMessage() {}
	protected virtual void OnRequestCreateLineMessage() {}
	protected virtual void OnRequestCreateResultLineMessage() {}
	protected virtual void OnRequestCreateFacebookInfo() {}
	protected virtual void OnRequestCreateResultFacebookInfo() {}
	protected virtual void OnRequestCreateGooglePlusMessage() {}
	protected virtual void OnRequestCreateResultGooglePlusMessage() {}
}
