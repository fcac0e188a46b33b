using UnityEngine;

/// <summary>
/// Progress box shown during heart sending, reading "now sending a heart to &lt;name&gt;".
/// </summary>
public class UILobby_Friend_HeartBox : MonoBehaviour
{
    [SerializeField] private UILabel _labelNote;

    /// <summary>
    /// 메시지 설정 함수
    /// </summary>
    /// <param name="userName">사용자 이름</param>
    public void SetMsg(string userName)
    {
        _labelNote.text = string.Format(TextTranslation.GetText(T_ID.MSG_FRIEND_NOW_SEND_HEART), userName);	
    }

    /// <summary>
    /// 취소 버튼 클릭 시 처리 하는 함수
    /// </summary>
    public void BtnClick_Cancle()
    {
        var friendPanel = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();
        if(friendPanel != null)
        {
            // Cancel asks the friend panel to stop the ongoing send-all before closing this box.
            friendPanel.CancleHeartSendAll();
        }
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_FRIEND_HEART_BOX, true);
    }
}
