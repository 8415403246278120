/*
 * Plays one bridge piece's appearance effect. The BridgeInit prefab is loaded once into a static
 * field shared by all pieces, and the effect plays at this piece's position only when BridgeType
 * is 1, the value BridgeController sets for main-mode pieces.
 */
using UnityEngine;

/// <summary>
/// Bridge(橋)のパーツを1つ1つ操作
/// </summary>
public class Bridge : MonoBehaviour {

	// エフェクト
	private static GameObject prefabBridgeEffect = null;		// エフェクト
	
	private int bridgeType;
	public int BridgeType {
		set {
			this.bridgeType = value;
		}
		get {
			return this.bridgeType;
		}
	}
	

	/// <summary>
	/// 処理
	/// </summary>
	void Start () {

		if (prefabBridgeEffect == null) {
            prefabBridgeEffect = Resources.Load(Singleton<gameBase>.GetInstance().getRootDir() + "BridgeInit") as GameObject;
		}
		
		if(this.bridgeType == 1){
			Singleton<gameBase>.GetInstance().PlayEffect(this.gameObject.transform.localPosition,"BridgeInit", prefabBridgeEffect );
		}
	}
	private void EffectDestroy(){
		Destroy(this.gameObject);
	}
}
