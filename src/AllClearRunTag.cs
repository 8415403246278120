using UnityEngine;

public class AllClearRunTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Sends every frame while this object exists, reporting the elapsed time to one decimal
	    // place, for example "12.3".
	    if (ServerInfo.ServerCommon.IsServer)
	    {
	        BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.StageClear,
	                                                    Singleton<gameBase>.GetInstance().getElapsedTime().ToString("F1"));
	    }
	}
}
