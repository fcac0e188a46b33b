/*
 * Shows the given text in the label, then destroys its own GameObject two seconds later.
 */
using UnityEngine;
using System.Collections;

public class UIVoice : MonoBehaviour
{
	[SerializeField] UILabel _UILabel;

	public void SetText(string text)
	{
		_UILabel.text = text;

		// Each call starts another timer.
		StartCoroutine("EndVoice");
	}

	IEnumerator EndVoice()
	{
		yield return new WaitForSeconds(2.0f);
		Destroy(this.gameObject);
	}
}
