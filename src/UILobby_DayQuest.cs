/*
 * Builds one mission list per toggle tab in Awake, from the MissionManager category matching each
 * tab. Each tab has a new icon that stays lit while any mission in it is complete. SetMissionTab
 * selects a tab through a coroutine that first waits for Awake to finish. During the mission
 * tutorial it instead jumps to the first tab with a lit icon and points the tutorial at a complete
 * entry. SetUpdateMission refreshes one entry after a change, finding it by the mission type
 * stored as its object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UILobby_DayQuest : MonoBehaviour 
{
	[SerializeField]		List<UIToggle>		_uiToggles		= new List<UIToggle>();
	[SerializeField]		List<UIGrid>		_uiGrid			= new List<UIGrid>();
	[SerializeField]		GameObject			_goItem;
	[SerializeField]		GameObject			_goNewIcons;	
	[SerializeField]		UIScrollView		_uiScroll;
	[SerializeField]		GameObject			_goCompliteDay;
	[SerializeField]		GameObject			_goCompliteWeek;
	[SerializeField]		GameObject			_goCompliteMonth;

	public Transform	tfGetReward;
	public Transform	tfBackBtn;
	/// <summary>
	/// One new icon per tab, taken from the children of _goNewIcons named by tab index ("0", "1",
	/// ...).
	/// </summary>
	List<GameObject>	_goNewIcon		= new List<GameObject>();
	int					_nSelectTab;
	/// <summary>
	/// Stays true until Awake has built the lists; the tab coroutine waits on it.
	/// </summary>
	bool				_bStart = true;

	void Awake()
	{
		
		if(_goNewIcons != null)
		{
			for(int i = 0; i < _uiToggles.Count; i++)
			{
				_goNewIcon.Add (_goNewIcons.transform.FindChild (string.Format("{0}", i)).gameObject );
				_goNewIcon[i].SetActive (false);
			}
		}
		
		for(int i = 0; i < _uiToggles.Count; i++ )
		{
			// Tab i reads category i + 1, so tab 0 shows category 1.
			foreach( var achieve in MonoSingleton<MissionManager>.Instance.GetCategory( i + 1 ).Values )
			{
				// The category sits in the hundreds of the mission type, e.g. 105 / 100 gives 1.
				int		l_nType	= achieve.info.nMissionType / 100;

				//주간일 경우
				if(l_nType == 1)
				{
					// Only the entry whose step matches the UTC day of the month is listed, e.g.
					// day 14 gives 14 % 3 + 1 = 3, so only step 3 is shown.
					if(System.DateTime.UtcNow.Day % 3 + 1 != achieve.info.byCurrent_Step)
					{
						continue;
					}
				}

				GameObject	l_goObj		= GameObject.Instantiate( _goItem ) as GameObject;
				l_goObj.transform.parent		= _uiGrid[i].transform;
				_uiGrid[i].Ascending			= true;
				l_goObj.transform.localPosition	= Vector3.zero;
				l_goObj.transform.localScale	= Vector3.one;
				// The mission type becomes the object name so SetUpdateMission can find this entry
				// with FindChild.
				l_goObj.name					= achieve.info.nMissionType.ToString();

				UIWindow_DayQuest	l_scAchieve	= l_goObj.GetComponent<UIWindow_DayQuest>();
				if( l_scAchieve != null )
				{
					l_scAchieve.SetAchieve( achieve );
					// The bound check covers the case where _goNewIcons is unset and no tab has an
					// icon.
					if(achieve.bComplete && i < _goNewIcon.Count)
					{						
						_goNewIcon[i].SetActive(true);
					}
				}
			}
		}
		_bStart = false;
	}

	public void SetMissionTab(int index)
	{
		_nSelectTab = index;

		StartCoroutine(SetMissionTab());

	}

	IEnumerator SetMissionTab()
	{
		while(_bStart) yield return null;
		
		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION) )
		{
			// The first tab whose new icon is lit is chosen; if none is lit, no tab is selected on
			// this path.
			for(int i = 0; i < _goNewIcon.Count; i++)
			{
				if(_goNewIcon[i].activeSelf)
				{
					_nSelectTab = i;
					_uiToggles[_nSelectTab].value = true;
					_uiGrid[_nSelectTab].Reposition();

					// Waiting one frame lets the grid apply its Reposition before its children are
					// read.
					yield return null;

					int count = 0;
					BetterList<Transform> list = _uiGrid[i].GetChildList();
					foreach(Transform child in list)
					{
						UIWindow_DayQuest l_scAchieve	= child.GetComponent<UIWindow_DayQuest>();
						if(l_scAchieve.IsComplete)
						{
							tfGetReward = child;
							_uiScroll.ResetPosition();
							// Scrolls to the first complete entry's share of the list, e.g. the
							// third of ten items gives 2 / 10 = 0.2.
							_uiScroll.verticalScrollBar.value = (float)count / (float)list.size;
							break;
						}
						count++;
					}


					MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_Mission", SendMessageOptions.DontRequireReceiver);

					break;
				}
			}
		}
		else
		{
			_uiToggles[_nSelectTab].value = true;
			_uiGrid[_nSelectTab].Reposition();
		}

		// Only the first visible completion checker is refreshed, tried in day, week, month order.
		if (_goCompliteDay.activeInHierarchy) {
            _goCompliteDay.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();		
		 } else if (_goCompliteWeek.activeInHierarchy) {
                _goCompliteWeek.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();		
            } else if (_goCompliteMonth.activeInHierarchy) {
                _goCompliteMonth.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();
		         }
	}

	public void UpdateComplite()
	{
		if (_goCompliteDay.activeInHierarchy) {
			_goCompliteDay.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();		
		} else if (_goCompliteWeek.activeInHierarchy) {
			_goCompliteWeek.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();		
		} else if (_goCompliteMonth.activeInHierarchy) {
			_goCompliteMonth.GetComponent<UIDayQuest_ComplitedCheck>().UpdateComplited();
		}
	}

	public void SetUpdateMission(int NewMissionType)
	{
		// e.g. type 205 is category 2, which lives in grid index 1.
		int	l_nCategory	= NewMissionType / 100;
		Transform	l_tfGrid	= _uiGrid[l_nCategory - 1].transform.FindChild( NewMissionType.ToString() );
		UIWindow_DayQuest l_scWindowDayQuest	= l_tfGrid.GetComponent<UIWindow_DayQuest>();
		if( l_scWindowDayQuest !=  null)
		{
			l_scWindowDayQuest.SetAchieve( MonoSingleton<MissionManager>.Instance.GetCategory( l_nCategory )[NewMissionType] );
		}

		// The icon is cleared and then lit again if any mission in the category is still complete.
		if(l_nCategory - 1 < _goNewIcon.Count)
			_goNewIcon[l_nCategory - 1].SetActive(false);

		foreach(var achieve in MonoSingleton<MissionManager>.Instance.GetCategory(l_nCategory).Values)
		{
			if(achieve.bComplete && l_nCategory - 1 < _goNewIcon.Count)
			{
				_goNewIcon[l_nCategory - 1].SetActive(true);
			}
		}

		// Reposition is deferred one frame, until the refreshed entry is in place.
		StartCoroutine( UpdateGrid( l_nCategory - 1 ) );
	}

	IEnumerator UpdateGrid(int index)
	{
		yield return null;
		_uiGrid[index].Reposition();
	}

	public void BtnTouch_Close()
	{
		// During the mercenary or item upgrade tutorial the panel returns to the lobby and opens
		// it; otherwise the previous UI is restored.
		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP ) ||
			MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP ) )
		{
			MonoSingleton<UIManager>.Instance.ReturnDelUI(G_ID.LOBBY_DAYQUEST, G_ID.LOBBY);

			MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY, null );
		}
		else
		{
			MonoSingleton<UIManager>.Instance.ReturnUI( G_ID.LOBBY_DAYQUEST );
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_DAYQUEST, true );
		MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
	}
}
