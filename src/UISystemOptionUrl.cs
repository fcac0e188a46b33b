/*
 * Drives a panel of link buttons. On start it enables or disables each serialized button from the
 * web view URL table, then sets the sixth button by scene. The Notice handler opens an in-game web
 * view panel. The other link handlers pass a URL from the same table manager to
 * Application.OpenURL. Prolog sets a global flag before opening the intro movie panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISystemOptionUrl : MonoBehaviour
{
	[SerializeField]
	private List<UIButton> _uiButton = new List<UIButton>();

	void Start ()
	{
		WebViewUrlTable webViewUrlTable = MonoSingleton<TableManager>.Instance.GetTable( TableType.WebViewUrlTable ) as WebViewUrlTable;

		if( webViewUrlTable != null )
		{
			foreach( WebViewUrlInfo info in webViewUrlTable.GetDictionary.Values )
			{
				// Table indexes are 1-based: index 1 maps to _uiButton[0]. Indexes at zero or
				// below, or past the list's end, are skipped, so index 7 with six buttons changes
				// nothing.
				if( info.index <= 0 )
					continue;

				if( info.index > _uiButton.Count )
					continue;

				_uiButton[(info.index-1)].isEnabled = info.use;
			}
		}

		var currentScreen = MonoSingleton<SceneManager>.Instance.GetCurrentScene();

		// This runs after the table loop, so the scene check overrides whatever the table set for
		// button index 5.
		if( currentScreen != null && currentScreen.name == "BattleScene" )
		{
			_uiButton[5].isEnabled = false;
		}
		else
		{
			_uiButton[5].isEnabled = true;
		}
	}

    void OnEnable()
	{
	}

	public void BtnTouch_Notice()
	{
        var webViewPopup = MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.WEBVIEW_NOTICE, null ).GetComponent<UIWebView_Notice>();
        
	    webViewPopup.StartWebView( MonoSingleton<TableManager>.Instance.GetWebViewUrl( (int)WEBVIEW_DATA_IDX.NOTICE ) );
	}

	public void BtnTouch_Customer()
	{ 
		Application.OpenURL( MonoSingleton<TableManager>.Instance.GetWebViewUrl( (int)WEBVIEW_DATA_IDX.CUSTOMER_CENTER ) );
	}

	public void BtnTouch_GameGuide()
	{
		Application.OpenURL( MonoSingleton<TableManager>.Instance.GetWebViewUrl( (int)WEBVIEW_DATA_IDX.GAME_GUIDE ) );
    }

	public void BtnTouch_CallCenter()
	{
        Application.OpenURL( MonoSingleton<TableManager>.Instance.GetWebViewUrl( (int)WEBVIEW_DATA_IDX.CALLCENTER ) );
	}

    public void BtnTouch_Cafe()
	{
        Application.OpenURL( MonoSingleton<TableManager>.Instance.GetWebViewUrl( (int)WEBVIEW_DATA_IDX.CAFE ) );
	}

	public void BtnTouch_Prolog()
	{
		GameSetting.GS_PROLOG = true;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.INTRO_MOVIE );
	}

	public void BtnTouch_Creator()
	{
	}
}
