using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start in this process, as a new process would: every static of the game, the stand-ins
/// and the start goes back to its first value, then the start boots and takes commands.
/// </summary>
public static class World
{
	static readonly List<Tuple<FieldInfo, object>> firstValues = typeof(Singleton).Assembly.GetTypes()
		.Concat(typeof(Scenes).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral).Select(f => Tuple.Create(f, f.GetValue(null))).ToList();
	public static readonly List<string> log = new List<string>();
	public static string prefs;

	public static void Start(string leaderboardUrl = "http://127.0.0.1:1", bool samePrefs = false)
	{
		foreach (var first in firstValues)
		{
			FieldInfo f = first.Item1;
			object value = first.Item2;
			if (f.IsInitOnly) f.FieldType.GetMethod("Clear", Type.EmptyTypes)?.Invoke(f.GetValue(null), null);
			else if (value == null || value is string || value is Delegate || value is Array || f.FieldType.IsValueType) f.SetValue(null, value);
			else f.SetValue(null, Activator.CreateInstance(value.GetType()));
		}
		log.Clear();
		Host.output = log.Add;
		if (!samePrefs) prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("LEADERBOARD_URL", leaderboardUrl);
		Scenes.Boot();
	}

	/// <summary>Types the commands; returns what the game printed meanwhile.</summary>
	public static string Run(params string[] commands)
	{
		return During(() => { foreach (string command in commands) Commands.Run(command); });
	}

	/// <summary>What the game printed while the action ran.</summary>
	public static string During(Action action)
	{
		int from = log.Count;
		action();
		return string.Join("\n", log.Skip(from));
	}

	public static string Label(string path)
	{
		string line = Run("show").Split('\n').FirstOrDefault(l => l.Trim().StartsWith(path + ": "));
		return line?.Substring(line.IndexOf(": ") + 2);
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
	public static bool Until(Func<bool> condition, float seconds = 60)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Frame();
		return condition();
	}

	/// <summary>Bowls every ball on one of the start's lines: 0 at the stumps, 1 past them to the keeper.</summary>
	public static void Line(int line)
	{
		BallBehaviour bowler = Find<BallBehaviour>();
		bowler.ballPrefab = Enumerable.Repeat(bowler.ballPrefab[line], 8).ToArray();
	}

	/// <summary>Waits for the next ball to be in the air, swings, and waits for the shot to be decided.</summary>
	public static int Hit()
	{
		Assert.True(Until(() => GameObject.FindGameObjectWithTag("Ball") != null));
		Run("hit");
		Assert.True(Until(() => GameObject.FindGameObjectWithTag("HitBalls") != null, 2));
		return Singleton.instance.shot_score;
	}

	/// <summary>Plays a top match (1 unless named) and hits every ball until it is won; returns the coins at the win.</summary>
	public static int WinMatch(int matchId = 1)
	{
		Run("matches", "open " + matchId, "play");
		Assert.True(Until(() => { if (!Singleton.instance.game_over) Hit(); return Singleton.instance.game_over; }, 200));
		int coins = GameData.coins;
		Host.Run(1.5f);
		return coins;
	}

	public static bool Shown(string path) { return Run("show").Contains("  " + path + ": "); }
}
