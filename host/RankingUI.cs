// The ranking screen, the name entry and the privacy policy, laid out with the children and paths their scripts
// look up; and the starter of the ranking server that the host and the tests share.
using System;
using UnityEngine;
using static Layout;

public static class RankingUI
{
	/// <summary>The player's own row and labels are drawn in this colour (NGUI's tag [FFFF00]).</summary>
	static readonly Color MyColor = new Color(1f, 1f, 0f);
	static RankingServer s_Server;

	/// <summary>Points Property.ApiUrl at the ranking server: env RANKING_URL if set, else a fresh local stand-in.</summary>
	public static void StartServer()
	{
		if (s_Server != null) s_Server.Stop();
		s_Server = null;
		string url = Environment.GetEnvironmentVariable("RANKING_URL");
		if (string.IsNullOrEmpty(url)) url = (s_Server = new RankingServer()).Url;
		Property.ApiUrl = url;
	}

	public static void Build(UIManager manager)
	{
		GameObject ui = manager.gameObject;

		// "Panel Ranking": UIRanking fills DraggablePanel/Grid with 100 rows in Start.
		GameObject panel = Obj("Panel Ranking", ui, 0f, 0f, -10f);
		panel.SetActive(false);
		UIRanking ranking = Add<UIRanking>(panel);
		Set(ranking, "m_RankingTitle", Label("Label Title", panel, "", 0f, 280f));
		Set(ranking, "m_WeeklyButton", Tab("Button Weekly", panel, "OnPushWeeklyRanking", -200f, "RANKING_WEEKLY"));
		Set(ranking, "m_TopLankerButton", Tab("Button Top", panel, "OnPushTopRankerRanking", 0f, "RANKING_TOPRANK"));
		Set(ranking, "m_MyRankingButton", Tab("Button MyRanking", panel, "OnPushMyRanking", 200f, "RANK"));
		ToggleHardModeRankingTab mode = Add<ToggleHardModeRankingTab>(Button("Button Mode", panel, panel, "ChangeRankingViewMode", -400f, 280f, ""));
		mode.label = mode.GetComponent<UILabel>();
		Button("Button Close", panel, panel, "OnPushClose", 400f, 280f, "Close");
		Set(ranking, "m_MyNameLabel", Label("Label MyName", panel, "", -200f, -280f));
		Set(ranking, "m_MyRankLabel", Label("Label MyRank", panel, "", 0f, -280f));
		Set(ranking, "m_MyHighScoreLabel", Label("Label MyHighScore", panel, "", 200f, -280f));
		Set(ranking, "m_MyScoreColor", MyColor);
		GameObject list = Obj("DraggablePanel", panel);
		Add<UIDraggablePanel>(list).panel.clipRange = new Vector4(0f, 0f, 900f, 360f);
		Add<UIGrid>(Obj("Grid", list, 0f, 160f)).cellHeight = 60f;
		Set(ranking, "m_RankingPanel_Prefab", Prefab("prefabs/UIRankingPanel", Row));
		manager.m_Ranking = ranking;

		// "Panel RegisterRanking": the name field, OK / cancel / privacy policy, and the alert for a bad name.
		GameObject register = Obj("Panel RegisterRanking", ui, 0f, 0f, -20f);
		register.SetActive(false);
		UIRegisterRanking entry = Add<UIRegisterRanking>(register);
		MessageLabel("Label Caption", register, "REGISTER_RANKING_CAPTION", true, 0f, 200f);
		MessageLabel("Label Description", register, "REGISTER_RANKING_DESCRIPTION_1_LANDSCAPE", true, 0f, 140f);
		UIInput input = Add<UIInput>(Obj("Input Name", register, 0f, 60f));
		input.label = Label("Label", input.gameObject);
		Set(entry, "m_UIInput", input);
		Button("Button OK", register, register, "OnPushOKButton", -150f, -60f, "OK");
		Button("Button Cancel", register, register, "OnPushCancelButton", 150f, -60f, "Cancel");
		Button("Button Privacy", register, register, "OnPushPrivacyPlicy", 0f, -160f, "Privacy Policy");
		GameObject alert = Obj("Panel NameAlert", register, 0f, 0f, -10f);
		MessageLabel("Label Alert", alert, "ALERT_RANKING_NAME_LANDSCAPE", true, 0f, 40f);
		Button("Button AlertOK", alert, register, "OnPushNameAlertOKButton", 0f, -40f, "OK");
		alert.SetActive(false);
		Set(entry, "m_NameAlert", alert);
		manager.m_RegisterRanking = entry;

		// "Panel PrivacyPolicy": the web view covers the screen above its close button, whose target the opener sets.
		GameObject policy = Obj("Panel PrivacyPolicy", ui, 0f, 0f, -30f);
		policy.SetActive(false);
		manager.m_PrivacyPolicy = Add<UIPrivacyPolicy>(policy);
		Set(manager.m_PrivacyPolicy, "m_CloseButtonMessage", Button("Button Close", policy, null, null, 0f, -280f, "Back").GetComponent<UIButtonMessage>());
	}

	/// <summary>A tab: its caption stays, the on or the off image shows.</summary>
	static UIRankingTabButton Tab(string name, GameObject parent, string function, float x, string message)
	{
		GameObject button = Button(name, parent, parent, function, x, 220f);
		UIRankingTabButton tab = Add<UIRankingTabButton>(button);
		Set(tab, "m_Label", MessageLabel("Label", button, message).gameObject);
		Set(tab, "m_OnButton", Sprite<UISprite>("Sprite On", button, "tab_on").gameObject);
		Set(tab, "m_OffButton", Sprite<UISprite>("Sprite Off", button, "tab_off").gameObject);
		return tab;
	}

	/// <summary>One row: a medal for ranks 1 to 3 or the rank's text, the name and the score.</summary>
	static void Row(GameObject go)
	{
		Add<UIDragPanelContents>(go);
		UIRankingPanel row = Add<UIRankingPanel>(go);
		GameObject rank = Obj("Rank", go, -300f);
		Set(row, "m_RankParentObject", rank);
		Set(row, "m_RankLabel", Label("Label Rank", rank));
		Set(row, "m_TopRankSprite", Sprite<UISprite>("Sprite Rank1", rank, "rank_1"));
		Set(row, "m_SecondRankSprite", Sprite<UISprite>("Sprite Rank2", rank, "rank_2"));
		Set(row, "m_ThirdRankSprite", Sprite<UISprite>("Sprite Rank3", rank, "rank_3"));
		Set(row, "m_NameLabel", Label("Label Name", go, "", -100f));
		Set(row, "m_ScoreLabel", Label("Label Score", go, "", 200f));
		Set(row, "m_MyScoreColor", MyColor);
		// The scene has no track record images; SetRankScore only hides them.
		Set(row, "m_TrackRecords", new UISprite[0]);
	}
}
