using UnityEngine;

/// <summary>
/// Values of CustomSaveData.SaveField.thanksTagPlay: 0 not yet, PLAYED after a hard clear, END once the thanks popup was shown.
/// </summary>
public static class ThanksUIState
{
	public const int PLAYED = 1;
	public const int END = 2;
}
