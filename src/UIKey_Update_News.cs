/*
 * OK closes the key news panel, then asks the UI manager to check for forced panels.
 */
using UnityEngine;

public class UIKey_Update_News : MonoBehaviour
{
    public void BtnTouch_OK()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_KEY_NEWS, true);
        MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
    }
}
