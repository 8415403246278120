/*
 * Fixes the object's local scale at 128 by 128 by 1 and sets it again on Awake, Start and every
 * frame, so any other scale change is overwritten.
 */
using UnityEngine;

public class HumanRunEffect : MonoBehaviour
{
	Vector3 Scaling = new Vector3( 128.0f,128.0f,1.0f );

	void Awake()
	{
		transform.localScale = Scaling;
	}

	void Start()
	{
		transform.localScale = Scaling;
	}

	void Update()
	{
		transform.localScale = Scaling;
	}

}
