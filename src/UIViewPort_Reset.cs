/*
 * Each time this object is enabled, it looks up the panel whose G_ID name is in _strMainName and
 * asks that panel to redo its viewport setup through SendMessage.
 */
using UnityEngine;

public class UIViewPort_Reset : MonoBehaviour
{
	[SerializeField] string _strMainName = string.Empty;

	void OnEnable()
	{
		if( string.IsNullOrEmpty(_strMainName) )
			return;
		
		// Enum.Parse throws if the text matches no G_ID member, so the name must be spelled
		// exactly as the enum member.
		G_ID eGID = (G_ID)System.Enum.Parse(typeof(G_ID), _strMainName);
		
		UIPanel pMainUI = UIManager.Instance.GetPanel(eGID);
		
		if( pMainUI == null)
			return;
		
		pMainUI.SendMessage("CallViewPortSetting", SendMessageOptions.DontRequireReceiver);

	}
}
