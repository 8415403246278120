/*
 * Drives single game classes directly: a Human's sprite frames and laser ray cast, message labels
 * that wait for a UIManager, and the save data's round trip through the prefs file. Each test
 * makes its own objects, advances the simulated clock with Engine.Tick or Engine.Run, and checks
 * what the game left behind.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's own code running on the engine stand-in, on objects made in the test (no scene).</summary>
public class FoundationTests : GameTest
{
	/// <summary>
	/// build: false skips GameTest.Start, so no scene is built and the game's static save fields
	/// are not renewed here; Engine.Reset runs before any test object is made.
	/// </summary>
	public FoundationTests() : base(build: false) { Engine.Reset(); }

	[Fact]
	public void HumanStepsThroughItsFramesByITweenAndStopsWhenTimeStands()
	{
		var go = new GameObject("Human");
		UISprite sprite = go.AddComponent<UISprite>();
		Human human = go.AddComponent<Human>();
		human.AnimationChange(Human.CHARA_ANIMATION.RUN);
		string frames = sprite.spriteName;
		// Each 0.05 s tick moves one frame, so the names read run02 to run05 and then wrap to
		// run01 after the fifth tick.
		for (int i = 0; i < 5; i++) { Engine.Tick(0.05f); frames += " " + sprite.spriteName; }
		Assert.Equal("run01 run02 run03 run04 run05 run01", frames);
		// With timeScale 0 a whole second of frames passes no scaled time, so the animation stays
		// on run01.
		Time.timeScale = 0f;
		Engine.Run(1f);
		Assert.Equal("run01", sprite.spriteName);
		Time.timeScale = 1f;
		human.AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);
		Engine.Run(1f);
		Assert.Equal("gun03", sprite.spriteName);
	}

	[Fact]
	public void TheLaserReportsTheNearestLiveBlock()
	{
		var go = new GameObject("Human");
		go.AddComponent<UISprite>();
		Human human = go.AddComponent<Human>();
		human.ShotPosObj = new GameObject("ShotPos");
		human.ShotPosObj.transform.localPosition = new Vector3(-400f, 100f, 10f);
		GameObject near = Block(0f), far = Block(256f);
		Assert.True(human.LaserShotRayCast());
		Assert.Equal(0f, human.get_hit_pos_x());
		// The tick lets the destroy take effect before the next cast, which then reports the block
		// at 256.
		Object.Destroy(near);
		Engine.Tick(0.03f);
		Assert.True(human.LaserShotRayCast());
		Assert.Equal(256f, human.get_hit_pos_x());
		Object.Destroy(far);
		Engine.Tick(0.03f);
		Assert.False(human.LaserShotRayCast());
	}

	/// <summary>
	/// Both blocks share the row at y 128 and differ only in x, so the cast must choose between
	/// them by distance.
	/// </summary>
	static GameObject Block(float x)
	{
		var go = new GameObject("Block");
		go.transform.localPosition = new Vector3(x, 128f, 0f);
		Prefabs.Block(go, 128f, 128f);
		return go;
	}

	[Fact]
	public void MessageLabelsStartedBeforeTheUIManagerAreFilledOnceItExists()
	{
		UILabel common = Layout.MessageLabel("Common", null, "RANKING");
		UILabel game = Layout.MessageLabel("Game", null, "SECONDS", false);
		Engine.Run(0.5f);
		Assert.Equal("", common.text + game.text);
		new GameObject("UIManager").AddComponent<UIManager>();
		Engine.Run(0.5f);
		Assert.Equal("Ranking sec", common.text + " " + game.text);
	}

	[Fact]
	public void SaveDataRoundTripsThroughThePrefsFileAndDefaultsStayWithoutIt()
	{
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		// GameTest gave this test a new prefs path, so this Load finds no saved data and leaves
		// the defaults 0 and -1.
		CustomSaveData.Load();
		Assert.Equal(0, CustomSaveData.save_field.highScoreTime);
		Assert.Equal(-1, CustomSaveData.save_field.gameCount[0]);
		CustomSaveData.save_field.highScoreTime = 523;
		CustomSaveData.save_field.hardStage = 1;
		CustomSaveData.save_field.tagStage = 2;
		CustomSaveData.Save();
		// Reload and a new SaveField make the asserted values come from the file on disk, not from
		// memory.
		PlayerPrefs.Reload();
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		CustomSaveData.Load();
		Assert.Equal(523, CustomSaveData.save_field.highScoreTime);
		Assert.Equal(1, CustomSaveData.save_field.hardStage);
		Assert.Equal(2, CustomSaveData.save_field.tagStage);
	}
}
