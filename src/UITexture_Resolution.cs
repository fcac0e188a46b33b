/*
 * Sets the attached UITexture's height once, on Awake: 810 under letterbox, or the manual UI
 * height plus 10 otherwise.
 */
using UnityEngine;

public class UITexture_Resolution : MonoBehaviour
{
	UITexture _uiTex;

	// Use this for initialization
	void Awake ()
	{
		_uiTex = GetComponent<UITexture>();

		CalcResolution();
	}
	
	void CalcResolution()
	{
		if( UIManager.Instance.IsLetterBox )
		{
			_uiTex.height = 810;
		}else{
			// For example, an nManualHeight of 720 gives a height of 730.
			_uiTex.height = UIManager.Instance.nManualHeight + 10;
		}

	}
}
