/*
 * Opens a native web view on the notice URL at Start, keeping a bottom strip free for the NGUI
 * controls, and removes it on exit. Awake runs first, so _fScreenH is set before the margin is
 * computed. If the toggle is on at exit, the current UTC day of the month is saved to PlayerPrefs.
 */
using UnityEngine;
using System;

public class UIWebView : MonoBehaviour {

	[SerializeField] UIToggle			_uiToggle;
	private WebViewObject 				webViewObject;

	float _fScreenH;



	void Awake(){
		// 화면의 해상도
		UIRoot root = UIManager.Instance.goSystemRoot2.GetComponent<UIRoot>();
		// This is screen pixels per NGUI virtual unit, e.g. 1080 / 720 = 1.5.
		_fScreenH = (float)Screen.height/(float)root.activeHeight;	
	}

	// Use this for initialization
	void Start () {
		StartWebView();
	}

	public void StartWebView () {
		webViewObject =
		new GameObject("WebViewObject").AddComponent<WebViewObject>();
		webViewObject.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		webViewObject.LoadURL(GameSetting.URL_NOTICE);
		webViewObject.SetVisibility(true);
		// The bottom margin reserves 100 virtual units; at a ratio of 1.5 that is 150 pixels.
		webViewObject.SetMargins(0, 0, 0, (int)(100.0f * _fScreenH));
	}

	public void BtnTouch_Exit()
	{
		if(_uiToggle.value == true)
		{
			// Only the day of the month (1–31) is stored, not a full date.
			PlayerPrefs.SetInt("GS_WEBVIEW", System.DateTime.UtcNow.Day);
		}

		Destroy(webViewObject);
		UIManager.Instance.ClosePanel(G_ID.WEBVIEW_NOTICE, true);
	}

}
