// Stand-in for the game's server: adventure stages, the secret room, battle buffs and the helper, from tb_stage, tb_mob_leveled, tb_mob and NormalShopTable.
using System;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using MysticTower;

// One stage row of tb_stage: the client's columns, then the server's (reward, the secret stage a clear opens, the waves).
class StageRow
{
	public int Num, Exp, RewardIndex, RewardAmount;
	public byte Mode;
	public string RewardKind;
	public short Secret;
	public List<int> Waves = new List<int>();
}

static partial class ServerData
{
	public static List<StageRow> Stages = new List<StageRow>();
	public static Dictionary<int, List<int>> Waves = new Dictionary<int, List<int>>();	// tb_mob_leveled index -> monsters
	public static Dictionary<int, short> MobLevel = new Dictionary<int, short>();
	public static Dictionary<short, short[]> Buffs = new Dictionary<short, short[]>();	// buff option -> value, price (option 0: the random box)
	public static List<long> PcExp = new List<long>(), MercExp = new List<long>();	// total experience of level n at [n - 1]

	static void LoadAdventure(string dir)
	{
		Rows(dir, "tb_stage", r =>
		{
			StageRow s = new StageRow();
			r.Int();
			s.Num = r.Int();
			s.Mode = r.Byte();
			r.Int(); r.Int();
			s.Exp = r.Int();
			for (int i = 0; i < 6; i++)
				r.Int();
			s.RewardKind = r.Str();
			s.RewardIndex = r.Int();
			s.RewardAmount = r.Int();
			s.Secret = r.Short();
			while (r.HasMore)
				s.Waves.Add(r.Int());
			Stages.Add(s);
		});
		Rows(dir, "tb_mob_leveled", r => { int i = r.Int(); r.Int(); List<int> mobs = new List<int>(); while (r.HasMore) mobs.Add(r.Int()); Waves[i] = mobs; });
		Rows(dir, "tb_mob", r => { int i = r.Int(); r.Str(); r.Byte(); r.Int(); MobLevel[i] = r.Short(); });
		Rows(dir, "NormalShopTable", r => { r.Int(); short option = r.Short(); Buffs[option] = new[] { r.Short(), r.Short() }; });
		Rows(dir, "tb_pc_level", r => { r.Short(); PcExp.Add(r.Long()); });
		Rows(dir, "tb_merc_level", r => { r.Short(); MercExp.Add(r.Long()); });
	}

	public static StageRow Stage(int num, byte mode) { return Stages.Find(s => s.Num == num && s.Mode == mode); }

	// The level the total experience reaches, up to max.
	public static short ExpLevel(List<long> table, long exp, int max) { return (short)Math.Min(max, Math.Max(1, table.Count(t => t <= exp))); }
}

// The stage being played: what the start handed out and what the phases have earned so far.
class StageBattle
{
	public StageRow Row;
	public int Phase, Gold, Friend;
	public bool MercHelp, Summoned;
}

partial class Account
{
	public StageBattle InStage;
	public short SecretStage;	// the secret stage the last clear opened, 0 when none
	public int HelpMerc;		// the helper mercenary on offer, 0 when none

	// One game potion for a stage (kind 1: a duel potion, 2: a tower scroll); the refill clock starts when the count drops below the limit.
	public bool SpendPotion(int kind = 0)
	{
		Potions();
		if (_potion[kind] <= 0)
			return false;
		_potion[kind]--;
		Potions();
		return true;
	}
}

partial class GameServer
{
	// Results as the client's adventure reply handlers list their texts (2 is ERR_FAIL: no battle, short of gold, wrong
	// buff type); a result past a list shows the general error.
	static class StageErr
	{
		public const byte Shut = 3, Merc = 3, Summon = 3, BuffGold = 3, Potion = 4, BuffInfo = 4, Friend = 5, HelpTime = 6, Other = 100;
	}
	// Gold a wave gives for each level of its monsters.
	const int GOLD_PER_MOB_LEVEL = 10;

	bool RequestBattleStageStart(HostID h, RmiContext c, int idx, int stage, byte mode, byte deck, bool mercHelp, int friend)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageRow row = mode == (byte)eStageType.eNormal || mode == (byte)eStageType.eHard ? ServerData.Stage(stage, mode) : null;
		// A normal stage opens after the one before it, in an open area; a hard stage once the first normal area is cleared
		// and the hard stage before it.
		bool open = row != null && (mode == (byte)eStageType.eNormal ? stage <= a.Stage.iClearStage + 1 && a.StageAreaOpen(stage) : a.Stage.iClearStage >= 20 && stage <= a.Stage.iHardClearStage + 1);
		SFRIEND f = a.Friends.Find(x => x.iUserIndex == friend && (x.iFriendType == 1 || x.iFriendType == 2));
		TimeSpan wait;
		byte result = !open ? StageErr.Shut : friend > 0 && f == null ? StageErr.Friend : f != null && TimesUtility.TryGetTimeCheck(f.sHelpTime, 1, out wait) ? StageErr.HelpTime
			: !a.SpendPotion() ? StageErr.Potion : OK;
		if (result != OK)
			return _s2c.NotifyBattleStageStart(h, R, result, stage, 0, new FastArray<int>(), false, 0);
		if (mode == (byte)eStageType.eNormal)
			a.Stage.iLastStage = (short)stage;
		else
			a.Stage.iHardLastStage = (short)stage;
		a.InStage = new StageBattle { Row = row, MercHelp = mercHelp && a.HelpMerc > 0, Friend = f != null ? friend : 0 };
		return _s2c.NotifyBattleStageStart(h, R, OK, stage, (byte)row.Waves.Count, Arr(row.Waves), a.InStage.MercHelp, a.InStage.Friend);
	}

	bool RequestSecretStageStart(HostID h, RmiContext c, int idx, int stage, byte mode, byte deck)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageRow row = ServerData.Stage(stage, (byte)eStageType.eSecret);
		byte result = row == null || a.SecretStage != stage ? StageErr.Shut : !a.SpendPotion() ? StageErr.Potion : OK;
		if (result != OK)
			return _s2c.NotifySecretStageStart(h, R, result, stage, 0, new FastArray<int>());
		a.InStage = new StageBattle { Row = row };
		return _s2c.NotifySecretStageStart(h, R, OK, stage, (byte)row.Waves.Count, Arr(row.Waves));
	}

	// The battle the request names, or null.
	static StageBattle PlayingStage(Account a, int stage, byte mode)
	{
		return a.InStage != null && a.InStage.Row.Num == stage && a.InStage.Row.Mode == mode ? a.InStage : null;
	}

	bool RequestBattlePhaseStart(HostID h, RmiContext c, int idx, int stage, byte mode, byte phase)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageBattle b = PlayingStage(a, stage, mode);
		if (b == null || phase != b.Phase)
			return _s2c.NotifyBattlePhaseStart(h, R, ERR_FAIL, 0);
		return _s2c.NotifyBattlePhaseStart(h, R, OK, StageRewardType(b.Row.RewardKind));
	}

	// A wave's gold (raised in happy time) and the stage's experience for each survivor; a side that died out earns nothing.
	bool RequestBattlePhaseEnd(HostID h, RmiContext c, int idx, int stage, byte mode, byte phase, bool alive, FastArray<byte> mercs)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageBattle b = PlayingStage(a, stage, mode);
		if (b == null || phase != b.Phase || phase >= b.Row.Waves.Count)
			return _s2c.NotifyBattlePhaseEnd(h, R, ERR_FAIL, 0, 0);
		List<SMERCENARY> survivors = mercs.Select(p => a.Mercs.Find(m => m.iPosx == p)).ToList();
		if (survivors.Contains(null))
			return _s2c.NotifyBattlePhaseEnd(h, R, StageErr.Merc, 0, 0);
		b.Phase++;
		if (!alive && survivors.Count == 0)
			return _s2c.NotifyBattlePhaseEnd(h, R, OK, 0, 0);
		// A tower floor pays its own reward only (Duel.cs).
		int gold = b.Row.Mode == (byte)eStageType.eInfiniteTower ? 0 : ServerData.HappyTime(ServerData.EVENT_GOLD, ServerData.Waves[b.Row.Waves[phase]].Sum(m => ServerData.MobLevel[m]) * GOLD_PER_MOB_LEVEL);
		b.Gold += gold;
		CountMission(h, a, eMissionType.MISSION_TYPE_GOLD_GET, gold);
		CountMission(h, a, eMissionType.MISSION_DAILY_GOLD_GET, gold);
		if (alive && a.Char.iLevel < GameSetting.MAX_CHARACTER_LEVEL)
		{
			a.Char.iExp += b.Row.Exp;
			a.Char.iLevel = ServerData.ExpLevel(ServerData.PcExp, a.Char.iExp, GameSetting.MAX_CHARACTER_LEVEL);
		}
		foreach (SMERCENARY m in survivors.Where(m => m.iLevel < m.iMaxLevel))
		{
			short before = m.iLevel;
			m.iExp += b.Row.Exp;
			m.iLevel = ServerData.ExpLevel(ServerData.MercExp, m.iExp, m.iMaxLevel);
			if (before < GameSetting.MAX_MERC_LEVEL && m.iLevel >= GameSetting.MAX_MERC_LEVEL)
				MercReachedMaxLevel(h, a, m);
		}
		return _s2c.NotifyBattlePhaseEnd(h, R, OK, gold, b.Row.Exp);
	}

	bool RequestBattleStageEnd(HostID h, RmiContext c, int idx, int stage, byte mode, bool clear)
	{
		Account a = Acc(h);
		StageEnd e = a == null ? null : EndStage(a, stage, mode, clear);
		if (e != null && e.Result == OK && clear)
			CountStageMissions(h, a, mode, e);
		return e == null || _s2c.NotifyBattleStageEnd(h, R, e.Result, clear, e.Reward, e.Gold, e.Item, e.Merc, a.SecretStage);
	}

	// What the missions count of a cleared stage, as the client counts it (OnNotifyBattleStageEnd).
	void CountStageMissions(HostID h, Account a, byte mode, StageEnd e)
	{
		if (mode == (byte)eStageType.eNormal)
			CountMission(h, a, eMissionType.MISSION_TYPE_STAGE_N, a.Stage.iClearStage, true);
		else
			CountMission(h, a, eMissionType.MISSION_TYPE_STAGE_H, a.Stage.iHardClearStage, true);
		CountMission(h, a, eMissionType.MISSION_DAILY_STAGE, 1);
		if (e.Reward == 1)
		{
			CountMission(h, a, eMissionType.MISSION_DAILY_MERC_GET, 1);
			CountMission(h, a, eMissionType.MISSION_TYPE_MERC_GET, 1);
		}
		else if (e.Reward == 2)
		{
			CountMission(h, a, eMissionType.MISSION_TYPE_ITEM_GET, 1);
			CountMission(h, a, eMissionType.MISSION_DAILY_ITEM_GET, 1);
		}
		else
		{
			CountMission(h, a, eMissionType.MISSION_TYPE_GOLD_GET, e.Gold);
			CountMission(h, a, eMissionType.MISSION_DAILY_GOLD_GET, e.Gold);
		}
	}

	bool RequestSecretStageEnd(HostID h, RmiContext c, int idx, int stage, byte mode, bool clear)
	{
		Account a = Acc(h);
		StageEnd e = a == null ? null : EndStage(a, stage, mode, clear);
		return e == null || _s2c.NotifySecretStageEnd(h, R, e.Result, clear, e.Reward, e.Gold, e.Item, e.Merc);
	}

	// What a stage end hands out: the reward type (BattleManager.RewardType), its gold, item or mercenary.
	class StageEnd
	{
		public byte Result = OK;
		public int Reward, Gold;
		public SITEM Item = new SITEM();
		public SMERCENARY Merc = new SMERCENARY();
	}

	// Any end closes the battle and the open secret room; a clear of every wave records the stage, pays the waves'
	// gold and the reward, and opens the secret stage the row names.
	StageEnd EndStage(Account a, int stage, byte mode, bool clear)
	{
		StageEnd e = new StageEnd();
		StageBattle b = PlayingStage(a, stage, mode);
		a.InStage = null;
		a.SecretStage = 0;
		if (b == null || (clear && b.Phase < b.Row.Waves.Count))
			e.Result = ERR_FAIL;
		if (e.Result != OK || !clear)
			return e;
		if (mode == (byte)eStageType.eNormal && stage > a.Stage.iClearStage)
			a.Stage.iClearStage = (short)stage;
		else if (mode == (byte)eStageType.eHard && stage > a.Stage.iHardClearStage)
			a.Stage.iHardClearStage = (short)stage;
		a.Cash.iGold += b.Gold;
		e.Reward = StageRewardType(b.Row.RewardKind);
		switch (b.Row.RewardKind)
		{
		case "item":
			e.Item = new SITEM { iItemIndex = b.Row.RewardIndex, iPosx = a.FreeItemPos(), iAmount = (short)b.Row.RewardAmount };
			a.Items.Add(e.Item);
			break;
		case "merc":
			e.Merc = a.AddMerc(b.Row.RewardIndex, (short)b.Row.RewardAmount);
			break;
		default:
			e.Gold = b.Row.RewardAmount;
			a.Cash.iGold += e.Gold;
			break;
		}
		// The helper mercenary is spent once it has fought in a cleared stage.
		if (b.MercHelp && b.Summoned)
			a.HelpMerc = 0;
		a.SecretStage = b.Row.Secret;
		return e;
	}

	// BattleManager.RewardType: 0 gold, 1 mercenary, 2 item.
	static int StageRewardType(string kind) { return kind == "merc" ? 1 : kind == "item" ? 2 : 0; }

	// The helper mercenary (0) or the friend the stage started with joins once.
	bool RequestFriendSummon(HostID h, RmiContext c, int idx, int friend)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		StageBattle b = a.InStage;
		SFRIEND f = b == null || friend == 0 || friend != b.Friend ? null : a.Friends.Find(x => x.iUserIndex == friend);
		byte result = b == null ? ERR_FAIL : b.Summoned || (friend == 0 ? !b.MercHelp : f == null) ? StageErr.Summon : OK;
		if (result == OK)
		{
			b.Summoned = true;
			if (f != null)
				f.sHelpTime = DateTime.UtcNow.ToString();
		}
		return _s2c.NotifyFriendSummon(h, R, result, friend);
	}

	bool RequestBuyNomalBuff(HostID h, RmiContext c, int idx, FastArray<short> options)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		FastArray<SBUFFINFO> buffs = new FastArray<SBUFFINFO>();
		if (options.Any(o => o == 0 || !ServerData.Buffs.ContainsKey(o)))
			return _s2c.NotifyBuyNomalBuff(h, R, StageErr.Other, buffs, a.Cash.iGold);
		int price = options.Distinct().Sum(o => ServerData.Buffs[o][1]);
		if (a.Cash.iGold < price)
			return _s2c.NotifyBuyNomalBuff(h, R, ERR_FAIL, buffs, a.Cash.iGold);
		a.Cash.iGold -= price;
		foreach (short o in options.Distinct())
			buffs.Add(new SBUFFINFO { iIndex = o, iValue = ServerData.Buffs[o][0] });
		return _s2c.NotifyBuyNomalBuff(h, R, OK, buffs, a.Cash.iGold);
	}

	// The random box gives one of the shop's buffs at twice its value.
	bool RequestBuyRandomBuff(HostID h, RmiContext c, int idx, short option)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		short[] box;
		ServerData.Buffs.TryGetValue(0, out box);
		byte result = option != 0 ? ERR_FAIL : box == null ? StageErr.BuffInfo : a.Cash.iGold < box[1] ? StageErr.BuffGold : OK;
		if (result != OK)
			return _s2c.NotifyBuyRandomBuff(h, R, result, new SBUFFINFO(), a.Cash.iGold);
		a.Cash.iGold -= box[1];
		KeyValuePair<short, short[]> buff = ServerData.Buffs.Where(x => x.Key != 0).ElementAt(_random.Next(ServerData.Buffs.Count - 1));
		return _s2c.NotifyBuyRandomBuff(h, R, OK, new SBUFFINFO { iIndex = buff.Key, iValue = (short)(buff.Value[0] * 2) }, a.Cash.iGold);
	}
}
