/*
 * Drives the PvP lobby panel. On Awake it fills the player's score, rank, win/loss counts, win
 * percent and grade from UserInfo.CharDuelInfo, and builds the friend ranking rows (the player
 * plus each FriendDuels entry), sorted by points. It then either requests the overall ranking from
 * the server or builds it from the cached DuelRankInfo. OnEnable refreshes the remaining-time
 * slider and label, then routes to the tutorial or to the first-match notice panel. Both rankings
 * show fifty rows per page by switching row GameObjects on and off, and _uiToggle[0] decides which
 * list NextPage, PrevPage and ChangeTab redraw.
 */
using UnityEngine;
using System.Collections.Generic;
public class UILobby_PVP : MonoBehaviour
{

    [SerializeField]
    private UILabel _uiLabelScore;

    [SerializeField]
    private UILabel _uiLabelMyRank;

    [SerializeField]
    private UILabel _uiLabelMyWinPercent;

    [SerializeField]
    private UILabel _uiLabelMyWinCount;

    [SerializeField]
    private UILabel _uiLabelMyLostCount;

    [SerializeField]
    private UILabel _uiLabelMyGrade;

    [SerializeField]
    private UISprite _uiSpriteMyGrade;

    [SerializeField]
    private UISlider _uiSliderTime;

    [SerializeField]
    private UILabel _uiLabelTime;

    [SerializeField]
    private GameObject _goRankListItem;

    [SerializeField]
    private UILabel _uiLabelTotalPage;

    [SerializeField]
    private UILabel _uiLabelFriendPage;

    [SerializeField]
    private UIScrollView _uiScrollView_Total;

    [SerializeField]
    private UIScrollView _uiScrollView_Friend;

    /// <summary>
    /// Index 0 is the overall-ranking tab and index 1 the friend tab; the paging methods read only
    /// _uiToggle[0].value to choose the list.
    /// </summary>
    [SerializeField]
    private UIToggle[] _uiToggle = new UIToggle[2];

    /// <summary>
    /// _uiGrid[0] parents the overall rows and _uiGrid[1] the friend rows; UpdateRankList checks
    /// the child count of _uiGrid[0] to tell whether overall rows already exist.
    /// </summary>
    [SerializeField]
    private UIGrid[] _uiGrid = new UIGrid[2];

    public Transform tfBestRank;
    public Transform tfFriendRank;
    public Transform tfRightUI;
    public Transform tfRewardListBtn;
    public Transform tfSword;
    public Transform tfReadyBtn;
    

    /// <summary>
    /// Zero-based page indexes: page p shows list entries p*50 through p*50+49.
    /// </summary>
    private int _nCurrTotalPage;
    private int _nCurrFriendPage;

    /// <summary>
    /// One-based page totals, recomputed on each redraw; NextPage uses them as its upper stop.
    /// </summary>
    private int _nMaxTotalPage;
    private int _nMaxFriendPage;

    /// <summary>
    /// Row objects in display order. Each row's name holds its sort key, which the sorts read back
    /// with int.Parse: the list index for overall rows and the duel points for friend rows.
    /// </summary>
    List<GameObject> _totalList = new List<GameObject>();
    List<GameObject> _friendList = new List<GameObject>();

    void Awake()
    {
        _uiLabelScore.text = string.Format("{0}{1}", MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint, TextTranslation.GetText(T_ID.WORD_SCORE));
        _uiLabelMyRank.text = string.Format("{0}{1}", MonoSingleton<UserInfo>.Instance.CharDuelInfo.iRank, TextTranslation.GetText(T_ID.WORD_RANKING));

        // Win percent
        if (0 == MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin
          && 0 == MonoSingleton<UserInfo>.Instance.CharDuelInfo.iLose)
        {
            _uiLabelMyWinPercent.text = "0%";
        }
        else
        {
            // The cast to float keeps the fraction. For example, 3 wins and 1 loss give 0.75,
            // which becomes 75 after scaling and shows as "75%", since format "0" rounds to a
            // whole number. The check above keeps the divisor from being zero.
            float fWinPercent = (float)MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin / (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin + MonoSingleton<UserInfo>.Instance.CharDuelInfo.iLose);
            fWinPercent *= 100.0f;

            _uiLabelMyWinPercent.text = string.Format("{0}%", fWinPercent.ToString("0"));
        }

        _uiLabelMyWinCount.text = string.Format("{0}", MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin);
        _uiLabelMyLostCount.text = string.Format("{0}", MonoSingleton<UserInfo>.Instance.CharDuelInfo.iLose);

        DuelGradeInfo duelGrade = DuelGradeTable.GetDuelGrade(MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint, MonoSingleton<UserInfo>.Instance.CharDuelInfo.iRank);
        if (duelGrade != null)
        {
            _uiLabelMyGrade.text = duelGrade.name;
            // The grade is padded to two digits, so grade 3 picks sprite icon_ranking_03.
            _uiSpriteMyGrade.spriteName = string.Format("icon_ranking_{0:00}", duelGrade.grade);
        }

        _totalList.Clear();
        _friendList.Clear();



        // The player's own row goes into the friend grid first and is named by their points, so
        // the sort below places it among the friends.
        GameObject goFriend = NGUITools.AddChild(_uiGrid[1].gameObject, _goRankListItem);
        goFriend.transform.name = MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint.ToString();
        UIRankingListItem uiItem = goFriend.GetComponent<UIRankingListItem>();
        uiItem.MeAdd();
        _friendList.Add(goFriend);


        for (int i = 0; i < MonoSingleton<UserInfo>.Instance.FriendDuels.Count; i++)
        {
            // Each friend's row is added under the friend grid and named by that friend's duel
            // points.
            GameObject goTotal = NGUITools.AddChild(_uiGrid[1].gameObject, _goRankListItem);

            var Info = MonoSingleton<UserInfo>.Instance.FriendDuels[i];
            goTotal.transform.name = Info.iDuelPoint.ToString();
            UIRankingListItem uiTotalItem = goTotal.GetComponent<UIRankingListItem>();
            // FriendAdd destroys this row's GameObject when the friend is not found in FriendAll.
            uiTotalItem.FriendAdd(MonoSingleton<UserInfo>.Instance.FriendDuels[i]);

            _friendList.Add(goTotal);
        }

        // Sorts by points in descending order, because right is compared to left, so the highest
        // score comes first.
        _friendList.Sort(delegate (GameObject left, GameObject right)
        {
            int l = int.Parse(left.name);
            int r = int.Parse(right.name);
            return r.CompareTo(l);
        });


        // Competition ranking: rows with equal points share a rank, and the next different score
        // takes its one-based position. Points 500, 500, 300 give ranks 1, 1, 3.
        int iLastPoint = -1;
        int iLastRanking = 0;


        for (int i = 0; i < _friendList.Count; i++)
        {
            int iCurrPoint = int.Parse(_friendList[i].name);

            if (iCurrPoint != iLastPoint)
            {
                iLastRanking = (i + 1);
                iLastPoint = iCurrPoint;
            }

            var item = _friendList[i].GetComponent<UIRankingListItem>();
            item.SetRanking(iLastRanking);
        }

        

        // The overall ranking is requested again only when the LastDeulRankRecvCheck stopwatch is
        // not running or has run for at least GameSetting.DEULRANK_REQUEST_TIME milliseconds.
        // Otherwise rows are built from the DuelRankInfo already held. In the request branch, no
        // overall rows are built here.
        if (MonoSingleton<UserInfo>.Instance.LastDeulRankRecvCheck.IsRunning == false ||
            MonoSingleton<UserInfo>.Instance.LastDeulRankRecvCheck.ElapsedMilliseconds >= GameSetting.DEULRANK_REQUEST_TIME)
        {
            NetBase_Request.Send(R_ID.RequestDeulRank);
        }
        else
        {
            UpdateRankList();
        }
    }

    public void OnEnable()
    {

        // Minutes left equals iCloseMinute minus the whole minutes elapsed in UTC since
        // GameManager.TimePvpClose; each branch below recomputes this same value.
        System.TimeSpan ts = System.DateTime.UtcNow - MonoSingleton<GameManager>.Instance.TimePvpClose;

        // The slider shows minutes left divided by 10080. When nothing is left, the slider keeps
        // the value it already had.
        if (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes > 0)
            _uiSliderTime.value = (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes) / 10080.0f;

        if (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes > 0)
        {
            // With 10020 or more minutes left the aggregate text shows, from 9960 to 10019 the
            // ready-time text, and below that a countdown.
            if (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes >= 10020)
            {
                _uiLabelTime.text = TextTranslation.GetText(T_ID.WORD_PVP_AGGREGATE);
            }
            else if (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes >= 9960)
            {
                _uiLabelTime.text = TextTranslation.GetText(T_ID.WORD_PVP_READY_TIME);
            }
            else
            {
                // The countdown uses 1440 minutes per day and 60 per hour. For 3000 minutes left,
                // day is 2 and hour is (3000 - 2880) / 60 = 2. For 90 minutes, day is 0, hour 1
                // and min 30. Under 60 minutes, only the minutes are shown.
                int day = (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes) / 1440;
                if (day > 0)
                {
                    int hour = (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes - day * 1440) / 60 ;
                    _uiLabelTime.text = string.Format(TextTranslation.GetText(T_ID.MSG_TIME_DAY_HOUR), day, hour );
                }
                else
                {
                    int hour = (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes )/ 60;
                    if (hour > 0)
                    {
                        int min = (MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes) - hour * 60;
                        _uiLabelTime.text = string.Format(TextTranslation.GetText(T_ID.MSG_TIME_HOUR_MINUTE), hour, min);
                    }
                    else
                    {
                        _uiLabelTime.text = string.Format(TextTranslation.GetText(T_ID.MSG_LEFT_MIN), MonoSingleton<UserInfo>.Instance.CharDuelInfo.iCloseMinute - (int)ts.TotalMinutes);
                    }
                }
            }
        }
        else
        {
            _uiLabelTime.text = TextTranslation.GetText(T_ID.WORD_PVP_AGGREGATE);
        }

        // During the battle tutorial only the tutorial is advanced. Otherwise, a player with no
        // wins and no losses gets the LOBBY_BATTLE_PVP_BATCH panel each time this panel is
        // enabled.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_Battle", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (0 == MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin
              && 0 == MonoSingleton<UserInfo>.Instance.CharDuelInfo.iLose)
            {
                MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_PVP_BATCH, null);
            }
        }

    }

    public void UpdateRankList()
    {
        // Rows are created only while the overall grid has no children. Later calls, such as from
        // paging, only change which rows are active.
        if (0 == _uiGrid[0].transform.childCount)
        {
            for (int i = 0; i < MonoSingleton<UserInfo>.Instance.DuelRankInfo.Count; i++)
            {
                GameObject go = NGUITools.AddChild(_uiGrid[0].gameObject, _goRankListItem);
                // Naming each row by its index lets the ascending sort below keep DuelRankInfo's
                // order.
                go.transform.name = i.ToString();

                UIRankingListItem ui = go.GetComponent<UIRankingListItem>();
                ui.Add(MonoSingleton<UserInfo>.Instance.DuelRankInfo[i]);

                _totalList.Add(go);
            }

            _totalList.Sort(delegate (GameObject left, GameObject right)
            {
                int l = int.Parse(left.name);
                int r = int.Parse(right.name);
                return l.CompareTo(r);
            });
        }

        int iStartIndex = _nCurrTotalPage * 50;
        // This page count never drops below one. For example, 120 entries give 119 / 50 + 1 = 3
        // pages, and 0 entries give -1 / 50 + 1 = 1, because integer division truncates toward
        // zero.
        _nMaxTotalPage = (MonoSingleton<UserInfo>.Instance.DuelRankInfo.Count - 1) / 50 + 1;
        _uiLabelTotalPage.text = string.Format("{0}/{1}", _nCurrTotalPage + 1, _nMaxTotalPage);

        // Only the current page's fifty rows stay active. With _nCurrTotalPage at 1, rows 50 to 99
        // are shown and the rest are hidden.
        for (int i = 0; i < _totalList.Count; ++i)
        {
            if (i < iStartIndex || i >= (iStartIndex + 50))
            {
                _totalList[i].SetActive(false);
                continue;
            }

            _totalList[i].SetActive(true);
        }

        // The grid is laid out again after the active set changes, and ResetPosition scrolls the
        // view back to its start for the new page.
        _uiGrid[0].Ascending = true;
        _uiGrid[0].Reposition();
        _uiScrollView_Total.ResetPosition();
    }

    public void UpdateFriendRanking()
    {
        int iStartIndex = _nCurrFriendPage * 50;
        // The friend page total is counted from FriendDuels rather than from _friendList; for
        // example, 50 friends give 50 / 50 + 1 = 2 pages.
        _nMaxFriendPage = MonoSingleton<UserInfo>.Instance.FriendDuels.Count / 50 + 1;

        _uiLabelFriendPage.text = string.Format("{0}/{1}", _nCurrFriendPage + 1, _nMaxFriendPage);

        for (int i = 0; i < _friendList.Count; ++i)
        {
            if (i < iStartIndex || i >= (iStartIndex + 50))
            {
                _friendList[i].SetActive(false);
                continue;
            }

            _friendList[i].SetActive(true);
        }

        _uiGrid[1].Ascending = false;
        _uiGrid[1].Reposition();
        _uiScrollView_Friend.ResetPosition();
    }

    public void ChangeTab()
    {
        // Switching tabs returns both lists to their first page before redrawing the one whose
        // toggle is on.
        _nCurrTotalPage = 0;
        _nCurrFriendPage = 0;

        if (_uiToggle[0].value == true)
        {
            UpdateRankList();
        }
        else
        {
            UpdateFriendRanking();
        }
    }

    public void NextPage()
    {
        if (_uiToggle[0].value == true)
        {
            // Stops on the last page, using the total stored by the most recent redraw.
            if ((_nCurrTotalPage + 1) == _nMaxTotalPage)
                return;

            ++_nCurrTotalPage;

            UpdateRankList();
        }
        else
        {
            if ((_nCurrFriendPage + 1) == _nMaxFriendPage)
                return;

            ++_nCurrFriendPage;

            UpdateFriendRanking();
        }
    }

    public void PrevPage()
    {
        if (_uiToggle[0].value == true)
        {
            // Page 0 is the lower stop for both lists.
            if (0 == _nCurrTotalPage)
                return;

            --_nCurrTotalPage;

            UpdateRankList();
        }
        else
        {
            if (0 == _nCurrFriendPage)
                return;

            --_nCurrFriendPage;

            UpdateFriendRanking();
        }
    }

    public void BtnTouch_Exit()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_ENTER, null);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_PVP, true);
    }

    public void BtnTouch_PVPWait()
    {
        // The room-info panel receives this GameObject and is told by SendMessage to run
        // SetPvPRoomInfo, which is skipped without error if no receiver has it. This panel then
        // closes with false as ClosePanel's second argument, where BtnTouch_Exit passes true.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO, gameObject).SendMessage("SetPvPRoomInfo", SendMessageOptions.DontRequireReceiver);

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_PVP, false);

        // If the battle tutorial is open, entering the wait room sends it End_Battle.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_Battle", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BtnTouch_GetResult()
    {
        // Only sends the reward request; nothing on this panel changes here.
        NetBase_Request.Send(R_ID.RequestDuelRewardGet);
    }

    public void BtnTouch_ShowRewardList()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_PVP_REWARDLIST, null);
    }

    public void ChangeFriendTap()
    {
        // Turns the friend tab on and redraws that list without resetting _nCurrFriendPage, unlike
        // ChangeTab.
        _uiToggle[0].value = false;
        _uiToggle[1].value = true;

        UpdateFriendRanking();
    }
}
