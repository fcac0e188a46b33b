// Stand-in for the game's server: duels against the other accounts, their ranking and season reward, the infinite tower and the friend battle, from DuelRewardTable and tb_stage_tower.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nettention.Proud;
using MysticTower;

static partial class ServerData
{
	public static DuelRewardTable DuelRewards = new DuelRewardTable();

	// The client's own readers of the tower floors (tb_stage_tower.GetTowerInfo) and the season rewards.
	static void LoadDuel(string dir)
	{
		foreach (TableBase t in new TableBase[] { new tb_stage_tower(), DuelRewards })
			t.Load(File.ReadAllText(Path.Combine(dir, t.GetType().Name + ".txt")));
	}
}

// The duel or friend battle being played: the rival and the points the rival had when it began.
class DuelBattle
{
	public Account Rival;
	public int RivalPoint;
	public bool Friend;
}

partial class Account
{
	public DuelBattle InDuel;
	public int SeasonDuels;					// duels played in the season now running
	public int RewardRank, RewardTotal;		// the rank among the players of the last season, and how many there were; 0 when not ranked
	public bool RewardTaken;

	// The account as the rival the client builds its battle from: the character, its equipment and skills, and the mercenaries of
	// the deck it used last. Empty slots are blank records (a mercenary slot at position 255), as the wire layout has them all.
	public SDUELRIVAL Rival()
	{
		SMERCDECK deck = Decks[Char.iLastDeck - 1];
		SDUELRIVAL r = new SDUELRIVAL { iUserIndex = Index, szName = Char.sName, iGender = Char.iGender, iHairType = Char.iHairType, iHairColor = Char.iHairColor,
			iFaceType = Char.iFaceType, iClass = Char.iClass, iLevel = Char.iLevel, iTactics = Char.iTactics, iDuelPoint = Duel.iPoint, iFormation = deck.iFormation,
			sEquip = Equip(), sDeckInfo = deck };
		for (int i = 0; i < r.sSkill.Length; i++)
			r.sSkill[i] = Skills.Find(s => s.iUsePosx == i + 1) ?? new SCHARSKILL();
		for (int i = 0; i < r.sMercenary.Length; i++)
			r.sMercenary[i] = Mercs.Find(m => m.iPosx == deck.sUseMerc[i].iPosx) ?? new SMERCENARY { iPosx = 255 };
		for (int i = 0; i < r.sTeamSkill.Length; i++)
			r.sTeamSkill[i] = i < TeamSkills.Count ? TeamSkills[i] : new STEAMSKILL();
		return r;
	}
}

partial class GameServer
{
	// Results as the client's duel, reward, tower and friend battle handlers list their texts.
	static class DuelErr
	{
		public const byte Level = 3, Potion = 4, Cash = 5, Rival = 6, NotDue = 2, Taken = 3, NoFriend = 2;
	}
	static class TowerErr
	{
		public const byte Shut = 3, Scroll = 4, PotionMax = 6, HeartMax = 7, MercMax = 8, ItemMax = 9;
	}
	// The level a duel needs (UILobby_BattleRoom_Info.BtnTouch_PVPStart), the gems a duel costs without a duel potion (the
	// client asks for 1), and the points a duel moves: a win gains 20 and a tenth of how far the rival was ahead, up to 20 more;
	// a loss costs 10, never below 0. The ranking lists the best 100.
	const int DUEL_LEVEL = 6, DUEL_CASH = 1, DUEL_WIN = 20, DUEL_LOSS = 10, DUEL_RANK_COUNT = 100;

	DateTime _seasonEnd = SeasonEnd(DateTime.UtcNow);

	// The season ends each Monday 00:00 UTC.
	static DateTime SeasonEnd(DateTime now) { return now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 6) % 7 + 1); }

	// The rank of the account's points among these accounts; equal points share a rank.
	static int Rank(IEnumerable<Account> among, Account a) { return 1 + among.Count(x => x.Duel.iPoint > a.Duel.iPoint); }

	// A refusal's rival: the records of the wire layout, all blank.
	static SDUELRIVAL NoRival()
	{
		return new SDUELRIVAL { szName = string.Empty, sSkill = Blanks<SCHARSKILL>(5), sEquip = Blanks<SITEM>(6), sMercenary = Blanks<SMERCENARY>(4),
			sDeckInfo = new SMERCDECK { sUseMerc = Blanks<SUSEMERC>(4) }, sTeamSkill = Blanks<STEAMSKILL>(10) };
	}

	static T[] Blanks<T>(int n) where T : new() { return Enumerable.Range(0, n).Select(i => new T()).ToArray(); }

	void CountMissions(HostID h, Account a, int count, params eMissionType[] types)
	{
		foreach (eMissionType type in types)
			CountMission(h, a, type, count);
	}

	IEnumerable<Account> Characters { get { return _accounts.Where(x => x.Char != null); } }

	// A season closes when its end has passed (checked as a duel request comes in), or when the operator says "season": the players
	// who duelled in it are ranked by their points for its reward, and the next season begins.
	void DuelSeason(bool now)
	{
		if (!now && DateTime.UtcNow < _seasonEnd)
			return;
		_seasonEnd = SeasonEnd(DateTime.UtcNow);
		List<Account> ranked = _accounts.Where(x => x.SeasonDuels > 0).ToList();
		foreach (Account a in _accounts)
		{
			a.RewardRank = a.SeasonDuels > 0 ? Rank(ranked, a) : 0;
			a.RewardTotal = ranked.Count;
			a.RewardTaken = false;
			a.SeasonDuels = 0;
		}
	}

	// The account's duel record with its rank among all players and the minutes left in the season.
	SCHARDUEL DuelInfo(Account a)
	{
		DuelSeason(false);
		a.Duel.iCloseMinute = (short)(_seasonEnd - DateTime.UtcNow).TotalMinutes;
		a.Duel.iRank = Rank(Characters, a);
		a.Duel.iTotal = Characters.Count();
		return a.Duel;
	}

	// The points of the account's friends, for the friend tab of the ranking.
	List<SFRIENDDUEL> FriendDuels(Account a)
	{
		return a.Friends.Select(f => WithChar(f.iUserIndex)).Where(o => o != null).Select(o => new SFRIENDDUEL { iUserIndex = o.Index, iDuelPoint = o.Duel.iPoint }).ToList();
	}

	// Every player by points, the best first.
	bool RequestDeulRank(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		DuelSeason(false);
		List<SDUELRANKINFO> list = Characters.OrderByDescending(x => x.Duel.iPoint).ThenBy(x => x.Index).Take(DUEL_RANK_COUNT).Select(x => new SDUELRANKINFO { iUserIndex = x.Index,
			szName = x.Char.sName, iClass = x.Char.iClass, iGender = x.Char.iGender, iLevel = x.Char.iLevel, iDuelRank = Rank(Characters, x), iDuelPoint = x.Duel.iPoint }).ToList();
		_s2c.DuelRankList_Add(h, R, list.Count, Arr(list));
		return _s2c.DuelRankList_End(h, R);
	}

	// The rival is the other player past the duel's level nearest in points (the one seen last among equals); the duel takes a
	// duel potion, or the gems when the player chose to pay.
	bool RequestDuelStageStart(HostID h, RmiContext c, int idx, byte deck, bool useCash)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		DuelSeason(false);
		Account rival = Characters.Where(x => x != a && x.Char.iLevel >= DUEL_LEVEL).OrderBy(x => Math.Abs(x.Duel.iPoint - a.Duel.iPoint)).ThenByDescending(LastSeen).FirstOrDefault();
		byte result = a.Char.iLevel < DUEL_LEVEL ? DuelErr.Level : rival == null ? DuelErr.Rival : useCash ? (a.Cash.iCash < DUEL_CASH ? DuelErr.Cash : OK)
			: !a.SpendPotion(1) ? DuelErr.Potion : OK;
		if (result != OK)
			return _s2c.NotifyDuelStageStart(h, R, result, NoRival(), a.Cash.iCash);
		if (useCash)
			a.Cash.iCash -= DUEL_CASH;
		a.InDuel = new DuelBattle { Rival = rival, RivalPoint = rival.Duel.iPoint };
		CountMissions(h, a, 1, eMissionType.MISSION_DAILY_DUEL, eMissionType.MISSION_WEEKLY_DUEL, eMissionType.MISSION_TYPE_DUEL);
		return _s2c.NotifyDuelStageStart(h, R, OK, rival.Rival(), a.Cash.iCash);
	}

	bool RequestDuelStageEnd(HostID h, RmiContext c, int idx, bool win)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		DuelSeason(false);
		DuelBattle b = a.InDuel;
		a.InDuel = null;
		if (b == null || b.Friend)
			return _s2c.NotifyDuelStageEnd(h, R, ERR_FAIL, win, 0, a.Duel.iPoint);
		int change = win ? DUEL_WIN + Math.Min(DUEL_WIN, Math.Max(0, (b.RivalPoint - a.Duel.iPoint) / 10)) : -Math.Min(DUEL_LOSS, a.Duel.iPoint);
		a.Duel.iPoint += change;
		if (win)
			a.Duel.iWin++;
		else
			a.Duel.iLose++;
		a.SeasonDuels++;
		return _s2c.NotifyDuelStageEnd(h, R, OK, win, change, a.Duel.iPoint);
	}

	// The last season's reward for its rank, once, as gems in the mail (DuelRewardTable: ranks, or type 2 the top percent).
	bool RequestDuelRewardGet(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		DuelSeason(false);
		int percent = a.RewardTotal == 0 ? 0 : (a.RewardRank * 100 + a.RewardTotal - 1) / a.RewardTotal;
		DuelRewardInfo row = a.RewardRank == 0 ? null : ServerData.DuelRewards.GetDictionary.Values.FirstOrDefault(r => (r.RewardType == 1 ? a.RewardRank : percent) >= r.MinValue
			&& (r.RewardType == 1 ? a.RewardRank : percent) <= r.MaxValue);
		byte result = row == null ? DuelErr.NotDue : a.RewardTaken ? DuelErr.Taken : OK;
		if (result != OK)
			return _s2c.NotifyDuelRewardGet(h, R, result, 0, a.RewardRank);
		a.RewardTaken = true;
		a.Post(PostType.Post_Cash, 2, 0, row.Reward);
		return _s2c.NotifyDuelRewardGet(h, R, OK, row.Reward, a.RewardRank);
	}

	// The floor after the highest cleared one, for a tower scroll; its reward must fit (tb_stage_tower: gems, gold, a mercenary or an
	// item of that index, potions, hearts). Its phases are played as a stage's (Adventure.cs), with no gold or experience.
	bool RequestTowerStageStart(HostID h, RmiContext c, int idx, int floor, byte deck)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageTowerInfo info = tb_stage_tower.GetDictionary.Values.FirstOrDefault(t => t.id == floor);
		byte result = info == null || floor != a.Stage.iTowerClearStage + 1 ? TowerErr.Shut
			: info.reward_type == eRewardType.ePotion && a.Potions().iGamePotion + info.reward_amount > GameSetting.MAX_POTION ? TowerErr.PotionMax
			: info.reward_type == eRewardType.eHeart && a.Cash.iHeart + info.reward_amount > GameSetting.MAX_HEART ? TowerErr.HeartMax
			: info.reward_type == eRewardType.eMerc && a.Mercs.Count >= GameSetting.MAX_MERC_COUNT ? TowerErr.MercMax
			: info.reward_type == eRewardType.eItem && a.Items.Count >= GameSetting.MAX_ITEM_COUNT ? TowerErr.ItemMax
			: !a.SpendPotion(2) ? TowerErr.Scroll : OK;
		if (result != OK)
			return _s2c.NotifyTowerStageStart(h, R, result, floor, 0, new FastArray<int>());
		StageRow row = new StageRow { Num = floor, Mode = (byte)eStageType.eInfiniteTower };
		row.Waves.AddRange(new int[] { info.phase_id_1st_01, info.phase_id_2nd_01, info.phase_id_3rd_01, info.phase_id_4th_01 }.Take(info.phase_amount));
		a.InStage = new StageBattle { Row = row };
		CountMissions(h, a, 1, eMissionType.MISSION_TYPE_TOWER, eMissionType.MISSION_DAILY_TOWER);
		return _s2c.NotifyTowerStageStart(h, R, OK, floor, (byte)row.Waves.Count, Arr(row.Waves));
	}

	// A clear of every phase raises the cleared floor and hands out the floor's reward.
	bool RequestTowerStageEnd(HostID h, RmiContext c, int idx, int floor, bool clear, int select)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageBattle b = PlayingStage(a, floor, (byte)eStageType.eInfiniteTower);
		a.InStage = null;
		SITEM item = new SITEM();
		SMERCENARY merc = new SMERCENARY();
		if (b == null || (clear && b.Phase < b.Row.Waves.Count))
			return _s2c.NotifyTowerStageEnd(h, R, ERR_FAIL, clear, 0, 0, item, merc);
		if (!clear)
			return _s2c.NotifyTowerStageEnd(h, R, OK, clear, 0, 0, item, merc);
		StageTowerInfo info = tb_stage_tower.GetTowerInfo(floor);
		a.Stage.iTowerClearStage = (short)floor;
		// The goods count for the missions as the client counts them (NetBase.OnNotifyTowerStageEnd).
		switch (info.reward_type)
		{
		case eRewardType.eMerc:
			merc = a.AddMerc(info.reward_amount, 1);
			CountMissions(h, a, 1, eMissionType.MISSION_TYPE_MERC_GET, eMissionType.MISSION_DAILY_MERC_GET);
			break;
		case eRewardType.eItem:
			a.Items.Add(item = new SITEM { iItemIndex = info.reward_amount, iPosx = a.FreeItemPos(), iAmount = 1 });
			CountMissions(h, a, 1, eMissionType.MISSION_TYPE_ITEM_GET, eMissionType.MISSION_DAILY_ITEM_GET);
			break;
		case eRewardType.eGold:
			a.Add(info.reward_type, info.reward_amount);
			CountMissions(h, a, info.reward_amount, eMissionType.MISSION_TYPE_GOLD_GET, eMissionType.MISSION_DAILY_GOLD_GET);
			break;
		default:
			a.Add(info.reward_type, info.reward_amount);
			break;
		}
		return _s2c.NotifyTowerStageEnd(h, R, OK, clear, (byte)info.reward_type, info.reward_amount, item, merc);
	}

	// A battle against a friend's team, for no points and no potion.
	bool RequestFriendBattleStart(HostID h, RmiContext c, int idx, byte deck, int friend)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SFRIEND f = a.Friend(friend);
		Account o = f != null && (f.iFriendType == (byte)FriendType.FRIEND || f.iFriendType == (byte)FriendType.SOCIAL) ? WithChar(friend) : null;
		if (o == null)
			return _s2c.NotifyFriendBattleStart(h, R, DuelErr.NoFriend, NoRival());
		a.InDuel = new DuelBattle { Rival = o, RivalPoint = o.Duel.iPoint, Friend = true };
		return _s2c.NotifyFriendBattleStart(h, R, OK, o.Rival());
	}

	bool RequestFriendBattleEnd(HostID h, RmiContext c, int idx, bool win)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		DuelBattle b = a.InDuel;
		a.InDuel = null;
		return _s2c.NotifyFriendBattleEnd(h, R, b != null && b.Friend ? OK : ERR_FAIL, win);
	}
}
