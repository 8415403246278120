// Stand-in for the NGUI plug-in's UIScrollBar: keeps its scroll value (0..1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] private float mScroll;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}
