using UnityEngine;

namespace ServerInfo
{
	/// <summary>
	/// Server data.
	/// </summary>
	public static class ServerData
	{
		/// <summary>
		/// Init zero.
		/// </summary>
		public const byte InitZero = 0;

		/// <summary>
		/// The flags are bytes and are always compared against FlagOn.
		/// </summary>
		public const byte FlagOff = 0;
		public const byte FlagOn = 1;

		/// <summary>
		/// This game summary data.
		/// </summary>
		internal static byte stageClearNum;
		internal static byte gameClear;


		/// <summary>
		/// Game start flag.
		/// To synchronize the start of the game.
		/// </summary>
		internal static byte gameStartFlag = ServerData.FlagOff;

		/// <summary>
		/// Stage start flag.
		/// To synchronize the action start of Humua and NPC in the same stage.
		/// </summary>
		internal static byte ServerStageStartOK;

		/// <summary>
		/// Stage start flag.
		/// To synchronize the action start of Humua and NPC in the same stage.
		/// </summary>
		internal static byte ClientStageStartOK;


		/// <summary>
		/// Block hit number.
		/// </summary>
		internal static int blockHitNum;


		/// <summary>
		/// The perfect clear flag.
		/// </summary>
		internal static int perfectClear;


		/// <summary>
		/// Initialize the data.
		/// Call when game start.
		/// </summary>
		public static void DataInit()
		{
			// Runs only on the server.
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			gameStartFlag = ServerData.FlagOff;
			StageInit ();
			// This must follow StageInit, which increments stageClearNum; reversing the order
			// would leave it at 1.
			stageClearNum = ServerData.InitZero;

			gameClear = ServerData.InitZero;

			// The client is told GameStart only after all data is reset.
			ServerInfo.ServerSend.GameIn();
		}

		// Stage synchronous data.
		public static void StageInit()
		{
			// Counts stages; unlike the counters below, this runs whatever the Bluetooth state.
			stageClearNum++;

			ServerStageStartOK = ServerData.InitZero;
			ClientStageStartOK = ServerData.InitZero;
            
			blockHitNum = 0;

			perfectClear = ServerData.InitZero;
		}

		/// <summary>
		/// Prepare for the result, Block hit counter. 
		/// </summary>
		public static void BlockHitInc()
		{
			// The counters only move on the server; calls on the client are ignored.
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			blockHitNum++;
		}

		/// <summary>
		/// Prepare for the result, Block hit counter.
		/// </summary>
		public static void BlockHitDec()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			// There is no floor, so more Dec than Inc calls make this negative.
			blockHitNum--;
		}
	}


	/// <summary>
	/// Server common.
	/// </summary>
	public static class ServerCommon
	{
		public static bool IsServer
		{
			get
			{
				return BluetoothManager.State == BluetoothManager.BluetoothState.Server;
			}
		}

		/// <summary>
		/// True only once both sides have set their flag for the current stage.
		/// </summary>
		public static bool IsStart
		{
			get
			{
				return 
					 ServerData.ClientStageStartOK == ServerData.FlagOn 
					&& ServerData.ServerStageStartOK == ServerData.FlagOn;
			}
		}

		public static void ChangeSyncGameStartFlag()
		{
            // Copies whatever the local gameStartFlag holds into gameBase.
            Singleton<gameBase>.GetInstance().TagGameStartFlag = ServerData.gameStartFlag;
		}
	}

	/// <summary>
	/// Stage start wait for client process.
	/// </summary>
	public static class StageSyncStart
	{
		/// <summary>
		/// Returns true only on the first call per stage. It sets the flag and notifies the client;
		/// later calls return false until StageInit clears it.
		/// </summary>
		public static bool ServerWaitingStart()
		{
			if ( ServerData.ServerStageStartOK == ServerData.FlagOn)
			{
				return false;
			}

			ServerData.ServerStageStartOK = ServerData.FlagOn;
			ServerInfo.ServerSend.SendMessageStageStartToClient();
			return true;
		}

		/// <summary>
		/// Sets the client flag and notifies only once per stage.
		/// </summary>
		public static void ClientWaittingStart()
		{
			if ( ServerData.ClientStageStartOK == ServerData.FlagOn)
			{
				return;
			}
			ServerData.ClientStageStartOK = ServerData.FlagOn;

            ServerInfo.ServerSend.SendMessageStageStartToClient();
		}
		
	}//[end::StageStartWaitForClient]



	public static class ServerReceive  {
		/// <summary>
		/// Receives the client's message. "Waiting for start of "
		/// </summary>
		public static void ReceiveClientGameStartWaittingMessage()
		{
		    // Has no state guard; SendMessageGameStart itself sends only on the server.
		    ServerData.gameStartFlag = ServerData.FlagOn;
            ServerInfo.ServerSend.SendMessageGameStart();
		}

		/// <summary>
		/// Receives the clear message.
		/// </summary>
		public static void ReceiveClearMessage()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

            // A clear from the client makes the opponent character crush its target here.
            Singleton<HumanController>.GetInstance().NPCTargetCrush();
		}

		/// <summary>
		/// Receives the stage start waitting message.
		/// </summary>
		public static void ReceiveStageStartWaittingMessage()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			bool repeated = ServerData.ClientStageStartOK == ServerData.FlagOn;
			ServerInfo.StageSyncStart.ClientWaittingStart();

			// On a repeated message only this send runs, so the client is notified again each
			// time.
			if ( repeated ) ServerInfo.ServerSend.SendMessageStageStartToClient();
		}

		public static void ReceiveBarrierDestroy( string message )
		{
			// The expected form is "prefix:index"; "B:12" gives 12. With no ':', IndexOf is -1 and
			// the whole text is parsed. A failed parse sets chipIndex to 0, not -1.
			string chipIndexStr = message.Substring(message.IndexOf(':') + 1);
			int chipIndex = -1;
			int.TryParse(chipIndexStr, out chipIndex);

            GameObject barrierChipObj = Singleton<gameBase>.GetInstance().MapChipObj(chipIndex);

			if (barrierChipObj == null)
			{
				return;
			}

			// Expects the chip to have a BarrierDestroyObject child.
			barrierChipObj.GetComponentInChildren< BarrierDestroyObject >().ReceiveCrush();

		}//[end::ClientReceive_BarrierDestroy]

		public static void ReceiveTargetDestroy( string message )
		{
			string chipIndexStr = message.Substring(message.IndexOf(':') + 1);
			int chipIndex = -1;
			int.TryParse(chipIndexStr, out chipIndex);

            GameObject barrierChipObj = Singleton<gameBase>.GetInstance().MapChipObj(chipIndex);

			if (barrierChipObj == null)
			{
				return;
			}

			///ターゲット破壊の効果をここで行う.
			barrierChipObj.GetComponentInChildren< Target >().ReceiveCrush( 6.0f );

		}

		public static void GoTitle()
		{
			// With no active retry menu, the message is dropped.
			UIRetryMenuBase retryMenu = BluetoothManager.GetActiveRetryMenu();

			if (retryMenu == null)
			{
				return;	
			}

			retryMenu.AutoGoTitle();
		}
	}// [end:: ServerReceive]

	public static class ServerSend
	{

		/// <summary>
		/// The client send game in.
		/// </summary>
		public static void GameIn()
		{
			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.GameStart, string.Empty );
		}

		public static void SendServerTime( float time )
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			// Sent as two-decimal text: 3.14159 becomes "3.14".
			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.ServerElapsedTime, time.ToString("F2") );
		}

		public static void Shot( string endPosStr )
		{
			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.Shot, endPosStr );
		}

		/// <summary>
		/// Send target is destroy.
		/// </summary>
		public static void TargetDestroy()
		{
            BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.ServerTargetDestroy, string.Empty );
		}

		  
		public static void BarrierDestroy( int chipIndex )
		{
		}


		/// <summary>
		/// Send NPC clear. 
		/// </summary>
		public static void SendClearMessage()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.StageClear, string.Empty );
            // Sends first, then runs the local post-hit step.
            Singleton<HumanController>.GetInstance().LaserShotTargetHit();
		}

		public static void SendMessageStageStartToClient()
		{
			// Returns only when not the server and not both flags set. The server therefore always
			// sends.
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server && false == ServerCommon.IsStart ) 
			{
				return;
			}

			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.StageSyncStart, string.Empty );
		}


		public static void SendMessageGameStart()
		{

			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			BluetoothManager.ServerSendBluetoothMessage(  BluetoothManager.BluetoothMessage.SynchronismStart, string.Empty );
		}


		/// <summary>
		/// Server send retry.
		/// </summary>
		public static void Retry()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.RetryGame, string.Empty );
		}
		
		public static void GoTitle()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

			BluetoothManager.SendNativeLogMessage( "Server-Go-Title" );

			BluetoothManager.ServerSendBluetoothMessage( BluetoothManager.BluetoothMessage.GoTitle, string.Empty );
		}

		public static void NonPerfectClear()
		{
			BluetoothManager.SendNativeLogMessage( "Server-NonPerfectClear" );
		}

		/// <summary>
		/// Sends the not perfect shot.
		/// </summary>
		public static void SendNotPerfectShot()
		{
			if ( BluetoothManager.State != BluetoothManager.BluetoothState.Server )
			{
				return;
			}

            // Sent only after at least one block hit recorded this stage.
            if (ServerData.blockHitNum < 1)
			{
				return;
			}
			BluetoothManager.SendNativeLogMessage( "Send NonPerfectClear" );

			BluetoothManager.ServerSendBluetoothMessage(  BluetoothManager.BluetoothMessage.NonPerfectClear, string.Empty );
		}

	}// [end:: ServerSend]

}
