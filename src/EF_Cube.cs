using UnityEngine;

/// <summary>
/// エフェクトのキューブ回転
/// </summary>
public class EF_Cube : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns to y=900 (two and a half turns) in one second at constant speed.
		iTween.RotateTo(gameObject, iTween.Hash("y", 900.0f, "time", 1.0f, "easeType", iTween.EaseType.linear
		                                       )); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
