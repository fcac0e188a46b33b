/*
 * Fills a level-up notice either for a mercenary (SetTextMerc) or for the player character
 * (SetTextUser), each first activating its own group of objects. Awake hides both groups and
 * clears the note. The mail and close buttons both close the notice; the mail button first routes
 * to the lobby's mail view or opens the mail panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILobby_Mercenary_Lvup : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabelNote;

	[SerializeField]
	private UILabel _uiLabelNote5;

	public List<GameObject> Merc = new List<GameObject>();

	public List<GameObject> User = new List<GameObject>();

	private void Awake()
	{
		_uiLabelNote.text = string.Empty;
		foreach (GameObject mercObject in Merc)
		{
			mercObject.SetActive(false);
		}
		foreach (GameObject userObject in User)
		{
			userObject.SetActive(false);
		}
	}

	public void SetTextMerc(int MercIndex, int Count)
	{
		Debug.Log("SetTextMerc");
		foreach (GameObject item in Merc)
		{
			item.SetActive(true);
		}
		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(MercIndex);
		MercNameInfo mercName = tb_text_merc.GetMercName(MercIndex);
		// If either table lookup fails, the note keeps its previous text, which is empty after
		// Awake.
		if (mercenaryInfo != null && mercName != null)
		{
			// A Count above 1 picks the plural message with the count as second argument; the name
			// is wrapped in the grade color tag and closed with "[-]".
			if (Count > 1)
			{
				_uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.MSG_MERC_30LEVELUP_MORE), UtilityColor.GetGradeColorString(mercenaryInfo.grade_current) + mercName.name + "[-]", Count);
			}
			else
			{
				_uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.MSG_MERC_30LEVELUP), UtilityColor.GetGradeColorString(mercenaryInfo.grade_current) + mercName.name + "[-]");
			}
		}
	}

	public void SetTextUser()
	{
		foreach (GameObject item in User)
		{
			item.SetActive(true);
		}
		_uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.NOTE_LEVEL_UP), MonoSingleton<UserInfo>.Instance.CharInfo.iLevel);
		_uiLabelNote5.text = TextTranslation.GetText(T_ID.NOTE_LEVEL_UP_02);
	}

	public void BtnTouch_Mail()
	{
		// When the lobby is active, mail opens through its UICashItemInfo instead of a separate
		// panel.
		if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY))
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UICashItemInfo>().OpenMail();
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MAIL);
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_LVUP);
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_LVUP);
		MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
	}
}
