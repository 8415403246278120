// The host's commands: a tap is NGUI's click (OnClick) on an active object found by name or path,
// typing goes into the active UIInput, and the screen is read back as text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>The full path of an object, "UI Root/Panel Title Landscape/Button Normal".</summary>
	public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	/// <summary>The active object with that name, or whose path ends with it; the newest one when several match.</summary>
	public static GameObject Find(string name)
	{
		return Engine.AllObjects().Where(g => g.activeInHierarchy && (g.name == name || PathOf(g.transform).EndsWith("/" + name)))
			.LastOrDefault();
	}

	/// <summary>NGUI's click: ignored when the object's collider is switched off, as NGUI's touch would miss it.</summary>
	public static string Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) return "no active object named " + name;
		if (go.collider != null && !go.collider.enabled) return name + " does not take touches now";
		go.SendMessage("OnClick");
		return null;
	}

	/// <summary>Types into the active UIInput's label (the newest one).</summary>
	public static string Type(string text)
	{
		UIInput input = Object.FindObjectsOfType<UIInput>().LastOrDefault();
		if (input == null) return "no active text field";
		input.label.text = text;
		return null;
	}

	/// <summary>The screen as text: every label and sprite that NGUI would draw (enabled, not transparent), with its object's name.</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		foreach (GameObject go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy || Hidden(go.transform)) continue;
			foreach (UIWidget w in go.GetComponents<UIWidget>())
			{
				if (!w.enabled || w.color.a <= 0f) continue;
				if (w is UILabel l && l.text.Length > 0) sb.AppendLine(go.name + ": " + l.text);
				else if (w is UISprite s && !string.IsNullOrEmpty(s.spriteName)) sb.AppendLine(go.name + " [" + s.spriteName + "]");
			}
			exSpriteFont font = go.GetComponent<exSpriteFont>();
			if (font != null && font.enabled) sb.AppendLine(go.transform.parent.name + "/" + go.name + ": " + font.text);
		}
		return sb.ToString();
	}

	/// <summary>A switched-off panel draws none of its widgets.</summary>
	static bool Hidden(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null && !p.enabled) return true;
		}
		return false;
	}
}
