/*
 * Handlers for messages arriving on the client. Each one takes the text after the first colon as
 * its payload. It then either updates the ClientData flags that ClientCommon reads later, or acts
 * on the scene: breaking a barrier or target at a map chip index, or driving the active retry
 * menu.
 */
using System;
using UnityEngine;

namespace ClientInfo
{
    /// <summary>
    /// クライアント受信
    /// </summary>
    public static class ClientReceive
    {
        /// <summary>
        /// ゲームスタート受信
        /// </summary>
        /// <param name="message"></param>
        public static void ReceiveGameStart(string message)
        {
            ClientCommon.DataInit();
            // SendMessage calls ClientAutoGameStart on the title panel after DataInit has cleared
            // the previous round's flags.
            ClientCommon.StartButtonObj.SendMessage("ClientAutoGameStart");
        }

        /// <summary>
        /// ゲーム同時スタート受信
        /// </summary>
        public static void ReceiveSyncGameStart()
        {
            ClientData.startFlag = ClientData.clientFlagON;
        }

        /// <summary>
        /// 同時ステージ開始受信
        /// </summary>
        public static void ReceiveSyncStageStart()
        {
            ClientData.stageSyncStart = ClientData.clientFlagON;
        }

        /// <summary>
        /// サーバー時間受信
        /// </summary>
        public static void ReceiveElapsedTime(string message)
        { 
            // Without a colon, IndexOf gives -1, so the whole message is parsed; a failed parse
            // leaves serverElapsedTime at 0.
            string recvparam = message.Substring(message.IndexOf(':') + 1);
            float.TryParse(recvparam, out ClientData.serverElapsedTime);
        }

        /// <summary>
        /// バリア破壊受信
        /// </summary>
        public static void ReceiveBarrierDestroy(string message)
        {
            string recvparam = message.Substring(message.IndexOf(':') + 1);
            int index = -1;
            // TryParse overwrites the -1, so a payload that cannot be parsed gives index 0.
            int.TryParse(recvparam, out index);

			GameObject mapChipObj = Singleton<gameBase>.GetInstance().MapChipObj(index);
            // An index with no map chip is ignored.
            if(mapChipObj == null)
            {
                return;
            }
            App.Sound.PlaySE("SHOT_01");
            // ReceiveCrush is used rather than Crush, so the break is not sent back to the other
            // device.
            mapChipObj.GetComponentInChildren<BarrierDestroyObject>().ReceiveCrush();
        }

        /// <summary>
        /// ターゲット破壊メッセージ
        /// </summary>
        /// <param name="message"></param>
        public static void ReceiveTargetDestroy(string message)
        {
            string recvparam = message.Substring(message.IndexOf(':') + 1);
            int index = -1;
            int.TryParse(recvparam, out index);

			GameObject mapChipObj = Singleton<gameBase>.GetInstance().MapChipObj(index);
            if(mapChipObj == null)
            {
                return;
            }
            mapChipObj.GetComponentInChildren<Target>().ReceiveCrush( 254f );
        }

        public static void Retry()
        {
            BluetoothManager.SendNativeLogMessage("Retry 0");
            //リトライのメニュー型取ってくる
            UIRetryMenuBase retryMenu = BluetoothManager.GetActiveRetryMenu();

            // With no active retry menu, only the first log entry is written.
            if(retryMenu != null)
            {
                BluetoothManager.SendNativeLogMessage("Retry 2");
                retryMenu.AutoRetryPush();
            }
        }

        public static void GoTitle()
        {

            UIRetryMenuBase retryMenu = BluetoothManager.GetActiveRetryMenu();
            if (retryMenu == null)
            {
                // retryMenu is null here, so the log text ends right after the colon.
                BluetoothManager.SendNativeLogMessage("titleComp:" + retryMenu);
            }
            else
            {
                //タイトルに戻る
                retryMenu.AutoGoTitle();
            }
        }
    }
}
