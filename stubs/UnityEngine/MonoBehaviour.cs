// Stand-in for the game engine (UnityEngine): MonoBehaviour life cycle, coroutines, Invoke and messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Coroutine derives from YieldInstruction; this one has no base class and only holds
	/// what the frame pump reads.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _it;
		internal string _name;
		internal object _wait;
		internal float _until;
		internal int _frame;
		internal bool _done;
		internal List<Coroutine> _waiters;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	/// <summary>
	/// Only isDone is kept here, whereas Unity's AsyncOperation also reports progress, priority,
	/// allowSceneActivation and a completed event.
	/// </summary>
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;

		internal override void Activate()
		{
			if (!_awoken) { _awoken = true; Msg.Call(this, "Awake", null); }
			if (_enabled && !_destroyed && _go._activeH) Msg.Call(this, "OnEnable", null);
		}
		internal override void Deactivate()
		{
			if (_awoken && _enabled) Msg.Call(this, "OnDisable", null);
			StopAllCoroutines();
		}
		internal override void EnabledChanged() { Msg.Call(this, _enabled ? "OnEnable" : "OnDisable", null); }
		internal override void Die()
		{
			if (_awoken) Msg.Call(this, "OnDestroy", null);
			StopAllCoroutines();
			CancelInvoke();
			_destroyed = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCo(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Msg.Find(GetType(), methodName, false);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return EngineHost.StartCo(this, (IEnumerator)m.Invoke(this, Msg.Args(m, null)), methodName);
		}
		public void StopCoroutine(string methodName) { EngineHost.StopCo(c => c._owner == this && c._name == methodName); }
		public void StopAllCoroutines() { EngineHost.StopCo(c => c._owner == this); }

		public void Invoke(string methodName, float time) { EngineHost._invokes.Add(new EngineHost.Invocation { owner = this, name = methodName, time = Time.time + time }); }
		public void CancelInvoke() { EngineHost._invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { EngineHost._invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return EngineHost._invokes.Exists(i => i.owner == this && i.name == methodName); }
	}

	// Finds and calls script methods by name (messages, Invoke, life cycle), as the engine does.
	static class Msg
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> _cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			if (_cache.TryGetValue((type, name, withArg), out MethodInfo best)) return best;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && n <= 1 && (best == null || (n == 1) == withArg)) best = m;
				}
			return _cache[(type, name, withArg)] = best;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			Type pt = ps[0].ParameterType;
			return new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null) };
		}

		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Find(c.GetType(), name, value != null);
			if (m == null) return false;
			try {
				object r = m.Invoke(c, Args(m, value));
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return true;
		}
	}
}
