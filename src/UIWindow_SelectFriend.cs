using System;
using MysticTower;
using UnityEngine;

// A helper choice of the battle room: a friend, or the helper mercenary (Friend null).
public class UIWindow_SelectFriend : MonoBehaviour
{
	[SerializeField] UITexture _uiTexIcon;
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelLevel;
	[SerializeField] UILabel _uiLabelHelpTime;
	[SerializeField] UIButton _uiButtonSelect;
	[SerializeField] GameObject _goSelect;

	SFRIEND _friend;
	bool _isWait;

	public SFRIEND Friend
	{
		set { _friend = value; UpdateUI(); }
	}

	// Rows are named for the descending grid: the mercenary, then free friends, then waiting ones.
	public void UpdateUI()
	{
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(_friend.iClass, _friend.iGender), _uiTexIcon);
		_uiLabelName.text = _friend.sName;
		_uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), _friend.iLevel);

		// A friend helps once a day.
		TimeSpan t;
		_isWait = TimesUtility.TryGetTimeCheck(_friend.sHelpTime, 1, out t);
		_uiLabelHelpTime.text = _isWait ? string.Format("{0:00}:{1:00}", t.Hours, t.Minutes) : string.Empty;
		_uiButtonSelect.isEnabled = !_isWait;
		gameObject.name = _isWait ? "0" : "1";
	}

	public void SetHelpMerc()
	{
		MercenaryInfo info = tb_merc.GetMercenaryInfo(MonoSingleton<UserInfo>.Instance.HelpMercIndex);
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", "merc_" + info.groupLimitOff, _uiTexIcon);
		_uiLabelName.text = tb_text_merc.GetMercName(info.index).name;
		_uiLabelLevel.text = string.Empty;
		_uiLabelHelpTime.text = string.Empty;
		gameObject.name = "2";
	}

	public void BtnClick_Select()
	{
		if (_isWait)
			return;

		// -1 asks the stage start for the helper mercenary.
		MonoSingleton<TempStorage>.Instance.SelectHelpFriend = _friend != null ? _friend.iUserIndex : -1;
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_FRIEND).GetComponent<UILobby_BattleRoom_Friend>().SelectUI = this;
		_goSelect.SetActive(true);
	}

	public void UnSelect()
	{
		_goSelect.SetActive(false);
	}
}
