// Stand-in for the NGUI plug-in's UIPanel: the container of widgets, with its clipping rectangle and alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private Vector4 mClipRange;
	[SerializeField] private float mAlpha = 1f;

	// x, y: centre; z, w: size.
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}
}
