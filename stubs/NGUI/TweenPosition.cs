// Stand-in for the NGUI plug-in's TweenPosition: tweens transform.localPosition from one point to another.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
