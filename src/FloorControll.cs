/*
 * Opens the entrance gate. GateOpen enables the gate sprite's TweenAlpha, which starts its fade,
 * and shows the gate-crush effect; with no sprite assigned it does nothing.
 */
using UnityEngine;

/// <summary>
/// 入り口扉画像の開閉を制御する。
/// </summary>
public class FloorControll : MonoBehaviour {
    /// <summary>
    /// 地面覆い隠しスプライト
    /// </summary>
	public TweenAlpha GateSprite;
	
    // ============================================================
    ///<summary>
    /// 処理
    /// </summary>
    void Start() {

	}
    
	// ============================================================
    private void Update () {
        
    }
	
    // ============================================================
	/// <summary>
	/// ゲートオープン処理
	/// </summary>
	public void GateOpen() {
		if (GateSprite == null) return;

		// 次のゲート扉スプライトを表判定にする
        GateSprite.enabled = true;
        // The effect position is fixed in code and does not follow this object's transform.
        Singleton<gameBase>.GetInstance().effect_GateCrush(new Vector3(530f, 128f, -250f));
    }
	
    // ============================================================
    /// <summary>
    /// ステージごとのステージ扉判定
    /// </summary>
	public void imageChange() {
		Singleton<gameBase>.GetInstance().getNowStage();
    }
}
