// Stand-in for the game's ranking server: HTTP on 127.0.0.1 (a free port) answering ranking/send and ranking/get
// with the form fields RankingController posts and the JSON it parses. Keeps each user key's best score per app id
// and ranking id in memory; the total and weekly terms hold the same scores. Each stored score prints one line.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Web;

public class RankingServer
{
	class Entry { public string Key, Name, Data; public int Score; }

	readonly HttpListener m_Listener = new HttpListener();
	// "app_id/ranking_id" → one entry per user key.
	readonly Dictionary<string, List<Entry>> m_Rankings = new Dictionary<string, List<Entry>>();

	/// <summary>The address to put before "ranking/send", ending with '/'.</summary>
	public string Url { get; }

	public RankingServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		Serve();
	}

	public void Stop() { m_Listener.Close(); }

	// One request at a time, so the lists need no lock.
	async void Serve()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = await m_Listener.GetContextAsync(); }
			catch (Exception) { return; }
			NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
			string path = ctx.Request.Url.AbsolutePath;
			object answer = path.EndsWith("ranking/send") ? Send(form) : path.EndsWith("ranking/get") ? Get(form) : null;
			if (answer == null) ctx.Response.StatusCode = 404;
			else
			{
				byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
				ctx.Response.ContentType = "application/json";
				ctx.Response.OutputStream.Write(body, 0, body.Length);
			}
			ctx.Response.Close();
		}
	}

	List<Entry> Ranking(NameValueCollection form)
	{
		string id = form["app_id"] + "/" + form["ranking_id"];
		if (!m_Rankings.ContainsKey(id)) m_Rankings[id] = new List<Entry>();
		return m_Rankings[id];
	}

	object Send(NameValueCollection form)
	{
		string key = form["user_key"], name = form["user_name"];
		List<Entry> list = Ranking(form);
		Entry e = list.Find(x => x.Key == key);
		if (string.IsNullOrEmpty(name) && e != null) name = e.Name;
		if (string.IsNullOrEmpty(name)) return new { status = false, message = "User name error" };
		int score = int.Parse(form["score"]);
		if (e == null) list.Add(e = new Entry { Key = key, Score = score });
		// score_condition 1 (BESTTIME): the lower score is the better one.
		else if (form["score_condition"] == "1" ? score < e.Score : score > e.Score) e.Score = score;
		e.Name = name;
		e.Data = form["data"];
		Console.WriteLine("RankingServer: ranking " + form["ranking_id"] + " " + name + " " + score + ", best " + e.Score);
		return new { status = true, userName = name };
	}

	object Get(NameValueCollection form)
	{
		List<Entry> list = Ranking(form);
		List<Entry> order = (form["order"] == "ASC" ? list.OrderBy(x => x.Score) : list.OrderByDescending(x => x.Score)).ToList();
		var rows = new Dictionary<string, object>();
		for (int i = 0; i < order.Count && i < int.Parse(form["limit"]); i++)
			rows[(i + 1).ToString()] = new { userName = order[i].Name, score = order[i].Score, data = order[i].Data };
		// userRanking is left out for a user key with no entry.
		var data = new Dictionary<string, object> { ["rankingData"] = rows };
		int userRanking = order.FindIndex(x => x.Key == form["user_key"]) + 1;
		if (userRanking > 0) data["userRanking"] = userRanking;
		return new { status = true, rankingData = data };
	}
}
