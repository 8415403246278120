/*
 * Drives the Bluetooth tag-mode panel by showing one step prefab at a time from prefabLists as a
 * child. It passes itself to BluetoothManager to create a room or search for a host, and it
 * forwards the manager's connection callbacks to the NextTagUI on the shown prefab. The panel is
 * destroyed when disabled or after its fade-out; the other fade ends by starting the game through
 * the parent's UIMenu. A 2-second timer stops Search from running again while a search is still
 * going.
 */
using UnityEngine;
using System.Collections;

public class TagUIPanel : MonoBehaviour {

    /// <summary>
    /// Values are indices into prefabLists, so the list in the Inspector must follow this order;
    /// Max is only a count.
    /// </summary>
    public enum PrefabList
    {
        Start = 0,
        Player_1_Waitting,
        Player_1_Connected,
        Player_2_Search,
        Player_2_Connected,
        HelpPage_00,				// あそびかたページ
		ConnectionError,			// 通信エラーメッセージ
        Max,
    }

    public System.Collections.Generic.List<GameObject> prefabLists = new System.Collections.Generic.List<GameObject>();
    GameObject currentUIObject;

    /// <summary>
    /// This is zero when idle, counts up to 2 s while a search is running, and is then reset so
    /// Search accepts the next call.
    /// </summary>
    float searchTimer = 0;
    /// <summary>
    /// If no BluetoothManager exists, OnBluetooth and the thread stop in Start are skipped.
    /// </summary>
    void Awake()
    {
        // Unity版bluetooth
        if (Singleton<BluetoothManager>.GetInstance() == null)
        {
            return;
        }
        Singleton<BluetoothManager>.GetInstance().OnBluetooth();
    }

    void Start()
    {
        //次のゲームを始めるまでにBluetooth初期化スレッドを終了させておきたいのでここで開始する
        if (Singleton<BluetoothManager>.GetInstance() == null) return;
        Singleton<BluetoothManager>.GetInstance().TurnOffBluetoothThread();
    }

    void CreateStartPrefab()
    {
        CreatePrefab((int)PrefabList.Start);
    }

    public void CreatePrefab(int index)
    {
        // Each call replaces currentUIObject, so the connection callbacks below reach the most
        // recently created prefab.
        currentUIObject = NGUITools.AddChild(gameObject,prefabLists[index]);
        // Copies the prefab's own local scale and position onto the new child, so it appears where
        // the prefab was laid out.
        currentUIObject.transform.localScale = prefabLists[index].transform.localScale;
        currentUIObject.transform.localPosition = prefabLists[index].transform.localPosition;
    }

    void Update()
    {
    }

    void OnDisable()
    {
        BluetoothManager.SendNativeLogMessage("Destroy:Tag Panel");
        // Disabling the panel is final: the whole panel is destroyed rather than kept for
        // re-enabling.
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
    }


    // プレイヤー1用
    public void EnebleBluetooth()
    {
    }

    public void Create()
    {
        Singleton<BluetoothManager>.GetInstance().CreateRoom(this);
    }

    public void ConnectingClient(string message)
    {
        if(this.currentUIObject == null)
        {
            return;
        }
        this.currentUIObject.GetComponent<NextTagUI>().HostConnected();
    }

    public void HostGameStart()
    {
        gameObject.transform.parent.gameObject.GetComponent<UIMenu>().PushBluetoothStartButton();
    }

    public void Search()
    {
        if(searchTimer > 0f)
        {
            return;
        }
        // StartCoroutine runs the coroutine up to its first yield immediately, so with a nonzero
        // frame time searchTimer is already above zero when SearchServer is called.
        StartCoroutine(SearchTimer());
        Singleton<BluetoothManager>.GetInstance().SearchServer(this);
     }

    public void SearchDialogCancel()
    {
    }

    private IEnumerator SearchTimer()
    {
        while (searchTimer < 2)
        {
            searchTimer += Time.deltaTime;
            yield return null;
        }
        searchTimer = 0f;
    }

    public void ConnectingServer(string message)
    {
        if (this.currentUIObject == null)
        {
            return;
        }
        this.currentUIObject.GetComponent<NextTagUI>().ClientConnected();
    }

    
    public void Close()
    {
        TweenAlpha tween = GetComponentInChildren<TweenAlpha>();
        // Fades the first TweenAlpha among the children from its current target alpha to 0 over
        // 0.5 s after a 0.1 s delay; when it finishes, NGUI calls AlphaEnd on this object by name.
        tween.from = tween.to;
        tween.to = 0f;
        tween.delay = 0.1f;
        tween.duration = 0.5f;
        UITweener.Begin<TweenAlpha>(tween.gameObject,0.5f);
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "AlphaEnd";
    }
    
    public void AlphaEnd()
    {
        Destroy(this.gameObject);
    }

    private void CloseGameStart()
    {
        TweenAlpha tween = GetComponentInChildren<TweenAlpha>();
        tween.from = tween.to;
        tween.to = 0f;
        tween.delay = 0.1f;
        tween.duration = 0.5f;
        UITweener.Begin<TweenAlpha>(tween.gameObject, 0.5f);
        tween.eventReceiver = this.gameObject;
        // Uses the same fade as Close, but the finish callback starts the game instead of
        // destroying the panel.
        tween.callWhenFinished = "TagGameStart";

    }

    void TagGameStart()
    {
        gameObject.transform.parent.gameObject.GetComponent<UIMenu>().OnPushGameStart();
    }

    /// <summary>
	/// 通信エラーメッセージ
	/// </summary>
	public void ConnectionError(string message)
	{
		// The current step closes and the error prefab becomes currentUIObject, so later callbacks
		// go to it.
		currentUIObject.GetComponent<NextTagUI>().Close();
		CreatePrefab((int)PrefabList.ConnectionError);
	}

}
