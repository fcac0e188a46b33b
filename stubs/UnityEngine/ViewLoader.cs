// Stand-in for the game engine (UnityEngine): builds prefab assets from view files (Resources/<path>.json, bundle views).
// View format, one node: {"name":"LOBBY", "layer":"DRAVOVAN_UI", "tag":"MainCamera", "active":false (saved inactive; default true),
//   "components":{"UIPanel":{}, "UILobby":{"_lblGold":"Top/Gold", "_iMax":5}}, "children":[node, ...]}
// Values of fields (or settable properties): numbers, strings, booleans, enum names; JSON arrays for arrays/lists;
// objects for [Serializable] classes. References: "path/from/view/root" ("" = the root; a Component field takes that
// object's component of its type), "@res/path" = Resources.Load(res/path), any string for art = a blank placeholder;
// null leaves the field empty. Filling: each serialized (public or [SerializeField]) GameObject/Component field of a
// script that the view does not mention gets a new child object named after the field holding a component of the
// field's type (filled the same way, up to 3 levels). Components of the engine, toolkit and plugin stand-ins are not filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	static class ViewLoader
	{
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Build(string json, string name)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })) {
				var comps = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Node(doc.RootElement, null, comps, name);
				foreach (var pair in comps)
					foreach (JsonProperty p in pair.Value.EnumerateObject()) Set(pair.Key, p.Name, p.Value, root);
				foreach (var pair in comps)
					Fill(pair.Key, new HashSet<string>(pair.Value.EnumerateObject().Select(p => p.Name)), 0);
				return root;
			}
		}

		static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> comps, string name)
		{
			var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : name, true);
			if (parent != null) { go._tf._parent = parent; parent._children.Add(go._tf); go._layer = parent._go._layer; }
			if (e.TryGetProperty("layer", out JsonElement l)) go._layer = LayerMask.NameToLayer(l.GetString());
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("active", out JsonElement active)) go._active = active.GetBoolean();
			if (e.TryGetProperty("components", out JsonElement cs))
				foreach (JsonProperty p in cs.EnumerateObject()) {
					Type t = FindType(p.Name, typeof(Component));
					if (t == null) { Debug.LogError("View " + go.name + ": no component type " + p.Name); continue; }
					Component c = go._comps.FirstOrDefault(x => x.GetType() == t);
					comps.Add(new KeyValuePair<Component, JsonElement>(c ?? go.AddComponent(t), p.Value));
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Node(child, go._tf, comps, "GameObject");
			return go;
		}

		static void Set(object target, string name, JsonElement v, GameObject root)
		{
			Type t = target.GetType();
			FieldInfo f = null;
			for (Type b = t; b != null && f == null; b = b.BaseType) f = b.GetField(name, Fields);
			if (f != null) { f.SetValue(target, Convert(v, f.FieldType, root)); return; }
			PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (p != null && p.CanWrite) p.SetValue(target, Convert(v, p.PropertyType, root));
			else Debug.LogError("View " + root.name + ": " + t.Name + " has no field " + name);
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (typeof(Object).IsAssignableFrom(t)) return Ref(v.GetString(), t, root);
			if (t == typeof(string)) return v.GetString();
			if (t.IsEnum) return Enum.Parse(t, v.GetString(), true);
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
			Type et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (et != null) {
				object[] items = v.EnumerateArray().Select(x => Convert(x, et, root)).ToArray();
				IList list = t.IsArray ? Array.CreateInstance(et, items.Length) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Length; i++)
					if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			if (v.ValueKind == JsonValueKind.Object) {
				object o = Activator.CreateInstance(t, true);
				foreach (JsonProperty p in v.EnumerateObject()) Set(o, p.Name, p.Value, root);
				return o;
			}
			throw new FormatException("View " + root.name + ": cannot read " + v.GetRawText() + " as " + t.Name);
		}

		static Object Ref(string path, Type t, GameObject root)
		{
			if (path.StartsWith("@")) {
				Object o = Resources.Load(path.Substring(1));
				return t.IsInstanceOfType(o) ? o : typeof(Component).IsAssignableFrom(t) ? (o as GameObject)?.GetComponent(t) : null;
			}
			if (t != typeof(GameObject) && t != typeof(Object) && !typeof(Component).IsAssignableFrom(t)) {
				var art = (Object)Activator.CreateInstance(t, true);
				art._name = path;
				return art;
			}
			Transform tf = path == "" ? root._tf : root._tf.Find(path);
			Object found = t == typeof(GameObject) || t == typeof(Object) ? (Object)tf?._go : tf?._go.GetComponent(t);
			if (found == null) Debug.LogError("View " + root.name + ": no " + t.Name + " at '" + path + "'");
			return found;
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
		}

		static void Fill(Component c, HashSet<string> mentioned, int depth)
		{
			if (depth > 3 || Object.IsStandIn(c.GetType())) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (!Object.IsSerialized(f) || mentioned.Contains(f.Name) || !Fillable(f.FieldType)) continue;
					object v = f.GetValue(c);
					if (v == null || !(Object)v) f.SetValue(c, NewChild(c, f.Name, f.FieldType, depth));
				}
		}

		static Object NewChild(Component owner, string name, Type t, int depth)
		{
			var go = new GameObject(name, true) { _layer = owner._go._layer };
			go._tf._parent = owner._go._tf;
			owner._go._tf._children.Add(go._tf);
			if (t == typeof(GameObject)) return go;
			Component c = go.AddComponent(t);
			if (t != owner.GetType()) Fill(c, new HashSet<string>(), depth + 1);
			return c;
		}

		internal static Type FindType(string name, Type baseType)
		{
			if (_types.TryGetValue(name, out Type found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++) {
				if (pass == 1)
					foreach (AssemblyName an in Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0])
						try { Assembly.Load(an); } catch (Exception) { }
				var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => {
					try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null).ToArray(); }
				}).Where(x => baseType.IsAssignableFrom(x)).ToList();
				found = types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.FullName == "UnityEngine." + name) ?? types.FirstOrDefault(x => x.Name == name);
			}
			if (found != null) _types[name] = found;
			return found;
		}
	}
}
