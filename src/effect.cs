using UnityEngine;

public class effect : MonoBehaviour {
	
	public float DestroyTime; 
    private float  timer = 0.00f;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// エフェクト用アニメーションイベント
    /// </summary>
    public void HumanObjOff ()
    {
        gameBase.GetInstance().HumanObjOff();
    }

	// Update is called once per frame
	void Update () {

        // Time accumulates per frame, so a DestroyTime of 0 or less destroys the effect on its
        // first Update.
        timer += Time.deltaTime;
        if (timer >= DestroyTime)
        {
				Destroy(gameObject);
		}
		
	}

}
