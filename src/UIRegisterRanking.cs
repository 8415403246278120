/*
 * Name entry dialog for the ranking. OnEnter dims the background and OnExit clears the dimming. OK
 * validates the typed name and either shows an alert or saves the name, closes and runs the OK
 * callback; Cancel closes and runs the cancel callback. Close is deferred by one frame through a
 * coroutine. The privacy button swaps the menu's header web view for the policy overlay and
 * restores it when the overlay closes.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRegisterRanking : UIController {
	private System.Action m_PushOKButtonAction = null;//OKボタンおしたときのコールバック
	private System.Action m_PushCancelButtonAction = null;//キャンセルボタンおしたときのコールバック
	[SerializeField] private UIInput m_UIInput;
	[SerializeField] private GameObject m_NameAlert;

	protected override void OnEnter() {
		if( App.UI != null ) {
			App.UI.DispFade(0.7f);
		}
	}

	protected override void OnExit() {
		if( App.UI != null ) {
			App.UI.DispFade(0.0f);
		}
	}

	/// <summary>
	/// Accepts only a non-empty string of ASCII letters and digits, so Player1 passes while
	/// Player_1 or an empty string fails.
	/// </summary>
	private bool CheckInputName(string user_name) {
		if( user_name.Length == 0 ) {
			return false;
		}
		//サロゲートペアをチェック
		for (int i = 0; i < user_name.Length; i++) {
			if (char.IsSurrogate(user_name, i)) {
				return false;
			}
		}
		//半角英数字のみチェック
		if( !Regex.Match(user_name, "^[0-9A-Za-z]+$").Success ) {
			return false;
		}
		return true;
	}

	void OnPushOKButton() {
		OnButtonPush( ()=> {
			string user_name = m_UIInput.label.text;
			if( !CheckInputName(user_name) ) {
				// ButtonLock is not cleared here; OnPushNameAlertOKButton clears it when the alert
				// is dismissed.
				NGUITools.SetActive(m_NameAlert, true);
				return;
			}
			// The lock stays set because the dialog is closing. The OK callback runs in this same
			// frame, before the deferred base.Close.
			ButtonLock = true;
			SaveData.SystemSaveData.UserName =  user_name;
			SaveData.Save();
			Close();
			if( m_PushOKButtonAction != null ) {
				m_PushOKButtonAction();
			}
		} );
	}

	public override void Close() {
		StartCoroutine( Closing() );
	}

	IEnumerator Closing() {
		// Waiting one frame lets code after Close() in the same frame, such as the callbacks, run
		// while the dialog is still open.
		yield return null;
		base.Close();
	}

	void OnPushCancelButton() {
		OnButtonPush( ()=> {
			Close();
			ButtonLock = false;
			if( m_PushCancelButtonAction != null ) {
				m_PushCancelButtonAction();
			}
		} );
	}

	private void OnPushNameAlertOKButton() {
		NGUITools.SetActive(m_NameAlert, false);
		ButtonLock = false;
	}

	public void SetActionPushOKButton(System.Action action) {
		m_PushOKButtonAction = action;
	}

	public void SetActionPushCancelButton(System.Action action) {
		m_PushCancelButtonAction = action;
	}
	void OnPushPrivacyPlicy() {
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}

		OnButtonPush( ()=> {
			// The menu's web view is destroyed before the policy overlay opens and is recreated in
			// OnCloseWevbiewPrivacyPlicy, so the two web views are never up together.
			App.UI.Menu.DestroyWebView();
			App.UI.PrivacyPolicy.Open();
			App.UI.PrivacyPolicy.SetCloseButtonEvent(gameObject, "OnCloseWevbiewPrivacyPlicy");
		} );
	}

	void OnCloseWevbiewPrivacyPlicy() {
		App.UI.PrivacyPolicy.Close();
		App.UI.Menu.CreateHeaderWebView();
		ButtonLock = false;
	}
}
