/*
 * Shows one friend in the key send list: SetFriend loads the portrait and name, and UpdateKeyTime
 * sets the send button and label from the friend's key time and renames the object to an
 * hours:minutes string. Tapping send posts a key request for the stored friend index. RecevieSend
 * stamps the key time with the current UTC time and refreshes the row.
 */
using UnityEngine;
using System;

public class UIUserKey : MonoBehaviour {
    [SerializeField]
    private UITexture _uiTextureIcon;
    [SerializeField]
    private UILabel _uiLabelName;
    [SerializeField]
    private UIButton _uiBUtton;
    [SerializeField]
    private UILabel _uiLabelSend;

    /// <summary>
    /// Stays -1 until SetFriend runs.
    /// </summary>
    private int _nFriendUserIndex = -1;

    public void SetFriend(int userIndex)
    {
        _nFriendUserIndex = userIndex;
        MysticTower.SFRIEND value;
        if (MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(userIndex, out value))
        {
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(value.iClass, value.iGender), _uiTextureIcon, false);
            _uiLabelName.text = value.sName;
            gameObject.name = UpdateKeyTime(value.sKeyTime);
        }
    }

    string UpdateKeyTime(string keyTime)
    {
        TimeSpan t;
        // While the time check passes, the button is disabled and the label shows the hours and
        // minutes; otherwise the label shows the request word.
        if (TimesUtility.TryGetTimeCheck(keyTime,1,out t))
        {
            _uiBUtton.isEnabled = false;
            _uiLabelSend.text = string.Format("{0:00}:{1:00}", t.Hours, t.Minutes);
        }
        else
        {
            _uiLabelSend.text = TextTranslation.GetText(T_ID.WORD_REQUEST);
        }
        return string.Format("{0:00}:{1:00}", t.Hours, t.Minutes);
    }

    public void BtnTouch_Send()
    {
        NetBase_Request.Send(R_ID.RequestKeyPostSend, _nFriendUserIndex);
    }

    public void RecevieSend()
    {
        MysticTower.SFRIEND value;
        if (MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(_nFriendUserIndex, out value))
        {
            value.sKeyTime = DateTime.UtcNow.ToString();
            gameObject.name = UpdateKeyTime(value.sKeyTime);
        }

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.OPEN_MAP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_End_OpenMap", SendMessageOptions.DontRequireReceiver);
        }
    }
}
