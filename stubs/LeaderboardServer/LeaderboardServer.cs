// Stand-in for the game's leaderboard server (plain stand-in, not the real service): answers the POSTs
// of LeaderBoardManager on 127.0.0.1. /ipl/... and /cwc/... are two boards; update adds the posted
// score to the posted team, get reads the board. The reply is
// {"result":true,"data":{"leaderboard":[{"Team":..,"Score":..},..]}}, highest first; a body it
// cannot read gets {"result":false}. Usage: LeaderboardServer [port], 5080 by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class LeaderboardServer
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>
	{
		["ipl"] = new Dictionary<string, int>(),
		["cwc"] = new Dictionary<string, int>()
	};

	public LeaderboardServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try { Answer(listener.GetContext()); }
				catch (HttpListenerException) { }
				catch (ObjectDisposedException) { }
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Answer(HttpListenerContext context)
	{
		string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
		string body = new StreamReader(context.Request.InputStream).ReadToEnd();
		string reply;
		int status = 200;
		if (path.Length != 2 || !boards.ContainsKey(path[0]) || (path[1] != "update" && path[1] != "get"))
		{
			status = 404;
			reply = "{\"result\":false}";
		}
		else
		{
			lock (boards) reply = Reply(boards[path[0]], path[1] == "update", body);
		}
		Console.WriteLine(context.Request.Url.AbsolutePath + " " + body + " -> " + reply);
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	static string Reply(Dictionary<string, int> board, bool update, string body)
	{
		JsonObject request;
		try { request = JsonNode.Parse(body) as JsonObject; }
		catch (JsonException) { request = null; }
		if (request == null) return "{\"result\":false}";
		if (update)
		{
			string team = request["tName"]?.ToString();
			if (string.IsNullOrEmpty(team) || !int.TryParse(request["score"]?.ToString(), out int score)) return "{\"result\":false}";
			board[team] = board.GetValueOrDefault(team) + score;
		}
		var rows = new JsonArray();
		foreach (KeyValuePair<string, int> row in board.OrderByDescending(r => r.Value))
			rows.Add(new JsonObject { ["Team"] = row.Key, ["Score"] = row.Value.ToString() });
		return new JsonObject { ["result"] = true, ["data"] = new JsonObject { ["leaderboard"] = rows } }.ToJsonString();
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		new LeaderboardServer(port).Start();
		Console.WriteLine("Leaderboard server stand-in on http://127.0.0.1:" + port + "/ (ipl and cwc boards)");
		Thread.Sleep(Timeout.Infinite);
	}
}
