/*
 * One row in the friend recommendation or search list. SetFriend keeps the player's data and shows
 * the portrait, name, level and time since last logon. Add sends a friend request for that
 * player's user index. ReceiveAddFriend disables the button and advances the add-friend tutorial.
 */
using MysticTower;
using UnityEngine;

// A recommended or searched player who can be asked to be a friend.
public class UIWindow_Recommend : MonoBehaviour
{
	[SerializeField] UITexture _uiTexIcon;
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelLevel;
	[SerializeField] UILabel _uiLabelLogon;
	[SerializeField] UIButton _uiButtonAdd;

	SFRIEND_S _friend;

	public void SetFriend(SFRIEND_S friend)
	{
		_friend = friend;
		// The portrait is chosen by the friend's class and gender from the user portrait folder.
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexIcon);
		_uiLabelName.text = friend.sName;
		_uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), friend.iLevel);
		_uiLabelLogon.text = Utility.GetPassedTimeText(friend.sLogonTime);
	}

	public void BtnTouch_Add()
	{
		// The request carries the guest login type, the friend's user index and an empty string.
		NetBase_Request.Send(R_ID.RequestFriendAdd, (byte)LoginType.eGuest, _friend.iUserIndex, string.Empty);
	}

	public void ReceiveAddFriend()
	{
		// Disabling the button after the reply stops a second request for the same player.
		_uiButtonAdd.isEnabled = false;

		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADD_FRIEND))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_AddFriend", SendMessageOptions.DontRequireReceiver);
	}
}
