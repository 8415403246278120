// The screens that UIManager instantiates, laid out with the child paths their scripts look up.
using UnityEngine;
using static Layout;

public static class UIPrefabs
{
	public static void Build()
	{
		// The result screen: UIResultClear finds these children by path.
		Prefab("prefabs/UIResultClear", go =>
		{
			GameObject bg = Obj("Panel Background", go);
			Button("Button SNS", bg, null, null);
			Label("Label Score", Obj("Panel Middle", go));
			GameObject star = Obj("Panel Star", go);
			foreach (string s in new[] { "Left Sprite (icon_nostar)", "Center Sprite (icon_nostar)", "Right Sprite (icon_nostar)" })
				Sprite<UISprite>(s, star, "icon_nostar");
			foreach (string b in new[] { "Button StageSelect Icon", "Button Retry Icon", "Button Next Icon" })
				Button(b, star, null, null);
			GameObject rank = Obj("Panel Rank", go);
			Label("Label Rank", rank);
			Button("Button Title", rank, null, null);
			Button("Button Retry", rank, null, null);
			Button("Button Line", rank, null, null);
			UIResultClear result = Add<UIResultClear>(go);
			Set(result, "m_HighScoreSprite", Sprite<UISprite>("Sprite NewRecord", go, "new_record"));
			result.m_BestScore = Label("Label Best", go);
		});
	}
}
