/*
 * Lists a request row for every recent or friend entry when the panel is enabled. Each row is kept
 * by the friend's user index, so RecevieSend can refresh the one just sent to and lay the grid out
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIKey_Help_Send : MonoBehaviour
{
    [SerializeField]
    private GameObject _goUserKey;
    [SerializeField]
    private UIGrid _parent;
    public Transform tfFriend;

    private Dictionary<int, UIUserKey> _uiUserKeys = new Dictionary<int, UIUserKey>();

    void OnEnable()
    {
        foreach (MysticTower.SFRIEND friend in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
        {
            if (friend.iFriendType == (int)eFriendType.Recent ||
                friend.iFriendType == (int)eFriendType.Friend)
            {
                GameObject go = NGUITools.AddChild(_parent.gameObject, _goUserKey);
                UIUserKey uuk = go.GetComponent<UIUserKey>();
                if (uuk != null)
                {
                    uuk.SetFriend(friend.iUserIndex);
                    // Rows without a UIUserKey component stay in the grid but are not tracked.
                    _uiUserKeys.Add(friend.iUserIndex, uuk);
                }
            }
        }
        // The first row is exposed through tfFriend, and the open map tutorial step is sent only
        // after the rows exist.
        tfFriend = _parent.GetChild(0);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.OPEN_MAP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_3_OpenMap", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BtnTouch_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_KEY_HELP_SEND, true);
    }

    public void RecevieSend(int targetUserIndex)
    {
        UIUserKey balue;
        // Unknown indices are ignored.
        if (_uiUserKeys.TryGetValue(targetUserIndex, out balue))
        {
            balue.RecevieSend();
            _parent.Reposition();
        }
    }
}
