using System.Collections.Generic;
using System.Text;
using MysticTower;
using UnityEngine;

// Friends standing on a map stage: one portrait, widened on a tap to list them all.
public class UIWindow_MapFriend : MonoBehaviour
{
	[SerializeField] UITexture _uiTexIcon;
	[SerializeField] UILabel _uiLabelCount;
	[SerializeField] GameObject _goExtend;
	[SerializeField] UILabel _uiLabelNames;

	List<SFRIEND> _friends = new List<SFRIEND>();

	void Awake()
	{
		_goExtend.SetActive(false);
	}

	public void AddFriend(SFRIEND friend)
	{
		if (_friends.Count == 0)
			MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(friend.iClass, friend.iGender), _uiTexIcon);

		_friends.Add(friend);
		_uiLabelCount.text = _friends.Count > 1 ? _friends.Count.ToString() : string.Empty;
	}

	public void BtnTouch_Extend()
	{
		if (_goExtend.activeSelf)
		{
			ShortenWindow();
			return;
		}

		// The map keeps one window widened and shortens the one before.
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>().SaveExtendWindow(this);

		StringBuilder sb = new StringBuilder();
		foreach (SFRIEND friend in _friends)
			sb.AppendFormat("{0} {1}\n", friend.sName, string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), friend.iLevel));
		_uiLabelNames.text = sb.ToString();
		_goExtend.SetActive(true);
	}

	public void ShortenWindow()
	{
		_goExtend.SetActive(false);
	}
}
