using System;
using MysticTower;
using UnityEngine;

// A friend row of the game and social friend lists: send a heart, spar against the friend's team, delete the friend.
public class UIWindow_GameFriend : MonoBehaviour
{
	[SerializeField] UITexture _uiTexIcon;
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelLevel;
	[SerializeField] UILabel _uiLabelLogout;
	[SerializeField] UIButton _uiButtonHeart;
	[SerializeField] UILabel _uiLabelHeartTime;
	[SerializeField] GameObject _goDeleteConfirm;

	public SFRIEND Friend { get; private set; }

	// A heart can go to each friend once a day.
	public bool IsSendableHeart
	{
		get { TimeSpan t; return !TimesUtility.TryGetTimeCheck(Friend.sHeartTime, 1, out t); }
	}

	public void SetFriend(SFRIEND friend)
	{
		Friend = friend;
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexIcon);
		_uiLabelName.text = friend.sName;
		_uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), friend.iLevel);
		_goDeleteConfirm.SetActive(false);
		UpdateUserTime();
	}

	public void UpdateUserTime()
	{
		_uiLabelLogout.text = Utility.GetPassedTimeText(Friend.sLogoutTime);
		RecevieSendHeart();
	}

	public void RecevieSendHeart()
	{
		TimeSpan t;
		bool isWait = TimesUtility.TryGetTimeCheck(Friend.sHeartTime, 1, out t);
		_uiButtonHeart.isEnabled = !isWait;
		_uiLabelHeartTime.text = isWait ? string.Format("{0:00}:{1:00}", t.Hours, t.Minutes) : string.Empty;
	}

	public void BtnTouch_SendHeart()
	{
		if (!IsSendableHeart)
			return;

		if (MonoSingleton<UserInfo>.Instance.CashInfo.iHeart >= GameSetting.MAX_HEART)
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_MAX_HEART_SEND), SendHeart_OK, null);
		else
			SendHeart_OK(null);
	}

	void SendHeart_OK(GameObject go)
	{
		NetBase_Request.Send(R_ID.RequestFriendSendHeart, Friend.iUserIndex, true);
	}

	// A spar against this friend's team: the battle room for a friend battle, which goes back to the friend list.
	public void BtnTouch_FriendBattle()
	{
		MonoSingleton<TempStorage>.Instance.BattleFriendIndex = Friend.iUserIndex;
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO, G_ID.LOBBY_FRIEND).SendMessage("SetFriendBattleInfo", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_FRIEND, false);
	}

	// The confirm window holds its own text and OK / cancel buttons.
	public void BtnTouch_Delete()
	{
		_goDeleteConfirm.SetActive(true);
	}

	public void BtnTouch_DeleteCancel()
	{
		_goDeleteConfirm.SetActive(false);
	}

	public void BtnTouch_DeleteOK()
	{
		_goDeleteConfirm.SetActive(false);
		NetBase_Request.Send(R_ID.RequestFriendDelete, Friend.iUserIndex);
	}
}
