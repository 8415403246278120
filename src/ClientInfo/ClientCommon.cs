/*
 * Client-side helpers over the shared ClientData state. Each guard reads BluetoothManager's state,
 * the reset helpers clear the flags that ClientReceive sets, and SyncGameStart copies the received
 * start flag into gameBase each time it is called. IsStageStart consumes the stage-start flag, so
 * only the first read after a start message returns true.
 */
using UnityEngine;

namespace ClientInfo
{
    /// <summary>
    /// クライアント共通クラス
    /// </summary>
    public static class ClientCommon
	{		
        /// <summary>
        /// クライアントかどうかの取得
        /// </summary>
        public static bool IsClient
        {
            get { return BluetoothManager.State == BluetoothManager.BluetoothState.Client; }
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public static void DataInit()
        {
            // On the server, or with no connection, the stored flags are left as they are.
            if (!IsClient)
            {
                return;
            }
            StageSyncStartInit();
            ClientData.startFlag  = ClientData.clientFlagOff;
            ClientData.serverElapsedTime = 0;
        }
        
        /// <summary>
        /// スタートボタンオブジェクト取得
        /// </summary>
        public static GameObject StartButtonObj
        {
            get
            {
                if (ClientData.startButton == null)
                {
                    // The panel is found by name once and then cached; the lookup repeats while it
                    // returns null.
                    ClientData.startButton = GameObject.Find("Panel Title Landscape");
                }
                return ClientData.startButton;
            }
        }

        /// <summary>
        /// スタートしたかどうか
        /// </summary>
        public static bool IsStageStart
        {
            get
            {
                if (ClientData.stageSyncStart == ClientData.clientFlagON)
                {
                    // This also resets the hit count and the result flag, so each stage begins
                    // from zero.
                    StageSyncStartInit();
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// サーバ経過時間
        /// </summary>
        public static float ServerTime
        {
            get { return ClientData.serverElapsedTime; }
        }

        /// <summary>
        /// ステージスタートフラグ初期化
        /// </summary>
        public static void StageSyncStartInit()
        {
            ClientData.stageSyncStart = ClientData.clientFlagOff;
            ClientData.blockHitNum = 0;
            ClientData.perfectClear = 0;
        }

        /// <summary>
        /// ステージ開始同期
        /// </summary>
        public static void SyncGameStart(int frame)
        {
            // Only frame 0 sends the start request; later frames just poll the flag that
            // ReceiveSyncGameStart sets.
            if (frame == 0)
            {
                BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.SynchronismStart,
                                                            string.Empty);
            }
            Singleton<gameBase>.GetInstance().TagGameStartFlag = ClientData.startFlag;        
        }
	}
}
