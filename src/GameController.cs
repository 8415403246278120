/*
 * Game-scene controller. On Awake it registers itself as GameControllerBase.BaseInstance and fixes
 * landscape orientation at 30 fps; on Start it sets up gameBase and loads save data. The base
 * class calls its overrides at each fade step of start, retry, title and pause, and whenever it
 * needs ranking or share text. These overrides reset the time scale, stop the game music and hand
 * the work to gameBase. Scores are whole tenths of a second, shown with one decimal through
 * getHighScoreTimeFormat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームシーンのスクリプト
/// </summary>
public class GameController : GameControllerBase
{

    void Start()
    {
        Singleton<gameBase>.GetInstance().FirstParamSet();

        SaveData.Load();
    }

    void Awake()
    {
		GameControllerBase.BaseInstance = this;
		Screen.orientation = ScreenOrientation.LandscapeLeft; // 横
        
        Application.targetFrameRate = 30;
    }

    void Update()
    {

    }
    
    // 各シーン遷移——————————————————————————————

    // ゲーム開始フェードインOUT後にコール
    protected override void OnCompleteGameStartFadeOut()
    {
        Singleton<gameBase>.GetInstance().gameBaseInit();
    }

    // ゲーム開始フェードイン後にコール
    protected override void OnCompleteGameStartFadeIn()
    {
        // Unused assets are unloaded and a garbage collection is forced after the fade-in. Time
        // then returns to normal speed, so play starts unpaused.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Time.timeScale = 1f;
    }

    // ゲーム終了リトライ開始後にコール
    protected override void OnRequestRetryFadeStart()
    {
        Resources.UnloadUnusedAssets();
        Time.timeScale = 1f;
        App.Sound.StopBGM("GAME_01", 1.0f, SoundManager.SOUND_KIND.BGM_00);
    }

    IEnumerator RetryTimer()
    {
        // Waiting one frame makes the server retry call run after RetryGame and this callback have
        // returned.
        yield return null;
        ServerInfo.ServerSend.Retry();
    }

    // ゲーム終了リトライOUT後にコール
    protected override void OnCompleteRetryFadeOut()
    {
        Singleton<gameBase>.GetInstance().RetryGame();
        // Only tag mode notifies the server of a retry.
        if (Singleton<gameBase>.GetInstance().GameMode == gameBase.GamePlayMode.TagMode)
        {
            StartCoroutine(RetryTimer());
        }
    }

    // ゲーム終了タイトル開始後にコール
    protected override void OnRequestTitleFadeStart()
    {
        Time.timeScale = 1f;
        App.Sound.StopBGM("GAME_01", 1.0f, SoundManager.SOUND_KIND.BGM_00);
    }

    // ゲーム終了タイトルOUT後にコール
    protected override void OnCompleteTitleFadeOut()
    {
        Singleton<gameBase>.GetInstance().EndGame();
    }

    protected override void OnRequestClosePauseMenu()
    {
        Time.timeScale = 1f;
        Singleton<gameBase>.GetInstance().gameBasePause(false);
    }

    // 各シーン遷移——————————————————————————————

    // ランキング情報のオーバーライド
    // ハイスコアの生成
    protected override void OnRequestCreateMyHighScore()
    {
        // Example: a highScoreTime of 567 becomes 56.7, is formatted as "56.7" and is followed by
        // the localized seconds text. A value of 0 or less shows as "0.0".
        RankingHighScore = string.Format("{0,0:0.0}", getHighScoreTimeFormat(CustomSaveData.save_field.highScoreTime)) + App.UI.GetGameMessage(Message.Game_msg.SECONDS);
    }

    // ランキング情報送信データの確定
    protected override int[] OnRequestEncordRankingSendData()
    {
        List<int> ranking_local = new List<int>();
        ranking_local.Add(CustomSaveData.GetLocalScoreTime());
        ranking_local.Add(CustomSaveData.GetLocalHardScoreTime());

        // The new-record array must have at least as many entries as ranking_local, two here, and
        // so must ERROR_SCORE, or the indexing below fails.
        int[] ranking_new_record = Singleton<gameBase>.GetInstance().GetSingleNewRecord();
        // Uses a copy of ERROR_SCORE as the base, so any slot with no local time keeps the error value.
        int[] ranking_send = (int[])RankingController.ERROR_SCORE.Clone();
        for (int cnt = 0; cnt < ranking_local.Count; ++cnt)
        {
            // When a local time is above 0, the larger of it and this session's record is sent;
            // for example, local 540 and record 612 send 612.
            if (ranking_local[cnt] > 0)
            {
                ranking_send[cnt] = ranking_local[cnt] > ranking_new_record[cnt] ? ranking_local[cnt] : ranking_new_record[cnt];
            }
            // Every slot is logged, including slots left at the error value.
            BluetoothManager.SendNativeLogMessage(cnt + "SendScore: " + ranking_send[cnt] + ", local:" + ranking_local[cnt] + "newRecord:" + ranking_new_record[cnt]);
        }
        return ranking_send;
    }

    // ランキング情報をデコードしたものを
    // ローカルポイントでも利用する
    protected override string OnRequestDecordRankingRecieveData(int data)
    {
        // Uses the same tenths-to-seconds conversion as the local high score, so a received 1234
        // displays as "123.4" plus the seconds text.
        return string.Format("{0,0:0.0}", getHighScoreTimeFormat(data)) + App.UI.GetGameMessage(Message.Game_msg.SECONDS);
    }

    /// <summary>
    /// クリアーのハイスコアの数値を秒表示用の値に変換する
    /// </summary>
    /// <param name="_num">ハイスコアの数値</param>
    /// <returns></returns>
    float getHighScoreTimeFormat(int _num)
    {
        // Values of 0 or below map to 0 instead of a negative time; for example, -1 gives 0 and 5
        // gives 0.5.
        float ret = 0;
        if (_num > 0)
        {
            ret = _num / 10f;
        }
        return ret;
    }

    // SNS共有情報のオーバーライド
    // ツイッター
    protected override void OnRequestCreateTwitterMessage()
    {
        m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) + " " + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
    }
    protected override void OnRequestCreateResultTwitterMessage()
    {
        // Joins three localized parts chosen by gameBase around the new record in seconds and the
        // rank class for that record, then adds the link and the hash tag. The LINE and Google+
        // versions build the same text without the hash tag, and the Facebook version also leaves
        // out the link.
        m_TwitterMessage = App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_0()) + string.Format("{0,0:0.0}", getHighScoreTimeFormat(Singleton<gameBase>.GetInstance().GetNewRecord())) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_1()) + Singleton<gameBase>.GetInstance().getRankingClass(Singleton<gameBase>.GetInstance().GetNewRecord()) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_2()) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) + " " + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
    }

    // ライン
    protected override void OnRequestCreateLineMessage()
    {
        m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
    protected override void OnRequestCreateResultLineMessage()
    {
        m_LineMessage = App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_0()) + string.Format("{0,0:0.0}", getHighScoreTimeFormat(Singleton<gameBase>.GetInstance().GetNewRecord())) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_1()) + Singleton<gameBase>.GetInstance().getRankingClass(Singleton<gameBase>.GetInstance().GetNewRecord()) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_2()) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }

    // フェイスブック
    protected override void OnRequestCreateFacebookInfo()
    {
        Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
    }
    protected override void OnRequestCreateResultFacebookInfo()
    {
        Facebook.Description = App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_0()) + string.Format("{0,0:0.0}", getHighScoreTimeFormat(Singleton<gameBase>.GetInstance().GetNewRecord())) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_1()) + Singleton<gameBase>.GetInstance().getRankingClass(Singleton<gameBase>.GetInstance().GetNewRecord()) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_2());
    }

    // Google+
    protected override void OnRequestCreateGooglePlusMessage()
    {
        m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
    protected override void OnRequestCreateResultGooglePlusMessage()
    {
        m_GooglePlusMessage = App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_0()) + string.Format("{0,0:0.0}", getHighScoreTimeFormat(Singleton<gameBase>.GetInstance().GetNewRecord())) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_1()) + Singleton<gameBase>.GetInstance().getRankingClass(Singleton<gameBase>.GetInstance().GetNewRecord()) + App.UI.GetGameMessage(Singleton<gameBase>.GetInstance().GetResultSNS_Type_2()) + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
    }
}
