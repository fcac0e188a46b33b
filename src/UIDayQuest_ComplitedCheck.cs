/*
 * Drives a row of completion marks held in children named "1", "2" and so on. Awake labels each
 * child with the translated text formatted with its number. Every time the object is enabled, the
 * first N children get the "on" sprite. N is the completed count for the first of day, week or
 * month that is checked.
 */
using UnityEngine;

public class UIDayQuest_ComplitedCheck : MonoBehaviour
{
	public bool day = false;
	public bool week = false;
	public bool month = false;

	private void Awake()
	{
		for ( int i = 1 ; i <= transform.childCount ; i++ )
		{
			Transform trans = transform.FindChild(i.ToString());
			if ( trans != null )
			{
				trans.GetComponentInChildren<UILabel>().text = string.Format( TextTranslation.GetText(T_ID.NOTE_DAYQUEST_COMPLITIED), i );
			}

		}
	}

	private void OnEnable ()
	{
		UpdateComplited();
	}

	public void UpdateComplited ()
	{
		int nCount = 0;
		if ( day )
		{
			nCount = MonoSingleton<MissionManager>.Instance.GetCompliteCount_Day();
		}
		else if ( week )
		{
			nCount = MonoSingleton<MissionManager>.Instance.GetCompliteCount_Week();
		}
		else if ( month )
		{
			nCount = MonoSingleton<MissionManager>.Instance.GetCompliteCount_Month();
		}

		// With no flag set the count stays 0 and nothing changes. Marks are only switched on,
		// never back off.
		for ( int i = 1 ; i <= nCount ; i++ )
		{
			Transform trans = transform.FindChild(i.ToString());
			if ( trans != null )
			{
				trans.GetComponent<UISprite>().spriteName = "img_quest_on";
			}
		}
	}
}
