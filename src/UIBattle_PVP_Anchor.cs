/*
 * Each time this object is enabled, it points the view camera's UIViewport corners at this
 * object's "Anchor - TopLeft" and "Anchor - BottomRight" children.
 */
using UnityEngine;

/// <summary>
/// PvP배틀상태에서 Anchor 잡기
/// </summary>
public class UIBattle_PVP_Anchor : MonoBehaviour {
	

	
	void OnEnable()
	{
		UIViewport script = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		script.topLeft = this.transform.FindChild("Anchor - TopLeft");
		script.bottomRight = this.transform.FindChild("Anchor - BottomRight");
	}
}
