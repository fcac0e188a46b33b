/*
 * While enabled, scales the view camera's UIViewport fullSize by the manual UI height over a 720
 * base, and puts it back to 1 when disabled.
 */
using UnityEngine;

public class UIView_Resolution : MonoBehaviour
{
	UIViewport _viewPort;

	// Use this for initialization
	void Awake ()
	{
		_viewPort = UIManager.Instance.goViewCamera.GetComponent<UIViewport>();
	}

	void OnDestroy()
	{
		_viewPort = null;
	}

	void OnEnable()
	{
		// The float cast avoids integer division; for example, a height of 810 gives 1.125.
		_viewPort.fullSize = (float)UIManager.Instance.nManualHeight / 720.0f;
	}

	void OnDisable()
	{
		_viewPort.fullSize = 1.0f;
	}
	
}
