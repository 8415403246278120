// Stand-in for the NGUI plug-in's UILabel: a widget showing a text (nothing is drawn; the text is kept to be read).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
