using UnityEngine;
using ServerInfo;
using ClientInfo;

/// <summary>
/// Tag mode's Bluetooth link: the lobby's room and search, "Kind:param" messages both ways, and what arrives
/// handed each frame to the receivers of the server's or the client's side.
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

	private static BluetoothState m_State = BluetoothState.Off;

	//! The lobby waiting for the link, and the side it takes: Server for a room, Client for a search.
	private TagUIPanel m_Panel = null;
	private BluetoothState m_Role = BluetoothState.Off;

	public static BluetoothState State
	{
		get{ return m_State; }
	}

	public static bool IsClient
	{
		get{ return State == BluetoothState.Client; }
	}

	public static void ServerSendBluetoothMessage( BluetoothMessage message, string param )
	{
		BluetoothRadio.Send( message + ":" + param );
	}

	public static void ClientSendBluetoothMessage( BluetoothMessage message, string param )
	{
		BluetoothRadio.Send( message + ":" + param );
	}

	public static void SendNativeLogMessage( string message )
	{
		BluetoothRadio.Log( message );
	}

	//! The open retry menu (pause menu, game over or result screen), null when none.
	public static UIRetryMenuBase GetActiveRetryMenu()
	{
		if( App.UI.PauseMenu.gameObject.activeInHierarchy ) return App.UI.PauseMenu;
		if( App.UI.GameOver.gameObject.activeInHierarchy ) return App.UI.GameOver;
		return FindObjectOfType<UIResultClear>();
	}

	//! The link is gone before both games started: the time-out panel, whose button returns to the title.
	public static void TimeOut()
	{
		NGUITools.AddChild( App.UI.gameObject, Resources.Load( "prefabs/TimeOutUIPanel" ) as GameObject );
	}

	public static void SynchronicStart( int frame )
	{
		if( IsClient )
		{
			ClientCommon.SyncGameStart( frame );
		}
		else
		{
			ServerCommon.ChangeSyncGameStartFlag();
		}
	}

	public void OnBluetooth()
	{
		BluetoothRadio.Enable();
	}

	public void TurnOffBluetoothThread()
	{
		BluetoothRadio.Off();
		m_State = BluetoothState.Off;
		m_Panel = null;
	}

	public void CreateRoom( TagUIPanel panel )
	{
		TurnOffBluetoothThread();
		m_Panel = panel;
		m_Role = BluetoothState.Server;
		BluetoothRadio.Host();
	}

	public void SearchServer( TagUIPanel panel )
	{
		TurnOffBluetoothThread();
		m_Panel = panel;
		m_Role = BluetoothState.Client;
		BluetoothRadio.Search();
	}

	//! What the radio heard since the last frame.
	void Update()
	{
		BluetoothRadio.Event e;
		string text;
		while( BluetoothRadio.Poll( out e, out text ) )
		{
			TagUIPanel panel = m_Panel;
			if( e == BluetoothRadio.Event.Connected )
			{
				m_State = m_Role;
				if( m_State == BluetoothState.Server ) panel.ConnectingClient( text );
				else panel.ConnectingServer( text );
			}
			else if( e == BluetoothRadio.Event.Refused )
			{
				TurnOffBluetoothThread();
				panel.ConnectionError( text );
			}
			else if( e == BluetoothRadio.Event.Lost )
			{
				// Once both games have started, the pause menu lets the player end the game.
				bool started = ServerCommon.IsServer ? ServerData.gameStartFlag == ServerData.FlagOn : ClientData.startFlag == ClientData.clientFlagON;
				TurnOffBluetoothThread();
				if( started ) Singleton<gameBase>.GetInstance().BluetoothFinish();
			}
			else if( IsClient ) ClientReceived( text );
			else ServerReceived( text );
		}
	}

	//! The kind before the first ':'; the receivers read the param after it.
	static BluetoothMessage Kind( string message )
	{
		return (BluetoothMessage)System.Enum.Parse( typeof( BluetoothMessage ), message.Substring( 0, message.IndexOf( ':' ) ) );
	}

	static string Param( string message )
	{
		return message.Substring( message.IndexOf( ':' ) + 1 );
	}

	//! A shot's end x, "BlockHit:" before it when the client's shot hit a block.
	static void ShotReceived( string message )
	{
		string param = Param( message );
		Singleton<gameBase>.GetInstance().NPCLaserShotView( float.Parse( Param( param ) ), param.StartsWith( "BlockHit:" ) );
	}

	static void ClientReceived( string message )
	{
		switch( Kind( message ) )
		{
		case BluetoothMessage.GameStart:			ClientReceive.ReceiveGameStart( message ); break;
		case BluetoothMessage.SynchronismStart:		ClientReceive.ReceiveSyncGameStart(); break;
		case BluetoothMessage.StageSyncStart:		ClientReceive.ReceiveSyncStageStart(); break;
		case BluetoothMessage.ServerElapsedTime:	ClientReceive.ReceiveElapsedTime( message ); break;
		case BluetoothMessage.BarrierDestroy:		ClientReceive.ReceiveBarrierDestroy( message ); break;
		case BluetoothMessage.TargetDestroy:		ClientReceive.ReceiveTargetDestroy( message ); break;
		case BluetoothMessage.RetryGame:			ClientReceive.Retry(); break;
		case BluetoothMessage.GoTitle:				ClientReceive.GoTitle(); break;
		case BluetoothMessage.Shot:					ShotReceived( message ); break;
		case BluetoothMessage.ServerTargetDestroy:	Singleton<HumanController>.GetInstance().NPCTargetCrush(); break;
		case BluetoothMessage.StageClear:
		case BluetoothMessage.Time:
			// A clear without a time is the stage's; with one, the server's time at the all clear.
			if( Param( message ).Length == 0 ) Singleton<HumanController>.GetInstance().LaserShotTargetHit();
			else Singleton<gameBase>.GetInstance().ReceiveClearTime( message );
			break;
		}
	}

	static void ServerReceived( string message )
	{
		switch( Kind( message ) )
		{
		case BluetoothMessage.SynchronismStart:		ServerReceive.ReceiveClientGameStartWaittingMessage(); break;
		case BluetoothMessage.StageClear:			ServerReceive.ReceiveClearMessage(); break;
		case BluetoothMessage.StageSyncStart:		ServerReceive.ReceiveStageStartWaittingMessage(); break;
		case BluetoothMessage.BarrierDestroy:		ServerReceive.ReceiveBarrierDestroy( message ); break;
		case BluetoothMessage.TargetDestroy:		ServerReceive.ReceiveTargetDestroy( message ); break;
		case BluetoothMessage.GoTitle:				ServerReceive.GoTitle(); break;
		case BluetoothMessage.Shot:					ShotReceived( message ); break;
		}
	}
}
