using UnityEngine;

public class HumanRunEffect : MonoBehaviour
{
	Vector3 Scaring = new Vector3( 128.0f,128.0f,1.0f );

	void Awake()
	{
		// Scale is forced to 128 by 128 in Awake, Start and every frame, overriding any other
		// change.
		transform.localScale = Scaring;
	}

	void Start()
	{
		transform.localScale = Scaring;
	}

	void Update()
	{
		transform.localScale = Scaring;
	}

}
