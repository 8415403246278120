using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Online ranking against the ranking server stand-in, started as the host starts it.</summary>
public class RankingTests : GameTest
{
	/// <summary>
	/// No scene yet: each test prepares the save data first, then builds it with Start or Register.
	/// </summary>
	public RankingTests() : base(false)
	{
		RankingUI.StartServer();
		// The save data are static: a fresh run starts from the defaults.
		SaveData.SystemSaveData = new SaveData.SystemSaveField();
		CustomSaveData.save_field = new CustomSaveData.SaveField();
	}

	[Fact]
	public void AllClearsSendTheirScoresAndATagResultIsNeverSent()
	{
		Register("Ace");
		AllClear("Button Normal");
		// The normal all-clear sends mode 0 with 600; the hard clear sends mode 1 with the stored
		// hard best.
		Assert.Contains("RankingServer: ranking 0 Ace 600, best 600", Output);
		// The error values that a slot with no time is sent with stay as they were.
		Assert.Equal(new[] { -1, -1 }, RankingController.ERROR_SCORE);
		Tap("Panel Rank/Button Title");
		Run(3f);
		AllClear("Button Hard");
		Assert.Contains("RankingServer: ranking 1 Ace " + CustomSaveData.save_field.hardHighScoreTime + ",", Output);

		// A result made by hand with the drawing message type; afterwards the server has still
		// printed only the two earlier lines.
		App.UI.CreateBestResult("12.3sec", "Laser Legend", (int)RankingController.MESSAGE_TYPE.RANKING_DRAWING, false, "12.3");
		Answered();
		Assert.Equal(2, Regex.Matches(Output, "RankingServer:").Count);
	}

	[Fact]
	public void TheTitlesRankingButtonShowsTheWeeklyListAndTheToggleRefetches()
	{
		SaveData.SystemSaveData.UserName = "Me";
		SaveData.SystemSaveData.SetCurrentRankingPoint(523, 0);
		// A normal clear with less than 30 s left: hard mode stays locked, and its ranking title secret.
		CustomSaveData.save_field.highScoreTime = 523;
		// Saved before Start, so the built scene reads 52.3 s as the best.
		CustomSaveData.Save();
		Start();
		// Three players in mode 0 and one in mode 1; the weekly list puts Me's 523 between Bob's
		// 600 and Dan's 450.
		App.Ranking.sendData2("alice", 0, 700, "Alice", "-1");
		App.Ranking.sendData2("bob", 0, 600, "Bob", "-1");
		App.Ranking.sendData2("dan", 0, 450, "Dan", "-1");
		App.Ranking.sendData2("eve", 1, 300, "Eve", "-1");
		Answered();

		Tap("Button Ranking");
		Run(0.6f);
		Answered();
		Assert.NotNull(Commands.Find("Button Weekly/Sprite On"));
		Assert.Equal(new[] { "Alice", "Bob", "[FFFF00]Me[-]", "Dan" }, new[] { Text("Item_00/Label Name"), Text("Item_01/Label Name"), Text("Item_02/Label Name"), Text("Item_03/Label Name") });
		Assert.Equal("[FFFF00]52.3sec[-]", Text("Item_02/Label Score"));
		Assert.NotNull(Commands.Find("Item_00/Rank/Sprite Rank1"));
		Assert.Equal("4th", Text("Item_03/Rank/Label Rank"));
		Assert.Null(Commands.Find("Item_04"));
		Assert.Equal("[FFFF00]3th[-]", Text("Label MyRank"));
		Assert.Equal("[FFFF00]52.3sec[-]", Text("Label MyHighScore"));

		Tap("Button Top");
		Assert.NotNull(Commands.Find("Button Top/Sprite On"));
		Assert.Null(Commands.Find("Button Weekly/Sprite On"));
		Tap("Button MyRanking");
		Assert.NotNull(Commands.Find("Button MyRanking/Sprite On"));
		Assert.Equal("[FFFF00]Me[-]", Text("Item_02/Label Name"));

		// Mode switches to mode 1, whose title stays secret while hard is locked; Eve's 300 shows
		// as 30.0sec and the view is back on Weekly.
		Tap("Button Mode");
		Answered();
		Assert.Equal("Ranking Secret", Text("Panel Ranking/Label Title"));
		Assert.NotNull(Commands.Find("Button Weekly/Sprite On"));
		Assert.Equal("Eve", Text("Item_00/Label Name"));
		Assert.Equal("30.0sec", Text("Item_00/Label Score"));
		Assert.Null(Commands.Find("Item_01"));

		Tap("Panel Ranking/Button Close");
		Run(2f);
		Assert.Null(Commands.Find("Panel Ranking"));
		Assert.NotNull(Commands.Find("Button Normal"));
	}

	[Fact]
	public void ANameOfLettersAndDigitsIsSavedAndThePendingScoreSent()
	{
		Start();
		AllClear("Button Normal");
		Tap("Panel Rank/Button Retry");
		// An empty name and one with a space are both refused with the alert, and nothing is saved
		// or sent.
		foreach (string bad in new[] { "", "Ace 1" })
		{
			Commands.Type(bad);
			Tap("Button OK");
			Assert.NotNull(Commands.Find("Panel NameAlert"));
			Tap("Button AlertOK");
		}
		Assert.Null(SaveData.SystemSaveData.UserName);
		Assert.DoesNotContain("RankingServer:", Output);

		Commands.Type("Ace1");
		Tap("Button OK");
		// Accepting Ace1 saves it and sends the score held since the clear.
		Answered();
		Assert.Contains("RankingServer: ranking 0 Ace1 600", Output);
		Restart();
		Assert.Equal("Ace1", SaveData.SystemSaveData.UserName);
	}

	[Fact]
	public void CancellingTheNameEntryGoesOnWithoutAName()
	{
		Start();
		AllClear("Button Normal");
		Tap("Panel Rank/Button Title");
		// Cancelling the name entry that Title opened goes to the title with no name saved and no
		// score sent.
		Tap("Button Cancel");
		Run(3f);
		Assert.NotNull(Commands.Find("Button Normal"));
		Assert.Null(Commands.Find("Panel RegisterRanking"));
		Assert.Null(SaveData.SystemSaveData.UserName);
		Assert.DoesNotContain("RankingServer:", Output);
	}

	[Fact]
	public void AnUnreachableServerShowsTheNetworkErrorAndNothingIsStored()
	{
		// The send to this address fails, so the game shows Network Error and slot 0 stays unsent.
		Environment.SetEnvironmentVariable("RANKING_URL", "http://127.0.0.1:1/");
		RankingUI.StartServer();
		Environment.SetEnvironmentVariable("RANKING_URL", null);
		Register("Ace");
		AllClear("Button Normal");
		Assert.Contains("Native.ShowMessage Network Error", Output);
		Assert.False(App.Ranking.IsSendSuccess[0]);
	}

	[Fact]
	public void AFailedWeeklyRequestStillShowsTheTopListAndEndsTheLoading()
	{
		// Port 0 makes the system choose a free port; the probe is stopped so HttpListener can
		// take it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// The first request gets one row and the second a 503; an HttpListenerException ends the
		// thread without failing the test.
		new Thread(() =>
		{
			// The total term answers with one row; the weekly term fails.
			try {
			HttpListenerContext total = server.GetContext();
			byte[] body = Encoding.UTF8.GetBytes("{\"status\":true,\"rankingData\":{\"rankingData\":{\"1\":{\"userName\":\"Alice\",\"score\":700,\"data\":\"-1\"}}}}");
			total.Response.OutputStream.Write(body, 0, body.Length);
			total.Response.Close();
			HttpListenerContext weekly = server.GetContext();
			weekly.Response.StatusCode = 503;
			weekly.Response.Close();
			} catch (HttpListenerException) { }
		}) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("RANKING_URL", url);
		RankingUI.StartServer();
		Environment.SetEnvironmentVariable("RANKING_URL", null);
		Start();
		Tap("Button Ranking");
		Run(0.6f);
		Answered();
		server.Close();
		// Although the weekly term failed, loading stopped and the Top list shows Alice.
		Assert.Contains("Native.loadingStop", Output);
		Tap("Button Top");
		Assert.Equal("Alice", Text("Item_00/Label Name"));
	}

	/// <summary>A name saved in an earlier run, then the game starts.</summary>
	void Register(string name)
	{
		SaveData.SystemSaveData.UserName = name;
		SaveData.Save();
		Start();
	}

	/// <summary>From the title to the all-clear result (each stage clears with one shot) and its ranking send.</summary>
	void AllClear(string mode)
	{
		Tap(mode);
		Run(3f);
		for (int i = 0; i < 30; i++) { Tap("Button Shot"); Run(4f); }
		Run(3f);
		Answered();
	}

	/// <summary>Runs frames in real time until every ranking request has been answered for a few frames.</summary>
	void Answered()
	{
		// Each pass ticks one frame and sleeps 5 ms so server threads can reply; two starts
		// against one stop put quiet back to 0. It ends after 10 quiet passes or 600 passes.
		for (int quiet = 0, i = 0; quiet < 10 && i < 600; i++)
		{
			Engine.Tick(1f / 30f);
			Thread.Sleep(5);
			quiet = Regex.Matches(Output, "Native.loadingStart").Count > Regex.Matches(Output, "Native.loadingStop").Count ? 0 : quiet + 1;
		}
	}

	static string Text(string path) { return Commands.Find(path).GetComponent<UILabel>().text; }
}
