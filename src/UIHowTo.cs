using UnityEngine;

/// <summary>
/// How-to-play screen; its close button calls OnPushCloseHowTo on the object that opened it.
/// </summary>
public class UIHowTo : UIController
{
	public void SetCloseButtonCallbackTarget( GameObject target )
	{
		UIButtonMessage close_button = GetComponentInChildren<UIButtonMessage>();
		close_button.target = target;
		close_button.functionName = "OnPushCloseHowTo";
	}
}
