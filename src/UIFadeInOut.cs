/*
 * Waits until the attached Animation stops playing, then clears IsPlay and closes its own panel
 * through UIManager.
 */
using UnityEngine;
using System.Collections;

public class UIFadeInOut : MonoBehaviour
{
	private Animation	_anim;

	public bool IsPlay = true;

	void Awake()
	{
		IsPlay = false;
		_anim = GetComponent<Animation>();
	}

	public IEnumerator Start()
	{
		while (_anim.isPlaying)
		{
			yield return null;
		}

		IsPlay = false;
		MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
	}
}
