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
		float _pos_x = 0f;
		// Subtracts offset_pos so the laser hit point can be tuned for each block.
		_pos_x = this.RootObj.transform.localPosition.x - this.offset_pos;
		return _pos_x;
	}
}
