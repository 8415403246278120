using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Tag mode over the Bluetooth link. The test's scene is one device; the test plays the other itself,
/// as a raw TCP peer on the radio stand-in's port speaking "Kind:param" lines.
/// </summary>
public class TagTests : GameTest
{
	static int s_Port = 47900 + Environment.ProcessId % 500 * 20;

	readonly List<string> m_Heard = new List<string>();
	TcpListener m_Room;
	TcpClient m_Peer;
	StreamWriter m_Writer;
	bool m_Lost;

	public TagTests() : base(false)
	{
		Environment.SetEnvironmentVariable("BLUETOOTH_PORT", (++s_Port).ToString());
		// Tag mode is open, and the ranking's name prompt was seen.
		CustomSaveData.save_field = new CustomSaveData.SaveField { tagStage = 1 };
		SaveData.SystemSaveData.RegisterFlag = true;
		CustomSaveData.Save();
		Start();
	}

	static bool TitleShown { get { return App.UI.Menu.gameObject.activeInHierarchy; } }
	static string Sprite(string name) { return Commands.Find(name).GetComponent<UISprite>().spriteName; }

	/// <summary>The other device joins this one's room.</summary>
	void Join()
	{
		m_Peer = new TcpClient();
		m_Peer.Connect(IPAddress.Loopback, s_Port);
		Listen();
	}

	/// <summary>The other device's room, which this one's search finds; Accept takes the guest.</summary>
	void HostRoom()
	{
		m_Room = new TcpListener(IPAddress.Loopback, s_Port);
		m_Room.Start();
	}

	void Accept()
	{
		m_Peer = m_Room.AcceptTcpClient();
		Listen();
	}

	void Listen()
	{
		m_Lost = false;
		m_Writer = new StreamWriter(m_Peer.GetStream()) { AutoFlush = true };
		var reader = new StreamReader(m_Peer.GetStream());
		new Thread(() =>
		{
			try { for (string line; (line = reader.ReadLine()) != null; ) lock (m_Heard) m_Heard.Add(line); }
			catch (Exception) { }
			m_Lost = true;
		}) { IsBackground = true }.Start();
	}

	void Send(string line) { m_Writer.WriteLine(line); }

	bool Heard(string line) { lock (m_Heard) return m_Heard.Any(l => l.StartsWith(line)); }

	int Count(string line) { lock (m_Heard) return m_Heard.Count(l => l.StartsWith(line)); }

	void Forget() { lock (m_Heard) m_Heard.Clear(); }

	/// <summary>Runs frames until the condition holds (10 s of game time, or 3 s of real time on a slow machine), giving the link time to deliver.</summary>
	static void Until(Func<bool> done)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; !done() && (i < 300 || clock.ElapsedMilliseconds < 3000); i++) { Engine.Tick(1f / 30f); Thread.Sleep(1); }
		Assert.True(done());
	}

	/// <summary>Title, tag menu, 1P's room joined by the peer, start: the guest is told GameStart.</summary>
	void StartAsHost()
	{
		Tap("Button Tag");
		Run(1f);
		Tap("Button 1P");
		Run(1f);
		Join();
		Until(() => Screen.Contains("Label TAG_HOST_CONNECTED_00: Connected!"));
		Tap("Button Start");
		Until(() => Heard("GameStart:"));
	}

	/// <summary>Title, tag menu, 2P's page: search for a room.</summary>
	void Search()
	{
		Tap("Button Tag");
		Run(1f);
		Tap("Button 2P");
		Run(1f);
		Tap("Button Search");
	}

	/// <summary>Title, tag menu, 2P's search finds the peer's room; the host's GameStart starts the game.</summary>
	void StartAsGuest()
	{
		HostRoom();
		Search();
		Accept();
		Until(() => Screen.Contains("Label TAG_CLIENT_CONNECTED_01: Waiting for the host to start."));
		Send("GameStart:");
		Until(() => Heard("SynchronismStart:"));
	}

	[Fact]
	public void HostWaitsThirtySecondsForAGuestThenAJoinedGuestStartsWithIt()
	{
		Tap("Button Tag");
		Run(1f);
		Tap("Button Help");
		Run(1f);
		Assert.Contains("Label HELP_TAG_00: Tag mode is played by two players on two devices.", Screen);
		Tap("Button Close");
		Run(1f);
		Assert.Null(Commands.Find("TagMenu(Clone)"));
		Tap("Button Tag");
		Run(1f);
		Tap("Button 1P");
		Run(1f);
		Assert.Contains("Label TAG_HOST_SUB_00: Waiting for a partner...", Screen);
		Run(30f);
		Assert.Contains("Label CONNECT_ERROR_MAIN: Connection Error", Screen);
		Assert.Throws<SocketException>(() => Join());
		Tap("Button Close");
		Run(1f);
		StartAsHost();
		Run(1f);
		Assert.False(TitleShown);
		Assert.Equal(BluetoothManager.BluetoothState.Server, BluetoothManager.State);
		Assert.NotNull(Commands.Find("Human(Tag0)(Clone)"));
		// The guest's stage-start wait is answered once, and again when it repeats.
		for (int i = 0; i < 2; i++)
		{
			Forget();
			Send("StageSyncStart:");
			Until(() => Heard("StageSyncStart:"));
			Run(0.5f);
			Assert.Equal(1, Count("StageSyncStart:"));
		}
	}

	[Fact]
	public void GuestFindsNoRoomThenJoinsOneClosesItAndJoinsAgainToStartWithTheHost()
	{
		Search();
		Until(() => Screen.Contains("Label CONNECT_ERROR_SUB: Could not connect to your partner."));
		Tap("Button Close");
		Run(1f);
		HostRoom();
		Search();
		Accept();
		Until(() => Screen.Contains("Label TAG_CLIENT_CONNECTED_00: Connected!"));
		Tap("Button Close");
		Until(() => m_Lost);
		Assert.Equal(BluetoothManager.BluetoothState.Off, BluetoothManager.State);
		m_Room.Stop();
		Run(1f);
		StartAsGuest();
		Run(1f);
		Assert.False(TitleShown);
		Assert.Equal(BluetoothManager.BluetoothState.Client, BluetoothManager.State);
		Assert.NotNull(Commands.Find("Human(Tag1)(Clone)"));
	}

	/// <summary>The host's countdown waits for the guest's; then twenty stages, each cleared by both, to the result.</summary>
	void PlayAsHostToTheResult()
	{
		Run(3f);
		Assert.False(Game.getIsShotOK());
		Send("SynchronismStart:");
		Until(() => Heard("SynchronismStart:"));
		Until(() => Game.getIsShotOK());
		// The guest's shot is the 2P character's here.
		Send("Shot:BlockHit:100.00");
		Until(() => Sprite("Human(Tag1)(Clone)") == "chara2_lurch01");
		for (int stage = 1; stage <= 20; stage++)
		{
			Until(() => Game.getNowStage() == stage && Game.getIsShotOK());
			if (stage % 5 == 0)
			{
				// 1P breaks its lane's unlock block, chip 0; the guest breaks chip 1 and hits its target.
				Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<BarrierController>().Length);
				Tap("Button Shot");
				Until(() => Heard("BarrierDestroy:0"));
				Send("BarrierDestroy:1");
				Until(() => UnityEngine.Object.FindObjectsOfType<BarrierController>().Length == 0);
				Send("StageClear:");
				Run(1f);
			}
			else
			{
				Send("TargetDestroy:1");
				Until(() => Commands.Find("Gate 2P Up") == null);
			}
			Forget();
			Tap("Button Shot");
			Assert.Null(Commands.Find("Gate 1P Up"));
			Until(() => Heard("Shot:") && Heard("StageClear:"));
			if (stage < 20) Until(() => Heard("StageSyncStart:"));
		}
		Until(() => Heard("Time:"));
		Assert.NotNull(Commands.Find("AllClearRunTag"));
		Until(() => UnityEngine.Object.FindObjectOfType<UIResultClear>() != null);
	}

	[Fact]
	public void HostPlaysTwentyStagesWithTheGuestToItsResultThenRetryAndTitleTakeTheGuestAlong()
	{
		StartAsHost();
		PlayAsHostToTheResult();
		Assert.True(Heard("ServerElapsedTime:"));
		CustomSaveData.Load();
		int best = CustomSaveData.save_field.tagHighScoreTime;
		Assert.True(best > 0);
		Assert.Contains("Label Score: " + string.Format("{0,0:0.0}", best * 0.1f) + "sec", Screen);
		Forget();
		Tap("Panel Rank/Button Retry");
		Until(() => Heard("GameStart:") && Heard("RetryGame:"));
		PlayAsHostToTheResult();
		Tap("Panel Rank/Button Title");
		Until(() => Heard("GoTitle:"));
		Run(3f);
		Assert.True(TitleShown);
	}

	[Fact]
	public void GuestFollowsTheHostsStagesAndTimeToTheAllClearThenRetryAndTitle()
	{
		StartAsGuest();
		Run(3f);
		Assert.False(Game.getIsShotOK());
		Send("SynchronismStart:");
		Until(() => Game.getIsShotOK());
		Send("ServerElapsedTime:1.50");
		Until(() => Screen.Contains("Label Time: 58.5"));
		Send("Shot:300.00");
		Until(() => Sprite("Human(Tag0)(Clone)") == "lurch01");
		// 2P's own target is chip 1; the host's is chip 0.
		Tap("Button Shot");
		Until(() => Heard("TargetDestroy:1") && Heard("StageClear:"));
		Assert.Null(Commands.Find("Gate 2P Up"));
		Send("TargetDestroy:0");
		Until(() => Commands.Find("Gate 1P Up") == null);
		for (int stage = 1; stage <= 20; stage++)
		{
			if (stage > 1)
			{
				Until(() => Heard("StageSyncStart:"));
				Forget();
				Send("StageSyncStart:");
			}
			Until(() => Game.getNowStage() == stage && Game.getIsShotOK());
			if (stage == 5)
			{
				Send("BarrierDestroy:0");
				Until(() => UnityEngine.Object.FindObjectsOfType<BarrierController>().Length == 1);
				// 2P's first shot breaks its unlock block and stops at the barrier behind it; the second is a target hit.
				Tap("Button Shot");
				Until(() => Heard("Shot:"));
				Run(1f);
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<BarrierController>());
				Forget();
				Tap("Button Shot");
				Until(() => Heard("Shot:"));
				Assert.True(Heard("Shot:BlockHit:"));
			}
			Send("StageClear:");
			Until(() => Game.getNowStage() > stage);
		}
		Assert.NotNull(Commands.Find("AllClearRunTag"));
		Send("StageClear:12.3");
		Until(() => UnityEngine.Object.FindObjectOfType<UIResultClear>() != null);
		Assert.Contains("Label Score: 47.7sec", Screen);
		CustomSaveData.Load();
		Assert.Equal(477, CustomSaveData.save_field.tagHighScoreTime);
		// The guest's own retry does nothing in tag mode; the host's retry brings it along.
		Tap("Panel Rank/Button Retry");
		Run(2f);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<UIResultClear>());
		Forget();
		Send("RetryGame:");
		Until(() => Heard("SynchronismStart:"));
		Send("SynchronismStart:");
		Until(() => Game.getIsShotOK());
		Send("ServerElapsedTime:60.00");
		Until(() => App.UI.GameOver.gameObject.activeSelf);
		Send("GoTitle:");
		Until(() => TitleShown);
	}

	[Fact]
	public void ALostLinkTimesOutTheStartSyncToTheTitleAndOpensThePauseMenuInPlay()
	{
		StartAsHost();
		m_Peer.Close();
		Until(() => Screen.Contains("Label TIMEOUT_MESSAGE: The connection timed out."));
		Tap("TimeOutUIPanel(Clone)/Button OK");
		Run(3f);
		Assert.True(TitleShown);
		Assert.Null(Commands.Find("TimeOutUIPanel(Clone)"));
		StartAsHost();
		Send("SynchronismStart:");
		Until(() => Game.getIsShotOK());
		m_Peer.Close();
		Until(() => App.UI.PauseMenu.gameObject.activeSelf);
		Assert.Null(Commands.Find("TimeOutUIPanel(Clone)"));
		Tap("Panel Button/Button Title");
		Run(3f);
		Assert.True(TitleShown);
	}

	public override void Dispose()
	{
		Singleton<BluetoothManager>.GetInstance().TurnOffBluetoothThread();
		if (m_Peer != null) m_Peer.Close();
		if (m_Room != null) m_Room.Stop();
		Environment.SetEnvironmentVariable("BLUETOOTH_PORT", null);
		// What this test's save and targets leave in the game's statics.
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		SaveData.SystemSaveData = new SaveData.SystemSaveField();
		typeof(Target).GetField("targetCreateCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		base.Dispose();
	}
}
