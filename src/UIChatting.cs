/*
 * Keeps a scrolling chat log of at most MAX_CHAT_COUNT rows under a grid. SetTip, SetChat and
 * SetAlarm each first call CheckMaxCount. They then add a row prefab under the grid, name it by a
 * running counter, fill it, and reposition the grid and scroll view. The counter names are what
 * let CheckMaxCount find the oldest row.
 */
using UnityEngine;

public class UIChatting : MonoBehaviour {

    [SerializeField]
    private UIScrollView _uiScroll = null;

    [SerializeField]
    private UIGrid _uiGrid = null;

    [SerializeField]
    private GameObject _goItemChat = null;

    [SerializeField]
    private GameObject _goItemGet = null;

    /// <summary>
    /// Counts every row ever added; each new row is named with its current value, and this class
    /// never resets it.
    /// </summary>
    private int index = 0;

    private readonly int MAX_CHAT_COUNT = 30;

    void OnEnable()
    {
        // Re-lays out the rows and resets the scroll view each time the panel is enabled.
        _uiGrid.Ascending = true;
        _uiGrid.Reposition();
        _uiScroll.ResetPosition();
    }

    public void SetTip(string chat)
    {
        CheckMaxCount();

        GameObject go            = NGUITools.AddChild(_uiGrid.gameObject, _goItemChat);
        go.name                  = index.ToString();
        index++;

        UIChatItem uiChatting    = go.GetComponent<UIChatItem>();
        if (uiChatting != null)
        {
            uiChatting.SetTip(chat);
        }

        _uiGrid.Reposition();
        _uiScroll.ResetPosition();
    }

    public void SetChat(byte dbIndex, int userIndex, string userName, string chat)
    {
        CheckMaxCount();

        GameObject go = NGUITools.AddChild(_uiGrid.gameObject, _goItemChat);
        go.name = index.ToString();
        index++;

        UIChatItem uiChatting = go.GetComponent<UIChatItem>();
        if (uiChatting != null)
        {
            uiChatting.SetChat(dbIndex, userIndex, userName, chat);
        }

        _uiGrid.Reposition();
        _uiScroll.ResetPosition();
    }

    public void SetAlarm(MysticTower.SALARMMESSAGE msg)
    {
        CheckMaxCount();

        GameObject go = NGUITools.AddChild(_uiGrid.gameObject, _goItemGet);
        go.name = index.ToString();
        index++;

        UIChatGetItem uiChatGetItem = go.GetComponent<UIChatGetItem>();
        if (uiChatGetItem != null)
        {
            uiChatGetItem.SetAlarm(msg);
        }

        _uiGrid.Reposition();
        _uiScroll.ResetPosition();
    }

    public void CheckMaxCount()
    {
        if (_uiGrid.transform.childCount < MAX_CHAT_COUNT)
        {
            return;
        }

        // Once 30 rows exist, the oldest row still present is named index - 30. E.g. after 35 adds
        // (index 35), the next call removes row "5".
        Destroy(_uiGrid.transform.FindChild((index - MAX_CHAT_COUNT).ToString()).gameObject);
    }    

    public void OnClick_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.CHATTING, false);
    }
}
