/*
 * Pairs a lock block with a barrier column. On Start it picks the block sprite for its colour,
 * loads the barrier prefab once into a shared static cache, and spawns a BarrierController two
 * levels above the block's root object. Crush is the local break path: it first reports the
 * block's map chip index over Bluetooth and then runs the same teardown as ReceiveCrush, which
 * handles a break reported by the other device. Teardown plays the blast effects and sound and
 * destroys the block root and the barrier after 0.1 seconds.
 */
using UnityEngine;

public class BarrierDestroyObject : BlockParams
{
    public BarrierController.BarrierType type;
    private GameObject barrier;
    private Vector3 effectOffsetPos = new Vector3(48, -48, 0);

    // Use this for initialization
    private static GameObject prefabObj = null;

    void Start()
    {
        base.GetComponent<UISprite>().spriteName = type == BarrierController.BarrierType.Red ? "game_unlockblock_red" : "game_unlockblock_blue";
        if (prefabObj == null)
        {
            prefabObj = Resources.Load("prefabs/BarrierController") as GameObject;
        }
        // The barrier is not a child of this block, so teardown has to destroy it separately.
        barrier = NGUITools.AddChild(RootObj.transform.parent.parent.gameObject, prefabObj);
        barrier.GetComponent<BarrierController>().barrierType = type;
    }

    public void Crush()
    {
        this.SendObjectDestroyMessage();
        // When the block sits directly under its root, the parent's position places the effect;
        // otherwise the root's own position is used, each shifted by effectOffsetPos.
        if (this.transform.parent.gameObject == RootObj)
        {
            Singleton<gameBase>.GetInstance().BarrierBlast(this.transform.parent.localPosition + effectOffsetPos, type == BarrierController.BarrierType.Red);
            Destroy(this.transform.parent.gameObject, 0.1f);
        }
        else
        {
            Singleton<gameBase>.GetInstance().BarrierBlast(RootObj.transform.localPosition + effectOffsetPos, type == BarrierController.BarrierType.Red);
            Destroy(this.RootObj.transform.gameObject, 0.1f);
        }
        Destroy(barrier, 0.1f);
        // The 0.1 second delay on Destroy leaves the barrier in place, so its position can still
        // be read here.
        Singleton<gameBase>.GetInstance().TargetBlast(barrier.transform.localPosition);
        App.Sound.PlaySE("BARRIER");//バリアを壊した時の音
    }
    public void ReceiveCrush()
    {
        if (this.transform.parent.gameObject == RootObj)
        {
            Singleton<gameBase>.GetInstance().BarrierBlast(this.transform.parent.localPosition + effectOffsetPos, type == BarrierController.BarrierType.Red);
            Destroy(this.transform.parent.gameObject, 0.1f);
        }
        else
        {
            Singleton<gameBase>.GetInstance().BarrierBlast(RootObj.transform.localPosition + effectOffsetPos, type == BarrierController.BarrierType.Red);
            Destroy(this.RootObj.transform.gameObject, 0.1f);
        }
        Destroy(barrier, 0.1f);
        Singleton<gameBase>.GetInstance().TargetBlast(barrier.transform.localPosition);
        App.Sound.PlaySE("BARRIER");//バリアを壊した時の音
    }

    public void SendObjectDestroyMessage()
    {
        // This index is what the other device uses to find the block, as ReceiveBarrierDestroy
        // does.
        int chipIndex = Singleton<gameBase>.GetInstance().GetIndexOfMapChipObj(this.RootObj);

        // A device that is neither server nor client sends nothing.
        if (ServerInfo.ServerCommon.IsServer)
        {
            BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.BarrierDestroy, chipIndex.ToString());
        }
        else if (ClientInfo.ClientCommon.IsClient)
        {
            BluetoothManager.ClientSendBluetoothMessage(BluetoothManager.BluetoothMessage.BarrierDestroy, chipIndex.ToString());
        }
    }
}
