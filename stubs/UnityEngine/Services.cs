// Stand-in for the Unity engine's services and built-in components (not Unity): Time, Debug,
// Application, PlayerPrefs (kept in a file), Resources, Input, WWW (a real HTTP POST), Animator,
// audio, sprites, text assets and 2D box triggers, with only the members that the scripts and the
// start use. Nothing is drawn or played: what a player would see or hear is logged or recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Host.frameTime; } }
		public static float time { get { return (float)Host.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.output(message?.ToString()); }
		public static void LogError(object message) { Host.output("ERROR " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName { get { return Host.SceneName(loadedLevel); } }

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
	}

	/// <summary>Keys and values are written to the file that <see cref="file"/> names on every change.</summary>
	public static class PlayerPrefs
	{
		public static string file = "playerprefs.json";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values == null)
				values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values().TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values())); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
	}

	public static class Input
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>();

		/// <summary>The host presses a button; GetButtonDown sees it during the next frame.</summary>
		public static void Press(string buttonName) { pressed.Add(buttonName); }

		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Posts the data to the url; a coroutine that yields it goes on once the answer is in.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;
		string failure;

		public WWW(string url, byte[] postData)
		{
			request = Task.Run(async () =>
			{
				HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData));
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return await response.Content.ReadAsStringAsync();
			});
		}

		internal void Wait()
		{
			try { request.Wait(); }
			catch (AggregateException e) { failure = e.InnerException.GetBaseException().Message; }
		}

		public string error { get { Wait(); return failure; } }
		public string text { get { Wait(); return failure == null ? request.Result : string.Empty; } }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1f;
		public string state = string.Empty;
		public bool playing = true;

		public void SetBool(string parameter, bool value) { bools[parameter] = value; }
		public bool GetBool(string parameter) { return bools.TryGetValue(parameter, out bool value) && value; }
		public void Play(string stateName) { state = stateName; playing = true; }
		public void StopPlayback() { playing = false; }

		internal override void Cloned() { bools = new Dictionary<string, bool>(bools); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { Debug.Log("(sound: " + (clip != null ? clip.name : name) + ")"); }
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	/// <summary>A trigger box centred on its object.</summary>
	public class BoxCollider2D : Collider2D { }
}
