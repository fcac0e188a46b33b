/*
 * Builds and runs the lobby mailbox. UpdatePostBox turns each post in UserInfo.MailList into a
 * UIWindow_MailItem row under one of five grids, then selects the first tab that is not empty.
 * UILobby_Mail_Tab calls the TabNum setter when a tab opens, and the setter decides whether the
 * receive-all button is shown and enabled. ReceiveGetPost handles the result of one claim: it
 * removes that post's row and updates the currency shown. A receive-all run claims one post per
 * call: BtnClick_AllReceive sends the first claim, each ReceiveGetPost adds its amount to a
 * running sum in TempStorage and sends the next, and setting IsAllReceive to false ends the run
 * with one summary message.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILobby_Mail : MonoBehaviour
{
    #region SerializeField
    /// <summary>
    /// All four arrays are indexed by tab number. _uiGrids, _goNewIcons and _uiToggles need at
    /// least five entries for the loop in UpdatePostBox.
    /// </summary>
    [SerializeField] private UIGrid[] _uiGrids = null;
    [SerializeField] private GameObject[] _goNewIcons = null;
    [SerializeField] private UIToggle[] _uiToggles = null;
    [SerializeField] private UIScrollView[] _uiScrollViews = null;
    [SerializeField] private UIButton _uiBtnAllRecv = null;
    /// <summary>
    /// Row prefab. Each instance must carry a UIWindow_MailItem, which is read right after
    /// NGUITools.AddChild.
    /// </summary>
    [SerializeField] private GameObject _goPrefab = null;
    #endregion

    #region Private variables
    /// <summary>
    /// Taken from this same GameObject in Awake. It refreshes the shown heart, potion, gold and
    /// cash values.
    /// </summary>
    private UICashItemInfo _scCashInfo = null;
    /// <summary>
    /// The tab whose grid and scroll view the receive-all run and ReceiveGetPost work on. OnEnable
    /// resets it to 0.
    /// </summary>
    private int _nTabNum = 0;
    /// <summary>
    /// True while a receive-all run is in progress. It suppresses the per-post message boxes in
    /// ReceiveGetPost.
    /// </summary>
    private bool _isAllReceive = false;

    /// <summary>
    /// Rows are keyed by iPostIndex so ReceiveGetPost can find the row for a reply. UpdatePostBox
    /// rebuilds it from scratch.
    /// </summary>
    private Dictionary<int, UIWindow_MailItem> _uiWindowMailItems = new Dictionary<int, UIWindow_MailItem>();
    #endregion

    #region Public properties
    /// <summary>
    /// Write-only. Switching tabs re-evaluates the receive-all button and rewinds that tab's scroll
    /// view.
    /// </summary>
    public int TabNum
    {
        set
        {
            _nTabNum = value;
            // Grid 4 holds every post type that UpdatePostBox does not route to tabs 0 to 3, so
            // tab 4 never offers receive-all.
            if (_nTabNum == 4)
            {
                _uiBtnAllRecv.gameObject.SetActive(false);
            }
            else
            {
                _uiBtnAllRecv.gameObject.SetActive(true);

                // The button is enabled only if the tab holds at least one heart, potion, gold or
                // cash post. These are the same kinds SendAllReceive_OnePost will claim.
                bool goPush = false;
                for (int i = 0; i < _uiGrids[_nTabNum].transform.childCount; i++)
                {
                    UIWindow_MailItem uiWindowMail = _uiGrids[_nTabNum].GetChild(i).GetComponent<UIWindow_MailItem>();
                    if (uiWindowMail != null)
                    {
                        PostType postType = (PostType)uiWindowMail.Post.iPostType;

                        if (postType == PostType.Post_Heart ||
                            postType == PostType.Post_Potion ||
                            postType == PostType.Post_Gold ||
                            postType == PostType.Post_Cash)
                        {
                            goPush = true;
                            break;
                        }
                    }
                }
				_uiBtnAllRecv.isEnabled = goPush;
            }

            _uiScrollViews[_nTabNum].ResetPosition();
        }
    }

    /// <summary>
    /// Reading is plain. Setting it to false is how SendAllReceive_OnePost ends a receive-all run.
    /// </summary>
    public bool IsAllReceive
    {
        get { return _isAllReceive; } 
        set
        {
            // The summary runs only when the run claimed something: BtnClick_AllReceive zeroes
            // GetPostValue and each reply adds its AddValue. The tab number picks which currency
            // is written, matching the message key used in each branch.
            if (value == false && MonoSingleton<TempStorage>.Instance.GetPostValue > 0)
            {
                if (_nTabNum == 0)
                {
                    // GetPostTotalValue holds the total from the last reply, so the shown value is
                    // set to it rather than increased. For hearts and potions it is narrowed to
                    // short.
                    _scCashInfo.UpdateUserHeart((short)MonoSingleton<TempStorage>.Instance.GetPostTotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_HEART), Utility.InsertComma(MonoSingleton<TempStorage>.Instance.GetPostValue)), null);
                }
                else if (_nTabNum == 1)
                {
                    MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion = (short)MonoSingleton<TempStorage>.Instance.GetPostTotalValue;
                    _scCashInfo.UpdateUserGamePotion();
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_POTION), Utility.InsertComma(MonoSingleton<TempStorage>.Instance.GetPostValue)), null);
                }
                else if (_nTabNum == 2)
                {
                    _scCashInfo.UpdateGold(MonoSingleton<TempStorage>.Instance.GetPostTotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_GOLD), Utility.InsertComma(MonoSingleton<TempStorage>.Instance.GetPostValue)), null);
                }
                else if (_nTabNum == 3)
                {
                    _scCashInfo.UpdateUserCash(MonoSingleton<TempStorage>.Instance.GetPostTotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_CASH), Utility.InsertComma(MonoSingleton<TempStorage>.Instance.GetPostValue)), null);
                }

                // Rewinds the list after the run's rows were removed.
                _uiScrollViews[_nTabNum].ResetPosition();
            }

            // Stored after the summary. Setting it to true does nothing else.
            _isAllReceive = value; 
        }
    }
    #endregion

    #region MonoBehaviour function
    private void Awake()
    {
        // An already assigned UICashItemInfo is kept; otherwise the one on this GameObject is
        // used.
        if (_scCashInfo == null)
            _scCashInfo = gameObject.GetComponent<UICashItemInfo>();
    }

    /// <summary>
    /// Each time the panel is shown it starts on tab 0, outside any receive-all run, and rebuilds
    /// every row from the current mail list.
    /// </summary>
    private void OnEnable()
    {
        _nTabNum = 0;
        _isAllReceive = false;
        UpdatePostBox();
    }
    #endregion

    #region Packet function
    public void UpdatePostBox()
    {
        // DestroyImmediate is used instead of Destroy so the old rows leave their grids now.
        // Otherwise the childCount checks below would still count them this frame.
        foreach (var item in _uiWindowMailItems.Values)
            DestroyImmediate(item.gameObject);

        _uiWindowMailItems.Clear();

        foreach (var item in MonoSingleton<UserInfo>.Instance.MailList.Values)
        {
            UIGrid uiGrid = null;
            // Routing: post types 1, 5 and 6 share grid 0, and types 2 to 4 go to grids 1 to 3
            // (for example, type 3 goes to grid 2). Every other type goes to grid 4.
            if (item.iPostType == 1 ||
                item.iPostType == 5 ||
                item.iPostType == 6)
            {
                uiGrid = _uiGrids[0];
            }
            else if (item.iPostType >= 2 &&
                     item.iPostType <= 4)
            {
                uiGrid = _uiGrids[item.iPostType - 1];
            }
            else
            {
                uiGrid = _uiGrids[4];
            }

            GameObject goItem = NGUITools.AddChild(uiGrid.gameObject, _goPrefab);
            UIWindow_MailItem uiWindowMail = goItem.GetComponent<UIWindow_MailItem>();
            uiWindowMail.Post = item;
            // Dictionary.Add throws on a repeated iPostIndex, so each post in MailList needs its
            // own index.
            _uiWindowMailItems.Add(item.iPostIndex, uiWindowMail);
        }

        bool goPush = false;
        // For each of the five grids, this lays out its rows and shows its new-icon only when it
        // has rows. It also selects the toggle of the first grid that is not empty. Example: with
        // mail only in grids 2 and 4, both icons show and the toggle for grid 2 is set.
        for (int i = 0; i < 5; i++)
        {
            _goNewIcons[i].SetActive(false);
            _uiGrids[i].Reposition();

            if (_uiGrids[i].transform.childCount > 0)
            {
                if (goPush == false)
                {
                    goPush = true;
                    _uiToggles[i].value = true;
                }

                _goNewIcons[i].SetActive(true);
            }
        }

        // With no mail at all, the first tab is selected.
        if(goPush == false)
        {
            _uiToggles[0].value = true;
        }
    }
    #endregion

    #region Other function
    public void CloseButton()
    {
        // DontRequireReceiver lets the message pass silently when no component on this GameObject
        // handles ReturnBack. The panel is closed after the message.
        SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MAIL, true);
        MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
    }
    #endregion

    #region Click button function
    /// <summary>
    /// Starts a receive-all run on the current tab. The field is set directly so the IsAllReceive
    /// setter's summary logic does not run. The running sum is cleared before the first claim.
    /// </summary>
    public void BtnClick_AllReceive()
    {
        _isAllReceive = true;
        MonoSingleton<TempStorage>.Instance.GetPostValue = 0;
        SendAllReceive_OnePost();
    }

    /// <summary>
    /// Claims at most one post per call: the first heart, potion, gold or cash row in the current
    /// tab's grid. The next call comes from ReceiveGetPost once the reply arrives, so posts are
    /// claimed one after another. If no such row is left, setting IsAllReceive to false ends the
    /// run and shows the summary.
    /// </summary>
    private void SendAllReceive_OnePost()
    {
        bool sendPacket = false;
        for (int i = 0; i < _uiGrids[_nTabNum].transform.childCount; i++)
        {
            UIWindow_MailItem uiWindowMail = _uiGrids[_nTabNum].GetChild(i).GetComponent<UIWindow_MailItem>();
            if (uiWindowMail != null)
            {
                PostType postType = (PostType)uiWindowMail.Post.iPostType;
                if (postType == PostType.Post_Heart ||
                    postType == PostType.Post_Potion ||
                    postType == PostType.Post_Gold ||
                    postType == PostType.Post_Cash)
                {
                    // A post whose stock is full is refused here and sends nothing, which ends the run.
                    sendPacket = uiWindowMail.CheckGetPostBox();
                    if (sendPacket)
                        uiWindowMail.BtnClick_ReceiveMail();
                    // Stops at the first eligible row whether or not it was sent. The remaining
                    // rows wait for the next reply.
                    break;
                }
            }
        }

        if (sendPacket == false)
        {
            IsAllReceive = false;
        }
    }
    #endregion

    /// <summary>
    /// Handles the reply for one claimed post. PostIndex must be a key of _uiWindowMailItems, or
    /// the indexer below throws KeyNotFoundException. AddValue is the amount this post gave and
    /// TotalValue is the user's new total, as their uses below show.
    /// </summary>
    public void ReceiveGetPost(byte Type, int PostIndex, int AddValue, int TotalValue)
    {
        MonoSingleton<UserInfo>.Instance.MailList.Remove(PostIndex);
        UIWindow_MailItem uiWindowMail = _uiWindowMailItems[PostIndex];
        // The post data is read before the row is destroyed, because the switch below still needs
        // its reward type and sender.
        MysticTower.SPOST post = uiWindowMail.Post;
        // Destroyed at once so that neither the grid's childCount below nor the next receive-all
        // scan sees this row.
        DestroyImmediate(uiWindowMail.gameObject);
        _uiWindowMailItems.Remove(PostIndex);

        _uiGrids[_nTabNum].Reposition();
        // The scroll bar value is saved around ResetPosition so the list keeps its place after a
        // row disappears.
        float scrollValue = _uiScrollViews[_nTabNum].verticalScrollBar.value;
        _uiScrollViews[_nTabNum].ResetPosition();
        _uiScrollViews[_nTabNum].verticalScrollBar.value = scrollValue;

        // A tab that has just been emptied loses its new-icon.
        if (_uiGrids[_nTabNum].transform.childCount == 0)
        {
            _goNewIcons[_nTabNum].SetActive(false);
        }

        PostType postType = (PostType)Type;
        switch (postType)
        {
            case PostType.Post_Heart:
                // During a receive-all run, the display update and message wait for the summary in
                // the IsAllReceive setter.
                if (_isAllReceive == false)
                {
                    _scCashInfo.UpdateUserHeart((short)TotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_HEART), AddValue), null);
                }
                break;
            case PostType.Post_Potion:
                if (_isAllReceive == false)
                {
                    MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion = (short)TotalValue;
                    _scCashInfo.UpdateUserGamePotion();
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_POTION), AddValue), null);
                }
                break;
            case PostType.Post_Gold:
                // Reward types 0 to 8 each pick an analytics label for the gold log. Any other
                // type is not logged, but the gold is still applied below.
                if (post.iRewardType == 0)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "POST(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 1)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "EVENT(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 2)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "PVP(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 3)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "30 LEVEL(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 4)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "30 LEVEL[SECOND](+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 5)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "DAY CHECK(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 6)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "VIP DAY CHECK(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 7)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "WAITING REWARD(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 8)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "ERROR REWARD(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }

                if (_isAllReceive == false)
                {
                    _scCashInfo.UpdateGold(TotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_GOLD), AddValue), null);
                }
                break;
            case PostType.Post_Cash:
                // Uses the same label mapping as for gold, logged under the cash category.
                if (post.iRewardType == 0)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "POST(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 1)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "EVENT(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 2)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "PVP(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 3)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "30 LEVEL(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 4)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "30 LEVEL[SECOND](+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 5)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "DAY CHECK(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 6)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "VIP DAY CHECK(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 7)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "WAITING REWARD(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }
                else if (post.iRewardType == 8)
                {
                    MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "ERROR REWARD(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
                }

                if (_isAllReceive == false)
                {
                    _scCashInfo.UpdateUserCash(TotalValue);
                    MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.NOTE_GET_CASH), AddValue), null);
                }
                break;
            case PostType.Post_KeySend:
                MysticTower.SFRIEND friend;
                // If the sender is in the friend list, their name goes into the first empty slot
                // of the three helper slots. The entry used is the one keyed by SareaOpen's
                // current count. If all three slots are full, nothing changes.
                if (MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(post.iSendUserIndex, out friend))
                {
                    int modifyIndex = MonoSingleton<UserInfo>.Instance.SareaOpen.Count;
                    MysticTower.SAREAOPEN info = MonoSingleton<UserInfo>.Instance.SareaOpen[(short)modifyIndex];
                    for (int i = 0; i < 3; i++)
                    {
                        if (string.IsNullOrEmpty(info.sHelpUser[i]))
                        {
                            info.sHelpUser[i] = friend.sName;
                            break;
                        }
                    }
                }

                // A received key opens the map panel on normal difficulty, sends it OpenKey, and
                // closes this panel.
                MonoSingleton<TempStorage>.Instance.DifficultyType = eStageType.eNormal;
                MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MAP, null).SendMessage("OpenKey", SendMessageOptions.DontRequireReceiver);
                MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MAIL, true);

                break;
        }

        // Continues the run: adds this post's amount to the sum, keeps the latest total for the
        // summary, and claims the next post. Example: gold posts of 100 and 250 leave GetPostValue
        // at 350 and GetPostTotalValue at the second reply's total.
        if (_isAllReceive == true)
        {
            MonoSingleton<TempStorage>.Instance.GetPostValue += AddValue;
            MonoSingleton<TempStorage>.Instance.GetPostTotalValue = TotalValue;
            SendAllReceive_OnePost();
        }
    }
}
