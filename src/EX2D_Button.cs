using UnityEngine;

/// <summary>
/// Receives the button that fired, so one handler can serve several buttons.
/// </summary>
public delegate void OnButtonPressedDelegate(EX2D_Button btn);
public delegate void OnButtonTouchedDelegate(EX2D_Button btn) ;
