/*
 * Animates a character sprite frame by frame and casts its laser. AnimationChange stops running
 * tweens and picks a range of MOTION_STR indices for a mode. iTweenAnimation then shows one frame
 * and chains itself through an iTween ValueTo lasting INTERVAL, until imageChange marks the motion
 * finished. LaserShotRayCast casts to the right from ShotPosObj and stores the hit object's root
 * x, which get_hit_pos_x returns afterwards.
 */
using UnityEngine;

/// <summary>
/// 人間の挙動のスクリプト
/// </summary>
public class Human : MonoBehaviour {

    public enum CHARA_ANIMATION : byte
    {
        ERROR = 0,     		
        NEUTRAL, 
        RUN,      	 
        GUN_SHOT, 
        GUN_WAIT, 
        GUN_SHOT_AFTER,
  	}
    //*********************************************************
    //モーションパラメータ管理
    //*********************************************************
    private const int MOTION_OFF = 1000;
    //-------------------------------
    private int MOTION_START = 0;
    private int MOTION_LIMIT = 0;
    private int NOW_MOTION = 0;
    private bool MOTION_LOOP = false;
    //-------------------------------
    private float INTERVAL = 0.05f;
    //-------------------------------------

    protected string humanAnimPrefix = string.Empty;
    /// <summary>
    /// Each sprite name is humanAnimPrefix plus one of these entries. AnimationChange selects
    /// frames by index, so inserting or removing an entry shifts every mode's range.
    /// </summary>
    private string[] MOTION_STR = new string[] {
        "gun01","run01","run02","run03","run04","run05","run06",
        "gun01","gun02","gun03","gun04",
        "lurch01","lurch02","lurch03","lurch04","gun03","gun02","gun01","gun04",
		"gun04"
    };
 
    public GameObject ShotPosObj = null;                 //レーザー発射位置

    //-------------------------------------
	protected float hit_pos_x = 0f;

    //***********************************************
    void Awake()
    {
        AnimationChange(CHARA_ANIMATION.NEUTRAL);
    }
   
    void Start() {

    }

    void Update() {
    }

    //***********************************************
    //レーザー関連
    //***********************************************
    // レーザーのステージ判定
    public virtual bool LaserShotRayCast() {
       
        RaycastHit hit;
        string hitName = string.Empty;

		// Reset first so that a miss leaves 0 instead of the previous hit's x.
		this.hit_pos_x = 0f;
		
		Vector3 shot_pos = this.ShotPosObj.transform.position;
		
		// The ray starts at ShotPosObj's world position and goes along world +x for at most 1000
		// units, so ShotPosObj must be assigned.
		bool ret = Physics.Raycast(shot_pos, Vector3.right, out hit, 1000f);
        
		// 左から順番に当たり判定してくるので、一番初めに当たった当たり判定の名前を取得する。
		if (ret) {
			hitName = hit.transform.gameObject.name;

			if(hitName.Length > 0){
                GameObject _go = hit.transform.gameObject;//まだ生きているか確認する

                if (_go == null) return false;

				// The hit object must carry a StageCollisionObjectBase component, because the
				// result of GetComponent is used directly.
				this.hit_pos_x = hit.transform.gameObject.GetComponent<StageCollisionObjectBase>().getRootObj_x();
				
				return true;
			}
		}
		
		return false;
    }

	public float get_hit_pos_x()
	{
		return this.hit_pos_x;
	}	
	
    //***********************************************
    //アニメーション管理
    //***********************************************
    public void AnimationChange(CHARA_ANIMATION mode) {
        //動きを止める
        iTween.Stop(this.gameObject);

        //定義されたモーション定義テーブル参照
        switch (mode) {
            case CHARA_ANIMATION.NEUTRAL: {
                    //待機
                    MOTION_START = 0; MOTION_LIMIT = 0; MOTION_LOOP = false;
                }
                break;
            case CHARA_ANIMATION.RUN: {
                    //走る（ループする関数）
                    MOTION_START = 1; MOTION_LIMIT = 6; MOTION_LOOP = true;
                }
                break;
            case CHARA_ANIMATION.GUN_SHOT: {
                    //lurch01基準
                    MOTION_START = 11; MOTION_LIMIT = 18; MOTION_LOOP = false;

                }
                break;
            case CHARA_ANIMATION.GUN_WAIT: {
                    //gun基準(停止)
                    MOTION_START = 7; MOTION_LIMIT = 10; MOTION_LOOP = false;
                }
                break;
            case CHARA_ANIMATION.GUN_SHOT_AFTER: {
                    //gun04基準
                    MOTION_START = 18; MOTION_LIMIT = 19; MOTION_LOOP = false;
                }
                break;
            default: { MOTION_START = 0; MOTION_LIMIT = 0; MOTION_LOOP = false; }
                break;
        }
        // Example: RUN shows indices 1 to 5 and wraps back to 1 on reaching 6. GUN_SHOT shows 11
        // to 17, 0.05 seconds each, then stops. NEUTRAL shows index 0 once.
        NOW_MOTION = MOTION_START;
        iTweenAnimation();
    }

    private void imageChange() {
        //モーションの変化
        gameObject.GetComponent<UISprite>().spriteName = humanAnimPrefix + MOTION_STR[NOW_MOTION];

        //次のモーションを指定
        NOW_MOTION++;

        //定義リミットを超えた時の処理について
        if (NOW_MOTION >= MOTION_LIMIT) {
            // MOTION_OFF (1000) lies above every limit, so the check in iTweenAnimation ends the
            // chain after the frame just shown.
            if (MOTION_LOOP == true) NOW_MOTION = MOTION_START;     //指定ループ関数
            else NOW_MOTION = MOTION_OFF;                           //動作停止
        }
    }

    private void iTweenAnimation() {
        imageChange();

        // After a wrap NOW_MOTION equals MOTION_START, which is below the limit, so the chain
        // continues. oncomplete then calls this method again on this object.
        if (NOW_MOTION <= MOTION_LIMIT) {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", INTERVAL, "time", INTERVAL, "onupdate", "OnUpdate_iTweenAnimation", "easeType", iTween.EaseType.linear,
                                                    "oncomplete", "iTweenAnimation", "oncompletetarget", this.gameObject));
        }
    }
    private void OnUpdate_iTweenAnimation(){}       //iTween.ValueToの定義が必要
}
