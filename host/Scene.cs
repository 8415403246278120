// The game's scene, laid out in code as Unity's scene file would hold it: the managers behind App, gameBase with
// its inspector fields, the NGUI root with the game's panels and the title panel. Blank placeholders, no art.
using UnityEngine;
using static Layout;

public static class Scene
{
	/// <summary>NGUI's root scales its pixel units down to the screen (2 / 640), so the game's 1000-unit rays cross it.</summary>
	public const float RootScale = 2f / 640f;

	/// <summary>Forgets any earlier scene, registers the prefabs and builds the scene; its objects wake in Unity's order.</summary>
	public static void Build()
	{
		Engine.Reset();
		Prefabs.Build();
		UIPrefabs.Build();
		TagUI.Build();

		GameObject managers = Obj("Managers", (Transform)null);
		managers.SetActive(false);
		Add<GameController>(Obj("GameController", managers));
		Add<SoundManager>(Obj("SoundManager", managers));
		Add<ApplicationManager>(Obj("ApplicationManager", managers));
		Add<RankingController>(Obj("RankingController", managers));
		Add<BluetoothManager>(Obj("BluetoothManager", managers));
		Add<HumanController>(Obj("HumanController", managers));

		GameObject root = Obj("UI Root", (Transform)null, 0f, 0f, 0f, RootScale, RootScale, RootScale);
		root.SetActive(false);
		GameObject game = Obj("gameBase", root);
		gameBase gb = Add<gameBase>(game);
		gb.UIcamera = Add<Camera>(Obj("Camera", root));
		gb.ngui_game_obj = Obj("Panel Game", root);
		gb.EffectPanel = Add<UIPanel>(Obj("Panel Effect", root, 0f, 0f, -20f));

		// The status bar: time, its label and background, the menu button and the shot button.
		gb.StatusPanel = Add<UIPanel>(Obj("Panel Status", root, 0f, 0f, -30f));
		GameObject status = gb.StatusPanel.gameObject;
		gb.UIBG = Sprite<UISprite>("Sprite TimeBG", status, "game_time_bg", 0f, 280f);
		gb.TimeLabel = Label("Label Limit", status, "Limit", -80f, 280f);
		gb.TimeText = Label("Label Time", status, "60.0", 0f, 280f);
		TweenColor timeColor = Add<TweenColor>(gb.TimeText.gameObject);
		timeColor.style = UITweener.Style.PingPong;
		gb.StatusButtonPanel = Add<UIPanel>(Obj("Panel StatusButton", root, 0f, 0f, -30f));
		GameObject buttons = gb.StatusButtonPanel.gameObject;
		Add<GameButton>(buttons);
		GameObject menu = Button("Button Menu", buttons, buttons, "OnNGUIButton_Pause", 420f, 280f);
		gb.UIButton = Add<UISprite>(menu);
		gb.UIButton.spriteName = "game_menu";
		Add<UIButtonKeyBinding>(menu);
		Add<UISprite>(Button("Button Shot", buttons, buttons, "OnNGUIButton_Shot", 400f, -260f)).spriteName = "game_shot";

		// Full-screen effects: the red time-out glow, the black background and the fader.
		GameObject over = Obj("Panel Over", root, 0f, 0f, -40f);
		gb.OverEffect = Sprite<UITiledSprite>("Sprite OverEffect", over, "over_effect");
		TweenColor overColor = Add<TweenColor>(gb.OverEffect.gameObject);
		overColor.style = UITweener.Style.PingPong;
		gb.UIBGEffect = Sprite<UITiledSprite>("Sprite BGEffect", over, "bg_black");
		gb.FaderUI = Sprite<UISprite>("Sprite Fader", over, "fader");
		gb.FaderUI.color = new Color(1f, 1f, 1f, 0f);

		GameObject ui = Obj("UIManager", root, 0f, 0f, -100f);
		UIManager manager = Add<UIManager>(ui);
		manager.m_FadeSprite = Sprite<UISprite>("Sprite Fade", ui, "fade");
		manager.m_FadeSprite.color = new Color(0f, 0f, 0f, 0f);
		manager.m_FadeSprite.gameObject.SetActive(false);
		manager.m_Menu = Title(root);
		MenuUI.Build(manager, manager.m_Menu.gameObject);
		SNSUI.Build(manager);
		RankingUI.Build(manager);

		managers.SetActive(true);
		root.SetActive(true);
	}

	/// <summary>"Panel Title Landscape": the title with its three start buttons.</summary>
	static UIMenu Title(GameObject root)
	{
		GameObject title = Obj("Panel Title Landscape", root, 0f, 0f, -50f);
		UIMenu menu = Add<UIMenu>(title);
		Add<StartMenuLandscapeUI>(title);
		Add<CreateCommonUI>(title);
		CreateTagUI tag = Add<CreateTagUI>(title);
		tag.prefabTagMenu = TagUI.Menu;
		tag.prefabThanks = TagUI.Thanks;
		Label("Label Title", title, "LASER TIME ATTACK", 0f, 200f);
		StartButton(title, "Button Normal", "PushNormalStartButton", StartButtonType.StartButton.Normal, 60f);
		StartButton(title, "Button Hard", "PushHardStartButton", StartButtonType.StartButton.Hard, 0f);
		StartButton(title, "Button Tag", "pushTagStartButton", StartButtonType.StartButton.Tag, -60f);
		Button("Button Share", title, title, "OnPushSNS", 0f, -120f, "Share");
		Button("Button Ranking", title, title, "OnPushRanking", 0f, -180f, "Ranking");
		return menu;
	}

	static void StartButton(GameObject title, string name, string function, StartButtonType.StartButton type, float y)
	{
		GameObject button = Button(name, title, title, function, 0f, y);
		StartButtonType sbt = Add<StartButtonType>(button);
		sbt.type = type;
		sbt.text = Label("Label " + type, button, type.ToString());
		sbt.sprite = Sprite<UISprite>("Sprite New", button, "new");
	}
}
