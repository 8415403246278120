/*
 * Each time the object is enabled, this greys out and disables a button when
 * ClientInfo.ClientCommon.IsClient is true, and restores it otherwise.
 */
using UnityEngine;

public class ClientButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public GameObject buttonObject;
    public UISprite sprite;
    public UILabel label;
    void OnEnable()
    {
        // The check runs only on enable, so if IsClient changes while the button stays active, its
        // look and input stay as they were.
        if (ClientInfo.ClientCommon.IsClient)
        {
            Color color = Color.gray;
            sprite.color = color;
            this.label.color = color;
            buttonObject.collider.enabled = false;
            if (GetComponent<UIButtonKeyBinding>() != null) GetComponent<UIButtonKeyBinding>().enabled = false;
        }
        else
        {
            sprite.color = this.label.color = Color.white;
            buttonObject.collider.enabled = true;
            if (GetComponent<UIButtonKeyBinding>() != null) GetComponent<UIButtonKeyBinding>().enabled = true;
        }
    }
}
