using UnityEngine;

public class TimeOutUIPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Destroys the panel and returns to the title screen.
    /// </summary>
    public void TimeOut()
    {
        GameObject.Destroy(this.gameObject);
        Singleton<gameBase>.GetInstance().GoTitle();
    }
}
