// The menus of play and the title's extras, laid out with the child paths their scripts look up: the pause menu,
// the game-over and how-to screens, the locked popups that CreateCommonUI makes, and the title's wheel.
using UnityEngine;
using static Layout;

public static class MenuUI
{
	public static void Build(UIManager manager, GameObject title)
	{
		GameObject ui = manager.gameObject;

		// UIPauseMenu wires every path of its m_ButtonInfo in Awake, both button layouts included.
		GameObject pause = Obj("Panel Pause", ui, 0f, 0f, -10f);
		pause.SetActive(false);
		MessageLabel("Label Menu", pause, "MENU", true, 0f, 200f);
		GameObject panel = Obj("Panel Button", pause);
		Button("Button Title", panel, null, null, 0f, 100f, "Title");
		Button("Button Retry", panel, null, null, 0f, 50f, "Retry");
		Button("HowTo", panel, null, null, 0f, 0f, "How to Play");
		Button("RecommendApplication", panel, null, null, 0f, -50f, "Recommended Apps");
		Button("Pricy", panel, null, null, 0f, -100f, "Privacy Policy");
		GameObject select = Obj("Panel Button StageSelect", pause);
		Button("Button Title", select, null, null, 0f, 100f, "Title");
		Button("Button Retry", select, null, null, 0f, 50f, "Retry");
		Button("Button StageSelect", select, null, null, 0f, 0f, "Stage Select");
		Button("HowTo", select, null, null, 0f, -50f, "How to Play");
		Button("RecommendApplication", select, null, null, 0f, -100f, "Recommended Apps");
		Button("Button Close", Obj("Panel Front", pause), null, null, 300f, 200f, "Close");
		manager.m_PauseMenu = Add<UIPauseMenu>(pause);

		GameObject over = Obj("Panel GameOver", ui, 0f, 0f, -10f);
		over.SetActive(false);
		MessageLabel("Label GameOver", over, "GAMEOVER", false, 0f, 100f);
		GameObject overButtons = Obj("Panel Button", over);
		Button("Button Retry", overButtons, null, null, -100f, -100f, "Retry");
		Button("Button Title", overButtons, null, null, 100f, -100f, "Title");
		manager.m_GameOver = Add<UIGameOver>(over);

		GameObject howTo = Obj("Panel HowTo", ui, 0f, 0f, -20f);
		howTo.SetActive(false);
		MessageLabel("Label HowTo", howTo, "HOWTO_TITLE", true, 0f, 200f);
		Button("Button Close", howTo, null, null, 300f, 200f, "Close");
		manager.m_HowTo = Add<UIHowTo>(howTo);

		// The locked popups block the start buttons while they live (TitlePopUpOn) and go by themselves.
		CreateCommonUI common = title.GetComponent<CreateCommonUI>();
		common.prefabHardMode = Prefab("prefabs/PopUp Hard", go =>
		{
			Add<TitlePopUpOn>(go);
			Add<effect>(go).DestroyTime = 2f;
			MessageLabel("Label Secret", go, "SECRET_MSG_MAIN_01", true, 0f, 20f);
			MessageLabel("Label Unlock", go, "SECRET_MSG_SUB_01", true, 0f, -20f);
		});
		common.prefabTagMode = Prefab("prefabs/PopUp Tag", go =>
		{
			Add<TitlePopUpOn>(go);
			Add<effect>(go).DestroyTime = 2f;
			MessageLabel("Label Secret", go, "SECRET_MSG_MAIN_02", true, 0f, 20f);
			Add<TagUnLockMessage>(Label("Label Unlock", go, "", 0f, -20f).gameObject);
		});

		Wheel(title);
	}

	/// <summary>The title's wheel: UICircle turning three start buttons (ex2D), with ToUp and ToDown.</summary>
	static void Wheel(GameObject title)
	{
		GameObject wheel = Obj("Panel Wheel", title, -300f, 0f, 0f);
		UICircle circle = Add<UICircle>(wheel);
		circle.uiMenu = title.GetComponent<UIMenu>();
		Ex2dButton("ToUp", wheel, 0f, 120f);
		Ex2dButton("ToDown", wheel, 0f, -120f);
		string[] names = { "Normal", "Hard", "Tag" };
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Obj("Wheel " + names[i], wheel);
			StartButtonActive sba = Add<StartButtonActive>(slot);
			sba.buttonType = (StartButtonActive.ButtonType)i;
			sba.refActiveButton = Ex2dButton(i == 2 ? "Tag" : "(Active)", slot, 0f, 0f);
			sba.refActiveButton.SetActive(i == 0);
			sba.refNotActiveButton = Obj("NotActive", slot);
			Add<exSprite>(sba.refNotActiveButton);
			sba.refNotActiveButton.SetActive(i != 0);
			sba.refFont = Add<exSpriteFont>(Obj("Font", slot));
			sba.refFont.text = names[i] + " Mode";
			sba.refNewSprite = Obj("New", slot);
			Add<exSprite>(sba.refNewSprite);
			sba.refNewSprite.SetActive(false);
			circle.circleObjects.Add(slot);
		}
	}

	static GameObject Ex2dButton(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y, 0f, 100f, 40f);
		Add<exSprite>(go);
		Add<BoxCollider>(go);
		Add<EX2D_Button>(go);
		return go;
	}
}
