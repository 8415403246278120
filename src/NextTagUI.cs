/*
 * Drives one step of the tag-mode connection dialogs, where each dialog's type decides which
 * handlers act. A step slides itself out with Close, is destroyed when the tween ends, and asks
 * the parent TagUIPanel to create the next dialog by prefab index. The static onPushButton flag
 * blocks further presses across all dialogs until a new dialog's Start clears it. The first
 * player's waiting dialog gives up after 30 seconds, shows the connection error dialog and stops
 * Bluetooth.
 */
using UnityEngine;
using System.Collections;

public class NextTagUI : MonoBehaviour {

	public TagUIPanel.PrefabList type;
	/// <summary>
	/// This is static, so every dialog shares it; button presses and Close set it, and only Start
	/// clears it.
	/// </summary>
	public static bool onPushButton = false;
	// Use this for initialization
	void Start () {
		onPushButton = false;
		if(type == TagUIPanel.PrefabList.Player_1_Waitting)StartCoroutine(ServerConnectingTimer());
	}

	void OnDestroy()
	{
		// Dialogs that are not listed below cancel the search on the parent panel when destroyed.
		//プレファブが直接親に附属しているいない時
		if(transform.parent.gameObject == null)return;
		//ぷれファブが、接統エラーの時
		if(type == TagUIPanel.PrefabList.ConnectionError)return;
		//プレファブが、タグメニュー
		if(type == TagUIPanel.PrefabList.Start)return;
		if(type == TagUIPanel.PrefabList.Player_1_Waitting)return;

		transform.parent.gameObject.GetComponent<TagUIPanel>().SearchDialogCancel();
	}

	private void Create1P(GameObject button)
	{
		if(onPushButton == true)return;
		onPushButton = true;

		button.collider.enabled = false;

		// The room is requested at once, while the switch to the waiting dialog happens after half
		// a second in ClosingTimer.
		StartCoroutine(ClosingTimer());

		Singleton<BluetoothManager>.GetInstance().CreateRoom(
				transform.parent.gameObject.GetComponent<TagUIPanel>());
	}

	IEnumerator ClosingTimer(){
		float timer = 0;
		while(timer < 0.5f){
			timer += Time.deltaTime;
			yield return null;
		}
		Close();
		transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.Player_1_Waitting);
	}

	public void Close(){
		onPushButton = true;
		GetComponent<CloseTagUI>().CloseMoving();

		TweenPosition panelTween = GetComponent<TweenPosition>();
		// These are set after CloseMoving, which clears them, so the tween calls ObjectDestroy
		// when it ends.
		panelTween.callWhenFinished = "ObjectDestroy";
		panelTween.eventReceiver = this.gameObject;
	}

	private void ObjectDestroy()
	{
		Destroy(this.gameObject);
	}

	IEnumerator ServerConnectingTimer(){
		float timer = 0;
		// The timer counts scaled frame time, so the 30-second limit stretches if Time.timeScale
		// is below 1.
		while(timer < 30f){
			timer += Time.deltaTime;
			yield return null;
		}
		Close();
		transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.ConnectionError);
		Singleton<BluetoothManager>.GetInstance().TurnOffBluetoothThread();
	}

    public void HostConnected()
    {
        // Every dialog except the first player's waiting one ignores this, so a connection event
        // does not advance any other dialog.
        if (type != TagUIPanel.PrefabList.Player_1_Waitting)
            return;
		Close();
		transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.Player_1_Connected);
    }

	public void HostGameStart(GameObject button)
	{
		button.collider.enabled = false;
        if(type != TagUIPanel.PrefabList.Player_1_Connected)return;

		Close();
        transform.parent.gameObject.GetComponent<TagUIPanel>().HostGameStart();
	}

	public void Create2P(GameObject button)
	{
		if(onPushButton == true)return;
		onPushButton = true;

		button.collider.enabled = false;

		Close();
        transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.Player_2_Search);
	}

	public void HostSeach()
	{
        if(type != TagUIPanel.PrefabList.Player_2_Search)return;
        transform.parent.gameObject.GetComponent<TagUIPanel>().Search();
	}

	public void ClientConnected()
	{
        if (type != TagUIPanel.PrefabList.Player_2_Search)
            return;
		Close();
        transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.Player_2_Connected);
	}

	public void HelpShow(GameObject button)
	{
		if(onPushButton == true)return;
		onPushButton = true;
		
		button.collider.enabled = false;

		Close();
		transform.parent.gameObject.GetComponent<TagUIPanel>().CreatePrefab((int)TagUIPanel.PrefabList.HelpPage_00);
	}
}
