// What tag mode fetches, laid out as blank placeholders: the tag menu that CreateTagUI makes (its pages in
// TagUIPanel.PrefabList order), the thanks popup, the time-out panel, the two tag characters, the tag floor with
// its gates, the bridge effect, the barrier and the stage layouts of TYPE_3.
using UnityEngine;
using static Layout;

public static class TagUI
{
	public static GameObject Menu;
	public static GameObject Thanks;

	public static void Build()
	{
		Menu = Prefab("prefabs/TagMenu", go =>
		{
			go.transform.localPosition = new Vector3(0f, 0f, -10f);
			Add<UIPanel>(go);
			// The panel fades in, then shows its first page.
			TweenAlpha fade = Add<TweenAlpha>(go);
			fade.from = 0f; fade.duration = 0.3f; fade.eventReceiver = go; fade.callWhenFinished = "CreateStartPrefab";
			TagUIPanel panel = Add<TagUIPanel>(go);
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.Start, new[] { "TAG_MAIN", "TAG_SUB" },
				("Button 1P", "Create1P", "TAG_1P"), ("Button 2P", "Create2P", "TAG_2P"), ("Button Help", "HelpShow", "HELP_MAIN")));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.Player_1_Waitting, new[] { "TAG_HOST_MAIN", "TAG_HOST_SUB_00", "TAG_HOST_SUB_01" }));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.Player_1_Connected, new[] { "TAG_HOST_CONNECTED_00", "TAG_HOST_CONNECTED_01" },
				("Button Start", "HostGameStart", "TAG_HOST_CONNECTED_START")));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.Player_2_Search, new[] { "TAG_CLIENT_MAIN", "TAG_CLIENT_SUB_00", "TAG_CLIENT_SUB_01" },
				("Button Search", "HostSeach", "TAG_CLIENT_BUTTON")));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.Player_2_Connected, new[] { "TAG_CLIENT_CONNECTED_00", "TAG_CLIENT_CONNECTED_01" }));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.HelpPage_00, new[] { "HELP_MAIN", "HELP_TAG_00", "HELP_TAG_01", "HELP_TAG_02", "HELP_TAG_03" }));
			panel.prefabLists.Add(Page(TagUIPanel.PrefabList.ConnectionError, new[] { "CONNECT_ERROR_MAIN", "CONNECT_ERROR_SUB" }));
		});

		// Shown once after tag mode is unlocked; its close springs the popup away.
		Thanks = Prefab("prefabs/ThanksTagPlay", go =>
		{
			GameObject move = Obj("Panel Move", go);
			Add<SpringPosition>(move).enabled = false;
			Add<ThanksTagPlayUI>(go).refMovePoint = move;
			Lines(move, new[] { "TAG_START_00", "TAG_START_01" });
			MessageButton("Button OK", move, go, "Close", "BUTTON_OK", -100f);
		});

		Prefab("prefabs/TimeOutUIPanel", go =>
		{
			Lines(go, new[] { "TIMEOUT", "TIMEOUT_MESSAGE" });
			MessageButton("Button OK", go, go, "TimeOut", "BUTTON_OK", -100f);
			Add<TimeOutUIPanel>(go);
		});

		// The tag characters: 1P (the host) on the upper lane, 2P below; a tap on one's own character shoots. They stand
		// at the targets' depth (gameBase gives a target no depth, so its box is a plane), inside the blocks' boxes.
		GameObject bright = Prefab("prefabs/_Effect/HumanBright", go =>
		{
			Add<UISprite>(go).spriteName = "human_bright";
			Add<TweenAlpha>(go).duration = 0.4f;
			Add<HumanBright>(go);
		});
		for (int i = 0; i < 2; i++)
		{
			float lane = i == 0 ? 254f : 6f;
			Prefab("prefabs/Human(Tag" + i + ")", go =>
			{
				go.transform.localPosition = new Vector3(-440f, lane, 1f);
				go.transform.localScale = new Vector3(128f, 128f, 1f);
				Add<UISprite>(go);
				Add<BoxCollider>(go);
				Add<UIButtonMessage>(go).functionName = "OnNGUIButton_Shot";
				Add<GameButton>(go);
				TagHuman human = Add<TagHuman>(go);
				human.ShotPosObj = Obj("ShotPos", go, 0.375f);
				human.prefabEffect = bright;
			});
		}

		Prefab("prefabs/FloorSetTag", go =>
		{
			Add<FloorControll>(go);
			GateDestroy gates = Add<GateDestroy>(Obj("Gates", go));
			gates.ref1P = Gate(gates.gameObject, "1P", 282f);
			gates.ref2P = Gate(gates.gameObject, "2P", 46f);
		});
		Prefab("prefabs/BridgeTag", go => { Add<UISprite>(go).spriteName = "bridge_tag"; Add<BridgeEffectMove>(go); });

		// A barrier: a column of six scrolling tiles whose box stops the lane's laser in front of its target.
		GameObject tile = Prefab("prefabs/Barrier", go => { Add<UISprite>(go); go.transform.localScale = new Vector3(20f, 32f, 1f); });
		Prefab("prefabs/BarrierController", go =>
		{
			BoxCollider box = Add<BoxCollider>(go);
			box.center = new Vector3(0f, 96f, 0f);
			box.size = new Vector3(20f, 192f, 300f);
			Add<BarrierController>(go).prefabBarrier = tile;
		});
		Prefab("prefabs/_Effect/AllClearRunTag", go =>
		{
			Add<UISprite>(go).spriteName = "AllClearRunTag";
			Add<effect>(go).DestroyTime = 3f;
			Add<AllClearRunTag>(go);
		});

		// Map chips of TYPE_3: a target on each lane (chips 2 and 3), or an unlock block on each lane (chips 4:
		// blue, on 1P's lane, and 5: red, on 2P's) in front of the barrier of its colour that keeps the lane's target.
		Prefab("prefabs/_Blocks/Block_2", go => ChipTarget(go, 254f - 320f));
		Prefab("prefabs/_Blocks/Block_3", go => ChipTarget(go, 6f - 64f));
		Prefab("prefabs/_Blocks/Block_4", go => UnlockBlock(go, BarrierController.BarrierType.Blue));
		Prefab("prefabs/_Blocks/Block_5", go => UnlockBlock(go, BarrierController.BarrierType.Red));
		for (int stage = 1; stage <= 20; stage++)
		{
			int s = stage;
			Prefab("prefabs/_MapChips/TYPE_3/MapChips_" + stage, go =>
			{
				MapChips chips = Add<MapChips>(go);
				bool barrier = s % 5 == 0;
				chips.mapType = MapChips.MapType.TagMode;
				chips.mapTagType = barrier ? MapChips.MapTagType.DoubleTarget : MapChips.MapTagType.FreeMoveTarget;
				// Both chips in one column: 1P's is chip 0 and 2P's chip 1 on both devices.
				chips.setChipsValue(2, 1 + s % 6, barrier ? 4 : 2);
				chips.setChipsValue(4, 1 + s % 6, barrier ? 5 : 3);
			});
		}
	}

	/// <summary>A page of the tag menu: its texts, its buttons (name, NextTagUI method, caption) and Close; it slides in.</summary>
	static GameObject Page(TagUIPanel.PrefabList type, string[] lines, params (string name, string function, string caption)[] buttons)
	{
		return Prefab("prefabs/Tag " + type, go =>
		{
			TweenPosition slide = Add<TweenPosition>(go);
			slide.from = new Vector3(960f, 0f, 0f);
			slide.duration = 0.2f;
			// CloseTagUI hears Close first: the link goes off and the panel fades; then NextTagUI takes the page away.
			Add<CloseTagUI>(go);
			Add<NextTagUI>(go).type = type;
			Lines(go, lines);
			for (int i = 0; i < buttons.Length; i++)
				MessageButton(buttons[i].name, go, go, buttons[i].function, buttons[i].caption, -60f - 50f * i);
			Button("Button Close", go, go, "Close", 300f, 200f, "Close");
		});
	}

	static void Lines(GameObject parent, string[] ids)
	{
		for (int i = 0; i < ids.Length; i++) MessageLabel("Label " + ids[i], parent, ids[i], true, 0f, 150f - 40f * i);
	}

	/// <summary>A button whose caption the game's MessageHelper fills from the common messages.</summary>
	static void MessageButton(string name, GameObject parent, GameObject target, string function, string id, float y)
	{
		AddMessage(Button(name, parent, target, function, 0f, y, ""), id);
	}

	static GateDestroy.GateSet Gate(GameObject parent, string player, float y)
	{
		return new GateDestroy.GateSet
		{
			Up = Sprite<UISprite>("Gate " + player + " Up", parent, "gate_up", 636f, y + 32f).gameObject,
			Down = Sprite<UISprite>("Gate " + player + " Down", parent, "gate_down", 636f, y - 32f).gameObject,
		};
	}

	/// <summary>A target in the chip, on the lane at the chip's offset y (tag mode gives it its deep box).</summary>
	static void ChipTarget(GameObject go, float y)
	{
		GameObject target = Obj("Target", Prefabs.Chip(go, 128f, 128f), 64f, y, 1f, 64f, 64f);
		Add<UISprite>(target).spriteName = "target";
		Add<Target>(target).RootObj = go;
	}

	static void UnlockBlock(GameObject go, BarrierController.BarrierType type)
	{
		BarrierDestroyObject unlock = Add<BarrierDestroyObject>(Prefabs.HitSprite(Prefabs.Chip(go, 128f, 128f), 128f, 128f));
		unlock.RootObj = go;
		unlock.type = type;
	}
}
