/*
 * Keeps the player's save record in one shared static SaveField, which SaveData.Save and
 * SaveData.Load write and read as a whole. The normal and hard best times are also kept separately
 * under their own PlayerPrefs keys. Load replaces the record only when SaveData returns one, so
 * before any save has been made the defaults from the SaveField constructor stay in place.
 */
using UnityEngine;
using System;

/// <summary>
/// この中で SaveData.Save/Load を呼んでください。スマフォからバイナリ読み出しされないよう対策している独自のところだし、
/// PlayerPrefs との共存時なんか避けられない処理があるかもしれないので。。
/// </summary>
public static class CustomSaveData
{

	//-------------------------------------------------
	public const int MAGZINE_INVITE_MAX = 10;	// ﾏｶﾞｼﾞﾝの読者招待の最大数
    public const int RESULT_COUNT_MAX = 1;      // 運営側でレビュー依頼する基準のプレイ回数値

    public const int TIME_MAX = 600;	// 最高記録デバッグ用
    public const int SHOT_MAX = 999;	// 少ない弾数デバッグ用

	//-------------------------------------------------

    /// <summary>
    /// 解放状態
    /// </summary>
    public enum UnlockStatus
    {
        Locking = 0,    //未解放
        New,            //新規
        UnLock          //開放
    }
	
	[Serializable]
	public class SaveField
	{
		public int highScoreTime	= 0;	// ハイスコア
		public int highScoreShot	= 0;	// ハイスコア時の弾数
        public int resultCount = 0;                             //Result数を記録する
        public bool reviewFlag = false;                         //レビュー依頼アナウンス管理
        public int hardHighScoreTime = 0;                       //ハードモードのハイスコア
        public int tagHighScoreTime = 0;                        //タッグモードのハイスコア
        /// <summary>
        /// The constructor sets every entry to false again, so a new record starts with
        /// MAGZINE_INVITE_MAX entries, all false.
        /// </summary>
        public bool[] magazineInvite = new bool[MAGZINE_INVITE_MAX] { false, false, false, false, false, false, false, false, false, false }; // ﾏｶﾞｼﾞﾝ読者招待済みフラグ;
        public int[] gameCount = new int[2];   // ゲームモード別に何回ホワイトボードでトライアルしたか
        public int tagStartCunt = 0;     //タッグ開始回数
        public int hardStage=0;  //ハードステージ到達回数
        public int tagStage = 0; //タッグモードステージ到達回数
        public int thanksTagPlay = 0;   //感謝の印カウント用（ゲームプレイタグ)
        public SaveField ()
        {
            // ゲームモードの変数初期化
            for (int i = 0; i < MAGZINE_INVITE_MAX; i++)
            {
                magazineInvite[i] = false;
            }
            // Both per-mode counts start at -1, not 0, and gameCount has exactly two slots.
            gameCount[0] = gameCount[1] = -1;
        }
    };

    public static SaveField save_field = new SaveField ();

    public static bool Save()
    {
        SaveData.Save<SaveField>(save_field);
		// Returns true in every case.
		return true;
    }

    public static bool Load()
    {
        SaveField tmp_save_field = SaveData.Load<SaveField>();
        
        // 一度もセーブを呼んだことないときは null が入ってくる。
        if (tmp_save_field != null)
        {
            save_field = tmp_save_field;
        }

		return true;
    }

    /// <summary>
    /// ノーマルモードのベストタイムを保存
    /// </summary>
    public static void SetLocalScoreTime(int score_time)
    {
        // Each call overwrites the stored value. No comparison with the earlier value is made
        // here.
        PlayerPrefs.SetInt("LOCAL_SCORE_TIME", score_time);
    }

    /// <summary>
    /// ハードモードのベストタイムを保存
    /// </summary>
    public static void SetLocalHardScoreTime(int score_time)
    {
        PlayerPrefs.SetInt("LOCAL_HARD_SCORE_TIME", score_time);
    }

    /// <summary>
    /// 保存したタイムを取得 ノーマルモード
    /// </summary>
    /// <returns></returns>
    public static int GetLocalScoreTime()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never set, so a player with no stored
        // normal-mode time reads 0, which ranking treats as no local time.
        return PlayerPrefs.GetInt("LOCAL_SCORE_TIME");
    }
    /// <summary>
    /// 保存したタイムを取得 ハードモード
    /// </summary>
    /// <returns></returns>
    public static int GetLocalHardScoreTime()
    {
        return PlayerPrefs.GetInt("LOCAL_HARD_SCORE_TIME");
    }
}
