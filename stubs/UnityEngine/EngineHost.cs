// Stand-in for the game engine (UnityEngine): the host API the start and the tests drive (paths, levels, frame pump, clock).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation { internal MonoBehaviour owner; internal string name; internal float time; }
		sealed class Level { internal string name; internal int index; internal Action build; }
		sealed class LevelLoad { internal Level level; internal bool additive; internal AsyncOperation op; }

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> _invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> _toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Level> _levels = new List<Level>();
		static readonly List<LevelLoad> _loads = new List<LevelLoad>();
		static bool _quitSent, _focusSent;

		/// <summary>Folder behind Application.dataPath/persistentDataPath and the PlayerPrefs file.</summary>
		public static string DataPath = Path.Combine(Path.GetTempPath(), "engine-data");
		/// <summary>Root of the Resources/ views and texts (default: nearest "Resources" folder above the working directory).</summary>
		public static string ResourcesPath = FindResources();
		/// <summary>URL prefixes WWW rewrites before it fetches (e.g. a fixed patch address to the local patch server).</summary>
		public static readonly Dictionary<string, string> UrlMap = new Dictionary<string, string>();
		// Nominal play time of an animation clip, in game seconds.
		internal const float ClipLength = 1f;
		/// <summary>Addresses handed to Application.OpenURL, in order.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Set by Application.Quit; the host ends its run when it sees it.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Root objects of the running scene.</summary>
		public static GameObject[] Roots { get { return _objects.Where(g => !g._destroyed && g._tf._parent == null).ToArray(); } }

		static string FindResources()
		{
			for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
			return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		}

		/// <summary>Registers the builder of a level: it creates the objects that scene holds.</summary>
		public static void RegisterLevel(string name, int index, Action build)
		{
			_levels.RemoveAll(l => l.name == name || l.index == index);
			_levels.Add(new Level { name = name, index = index, build = build });
		}

		/// <summary>Loads a level at once (as the engine does at start-up with level 0).</summary>
		public static void Boot(int index)
		{
			Level level = _levels.FirstOrDefault(l => l.index == index) ?? throw new ArgumentException("No level " + index);
			Load(new LevelLoad { level = level });
		}

		/// <summary>One frame: Start (at the first, then the application's focus and pause), Update, Invoke, coroutines, LateUpdate, due destroys, level loads.</summary>
		public static void Step(float deltaSeconds = 1f / 60f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaSeconds;
			Time.deltaTime = deltaSeconds * Time.timeScale;
			Time.time += Time.deltaTime;

			MonoBehaviour[] list = _behaviours.ToArray();
			foreach (MonoBehaviour b in list)
				if (Live(b) && !b._started) { b._started = true; Msg.Call(b, "Start", null); }
			// The application has focus from its start: told once, after the first Start, to the scripts live then.
			if (!_focusSent) {
				_focusSent = true;
				foreach (MonoBehaviour b in list) if (Live(b)) { Msg.Call(b, "OnApplicationFocus", true); Msg.Call(b, "OnApplicationPause", false); }
			}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in list) if (Live(b) && b._started) Msg.Call(b, message, null);
			foreach (Invocation i in _invokes.Where(i => i.time <= Time.time).ToArray()) {
				_invokes.Remove(i);
				if (i.owner) Msg.Call(i.owner, i.name, null);
			}
			foreach (Coroutine co in _coroutines.ToArray()) if (!co._done && Ready(co)) Resume(co);
			foreach (MonoBehaviour b in list) if (Live(b) && b._started) Msg.Call(b, "LateUpdate", null);

			foreach (var d in _toDestroy.Where(d => d.Value <= Time.time).ToArray()) {
				_toDestroy.Remove(d);
				Object.Kill(d.Key);
			}
			foreach (LevelLoad load in _loads.ToArray()) { _loads.Remove(load); Load(load); }
			if (QuitRequested && !_quitSent) {
				_quitSent = true;
				foreach (MonoBehaviour b in _behaviours.ToArray()) if (!b._destroyed) Msg.Call(b, "OnApplicationQuit", null);
			}
			_behaviours.RemoveAll(b => b._destroyed);
			_objects.RemoveAll(g => g._destroyed);
		}

		/// <summary>Steps frames until done() is true (true) or maxFrames have run (false); waits for pending WWW I/O.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames = 6000)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (done()) return true;
				if (WWW._pending > 0) Thread.Sleep(2);
				Step();
			}
			return done();
		}

		/// <summary>Clears the scene, coroutines, timers, asset cache and clock (the level registry stays).</summary>
		public static void Reset()
		{
			foreach (GameObject g in _objects) { g._destroyed = true; foreach (Component c in g._comps) c._destroyed = true; }
			_objects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_toDestroy.Clear();
			_loads.Clear();
			AssetBundle._scenes.Clear();
			Resources._cache.Clear();
			OpenedUrls.Clear();
			PlayerPrefs._prefs = null;
			Debug._callback = null;
			Time.Reset();
			QuitRequested = _quitSent = _focusSent = false;
		}

		internal static void Register(GameObject go)
		{
			if (go._registered) return;
			go._registered = true;
			_objects.Add(go);
			foreach (Component c in go._comps) if (c is MonoBehaviour mb) _behaviours.Add(mb);
		}

		static bool Live(MonoBehaviour b) { return !b._destroyed && b._enabled && b._go._activeH; }

		internal static AsyncOperation QueueLevel(object key, bool additive)
		{
			Level level = _levels.FirstOrDefault(l => key is int i ? l.index == i : l.name == (string)key);
			AssetBundle scene = AssetBundle._scenes.LastOrDefault(b => b._name == key as string);
			if (level == null && scene != null)
				level = new Level { name = scene._name, index = -1, build = () => BuildLevel(ViewLoader.Build(scene._level, scene._name)) };
			var op = new AsyncOperation();
			if (level == null) {
				Debug.LogError("Level '" + key + "' couldn't be loaded because it has not been added to the build settings.");
				op.isDone = true;
			} else {
				_loads.Add(new LevelLoad { level = level, additive = additive, op = op });
			}
			return op;
		}

		/// <summary>Builds a level from its view: the view's root holds the scene's root objects.</summary>
		public static void BuildLevel(Object view)
		{
			var root = (GameObject)Object.Instantiate(view);
			foreach (Transform t in root.transform) t.parent = null;
			Object.Destroy(root);
		}

		static void Load(LevelLoad load)
		{
			if (!load.additive)
				foreach (GameObject root in Roots)
					if (!root.GetComponentsInChildren<Transform>(true).Any(t => t._go._dontDestroy)) Object.Kill(root);
			load.level.build();
			if (load.op != null) load.op.isDone = true;
		}

		internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner._go._activeH) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { _owner = owner, _it = routine, _name = name };
			_coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCo(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in _coroutines.FindAll(match)) co._done = true;
			_coroutines.RemoveAll(match);
		}

		static void Resume(Coroutine co)
		{
			bool more;
			try {
				more = co._it.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (co._done) return;
			if (!more) {
				co._done = true;
				_coroutines.Remove(co);
				if (co._waiters != null) foreach (Coroutine w in co._waiters.ToArray()) if (!w._done && w._wait == co) Resume(w);
				return;
			}
			object y = co._it.Current;
			co._frame = Time.frameCount;
			if (y is IEnumerator nested) y = StartCo(co._owner, nested, null);
			co._wait = y;
			if (y is WaitForSeconds w4s) co._until = Time.time + w4s._seconds;
			else if (y is Coroutine c && !c._done) (c._waiters = c._waiters ?? new List<Coroutine>()).Add(co);
		}

		static bool Ready(Coroutine co)
		{
			if (co._frame >= Time.frameCount) return false;
			switch (co._wait) {
				case WaitForSeconds _: return Time.time >= co._until;
				case Coroutine c: return c._done;
				case WWW w: return w.isDone;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}
	}
}
