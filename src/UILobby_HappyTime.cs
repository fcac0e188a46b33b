/*
 * Lists today's bonus events from UserInfo.BuffEventList in one label, one line per event with its
 * hours and rate. UpdateEvent runs on every enable and can be called again to refresh.
 */
using System;
using System.Text;
using MysticTower;
using UnityEngine;

public class UILobby_HappyTime : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelEvent;

	void OnEnable()
	{
		UpdateEvent();
	}

	// Lists today's events, the running ones in orange; hours compare as in UILobby_BattleMap.CheckHappyTime.
	public void UpdateEvent()
	{
		// The dev server compares local time; every other server compares UTC.
		DateTime dateTime = GameSetting.SelectServerIndex == (int)eLoginBtn.DEV ? DateTime.Now : DateTime.UtcNow;
		StringBuilder sb = new StringBuilder();
		foreach (SEVENT_BUFF ev in MonoSingleton<UserInfo>.Instance.BuffEventList)
		{
			// DayOfWeek runs from Sunday 0 to Saturday 6, and an event day of 7 matches every day.
			if (ev.iDayOfWeek != (byte)dateTime.DayOfWeek && ev.iDayOfWeek != 7)
				continue;

			// The end hour is exclusive, so an event from 18 to 20 is running at 18:00 to 19:59.
			bool isNow = dateTime.Hour >= ev.iStartHour && dateTime.Hour < ev.iEndHour;
			// The colour code comes before the text, giving lines like "18:00 ~ 20:00  +50%".
			sb.AppendFormat("{0}{1:00}:00 ~ {2:00}:00  +{3}%\n", isNow ? UtilityColor.DefaultOrange : UtilityColor.DefaultBeige, ev.iStartHour, ev.iEndHour, ev.iEvnetRate);
		}
		_uiLabelEvent.text = sb.ToString();
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_HAPPYTIME);
	}
}
