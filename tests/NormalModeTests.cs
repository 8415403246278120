/*
 * Plays normal mode through the built scene: the play counts reported at start, a full
 * thirty-stage clear checked down to its result labels and saved record, a shot stopped by a
 * block, and the rank names. Restart reads the same save file again, and Output keeps every run's
 * lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title, normal mode from the first shot to the all-clear result, and a shot that a block stops.</summary>
public class NormalModeTests : GameTest
{
	/// <summary>From the title's normal button through the countdown to play.</summary>
	void StartNormal()
	{
		Tap("Button Normal");
		Run(3f);
		Assert.True(Game.getIsShotOK());
	}

	[Fact]
	public void StartReportsEarlierPlayCountsOnceAndZeroesThem()
	{
		Assert.Contains("Label Title", Screen);
		Assert.DoesNotContain("/Play/", Output);
		StartNormal();
		Restart();
		// The earlier run's one normal play is reported as N1H0 at the next start and the stored
		// count goes back to 0, so a third run reports nothing new.
		Assert.Contains("Native.TrackPageView /Play/N1H0", Output);
		Assert.Equal(0, CustomSaveData.save_field.gameCount[0]);
		Restart();
		Assert.Single(Output.Split('\n'), l => l.Contains("/Play/"));
	}

	[Fact]
	public void NormalModeClearsThirtyStagesToTheResult()
	{
		StartNormal();
		Assert.Contains("Sound: play SIREN_02", Output);
		Tap("Button Shot");
		Run(0.2f);
		Assert.NotNull(Commands.Find("TargetBlast"));
		Assert.NotNull(Commands.Find("BonusBack"));
		Run(1f);
		Assert.NotNull(Commands.Find("BridgeController/Bridge_13"));
		Run(2.5f);
		// 3.7 s after the shot stage 1 is cleared, the next light is on and Stage_1_1 is gone.
		Assert.Contains("StageLights_1 [game_stage_clear]", Screen);
		Assert.Contains("StageLights_2 [game_stage_on]", Screen);
		Assert.Null(Commands.Find("Stage_1_1"));
		for (int stage = 2; stage <= 30; stage++) { Tap("Button Shot"); Run(4f); }
		Assert.NotNull(Commands.Find("AllClearRun"));
		Assert.NotNull(Commands.Find("ModeRelease(Hard)"));
		Run(4f);
		UIResultClear result = Object.FindObjectOfType<UIResultClear>();
		string score = Commands.Find("Panel Middle/Label Score").GetComponent<UILabel>().text;
		Assert.EndsWith("sec", score);
		float seconds = float.Parse(score.Replace("sec", ""), System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(seconds, 30f, 60f);
		// Rank and best score work in tenths of a second: 52.3sec gives 523.
		Assert.Equal(Game.getRankingNormalClass((int)(seconds * 10)), Commands.Find("Label Rank").GetComponent<UILabel>().text);
		Assert.True(Commands.Find("Sprite NewRecord").activeSelf);
		Assert.Equal("Best:" + (seconds).ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + "sec", result.m_BestScore.text);
		Restart();
		// Rounded, since the parsed float times 10 can land just under the whole number that was
		// saved.
		Assert.Equal((int)System.Math.Round(seconds * 10), CustomSaveData.save_field.highScoreTime);
		Assert.Equal(2, CustomSaveData.save_field.hardStage);
	}

	[Fact]
	public void ABlockInTheLaserRowStopsTheShotAndTheStageGivesNoBonus()
	{
		StartNormal();
		// A block that the animation would have moved into the laser's row (row 3, column 3).
		GameObject block = (GameObject)Object.Instantiate(Resources.Load("prefabs/_Blocks/Block_1"));
		block.transform.parent = Game.GetMapChipComp().transform;
		block.transform.localPosition = new Vector3(0f, 192f, 0f);
		block.transform.localScale = Vector3.one;
		Tap("Button Shot");
		Assert.Contains("Sound: play SHOT_02", Output);
		// The trail ending at x 0 shows the shot stopped at the block instead of crossing the row.
		Assert.Equal(0f, Commands.Find("Trail").GetComponent<TrailShot>().End_Pos.x);
		Assert.Equal(1, Game.getShotCountOnStage());
		Run(0.8f);
		// Shooting is allowed again between 0.8 and 0.9 s after the stopped shot.
		Assert.False(Game.getIsShotOK());
		Run(0.1f);
		Assert.True(Game.getIsShotOK());
		Object.Destroy(block);
		// The 0.1 s lets the destroy take effect before the second, clearing shot.
		Run(0.1f);
		Tap("Button Shot");
		Assert.Contains("/Stage-N/01/2", Output);
		float elapsed = Game.getElapsedTime();
		Run(3f);
		Assert.Null(Commands.Find("BonusBack"));
		Assert.DoesNotContain("BonusEF2", Screen);
		// The elapsed time does not move over the 3 s of clearing, and a stage that took two shots
		// shows no bonus.
		Assert.Equal(elapsed, Game.getElapsedTime(), 3);
	}

	[Fact]
	public void TheRankClassFollowsTheWholeSecondsLeftAndTheStageType()
	{
		Assert.Equal("Trainee", Game.getRankingClass(0));
		Assert.Equal("Marshal", Game.getRankingClass(305));
		Assert.Equal("Laser Legend", Game.getRankingClass(511));
		// Stage types 2 and 3 prefix the class names with Hard and Tag.
		Game.p_StageType = 2;
		Assert.Equal("Hard Trainee", Game.getRankingClass(29));
		Game.p_StageType = 3;
		Assert.Equal("Tag Laser Legend", Game.getRankingClass(600));
	}
}
