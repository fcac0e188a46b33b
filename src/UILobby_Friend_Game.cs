using System;
using System.Collections.Generic;
using System.Linq;
using MysticTower;
using Nettention.Proud;
using UnityEngine;

/// <summary>
/// Lists FriendType.FRIEND entries from UserInfo.FriendAll as grid rows keyed by user index. Row
/// order comes from each row's GameObject name, so both sorts work by renaming rows and calling
/// Reposition.
/// </summary>
public class UILobby_Friend_Game : MonoBehaviour
{
    [SerializeField] private UILabel _uiLabelFriendCount;
    [SerializeField] private UIGrid _uiGrid;
    [SerializeField] private UIScrollView _uiScrollView;

    /// <summary>
    /// GameFriend 패널 프리팹 넣어주기
    /// </summary>
    [SerializeField] private GameObject _goPrefab;
	
    /// <summary>
    /// 오늘 날짜, 또는 접속 ~일 전 을 출력할 라벨
    /// </summary>
    [SerializeField] private UILabel _uiLabelDay;

    private bool _isSendAll;
    private UIWindow_GameFriend _scSendFriend;
    private Dictionary<int, UIWindow_GameFriend> _uiWindowGameFriends = new Dictionary<int, UIWindow_GameFriend>();
    /// <summary>
    /// Maps friend name to user index so iterating Values gives rows in name order. Names are keys,
    /// so a second friend with an already-listed name gets no row at all.
    /// </summary>
    private SortedDictionary<string, int> _sortedNameList = new SortedDictionary<string, int>();
    private bool _isSortUp = true;
    /// <summary>
    /// Starts true, so name sort is a no-op until a login sort has run at least once.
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
        // 로그인 오름차순 레이블 초기화
        _uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_UP);
    }

    /// <summary>
    /// 활성화 처리
    /// </summary>
    private void OnEnable()
    {
        // Save Last ops
        PlayerPrefs.SetInt("LOBBY_FRIEND", (int)UILobby_Friend.E_TYPE.GAME);
        // Rows are kept across enables. Existing rows only refresh their time, and new friends are
        // appended.
        UpdateGameFriend();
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
            if (tempFriend.iFriendType == (byte)FriendType.FRIEND)
            {
                if (!_uiWindowGameFriends.ContainsKey(tempFriend.iUserIndex))
                {
                    // A friend whose name is already a key is skipped, because adding it to the
                    // SortedDictionary would throw on the duplicate key.
                    if (!_sortedNameList.ContainsKey(tempFriend.sName)) //이름 중복 방지
                    {
                        var go = NGUITools.AddChild(_uiGrid.gameObject, _goPrefab);
                        var window = go.GetComponent<UIWindow_GameFriend>();
                        window.SetFriend(tempFriend);
                        _uiWindowGameFriends.Add(tempFriend.iUserIndex, window);
                        _sortedNameList.Add(tempFriend.sName, tempFriend.iUserIndex);
                    }
                }
                else
                {
                    UIWindow_GameFriend window = _uiWindowGameFriends[tempFriend.iUserIndex];
                    window.UpdateUserTime();
                }
            }
        }

        //정렬된 리스트에 맞게 그리드에 Add
        int count = 0;
        // Names rows "0000000000", "0000000001"... in name order so an ascending grid sort lays
        // them out alphabetically.
        var name_iter = _sortedNameList.Values.GetEnumerator();
        while (name_iter.MoveNext())
        {
            int cur_iter = name_iter.Current;
            UIWindow_GameFriend value;
            if (_uiWindowGameFriends.TryGetValue(cur_iter, out value))
            {
                // The grid compares names as text, so the numbers are padded to one width.
                value.gameObject.name = count.ToString("D10");
                count++;
            }
        }
        _uiGrid.Ascending = true;
        _uiGrid.Reposition();
        _uiScrollView.ResetPosition();

        _uiLabelFriendCount.text = string.Format("( {0} / {1} {2} )", _uiWindowGameFriends.Count, GameSetting.MAX_FRIEND_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));
    }

    /// <summary>
    /// 요청으로 인한 친구 삭제를 결과에 따라 처리하는 함수
    /// </summary>
    /// <param name="friendUserIndex"> 친구 인덱스</param>
    public void ReceiveDeleteFriend(int friendUserIndex)
    {
        UIWindow_GameFriend value;
        if (_uiWindowGameFriends.TryGetValue(friendUserIndex, out value))
        {
            // Table
            MonoSingleton<UserInfo>.Instance.FriendAll.Remove(friendUserIndex);
            // Facebook Ready
            FBFriendInfo friend;
            // For Facebook logins the matching FB friend is marked as not already added, so it can
            // be offered again.
            if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook && 
                MonoSingleton<FacebookManager>.Instance.FBFriendList.TryGetValue(value.Friend.sUserID, out friend))
            {
                friend.isAlready = false;
            }
            _uiWindowGameFriends.Remove(friendUserIndex);
            // The name entry must be removed along with the row, or a later friend with the same
            // name would never get a row.
            _sortedNameList.Remove(value.Friend.sName);

            // Destroyed immediately rather than at end of frame, so the Reposition below no longer
            // counts the removed row.
            DestroyImmediate(value.gameObject);
            _uiGrid.Reposition();

            // The bar is forced to the top for ResetPosition, then the previous value is restored
            // so the list keeps roughly its scroll spot after shrinking.
            float curScrollBarPos = _uiScrollView.verticalScrollBar.value;
            _uiScrollView.verticalScrollBar.value = 1.0f;
            _uiScrollView.ResetPosition();
            _uiScrollView.verticalScrollBar.value = curScrollBarPos;

            _uiLabelFriendCount.text = string.Format("( {0} / {1} {2} )", _uiWindowGameFriends.Count, GameSetting.MAX_FRIEND_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));
        }
    }

    /// <summary>
    /// 하트 전체 보내기를 결과에 따라 처리하는 함수
    /// </summary>
    /// <param name="friendUserIndex">친구 인덱스</param>
    public void ReceiveSendHeart(int friendUserIndex)
    {
        UIWindow_GameFriend value;
        if (_uiWindowGameFriends.TryGetValue(friendUserIndex, out value))
        {
            // 해당 슬롯 하트 보냄으로 갱신
            value.Friend.sHeartTime = System.DateTime.UtcNow.ToString();
            // When a send-all is running, each server reply sends the next heart. The chain ends
            // once no row reports IsSendableHeart.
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
        // 하트 보내기 전체 메시지
        MonoSingleton<UIManager>.Instance.OpenMsgBox(
            string.Empty,
            TextTranslation.GetText(T_ID.ASK_SEND_HEART_TO_ALL),
            SendAll_OK,
            null
            );
    }

    /// <summary>
    /// MsgBox 에서 확인 선택 시 처리함수
    /// </summary>
    /// <param name="go">호출 한 오브젝트</param>
    private void SendAll_OK(GameObject go)
    {
        // Setting this flag is what keeps ReceiveSendHeart calling SendAll_One after each reply.
        _isSendAll = true;
        SendAll_One();
    }

    /// <summary>
    /// 하트 전체 보내기를 한 명씩 처리하는 함수
    /// </summary>
    private void SendAll_One()
    {
        bool isExistHeart = false;
        // Only the first sendable row in child order is handled, followed by one request per call.
        // _scSendFriend holds that row for SendHeart_OK, including when it runs later from the
        // message box.
        for (int i = 0; i < _uiGrid.transform.childCount; i++)
        {
            _scSendFriend = _uiGrid.GetChild(i).GetComponent<UIWindow_GameFriend>();

            if (_scSendFriend != null && _scSendFriend.IsSendableHeart)
            {
                isExistHeart = true;
                // At or above MAX_HEART, the player must confirm before each send. Cancelling
                // stops the whole send-all.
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
        if (!isExistHeart)
            SendHeart_Cancle(null);
    }

    /// <summary>
    /// 하트 보내기 버튼 클릭 처리 하는 함수
    /// </summary>
    /// <param name="go">해당 오브젝트</param>
    private void SendHeart_OK(GameObject go)
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_FRIEND_HEART_BOX, null)
                                     .SendMessage("SetMsg", _scSendFriend.Friend.sName, SendMessageOptions.DontRequireReceiver);

        // One heart request per friend. The reply comes back through ReceiveSendHeart.
        NetBase_Request.Send(R_ID.RequestFriendSendHeart, _scSendFriend.Friend.iUserIndex, true);
    }

    /// <summary>
    /// 전체 하트 보내기 취소 처리
    /// </summary>
    /// <param name="go">해당 오브젝트</param>
    private void SendHeart_Cancle(GameObject go)
    {
        _isSendAll = false;
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_FRIEND_HEART_BOX, true);
    }

    /// <summary>
    /// 이름 정렬 버튼 클릭 처리 하는 함수
    /// </summary>
    public void BtnClick_SortByName()
    {
        // The rows already carry name-order names unless a login sort has renamed them.
        if (_isNameSort)
            return;

        int count = 0;
        var iter = _sortedNameList.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            int cur_iter = iter.Current;
            UIWindow_GameFriend value;
            if (_uiWindowGameFriends.TryGetValue(cur_iter, out value))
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
        var iter = _uiWindowGameFriends.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            // The row name becomes the number of whole minutes since logout, computed in UTC. For
            // example, logout 90 minutes ago gives "0000000090". The result can be negative if the
            // stored time is ahead of UTC now.
            DateTime utime = Convert.ToDateTime(iter.Current.Friend.sLogoutTime);
            var t = DateTime.UtcNow - utime;
            int min = (int)t.TotalMinutes;
            iter.Current.gameObject.name = min.ToString("D10");
        }

        // The direction alternates on each click. The first click sorts ascending, then the flag
        // flips so the next click sorts descending.
        _uiGrid.Ascending = _isSortUp;
        _uiGrid.Reposition();
        _uiScrollView.ResetPosition();
        _isNameSort = false;
        _isSortUp = !_isSortUp;

        // After the flip, the label shows the direction the next click will use.
        if (_isSortUp)
        	_uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_UP);
        else
            _uiLabelDay.text = TextTranslation.GetText(T_ID.WORD_SORT_BY_LOGIN_DOWN);
    }
}
