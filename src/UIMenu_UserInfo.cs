/*
 * Holds the index and database index of the user being shown, set through SetUserInfo. The
 * character-info button requests that user's info from the server with both values, then closes
 * the panel.
 */
using UnityEngine;

public class UIMenu_UserInfo : MonoBehaviour {

    #region SerializeField
    [SerializeField] private UILabel _uiLabelUserName;
    #endregion

    public int UserIndex;
    /// <summary>
    /// Stays 255 until SetUserInfo sets it.
    /// </summary>
    public byte DBIndex = 255;

    public void SetUserName(string userName)
    {
        _uiLabelUserName.text = userName;
    }

    public void SetUserInfo(int _userIndex, byte _dbIndex)
    {
        UserIndex = _userIndex;
        DBIndex = _dbIndex;
    }

    #region Touch Buton

    /// <summary>
    /// 유저 정보 화면 끄기
    /// </summary>
    public void BtnTouch_Exit()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.MENU_USERINFO, true);
    }

    public void BtnTouch_CharInfo()
    {
        NetBase_Request.Send(R_ID.RequestOtherUserInfo, UserIndex, DBIndex);
        BtnTouch_Exit();
    }
    #endregion

}
