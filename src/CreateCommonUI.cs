/*
 * Spawns a new copy of the hard-mode or tag-mode UI prefab under this object at the prefab's own
 * local scale and position, or returns null when that prefab is unset.
 */
using UnityEngine;

public class CreateCommonUI : MonoBehaviour {

	public GameObject prefabHardMode;
	public GameObject prefabTagMode;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public GameObject CreateHardMode()
	{
		if(prefabHardMode == null)return null;
		GameObject instantiateObj = Instantiate(prefabHardMode) as GameObject;
		// The parent is set first so that the local scale and position below are relative to this
		// object.
		instantiateObj.transform.parent = transform;
		instantiateObj.transform.localScale = prefabHardMode.transform.localScale;
		instantiateObj.transform.localPosition = prefabHardMode.transform.localPosition;
		return instantiateObj;
	}

	public GameObject CreateTagMode()
	{
		if(prefabTagMode == null)return null;
		GameObject instantiateObj = Instantiate(prefabTagMode) as GameObject;
		instantiateObj.transform.parent = transform;
		instantiateObj.transform.localScale = prefabTagMode.transform.localScale;
		instantiateObj.transform.localPosition = prefabTagMode.transform.localPosition;
		return instantiateObj;
	}
}
