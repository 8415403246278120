using UnityEngine;

public class TestLabel : MonoBehaviour {

    private UILabel label;
    public static string testMessage = string.Empty;
	// Use this for initialization
	void Start () {
        label = this.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        // Copied every frame, so new messages appear without notifying this label.
        label.text = testMessage;
	}
}
