// Stand-in for the NGUI plug-in's UITweener: runs a tween for duration after delay (scaled time), then disables itself and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float mElapsed;
	private bool mForward = true;

	// Gets or adds T on the object, restarts it from the beginning and enables it.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mElapsed = 0f;
		comp.duration = duration;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// Applies the tweened value; factor goes from 0 (start) to 1 (end).
	protected abstract void Sample(float factor);

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed < delay) return;

		float factor = duration > 0f ? Mathf.Clamp01((mElapsed - delay) / duration) : 1f;
		Sample(mForward ? factor : 1f - factor);
		if (factor < 1f) return;
		// Loop starts again; PingPong turns back.
		if (style != Style.Once) { mElapsed = delay; mForward = style == Style.Loop || !mForward; return; }

		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this);
	}
}
