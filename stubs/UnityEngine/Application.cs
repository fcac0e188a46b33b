// Stand-in for the game engine (UnityEngine): Application, Debug, Time, PlayerPrefs, Screen, Input, SystemInfo, Handheld.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static void RegisterLogCallback(LogCallback handler) { Debug._callback = handler; }

		public static string dataPath { get { return EngineHost.DataPath; } }
		/// <summary>
		/// This is the same folder as dataPath, unlike Unity, which gives persistentDataPath its
		/// own writable folder. Files meant for one path therefore land beside those of the other.
		/// </summary>
		public static string persistentDataPath { get { return EngineHost.DataPath; } }
		/// <summary>
		/// Always false, unlike Unity, which gives true when the game runs inside its editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		// Nothing is contacted: the address is logged and kept in EngineHost.OpenedUrls.
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit() { EngineHost.QuitRequested = true; }

		// Levels load at the end of the frame through the registry the start fills (EngineHost.RegisterLevel).
		public static void LoadLevel(int index) { EngineHost.QueueLevel(index, false); }
		public static void LoadLevelAdditive(string name) { EngineHost.QueueLevel(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.QueueLevel(name, true); }
	}

	public static class Debug
	{
		internal static Application.LogCallback _callback;
		[ThreadStatic] static bool _inCallback;

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace == null ? "" : "\n" + stackTrace));
			if (_callback == null || _inCallback) return;
			_inCallback = true;
			try { _callback(text, stackTrace ?? (type == LogType.Log ? "" : Environment.StackTrace), type); } finally { _inCallback = false; }
		}
	}

	public static class Time
	{
		static readonly Stopwatch _clock = Stopwatch.StartNew();
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; }
	}

	// Kept in <DataPath>/PlayerPrefs.json, written on every change.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> _prefs;
		static string FilePath { get { return Path.Combine(EngineHost.DataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Prefs {
			get {
				if (_prefs == null)
					_prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return _prefs;
			}
		}
		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}
		static string Get(string key, char kind) { return Prefs.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null; }
		static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, unlike Unity, which reports the size of the actual screen or
		/// window; Camera.aspect and the screen-point conversions build on these two values.
		/// </summary>
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	// No keys, the mouse is up; touchCount is the touch stand-in's finger (down for the frame before a tap lands).
	public static class Input
	{
		public static Vector3 mousePosition { get; }
		public static int touchCount { get; set; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public static class SystemInfo
	{
		// One device per data folder (its storage), so each data path is a new install on a new device.
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName + "/" + EngineHost.DataPath))).ToLowerInvariant(); }
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// Does nothing, unlike Unity, which vibrates a handheld device.
		/// </summary>
		public static void Vibrate() { }
	}
}
