// Stand-in for the NGUI plug-in's UIDraggablePanel: a scrollable panel with optional scroll bars (no dragging here).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;
	public UIScrollBar horizontalScrollBar;

	// The UIPanel on the same object; added when missing, as NGUI's RequireComponent would.
	public UIPanel panel
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			if (p == null) p = gameObject.AddComponent<UIPanel>();
			return p;
		}
	}

	// Nothing is measured here, so the scroll bars are left as they are.
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}
}
