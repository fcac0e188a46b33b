// Stand-in for the web view plugin: it holds what it was told to show; there is no browser.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public Action<string> Callback { get; private set; }
	public string Url { get; private set; }
	public bool Visible { get; private set; }
	public int[] Margins { get; private set; } = new int[4];

	public void Init(Action<string> cb) { Callback = cb; }
	public void LoadURL(string url) { Url = url; }
	public void SetMargins(int left, int top, int right, int bottom) { Margins = new int[] { left, top, right, bottom }; }
	public void SetVisibility(bool v) { Visible = v; }
}
