/*
 * Shows friends of type SOCIAL from UserInfo.FriendAll as a grid of rows, or shows a not-in-use
 * object when the user type is eNone. Rows are kept in a dictionary by user index plus a
 * SortedDictionary from name to index. Name order and login order are both applied by renaming the
 * row objects with ten-digit numbers and letting the grid sort those names as text. Sending hearts
 * to everyone works as a chain: BtnClick_SendAll sets _isSendAll and sends to the first sendable
 * row, and each ReceiveSendHeart sends the next while the flag holds. The chain ends through
 * SendHeart_Cancle when no row is sendable or the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MysticTower;
using Nettention.Proud;
using UnityEngine;

public class UILobby_Friend_Social : MonoBehaviour
{
    [SerializeField] private UILabel _uiLabelFriendCount;
    [SerializeField] private UIGrid _uiGrid;
    [SerializeField] private UIScrollView _uiScrollView;
    /// <summary>
    /// SocialFriend 패널 프리팹 넣어주기
    /// </summary>
	[SerializeField] private GameObject _goPrefab;

    /// <summary>
    /// 사용 중일 때
    /// </summary>
    [SerializeField] private GameObject _goUse;

    /// <summary>
    /// 사용 중이지 않을 때
    /// </summary>
    [SerializeField] private GameObject _goNotUse;

    /// <summary>
    /// 오늘 날짜, 또는 접속 ~일 전 을 출력할 라벨
    /// </summary>
	[SerializeField] private UILabel _uiLabelDay;

    /// <summary>
    /// While this is true, each heart reply starts the next send. SendHeart_Cancle or the IsSendAll
    /// setter can clear it.
    /// </summary>
    private bool _isSendAll;
    /// <summary>
    /// The row picked by SendAll_One. SendHeart_OK reads it later, possibly from a message box
    /// callback, so it must stay set between the two calls.
    /// </summary>
    private UIWindow_GameFriend _scSendFriend;
    private Dictionary<int, UIWindow_GameFriend> _uiWindowSocialFriends = new Dictionary<int, UIWindow_GameFriend>();
    /// <summary>
    /// Maps name to user index, kept in name order. Names are unique keys, so a second friend whose
    /// name is already present gets no row at all.
    /// </summary>
    private SortedDictionary<string, int> _sortedNameList = new SortedDictionary<string, int>();
    /// <summary>
    /// The direction for the next login sort; it flips after every login-sort click.
    /// </summary>
    private bool _isSortUp = true;
    /// <summary>
    /// Stays true until the first login sort, so the name-sort button does nothing while rows are
    /// still in the name order built on enable. BtnClick_SortByLogin sets it to false and nothing
    /// sets it back.
    /// </summary>
    private bool _isNameSort = true;

    /// <summary>
    /// _isSendAll 설정하는 프로퍼티
    /// </summary>
    public bool IsSendAll
    {
        set { _isSendAll = value; }
    }

    /// <summary>
    /// 초기화 처리
    /// </summary>
    private void Awake()
    {
        // 로그인 오름차순 레이블
        _uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_UP);
    }

    /// <summary>
    /// 활성화 처리
    /// </summary>
    private void OnEnable()
    {
        // Save Last Ops
        PlayerPrefs.SetInt("LOBBY_FRIEND", (int)UILobby_Friend.E_TYPE.SOCIAL);

        // With no login platform (eNone), the list is not built and only the not-in-use object is
        // shown.
        if ((LoginType)MonoSingleton<UserInfo>.Instance.UserType == LoginType.eNone)
        {
            _goNotUse.SetActive(true);
            _goUse.SetActive(false);
        }
        else
        {
            _goNotUse.SetActive(false);
            _goUse.SetActive(true);
        	UpdateGameFriend();	
        }
    }

    /// <summary>
    /// 게임 친구 목록을 갱신하는 함수
    /// </summary>
    private void UpdateGameFriend()
    {
        var friend = MonoSingleton<UserInfo>.Instance.FriendAll.GetEnumerator();
        while (friend.MoveNext())
        {
            SFRIEND tempFriend = friend.Current.Value;
            if (tempFriend.iFriendType == (byte)FriendType.SOCIAL)
            {
                // A known index only refreshes its time text, so repeated enables add rows only
                // for new indices.
                if (!_uiWindowSocialFriends.ContainsKey(tempFriend.iUserIndex))
                {
                    if (!_sortedNameList.ContainsKey(tempFriend.sName)) //이름 중복 방지
                    {
            		    var go = NGUITools.AddChild(_uiGrid.gameObject, _goPrefab);
                        var window = go.GetComponent<UIWindow_GameFriend>();
                        window.SetFriend(tempFriend);
                        _uiWindowSocialFriends.Add(tempFriend.iUserIndex, window);
                        _sortedNameList.Add(tempFriend.sName, tempFriend.iUserIndex);
                    }
                }
                else
                {
                    UIWindow_GameFriend window = _uiWindowSocialFriends[tempFriend.iUserIndex];
                    window.UpdateUserTime();
                }
            }
        }

        //정렬된 리스트에 맞게 그리드에 Add
        int count = 0;
        var name_iter = _sortedNameList.Values.GetEnumerator();
        while (name_iter.MoveNext())
        {
            int index = name_iter.Current;
            UIWindow_GameFriend value;
            if (_uiWindowSocialFriends.TryGetValue(index, out value))
            {
                // Rows are renamed in name order: the first name gets "0000000000" and the third
                // gets "0000000002". Padding to ten digits keeps text order equal to numeric
                // order, where "10" would otherwise sort before "2".
                value.gameObject.name = count.ToString("D10");
                count++;
            }
        }
        _uiGrid.Ascending = true;
        _uiGrid.Reposition();
        _uiScrollView.ResetPosition();

        // The count is the number of rows built, so same-name friends skipped above are not
        // counted.
        _uiLabelFriendCount.text = string.Format("( {0} / {1} {2} )", _uiWindowSocialFriends.Count, GameSetting.MAX_FRIEND_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));
    }

    /// <summary>
    /// 요청으로 인한 친구 삭제를 결과에 따라 처리하는 함수
    /// </summary>
    /// <param name="friendUserIndex"> 친구 인덱스</param>
    public void ReceiveDeleteFriend(int friendUserIndex)
    {
        UIWindow_GameFriend value;
        if (_uiWindowSocialFriends.TryGetValue(friendUserIndex, out value))
        {
            // Table
            MonoSingleton<UserInfo>.Instance.FriendAll.Remove(friendUserIndex);
            // Facebook Ready
            FBFriendInfo friend;
            if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook &&
                MonoSingleton<FacebookManager>.Instance.FBFriendList.TryGetValue(value.Friend.sUserID, out friend))
            {
                friend.isAlready = false;
            }
            _uiWindowSocialFriends.Remove(friendUserIndex);
            _sortedNameList.Remove(value.Friend.sName);

            // DestroyImmediate removes the child now. Destroy would wait until the end of the
            // frame, so Reposition on the next line would still lay out the deleted row.
            DestroyImmediate(value.gameObject);
            _uiGrid.Reposition();

            // The scroll bar value is saved, the reset runs with the bar at 1, and the value is
            // restored, so the view stays where the user was after the bounds shrink.
            float curScrollBarPos = _uiScrollView.verticalScrollBar.value;
            _uiScrollView.verticalScrollBar.value = 1.0f;
            _uiScrollView.ResetPosition();
            _uiScrollView.verticalScrollBar.value = curScrollBarPos;

            _uiLabelFriendCount.text = string.Format("( {0} / {1} {2} )", _uiWindowSocialFriends.Count, GameSetting.MAX_FRIEND_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));
        }
    }

    /// <summary>
    /// 하트 전체 보내기를 결과에 따라 처리하는 함수
    /// </summary>
    /// <param name="friendUserIndex">친구 인덱스</param>
    public void ReceiveSendHeart(int friendUserIndex)
    {
        UIWindow_GameFriend value;
        // The heart time is stored as culture-formatted UtcNow text before the row refreshes. The
        // send-all chain continues below even when the index has no row.
        if (_uiWindowSocialFriends.TryGetValue(friendUserIndex, out value))
        {
            // 해당 슬롯 하트 보냄으로 갱신
            value.Friend.sHeartTime = System.DateTime.UtcNow.ToString();
            value.RecevieSendHeart();
        }

        // 전체 보내기
        if (_isSendAll)
            SendAll_One();
    }

    /// <summary>
    /// 하트 전체 보내기 버튼 클릭 처리 하는 함수
    /// </summary>
    public void BtnClick_SendAll()
    {
        // The chain starts immediately, with no confirmation box.
        _isSendAll = true;
        SendAll_One();
    }

    /// <summary>
    /// 하트 전체 보내기를 한 명씩 처리하는 함수
    /// </summary>
    private void SendAll_One()
    {
        // Stays false when no child is sendable, including when the grid is empty. That ends the
        // chain and closes the heart box.
        bool exit_heart = false;
        // Grid children are scanned in transform order and the scan stops at the first sendable
        // row, so each pass sends at most one heart request.
        for (int i = 0; i < _uiGrid.transform.childCount; i++)
        {
            _scSendFriend = _uiGrid.GetChild(i).GetComponent<UIWindow_GameFriend>();

            if (_scSendFriend != null && _scSendFriend.IsSendableHeart)
            {
                exit_heart = true;
                // When the user's own hearts are at or above MAX_HEART, a box asks first, and
                // choosing cancel ends the chain through SendHeart_Cancle.
                if (MonoSingleton<UserInfo>.Instance.CashInfo.iHeart >= GameSetting.MAX_HEART)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(
                        string.Empty,
                        TextTranslation.GetText(T_ID.MSG_WARNING_MAX_HEART_SEND),
                        SendHeart_OK,
                        SendHeart_Cancle
                        );
                }
                else
                {
                    SendHeart_OK(null);
                }
                break;
            }
        }
        // 하트 보낼게 없으면
        if (!exit_heart)
            SendHeart_Cancle(null);
    }

    /// <summary>
    /// 하트 보내기 버튼 클릭 처리 하는 함수
    /// </summary>
    /// <param name="go">해당 오브젝트</param>
    private void SendHeart_OK(GameObject go)
    {
        // Opens the heart box showing the friend's name, then requests a heart for _scSendFriend's
        // user index.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_FRIEND_HEART_BOX, null)
            .SendMessage("SetMsg", _scSendFriend.Friend.sName, SendMessageOptions.DontRequireReceiver);

        NetBase_Request.Send(R_ID.RequestFriendSendHeart, _scSendFriend.Friend.iUserIndex, true);
    }

    /// <summary>
    /// 전체 하트 보내기 취소 처리
    /// </summary>
    /// <param name="go">해당 오브젝트</param>
    private void SendHeart_Cancle(GameObject go)
    {
        // Clearing the flag stops later heart replies from sending more.
        _isSendAll = false;
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_FRIEND_HEART_BOX, true);
    }

    /// <summary>
    /// 이름 정렬 버튼 클릭 처리 하는 함수
    /// </summary>
    public void BtnClick_SortByName()
    {
        if (_isNameSort)
            return;

        int count = 0;
        var iter = _sortedNameList.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            int index = iter.Current;
            UIWindow_GameFriend value;
            if (_uiWindowSocialFriends.TryGetValue(index, out value))
            {
                value.gameObject.name = count.ToString("D10");
                count++;
            }
        }
        _uiGrid.Ascending = true;
        _uiGrid.Reposition();
        _uiScrollView.ResetPosition();
    }

    /// <summary>
    /// 로그인 정렬 버튼 클릭 시 처리 하는 함수
    /// </summary>
    public void BtnClick_SortByLogin()
    {
        var iter = _uiWindowSocialFriends.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            // Each row is renamed with the whole minutes since sLogoutTime in UTC; for example, 90
            // minutes ago gives "0000000090". Convert.ToDateTime uses the current culture and
            // throws on text it cannot read.
            DateTime utime = Convert.ToDateTime(iter.Current.Friend.sLogoutTime);
            var t = DateTime.UtcNow - utime;
            int min = (int)t.TotalMinutes;
            iter.Current.gameObject.name = min.ToString("D10");
        }

        // The first click sorts ascending, which puts the most recent logouts first; each later
        // click flips the direction.
        _uiGrid.Ascending = _isSortUp;
        _uiGrid.Reposition();
        _uiScrollView.ResetPosition();
        _isNameSort = false;
        _isSortUp = !_isSortUp;

		// The label names the direction the next click will use, which matches the UP text Awake
		// sets before the first click.
		if (_isSortUp)
			_uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_UP);
		else
            _uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_DOWN);		
    }
}
