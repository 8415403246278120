/*
 * Recommended-apps overlay built the same way as the privacy policy one. Its web view address is
 * the API base plus a query carrying the bundle identifier, window orientation and market name.
 * When offline it shows a native warning but still opens, and Close destroys the web view and
 * turns ads back on.
 */
using System;
using UnityEngine;

public class UIRecommendApp : UIController {
	private WebViewObject m_WebView = null;
	[SerializeField] UIButtonMessage m_CloseButtonMessage;
	string display_name = "portrait";

	public override void Open() {
		// The window value is portrait unless LandscapeMode is set, and the same flag halves the
		// bottom margin from 20% to 10% of screen width.
		string window = "portrait";
		if( App.GameControl.LandscapeMode ) {
			window = "landscape";
		}
		m_WebView = App.CreateWebView(Property.ApiUrl + "ads/pickuplist?app=" + Property.BundleIdentifier+"&window="+window+"&market="+GameControllerBase.MarketName(), new Action<string>(OnEvent), true);
		if( m_WebView != null ) {
			float offset = 0.2f;
			if( App.GameControl.LandscapeMode ) {
				offset = 0.1f;
			}
			int bottom = (int)(Screen.width*offset);
			m_WebView.SetMargins(0, 0, 0, bottom);
		}
		Native.enableAds(false);

		// This check does not return, so the overlay and its web view open even without a network
		// connection.
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE), 
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
		}
		base.Open();
	}

	private void OnEvent(string message) {
		if( message.Contains("http") ) {
			Application.OpenURL(message);
		}
	}

	public override void Close() {
		if( m_WebView != null ) {
			GameObject.Destroy(m_WebView.gameObject);
		}
		Native.enableAds(true);
		base.Close();
	}

	public void SetCloseButtonEvent(GameObject target, string func_name) {
		if( m_CloseButtonMessage == null ) {
			return;
		}
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = func_name;
	}
}
