using UnityEngine;
using System.Collections;

/// <summary>
/// The eyes of a character's face; the face texture keeps the open eyes at offset zero.
/// </summary>
public class FaceEyeAnimation : MonoBehaviour
{
	public IEnumerator SetOpenEyes()
	{
		// One frame later, so the victory pose set in the same frame is already showing.
		yield return null;

		EquipSetting setting = GetComponent<EquipSetting>();
		if (setting != null && setting.FaceObject != null)
		{
			foreach (SkinnedMeshRenderer smr in setting.FaceObject.GetComponentsInChildren<SkinnedMeshRenderer>())
				smr.material.mainTextureOffset = Vector2.zero;
		}
	}
}
