/*
 * Shows another player's level, name and class/gender portrait in the lobby, with buttons to view
 * their character or mercenaries, open options, exit, or send a friend request. Enabling and
 * disabling this object opens and closes a companion LOBBY_OTHER_USERINFO panel. SetOtherUserInfo
 * fills both this view and that panel, so it must run while the panel is open. The user index it
 * stores is what the friend request sends.
 */
using MysticTower;
using UnityEngine;

public class UILobby_Other_Userinfo_System : MonoBehaviour
{
	[SerializeField]
	private UILabel _labelUserLevel;

	[SerializeField]
	private UILabel _labelUserName;

	[SerializeField]
	private UITexture _uiTexUserIcon;

	[SerializeField]
	private UIButton _uiButtonAddFriend;

	/// <summary>
	/// Set only by SetOtherUserInfo, so it is still 0 if the add-friend button is pressed before
	/// that call.
	/// </summary>
	private int UserIndex;

	private void OnDestroy()
	{
		// The UIManager call is skipped when DestroyManager.UIManager is false.
		if (DestroyManager.UIManager)
		{
            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_OTHER_USERINFO);
		}
	}

	private void OnEnable()
	{
		MonoSingleton<UIManager>.Instance.SetLoadingText(string.Empty);
		// Opening the panel here is what lets SetOtherUserInfo find it through GetPanel.
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USERINFO, null);
	}

	private void OnDisable()
	{
		if (DestroyManager.UIManager)
		{
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USERINFO, false);
		}
	}

	public void SetOtherUserInfo(SOTHERUSERINFO info)
	{
		MonoSingleton<GameManager>.Instance.OtherUserInfo = info;
		_labelUserLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), info.iLevel);
		_labelUserName.text = info.szName;
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(info.iClass, info.iGender), _uiTexUserIcon, false);
		UILobby_Other_Userinfo component = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_OTHER_USERINFO).GetComponent<UILobby_Other_Userinfo>();
		component.SetOtherUser(info);
		UserIndex = info.iUserIndex;
		// The button is enabled only when the index is not a key in FriendAll, so a player who is
		// already a friend leaves it disabled.
		_uiButtonAddFriend.isEnabled = ((!MonoSingleton<UserInfo>.Instance.FriendAll.ContainsKey(UserIndex)) ? true : false);
	}

	public void OpenCharacter()
	{
		UICharacter_Preview component = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.CHARACTER_PREVIEW, null).GetComponent<UICharacter_Preview>();
		if (component != null)
		{
			component.SetPlayer();
		}
	}

	public void OpenMercenary()
	{
		if (MonoSingleton<GameManager>.Instance.OtherMercenarys.Count == 0)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.WORD_MERC_IS_NOHAVE), null);
		}
		else
		{
			// This panel closes first, then the mercenary panel opens with this GameObject passed
			// to it.
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USERINFO_SYSTEM, false);
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USER_MERCENARY, base.gameObject);
		}
	}

	public void OpenSystemOption()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.SYSTEM_OPTION, null);
	}

	public void BtnTouch_Exit()
	{
		MonoSingleton<UIManager>.Instance.ReturnUI(G_ID.LOBBY_OTHER_USERINFO_SYSTEM);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USERINFO_SYSTEM, true);
	}

	public void BtnTouch_AddFriend()
	{
		NetBase_Request.Send(R_ID.RequestFriendAdd, new object[]
		{
			(byte)0,
			UserIndex,
			string.Empty
		});
	}

	public void OnNotifyFriendAdd()
	{
		MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.ASK_FRIEND_CONNECT), _labelUserName.text), null);
		// Disabling the button stops a second request being sent from this view.
		_uiButtonAddFriend.isEnabled = false;
	}
}
