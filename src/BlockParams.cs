using UnityEngine;

/// <summary>
/// ブロックのパラメータや、当たり判定に使います
/// </summary>
public class BlockParams : StageCollisionObjectBase
{
	public GameObject RootObj;
	
	/// <summary>
	/// RootObj(NGUIのスプライトオブジェクト)
	/// </summary>
	public GameObject getRootObj(){
		return this.RootObj;
	}

	/// <summary>
	/// 全滅後のヒットチェック用
    /// ゲーム判定の誤差調整値
	/// </summary>
	public float offset_pos = 0f;
	
	public override float getRootObj_x ()
	{
		// Subtracts offset_pos so the laser hit point can be tuned for each block.
		return this.RootObj.transform.localPosition.x - this.offset_pos;
	}
}
