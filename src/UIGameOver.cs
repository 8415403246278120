using UnityEngine;

/// <summary>
/// Game over screen: retry or back to the title (UIRetryMenuBase).
/// </summary>
public class UIGameOver : UIRetryMenuBase
{
	//! 自動リトライ
	public void AutoRetry()
	{
		OnPushRetry();
	}
}
