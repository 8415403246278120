using UnityEngine;

/// <summary>
/// Holds the local character (human) and the opponent (npc), the shot counters for the stage and
/// for the whole game, and the shot lock.
/// </summary>
public class HumanController : Singleton<HumanController>
{
	TagHuman	human;
	TagHuman	npc;

	GameObject	npcTargetObject;

	int			shotCountOnStage;
	int			shotCountAllStage;

	System.Action	npcShot;

	bool		movingNextMap;

	/// <summary>
	/// The shot count on stage.
	/// </summary>
	public int ShotCountOnStage
	{
		get { return shotCountOnStage; }
	}

	/// <summary>
	/// Every shot counts toward both totals and locks further shots until ShotEnable is set true
	/// again.
	/// </summary>
	void ShotCountOnStageInc()
	{
		shotCountOnStage++;
		shotCountAllStage++;

		ShotEnable = false;
	}

	bool 	shotEnable = true;

	/// <summary>
	/// Flag occur where can shot.
	/// true : can shot. false : you need to wait.
	/// </summary>
	/// <value><c>true</c> if this instance is shot enable; otherwise, <c>false</c>.</value>
	public bool IsShotEnable
	{
		get { return shotEnable; }
	}

	/// <summary>
	/// Sets a value indicating whether this <see cref="HumanController"/> shot enable.
	/// </summary>
	/// <value><c>true</c> if shot enable; otherwise, <c>false</c>.</value>
	public bool ShotEnable
	{
		set { shotEnable = value; }
	}

	/// <summary>
	/// Gets or sets the NPC target object.
	/// </summary>
	/// <value>The NPC target object.</value>
	public GameObject NPCTargetObject
	{
		get { return npcTargetObject; }
		set { npcTargetObject = value; }
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// NPCShot only queues the shot. It fires here once and is then cleared, so several NPCShot
		// calls in one frame keep only the last endPos.
		if ( npcShot == null )
		{
			return;
		}

		npcShot();

		npcShot = null;
	}

	/// <summary>
	/// Humanis the tween value to.
	/// </summary>
	/// <param name="_from">_from.</param>
	/// <param name="_to">_to.</param>
	/// <param name="_time">_time.</param>
	/// <param name="_onUpdate">_on update.</param>
	/// <param name="_onComplete">_on complete.</param>
	/// <param name="go">Go.</param>
	public static void HumaniTweenValueTo(float _from, float _to, float _time, string _onUpdate, string _onComplete, GameObject go)
	{
		iTween.ValueTo(go, iTween.Hash(
				"from", _from,
				"to", _to,
				"time", _time,
				"onupdate", _onUpdate,
				"easeType", iTween.EaseType.linear,
				"oncomplete", _onComplete,
				"oncompletetarget", go
				));
	}

	public static void HumaniTweenValueTo(float _time, string _onComplete, GameObject go)
	{
		// This uses iTween as a timer, going from 0 to _time over _time seconds. OnUpdate_Timer
		// does nothing; only the oncomplete callback matters.
		HumaniTweenValueTo(0.0f, _time, _time, "OnUpdate_Timer", _onComplete, go);
	}

	public void OnUpdate_Timer()
	{

	}

	public void ResetGame()
	{
		// StageInit clears the per-stage count and the lock. The whole-game total is reset only
		// here.
		StageInit();

		//First init to reset at all.
		shotCountAllStage = 0;
	}

	public void StageInit()
	{
		shotCountOnStage = 0;
		shotEnable = true;
	}

	public void DestroyHuman()
	{
		if (human != null)
		{
			human.GetComponent<UISprite>().enabled = false;
		}

		if (npc != null)
		{
			npc.GetComponent<UISprite>().enabled = false;
		}
	}

	// Create character
	public void CreateHuman( Transform transParent )
	{
		// PC or TV (server )
		GameObject tmpObj;

		// The two characters get opposite flag values, so on either device the local player and
		// the opponent are built as opposite sides.
		tmpObj = TagHuman.InstantiateTagHuman( transParent , BluetoothManager.IsClient);
		human = tmpObj.GetComponent< TagHuman >();

		//CPU (NPC)
		tmpObj = TagHuman.InstantiateTagHuman( transParent, !BluetoothManager.IsClient );
		npc = tmpObj.GetComponent< TagHuman >();
		npc.OnNPC();

	}

	public void StageSyncStartInit()
	{
		human.GetPlayerMode.StageSyncStartInit();
	}

	public bool StageSyncStart()
	{
		return human.StageSyncStart();
	}

	public void HumanWaitAnim()
	{
		// The flag is set before the null check, so it tracks the map state even without
		// characters. LaserShotCheck refuses shots while it is true.
		movingNextMap = false;

		if (human == null)
		{
			return;
		}

		human.AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);
		if (npc == null)
		{
			return;
		}
		npc.AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);
	}

	public void HumanRunAnim()
	{
		movingNextMap = true;

		if (human == null)
		{
			return;
		}
		human.AnimationChange(Human.CHARA_ANIMATION.RUN);
		if (npc == null)
		{
			return;
		}
		npc.AnimationChange(Human.CHARA_ANIMATION.RUN);
	}


	/// <summary>
	/// Npc shot on the next update.
	/// </summary>
	/// <param name="endPos">End position.</param>
	public void NPCShot( float endPos )
	{
		if (npc == null)
		{
			return;
		}

		npcShot = () => npc.ShotAutoTagHuman( endPos );
	}

	/// <summary>
	/// Needs both an npc and a target assigned through NPCTargetObject.
	/// </summary>
	public void NPCTargetCrush()
	{
		if (npc == null || npcTargetObject == null)
		{
			return;
		}

		App.Sound.PlaySE("SHOT_01", -1.0f);

		npcTargetObject.GetComponent<Target>().NPCCrushTarget();
	}

	/// <summary>
	/// Lasers the shot check.
	/// Shot button input process.
	/// Do it when character stop.
	/// </summary>
	public void LaserShotCheck()
	{
		// The shot is ignored with no character, while locked, or while running to the next map.
		if (human == null || IsShotEnable == false || movingNextMap == true)
		{
			return;
		}
		// Counted before the raycast, so misses count too.
		ShotCountOnStageInc();

		if (human.LaserShotRayCast() && human.HitObject.GetComponent< Target >() != null )
		{
			//success hit
			App.Sound.PlaySE("SHOT_01", -1.0f);
			human.TargetHit();

		}else
		{
			//fail hit
			App.Sound.PlaySE("SHOT_02", -1.0f);

			//target option...... hit a wall at the rear
			HumaniTweenValueTo(0.85f, "OnComplete_HumanTargetOutWait", this.gameObject);
		}

		// This only sends on the server, after at least one block hit this stage.
		ServerInfo.ServerSend.SendNotPerfectShot();
		//shot button change animation
		human.ShotAutoTagHuman(0.0f);




		SendShotInfo();
		
	}

	/// <summary>
	/// iTween calls this by name through "oncomplete", so renaming it breaks the string in
	/// LaserShotCheck.
	/// </summary>
	private void OnComplete_HumanTargetOutWait()
	{
		// The wait pose is restored only if the character is not already running to the next map.
		if ( movingNextMap == false )
		{
			human.AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);
		}
		ShotEnable = true;
	}
		
	public void LaserShotTargetHit()
	{
		Singleton<gameBase>.GetInstance().LaserTargetHitAfter();
	}

	void SendShotInfo()
	{
		if (npc == null)
		{
			return;
		}

		// The client reports whether ClientData.blockHitNum is above zero; the server always sends
		// false.
		if ( ClientInfo.ClientCommon.IsClient )
		{
			bool targetHit = ClientInfo.ClientData.blockHitNum > 0;
		    human.GetPlayerMode.SendShotInfo(human.get_hit_pos_x(), targetHit); 
		}else{
		    human.GetPlayerMode.SendShotInfo(human.get_hit_pos_x(), false ); 
		}
	}


}
