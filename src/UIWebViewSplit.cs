/*
 * Shows two web views side by side, the privacy policy on the left and the terms of service on the
 * right. BTN_CHANGE enables the button only while both toggles are on. BtnTouch_Exit checks both
 * toggles again, saves acceptance under GS_WEBVIEW_SPLIT, then destroys both views and closes the
 * panel.
 */
using UnityEngine;

public class UIWebViewSplit : MonoBehaviour {

	[SerializeField] UIToggle			_uiToggle;
	[SerializeField] UIToggle			_uiToggle2;
	[SerializeField] UIButton			_ujButton;
	private WebViewObject 				webViewObject;
	private WebViewObject 				webViewObject2;

	float _fScreenH;



	void Awake(){
		// 화면의 해상도
		UIRoot root = UIManager.Instance.goSystemRoot2.GetComponent<UIRoot>();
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
		webViewObject.LoadURL(GameSetting.URL_PRIVACY_POLICY);
		webViewObject.SetVisibility(true);
		// A right margin of half the screen plus 5 keeps this view in the left half. The top
		// margin casts _fScreenH to int before multiplying, so a ratio of 1.5 gives 10 pixels, not
		// 15.
		webViewObject.SetMargins(5, (int)_fScreenH *10, Screen.width/2 + 5 , (int)(100.0f * _fScreenH));


		webViewObject2 =
			new GameObject("WebViewObject2").AddComponent<WebViewObject>();
		webViewObject2.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
		webViewObject2.LoadURL(GameSetting.URL_TERMS_OF_SERVICE);
		webViewObject2.SetVisibility(true);
		// This mirrors the first view: a left margin of half the screen plus 5 places it in the
		// right half.
		webViewObject2.SetMargins(Screen.width/2 + 5,(int)_fScreenH*10, 5, (int)(100.0f * _fScreenH));
	}

	public void BTN_CHANGE()
	{
		// With only one toggle checked, the button is disabled.
		if(_uiToggle.value == true && _uiToggle2.value == true)
		{
			_ujButton.isEnabled = true;
		}
		else
		{
			_ujButton.isEnabled = false;
		}
	}

	public void BtnTouch_Exit()
	{
		if(_uiToggle.value == true && _uiToggle2.value == true)
		{
			PlayerPrefs.SetInt("GS_WEBVIEW_SPLIT", 1);
		}
		else
		{
			// Unless both toggles are on, the views stay open and nothing is saved.
			return;
		}
		

		Destroy(webViewObject);
		Destroy(webViewObject2);
		UIManager.Instance.ClosePanel(G_ID.WEBVIEW_SPLIT, true);
	}

}
