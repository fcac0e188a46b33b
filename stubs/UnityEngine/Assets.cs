// Stand-in for the game engine (UnityEngine): assets (text, blank art placeholders), Resources, AssetBundle and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] _bytes = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { _name = name; _bytes = bytes; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	// Art is a blank placeholder.
	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
	}
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { _name = name }; }
	}
	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		public void SetColor(string propertyName, Color color) { }
		public void SetFloat(string propertyName, float value) { }
	}

	// Resources/<path>.json is a view (GameObject); .txt/.bytes/.xml/.csv a TextAsset; .png/.jpg/.tga a Texture2D; .wav/.ogg/.mp3 an AudioClip.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (_cache.TryGetValue(path, out Object o) && o) return o;
			string file = EngineHost.ResourcesPath;
			// Resource paths ignore case, as in the engine.
			foreach (string part in path.Split('/')) {
				string hit = Directory.Exists(file) ? Directory.EnumerateFileSystemEntries(file).Select(Path.GetFileName).FirstOrDefault(n =>
					string.Equals(n, part, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(n), part, StringComparison.OrdinalIgnoreCase)) : null;
				file = Path.Combine(file, hit == null || string.Equals(hit, part, StringComparison.OrdinalIgnoreCase) ? hit ?? part : Path.GetFileNameWithoutExtension(hit));
			}
			foreach (string ext in new[] { ".json", ".txt", ".bytes", ".xml", ".csv", ".png", ".jpg", ".tga", ".wav", ".ogg", ".mp3" }) {
				if (!File.Exists(file + ext)) continue;
				string name = Path.GetFileName(path);
				o = ext == ".json" ? ViewLoader.Build(File.ReadAllText(file + ext), name)
					: ext is ".png" or ".jpg" or ".tga" ? new Texture2D { _name = name } : ext is ".wav" or ".ogg" or ".mp3" ? new AudioClip { _name = name }
					: (Object)new TextAsset(name, File.ReadAllBytes(file + ext));
				return _cache[path] = o;
			}
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	// A bundle is a plain file holding its main asset. An optional first line "#asset <Type>" names the asset's type
	// (GameObject: the rest is a view, see ViewLoader; Texture2D, Font, ...: a blank placeholder); otherwise a TextAsset.
	// A first line "#scene" makes it a streamed scene bundle: the rest is the view of a level named as the bundle file,
	// whose root holds the level's root objects; while the bundle is loaded, Application.LoadLevel* can load that level.
	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> _scenes = new List<AssetBundle>();
		internal string _level;
		Object _main;
		public Object mainAsset { get { return _main; } }
		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			Object main;
			int nl = Array.IndexOf(data, (byte)'\n');
			string head = nl > 0 ? Encoding.UTF8.GetString(data, 0, nl).Trim() : "";
			if (head == "#scene") {
				// As in the engine, a bundle whose files are already loaded (not yet unloaded) does not load again.
				if (_scenes.Exists(b => b._name == name)) {
					Debug.LogError("The AssetBundle '" + name + "' can't be loaded because another AssetBundle with the same files is already loaded.");
					return null;
				}
				var scene = new AssetBundle { _name = name, _level = Encoding.UTF8.GetString(data, nl + 1, data.Length - nl - 1) };
				_scenes.Add(scene);
				return scene;
			}
			if (head.StartsWith("#asset ")) {
				Type t = ViewLoader.FindType(head.Substring(7).Trim(), typeof(Object));
				string body = Encoding.UTF8.GetString(data, nl + 1, data.Length - nl - 1);
				main = t == typeof(GameObject) ? ViewLoader.Build(body, name) : (Object)Activator.CreateInstance(t, true);
				if (t == typeof(TextAsset)) main = new TextAsset(name, Encoding.UTF8.GetBytes(body));
			} else {
				main = new TextAsset(name, data);
			}
			main._name = main._name == "" ? name : main._name;
			return new AssetBundle { _main = main, _name = name };
		}
		public Object Load(string name) { return _main; }
		public Object[] LoadAll() { return new[] { _main }; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) DestroyImmediate(_main);
			_scenes.Remove(this);
			_destroyed = true;
		}
	}

	// file:// reads the disk, http:// does a real GET (to this machine only); both off the main thread.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient _http = new HttpClient();
		internal static int _pending;
		volatile bool _done;
		byte[] _bytes = new byte[0];
		string _error;
		AssetBundle _bundle;
		Texture2D _texture;

		public WWW(string url)
		{
			foreach (var m in EngineHost.UrlMap) if (url.StartsWith(m.Key)) { url = m.Value + url.Substring(m.Key.Length); break; }
			this.url = url;
			Interlocked.Increment(ref _pending);
			Task.Run(async () => {
				try {
					if (url.StartsWith("file://")) {
						_bytes = await File.ReadAllBytesAsync(Uri.UnescapeDataString(url.Substring(7)));
					} else if (!new Uri(url).IsLoopback) {
						_error = "Could not resolve host: only 127.0.0.1 is reachable here";
					} else {
						using (HttpResponseMessage r = await _http.GetAsync(url)) {
							if (r.IsSuccessStatusCode) _bytes = await r.Content.ReadAsByteArrayAsync();
							else _error = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
				} catch (Exception e) {
					_error = e.Message;
				}
				_done = true;
				Interlocked.Decrement(ref _pending);
			});
		}

		public string url { get; }
		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
		public string error { get { return _done ? _error : null; } }
		public byte[] bytes { get { return _done && _error == null ? _bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		public AssetBundle assetBundle { get { return _done && _error == null ? _bundle ?? (_bundle = AssetBundle.FromBytes(_bytes, Path.GetFileNameWithoutExtension(url))) : null; } }
		public Texture2D texture { get { return _texture ?? (_texture = new Texture2D { _name = Path.GetFileNameWithoutExtension(url) }); } }
		public void Dispose() { }
	}
}
