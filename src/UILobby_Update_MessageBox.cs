/*
 * Closes the update message box panel when its close button is clicked.
 */
using UnityEngine;

public class UILobby_Update_MessageBox : MonoBehaviour
{
    public void BtnClick_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_UPDATE_MESSAGEBOX,true);
    }
}
