/*
 * Destroys its own GameObject once the time since it started is more than five times its
 * TweenAlpha duration.
 */
using UnityEngine;

public class HumanBright : MonoBehaviour
{
	float	sec;
	float	deltatime;
	float	num = 5.0f;

	void Start()
	{
		sec = GetComponent<TweenAlpha>().duration * num;
	}

	void Update()
	{
		deltatime += Time.deltaTime;

		if (deltatime > sec)
		{
			Destroy(gameObject);
		}
	}

}
