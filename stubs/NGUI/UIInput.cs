// Stand-in for the NGUI plug-in's UIInput: a text field whose typed text lives in its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	public string text
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}
}
