using UnityEngine;

/// <summary>
/// Sits on a unit's top dummy, so the unit's name bar shows and hides together with the unit.
/// </summary>
public class UIName_Dm : MonoBehaviour
{
	public GameObject goUIName = null;

	void OnEnable()
	{
		if (goUIName != null)
			goUIName.SetActive(true);
	}

	void OnDisable()
	{
		if (goUIName != null)
			goUIName.SetActive(false);
	}
}
