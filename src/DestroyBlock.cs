/*
 * Walks up to the nearest object (itself or a parent) with a BlockControll and gives that block's
 * horizontal centre as the hit position.
 */
using UnityEngine;


public class DestroyBlock : MonoBehaviour
{
	void Start()
	{
		
	}

	private GameObject SearchParent(GameObject go)
	{
		// A root object returns null even if it has a BlockControll itself, because this check
		// runs before the component check.
		if (go.transform.parent == null)
		{
			return null;
		}

		if (go.GetComponent<BlockControll>() == null)
		{
			return SearchParent(go.transform.parent.gameObject);
		}

		return go;
	}

	public float HitPos()
	{
		GameObject bObj = SearchParent(gameObject);

		return bObj.transform.localPosition.x + bObj.GetComponent<BlockControll>().Width * 0.5f;
	}

}
