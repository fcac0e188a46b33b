// Stand-in for the UI toolkit (NGUI): NGUITools, NGUIText, NGUIMath and RealTime helpers.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	// Activating turns the children on too when all of them are off.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i) if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	// Taken off its parent first, so a grid repositioned in the same frame no longer counts it.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		Camera cam = Camera.main;
		return cam != null ? cam : Camera.allCameras.FirstOrDefault();
	}
}

public static class NGUIText
{
	public enum SymbolStyle { None, Normal }
	static readonly Regex mSymbol = new Regex(@"\[(?:[0-9a-fA-F]{8}|[0-9a-fA-F]{6}|[0-9a-fA-F]{2}|-|/?[bisuc]|/?su[bp]|url=[^\]]*|/url)\]");
	public static string StripSymbols(string text) { return text == null ? null : mSymbol.Replace(text, ""); }
}

public static class NGUIMath
{
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float t = 0.001f * strength;
		for (int i = 0; i < ms; ++i) from = Mathf.Lerp(from, to, t);
		return from;
	}
}

// Time that the time scale does not touch.
public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
