// Stand-in for the UI toolkit (NGUI): event delegates and the tweens that move a value over their duration, frame by frame.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return false;
		m.Invoke(target, new object[m.GetParameters().Length]);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}

	public static void Set(List<EventDelegate> list, Callback callback) { if (list != null) { list.Clear(); list.Add(new EventDelegate(callback)); } }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.mCallback == callback) return d;
		EventDelegate n = new EventDelegate(callback);
		list.Add(n);
		return n;
	}
}

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// Only Once exists here; NGUI's UITweener also offers Loop and PingPong.
	/// </summary>
	public enum Style { Once }
	public static UITweener current;
	public Style style = Style.Once;
	public float delay, duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;
	bool mStarted;
	float mWait, mFactor;

	protected void Update()
	{
		// Always the unscaled frame time here; NGUI uses Time.deltaTime when ignoreTimeScale is
		// off, so time scaling never slows these tweens.
		float delta = RealTime.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		else if (mWait > 0f) mWait -= delta;
		if (mWait > 0f) return;
		mFactor += (duration > 0f ? 1f / duration : 1000f) * delta;
		// The factor reaches OnUpdate unchanged, so motion is always linear; NGUI first passes it
		// through the tween's method or animationCurve.
		if (duration != 0f && mFactor <= 1f) { OnUpdate(mFactor); return; }
		mFactor = 1f;
		OnUpdate(1f);
		enabled = false;
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	public void PlayForward() { enabled = true; }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = 0f;
		OnUpdate(0f);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect == null) rect = GetComponentInChildren<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenFOV : UITweener
{
	public float from = 45f, to = 45f;
	protected override void OnUpdate(float factor)
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) cam.fieldOfView = Mathf.Lerp(from, to, factor);
	}
}
