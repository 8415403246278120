/*
 * Plays the effect named m_effect_name at a random spot every 0.1 seconds, for as long as the
 * coroutine keeps running.
 */
using UnityEngine;
using System.Collections;

public class RandomBlasts : MonoBehaviour {
	
	//EFFECT NAME
	public string m_effect_name;


	//---------------------------
	void Start () {
		StartCoroutine("EffectInit");
	}

	//---------------------------
	void Update () {

	}


	//---------------------------
	IEnumerator EffectInit()
	{
		while(true){
			//ループ
			yield return new WaitForSeconds(0.1f);
			// For each burst, x is drawn between -480 and 640 and y between -320 and 480.
			float fx = Random.Range(-480f, 640f);
			float fy = Random.Range(-320f, 480f);
			Vector3 ef_pos = new Vector3(fx, fy, -5.0f); 
			Singleton<gameBase>.GetInstance().PlayEffect(ef_pos, m_effect_name, null);
		}
	}
}
