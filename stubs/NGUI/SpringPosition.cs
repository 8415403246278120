// Stand-in for the NGUI plug-in's SpringPosition: eases transform.localPosition towards target (scaled time), then disables itself.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		Vector3 next = pos + (target - pos) * Mathf.Clamp01(strength * Time.deltaTime);
		Vector3 left = target - next;
		if (left.x * left.x + left.y * left.y + left.z * left.z < 0.0001f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}
}
