/*
 * Static state shared by the client classes: byte flags set by incoming messages and reset by
 * ClientCommon, the last server time, a cached start-button object, and a hit counter with its
 * derived result flag.
 */
using UnityEngine;

namespace ClientInfo
{
    /// <summary>
    /// クライアントデータ
    /// </summary>
    public static class ClientData
    {
        /// <summary>
        /// クライアントフラグOFF
        /// </summary>
        internal const byte clientFlagOff = 0;

        /// <summary>
        /// クライアントフラグON
        /// </summary>
        internal const byte clientFlagON = 1;

        /// <summary>
        /// 開始フラグ
        /// </summary>
        internal static byte startFlag = 0;

        /// <summary>
        /// ステージ開始フラグ
        /// </summary>
        internal static byte stageSyncStart;

        /// <summary>
        /// サーバ経過時間
        /// </summary>
        internal static float serverElapsedTime;

        /// <summary>
        /// スタートボタンオブジェクト
        /// </summary>
        internal static GameObject startButton;

        /// <summary>
        /// Changed only on a client, by the two methods below, and reset to 0 by
        /// StageSyncStartInit.
        /// </summary>
        internal static int blockHitNum;

        /// <summary>
        /// Set to 1 by CheckPerfectClear and set back to 0 only by StageSyncStartInit.
        /// </summary>
        internal static int perfectClear;

        /// <summary>
        /// パーフェクトクリアインクリメント
        /// </summary>
        public static void PerfectClearInc()
        {
            if (!ClientCommon.IsClient)
            {
                return;
            }
            blockHitNum++;
        }

        /// <summary>
        /// パーフェクトクリアデクリメント
        /// </summary>
        public static void PerfectClearDec()
        {
            if (!ClientCommon.IsClient)
            {
                return;
            }
            blockHitNum--;
        }

        /// <summary>
        /// パーフェクトクリアチェック
        /// </summary>
        public static void CheckPerfectClear()
        {
            if (!ClientCommon.IsClient)
            {
                return;
            }
            // Any count of one or more sets the flag, while a count of 0 or below leaves it as it
            // is; e.g. an Inc followed by a Dec leaves 0 and no change.
            if (blockHitNum >= 1)
            {
                perfectClear = 1;
            }
        }
    }
}
