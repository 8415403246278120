using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RankingController : MonoBehaviour
{
	public const int Ranking_Num = 2;
	private string m_EncryptedUniqueId;
	private JSONObject m_JSONRankingData;
	private JSONObject m_SendResponse;
	private bool[] m_IsSendSuccess = new bool[Ranking_Num];

	/// <summary>
	/// ランキング通信系
	/// </summary>
	public enum RANKING_TYPE
	{
		INCREMENT = 0, 	// 加算型
		HIGH_SCORE , 	// ハイスコアー
		MAX_NUM
	}
	public enum SCORE_CONDITION
	{
		HIGHSCORE = 0, 	// 高いほうが上位
		BESTTIME, 		// 低いほうが上位
		MAX_NUM
	}

	public enum RANKING_TERM{
		TOTAL = 0,	// 全期間
		DAYLY,  	// 日間
		WEEKLY, 	// 週間
		MAX_NUM
	}
	public enum ORDER_TYPE
	{
		ASC  = 0, 	// 昇順
		DESC,     	// 降順
		MAX_NUM
	}
	public enum MESSAGE_TYPE { RANKING_TIMEATTACK = 0, RANKING_TIMELIMIT = 1, RANKING_DRAWING = 2 }

	//===スコアの送信に失敗した場合こっちの値を送る===//
	public readonly static int[] ERROR_SCORE = {-1, -1};

	void Start()
	{
		Native.getUserKey();
	}

	public void getUniqueId(string uniqueId)
	{
		m_EncryptedUniqueId = uniqueId;
	}

	public bool[] IsSendSuccess
	{
		get{return m_IsSendSuccess;}
	}

	public static bool sendNow = false;
	public IEnumerator sendScore(string url, 
					string userKey, 
					string os,
	                int appId, 
					int rankingId,
	                int rankingType, 
					int score,
					int condition,
					string userName,
					string data)
	{
		m_IsSendSuccess[rankingId] = false;

		if (!Native.IsConnectedNetwork()) {
			yield break;
		}

		WWWForm form = new WWWForm( );
		form.AddField("user_key", 	userKey);
		form.AddField("os", 		os);
		form.AddField("app_id", 	appId);
		form.AddField("ranking_id",	rankingId);
		form.AddField("ranking_type", rankingType);
		form.AddField("score_condition", condition);
		form.AddField("score", 		score);
		form.AddField("user_name", 	userName);
		form.AddField("data", 		data);
		
		WWW www = new WWW( url, form );

		sendNow = true;

		Native.loadingStart();
		yield return www;

		m_SendResponse = new JSONObject(www.text);
		//===正常終了の場合===//
		if(www.error == null && m_SendResponse != null)
		{
			if(m_SendResponse.GetField("status").b == true)
			{
				//===ユーザーネームが空だったら、送られてきたユーザーネームをセットする===//
				string saveUserName = SaveData.SystemSaveData.UserName;
				if(saveUserName == string.Empty)
				{
					SaveData.SystemSaveData.UserName = m_SendResponse.GetField("userName").str;
				}
				m_IsSendSuccess[rankingId] = true;
			}
			else if(m_SendResponse.GetField("status").b == false && m_SendResponse.GetField("message").str == "User name error")
			{
				m_IsSendSuccess[rankingId] = false;
				Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE) , 
				                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			}
		}
		//===エラー終了の場合===//
		else
		{
			m_IsSendSuccess[rankingId] = false;
				Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE) , 
				                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
		}
		Native.loadingStop();

		sendNow = false;

		yield break;
	}


	public IEnumerator GetRankingData(string url ,
										string userKey,
										string os, 
		                               int appId, 
										int rankingId, 
		                               int rankingType, 
										string order, 
		                               int limit)
	{
		WWWForm form = new WWWForm( );
		if(userKey == null){
			userKey = string.Empty;
		}
		form.AddField("user_key", 	userKey);
		form.AddField("os", 		os);
		form.AddField("app_id", 	appId);
		form.AddField("ranking_id",	rankingId);
		form.AddField("ranking_type", rankingType);
		form.AddField("ranking_term", (int)RANKING_TERM.TOTAL);
		form.AddField("order", 		order);
		form.AddField("limit", 		limit);

		WWW www = new WWW( url, form );

		Native.loadingStart();
		yield return www;

		m_JSONRankingData = new JSONObject(www.text);

		//===ランキングデータが正常に取得できた場合===//
		if(www.error == null && m_JSONRankingData != null)
		{
			JSONObject rankingDataField = m_JSONRankingData.GetField("rankingData");
			bool ranking_status = (m_JSONRankingData.GetField("status").b == true) && rankingDataField.keys.Contains("rankingData");

			if (ranking_status) {
				//===ランキングを取得する関数===//
				JSONObject in_rankingData = rankingDataField.GetField("rankingData");
				System.Func<int , RankingData> GetIndexData = (ranking_index)=>{
					RankingData out_rankingData = new RankingData();
					JSONObject ranking = in_rankingData.GetField(ranking_index.ToString());	// 要素がない場合はnull;
					if(ranking == null){
						return out_rankingData;
					}
					
					out_rankingData.rank 	 	= ranking_index;
					out_rankingData.name 	 	= ranking.GetField("userName").str;
					out_rankingData.score 	 	= App.GameControl.CreateDispRankingData((int)ranking.GetField("score").n);
					out_rankingData.track_record = ranking.GetField("data").str;
					
					return out_rankingData;
				};

				//=====重複を入れないランキング(Top100)====//
				int total_count = in_rankingData.keys.Count;
				
				//===全てのランキングデータをリストに入れていく===//
				List<RankingData> top_100_list = new List<RankingData>();
				for(int index = 1; in_rankingData.keys.Contains(index.ToString()) && index <= 100 ; index++)
				{
					top_100_list.Add(GetIndexData(index));
				}
				
				//===自分の順位前後を表示するランキング====//
				RankingData my_ranking_data = new RankingData();
				List<RankingData> my_ranking_list = new List<RankingData>();
				int my_rank = 0;
				if(rankingDataField.keys.Contains("userRanking"))
				{
					my_rank = System.Convert.ToInt32(rankingDataField.GetField("userRanking").n);
					int start_index = Mathf.Max(my_rank - 50 , 1);
					int end_index  = my_rank + 50;
					
					my_ranking_data.rank = my_rank;
					if(my_rank == 1){
						SaveData.SystemSaveData.TrackRecord = SaveData.TRACK_RECORD.MASTER;
						SaveData.Save();
					}
					for(int i = start_index ; i < end_index ; i++)
					{
						if(!in_rankingData.keys.Contains(i.ToString()))	// ハイスコアー形式は下位の値は送られてこないので
						{
							break;
						}
						my_ranking_list.Add(GetIndexData(i));
						
						//自分のデータがあったら保存しておく
						if(i == my_rank)
						{
							my_ranking_data = GetIndexData(i);
						}
					}
				}

				//===ランキングを1週間のものを取得する通信===//
				form 			= new WWWForm( );
				form.AddField("user_key", 	userKey);
				form.AddField("os", 		os);
				form.AddField("app_id", 	appId);
				form.AddField("ranking_id",	rankingId);
				form.AddField("ranking_type", rankingType);
				form.AddField("ranking_term", (int)RANKING_TERM.WEEKLY);
				form.AddField("order", 		order);
				form.AddField("limit", 		limit);
				
				www = new WWW( url, form );

				yield return www;

				//===リストの初期化とデータ解析===//
				List<RankingData> weekly_list = new List<RankingData>();
				m_JSONRankingData = new JSONObject(www.text);
				rankingDataField = m_JSONRankingData.GetField("rankingData");
				ranking_status = www.error == null && (m_JSONRankingData.GetField("status").b == true) && rankingDataField.keys.Contains("rankingData");
				
				//===データが正しく取得できていたら順位を上書きする===//
				if(ranking_status)
				{
					in_rankingData = rankingDataField.GetField("rankingData");

					//===自分の順位が10位以内だったら、セーブデータを更新します===//
					int weekly_my_rank = rankingDataField.keys.Contains("userRanking") ? System.Convert.ToInt32(rankingDataField.GetField("userRanking").n) : 0;
					if(0 < weekly_my_rank && weekly_my_rank <= 10)
					{
						SaveData.TRACK_RECORD track_record_temp = (SaveData.TRACK_RECORD)weekly_my_rank;
						if(track_record_temp < SaveData.SystemSaveData.TrackRecord || SaveData.SystemSaveData.TrackRecord == SaveData.TRACK_RECORD.NONE){
							SaveData.SystemSaveData.TrackRecord = track_record_temp;
							SaveData.Save();	// 更新
						}
					}
						
					//===全てのランキングデータをリストに入れていく===//
					for(int index = 1; in_rankingData.keys.Contains(index.ToString()) && index <= 100 ; index++){
						weekly_list.Add(GetIndexData(index));
					}
				}
				
				//===無事にランキングが送られてきたら通知===//
				App.UI.Ranking.UpdateRanking(ref my_ranking_data , weekly_list , top_100_list , my_ranking_list , total_count);
			}
			//===仮データを作成===//
			else if(!Property.release)
			{
				List<RankingData> weekly_list = new List<RankingData>();
				int ranking_num = Random.Range(0 , 100);
				for(int i = 0 ; i < ranking_num ; i++)
				{
					RankingData data = new RankingData();
					data.rank = i + 1;
					data.name = "WWWWW" + Random.Range(0, 1000).ToString();
					data.score = Random.Range(0, 9999999).ToString();
					data.track_record = Random.Range(0 , 10).ToString();
					weekly_list.Add(data);
				}
				
				List<RankingData> top_100_list = new List<RankingData>();
				ranking_num = Random.Range(0 , 100);
				for(int i = 0 ; i < ranking_num ; i++)
				{
					RankingData data = new RankingData();
					data.rank = i + 1;
					data.name = "WWWWW" + Random.Range(0, 1000).ToString();
					data.score = Random.Range(0, 9999999).ToString();
					data.track_record = Random.Range(0 , 10).ToString();
					top_100_list.Add(data);
				}
				
				List<RankingData> my_ranking_list = new List<RankingData>();
				ranking_num = Random.Range(0 , 100);
				int rank_start = Random.Range(0 , 9900);
				for(int i = 0 ; i < ranking_num ; i++)
				{
					RankingData data = new RankingData();
					data.rank = i + rank_start + 1;
					data.name = "WWWWW" + Random.Range(0, 1000).ToString();
					data.score = Random.Range(0, 9999999).ToString();
					data.track_record = Random.Range(0 , 10).ToString();
					my_ranking_list.Add(data);
				}
				
				int my_rank = Random.Range(1 , 100);
				if(App.UI.Ranking != null)
				{
					RankingData my_rank_data = new RankingData();
					my_rank_data.rank = my_rank;
					my_rank_data.name = SaveData.SystemSaveData.UserName;
					my_rank_data.score = "12345678";
					my_rank_data.track_record = Random.Range(0 , 10).ToString();
					
					//===通知===//
					App.UI.Ranking.UpdateRanking(ref my_rank_data , weekly_list , top_100_list, my_ranking_list , 5463);
				}
			}
		}
		//===ランキングデータが不正の場合===//
		else
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE) , 
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
			                   App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));			                         
		}

		Native.loadingStop();
		yield break;
	}

	

	public void sendData2(string userKey, int ranking_id,int score, string userName, string data)
	{
		string os = string.Empty;
#if UNITY_IOS
		os = "ios";
#elif UNITY_ANDROID
		os = "android";
#endif
		string domain_url = Property.ApiUrl;
		GameControllerBase.RankingModeInfo rankingInfo = App.GameControl.RankingMode;

		StartCoroutine(sendScore(domain_url + "ranking/send", 
		                         userKey,
		                         os,
		                         rankingInfo.APP_ID,
		                         ranking_id , 	// 投稿ランキング
		                         (int)rankingInfo.Type,
		                         score , 	// スコア
		                         (int)rankingInfo.Condition,
		                         userName, 
		                         data));
	}


	public void getData(string userKey, RANKING_TYPE type , int ranking_id , ORDER_TYPE order, int limit)
	{
		string os = string.Empty;
		#if UNITY_IOS
		os = "ios";
		#elif UNITY_ANDROID
		os = "android";
		#endif

		string domain_url = Property.ApiUrl;
		StartCoroutine(GetRankingData(domain_url + "ranking/get",
		                              userKey , os,
		                              App.GameControl.RankingMode.APP_ID,
		                              ranking_id , 
		                              (int)type,
		                              order.ToString() , 
		                              limit));
	}

	public void sendDataAndUserCreate(string userName, int ranking_id)
	{
		string userKey = m_EncryptedUniqueId;
		int[] score_info = SaveData.SystemSaveData.CurrentRankingPoint;
		string data = ((int)SaveData.SystemSaveData.TrackRecord).ToString();

		sendData2(userKey , ranking_id , score_info[ranking_id] , userName , data);
	}

	public void sendData(int ranking_id)
	{
		string userKey = m_EncryptedUniqueId;
		int[] score_info = SaveData.SystemSaveData.CurrentRankingPoint;
		string userName = SaveData.SystemSaveData.UserName;
		string data = ((int)SaveData.SystemSaveData.TrackRecord).ToString();
		sendData2(userKey , ranking_id , score_info[ranking_id] , userName , data);
	}

	public void getData(int ranking_id)
	{
		GameControllerBase.RankingModeInfo rankingInfo = App.GameControl.RankingMode;
		getData(m_EncryptedUniqueId, rankingInfo.Type , ranking_id , rankingInfo.Order , rankingInfo.RankingReadNum);
	}
}
