using UnityEngine;

/// <summary>
/// On a panel that another one opens in its place: keeps the panel UIManager.OpenPanel names as the caller
/// (SetCallUI) and opens it again when the panel sends ReturnBack on closing.
/// </summary>
public class UIReturnBack : MonoBehaviour
{
	private GameObject _goCall = null;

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
