using System;
using UnityEngine;

/// <summary>
/// Base of every screen: Open/Close show and hide it; OnButtonPush runs a button's action only
/// when no other action holds the lock, and leaves it locked until the screen clears ButtonLock.
/// </summary>
public class UIController : MonoBehaviour
{
	public bool ButtonLock { get; protected set; }

	//! 開く
	public virtual void Open()
	{
		gameObject.SetActive( true );
		OnEnter();
	}

	//! 閉じる
	public virtual void Close()
	{
		OnExit();
		gameObject.SetActive( false );
	}

	protected virtual void OnEnter()
	{
	}

	protected virtual void OnExit()
	{
	}

	protected void OnButtonPush( Action action )
	{
		if( ButtonLock ) return;
		ButtonLock = true;
		action();
	}
}
