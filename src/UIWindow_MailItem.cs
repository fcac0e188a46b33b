/*
 * Displays one mailbox row from an SPOST. The Post setter picks the icon and text from the post
 * type and reward type, then fills in the sender name and time left. A claim goes through
 * CheckGetPostBox, which refuses when the user's hearts, potions, mercenaries or items are at
 * their maximum, and only then sends the claim request. UILobby_Mail calls both during a
 * receive-all run. Key-request posts swap the receive button for a send-key button, which answers
 * the request with the sender and post index.
 */
using UnityEngine;

public class UIWindow_MailItem : MonoBehaviour
{
    #region SerializeField
    [SerializeField] private UISprite _uiSpriteIcon = null;
    [SerializeField] private UILabel _uiLabelName = null;
    [SerializeField] private UILabel _uiLabelText = null;
    [SerializeField] private UILabel _uiLabelDate = null;
    [SerializeField] private GameObject _goReceiveBtn = null;
    [SerializeField] private GameObject _goSendKey = null;
    #endregion

    /// <summary>
    /// Set through Post. Every other member reads the post's type, index, value and sender from
    /// here.
    /// </summary>
    private MysticTower.SPOST _sPost;
    public MysticTower.SPOST Post
    {
        get { return _sPost; }
        // Text has two lines. The top line names where the reward came from and is chosen by
        // iRewardType. The bottom line states what was received and how much, chosen by iPostType.
        set
        {
            _sPost = value;
            PostType postType = (PostType)_sPost.iPostType;
            int rewardType = _sPost.iRewardType;
            string reward_first = string.Empty;
            string reward_second = string.Empty;

            // Reward types 1 to 10 set the source line; 0 and any other value leave it empty. The
            // exception is a heart post with type 0, which gets the friendship text below.
            switch (rewardType)
            {
                case 1:
                    reward_second = TextTranslation.GetText(T_ID.MSG_EVENT_REWARD);
                    break;
                case 2:
                    reward_second = TextTranslation.GetText(T_ID.MSG_PVP_REWARD);
                    break;
                // Types 3 and 4 name a mercenary by iPostValue. If either table lookup fails, the
                // source line stays empty.
                case 3:
                case 4:
                    MercenaryInfo merc = tb_merc.GetMercenaryInfo(_sPost.iPostValue);
                    MercNameInfo name = tb_text_merc.GetMercName(_sPost.iPostValue);

                    if(merc != null && name != null)
                    { 
                        if (rewardType == 3)
                            reward_second = string.Format(TextTranslation.GetText(T_ID.MSG_FIRST_30LV), name.name);
                        else if (rewardType == 4)
                            reward_second = string.Format(TextTranslation.GetText(T_ID.MSG_DUPLICATE_30LV), name.name);
                    }
                    break;
                case 5:
                    reward_second = TextTranslation.GetText(T_ID.MSG_REWARD_DAILY_CHECK);
                    break;
                case 6:
                    reward_second = TextTranslation.GetText(T_ID.MSG_REWARD_VIP_CHECK);
                    break;
                case 7:
                    reward_second = TextTranslation.GetText(T_ID.MSG_MAIL_CHECK_REWARD);
                    break;
                case 8:
                    reward_second = TextTranslation.GetText(T_ID.MSG_MAIL_ERROR_REWARD);
                    break;
                case 9:
                    reward_second = TextTranslation.GetText(T_ID.MSG_MAIL_LEVELUP_REWARD);
                    break;
                case 10:
                    reward_second = TextTranslation.GetText(T_ID.PACKAGE_MAIL_REWARD_TYPE);
                    break;
            }

            switch (postType)
            {
                case PostType.Post_Heart:
                    _uiSpriteIcon.spriteName = "img_mail_heart";

                    if (rewardType == 0)
                        reward_second = TextTranslation.GetText(T_ID.MSG_FRIENDSHIP);
                    
                    // Heart, potion, gold and cash posts take the amount from iAmount. Mercenary,
                    // item and random posts show fixed text.
                    reward_first = string.Format(TextTranslation.GetText(T_ID.MSG_RECV_HEART), _sPost.iAmount);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Potion:
                    _uiSpriteIcon.spriteName = "img_mail_potion";
                    reward_first = string.Format(TextTranslation.GetText(T_ID.MSG_RECV_POTION), _sPost.iAmount);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Gold:
                    _uiSpriteIcon.spriteName = "img_mail_gold";
                    reward_first = string.Format(TextTranslation.GetText(T_ID.MSG_RECV_GOLD), _sPost.iAmount);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Cash:
                    _uiSpriteIcon.spriteName = "img_mail_sapphire";
                    reward_first = string.Format(TextTranslation.GetText(T_ID.MSG_RECV_CASH), _sPost.iAmount);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Merc:
                    _uiSpriteIcon.spriteName = "img_mail_card";
                    reward_first = TextTranslation.GetText(T_ID.MSG_RECV_MERC);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Item:
                    _uiSpriteIcon.spriteName = "img_mail_box";
                    reward_first = TextTranslation.GetText(T_ID.MSG_RECV_ITEM);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                case PostType.Post_Random:
                    _uiSpriteIcon.spriteName = "img_mail_box";
                    reward_first = TextTranslation.GetText(T_ID.MSG_RECV_RANDOM);
                    _uiLabelText.text = string.Format("{0}\n{1}", reward_second, reward_first);
                    break;
                // A key request hides the receive button and shows the send-key button instead.
                // Its text is a single line with no source line.
                case PostType.Post_KeyRequest:
                    _goReceiveBtn.SetActive(false);
                    _goSendKey.SetActive(true);
                    _uiSpriteIcon.spriteName = "img_mail_key";
                    _uiLabelText.text = TextTranslation.GetText(T_ID.MSG_REQ_KEY);
                    break;
                case PostType.Post_KeySend:
                    _uiSpriteIcon.spriteName = "img_mail_key";
                    _uiLabelText.text = TextTranslation.GetText(T_ID.MSG_GIFT_KEY);
                    break;
                // Unknown post types show no icon and no text, but still get a name and time.
                default:
                    _uiSpriteIcon.spriteName = string.Empty;
                    _uiLabelText.text = string.Empty;
                    break;
            }

            _uiLabelName.text = _sPost.sCharName;
            UpdateGiveHearTime();
        }
    }

    /// <summary>
    /// Sets the date label only when TimesUtility can read sDeleteTime; otherwise the label is left
    /// as it is. With at least one day left it shows days and hours, for example 2 and 5 for 2 days
    /// 5 hours. Below a day it shows hours and minutes, such as 3 and 40.
    /// </summary>
    public void UpdateGiveHearTime()
    {
        System.TimeSpan time;
        if (TimesUtility.TryGetLeftTime(_sPost.sDeleteTime, out time) == true)
        {
            if (time.Days > 0)
                _uiLabelDate.text = string.Format(TextTranslation.GetText(T_ID.WORD_DAY_HOUR), time.Days, time.Hours);
            else
                _uiLabelDate.text = string.Format(TextTranslation.GetText(T_ID.MSG_HOUR_MIN), time.Hours, time.Minutes);
        }
    }

    #region Click button function
    /// <summary>
    /// The limit check runs again here, so a refused claim sends nothing. The trailing 0 is passed
    /// as an int.
    /// </summary>
    public void BtnClick_ReceiveMail()
    {
        if (CheckGetPostBox())
        {
            NetBase_Request.Send(R_ID.RequestPostBoxGetPost, _sPost.iPostType, _sPost.iPostIndex, _sPost.iPostValue, (int)0);
        }
    }

    /// <summary>
    /// Returns false and opens a warning box when hearts or potions are already at or above their
    /// maximum, or when the mercenary or inventory count has reached its limit. Gold, cash, random
    /// and key posts always pass. In a receive-all run, a false result ends the run.
    /// </summary>
    public bool CheckGetPostBox()
    {
        PostType postType = (PostType)_sPost.iPostType;
        switch (postType)
        {
            case PostType.Post_Heart:
                if (MonoSingleton<UserInfo>.Instance.CashInfo.iHeart >= GameSetting.MAX_HEART)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_MAX_HEART), null);
                    return false;
                }
                break;
            case PostType.Post_Potion:
                if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion >= GameSetting.MAX_POTION)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_MAX_POTION), null);
                    return false;
                }
                break;
            case PostType.Post_Merc:
                if (MonoSingleton<UserInfo>.Instance.HaveMercenary.Count >= GameSetting.MAX_MERC_COUNT)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_MAX_MERC), null);
                    return false;
                }
                break;
            case PostType.Post_Item:
                if (MonoSingleton<UserInfo>.Instance.InventoryItems.Count >= GameSetting.MAX_ITEM_COUNT)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_MAX_ITEM), null);
                    return false;
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Answers a key request by sending the requesting user's index and this post's index.
    /// </summary>
    public void BtnClick_SendKey()
    {
        NetBase_Request.Send(R_ID.RequestKeyPostResult, _sPost.iSendUserIndex, _sPost.iPostIndex);
    }
    #endregion
}
