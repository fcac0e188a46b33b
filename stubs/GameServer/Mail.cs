// Stand-in for the game's server: the mailbox, missions (achievements and day quests), the day's turn and daily attendance.
using System;
using System.Collections.Generic;
using System.IO;
using Nettention.Proud;
using MysticTower;

static partial class ServerData
{
	// The client's own readers of the missions, the attendance rewards and the VIP levels.
	static void LoadMail(string dir)
	{
		foreach (TableBase t in new TableBase[] { new tb_mission(), new tb_attend(), new tb_vip_level() })
			t.Load(File.ReadAllText(Path.Combine(dir, t.GetType().Name + ".txt")));
	}
}

partial class Account
{
	// The post that carries the goods of each reward type (eRewardType): gems, gold, a mercenary, an item, potions, hearts.
	public static readonly PostType[] POST = { PostType.Post_None, PostType.Post_None, PostType.Post_Cash, PostType.Post_Gold, PostType.Post_Merc, PostType.Post_Item, PostType.Post_Potion, PostType.Post_Heart };

	int _lastPost;

	// A post for this account, kept for 7 days; rewardType picks the line the client shows (1 event, 5 attendance, 6 VIP attendance).
	public void Post(PostType type, byte rewardType, int value, int amount)
	{
		Posts.Add(new SPOST { iPostIndex = ++_lastPost, iPostType = (byte)type, iRewardType = rewardType, iPostValue = value, iAmount = amount,
			sCharName = "GM", sDeleteTime = DateTime.UtcNow.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss") });
	}

	// A new character's missions, each at the start of its run, and its welcome mail: tb_char_initialize's mail_<kind> rows
	// (heart, potion, gold, cash, merc, item) with the template index (mercenary, item) and the amount (a mercenary's level).
	public void Welcome(List<string[]> init)
	{
		foreach (MissionInfo m in tb_mission.GetDictionary.Values)
			if (!Missions.Exists(x => x.iType == m.nMissionType))
				Missions.Add(Fresh(m.nMissionType));
		foreach (string[] row in init)
			if (row[0].StartsWith("mail_"))
				Post((PostType)Enum.Parse(typeof(PostType), "Post_" + row[0].Substring(5), true), 1, int.Parse(row[1]), int.Parse(row[2]));
	}

	// A mission at the start of its run: its first step, or for a day quest today's (the client shows step Day % 3 + 1).
	static SMISSIONINFO Fresh(int type)
	{
		byte step = (byte)(DateTime.UtcNow.Day % 3 + 1);
		if (type / 100 != (int)MISSION_CATEGORY.DAY || tb_mission.GetMissionInfo_MissionType(type, step) == null)
			for (step = 1; tb_mission.GetMissionInfo_MissionType(type, step) == null; step++) { }
		return new SMISSIONINFO { iType = type, iStep = step, bActive = true };
	}

	// The day turns: day quests start again, weekly ones on Monday and monthly ones on the 1st (as the client resets them),
	// today's attendance can be taken, and a board whose days are all taken starts over. Gives the missions started again.
	public List<SMISSIONINFO> DayTurn(DateTime today)
	{
		List<SMISSIONINFO> reset = new List<SMISSIONINFO>();
		for (int i = 0; i < Missions.Count; i++)
		{
			MISSION_CATEGORY c = (MISSION_CATEGORY)(Missions[i].iType / 100);
			if (c == MISSION_CATEGORY.DAY || c == MISSION_CATEGORY.WEEK && today.DayOfWeek == DayOfWeek.Monday || c == MISSION_CATEGORY.SEASON && today.Day == 1)
				reset.Add(Missions[i] = Fresh(Missions[i].iType));
		}
		Attend.bCheck = false;
		if (tb_attend.GetAttendInfo(Attend.iType, (byte)(Attend.iCount + 1)) == null)
			Attend.iCount = 0;
		return reset;
	}

	public static bool IsCurrency(int type)
	{
		eRewardType t = (eRewardType)type;
		return t == eRewardType.eGem || t == eRewardType.eGold || t == eRewardType.ePotion || t == eRewardType.eHeart;
	}

	// Adds goods of a reward type (gems, gold, potions, hearts) and gives the new total, or -1 for other types.
	public int Add(eRewardType type, int amount)
	{
		switch (type)
		{
		case eRewardType.eGem: return Cash.iCash += amount;
		case eRewardType.eGold: return Cash.iGold += amount;
		case eRewardType.eHeart: return Cash.iHeart += (short)amount;
		case eRewardType.ePotion: Potions(); _potion[0] += (short)amount; return Potions().iGamePotion;
		}
		return -1;
	}

	// The first inventory slot that no item holds, or 255 when all are taken.
	public byte FreeItemPos()
	{
		for (int i = 0; i < GameSetting.MAX_ITEM_COUNT; i++)
			if (!Items.Exists(x => x.iPosx == i))
				return (byte)i;
		return 255;
	}

	// The VIP level that the account's payments reach.
	public byte Vip()
	{
		byte level = 0;
		foreach (ViplevelInfo v in tb_vip_level.GetTable.Values)
			if (v.nRq_payment <= Cash.iPayments && v.byLevel > level)
				level = v.byLevel;
		return level;
	}
}

partial class GameServer
{
	// Refusals as the client's handlers read them. NotifyPostBoxGetPost: no such post of that kind, potions full, hearts full;
	// NotifyPostBoxGetItem/Mercenary: no free slot, post already taken; NotifyMissionReward: not complete, no such mission
	// step, a reward this server does not hand out, mercenaries full, items full.
	const byte ERR_POST_KIND = 2, ERR_POTION_MAX = 5, ERR_HEART_MAX = 11, ERR_SLOT = 3, ERR_POST_GONE = 5;
	const byte ERR_NOT_COMPLETE = 2, ERR_MISSION = 3, ERR_REWARD = 4, ERR_MERC_FULL = 6, ERR_ITEM_FULL = 8;

	DateTime _day = DateTime.UtcNow.Date;

	// What a player did that missions count (a stage cleared, a heart sent...): adds count to the account's mission of that
	// type, or with set makes it the count (a highest value, such as the stage cleared). A mission that reaches its step's
	// amount is complete and pushed to the player; it counts no further until its reward is taken.
	void CountMission(HostID h, Account a, eMissionType type, int count, bool set = false)
	{
		SMISSIONINFO m = a.Missions.Find(x => x.iType == (int)type);
		if (m == null || !m.bActive || m.bComplete)
			return;
		int amount = tb_mission.GetMissionInfo_MissionType(m.iType, m.iStep).nMission_Amount;
		m.iCount = Math.Min(set ? count : m.iCount + count, amount);
		if (m.iCount < amount)
			return;
		m.bComplete = true;
		_s2c.NotifyMissionComplete(h, R, a.Index, m);
	}

	// The day turns at 00:00 UTC, or when the operator says "midnight": every account's day quests and attendance start
	// again, and each player online is told, with the new day's attendance and day quests.
	void Midnight(bool now)
	{
		if (!now && DateTime.UtcNow.Date == _day)
			return;
		_day = DateTime.UtcNow.Date;
		foreach (Account a in _accounts)
		{
			List<SMISSIONINFO> reset = a.DayTurn(_day);
			foreach (KeyValuePair<HostID, Account> p in _hosts)
				if (p.Value == a)
				{
					_s2c.NotifyMidnight(p.Key, R);
					_s2c.NotifyAttendanceInfo(p.Key, R, a.Attend);
					_s2c.MissionList_Add(p.Key, R, reset.Count, Arr(reset));
					_s2c.MissionList_End(p.Key, R);
				}
		}
	}

	// Takes one post: currency goes to the account's balance, an item to a free slot, a mercenary to the roster, a friend's
	// key to the helpers of the area being opened. Goods got this way count for the missions as those bought or won do.
	bool RequestPostBoxGetPost(HostID h, RmiContext c, int idx, byte type, int postIndex, int value, int select)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SPOST p = a.Posts.Find(x => x.iPostIndex == postIndex && x.iPostType == type);
		byte result;
		switch ((PostType)type)
		{
		case PostType.Post_Item:
			byte pos = a.FreeItemPos();
			result = p == null ? ERR_POST_GONE : pos == 255 ? ERR_SLOT : OK;
			SITEM item = new SITEM();
			if (result == OK)
			{
				a.Posts.Remove(p);
				a.Items.Add(item = new SITEM { iItemIndex = p.iPostValue, iPosx = pos, iAmount = (short)p.iAmount });
			}
			_s2c.NotifyPostBoxGetItem(h, R, result, type, postIndex, item);
			if (result == OK)
			{
				CountMission(h, a, eMissionType.MISSION_TYPE_ITEM_GET, 1);
				CountMission(h, a, eMissionType.MISSION_DAILY_ITEM_GET, 1);
			}
			return true;
		case PostType.Post_Merc:
			result = p == null ? ERR_POST_GONE : a.Mercs.Count >= GameSetting.MAX_MERC_COUNT ? ERR_SLOT : OK;
			if (result == OK)
			{
				a.Posts.Remove(p);
				a.AddMerc(p.iPostValue, (short)p.iAmount);
			}
			_s2c.NotifyPostBoxGetMercenary(h, R, result, type, postIndex, result == OK ? a.Mercs[a.Mercs.Count - 1] : new SMERCENARY());
			if (result == OK)
			{
				CountMission(h, a, eMissionType.MISSION_TYPE_MERC_GET, 1);
				CountMission(h, a, eMissionType.MISSION_DAILY_MERC_GET, 1);
			}
			return true;
		case PostType.Post_KeySend:
			if (p == null)
				return _s2c.NotifyPostBoxGetPost(h, R, ERR_POST_KIND, type, postIndex, 0, 0);
			a.Posts.Remove(p);
			// As the client shows it: a friend's name fills the first free helper slot of the area being opened (the last listed).
			string[] help = a.Areas[a.Areas.Count - 1].sHelpUser;
			int slot = Array.FindIndex(help, string.IsNullOrEmpty);
			if (slot >= 0 && a.Friends.Exists(f => f.iUserIndex == p.iSendUserIndex))
				help[slot] = p.sCharName;
			return _s2c.NotifyPostBoxGetPost(h, R, OK, type, postIndex, 0, 0);
		}
		eRewardType goods = (eRewardType)Array.IndexOf(Account.POST, (PostType)type);
		result = p == null || type < (byte)PostType.Post_Heart || type > (byte)PostType.Post_Cash ? ERR_POST_KIND
			: goods == eRewardType.eHeart && a.Cash.iHeart >= GameSetting.MAX_HEART ? ERR_HEART_MAX
			: goods == eRewardType.ePotion && a.Potions().iGamePotion >= GameSetting.MAX_POTION ? ERR_POTION_MAX : OK;
		if (result != OK)
			return _s2c.NotifyPostBoxGetPost(h, R, result, type, postIndex, 0, 0);
		a.Posts.Remove(p);
		_s2c.NotifyPostBoxGetPost(h, R, OK, type, postIndex, p.iAmount, a.Add(goods, p.iAmount));
		if (goods == eRewardType.eGold)
		{
			CountMission(h, a, eMissionType.MISSION_TYPE_GOLD_GET, p.iAmount);
			CountMission(h, a, eMissionType.MISSION_DAILY_GOLD_GET, p.iAmount);
		}
		return true;
	}

	// The reward of a complete mission step. An achievement moves on to its next step (counting from 0, a stage mission from
	// the stage reached) or ends after its last; a day, week or month quest ends until its next run. A day quest done counts
	// for the weekly mission of day quests, a weekly one for the monthly mission of weekly quests, as the client counts them.
	bool RequestMissionReward(HostID h, RmiContext c, int idx, int type, byte step, int select)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMISSIONINFO m = a.Missions.Find(x => x.iType == type && x.iStep == step);
		MissionInfo info = tb_mission.GetMissionInfo_MissionType(type, step);
		byte result = m == null || info == null ? ERR_MISSION : !m.bComplete ? ERR_NOT_COMPLETE : OK;
		// A mercenary or an item is drawn from the ticket that the reward names, into a free place.
		eRewardType kind = info == null ? 0 : (eRewardType)info.byRewardType;
		bool drawn = kind == eRewardType.eMerc || kind == eRewardType.eItem;
		int total = result == OK && !drawn ? a.Add(kind, info.nReward_Amount) : 0;
		if (total < 0)
			result = ERR_REWARD;
		else if (result == OK && kind == eRewardType.eMerc && a.Mercs.Count >= GameSetting.MAX_MERC_COUNT)
			result = ERR_MERC_FULL;
		else if (result == OK && kind == eRewardType.eItem && a.FreeItemPos() == 255)
			result = ERR_ITEM_FULL;
		if (result != OK)
			return _s2c.NotifyMissionReward(h, R, result, type, step, 0, 0, 0, m ?? new SMISSIONINFO { iType = type, iStep = step });
		m.bComplete = false;
		if (info.byTab >= (int)MISSION_CATEGORY.EVENT && tb_mission.GetMissionInfo_MissionType(type, step + 1) != null)
		{
			m.iStep++;
			m.iCount = 0;
			if (type == (int)eMissionType.MISSION_TYPE_STAGE_N)
				CountMission(h, a, eMissionType.MISSION_TYPE_STAGE_N, a.Stage.iClearStage, true);
			else if (type == (int)eMissionType.MISSION_TYPE_STAGE_H)
				CountMission(h, a, eMissionType.MISSION_TYPE_STAGE_H, a.Stage.iHardClearStage, true);
		}
		else
			m.bActive = false;
		if (kind == eRewardType.eMerc)
			_s2c.NotifyMissionRewardMercenary(h, R, OK, type, step, info.byRewardType, DrawMerc(a, (short)info.nReward_Amount), m);
		else if (kind == eRewardType.eItem)
			_s2c.NotifyMissionRewardItem(h, R, OK, type, step, info.byRewardType, DrawItem(a, (short)info.nReward_Amount), m);
		else
			_s2c.NotifyMissionReward(h, R, OK, type, step, info.byRewardType, info.nReward_Amount, total, m);
		if (info.byTab == (int)MISSION_CATEGORY.DAY)
			CountMission(h, a, eMissionType.MISSION_WEEKLY_COMPLETE_DAILY, 1);
		else if (info.byTab == (int)MISSION_CATEGORY.WEEK)
			CountMission(h, a, eMissionType.MISSION_MONTHLY_COMPLETE_WEEKLY, 1);
		return true;
	}

	// Today's attendance: the day's reward of tb_attend goes to the mail (and once more for a VIP of the day's level), and the
	// day is marked taken. Refused when today's is already taken.
	bool RequestAttendanceReward(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		AttendInfo day = tb_attend.GetAttendInfo(a.Attend.iType, (byte)(a.Attend.iCount + 1));
		if (a.Attend.bCheck || day == null || !Account.IsCurrency(day.byReward_type))
			return _s2c.NotifyAttendanceReward(h, R, ERR_FAIL, a.Attend, 0, 0, 0);
		byte premium = (byte)(day.byRq_vip_lvl > 0 && a.Vip() >= day.byRq_vip_lvl ? 1 : 0);
		a.Attend.iCount++;
		a.Attend.bCheck = true;
		a.Attend.bPremium = premium;
		a.Post(Account.POST[day.byReward_type], 5, 0, day.nReward_base_amount);
		if (premium == 1)
			a.Post(Account.POST[day.byReward_type], 6, 0, day.nReward_base_amount);
		// The amount does not fit the byte RewardValue; the client shows the table's row, so the day goes there.
		return _s2c.NotifyAttendanceReward(h, R, OK, a.Attend, day.byReward_type, day.byDay, premium);
	}
}
