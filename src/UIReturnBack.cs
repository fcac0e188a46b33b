using UnityEngine;

// Remembers the panel that opened this one (UIManager.OpenPanel sends SetCallUI) and opens it again on ReturnBack.
public class UIReturnBack : MonoBehaviour
{
	GameObject _goCall;

	public void SetCallUI(GameObject call)
	{
		_goCall = call;
	}

	public void ReturnBack()
	{
		if (_goCall != null)
			MonoSingleton<UIManager>.Instance.OpenPanel(_goCall.GetComponent<UIPanel>());
	}
}
