/*
 * Instantiates the tag menu and thanks prefabs under this object at the tag menu prefab's local
 * scale and position.
 */
using UnityEngine;

public class CreateTagUI : MonoBehaviour {

	public GameObject prefabTagMenu;
	public GameObject prefabThanks;
	private GameObject tagUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public GameObject CreateTagMenu()
	{
        // The menu is cached; once it is destroyed, Unity's null check makes this build a new one.
        if (tagUI != null)
            return tagUI;
		tagUI = Instantiate(prefabTagMenu) as GameObject;
		tagUI.transform.parent = transform;
		tagUI.transform.localScale = prefabTagMenu.transform.localScale;
		tagUI.transform.localPosition = prefabTagMenu.transform.localPosition;
		return tagUI;
	}

	public GameObject CreateThanks()
	{
		// Unlike the menu, each call creates a new thanks object and does not cache it.
		GameObject instObj = Instantiate(prefabThanks) as GameObject;
		instObj.transform.parent = transform;
		instObj.transform.localScale = prefabTagMenu.transform.localScale;
		instObj.transform.localPosition = prefabTagMenu.transform.localPosition;
		return instObj;
	}

}
