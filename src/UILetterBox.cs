using UnityEngine;

/// <summary>
/// UI letter box.
/// </summary>

public class UILetterBox : MonoBehaviour
{
	[SerializeField] UISprite[] _uiSpriteLetterBox = new UISprite[2];

	void OnDestroy()
	{
		_uiSpriteLetterBox = null;
	}

	private void Awake()
	{
		MonoSingleton<UIManager>.Instance.IsLetterBox = true;
		MonoSingleton<UIManager>.Instance.nLetterBoxHeight = (int)( ( MonoSingleton<UIManager>.Instance.nManualHeight * 80f ) / 960f );
		MonoSingleton<UIManager>.Instance.nAnchorOffset = (int)( ( Screen.height / 960f ) * 80f );
		
		#if UNITY_EDITOR
		Debug.Log( "Letter Box Height : " + MonoSingleton<UIManager>.Instance.nLetterBoxHeight );
		Debug.Log( "Anchor Offset : " + MonoSingleton<UIManager>.Instance.nAnchorOffset );
		#endif

		for ( int i = 0; i < 2; ++i )
		{
			_uiSpriteLetterBox[i].height = MonoSingleton<UIManager>.Instance.nLetterBoxHeight;
		}
	}
}
