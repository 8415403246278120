using UnityEngine;

/// <summary>
/// Game over screen: retry or back to the title (UIRetryMenuBase).
/// </summary>
public class UIGameOver : UIRetryMenuBase
{
	// ボタンとコールバックの対応.
	private ButtonCallbackInfo[] m_ButtonInfo = {
		new ButtonCallbackInfo( "Panel Button/Button Retry", "OnPushRetry" ),
		new ButtonCallbackInfo( "Panel Button/Button Title", "OnPushReturnTitle" ),
	};

	void Awake()
	{
		for( int i = 0; i < m_ButtonInfo.Length; ++i )
		{
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}
	}

	//! 自動リトライ
	public void AutoRetry()
	{
		OnPushRetry();
	}
}
