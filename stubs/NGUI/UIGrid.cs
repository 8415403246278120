// Stand-in for the NGUI plug-in's UIGrid: Reposition lays the active children out in one column, cellHeight apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	public void Reposition()
	{
		Transform t = transform;
		int row = 0;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0f, -cellHeight * row, child.localPosition.z);
			++row;
		}
	}
}
