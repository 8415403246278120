/*
 * Controls a tag-mode character. It casts a ray to find what a shot hits, then plays the shot
 * animation, sound, hit effect and trail tween. Hits and stage sync go through a PlayerMode chosen
 * in Start from the Bluetooth state: server, client, or neither. NonPlayerCharacter marks a
 * character not driven by the player and strips its input components and effect object.
 * LaserShotRayCast must run before ShotAutoTagHuman and TargetHit so that hitObject and hit_pos_x
 * are set, and playerMode stays null until Start.
 */
using UnityEngine;
using System;

public class TagHuman : Human
{
    private GameObject trailObject;
    public GameObject prefabTrailShot;
    public GameObject prefabShotEffect;
    public bool IsHitEffect { get { return objectHitEffect; } }
    private bool objectHitEffect;
    private PlayerMode playerMode;
    private GameObject hitObject;
    public GameObject HitObject { get { return hitObject; } }
    private PlayerCharacter playerChara;
    public GameObject prefabEffect;
    private GameObject effectObj;

    /// <summary>
    /// Returns the trail prefab, loading it from Resources when the field is empty.
    /// </summary>
    public GameObject PrefabShotEffect
    {
        get
        {
            if (prefabTrailShot != null) return prefabTrailShot;
            prefabTrailShot = Resources.Load("Prefabs/TrailShot") as GameObject;
            return prefabTrailShot;
        }
    }

    public Vector3 LocalPos { get { return transform.localPosition; } }

    public Vector3 EffectSpawnPos
    {
        // The spawn point is offset from the character; for example, local (100, 20) gives (148,
        // 21, -12), with z fixed.
        get { return new Vector3(LocalPos.x + 48f, LocalPos.y + 1f, -12f); }
    }
    private Vector3 EffectSize
    {
        get
        {
            if (PrefabShotEffect == null) return Vector3.one;
            return PrefabShotEffect.transform.localScale;
        }
    }

    // Use this for initialization
    private void Awake()
    {
        prefabTrailShot = Resources.Load("Prefabs/TrailShot") as GameObject;
        // Note: hack to identify the tag character
        humanAnimPrefix = gameObject.name.Contains("0") ? string.Empty : "chara2_";
        AnimationChange(CHARA_ANIMATION.NEUTRAL);
        GetComponent<UISprite>().enabled = true;

    }

    public PlayerMode GetPlayerMode { get { return playerMode; } }

    // Use this for initialization
    private void Start()
    {

        // Server and client modes report to the peer, and any other state uses an editor mode
        // whose TargetHit does nothing.
        if (BluetoothManager.State == BluetoothManager.BluetoothState.Server)
        {
            playerMode = new ServerPlayerMode();
        }
        else if (BluetoothManager.State == BluetoothManager.BluetoothState.Client)
        {
            playerMode = new ClientPlayerMode();
        }
        else
        {
            playerMode = new EditorPlayerMode();
        }


        // The effect is added to the parent rather than to this character, using the prefab's x
        // and z but this character's y.
        effectObj = NGUITools.AddChild(transform.parent.gameObject, prefabEffect);
        Vector3 pos = prefabEffect.transform.localPosition;
        pos.y = gameObject.transform.localPosition.y;
        effectObj.transform.localPosition = pos;
        effectObj.transform.localScale = prefabEffect.transform.localScale;

        // If OnNPC ran before Start, its NonPlayerCharacter is kept; Init runs in either case.
        if (playerChara == null) playerChara = new PlayerCharacter();
        playerChara.Init(this);
    }

    public static GameObject InstantiateTagHuman(Transform p, bool npc = false)
    {
        string path = npc ? "Prefabs/Human(Tag1)" : "Prefabs/Human(Tag0)";
        GameObject prefab = Resources.Load(path) as GameObject;
        return gameBase.GameObjectInstantiate(prefab, p, prefab.transform.localPosition, prefab.transform.localScale);
    }

    public GameObject GetEffectObj { get { return effectObj; } }

    public void OnNPC()
    {
        playerChara = new NonPlayerCharacter();
    }

    #region Bullet

    public override bool LaserShotRayCast()
    {
        RaycastHit hit;
        string objName = string.Empty;
        // The x position starts at 1000, the ray's length, and the hit object starts cleared, so a
        // miss leaves both at these values.
        hit_pos_x = 1000f;
        hitObject = null;
        Vector3 position = ShotPosObj.transform.position;
        // The counters are raised before the cast and lowered when the ray ends on a non-Target.
        // For example, a barrier then a Target gives +1, -1, then +1 behind the barrier, for a net
        // of +1.
        ServerInfo.ServerData.BlockHitInc();
        ClientInfo.ClientData.PerfectClearInc();
        if (Physics.Raycast(position, Vector3.right, out hit, 1000f))
        {
            if (hit.transform.gameObject.GetComponent<BarrierDestroyObject>() != null)
            {
                ServerInfo.ServerData.BlockHitDec();
                ClientInfo.ClientData.PerfectClearDec();
                hit.transform.gameObject.GetComponent<BarrierDestroyObject>().Crush();

                // After the barrier is crushed, the ray continues from its hit point; if nothing
                // is behind it, the shot returns false.
                Physics.Raycast(hit.point, Vector3.right, out hit, 1000f);
                if (hit.transform == null) return false;
                // Something is behind it, so the counters are raised again for what the ray hits now.
                ServerInfo.ServerData.BlockHitInc();
                ClientInfo.ClientData.PerfectClearInc();
            }

            objName = hit.transform.gameObject.name;
            hitObject = hit.transform.gameObject;
            if (objName.Length > 0)
            {
                if (hit.transform.gameObject.GetComponent<Target>() == null)
                {
                    ServerInfo.ServerData.BlockHitDec();
                    ClientInfo.ClientData.PerfectClearDec();
                }

                if (hit.transform.gameObject.GetComponent<StageCollisionObjectBase>() != null)
                {
                    // The stop point depends on what was hit: stage objects give their root x, a
                    // barrier stops 26 units short of its local x, and anything else is asked
                    // through DestroyBlock.
                    hit_pos_x = hit.transform.gameObject.GetComponent<StageCollisionObjectBase>().getRootObj_x();
                }
                else if (hit.transform.gameObject.GetComponent<BarrierController>() != null)
                {
                    hit_pos_x = hitObject.transform.localPosition.x - 26f;
                }
                else
                {
                    hit_pos_x = hit.transform.gameObject.GetComponent<DestroyBlock>().HitPos();
                }

                return true;
            }
        }
        return false;
    }

    #endregion

    public void ShotAutoTagHuman(float endPos = 0f)
    {
        AnimationChange(CHARA_ANIMATION.GUN_SHOT);
        // The shot sound plays only when endPos is below 560, so the default of 0 always plays it.
        if(endPos < 560f)App.Sound.PlaySE("SHOT_02");
        ShotEffect();
        // A non-player uses the endPos it is given, while the player uses hit_pos_x from the last
        // ray cast.
        ShotTrailEffectStart(playerChara.IsNotPlayer ? endPos : hit_pos_x);
        playerMode.HitObject(hitObject);
        // After 0.85 seconds, the timer switches the character to the gun-wait animation.
        iTweenTimer(0.85f, "OnComplete_TargetOutWait");
    }

    private void iTweenValueTo(float _from, float _to, float _time, string _onUpdate, string _onComplete)
    {
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", _from,
            "to", _to,
            "time", _time,
            "onupdate", _onUpdate,
            "easeType", iTween.EaseType.linear,
            "oncomplete", _onComplete,
            "oncompletetarget", gameObject)
            );
    }

    private void iTweenTimer(float _time, string _onComplete)
    {
        // This acts as a delay: the tween counts from 0 to _time over _time seconds, then calls
        // the named method on this object.
        iTweenValueTo(0, _time, _time, "OnUpdate_Timer", _onComplete);
    }

    private void OnComplete_TargetOutWait()
    {
        AnimationChange(CHARA_ANIMATION.GUN_WAIT);
    }

    private void ShotEffect()
    {
        if (prefabShotEffect == null) return;
        Singleton<gameBase>.GetInstance().PlayEffect(EffectSpawnPos, "ShotHit");
    }

    public void ShotTrailEffectStart(float endPosX)
    {
        // 当たり判定用の拡張フラグ初期化
        objectHitEffect = false;

        // Only one trail is kept, so a new shot destroys any trail still left from the previous
        // one.
        if (trailObject != null)
        {
            Destroy(trailObject);
        }
        trailObject = gameBase.GameObjectInstantiate(PrefabShotEffect, transform.parent, EffectSpawnPos, EffectSize);
        // The tween value is unused; the tween only drives OnShotUpdateiTween each frame and
        // OnShotCompleteiTween after 0.1 seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", EffectSpawnPos.x, "to", endPosX, "time", 0.1f,
                        "onupdate", "OnShotUpdateiTween", "easeType", iTween.EaseType.linear,
                        "oncomplete", "OnShotCompleteiTween", "oncompletetarget", gameObject));
        trailObject.GetComponent<TrailShot>().SetEndPosition(new Vector3(endPosX, EffectSpawnPos.y, EffectSpawnPos.z));
    }

    void OnShotUpdateiTween(float tweenValue)
    {
        // 当たり判定作成
        if (IsHitEffect) return;
        // This runs once per shot, on the first update, moving the trail end and starting the hit
        // effect there.
        objectHitEffect = true;
        trailObject.GetComponent<TrailShot>().MoveEndPosition();
        Singleton<gameBase>.GetInstance().ShotStartEffect(trailObject.GetComponent<TrailShot>().End_Pos);
    }

    void OnShotCompleteiTween()
    {
        Destroy(trailObject);
    }

    public void TargetHit()
    {
        if (playerMode == null) return;
        playerMode.TargetHit();

        // hitObject must carry a Target component from the last ray cast.
        hitObject.GetComponent<Target>().Crushtarget(transform.localPosition.y);
    }

    public bool StageSyncStart()
    {
        if (playerMode == null) return false;
        return playerMode.StageSyncStart();
    }

    public void StageInit()
    {
        if (playerMode == null) return;
        playerMode.StageInit();
    }
}

/// <summary>
/// The base mode does nothing and reports stage sync as not started; each subclass overrides only
/// what its role needs.
/// </summary>
public class PlayerMode
{
    public virtual void TargetHit() { }
    public virtual void HitObject(GameObject hitGO) { }
    public virtual void StageSyncStartInit() { }
    public virtual bool StageSyncStart()
    {
        return false;
    }
    public virtual void StageInit() { }
    public virtual void SendShotInfo(float endPosX, bool onBlockHit = false) { }
}

public class ServerPlayerMode : PlayerMode
{
    public override void TargetHit()
    {
        base.TargetHit();
        ServerInfo.ServerSend.TargetDestroy();
    }

    public override bool StageSyncStart()
    {
        // The server resets its stage data only once the waiting check passes, and only then
        // reports sync as started.
        if (ServerInfo.StageSyncStart.ServerWaitingStart())
        {
            ServerInfo.ServerData.StageInit();
            return true;
        }
        return false;
    }

    public override void SendShotInfo(float endPosX, bool onBlockHit = false)
    {
        ServerInfo.ServerSend.Shot(endPosX.ToString("F2"));
    }
}

public class ClientPlayerMode : PlayerMode
{
    public override void TargetHit()
    {
        ClientInfo.ClientSend.SendStageClearInfo();
    }
    public override void HitObject(GameObject hitGO)
    {
        if (hitGO == null || hitGO.GetComponentInChildren<DestroyBlock>() == null) return;
    }

    public override void StageSyncStartInit()
    {
        ClientInfo.ClientSend.SendStageStartInfo();
    }

    public override bool StageSyncStart()
    {
        return ClientInfo.ClientCommon.IsStageStart;
    }

    public override void SendShotInfo(float endPosX, bool onBlockHit = false)
    {
        string barrierVal = string.Empty;
        // A block hit is flagged by a text prefix; for example, 250 with onBlockHit sends
        // BlockHit:250.00.
        if (onBlockHit) barrierVal = "BlockHit:";

        ClientInfo.ClientSend.SendShotInfo(barrierVal + endPosX.ToString("F2"));
    }
}

public class EditorPlayerMode : PlayerMode
{
    public override void TargetHit()
    {
    }
}

public class PlayerCharacter
{
    protected TagHuman humanComp;
    public virtual void Init(TagHuman comp)
    {
        humanComp = comp;        
    }
    public virtual bool IsNotPlayer
    {
        get { return false; }
    }
}

public class NonPlayerCharacter : PlayerCharacter
{
    public override void Init(TagHuman comp)
    {
        //性能向上対策
        base.Init(comp);
        // The non-player loses its collider, button components and effect object, so it cannot be
        // pressed and shows no effect.
        UnityEngine.Object.Destroy(comp.gameObject.GetComponent<BoxCollider>());
        UnityEngine.Object.Destroy(comp.gameObject.GetComponent<UIButtonMessage>());
        UnityEngine.Object.Destroy(comp.gameObject.GetComponent<GameButton>());
        UnityEngine.Object.Destroy(comp.GetEffectObj);
    }
    public override bool IsNotPlayer
    {
        get { return true; }
    }
}
