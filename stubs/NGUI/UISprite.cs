// Stand-in for the NGUI plug-in's UISprite: a widget showing an atlas sprite by name (nothing is drawn; the name is kept to be read).
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] private string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}
