/*
 * Controls one block on the panel. animation_stop and animation_play only change the speed of the
 * default clip on moveBlock and, when set, on child, so a stopped block keeps its place in the
 * clip and resumes from there at MoveSpeed. moveblock_blast shows a blast effect and plays a sound
 * at the block's centre. AddDestroyCollisionComp gives each child sprite a DestroyBlock component
 * and a collider.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// パネル上にブロックパーツを置くときに利用する。
/// </summary>
public class BlockControll : MonoBehaviour {
	public GameObject moveBlock;	//動くブロック
	public GameObject child ;		//このブロックの親が移動しても、一部固定したいときに子要素を一緒に移動しないよう動かしたいモノを指定する
	public float Height; 	// 縦
	public float Width;		// 横
	public float MoveSpeed;	// 移動スピード
	public string commente;	// 備考
	public float timeStop;	// このブロックが次のブロックを動かすまでの待ち時間
    public GameObject changeObj;//全滅後に生成するオブジェクト

	// Use this for initialization
	void Start () { }
	
	// ============================================================
	/// <summary>
	/// ブロックを削除するスクリプトを付け足す
	/// </summary>
	private void AddDestroyCollisionComp()
    {
      	// GetComponentsInChildren also returns a UISprite on this object itself. A sprite that
      	// already has a BoxCollider keeps it and gets no Rigidbody.
      	foreach (UISprite sprite in this.gameObject.GetComponentsInChildren<UISprite>()) {
      		sprite.gameObject.AddComponent<DestroyBlock>();
            if (sprite.gameObject.GetComponent<BoxCollider>() != null) continue;
            AddCollider(sprite.gameObject);
      	}
      }

    //============================================
    private void AddCollider(GameObject go)
    {
        // Gravity is off and all position and rotation is frozen, so the body stays in place while
        // continuous dynamic detection still registers hits.
        go.AddComponent<Rigidbody>();
        go.rigidbody.useGravity = false;
        go.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        go.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        BoxCollider box = go.AddComponent<BoxCollider>();
        // The box keeps the x and y size it was created with but is 100 deep and centred at z 50,
        // so it spans z 0 to 100.
        box.center = new Vector3(0.5f, -0.5f, 50f);
        box.size = new Vector3(box.size.x,box.size.y,100f);
    }

    // ============================================================
    /// <summary>
    ///  ブロックを止める
    /// </summary>
    public void animation_stop() {

		if (this.moveBlock == null) return;
		
		moveBlock.animation[moveBlock.animation.clip.name].speed = 0.0f;
		if (child != null) {
			child.gameObject.animation[child.gameObject.animation.clip.name].speed = 0.0f;
		}
	}
    // ============================================================
    /// <summary>
    /// ネクストブロックの動きを許可する
    /// </summary>
    public void animation_play(){

		// There is no null check here, so moveBlock must be set before this is called.
		moveBlock.animation[moveBlock.animation.clip.name].speed = MoveSpeed;
		if (child != null) {
			child.gameObject.animation[child.gameObject.animation.clip.name].speed = MoveSpeed;
		}
	}
    // ============================================================
    /// <summary>
    /// ブロックの位置に爆発エフェクトを出し、効果音を鳴らす
    /// </summary>	
    public void moveblock_blast() {
        if (Singleton<gameBase>.GetInstance().IsNotInGame) return;

		if (this.moveBlock == null) return;
		
		// Example: block at local (100, 200, 0), moveBlock at local y -40, Width 64 and Height 32
		// give parent_pos (100, 160, 0) and pos (132, 144, 0).
		Vector3 parent_pos = new Vector3 (this.gameObject.transform.localPosition.x ,this.gameObject.transform.localPosition.y+moveBlock.transform.localPosition.y,this.gameObject.transform.localPosition.z);
		Vector3 pos = new Vector3 (parent_pos.x + this.Width*0.5f ,parent_pos.y -this.Height*0.5f, parent_pos.z);
        Singleton<gameBase>.GetInstance().effect_bomb(pos);
        App.Sound.PlaySE("ITEM", -1f, 0f, false);
	}

    // ============================================================
    /// <summary>
    ///  待ち時間の後にブロックの動きを再開するタイマー
    /// </summary>
    IEnumerator AnimationStopTimer()
    {
		// animation_play runs only after timeStop seconds, and only if this coroutine was started
		// with StartCoroutine.
		yield return new WaitForSeconds (timeStop);
        animation_play();
    }
}
