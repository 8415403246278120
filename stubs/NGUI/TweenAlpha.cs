// Stand-in for the NGUI plug-in's TweenAlpha: tweens the alpha of the UIWidget (or else the UIPanel) on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) { widget.alpha = a; return; }
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = a;
	}
}
