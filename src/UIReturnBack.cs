using UnityEngine;

/// <summary>
/// Keeps the panel that opened this one (UIManager.OpenPanel sends SetCallUI) and opens it again
/// when the panel sends ReturnBack on closing.
/// </summary>
public class UIReturnBack : MonoBehaviour
{
	private GameObject _goCallUI;

	void SetCallUI(GameObject call)
	{
		_goCallUI = call;
	}

	void ReturnBack()
	{
		if (_goCallUI != null)
		{
			MonoSingleton<UIManager>.Instance.OpenPanel(_goCallUI.GetComponent<UIPanel>());
		}
	}
}
