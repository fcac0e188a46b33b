/*
 * Opens a web view on a URL passed by the caller, with its margin at the top instead of the
 * bottom; exit destroys it and closes the WEBVIEW_NOTICE panel.
 */
using UnityEngine;
using System;

public class UIWebView_Notice : MonoBehaviour {

	private WebViewObject 				webViewObject;

	float _fScreenH;

	void Awake(){
		// 화면의 해상도
		UIRoot root = UIManager.Instance.goSystemRoot2.GetComponent<UIRoot>();
		_fScreenH = (float)Screen.height/(float)root.activeHeight;	
	}

	public void StartWebView (string url) {		
		String strTemp = url;
		
		webViewObject =
		new GameObject("WebViewObject").AddComponent<WebViewObject>();
		webViewObject.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
		webViewObject.LoadURL( strTemp);
		webViewObject.SetVisibility(true);
		// The top margin is 100 virtual units in pixels, e.g. 150 at a ratio of 1.5.
		webViewObject.SetMargins(0, (int)(100.0f * _fScreenH), 0, 0);

	}

	public void BtnTouch_Exit()
	{
		// The WebViewObject is destroyed before the panel closes.
		Destroy(webViewObject);
		UIManager.Instance.ClosePanel(G_ID.WEBVIEW_NOTICE, true);
	}

}
