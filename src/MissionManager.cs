/*
 * Keeps per-category mission progress in memory. SetMissionData builds eight dictionaries from the
 * mission table keyed by mission type, and lookups find a type's category by dividing it by 100,
 * so type 305 lives in category 3. Set applies server state, while AddMission and SetMission
 * change counts locally and clamp them to the mission amount, and each of them notifies whichever
 * achievement or daily quest panel is present. Categories 1 to 3 are the day, week and month tabs
 * used by the completion counts, finish checks and resets, and 4 to 8 feed the mission finish
 * flag. Completed missions queued through Add_CompleteMission are surfaced by IsCompleteMission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Progress record for one mission type: current count, whether it is still active, whether it is
/// complete, and the table row it tracks.
/// </summary>
public class CAchieveEvent
{
	public int iCount;
	public bool bActive;
	public bool bComplete;
	public MissionInfo info;

	public CAchieveEvent()
	{
	}

	/// <summary>
	/// Restores the starting state used both on creation and on the periodic resets. info is left
	/// untouched.
	/// </summary>
	public void Init()
	{
		iCount = 0;
		bActive = true;
		bComplete = false;		
	}
}


public class MissionManager : MonoSingleton<MissionManager>
{
	/// <summary>
	/// Filled from the table's byTab value but looked up by mission type divided by 100, so both
	/// must agree for a type to be found.
	/// </summary>
	private Dictionary<int, CAchieveEvent> _Category1 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category2 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category3 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category4 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category5 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category6 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category7 = new Dictionary<int, CAchieveEvent>();
	private Dictionary<int, CAchieveEvent> _Category8 = new Dictionary<int, CAchieveEvent>();

	/// <summary>
	/// Missions reported as complete and not yet shown, keyed by type. A duplicate report keeps the
	/// first entry.
	/// </summary>
	public Dictionary<int, MysticTower.SMISSIONINFO> _CompleteMission = new Dictionary<int, MysticTower.SMISSIONINFO>();

	void Awake()
	{
		if (GameManager.Instance.ManagerBase != null)
			transform.parent = GameManager.Instance.ManagerBase.transform;		
	}

	/// <summary>
	/// Returns null for any index outside 1 to 8.
	/// </summary>
	public Dictionary<int, CAchieveEvent> GetCategory(int index)
	{
		if (index == 1)
			return _Category1;
		else if (index == 2)
			return _Category2;
		else if (index == 3)
			return _Category3;
		else if (index == 4)
			return _Category4;
		else if (index == 5)
			return _Category5;
		else if (index == 6)
			return _Category6;
		else if (index == 7)
			return _Category7;
		else if (index == 8)
			return _Category8;

		return null;
	}

	/// <summary>
	/// The server type and step select the table row, so advancing to the next step swaps the info
	/// the entry points at.
	/// </summary>
	public void Set(MysticTower.SMISSIONINFO info)
	{
		if (info == null)
			return;

		MissionInfo info1 = tb_mission.GetMissionInfo_MissionType(info.iType, info.iStep);
		int iType = info.iType / 100;

		Dictionary<int, CAchieveEvent> map = GetCategory(iType);

		// The loop only confirms that an entry for the type exists and carries table info. The
		// update itself goes through map[info.iType], and entries whose info is null are never
		// updated here.
		foreach (CAchieveEvent iter in map.Values)
		{
			if (iter == null)
				continue;

			if (iter.info == null) 
				continue;

			if (iter.info.nMissionType == info.iType)
			{
				map[info.iType].info = info1;
				map[info.iType].iCount = info.iCount;
				map[info.iType].bActive = info.bActive;
				map[info.iType].bComplete = info.bComplete;

				break;
			}
		}

		// Only an active panel is told, and the achievement panel takes precedence when both are
		// active. DontRequireReceiver lets a panel without a SetUpdateMission handler ignore the
		// message.
		if (UIManager.Instance.GetPanelActive(G_ID.LOBBY_ACHIEVEMENT))
		{			
			UIManager.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetUpdateMission", info.iType, SendMessageOptions.DontRequireReceiver);
		}
		else if (UIManager.Instance.GetPanelActive(G_ID.LOBBY_DAYQUEST))
		{			
			UIManager.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("SetUpdateMission", info.iType, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Add_CompleteMission(MysticTower.SMISSIONINFO info)
	{
		if (_CompleteMission.ContainsKey(info.iType) == false)
		{
			_CompleteMission.Add(info.iType, info);
		}
	}

	/// <summary>
	/// Shows at most one completion popup per call. The first enumerated type is removed, the panel
	/// gets it plus the number still queued, and then the whole queue is cleared. For example, if
	/// 101 is enumerated first among three entries, the popup receives 101 and 2, and the queue
	/// ends empty. Returns false when the queue is empty or that first type is 0 or below.
	/// </summary>
	public bool IsCompleteMission()
	{
		int idx = 0;

		if (_CompleteMission.Count > 0)
		{
			foreach (MysticTower.SMISSIONINFO iter in _CompleteMission.Values)
			{
				idx = iter.iType;
				break;
			}
		}
	
		if (idx > 0)
		{
			_CompleteMission.Remove(idx);

			UIManager.Instance.OpenPanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM, null).GetComponent<UILobby_AchieveEvent_Complete>().SetCompleteMission(idx, _CompleteMission.Count);
			_CompleteMission.Clear();
						
			return true;
		}

		return false;		
	}


	public int GetCompliteCount_Day()
	{
		return GetCompliteCount(_Category1);
	}

	public int GetCompliteCount_Week()
	{
		return GetCompliteCount(_Category2);
	}

	public int GetCompliteCount_Month()
	{
		return GetCompliteCount(_Category3);
	}


	/// <summary>
	/// Counts entries whose bActive is false. bComplete is not consulted.
	/// </summary>
	private int GetCompliteCount(Dictionary<int, CAchieveEvent> tab)
	{
		int count = 0;

		foreach (CAchieveEvent iter in tab.Values)
		{
			count += (iter.bActive == false) ? 1 : 0;
		}

		return count;
	}

	public void RevoveCompleteMission(int key)
	{
		if (_CompleteMission.ContainsKey(key))		
		{
			_CompleteMission.Remove(key);
		}
	}

	public void SetMissionData()
	{
		// Tabs 1 to 3 take rows of every step, while other tabs take only rows whose current step
		// is 1. Entries are keyed by mission type and the first row seen wins, so a type with
		// several rows in tabs 1 to 3 keeps whichever row the table enumerates first.
		foreach (MissionInfo iter in tb_mission.GetDictionary.Values)
		{
			MissionInfo info = iter;
			if (info.byTab == 1
				|| info.byTab == 2
				|| info.byTab == 3)
			{
				//아무것도 안한다.
			}
			else if (info.byCurrent_Step != 1)
			{
				continue;
			}
			
			// Rows with byTab outside 1 to 8 match no branch and are skipped.
			if (info.byTab == 1)
			{
				if (_Category1.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category1.Add((int)info.nMissionType, p);
				}

			}
			else if (info.byTab == 2)
			{
				if (_Category2.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category2.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 3)
			{
				if (_Category3.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category3.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 4)
			{
				if (_Category4.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category4.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 5)
			{
				if (_Category5.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category5.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 6)
			{
				if (_Category6.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category6.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 7)
			{
				if (_Category7.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category7.Add((int)info.nMissionType, p);
				}
			}
			else if (info.byTab == 8)
			{
				if (_Category8.ContainsKey((int)info.nMissionType) == false)
				{
					CAchieveEvent p = new CAchieveEvent();
					p.Init();
					p.info = info;

					_Category8.Add((int)info.nMissionType, p);
				}
			}
    	}
	}

	public void AddMission(eMissionType key, int count)
	{
		AddMission((int)key, count);
	}

	/// <summary>
	/// Adds to the local count and clamps it to nMission_Amount. For example, with amount 10 and
	/// count 8, adding 5 gives 13, which is stored as 10. Keys not in the category are ignored.
	/// </summary>
	public void AddMission(int key, int count)
	{
		int iType = key / 100;

		Dictionary<int, CAchieveEvent> map = GetCategory(iType);

		if (map.ContainsKey(key))
		{
			map[key].iCount += count;

			if (map[key].info != null)
			{
				if (map[key].info.nMission_Amount <= map[key].iCount)
				{
					map[key].iCount = map[key].info.nMission_Amount;
				}
			}

			// Unlike Set, this checks whether the panel exists rather than whether it is active.
			if (UIManager.Instance.IsExistPanel(G_ID.LOBBY_ACHIEVEMENT))
			{
				UIManager.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetUpdateMission", key, SendMessageOptions.DontRequireReceiver);
			}
			else if (UIManager.Instance.IsExistPanel(G_ID.LOBBY_DAYQUEST))
			{
				UIManager.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("SetUpdateMission", key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetMission(eMissionType key, int count)
	{
		SetMission((int)key, count);
	}

	/// <summary>
	/// Overwrites the count instead of adding, with the same clamp and panel notification.
	/// </summary>
	public void SetMission(int key, int count)
	{
		int iType = key / 100;

		Dictionary<int, CAchieveEvent> map = GetCategory(iType);

		if (map.ContainsKey(key))
		{	
			map[key].iCount = count;

			if (map[key].info != null)
			{
				if (map[key].info.nMission_Amount <= map[key].iCount)
				{
					map[key].iCount = map[key].info.nMission_Amount;
				}
			}

			if (UIManager.Instance.IsExistPanel(G_ID.LOBBY_ACHIEVEMENT))
			{
				UIManager.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetUpdateMission", key, SendMessageOptions.DontRequireReceiver);
			}
			else if (UIManager.Instance.IsExistPanel(G_ID.LOBBY_DAYQUEST))
			{
				UIManager.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("SetUpdateMission", key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// 하나라도 완료가 된 상태인가를 체크한다.

	public void UpdateCheckDayQuestFinish()
	{
		// Reset first so the flag ends true only if some entry in tabs 1 to 3 is complete. The
		// guards skip later tabs once one is found.
		UserInfo.Instance.IsDayQuestFinish = false;

		if (UserInfo.Instance.IsDayQuestFinish == false)		
			UpdateDayQuesetTab(_Category1);	

		if (UserInfo.Instance.IsDayQuestFinish == false)	
			UpdateDayQuesetTab(_Category2);	

		if (UserInfo.Instance.IsDayQuestFinish == false)	
			UpdateDayQuesetTab(_Category3);	
	}

	public void UpdateCheckMissionFinish()
	{
		// Same scan over tabs 4 to 8, writing the mission finish flag.
		UserInfo.Instance.IsMissionFinish = false;

		if (UserInfo.Instance.IsMissionFinish == false)		
			UpdateMissionTab(_Category4);

		if (UserInfo.Instance.IsMissionFinish == false)		
			UpdateMissionTab(_Category5);

		if (UserInfo.Instance.IsMissionFinish == false)		
			UpdateMissionTab(_Category6);

		if (UserInfo.Instance.IsMissionFinish == false)		
			UpdateMissionTab(_Category7);

		if (UserInfo.Instance.IsMissionFinish == false)		
			UpdateMissionTab(_Category8);
	}

	/// <summary>
	/// Writes each entry's bComplete into the flag and stops at the first true one, so the flag
	/// ends true exactly when some entry is complete. An empty tab leaves the flag unchanged.
	/// </summary>
	private void UpdateDayQuesetTab(Dictionary<int, CAchieveEvent> tab)
	{
		foreach (CAchieveEvent iter in tab.Values)
		{
			UserInfo.Instance.IsDayQuestFinish = iter.bComplete;

			if (UserInfo.Instance.IsDayQuestFinish)
				return;
		}
	}

	private void UpdateMissionTab(Dictionary<int, CAchieveEvent> tab)
	{
		foreach (CAchieveEvent iter in tab.Values)
		{			
			UserInfo.Instance.IsMissionFinish = iter.bComplete;

			if (UserInfo.Instance.IsMissionFinish)
				return;
		}
	}

	/// <summary>
	/// Resets every day entry to count 0, active and not complete, keeping its table info.
	/// </summary>
	public void UpdateInit_Day()
	{
		foreach (CAchieveEvent iter in _Category1.Values)
		{
			iter.Init();
		}
	}
	
	public void UpdateInit_Week()
	{
		foreach (CAchieveEvent iter in _Category2.Values)
		{
			iter.Init();
		}
	}

	public void UpdateInit_Month()
	{
		foreach (CAchieveEvent iter in _Category3.Values)
		{
			iter.Init();
		}
	}
}
