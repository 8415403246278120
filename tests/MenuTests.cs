/*
 * Plays whole rounds from the built title with taps and the simulated clock, checking the menus
 * that lead out of play and the unlocks that persist across Restart. StartFrom and ClearAllStages
 * are the shared steps: a mode tap with its 3 s countdown, then thirty one-shot stages ending on
 * the result. Output is kept across Restart, so checks on it count lines from every run of one
 * test.
 */
using UnityEngine;
using Xunit;

/// <summary>Game over, the pause menu, hard mode and the unlocks, the title's wheel.</summary>
public class MenuTests : GameTest
{
	void StartFrom(string button)
	{
		Tap(button);
		Run(3f);
		Assert.True(Game.getIsShotOK());
	}

	/// <summary>
	/// Reads the start colour of the time label's colour tween, which changes as the remaining time
	/// falls.
	/// </summary>
	static Color TimeColor { get { return Commands.Find("Label Time").GetComponent<TweenColor>().from; } }
	/// <summary>
	/// activeInHierarchy rather than activeSelf, so the title counts as hidden when any parent of
	/// the menu is inactive.
	/// </summary>
	static bool TitleShown { get { return App.UI.Menu.gameObject.activeInHierarchy; } }

	/// <summary>Plays every stage with one shot each, up to the result screen.</summary>
	static void ClearAllStages()
	{
		// One shot and 4 s per stage; the extra 4 s lets the all-clear reach the result screen.
		for (int stage = 1; stage <= 30; stage++) { Tap("Button Shot"); Run(4f); }
		Run(4f);
		Assert.NotNull(Object.FindObjectOfType<UIResultClear>());
	}

	[Fact]
	public void TimeRunsOutToGameOverThenRetryAndTitle()
	{
		StartFrom("Button Normal");
		// The samples at 49, 51 and 56 s of play, 11, 9 and 4 s before the 60 s limit, each give a
		// different colour; at 60.5 s the label reads 0.
		Run(49f);
		Assert.Equal(new Color(0.75f, 0.9f, 0.8f, 1f), TimeColor);
		Run(2f);
		Assert.Equal(new Color(0.8f, 0.8f, 0.2f, 1f), TimeColor);
		Run(5f);
		Assert.Equal(new Color(1f, 0.2f, 0.2f, 1f), TimeColor);
		Run(4.5f);
		Assert.Equal("0", Commands.Find("Label Time").GetComponent<UILabel>().text);
		Assert.NotNull(Commands.Find("GameOverBlasts"));
		// While the game-over blasts play the panel is still inactive; it appears within the next
		// 3 s.
		Assert.False(App.UI.GameOver.gameObject.activeSelf);
		Run(3f);
		Assert.Contains("Label GameOver: Game Over", Screen);
		Tap("Panel GameOver/Panel Button/Button Retry");
		Run(1.5f);
		Assert.Equal("Stage_1_1", Game.GetMapChipComp().transform.parent.name);
		Assert.Contains("Label Time: 60.0", Screen);
		// 65 s lets the retried round time out again, bringing back the game-over panel and its
		// Title button.
		Run(65f);
		Tap("Panel GameOver/Panel Button/Button Title");
		Run(3f);
		Assert.True(TitleShown);
		Assert.Null(Commands.Find("GameContainer"));
		Assert.DoesNotContain("Label Time", Screen);
	}

	[Fact]
	public void PauseStopsTheGameUntilClosedAndOffersHowToRetryAndTitle()
	{
		StartFrom("Button Normal");
		Tap("Button Menu");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Sound: pause NORMAL_GAME", Output);
		Assert.True(App.UI.PauseMenu.gameObject.activeSelf);
		string time = Commands.Find("Label Time").GetComponent<UILabel>().text;
		// A second press while paused (the button's collider is off, so it is sent straight) does nothing.
		Commands.Find("Button Menu").SendMessage("OnClick");
		// Two seconds pass while paused, yet the time label is unchanged and the pause sound was
		// played only once.
		Run(2f);
		Assert.Equal(time, Commands.Find("Label Time").GetComponent<UILabel>().text);
		Assert.Single(Output.Split('\n'), l => l == "Sound: pause NORMAL_GAME");
		Tap("HowTo");
		Assert.True(App.UI.HowTo.gameObject.activeSelf);
		Tap("Panel HowTo/Button Close");
		Assert.False(App.UI.HowTo.gameObject.activeSelf);
		Tap("Panel Front/Button Close");
		Assert.Equal(1f, Time.timeScale);
		Run(1f);
		Assert.NotEqual(time, Commands.Find("Label Time").GetComponent<UILabel>().text);
		Tap("Button Menu");
		Tap("Panel Button/Button Retry");
		Run(1.5f);
		Assert.False(App.UI.PauseMenu.gameObject.activeSelf);
		Assert.Contains("Label Time: 60.0", Screen);
		Run(3f);
		Tap("Button Menu");
		Tap("Panel Button/Button Title");
		Run(3f);
		Assert.True(TitleShown);
		Assert.Null(Commands.Find("GameContainer"));
	}

	[Fact]
	public void HardIsLockedBehindItsPopupUntilANormalClearUnlocksIt()
	{
		Tap("Button Hard");
		Assert.NotNull(Commands.Find("PopUp Hard(Clone)"));
		// A second after this tap the title is still showing, so no game started, and 2.5 s after
		// it the popup is gone.
		Tap("Button Normal");
		Run(1f);
		Assert.True(TitleShown);
		Run(1.5f);
		Assert.Null(Commands.Find("PopUp Hard(Clone)"));
		StartFrom("Button Normal");
		ClearAllStages();
		// The normal clear sets hardStage to 2; the next run shows the New mark and the run after
		// that hides it.
		Restart();
		Assert.True(Commands.Find("Button Hard/Sprite New").GetComponent<UISprite>().enabled);
		Assert.Equal(2, CustomSaveData.save_field.hardStage);
		Restart();
		Assert.False(Commands.Find("Button Hard/Sprite New").GetComponent<UISprite>().enabled);
		StartFrom("Button Hard");
		Assert.Contains("Sound: play HARD_GAME", Output);
		Assert.Equal("Stage_2_1", Game.GetMapChipComp().transform.parent.name);
		ClearAllStages();
		Assert.Equal(1, CustomSaveData.save_field.tagStage);
		Restart();
		// The first tag tap after the hard clear shows the thanks popup with the tag menu and
		// stores END, so after Restart only the tag menu opens.
		Tap("Button Tag");
		Assert.NotNull(Commands.Find("ThanksTagPlay(Clone)"));
		Assert.NotNull(Commands.Find("TagMenu(Clone)"));
		Assert.Equal(ThanksUIState.END, CustomSaveData.save_field.thanksTagPlay);
		Restart();
		Tap("Button Tag");
		Assert.Null(Commands.Find("ThanksTagPlay(Clone)"));
		Assert.NotNull(Commands.Find("TagMenu(Clone)"));
	}

	[Fact]
	public void TheWheelTurnsAThirdAndStartsOrRefusesTheFrontMode()
	{
		Run(0.1f);
		// ToUp turns the wheel so Hard is in front and Normal has no (Active) child; Hard is still
		// locked, so tapping it gives the popup.
		Tap("ToUp");
		Run(1f);
		Assert.True(Commands.Find("Wheel Hard/(Active)").activeSelf);
		Assert.False(Commands.Find("Wheel Normal/(Active)") != null);
		Tap("Wheel Hard/(Active)");
		Assert.NotNull(Commands.Find("PopUp Hard(Clone)"));
		Run(2.5f);
		Tap("ToDown");
		Run(1f);
		Assert.True(Commands.Find("Wheel Normal/(Active)").activeSelf);
		Tap("Wheel Normal/(Active)");
		Run(3f);
		Assert.False(TitleShown);
		Assert.Equal(1, Game.p_StageType);
		Assert.True(Game.getIsShotOK());
	}

	[Fact]
	public void RecordsUnlocksAndOnceOnlyMarkersSurviveARestart()
	{
		StartFrom("Button Normal");
		ClearAllStages();
		int best = CustomSaveData.save_field.highScoreTime;
		Restart();
		Assert.Equal(best, CustomSaveData.save_field.highScoreTime);
		Assert.Equal(2, CustomSaveData.save_field.hardStage);
		Assert.True(CustomSaveData.save_field.reviewFlag);
		StartFrom("Button Normal");
		ClearAllStages();
		// Output holds both runs, so a single goReview line means the second clear asked for no
		// review once the marker was stored.
		Assert.Single(Output.Split('\n'), l => l.StartsWith("Native.goReview"));
	}

	[Fact]
	public void TheResultAsksForANameOnceThenRetryAndTitleGoOn()
	{
		StartFrom("Button Normal");
		ClearAllStages();
		// With no saved name, Retry from the result opens the name entry first; Cancel then lets
		// the retry go on to stage 1_1.
		Tap("Panel Rank/Button Retry");
		Assert.True(App.UI.RegisterRanking.gameObject.activeSelf);
		Tap("Panel RegisterRanking/Button Cancel");
		Run(1.5f);
		Assert.Null(Object.FindObjectOfType<UIResultClear>());
		Assert.Equal("Stage_1_1", Game.GetMapChipComp().transform.parent.name);
		Run(3f);
		ClearAllStages();
		Tap("Panel Rank/Button Title");
		// After that first asking, Title goes on without the name entry.
		Assert.False(App.UI.RegisterRanking.gameObject.activeSelf);
		Run(3f);
		Assert.True(TitleShown);
		Assert.Null(Object.FindObjectOfType<UIResultClear>());
	}
}
