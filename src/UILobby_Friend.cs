/*
 * Hosts the friend lobby pages and forwards server friend events to the page panel that matches
 * the page saved under the LOBBY_FRIEND preference. Page 0 goes to the social panel, 1 to the
 * social wait panel, 2 to the game panel and 3 to the request panel. SetPage stores the page that
 * the Receive methods read, and a missing key counts as 2. While the add-friend tutorial is open,
 * OnEnable only advances the tutorial and does not restore the page or the new markers.
 */
using UnityEngine;
using Nettention.Proud;

public class UILobby_Friend : MonoBehaviour
{
	/// <summary>
	/// These are page numbers; page 1 has no entry here but is still used as a page index below.
	/// </summary>
	public enum E_TYPE { SOCIAL = 0, GAME = 2, REQ_GAME = 3 }
	[SerializeField]
	private UILobby_Friend_Game _scGameFriend = null;
	[SerializeField]
	private UILobby_Friend_ReqGame _scReqGameFriend = null;
	[SerializeField]
	private UILobby_Friend_Social _scSocialFriend = null;
	[SerializeField]
	private UILobby_Friend_SocialWait _scSocialWaitFriend = null;
		
	[SerializeField]
	private GameObject[] _goNew;
		
	public Transform tfBackBtn;

    /// <summary>
    /// Indexed by page number, so slot i is the toggle of page i.
    /// </summary>
    [SerializeField]
    private UIToggle[] _uiToggle = new UIToggle[4];

    void Awake()
    {
        // Facebook accounts request their friend list when the panel is created.
        if (MonoSingleton<UserInfo>.Instance.UserType == LoginType.eFacebook)
        {
            MonoSingleton<FacebookManager>.Instance.GetFriendList();
        }
    }

	void OnDestroy()
	{
		// Resets the saved page to 2, so the next OnEnable outside the tutorial opens the game
		// friend page.
		PlayerPrefs.SetInt("LOBBY_FRIEND", 2);
	}

	void OnEnable()
	{
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADD_FRIEND))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_AddFriend", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (PlayerPrefs.HasKey("LOBBY_FRIEND") == true)
            {
                // Restores the last page; SetPage writes it back. _goNew slots 0 and 1 are the new
                // markers for game and SNS friends.
                SetPage(PlayerPrefs.GetInt("LOBBY_FRIEND"));
            }
            else
            {
                SetPage(2);
            }

            _goNew[0].SetActive(MonoSingleton<UserInfo>.Instance.IsNewGameFriend);
            _goNew[1].SetActive(MonoSingleton<UserInfo>.Instance.IsNewSNSFriend);
        }
	}

    public void SetNewIcon(int index, bool isShow)
    {
        _goNew[index].SetActive(isShow);
    }

    public void SetPage(int page)
    {
        // The page must be stored here, because the Receive methods below use this value to choose
        // which panel gets each event.
        PlayerPrefs.SetInt("LOBBY_FRIEND", page);

        _uiToggle[page].value = true;
    }

	public void BtnClick_Close()
	{
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADD_FRIEND))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_AddFriend", SendMessageOptions.DontRequireReceiver);
        }

		// ReturnBack reaches any component on this object that defines it before the panel closes.
		SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_FRIEND, true);
	}

#region SC
    public void ReceiveDeleteFriend(int friendUserIndex)
    {
        // Delete events reach only the social (0) or game (2) list; on pages 1 and 3 they are
        // dropped. ReceiveSendHeart follows the same rule.
        int page = PlayerPrefs.GetInt("LOBBY_FRIEND", 2);
        if (page == 0)
        {
            if (_scSocialFriend != null)
            {
                _scSocialFriend.ReceiveDeleteFriend(friendUserIndex);
            }
        }
        else if (page == 2)
        {
            if (_scGameFriend != null)
            {
                _scGameFriend.ReceiveDeleteFriend(friendUserIndex);
            }
        }
    }

    public void ReceiveSendHeart(int friendUserIndex)
    {
        int page = PlayerPrefs.GetInt("LOBBY_FRIEND", 2);
        if (page == 0)
        {
            if (_scSocialFriend != null)
            {
                _scSocialFriend.ReceiveSendHeart(friendUserIndex);
            }
        }
        else if (page == 2)
        {
            if (_scGameFriend != null)
            {
                _scGameFriend.ReceiveSendHeart(friendUserIndex);
            }
        }
    }

    /// <summary>
    /// Recommendations go to the request panel whatever page is shown.
    /// </summary>
    public void ReceiveRecommendFirend(FastArray<MysticTower.SFRIEND_S> userList)
    {
        if (_scReqGameFriend != null)
        {
            _scReqGameFriend.ReceiveRecommendFirend(userList);
        }
    }

    public void ReceiveAddFriend(int friendUserIndex, byte result)
    {
        int page = PlayerPrefs.GetInt("LOBBY_FRIEND", 2);
        if (page == 1)
        {
            if (_scSocialWaitFriend != null)
            {
                _scSocialWaitFriend.ReceiveAddFriend();
            }
        }
        else if (page == 3)
        {
            // On the request page, only successful adds are forwarded; the social wait panel gets
            // every add event, without arguments.
            if (_scReqGameFriend != null && result == (byte)RESULT_ADD_FRIEND.TRUE)
            {
                _scReqGameFriend.ReceiveAddFriend(friendUserIndex);
            }
        }        
    }

    public void ReceiveAddResult(byte result, bool Accept, int friendUserIndex)
    {
        int page = PlayerPrefs.GetInt("LOBBY_FRIEND", 2);
        if (page == 1)
        {
            if (_scSocialWaitFriend != null)
            {
                _scSocialWaitFriend.ReceiveAddResult(result, Accept, friendUserIndex);
            }
        }
        else if (page == 3)
        {
            if (_scReqGameFriend != null)
            {
                _scReqGameFriend.ReceiveAddResult(result, Accept, friendUserIndex);
            }
        }
    }

    /// <summary>
    /// Clears the send-all flag on the list page that is current; on pages 1 and 3 nothing changes.
    /// </summary>
    public void CancleHeartSendAll()
    {
        int page = PlayerPrefs.GetInt("LOBBY_FRIEND", 2);

        if (page == 0)
        {
            _scSocialFriend.IsSendAll = false;
        }
        else if (page == 2)
        {
            _scGameFriend.IsSendAll = false;
        }
    }
#endregion
}
