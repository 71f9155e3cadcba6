// Stand-in for the Unity engine's player loop (not Unity): scenes, Awake/Start/FixedUpdate/Update on
// frames of 1/60 s of simulated time, 2D trigger enter, Invoke, coroutines, Destroy at the end of the
// frame and LoadLevel. The start registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 1f / 60f;

		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Pending> routines = new List<Pending>();
		static readonly List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static int pendingLevel = -1;
		internal static bool building;
		internal static double time;

		/// <summary>Where Debug.Log output goes; the console unless the host says otherwise.</summary>
		public static Action<string> output = Console.WriteLine;

		public static void AddScene(string sceneName, Action build) { scenes.Add(Tuple.Create(sceneName, build)); }

		/// <summary>Takes a hierarchy out of the scene, as a prefab or resource asset that only Instantiate copies.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (Transform t in go.transform.Tree()) objects.Remove(t.gameObject);
			return go;
		}

		/// <summary>Loads the first scene, as the player does at launch.</summary>
		public static void Boot(int level) { LoadNow(level, false); }

		internal static void RequestLoad(int level) { pendingLevel = level; }

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++) Frame();
		}

		public static void Frame()
		{
			time += frameTime;
			List<MonoBehaviour> live;
			while ((live = Behaviours().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in live)
					if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours().ToList()) if (Alive(b)) Send(b, "FixedUpdate");
			Physics();
			foreach (MonoBehaviour b in Behaviours().ToList()) if (Alive(b)) Send(b, "Update");
			foreach (Pending p in invokes.Where(Due).OrderBy(p => p.due).ToList())
			{
				invokes.Remove(p);
				if (!p.owner.destroyed) Send(p.owner, p.method);
			}
			foreach (Pending p in routines.Where(Due).ToList())
			{
				routines.Remove(p);
				Resume(p);
			}
			Input.pressed.Clear();
			EndOfFrame();
		}

		static bool Due(Pending p) { return p.due <= time + 1e-6; }

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
		}

		internal static void Resume(Pending p)
		{
			if (p.owner.destroyed) return;
			bool more;
			try { more = p.routine.MoveNext(); }
			catch (Exception e) { Report(e); return; }
			if (!more) return;
			object wait = p.routine.Current;
			if (wait is WWW request) request.Wait();
			// WaitForSeconds counts Host time, which Time.timeScale never slows, unlike Unity,
			// where it waits in scaled time.
			p.due = time + (wait is WaitForSeconds seconds ? seconds.seconds : frameTime / 2);
			routines.Add(p);
		}

		static void Physics()
		{
			List<Collider2D> colliders = objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					// Any two enabled colliders on different active objects that overlap make a
					// trigger pair here, with no Rigidbody2D or isTrigger check, unlike Unity.
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
					foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static void EndOfFrame()
		{
			DestroyQueued();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadNow(level, true);
			}
		}

		static void DestroyQueued()
		{
			foreach (Object obj in destroyQueue.ToList())
			{
				// Only GameObjects can be destroyed here: a Component passed to Destroy fails this
				// cast, where Unity removes just that component.
				GameObject go = (GameObject)obj;
				go.transform.parent = null;
				foreach (Transform t in go.transform.Tree().ToList()) Remove(t.gameObject);
			}
			destroyQueue.Clear();
		}

		static void Remove(GameObject go)
		{
			objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		static void LoadNow(int level, bool notify)
		{
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.persistent).ToList())
				foreach (Transform t in go.transform.Tree().ToList()) Remove(t.gameObject);
			invokes.RemoveAll(p => p.owner.destroyed);
			routines.RemoveAll(p => p.owner.destroyed);
			Application.loadedLevel = level;
			int first = objects.Count;
			building = true;
			try { scenes[level].Item2(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList()) Awaken(go);
			DestroyQueued();
			if (notify)
				foreach (MonoBehaviour b in Behaviours().ToList()) if (Alive(b)) Send(b, "OnLevelWasLoaded", level);
		}

		public static string SceneName(int level) { return scenes[level].Item1; }

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy || !objects.Contains(go)) return;
			foreach (Transform t in go.transform.Tree().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						if (!c.awoken)
						{
							c.awoken = true;
							if (c is MonoBehaviour m) Send(m, "Awake");
						}
		}

		/// <summary>Calls a message method by name, private and inherited ones too, as Unity does; an exception is logged.</summary>
		public static void Send(MonoBehaviour target, string method, params object[] args)
		{
			var key = Tuple.Create(target.GetType(), method);
			if (!messages.TryGetValue(key, out MethodInfo info))
			{
				for (Type t = target.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				messages[key] = info;
			}
			if (info == null) return;
			try
			{
				if (info.Invoke(target, args) is IEnumerator routine) target.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault());
		}
	}
}
