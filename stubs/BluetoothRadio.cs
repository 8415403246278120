// Stand-in for the phone's Bluetooth radio (a device) and its plug-in: hosting a room listens on 127.0.0.1 at the
// port from BLUETOOTH_PORT (default 47800), searching connects to it, and a message is one text line. What arrives
// (connected, a message, lost, refused) is queued by the radio's threads and handed out on the main thread by Poll.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class BluetoothRadio
{
	public enum Event { Connected, Message, Lost, Refused }

	static readonly object s_Lock = new object();
	static readonly ConcurrentQueue<(int link, Event e, string text)> s_Queue = new ConcurrentQueue<(int, Event, string)>();
	static TcpListener s_Listener;
	static TcpClient s_Client;
	static StreamWriter s_Writer;
	// Counts the links: what an old link still reports after Off is dropped.
	static int s_Link;

	public static int Port
	{
		get
		{
			string port = Environment.GetEnvironmentVariable("BLUETOOTH_PORT");
			return string.IsNullOrEmpty(port) ? 47800 : int.Parse(port);
		}
	}

	/// <summary>The plug-in's native log: prints one line.</summary>
	public static void Log(string message) { Console.WriteLine("Bluetooth.Log " + message); }

	/// <summary>Switches the radio on (it always is): prints one line.</summary>
	public static void Enable() { Console.WriteLine("Bluetooth.Enable"); }

	/// <summary>Hosts a room: the first guest to connect is the partner.</summary>
	public static void Host()
	{
		int link = Off();
		TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
		try { listener.Start(); }
		catch (SocketException e) { s_Queue.Enqueue((link, Event.Refused, e.Message)); return; }
		lock (s_Lock) s_Listener = listener;
		Task.Run(async () =>
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			listener.Stop();
			Open(client, link);
		});
	}

	/// <summary>Searches for a room and joins it.</summary>
	public static void Search()
	{
		int link = Off();
		Task.Run(async () =>
		{
			TcpClient client = new TcpClient();
			try { await client.ConnectAsync(IPAddress.Loopback, Port); }
			catch (SocketException e) { s_Queue.Enqueue((link, Event.Refused, e.Message)); return; }
			Open(client, link);
		});
	}

	static void Open(TcpClient client, int link)
	{
		lock (s_Lock)
		{
			if (link != s_Link) { client.Close(); return; }
			s_Client = client;
			s_Writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
		}
		s_Queue.Enqueue((link, Event.Connected, "127.0.0.1:" + Port));
		try
		{
			StreamReader reader = new StreamReader(client.GetStream());
			for (string line; (line = reader.ReadLine()) != null; ) s_Queue.Enqueue((link, Event.Message, line));
		}
		catch (Exception) { }
		s_Queue.Enqueue((link, Event.Lost, string.Empty));
	}

	public static void Send(string message)
	{
		lock (s_Lock)
		{
			try { if (s_Writer != null) s_Writer.WriteLine(message); }
			catch (IOException) { }
		}
	}

	/// <summary>Closes the room or the link; returns the number of the next link.</summary>
	public static int Off()
	{
		lock (s_Lock)
		{
			if (s_Listener != null) s_Listener.Stop();
			if (s_Client != null) s_Client.Close();
			s_Listener = null;
			s_Client = null;
			s_Writer = null;
			return ++s_Link;
		}
	}

	/// <summary>The next thing that arrived on the current link, on the caller's (main) thread.</summary>
	public static bool Poll(out Event e, out string text)
	{
		while (s_Queue.TryDequeue(out var item))
		{
			if (item.link != s_Link) continue;
			e = item.e;
			text = item.text;
			return true;
		}
		e = Event.Lost;
		text = null;
		return false;
	}
}
