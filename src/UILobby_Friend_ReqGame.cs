/*
 * Drives the friend-request tab with two lists: incoming requests (WAIT entries in
 * UserInfo.FriendAll) and users the server sends back as recommendations or search results. Awake
 * asks the server for recommendations. ReceiveRecommendFirend rebuilds the recommend rows from
 * whatever list it is given. SummitSearch validates a name, sends a search and sets
 * _isSearchFriend, so that an empty reply shows the not-found object instead. Both lists are
 * dictionaries keyed by iUserIndex, and reply handlers such as ReceiveAddFriend and
 * ReceiveAddResult use that key to find the row to update or destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MysticTower;
using Nettention.Proud;
using UnityEngine;

public class UILobby_Friend_ReqGame : MonoBehaviour
{
    [SerializeField] private UILabel _uiLabelWaitCount;
    [SerializeField] private UIGrid _uiGridWait;
    [SerializeField] private UIGrid _uiGridRec;
    [SerializeField] private UIScrollView _uiWaitScrollView;
    [SerializeField] private UIScrollView _uiRecommendScrollView;
    [SerializeField] private GameObject _goWaitPrefab;
    [SerializeField] private GameObject _goRecPrefab;
    [SerializeField] private UIInput _inputSearch;
    [SerializeField] private GameObject _goNotFound;

    // 검색 처리 중 플래그.
    private bool _isSearchFriend;

    /// <summary>
    /// Incoming-request rows keyed by user index. OnEnable only adds rows here and only
    /// ReceiveAddResult removes them, so rows persist across tab switches.
    /// </summary>
    private Dictionary<int, UIWindow_WaitRecommend> _uiWindowWaitRecommend = new Dictionary<int, UIWindow_WaitRecommend>();
    /// <summary>
    /// Recommendation rows keyed by user index, emptied and rebuilt on every ReceiveRecommendFirend
    /// call.
    /// </summary>
    private Dictionary<int, UIWindow_Recommend> _uiWindowRecommend = new Dictionary<int, UIWindow_Recommend>();

    #region [MonoBehaviour]
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // Awake runs once per component, so recommendations are requested when the tab object is
        // first created, not on each enable.
        ReqeustRecommendFriend();
    }

    /// <summary>
    /// 활성화 처리
    /// </summary>
    private void OnEnable()
    {
        // Save Last Ops
        PlayerPrefs.SetInt("LOBBY_FRIEND", (int)UILobby_Friend.E_TYPE.REQ_GAME);

        var reqFriends = new List<SFRIEND>();
        foreach (var fr in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
        {
            if (fr.iFriendType != (byte)FriendType.WAIT)
                continue;

            // Inserting at the front reverses the enumeration order of FriendAll, and collection
            // stops at the cap. For example, a cap of 3 with WAIT entries A, B, C, D gives [C, B,
            // A].
            reqFriends.Insert(0, fr);
            if (reqFriends.Count >= GameSetting.MAX_FRIEND_REQ_COUNT)
                break;
        }

        for (int i = 0; i < reqFriends.Count; ++i)
        {
            SFRIEND tempFriend = reqFriends[i];
            // A new sender gets a row, while a sender already shown only refreshes its time text,
            // so reopening the tab never duplicates rows.
            if (!_uiWindowWaitRecommend.ContainsKey(tempFriend.iUserIndex))
            {
                var go = NGUITools.AddChild(_uiGridWait.gameObject, _goWaitPrefab);
                var window = go.GetComponent<UIWindow_WaitRecommend>();
                window.SetFriend(tempFriend, 0);
                _uiWindowWaitRecommend.Add(tempFriend.iUserIndex, window);
            }
            else
            {
                var window = _uiWindowWaitRecommend[tempFriend.iUserIndex];
                window.UpdateUserTime();
            }
        }
        // The counter shows the rows held, which can include rows kept from earlier enables,
        // against the request cap.
        _uiLabelWaitCount.text = string.Format("( {0} / {1} {2} )", _uiWindowWaitRecommend.Count, GameSetting.MAX_FRIEND_REQ_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));

        _uiGridWait.Reposition();
        StartCoroutine(WaitScrollReset());
    }
    #endregion

    /// <summary>
    /// Scroll 초기화 하는 함수
    /// </summary>
    private IEnumerator WaitScrollReset()
    {
        // The scroll reset runs on the next frame, after OnEnable and the Reposition call before
        // it have finished.
        yield return null;
        _uiWaitScrollView.ResetPosition();
    }

    /// <summary>
    /// 서버에 친구 추천을 요청하는 함수
    /// </summary>
    public void ReqeustRecommendFriend()
    {
        NetBase_Request.Send(R_ID.RequestFriendRecommand);
    }

    /// <summary>
    /// 친구 추천 요청 결과 처리 하는 함수
    /// </summary>
    /// <param name="userList">추천할 사람의 리스트</param>
    public void ReceiveRecommendFirend(FastArray<SFRIEND_S> userList)
    {
        // Old rows are destroyed immediately so that the following Reposition does not count them.
        foreach (var friend in _uiWindowRecommend.Values)
        {
            DestroyImmediate(friend.gameObject);
        }
        _uiWindowRecommend.Clear();

        // An empty list counts as "not found" only while a search is pending. This is the only
        // place the flag is cleared, and the early return also skips the tutorial check.
        if (_isSearchFriend && userList.Count == 0)
        {
            _isSearchFriend = false;
            _goNotFound.SetActive(true);
            return;
        }
        _goNotFound.SetActive(false);

        // Users already in FriendAll under any friend type are skipped, and so are repeats of the
        // same index within this list.
        for (int i = 0; i < userList.Count; i++)
        {
            // 이미 친구목록에 있는 경우 리스트 출력하지 않음
            if (MonoSingleton<UserInfo>.Instance.FriendAll.ContainsKey(userList[i].iUserIndex))
                continue;

            //이미 출력되어 있는 리스트는 출력하지 않음 
            if (_uiWindowRecommend.ContainsKey(userList[i].iUserIndex))
                continue;

            var go = NGUITools.AddChild(_uiGridRec.gameObject, _goRecPrefab);
            var window = go.GetComponent<UIWindow_Recommend>();
            window.SetFriend(userList[i]);

            // 로그인 정렬 위해 로그인 시간으로 오브젝트의 이름 알맞게 변경
            DateTime utime = Convert.ToDateTime(userList[i].sLogonTime);
            var t = DateTime.UtcNow - utime;
            int min = (int)t.TotalMinutes;
            // The row name is the whole minutes since sLogonTime measured against UtcNow, padded
            // to ten digits so the grid's text sort matches numeric order. For example, 5 minutes
            // gives "0000000005", which sorts before "0000000090", so with Ascending the most
            // recently logged-on user comes first. Convert.ToDateTime parses with the current
            // culture and throws on text it cannot read.
            go.name = min.ToString("D10");

            _uiWindowRecommend.Add(userList[i].iUserIndex, window);
        }
        _uiGridRec.Ascending = true;
        _uiGridRec.Reposition();
        _uiRecommendScrollView.ResetPosition();

        // 튜토리얼 체크
        if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADD_FRIEND))
        {
            // With at least one row, the tutorial receives the first grid child as its target;
            // with no rows, it moves to the alternative step.
            if(_uiWindowRecommend.Count > 0)
                MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_AddFriend", _uiGridRec.GetChild(0), SendMessageOptions.DontRequireReceiver);
            else
                MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_1_AddFriend", SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// 친구 추가 요청결과 결과로 처리 하는 함수
    /// </summary>
    /// <param name="friendUserIndex">추가한 친구 인덱스</param>
    public void ReceiveAddFriend(int friendUserIndex)
    {
        UIWindow_Recommend value;
        // An index with no recommend row, such as one dropped by a later rebuild, is ignored.
        if (_uiWindowRecommend.TryGetValue(friendUserIndex, out value))
        {
            value.ReceiveAddFriend();
        }
    }

    /// <summary>
    /// 친구수락 및 거절 요청 결과 처리 하는 함수
    /// </summary>
    /// <param name="result">성공 유무</param>
    /// <param name="Accept">수락 유무</param>
    /// <param name="friendUserIndex">해당 친구의 인덱스 번호</param>
    public void ReceiveAddResult(byte result, bool Accept, int friendUserIndex)
    {
        UIWindow_WaitRecommend value;
        if (_uiWindowWaitRecommend.TryGetValue(friendUserIndex, out value))
        {
            // 거절
            if (!Accept)
            {
            	// A rejection removes the sender from the shared friend table, clears the matching
            	// Facebook entry's isAlready mark, and destroys the row.
            	MonoSingleton<UserInfo>.Instance.FriendAll.Remove(friendUserIndex);

                // Facebook Ready
                FBFriendInfo friend;
                if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook && 
                    MonoSingleton<FacebookManager>.Instance.FBFriendList.TryGetValue(value.Friend.sUserID, out friend))
                {
                    friend.isAlready = false;
                }

                DestroyImmediate(value.gameObject);
                _uiWindowWaitRecommend.Remove(friendUserIndex);
            }
            // 수락
            else
            {
                // 상대 또한 수락한 경우
            	if (result == (byte)FriendResult.MYSELF_FRIEND)
            	{
            		// A MYSELF_FRIEND result turns the stored entry into a full FRIEND. The
            		// indexer throws if the index is no longer in FriendAll.
            		MonoSingleton<UserInfo>.Instance.FriendAll[friendUserIndex].iFriendType = (byte)FriendType.FRIEND; 
            	}

                // 이전 목록 삭제
                if (result != (byte)FriendResult.OTHER_PEOPLE_FRIEND_ADD)
                {
                    // Facebook Ready
                    FBFriendInfo friend;
                    // Every accepted result except OTHER_PEOPLE_FRIEND_ADD removes the row; with
                    // that result the row stays listed.
                    if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook && 
                        MonoSingleton<FacebookManager>.Instance.FBFriendList.TryGetValue(value.Friend.sUserID, out friend))
                    {
                        friend.isAlready = false;
                    }
                    DestroyImmediate(value.gameObject);
                    _uiWindowWaitRecommend.Remove(friendUserIndex);
                }
            }
        }

        // Layout, scroll and counter are refreshed even when no row matched the index.
        _uiGridWait.Reposition();

        // The scroll bar value is saved, the bar is set to 1 for ResetPosition, and the saved
        // value is restored, so the view returns to the user's position after a row disappears.
        float curScrollBarPos = _uiWaitScrollView.verticalScrollBar.value;
        _uiWaitScrollView.verticalScrollBar.value = 1.0f;
        _uiWaitScrollView.ResetPosition();
        _uiWaitScrollView.verticalScrollBar.value = curScrollBarPos;

        _uiLabelWaitCount.text = string.Format("( {0} / {1} {2} )", _uiWindowWaitRecommend.Count, GameSetting.MAX_FRIEND_REQ_COUNT, TextTranslation.GetText(T_ID.WORD_PERSON));

        if (_uiWindowWaitRecommend.Count == 0)
        {
            // Once no requests are shown, the user's new-friend flag and the lobby friend panel's
            // new icon are cleared.
            MonoSingleton<UserInfo>.Instance.IsNewGameFriend = false;

            // 닉네임과 NEW 아이콘 초기화
            var lobbyFriendPanel = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();
            if (lobbyFriendPanel != null)
            {
                lobbyFriendPanel.SetNewIcon(0, false);
            }
        }
    }

    /// <summary>
    /// 이름 검색 요청 시 처리 하는 함수
    /// </summary>
    public void SummitSearch()
    {
        // IsAvailable returns 0 for an acceptable name. Codes 1 and 2 pick the length and
        // character messages, and any other non-zero code returns without a message.
        byte messageCode = Utility.IsAvailable(GameSetting.MAX_NAME_LEN, _inputSearch.value);
        if (messageCode != 0)
        {
            if (messageCode == 1)
            {
                MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.ERR_OVER_LENGTH_CHARACTERNAME), GameSetting.MIN_NAME_LEN, GameSetting.MAX_NAME_LEN));
            }
            else if (messageCode == 2)
            {
                MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_NOT_AVAILABLE_CHARACTER_NAME));
            }

            return;
        }

        // The flag is set after the request so that the next ReceiveRecommendFirend call treats an
        // empty list as a failed search.
        NetBase_Request.Send(R_ID.RequestFriendSearch, _inputSearch.value);

        // 검색 중임을 알림.
        _isSearchFriend = true;
    }
}
