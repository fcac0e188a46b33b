// Stand-in for the game engine (UnityEngine): Object (null semantics, Destroy, Instantiate with deep clone), attributes, enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { Self = 1 }
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
	public enum KeyCode { Escape = 27 }
	public enum NetworkReachability { ReachableViaLocalAreaNetwork = 2 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type _type;
		public RequireComponent(Type requiredComponent) { _type = requiredComponent; }
	}

	public class Object
	{
		static int _nextId;
		internal int _id = ++_nextId;
		internal bool _destroyed;
		internal string _name = "";

		public string name {
			get { return this is Component c && c._go != null ? c._go._name : _name; }
			set { if (this is Component c && c._go != null) c._go._name = value; else _name = value; }
		}
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return _id; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && _destroyed); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o._destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Destroy takes effect at the end of the frame (or after t seconds of game time).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineHost._toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { Kill(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?._go;
			// Any GameObject is marked here, child or not; Unity applies DontDestroyOnLoad only to
			// root GameObjects and warns for others.
			if (go != null) go._dontDestroy = true;
		}

		internal static void Kill(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go._tf._children.ToArray()) Kill(child._go);
				Component[] comps = go._comps.ToArray();
				if (go._activeH) { go._activeH = false; foreach (Component c in comps) c.Deactivate(); }
				foreach (Component c in comps) c.Die();
				go._tf._parent?._children.Remove(go._tf);
				go._tf._parent = null;
				go._destroyed = true;
			} else if (obj is Component comp) {
				// A Transform is silently left in place here, whereas Unity logs an error when
				// asked to destroy a Transform component.
				if (comp is Transform) return;
				if (comp._go._activeH) comp.Deactivate();
				comp.Die();
				comp._go._comps.Remove(comp);
			} else {
				obj._destroyed = true;
			}
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = EngineHost._objects.Where(go => !go._destroyed && go._activeH)
				.SelectMany(go => type == typeof(GameObject) ? new Object[] { go } : go._comps.Where(type.IsInstanceOfType).ToArray<Object>()).ToList();
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?._go;
			if (src == null) {
				// MemberwiseClone is shallow, so reference fields such as lists stay shared with
				// the original, whereas Unity gives the clone freshly deserialized copies of
				// serialized fields.
				Object copy = (Object)original.MemberwiseClone();
				copy._id = ++_nextId;
				copy._name = original._name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			root._name = src._name + "(Clone)";
			foreach (var obj in map.Values) if (obj is GameObject g) { g._asset = false; EngineHost.Register(g); }
			GameObject.Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src._name, true) { _active = src._active, _layer = src._layer, tag = src.tag };
			map[src] = go;
			map[src._tf] = go._tf;
			go._tf._parent = parent;
			parent?._children.Add(go._tf);
			go._tf.localPosition = src._tf.localPosition;
			go._tf.localRotation = src._tf.localRotation;
			go._tf.localScale = src._tf.localScale;
			foreach (Component c in src._comps)
				if (!(c is Transform)) map[c] = go.Attach(c.GetType());
			foreach (Transform child in src._tf._children) CopyTree(child._go, go._tf, map);
			return go;
		}

		// Components of the engine, toolkit and plugin stand-ins, treated as the engine's own.
		static readonly string[] _standIns = { "UnityEngine", "NGUI", "Plugins" };
		internal static bool IsStandIn(Type t) { return Array.IndexOf(_standIns, t.Assembly.GetName().Name) >= 0; }

		// Unity copies serialized fields; the stand-ins' components copy all their state.
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool own = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!own && !IsSerialized(f)) continue;
					object v = CopyValue(f.GetValue(from), f.FieldType, map, depth, own, out bool ok);
					if (ok) f.SetValue(to, v);
				}
			}
			if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, bool any, out bool ok)
		{
			ok = true;
			// A null field of a [Serializable] class stays null in the clone here, whereas Unity's
			// serializer, which keeps no null for such classes, gives it a new default instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type vt = v.GetType();
			// Every struct is copied whole here, even a custom struct without [Serializable],
			// which Unity would leave at its default.
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
			if (depth > 7) { ok = false; return null; }
			if (v is Array arr) {
				Type et = type.GetElementType() ?? typeof(object);
				Array res = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) res.SetValue(CopyValue(arr.GetValue(i), et, map, depth + 1, any, out ok), i);
				return res;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = type.GetGenericArguments()[0];
				var res = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) res.Add(CopyValue(e, et, map, depth + 1, any, out ok));
				return res;
			}
			if (v is IDictionary dict && any) {
				var res = (IDictionary)Activator.CreateInstance(vt);
				foreach (DictionaryEntry e in dict) res[e.Key] = e.Value;
				return res;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(v is IDictionary)) {
				object res = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				CopyFields(v, res, map, depth + 1);
				return res;
			}
			ok = any;
			return v;
		}
	}
}
