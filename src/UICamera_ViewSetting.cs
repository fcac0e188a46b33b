using UnityEngine;

public class UICamera_ViewSetting : MonoBehaviour
{
	public Transform tfCharParent;	// parent of the 3D model shown in this view
}
