/*
 * On send, closes the gid panel (message box by default), then passes this object to OnClosed.
 */
using System;

public class UIButtonMessage_SelfClose : UIButtonMessage 
{
    public Action<UnityEngine.GameObject> OnClosed;
    public G_ID gid = G_ID.MESSAGEBOX;

    protected override void Send()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel( gid, false );

        if (OnClosed != null)
            OnClosed( gameObject );
    }
}
