/*
 * Builds the bridge under this object. In main mode a coroutine adds BRIDGE_CHILD pieces from the
 * Bridge prefab one at a time, each of type 1 so that it plays its own effect. In any other mode
 * it places two copies of the BridgeTag effect instead. Each piece sits 64 units left of the
 * previous one, starting from base_pos.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Bridge(橋)のコントローラ
/// </summary>
public class BridgeController : MonoBehaviour {
	
	private const int BRIDGE_CHILD = 14;// 画像を何個並べるか
	
	// 画像の位置調整用
	private GameObject[] MapChip_Obj;
    private float base_pos = 448;

    // エフェクト
    private GameObject prefabBridgeEffect;						// エフェクト
	private GameObject bridgeEffectUp;
	private GameObject bridgeEffectDown;
	
	// ============================================================
    private static Object prefabBridge = null;

    /// <summary>
    /// 処理
    /// </summary>
    void Start () {

        if (prefabBridge == null) prefabBridge = Resources.Load("prefabs/Bridge");
			
		object[] heavyMemory = new object[1024];
		for(int i = 0; i < 1024; i++)
		{
			heavyMemory[i] = new byte[1024];
		}
		heavyMemory = null;	
		
		if (Singleton<gameBase>.GetInstance().GameMode == gameBase.GamePlayMode.MainMode) {
			StartCoroutine("BridgeMake");
		} else {
			
			this.prefabBridgeEffect = Resources.Load(Singleton<gameBase>.GetInstance().getRootDir() + "BridgeTag") as GameObject;
			
			// The two copies are parented here at y 188 and y -59 with z -10, so they keep fixed
			// offsets from this object's origin.
			this.bridgeEffectUp = (GameObject)Instantiate (this.prefabBridgeEffect);
			this.bridgeEffectUp.transform.parent = this.transform;
			bridgeEffectUp.transform.localScale = new Vector3 (1,1,1);
			bridgeEffectUp.transform.localPosition = new Vector3(0f, 188f, -10f);
			
			this.bridgeEffectDown = (GameObject)Instantiate (this.prefabBridgeEffect);
			this.bridgeEffectDown.transform.parent = this.transform;
			bridgeEffectDown.transform.localScale = new Vector3 (1,1,1);
			bridgeEffectDown.transform.localPosition = new Vector3(0f, -59f, -10f);

		}
    }
    
	// ============================================================
    private void Update () {
        
    }
	
	// ============================================================
	/// <summary>
	/// Chip(橋のパーツ)を作りセットする
	/// </summary>
    private void ChipMake(int _i, float _y, float _x, int prefabNum = 0) {
      	
        this.MapChip_Obj[_i] = (GameObject)Instantiate (prefabBridge);
		MapChip_Obj[_i].transform.parent = this.gameObject.transform;
        
		// Pieces run right to left as x = base_pos - _x. With _x = 64 * i, piece 0 sits at 448 and
		// piece 13 at -384.
		MapChip_Obj[_i].transform.localPosition = new Vector3(base_pos - _x, _y, 0f);
        MapChip_Obj[_i].transform.localScale = new Vector3(64f, 32f, 1f);

        MapChip_Obj[_i].name = ("Bridge_" + _i);

        // Only type 1 is written. Any other prefabNum leaves the Bridge's default type 0, which
        // plays no effect.
        if (prefabNum == 1) {
            this.MapChip_Obj[_i].GetComponent<Bridge>().BridgeType = prefabNum;
        }
    }
	
	// ============================================================
	/// <summary>
	/// Chip(橋のパーツ)をお手製ウェーブで順番に生成
	/// </summary>
	IEnumerator BridgeMake () {
	
		// A new array is made on each run. Fourteen pieces at 0.02 second steps take about 0.28
		// seconds in all.
		this.MapChip_Obj = new GameObject[BRIDGE_CHILD];
		
    	for (int i = 0; i < BRIDGE_CHILD; i++) {
            yield return new WaitForSeconds(0.02f);
            ChipMake(i, 64f, 64f * i, 1);
    	}	
	}
	/// <summary>
	/// TAG Chip(橋のパーツ)をお手製ウェーブで順番に生成
	/// </summary>
	IEnumerator TagBridgeMake (float height) {

        this.MapChip_Obj = new GameObject[BRIDGE_CHILD];
		
    	for (int i = 0; i < BRIDGE_CHILD; i++) {
            yield return new WaitForSeconds(0.05f);
            // Tag pieces use the given height, a slower 0.05 second step and the default type, so
            // they show no BridgeInit effect.
            ChipMake(i, height, 64f * i);
    	}
		
	}
}
