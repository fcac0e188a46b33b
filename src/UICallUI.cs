using UnityEngine;

// On a panel that another opens as its caller: UIManager.OpenPanel hands the caller over by SetCallUI, and the panel's
// "ReturnBack" message opens the caller again.
public class UICallUI : MonoBehaviour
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
