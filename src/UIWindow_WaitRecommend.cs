using MysticTower;
using UnityEngine;

// A friend request waiting for this player's answer.
public class UIWindow_WaitRecommend : MonoBehaviour
{
	[SerializeField] UITexture _uiTexIcon;
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelLevel;
	[SerializeField] UILabel _uiLabelLogout;

	byte _userType;

	public SFRIEND Friend { get; private set; }

	// userType is the login type the request came through: 0 in game, else the social one.
	public void SetFriend(SFRIEND friend, byte userType)
	{
		Friend = friend;
		_userType = userType;
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexIcon);
		_uiLabelName.text = friend.sName;
		_uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), friend.iLevel);
		UpdateUserTime();
	}

	public void UpdateUserTime()
	{
		_uiLabelLogout.text = Utility.GetPassedTimeText(Friend.sLogoutTime);
	}

	public void BtnTouch_Accept()
	{
		NetBase_Request.Send(R_ID.RequestFriendAddResult, Friend.iUserIndex, _userType, true);
	}

	public void BtnTouch_Refuse()
	{
		NetBase_Request.Send(R_ID.RequestFriendAddResult, Friend.iUserIndex, _userType, false);
	}
}
