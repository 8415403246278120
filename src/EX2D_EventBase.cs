using UnityEngine;

/// <summary>
/// Receives the taps of the EX2D_Buttons below it.
/// </summary>
public class EX2D_EventBase : MonoBehaviour
{
	public enum State
	{
		Idle,
		Closed,
	}

	protected State currentState = State.Idle;

	void Start()
	{
		Init();
	}

	protected virtual void Init()
	{
	}

	public virtual void OnButtonPressed( EX2D_Button iButton )
	{
	}
}
