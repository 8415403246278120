using UnityEngine;

/// <summary>
/// Which part of the application is showing: the title menu or a game.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
	public enum STATE
	{
		MENU,
		GAME,
	}

	public STATE State = STATE.MENU;

	public void Change( STATE state )
	{
		State = state;
		if( state == STATE.MENU )
		{
			// タイトルに戻る
			App.UI.Menu.Open();
		}
	}
}
