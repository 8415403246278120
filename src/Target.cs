/*
 * A breakable target in the non-main modes: it gets a fully frozen Rigidbody and a box collider,
 * and a static counter tracks how many exist. A crush can come from the local player, from an NPC
 * or from the peer's message. Each destroys the target and, on a server or client, crashes the 1P
 * or 2P gate depending on which side the device is on. When the last counted target is destroyed
 * during play, OnDestroy sends the clear message and, if a mode controller exists, crushes all
 * gates.
 */
using UnityEngine;


public class Target : StageCollisionObjectBase {
    public GameObject RootObj;

  
	/// <summary>
	/// Shared by all targets; only targets started outside main mode are counted, and OnDestroy
	/// applies the same check before decrementing.
	/// </summary>
	private static int targetCreateCount = 0;
	void Start () {

        // メインモードなら終了
        if (gameBase.GetInstance().GameMode == gameBase.GamePlayMode.MainMode)
        {
            return;
        }
		targetCreateCount++;
		gameObject.AddComponent<Rigidbody>();
		gameObject.rigidbody.useGravity = false;
		// With every position and rotation axis frozen, physics cannot move the body.
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		BoxCollider bc = gameObject.AddComponent<BoxCollider>();
		// The collider is thin in x (0.1), 1.75 tall, and 300 deep in z.
		bc.size = new Vector3(0.1f, 1.75f, 300.0f);
	
	}
	
    public void Crushtarget(float y)
    {
        // Reports the hit to the peer as the map chip index of RootObj; targets without a RootObj
        // send nothing.
        SendBluetoothMessage();

        if(RootObj == null)
        {
            gameBase.GetInstance().TargetBlast(transform.localPosition);
        }
        else
        {
            Vector3 pos = RootObj.transform.localPosition;
            // The blast uses the parent chip's x and z but the hit height passed in.
            pos.y = y;
            gameBase.GetInstance().TargetBlast(pos);
        }
		// Destroy takes effect after this frame, so the gate update below still runs.
		Destroy(this.gameObject);
        if (ServerInfo.ServerCommon.IsServer)
        {
            // On a local hit the server crashes the 1P gate and the client the 2P gate;
            // NPCCrushTarget and ReceiveCrush use the opposite gate.
            gameBase.GetInstance().GateObj.Gate1PCrash(0);
        }
        else if (ClientInfo.ClientCommon.IsClient)
        {
            gameBase.GetInstance().GateObj.Gate2PCrash(0);
        }
	}

	public void NPCCrushTarget()
	{
        Destroy(this.gameObject);
		if(ServerInfo.ServerCommon.IsServer)
		{
			gameBase.GetInstance().GateObj.Gate2PCrash(0);
		}
		else if(ClientInfo.ClientCommon.IsClient)
		{
			gameBase.GetInstance().GateObj.Gate1PCrash(0);
		}
	}
    private void SendBluetoothMessage()
    {
        if(RootObj == null)
        {
            return;
        }
        int index = gameBase.GetInstance().GetIndexOfMapChipObj(RootObj);
        if(ServerInfo.ServerCommon.IsServer == true)
        {
            BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.TargetDestroy,index.ToString());
        }
        else if(ClientInfo.ClientCommon.IsClient == true)
        {
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.TargetDestroy,index.ToString());
        }
    }

    public void ReceiveCrush(float y)
    {
        //サウンド鳴動
        App.Sound.PlaySE("SHOT_01");

        if (RootObj == null)
        {
            gameBase.GetInstance().TargetBlast(transform.localPosition);
        }
        else
        {
            Vector3 pos = RootObj.transform.localPosition;
            pos.y = y;
            gameBase.GetInstance().TargetBlast(pos);
        }
        Destroy(this.gameObject);
        if (ServerInfo.ServerCommon.IsServer)
        {
           gameBase.GetInstance().GateObj.Gate2PCrash(0);
        }
        else if (ClientInfo.ClientCommon.IsClient)
        {
            gameBase.GetInstance().GateObj.Gate1PCrash(0);
        }
    }

    public override float getRootObj_x(){
        if(RootObj != null){
            // The target's x is relative to RootObj, so adding the two gives its x in RootObj's
            // parent space.
            return RootObj.transform.localPosition.x + transform.localPosition.x;
        }else{
            return transform.localPosition.x;
        }
    }

	void OnDestroy()
	{
        if (gameBase.GetInstance().GameMode == gameBase.GamePlayMode.MainMode)
        {
            return;
        }
        // This runs on every destroy outside main mode, including at game end, so the count stays
        // balanced; only the clear handling below is skipped then.
        targetCreateCount--;

        // ゲーム終了していたら無視
        if (gameBase.GetInstance().IsNotInGame)
        {
            return;
        }

        // For example, with three targets the third crush brings the count from 1 to 0 and clears
        // the stage.
        if (targetCreateCount == 0)
        {
            ServerInfo.ServerSend.SendClearMessage();
            if (gameBase.GetInstance().ModeControllerInst == null)
                return;
            gameBase.GetInstance().GateObj.AllGateCrush();
        }
	}
}
