using UnityEngine;

public class TitlePopUpOn : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void Awake()
    {
        // While this popup exists the start buttons stay blocked; destroying it releases them.
        StartMenuLandscapeUI.onGameStartButton = true;
    }
   
    void OnDestroy()
    {
        StartMenuLandscapeUI.onGameStartButton = false;
    }
}
