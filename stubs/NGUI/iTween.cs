// Stand-in for iTween: MoveTo and LookTo reach their target over the given time (or speed) and then send oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, linear }
	Hashtable mArgs;
	string mType;
	bool mStarted, mLocal;
	float mTime = 1f, mElapsed;
	EaseType mEase = EaseType.easeOutExpo;
	Vector3 mFrom, mTo;
	Quaternion mRotFrom, mRotTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		// An odd count silently drops the last argument here; iTween logs an error and returns
		// null instead.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look"); }

	// A new tween of a kind replaces the one of that kind already running on the object.
	static void Launch(GameObject go, Hashtable args, string type)
	{
		foreach (iTween old in go.GetComponents<iTween>()) if (old.mType == type) { old.enabled = false; Destroy(old); }
		Hashtable clean = new Hashtable();
		// Only position, looktarget, time, speed, easetype, islocal and the oncomplete keys are
		// ever read, so delay, onstart and onupdate have no effect here, unlike in iTween.
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLower()] = e.Value;
		iTween tw = go.AddComponent<iTween>();
		tw.mType = type;
		tw.mArgs = clean;
		if (clean.Contains("position") && clean["position"] is Transform) clean["position"] = ((Transform)clean["position"]).position;
		if (clean.Contains("looktarget") && clean["looktarget"] is Transform) clean["looktarget"] = ((Transform)clean["looktarget"]).position;
		if (clean.Contains("time")) tw.mTime = Convert.ToSingle(clean["time"]);
		if (clean.Contains("easetype")) tw.mEase = (EaseType)Enum.Parse(typeof(EaseType), clean["easetype"].ToString(), true);
		if (clean.Contains("islocal")) tw.mLocal = (bool)clean["islocal"];
	}

	void Begin()
	{
		Transform t = transform;
		if (mType == "move") {
			mFrom = mLocal ? t.localPosition : t.position;
			mTo = mArgs.Contains("position") ? (Vector3)mArgs["position"] : mFrom;
			if (mArgs.Contains("speed")) mTime = Vector3.Distance(mFrom, mTo) / Convert.ToSingle(mArgs["speed"]);
		} else {
			mRotFrom = t.rotation;
			Vector3 dir = (Vector3)mArgs["looktarget"] - t.position;
			mRotTo = dir.sqrMagnitude > 0f ? Quaternion.LookRotation(dir) : mRotFrom;
		}
	}

	protected void Update()
	{
		if (!mStarted) { mStarted = true; Begin(); }
		mElapsed += Time.deltaTime;
		float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		float e = p >= 1f ? 1f : mEase == EaseType.linear ? p : 1f - Mathf.Pow(2f, -10f * p);
		if (mType == "look") transform.rotation = Quaternion.Slerp(mRotFrom, mRotTo, e);
		else {
			Vector3 pos = mFrom + (mTo - mFrom) * e;
			if (mLocal) transform.localPosition = pos; else transform.position = pos;
			if (mArgs.Contains("looktarget")) {
				Vector3 dir = (Vector3)mArgs["looktarget"] - transform.position;
				if (dir.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(dir);
			}
		}
		if (p < 1f) return;
		enabled = false;
		Destroy(this);
		if (!mArgs.Contains("oncomplete")) return;
		GameObject target = mArgs.Contains("oncompletetarget") ? (GameObject)mArgs["oncompletetarget"] : gameObject;
		target.SendMessage((string)mArgs["oncomplete"], mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
