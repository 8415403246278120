using UnityEngine;

/// <summary>
/// Google+ share screen: opened from the SNS menu in its general mode; in result mode the SNS menu
/// shares at once. OnPushShare posts the message GameController builds for the mode.
/// </summary>
public class UIGooglePlus : UIController
{
	private bool m_ResultMode = false;

	//! 共有ボタン.
	public void OnPushShare()
	{
		Native.SNSTrackPageView( "/googleplus" );	// 計測用.

		if( m_ResultMode )
		{
			App.GameControl.SendMessage( "OnRequestCreateResultGooglePlusMessage" );
		}
		else
		{
			App.GameControl.SendMessage( "OnRequestCreateGooglePlusMessage" );
		}
		Native.postGooglePlus( App.GameControl.GooglePlusMessage );
		Close();
	}

	// メンバガー リザルトメニュー状態.
	public bool ResultMode{
		get{ return m_ResultMode; }
		set{ m_ResultMode = value; }
	}
}
