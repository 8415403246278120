/// <summary>
/// GameManager class include.
/// GameManager class include No.1 :Mode Controll Class .
/// Send Bluetooth or Receive Bluetooth.
/// </summary>
public class ModeControllerBase
{
	/// <summary>
	/// Turns the object's UISprite back on. A null object is ignored.
	/// </summary>
	public virtual void HumanResetGame(UnityEngine.GameObject tmpGO)
	{
		if (tmpGO == null)
		{
			return;
		}
		tmpGO.GetComponent<UISprite>().enabled = true;
	}

	public virtual void TagGameStart () 
	{
        Singleton<gameBase>.GetInstance().AccessStartWaitCountDown();
	}

	public virtual void CreateHuman()
	{
        Singleton<gameBase>.GetInstance().CreateHuman();
	}


	/// <summary>
	/// Prefab name for the floor. The tag-mode subclasses return FloorSetTag instead.
	/// </summary>
	public virtual string FloorPrefabName
	{
		get
		{
			return "FloorSet";
		}
	}

	public virtual void PlayerAnimInit()
	{
        Singleton<gameBase>.GetInstance().MainModePlayerAnimInit();
	}

	/// <summary>
	/// A shot press is dropped while gameBase reports that shots are not allowed. Otherwise the
	/// laser check runs in gameBase.
	/// </summary>
	public virtual void PushShotButton()
	{
		if (Singleton<gameBase>.GetInstance().getIsShotOK() == false)
		{
			return;
		}

        Singleton<gameBase>.GetInstance().LaserShotCheck();
	}

	public virtual void ToNextMap()
	{
        Singleton<gameBase>.GetInstance().PlayerRunAnimation();
	}

	/// <summary>
	/// Returns the time unchanged. The server subclass also broadcasts it, and the client subclass
	/// replaces it.
	/// </summary>
	public virtual float GetElapsedTime( float time )
	{
		return time;
	}

	public virtual int ShotCountOnStage()
	{
        return Singleton<gameBase>.GetInstance().getShotCountOnStage();
	}

    public virtual void ActionStart()
    {
        Singleton<gameBase>.GetInstance().MainModeActionStart();
    }
}

/// <summary>
/// Tag-mode controller that sends human creation, animation, shots and shot counts to
/// HumanController instead of gameBase.
/// </summary>
public class ServerModeController : ModeControllerBase
{
	/// <summary>
	/// Ignores the given object and resets HumanController's per-stage and whole-game shot counts,
	/// which also allows shooting again.
	/// </summary>
	public override void HumanResetGame (UnityEngine.GameObject tmpGO) 
	{
        Singleton<HumanController>.GetInstance().ResetGame();
	}

	public override void TagGameStart () 
	{
		BluetoothManager.SendNativeLogMessage( "Tag Game Start : Server." );
		Singleton<gameBase>.GetInstance().TagGameStart();
	}

	public override void CreateHuman()
	{
        Singleton<HumanController>.GetInstance().CreateHuman(Singleton<gameBase>.GetInstance().getGameContainerObjTransform());
	}

	public override string FloorPrefabName
	{
		get
		{
			return "FloorSetTag";
		}
	}

	/// <summary>
	/// Puts both characters in the gun-wait pose and clears the moving flag, so LaserShotCheck
	/// accepts shots again.
	/// </summary>
	public override void PlayerAnimInit()
	{
        Singleton<HumanController>.GetInstance().HumanWaitAnim();
	}

	/// <summary>
	/// Tag mode the shot judge.
	/// </summary>
	public override void PushShotButton()
	{
		if (Singleton<gameBase>.GetInstance().getIsShotOK() == false)
		{
			return;
		}

		// Lase Shot pr Barrier Destroy
        Singleton<HumanController>.GetInstance().LaserShotCheck();
	}

	/// <summary>
	/// Sets both characters running and marks them as moving, which makes LaserShotCheck ignore
	/// shots until HumanWaitAnim runs.
	/// </summary>
	public override void ToNextMap()
	{
        Singleton<HumanController>.GetInstance().HumanRunAnim();
	}


	public override float GetElapsedTime( float time )
	{
		// Sends the time with two decimals, but only when this device is the Bluetooth server.
		ServerInfo.ServerSend.SendServerTime( time );

		return time;
	}

	public override int ShotCountOnStage()
	{
		return Singleton<HumanController>.GetInstance().ShotCountOnStage;
	}

	public override void ActionStart()
	{
		Singleton<gameBase>.GetInstance().TagModeActionStart();
	}
}



/// <summary>
/// Client side: elapsed time is the server's last reported time, and the local value is ignored.
/// </summary>
public class ClientModeController : ServerModeController
{
	public override float GetElapsedTime( float time )
	{
		return ClientInfo.ClientCommon.ServerTime;
	}
}


/// <summary>
/// Keeps the tag-mode human handling but starts the game and actions through the main-mode
/// countdown and action start.
/// </summary>
public class TagAutoModeController : ServerModeController
{
	public override void TagGameStart () 
	{
        Singleton<gameBase>.GetInstance().AccessStartWaitCountDown();
	}

	public override void ActionStart()
	{
        Singleton<gameBase>.GetInstance().MainModeActionStart();
	}
}
