/*
 * Fills the UILabel on this object with a message chosen by enum name. It polls once per frame
 * until App.UI exists and returns a non-empty string, then stops.
 */
using UnityEngine;
using System.Collections;
using System;

public class MessageHelper : MonoBehaviour {

	[SerializeField]
	private string m_Mesage_ID;
	[SerializeField]
	private bool m_CommonMessage;

	private bool m_Complete = false;

	// Use this for initialization
	IEnumerator Start () 
	{
		UILabel label;
		while( m_Complete != true )
		{
			label = this.gameObject.GetComponent<UILabel>();
			if( label != null )
			{
				if( m_CommonMessage == true )
				{
					// Enum.Parse throws if the ID names no enum member, and it runs again on every
					// pass of the loop.
					Message.Common_msg id = (Message.Common_msg)Enum.Parse(typeof(Message.Common_msg), m_Mesage_ID);
					
					if( App.UI == null ) {
						yield return null;
						continue;
					}
					String ret = App.UI.GetCommonMessage( id );
					if( string.IsNullOrEmpty( ret ) == false )
					{
						label.text = ret;
						m_Complete = true;
					}
				}
				else
				{
					Message.Game_msg id = (Message.Game_msg)Enum.Parse(typeof(Message.Game_msg), m_Mesage_ID);

					if( App.UI == null ) {
						// Game messages wait 0.01 s for App.UI to appear, while common messages
						// wait one frame.
						yield return new WaitForSeconds( 0.01f );
						continue;
					}

					String ret = App.UI.GetGameMessage( id );
					if( string.IsNullOrEmpty( ret ) == false )
					{
						label.text = ret;
						m_Complete = true;
					}
				}
			}
			yield return null;
		}

	}

}
