using UnityEngine;

/// <summary>
/// Tag mode's Bluetooth link. For now the link is always off.
/// </summary>
public class BluetoothManager : Singleton<BluetoothManager>
{
	public enum BluetoothState
	{
		Off,
		Server,
		Client,
	}

	//! Message kinds, sent as "Kind:param".
	public enum BluetoothMessage
	{
		GameStart,
		SynchronismStart,
		StageSyncStart,
		StageClear,
		ServerElapsedTime,
		Time,
		Shot,
		BarrierDestroy,
		TargetDestroy,
		ServerTargetDestroy,
		NonPerfectClear,
		RetryGame,
		GoTitle,
	}

	public static BluetoothState State
	{
		get{ return BluetoothState.Off; }
	}

	public static bool IsClient
	{
		get{ return State == BluetoothState.Client; }
	}

	public static void ServerSendBluetoothMessage( BluetoothMessage message, string param )
	{
	}

	public static void ClientSendBluetoothMessage( BluetoothMessage message, string param )
	{
	}

	public static void SendNativeLogMessage( string message )
	{
		Debug.Log( message );
	}

	//! The open retry menu, null when none.
	public static UIRetryMenuBase GetActiveRetryMenu()
	{
		return null;
	}

	public static void TimeOut()
	{
	}

	public static void SynchronicStart( int frame )
	{
	}

	public void OnBluetooth()
	{
	}

	public void TurnOffBluetoothThread()
	{
	}

	public void CreateRoom( TagUIPanel panel )
	{
	}

	public void SearchServer( TagUIPanel panel )
	{
	}
}
