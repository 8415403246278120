using UnityEngine;

/// <summary>
/// Receives the button that fired, so one handler can serve several buttons.
/// </summary>
public delegate void OnButtonPressedDelegate(EX2D_Button btn);
public delegate void OnButtonTouchedDelegate(EX2D_Button btn) ;

/// <summary>
/// A tapped ex2D button: passes itself to the EX2D_EventBase on its object or its nearest parent.
/// </summary>
public class EX2D_Button : MonoBehaviour
{
	void OnClick()
	{
		for( Transform t = transform; t != null; t = t.parent )
		{
			EX2D_EventBase receiver = t.GetComponent<EX2D_EventBase>();
			if( receiver != null )
			{
				receiver.OnButtonPressed( this );
				return;
			}
		}
	}
}
