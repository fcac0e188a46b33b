// Stand-in for the game engine (UnityEngine): GameObject, Component, Behaviour and the Transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _comps = new List<Component>();
		internal readonly Transform _tf;
		// _activeH: the activeInHierarchy state whose Awake/OnEnable/OnDisable were last delivered.
		internal bool _active = true, _activeH, _asset, _registered, _dontDestroy;
		internal int _layer;

		internal GameObject(string name, bool asset) { _name = name; _asset = asset; _tf = (Transform)Attach(typeof(Transform)); }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			_activeH = true;
			EngineHost.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _tf; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept, unlike Unity, which accepts only layers 0 to 31 and logs an error for
		/// other values.
		/// </summary>
		public int layer { get { return _layer; } set { _layer = value; } }
		/// <summary>
		/// Any string is taken, unlike Unity, which throws when the tag is not defined in the
		/// project; Camera.main compares against this value.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return !_asset && _active && (_tf._parent == null || _tf._parent._go.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Refresh(this);
		}

		// Delivers Awake/OnEnable or OnDisable where the hierarchy state changed.
		internal static void Refresh(GameObject go)
		{
			bool now = go.activeInHierarchy;
			if (now == go._activeH || go._destroyed) return;
			go._activeH = now;
			foreach (Component c in go._comps.ToArray())
				if (!c._destroyed && go._activeH == now) { if (now) c.Activate(); else c.Deactivate(); }
			foreach (Transform t in go._tf._children.ToArray()) Refresh(t._go);
		}

		internal Component Attach(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c._go = this;
			_comps.Add(c);
			if (_registered && c is MonoBehaviour mb) EngineHost._behaviours.Add(mb);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return _tf;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc._type) == null) AddComponent(rc._type);
			Component c = Attach(componentType);
			if (_activeH) c.Activate();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return _comps.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		internal Component[] GetComponents(Type type) { return Typed<Component>(type, _comps.Where(c => !c._destroyed && type.IsInstanceOfType(c))); }
		public T[] GetComponents<T>() { return (T[])(object)GetComponents(typeof(T)); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			if (includeInactive || _asset || activeInHierarchy) Collect(type, includeInactive, list);
			return Typed<Component>(type, list);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return (T[])(object)GetComponentsInChildren(typeof(T), includeInactive); }
		void Collect(Type type, bool inactive, List<Component> into)
		{
			if (!inactive && !_active) return;
			into.AddRange(_comps.Where(c => !c._destroyed && type.IsInstanceOfType(c)));
			foreach (Transform t in _tf._children) t._go.Collect(type, inactive, into);
		}
		internal static T[] Typed<T>(Type type, IEnumerable<T> items)
		{
			T[] src = items.ToArray();
			Array arr = Array.CreateInstance(type, src.Length);
			Array.Copy(src, arr, src.Length);
			return (T[])(object)arr;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			return EngineHost._objects.FirstOrDefault(go => !go._destroyed && go._activeH && PathIs(go._tf, parts, rooted));
		}
		static bool PathIs(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t._parent)
				if (t == null || t._go._name != parts[i]) return false;
			return !rooted || t == null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Report(Deliver(methodName, value, false), methodName, options);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Report(Deliver(methodName, value, true), methodName, options);
		}
		bool Deliver(string methodName, object value, bool children)
		{
			// As the engine: an object being activated takes messages before its own Awake (a parent's Awake may send to its children).
			if (!activeInHierarchy || _destroyed) return false;
			bool found = false;
			foreach (Component c in _comps.ToArray())
				if (c is MonoBehaviour && !c._destroyed) found |= Msg.Call(c, methodName, value);
			if (children) foreach (Transform t in _tf._children.ToArray()) found |= t._go.Deliver(methodName, value, true);
			return found;
		}
		static void Report(bool found, string methodName, SendMessageOptions options)
		{
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go?._tf; } }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.BroadcastMessage(methodName, value, options); }
		public Renderer renderer { get { return _go.renderer; } }
		public Collider collider { get { return _go.collider; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal virtual void Activate() { _awoken = true; }
		internal virtual void Deactivate() { }
		internal virtual void Die() { _destroyed = true; }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (_go != null && _go._activeH && _awoken) EnabledChanged();
			}
		}
		internal virtual void EnabledChanged() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		internal void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, _parent)) return;
			for (Transform a = parent; a != null; a = a._parent) if (ReferenceEquals(a, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			_parent?._children.Remove(this);
			_parent = parent;
			parent?._children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = parent == null ? scale : Div(scale, parent.lossyScale);
			}
			GameObject.Refresh(_go);
		}
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t._children.FirstOrDefault(c => c._go._name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? r : _parent.TransformPoint(r);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
		}
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
		/// <summary>
		/// relativeTo is ignored and the turn is always about the local axes, unlike Unity, where
		/// Space.World rotates about the world axes.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
	}
}
