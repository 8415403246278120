using UnityEngine;

/// <summary>
/// Google+ share screen (Google+ is never enabled here).
/// </summary>
public class UIGooglePlus : UIController
{
	public bool ResultMode { get; set; }

	public void OnPushShare()
	{
	}
}
