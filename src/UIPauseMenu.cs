/*
 * Pause menu that hooks its buttons to handler methods by name in Awake. On Open it hides
 * whichever of its two button panels does not match whether stage select is in use. The
 * recommended-apps, privacy policy and how-to buttons open other UI controllers from App.UI and
 * pass this object as the target for their close button; those callbacks close the overlay and
 * clear ButtonLock. The close button closes the menu and sends OnRequestClosePauseMenu to the game
 * controller.
 */
using UnityEngine;

public class UIPauseMenu : UIRetryMenuBase {
	/// <summary>
	/// Both panels are looked up by child name in Awake, and Open deactivates one of them each time
	/// the menu opens.
	/// </summary>
	GameObject m_PanelButton;
	GameObject m_PanelButtonStageSelect;

	// ボタンコールバック情報
	private ButtonCallbackInfo[] m_ButtonInfo = {
			new ButtonCallbackInfo("Panel Button/Button Title", "OnPushReturnTitle")
			, new ButtonCallbackInfo("Panel Button/Button Retry", "OnPushRetry")
			, new ButtonCallbackInfo("Panel Button/HowTo", "OnPushHowTo")
			, new ButtonCallbackInfo("Panel Button/RecommendApplication", "OnPushRecommendApplication")
			, new ButtonCallbackInfo("Panel Button/Pricy", "OnPushPrivacyPlicy")

			, new ButtonCallbackInfo("Panel Button StageSelect/Button Title", "OnPushReturnTitle")
			, new ButtonCallbackInfo("Panel Button StageSelect/Button Retry", "OnPushRetry")
			, new ButtonCallbackInfo("Panel Button StageSelect/Button StageSelect", "OnPushStageSelect") 
			, new ButtonCallbackInfo("Panel Button StageSelect/HowTo", "OnPushHowTo")
			, new ButtonCallbackInfo("Panel Button StageSelect/RecommendApplication", "OnPushRecommendApplication")

			, new ButtonCallbackInfo("Panel Front/Button Close", "OnPushClose")
	};
	

	/// <summary>
	/// Each entry pairs a child path with a handler name, and both panel variants route to the same
	/// handlers. Only the stage-select panel has a stage-select button, and only the plain panel
	/// has the privacy button.
	/// </summary>
	void Awake() {
		for(int i = 0; i < m_ButtonInfo.GetLength(0); ++i) {
			AttachEventToButtonMessage(ref m_ButtonInfo[i]);
		}
		m_PanelButton = transform.FindChild("Panel Button").gameObject;
		m_PanelButtonStageSelect = transform.FindChild("Panel Button StageSelect").gameObject;
	}

	public override void Open() {
		base.Open();
		// The panel that does not match UseStageSelect is deactivated; the matching one is left in
		// whatever state it already has.
		if( App.GameControl.UseStageSelect ) {
			NGUITools.SetActive(m_PanelButton, false);
		} else {
			NGUITools.SetActive(m_PanelButtonStageSelect, false);
		}
	}

	void OnPushRecommendApplication() {
		// With no network a native dialog is shown and the handler returns before OnButtonPush is
		// reached, so nothing is opened.
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}

		// Two market kinds open an external link directly. Every other market shows the in-app
		// recommended-apps view and registers OnCloseWevbiew as its close callback.
		if( GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE ) {
			Application.OpenURL("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_ARGUMENT&ai=YOUR_AD_ID");
		}else if( GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE ) {
			Application.OpenURL("http://m.store-partner.example/");
		}else {
			OnButtonPush( ()=> {
				App.UI.RecommendApp.Open();
				App.UI.RecommendApp.SetCloseButtonEvent(gameObject, "OnCloseWevbiew");
			} );
		}
	}

	/// <summary>
	/// Any message containing http is handed to the system to open as a URL; other messages are
	/// ignored.
	/// </summary>
	void OnEvent(string message) {
		if( message.Contains("http") ) {
			Application.OpenURL(message);
		}
	}

	void OnCloseWevbiew() {
		App.UI.RecommendApp.Close();
		// ButtonLock is cleared here, once the overlay is closed, and not in the push handler that
		// opened it.
		ButtonLock = false;
	}

	void OnPushPrivacyPlicy() {
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}

		OnButtonPush( ()=> {
			App.UI.PrivacyPolicy.Open();
			App.UI.PrivacyPolicy.SetCloseButtonEvent(gameObject, "OnCloseWevbiewPrivacyPlicy");
		} );
	}

	void OnCloseWevbiewPrivacyPlicy() {
		App.UI.PrivacyPolicy.Close();
		ButtonLock = false;
	}

	void OnPushHowTo() {
		OnButtonPush( ()=> {
			// The 0.7 fade dims the screen behind the how-to view, and OnPushCloseHowTo undoes it
			// with DispFade(0.0f).
			App.UI.DispFade(0.7f);
			App.UI.HowTo.Open();
			App.UI.HowTo.SetCloseButtonCallbackTarget(gameObject);
		} );
	}

	void OnPushCloseHowTo() {
		App.UI.DispFade(0.0f);
		App.UI.HowTo.Close();
		ButtonLock = false;
	}

	void OnPushClose() {
		OnButtonPush( ()=> {
			Close();
			// The menu closes before the game controller is told by message name, and ButtonLock
			// is cleared inside the same callback.
			App.GameControl.SendMessage("OnRequestClosePauseMenu");
			ButtonLock = false;
		} );
	}

}
