/*
 * Privacy policy overlay. Open builds a web view on a fixed policy address tagged with the bundle
 * identifier, leaves a bottom margin and turns ads off; Close destroys that web view and turns ads
 * back on.
 */
using System;
using UnityEngine;

public class UIPrivacyPolicy : UIController {
	public const string POLICY_URL = "http://www.game-studio.example/app/privacypolicy/";
	private WebViewObject m_WebView = null;
	[SerializeField] UIButtonMessage m_CloseButtonMessage;

	public override void Open() {
		m_WebView = App.CreateWebView(POLICY_URL+"?app="+Property.BundleIdentifier, new Action<string>(OnEvent), true);
		if( m_WebView != null ) {
			float offset = 0.2f;
			if( App.GameControl.LandscapeMode ) {
				offset = 0.1f;
			}
			// The bottom margin is a fraction of screen width: 20% normally and 10% in landscape,
			// so a 1080-wide screen gives 216 pixels.
			int bottom = (int)(Screen.width*offset);
			m_WebView.SetMargins(0, 0, 0, bottom);
		}
		Native.enableAds(false);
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

	/// <summary>
	/// Callers name the method the close button invokes on their own object; if no button message
	/// is assigned, the call does nothing.
	/// </summary>
	public void SetCloseButtonEvent(GameObject target, string func_name) {
		if( m_CloseButtonMessage == null ) {
			return;
		}
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = func_name;
	}

}
