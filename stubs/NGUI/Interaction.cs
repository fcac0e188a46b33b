// Stand-in for the UI toolkit (NGUI): touch notification, buttons, toggles, inputs, bars and scroll views.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (NGUITools.GetActive(go)) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// The touch stand-in's tap: press, release and click on go, as a touch on its collider does. False when go cannot be touched.
	public static bool Tap(GameObject go)
	{
		Collider col = go != null ? go.GetComponent<Collider>() : null;
		if (!NGUITools.GetActive(go) || (col != null && !col.enabled)) return false;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled {
		get { Collider col = GetComponent<Collider>(); return enabled && (col == null || col.enabled); }
		set { Collider col = GetComponent<Collider>(); if (col != null) col.enabled = value; else enabled = value; }
	}

	protected void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	protected void OnClick() { if (enabled) Send(); }

	protected virtual void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;
	protected void OnClick() { if (onClick != null) onClick(gameObject); }
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;
	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive, mStarted;

	// In a group a toggle cannot be switched off directly: one stays on.
	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set { if (!mStarted) startsActive = value; else if (group == 0 || value) Set(value); }
	}

	protected void OnEnable() { list.Add(this); }
	protected void OnDisable() { list.Remove(this); }
	// The first state is always announced, so toggled objects start in step.
	protected void Start() { mStarted = true; mIsActive = !startsActive; Set(startsActive); }
	protected void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray()) if (t != null && t != this && t.group == group) t.Set(false);
		if (mIsActive == state) return;
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}
}

// Shows the activate objects (and hides the deactivate ones) while the toggle beside it is on: a tab's page.
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

	public void Toggle()
	{
		bool val = UIToggle.current.value;
		if (!enabled) return;
		foreach (GameObject go in activate) go.SetActive(val);
		foreach (GameObject go in deactivate) go.SetActive(!val);
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput selection;
	public UILabel label;
	[SerializeField] protected string mValue = "";

	public string value {
		get { return mValue; }
		set { mValue = value ?? ""; if (label != null) label.text = mValue; }
	}
	public bool isSelected {
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;
	public void ResetPosition() { if (verticalScrollBar != null) verticalScrollBar.value = 0f; }
	public void Scroll(float delta) { }
	public void SetNoDrag(bool on) { }
}

public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target) { }
}

public class UISpriteAnimation : MonoBehaviour
{
	public void Reset() { }
}
