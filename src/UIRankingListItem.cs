/*
 * One row of a PvP ranking list, filled in one of three ways: Add from a server ranking record,
 * FriendAdd from a friend's duel record, or MeAdd from the local player's own data. Each fills the
 * name, score, grade label and sprite, and loads a portrait chosen by class and gender. Add also
 * sets the rank text, while friend and own rows get theirs later from SetRanking. The stored
 * record decides what the profile button requests and what OnEnable loads when the portrait is
 * empty.
 */
using UnityEngine;
using MysticTower;

public class UIRankingListItem : MonoBehaviour
{
    [SerializeField]
    private UILabel _uiLabelRanking;

    [SerializeField]
    private UILabel _uiLabelName;

    [SerializeField]
    private UILabel _uiLabelGrade;

    [SerializeField]
    private UILabel _uiLabelScore;

    [SerializeField]
    private UITexture _uiTexIcon;

    [SerializeField]
    private UISprite _uiSpriteGrade;

    [SerializeField]
    private UIButton _uiButtonFindFriend;

    /// <summary>
    /// Only one of these records is filled for each row; OnEnable and the profile button tell them
    /// apart by a nonzero iUserIndex, so both start as empty records.
    /// </summary>
    SDUELRANKINFO DuelRank = new SDUELRANKINFO();
    SFRIENDDUEL FriendDuelRank = new SFRIENDDUEL();

    void OnEnable()
    {
        // The portrait is loaded here only when no texture is set yet. A row filled by neither Add
        // nor FriendAdd loads nothing here.
        if (_uiTexIcon != null)
        {
            if (_uiTexIcon.mainTexture == null)
            {
                if (DuelRank.iUserIndex != 0)
                {
                    MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(MonoSingleton<UserInfo>.Instance.CharInfo.iClass, MonoSingleton<UserInfo>.Instance.CharInfo.iGender), _uiTexIcon, false);
                }
                else if (FriendDuelRank.iUserIndex != 0)
                {
                    var val = MonoSingleton<UserInfo>.Instance.FriendAll[FriendDuelRank.iUserIndex];
                    MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(val.iClass, val.iGender), _uiTexIcon, false);
                }
            }
        }
    }

    public void FriendAdd(SFRIENDDUEL _DuelRank)
    {
        FriendDuelRank = _DuelRank;

        SFRIEND friend;
        // When the friend is not in FriendAll, the row's GameObject is destroyed instead of
        // filled. Unity removes it after the current update, so callers still hold the reference
        // for the rest of this frame.
        if (MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(FriendDuelRank.iUserIndex, out friend))
        {
            _uiLabelName.text = friend.sName;
            _uiLabelScore.text = string.Format("{0}{1}", FriendDuelRank.iDuelPoint, TextTranslation.GetText(T_ID.WORD_SCORE));

            // The profile button is disabled on the local player's own record and enabled for
            // everyone else.
            _uiButtonFindFriend.isEnabled = FriendDuelRank.iUserIndex == MonoSingleton<UserInfo>.Instance.iUserIndex ? false : true;
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexIcon, false);

            // Friend grades are looked up with rank 0 and use only the friend's duel points.
            DuelGradeInfo duelGrade = DuelGradeTable.GetDuelGrade(FriendDuelRank.iDuelPoint, 0);
            if (duelGrade != null)
            {
                _uiLabelGrade.text = duelGrade.name;
                _uiSpriteGrade.spriteName = string.Format("icon_ranking_{0:00}", duelGrade.grade);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }


    public void MeAdd()
    {
        _uiLabelName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
        _uiLabelScore.text = string.Format("{0}{1}", MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint, TextTranslation.GetText(T_ID.WORD_SCORE));

        // The own row's profile button is always off, and its rank label is left for SetRanking to
        // fill.
        _uiButtonFindFriend.isEnabled = false;
        MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(MonoSingleton<UserInfo>.Instance.CharInfo.iClass, MonoSingleton<UserInfo>.Instance.CharInfo.iGender), _uiTexIcon, false);

        DuelGradeInfo duelGrade = DuelGradeTable.GetDuelGrade(MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint, MonoSingleton<UserInfo>.Instance.CharDuelInfo.iRank);
        if (duelGrade != null)
        {
            _uiLabelGrade.text = duelGrade.name;
            _uiSpriteGrade.spriteName = string.Format("icon_ranking_{0:00}", duelGrade.grade);
        }
    }

    public void Add(SDUELRANKINFO _DuelRank)
    {
        DuelRank = _DuelRank;

        DuelGradeInfo duelGrade = DuelGradeTable.GetDuelGrade(_DuelRank.iDuelPoint, _DuelRank.iDuelRank);
        if (duelGrade != null)
        {
            _uiLabelGrade.text = duelGrade.name;
            _uiSpriteGrade.spriteName = string.Format("icon_ranking_{0:00}", duelGrade.grade);
        }

        _uiLabelRanking.text = DuelRank.iDuelRank.ToString();
        // The top three ranks get font size 50 and all others 36; SetRanking applies the same
        // rule.
        _uiLabelRanking.fontSize = DuelRank.iDuelRank <= 3 ? 50 : 36;

        _uiLabelName.text = DuelRank.szName;
        _uiLabelScore.text = string.Format("{0}{1}", DuelRank.iDuelPoint, TextTranslation.GetText(T_ID.WORD_SCORE));

        MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(DuelRank.iClass, DuelRank.iGender), _uiTexIcon, false);

        _uiButtonFindFriend.isEnabled = DuelRank.iUserIndex == MonoSingleton<UserInfo>.Instance.iUserIndex ? false : true;
    }

    public void SetRanking( int rank )
    {
        _uiLabelRanking.text = rank.ToString();
        _uiLabelRanking.fontSize = rank <= 3 ? 50 : 36;
    }

    public void BtnTouch_SetFriendView()
    {
        SFRIEND friend;
        // A friend found in FriendAll is used first. Otherwise, the user and DB indexes stored
        // from the ranking record are sent.
        if ( MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(FriendDuelRank.iUserIndex, out friend))
        {
            NetBase_Request.Send(R_ID.RequestOtherUserInfo, friend.iUserIndex, friend.iDBIndex);
        }
        else
        {
            NetBase_Request.Send(R_ID.RequestOtherUserInfo, DuelRank.iUserIndex, DuelRank.iDBIndex);
        }
    }
}
