// The prefabs that the game's scripts load by path, laid out as blank placeholders: only the components,
// fields and names that the scripts fetch. Stages use placeholder map layouts.
using UnityEngine;
using static Layout;

public static class Prefabs
{
	/// <summary>Effects that gameBase plays by name under prefabs/_Effect/, with how long each lives.</summary>
	static readonly (string name, float life)[] Effects =
	{
		("ShotHit", 0.3f), ("BonusBack", 1f), ("BonusEF2", 1f), ("CountDown3", 0.5f), ("CountDown2", 0.5f),
		("CountDown1", 0.5f), ("CountDown0", 0.5f), ("AllClearRun", 3f), ("ModeRelease(Hard)", 3f), ("ModeRelease(Tag)", 3f),
		("BlockBlast3", 0.5f), ("BlockBlast4", 0.5f), ("TargetBlast", 0.5f), ("BarrierRedBlast", 0.5f), ("BarrierBlueBlast", 0.5f),
		("BonusBackTag", 1f),
	};

	public static void Build()
	{
		Prefab("prefabs/Container", go => { });
		Prefab("prefabs/Human", go =>
		{
			Add<UISprite>(go);
			// The laser leaves the gun 48 units right of the body, at a depth inside the blocks' colliders.
			Add<Human>(go).ShotPosObj = Obj("ShotPos", go, 0.375f, 0f, 20f);
		});
		Prefab("prefabs/FloorSet", go =>
		{
			UISprite gate = Sprite<UISprite>("Gate", go, "gate");
			TweenAlpha fade = Add<TweenAlpha>(gate.gameObject);
			fade.from = 1f; fade.to = 0f; fade.duration = 0.3f; fade.enabled = false;
			Add<FloorControll>(go).GateSprite = fade;
		});
		// The target's collider is flat (gameBase gives it no depth), so the laser passes it: blocks alone stop a shot.
		Prefab("prefabs/Target", go => { Add<UISprite>(go).spriteName = "target"; Add<BoxCollider>(go); Add<Target>(go); });
		Prefab("prefabs/TrailShot", go => { Add<UISprite>(go).spriteName = "laser"; Add<TrailShot>(go); });
		Prefab("prefabs/BridgeController", go => Add<BridgeController>(go));
		Prefab("prefabs/Bridge", go => { Add<UISprite>(go).spriteName = "bridge"; Add<Bridge>(go); });
		Prefab("prefabs/BridgeInit", go => { Add<UISprite>(go).spriteName = "BridgeInit"; Add<effect>(go).DestroyTime = 0.3f; });
		Prefab("prefabs/StageLights", go => Add<UISprite>(go).spriteName = "game_stage_off");
		foreach (var e in Effects)
			Prefab("prefabs/_Effect/" + e.name, go => { Add<UISprite>(go).spriteName = e.name; Add<effect>(go).DestroyTime = e.life; });
		Prefab("prefabs/_Effect/GameOverBlasts", go =>
		{
			Add<UISprite>(go).spriteName = "GameOverBlasts";
			Add<effect>(go).DestroyTime = 3f;
			Add<RandomBlasts>(go).m_effect_name = "BlockBlast3";
		});
		Prefab("prefabs/_Blocks/Block_1", go => Block(go, 128f, 128f));
		for (int type = 1; type <= 2; type++)
			for (int stage = 1; stage <= 30; stage++)
			{
				int s = stage;
				Prefab("prefabs/_MapChips/TYPE_" + type + "/MapChips_" + stage, go => MapChips(go, s));
			}
	}

	/// <summary>A block: a chip whose sprite the laser hits, with its BlockParams.</summary>
	public static void Block(GameObject go, float width, float height)
	{
		GameObject sprite = HitSprite(Chip(go, width, height), width, height);
		sprite.GetComponent<UISprite>().spriteName = "block";
		Add<BlockParams>(sprite).RootObj = go;
	}

	/// <summary>A map chip's BlockControll and its moving part with the Animation; returns the moving part.</summary>
	public static GameObject Chip(GameObject go, float width, float height)
	{
		BlockControll bc = Add<BlockControll>(go);
		bc.Width = width; bc.Height = height; bc.MoveSpeed = 1f;
		bc.moveBlock = Obj("Move", go);
		Add<Animation>(bc.moveBlock).clip = new AnimationClip { name = go.name + "_move" };
		return bc.moveBlock;
	}

	/// <summary>A sprite the laser hits, with the box that BlockControll.AddCollider makes: from its top-left corner, 100 deep.</summary>
	public static GameObject HitSprite(GameObject move, float width, float height)
	{
		GameObject sprite = Obj("Sprite", move, 0f, 0f, 0f, width, height);
		Add<UISprite>(sprite);
		BoxCollider box = Add<BoxCollider>(sprite);
		box.center = new Vector3(0.5f, -0.5f, 50f);
		box.size = new Vector3(1f, 1f, 100f);
		return sprite;
	}

	/// <summary>A placeholder layout: two blocks in rows 1-2 and 4-5, above and below the laser's row (row 3).</summary>
	static void MapChips(GameObject go, int stage)
	{
		MapChips chips = Add<MapChips>(go);
		chips.setChipsValue(2, stage % 7, 1);
		chips.setChipsValue(stage % 2 == 0 ? 4 : 5, (stage * 3) % 7, 1);
	}
}
