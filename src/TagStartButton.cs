using UnityEngine;

/// <summary>
/// Opens the tag-mode panel as a child of this button.
/// </summary>
public class TagStartButton : MonoBehaviour {

	public GameObject prefabPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void TagStartMenu()
	{
		GameObject instObj = NGUITools.AddChild(gameObject, prefabPanel);
		instObj.transform.localPosition = prefabPanel.transform.localPosition;
	}
}
