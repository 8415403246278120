// The share menu, the Google+ share screen and the recommended apps' web view screen, laid out as the scene holds
// them under UIManager: each starts hidden and is opened by the game.
using UnityEngine;
using static Layout;

public static class SNSUI
{
	public static void Build(UIManager manager)
	{
		GameObject ui = manager.gameObject;

		// "Panel SNS": UISNS scales "Scale" in and out; its buttons send to UISNS.
		GameObject sns = Obj("Panel SNS", ui, 0f, 0f, -10f);
		UISNS menu = Add<UISNS>(sns);
		GameObject scale = Obj("Scale", sns);
		Set(menu, "m_ScaleObject", scale);
		Set(menu, "m_TwitterButton", Button("Button Twitter", scale, sns, "OnPushTwitter", -150f, 0f, "Twitter"));
		Set(menu, "m_LineButton", Button("Button LINE", scale, sns, "OnPushLine", -50f, 0f, "LINE"));
		Set(menu, "m_FacebookButton", Button("Button Facebook", scale, sns, "OnPushFacebook", 50f, 0f, "Facebook"));
		Set(menu, "m_GooglePlusButton", Button("Button GooglePlus", scale, sns, "OnPushGooglePlus", 150f, 0f, "Google+"));
		Button("Button Close", scale, sns, "OnPushClose", 0f, -100f, "Close");
		manager.m_SNSMenu = menu;
		sns.SetActive(false);

		// "Panel GooglePlus": the general share screen, its share button posting and its close button.
		GameObject gp = Obj("Panel GooglePlus", ui, 0f, 0f, -20f);
		manager.m_GooglePlus = Add<UIGooglePlus>(gp);
		Label("Label Message", gp, "Google+", 0f, 100f);
		Button("Button Share", gp, gp, "OnPushShare", 0f, 0f, "Share");
		Button("Button Close", gp, gp, "Close", 0f, -100f, "Close");
		gp.SetActive(false);

		// "Panel RecommendApp": the web view covers the screen above its close button, whose target the opener sets.
		GameObject rec = Obj("Panel RecommendApp", ui, 0f, 0f, -20f);
		manager.m_RecommendApp = Add<UIRecommendApp>(rec);
		Set(manager.m_RecommendApp, "m_CloseButtonMessage", Button("Button Close", rec, null, null, 0f, -280f, "Close").GetComponent<UIButtonMessage>());
		rec.SetActive(false);
	}
}
