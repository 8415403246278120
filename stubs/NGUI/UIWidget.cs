// Stand-in for the NGUI plug-in's UIWidget: the common base of labels and sprites, holding a colour (and its alpha).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] private Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
	}
}
