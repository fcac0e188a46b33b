/*
 * Fills the key help panel for one map area from the user's area open record. It shows up to three
 * helper slots, each with a gem icon or a friend portrait and name, then picks a title and button
 * layout from how the area is being opened. The two unlock buttons and the cash confirm callback
 * each send an area open request whose index is the count of areas already recorded. When the open
 * map tutorial is running, OpenUI also advances it.
 */
using UnityEngine;

public class UIKey_Help : MonoBehaviour
{
    private const int MAX_USER_COUNT = 3;

	[SerializeField]
	private UISprite _uiBG;
	[SerializeField]
	private Transform _tfUserIconParent;
	[SerializeField]
	private UISprite[] _uiSpriteGemIcon;
    [SerializeField]
    private UITexture[] _uiTexuserIcon;
    [SerializeField]
    private UILabel[] _uiLabelUserName;
    [SerializeField]
    private GameObject _goDesc;
    [SerializeField]
    private GameObject _goOpenDescript;
    [SerializeField]
    private GameObject _goButtonFriend;
    [SerializeField]
    private GameObject _goButtonCashOpen;
    [SerializeField]
    private GameObject _goButtonSendOpen;

    [SerializeField]
    private GameObject _goLock;
    [SerializeField]
    private GameObject _goUnLock;

    [SerializeField]
    private UILabel _uiLabelTitle;

    public Transform tfHelpBtn;

    /// <summary>
    /// Holds the friend matched to each helper slot, by slot position.
    /// </summary>
    private MysticTower.SFRIEND[] _sFriends = new MysticTower.SFRIEND[MAX_USER_COUNT];

    public void OpenUI(short index)
    {
        MysticTower.SAREAOPEN info = MonoSingleton<UserInfo>.Instance.SareaOpen[index];

        // Stays true only if all three helper names are filled.
        bool isFull = true;
        for (int i = 0; i < MAX_USER_COUNT; ++i)
        {
            string friendName = info.sHelpUser[i];
            if (string.IsNullOrEmpty(friendName) == true)
            {
                // Empty slots show a gem icon, except when the area is opened by help.
                if (info.iOpenType == (byte)eMapKeyOpenType.Help) 
                {
                    _uiSpriteGemIcon[i].gameObject.SetActive(false);
                }
                else
                {
                    _uiSpriteGemIcon[i].gameObject.SetActive(true);
                }
                _uiTexuserIcon[i].gameObject.SetActive(false);
                _uiLabelUserName[i].text = string.Empty;
                isFull = false;
                continue;
            }
            _uiSpriteGemIcon[i].gameObject.SetActive(false);
            _uiTexuserIcon[i].gameObject.SetActive(true);
            // Helper names are matched case-insensitively against recent and friend entries. If
            // several match, the last one in the dictionary's order fills the slot, and with no
            // match the label and portrait texture are not set.
            foreach (MysticTower.SFRIEND friend in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
            {
                if (friend.iFriendType == (int)eFriendType.Recent ||
                    friend.iFriendType == (int)eFriendType.Friend)
                {
                    if (friend.sName.Equals(friendName, System.StringComparison.OrdinalIgnoreCase) != false)
                    {
                        _sFriends[i] = friend;
                        _uiLabelUserName[i].text = friend.sName;
                        MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexuserIcon[i], false);
                    }
                }
            }            
        }

        if (info.iOpenType == (byte)eMapKeyOpenType.Help)
        {
            _uiLabelTitle.text = TextTranslation.GetText(T_ID.WORD_HELP_KEY);
            // A full set of helpers swaps the cash and friend buttons for the send button.
            if (isFull == true)
            {
                _goButtonCashOpen.SetActive(false);
                _goButtonFriend.SetActive(false);
                _goButtonSendOpen.SetActive(true);
            }
        }
        else
        {
            // For other open types the description and buttons are hidden and the lock gives way
            // to the unlock view. The background is shortened to 380 and the icons are moved down
            // to fit.
            _goDesc.SetActive(false);
            _uiLabelTitle.text = TextTranslation.GetText(T_ID.NOTE_OPEN_KEY);
            _goLock.SetActive(false);
            _goUnLock.SetActive(true);
            _goOpenDescript.SetActive(true);
            _goButtonCashOpen.SetActive(false);
            _goButtonFriend.SetActive(false);
            _uiBG.height = 380;
            _tfUserIconParent.localPosition = new Vector3(0, -90);
        }

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.OPEN_MAP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_OpenMap", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BtnTouch_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_KEY_HELP, true);
    }

    public void BtnTouch_NowOpen()
    {
        MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.ASK_UNLOCK_BY_CASH), NowOpenCallBack, null);
    }

    public void NowOpenCallBack(GameObject obj)
    {
        // The request uses the count of known areas as the index, so with three areas recorded it
        // asks for area 3.
        short areaIndex = (short)MonoSingleton<UserInfo>.Instance.SareaOpen.Count;
        NetBase_Request.Send(R_ID.RequestAreaOpen,(byte)eMapKeyOpenType.Cash, areaIndex);
    }

    public void BtnTouch_UnLock()
    {
        short areaIndex = (short)MonoSingleton<UserInfo>.Instance.SareaOpen.Count;
        NetBase_Request.Send(R_ID.RequestAreaOpen, (byte)eMapKeyOpenType.Friend, areaIndex);
    }

    public void BtnTouch_OpenSend()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_KEY_HELP_SEND);
    }
}
