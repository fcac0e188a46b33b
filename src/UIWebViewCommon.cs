/*
 * Works like the notice web view, but the caller passes the URL to StartWebView, which nothing
 * here calls on its own; exit closes the WEBVIEW_COMMON panel.
 */
using UnityEngine;
using System;

public class UIWebViewCommon : MonoBehaviour {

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
		// The bottom margin is 100 virtual units converted to pixels, e.g. 150 at a ratio of 1.5.
		webViewObject.SetMargins(0, 0, 0, (int)(100.0f * _fScreenH));

	}

	public void BtnTouch_Exit()
	{
		// The WebViewObject is destroyed before the panel closes.
		Destroy(webViewObject);
		UIManager.Instance.ClosePanel(G_ID.WEBVIEW_COMMON, true);
	}

}
