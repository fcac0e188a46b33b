/*
 * Small notice panel that sets its label to the translated MSG_PVP_BATCH text each time it is
 * enabled and closes itself from its close button.
 */
using UnityEngine;

public class UILobby_PVP_Batch : MonoBehaviour 
{
	[SerializeField]
	private UILabel _labelText;

    void OnEnable()
    {
		_labelText.text = TextTranslation.GetText(T_ID.MSG_PVP_BATCH);
    }

    public void BtnTouch_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_PVP_BATCH, true);
    }
}
