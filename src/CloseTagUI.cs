/*
 * Slides a tag dialog out of view and closes it. Close also stops the Bluetooth thread and closes
 * the parent TagUIPanel, while CloseMoving only slides.
 */
using UnityEngine;

public class CloseTagUI : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Close()
    {
        Singleton<BluetoothManager>.GetInstance().TurnOffBluetoothThread();
        CloseMoving();
        transform.parent.gameObject.GetComponent<TagUIPanel>().Close();
    }

    public void CloseMoving()
    {
        TweenPosition panelTween = GetComponent<TweenPosition>();
        // The new target must be read from the old start before the start is zeroed; for example,
        // from (400,0,0) becomes a run from the origin to (-400,0,0).
        panelTween.to = panelTween.from * -1;
        panelTween.from = Vector3.zero;
        panelTween.duration = 0.1f;
        panelTween.callWhenFinished = string.Empty;
        panelTween.eventReceiver = null;
        UITweener.Begin<TweenPosition>(panelTween.gameObject, 0.15f);
    }
}
