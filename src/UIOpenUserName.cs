/*
 * Holds a player's user index and DB index for a name label. On click it opens the user info menu,
 * using the label's text as the name. Clicks on the local player's own name, with no current
 * scene, or in the battle scene do nothing.
 */
using UnityEngine;

public class UIOpenUserName : MonoBehaviour
{
    public int UserIndex = 0;
    public byte DBIndex = 255;


    public void SetUserIndex(int userIndex)
    {
        UserIndex = userIndex;
    }

    public void SetDBIndex(byte _dbIndex)
    {
        DBIndex = _dbIndex;
    }


    void OnClick()
    {
        if (MonoSingleton<UserInfo>.Instance.iUserIndex == UserIndex)
            return;

        SceneBase curScene = MonoSingleton<SceneManager>.Instance.GetCurrentScene();
        if (curScene == null || curScene.name == "BattleScene")
        {
            return;
        }
        
		UIMenu_UserInfo uiUserInfo = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.MENU_USERINFO, null).GetComponent<UIMenu_UserInfo>();
        if (uiUserInfo != null)
        {
            uiUserInfo.SetUserName(GetComponent<UILabel>().text);
            uiUserInfo.SetUserInfo(UserIndex, DBIndex);
        }
    }
}
