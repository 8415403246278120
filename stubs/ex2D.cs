// Stand-in for the ex2D plug-in: exSprite (a 2D sprite's colour) and exSpriteFont (a bitmap-font text with top and bottom colours); nothing is drawn.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	[SerializeField] private Color m_color = Color.white;

	public Color color
	{
		get { return m_color; }
		set { m_color = value; }
	}
}

public class exSpriteFont : MonoBehaviour
{
	[SerializeField] private string m_text = "";
	[SerializeField] private Color m_topColor = Color.white;
	[SerializeField] private Color m_botColor = Color.white;

	public string text
	{
		get { return m_text; }
		set { m_text = value; }
	}

	public Color topColor
	{
		get { return m_topColor; }
		set { m_topColor = value; }
	}

	public Color botColor
	{
		get { return m_botColor; }
		set { m_botColor = value; }
	}
}
