using UnityEngine;

/// <summary>
/// On a panel that goes back where it came from: UIManager.OpenPanel sends it the calling panel
/// (SetCallUI), and the panel's close handler sends ReturnBack before it closes, which opens the
/// caller again.
/// </summary>
public class UIReturnBack : MonoBehaviour
{
	GameObject _goCall;

	void SetCallUI(GameObject call)
	{
		_goCall = call;
	}

	void ReturnBack()
	{
		if (_goCall != null)
			MonoSingleton<UIManager>.Instance.OpenPanel(_goCall.GetComponent<UIPanel>());
	}
}
