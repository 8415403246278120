/*
 * Thin senders for client-to-server Bluetooth messages. Every message except the shot message
 * carries an empty payload, and only GoTitle checks that this device is a client before sending.
 */
using UnityEngine;

namespace ClientInfo
{
    public static class ClientSend
    {
        /// <summary>
        /// ステージのクリア情報送信
        /// </summary>
        public static void SendStageClearInfo()
        {
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.StageClear, string.Empty);
        }

        /// <summary>
        /// ステージの開始情報送信
        /// </summary>
        public static void SendStageStartInfo()
        {
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.StageSyncStart, string.Empty);
        }
        
        /// <summary>
        /// 射撃方向情報送信
        /// </summary>
        public static void SendShotInfo(string message)
        {
            // The caller's string is handed over as the payload.
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.Shot, message);
        }

        public static void BarrierDestroy(int chipIndex)
        {}

        public static void GoTitle()
        {
            // On a device that is not a client, the request is dropped without logging or sending.
            if (!ClientCommon.IsClient)
            {
                return;
            }
            BluetoothManager.SendNativeLogMessage("C :Go-Title");
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.GoTitle, string.Empty);
        }
    }
}
