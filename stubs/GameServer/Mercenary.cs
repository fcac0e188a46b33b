// Stand-in for the game's server: the mercenary requests (decks, formation, position, sell, enchant, compose, limit break, promote, random level-up) and the book push at level 30.
using System;
using System.Collections.Generic;
using System.IO;
using Nettention.Proud;
using MysticTower;

static partial class ServerData
{
	public static MercLimitOffFeeTable MercLimitOffFee = new MercLimitOffFeeTable();

	// The game's own table classes read the mercenary tables.
	static void LoadMerc(string dir)
	{
		foreach (TableBase t in new TableBase[] { new tb_merc(), new tb_merc_level(), new tb_strengthen_merc(), new tb_strengthen_bonus(), new tb_promote(), MercLimitOffFee })
			t.Load(File.ReadAllText(Path.Combine(dir, t.GetType().Name + ".txt")));
	}
}

partial class Account
{
	public SMERCENARY Merc(byte posx) { return Mercs.Find(m => m.iPosx == posx); }

	// The lowest position no mercenary holds.
	public byte FreeMercPosx()
	{
		byte posx = 0;
		while (Merc(posx) != null)
			posx++;
		return posx;
	}

	// A mercenary made from two others takes the first one's position; the book marks it as gained.
	public SMERCENARY Replace(SMERCENARY main, SMERCENARY sub, int index)
	{
		Mercs.Remove(main);
		Mercs.Remove(sub);
		SMERCENARY merc = new SMERCENARY { iMercIndex = index, iPosx = main.iPosx, iMaxLevel = GameSetting.MAX_MERC_LEVEL, iLevel = 1, iTactics = Tactics(tb_merc.GetMercenaryInfo(index).job) };
		Book.pMercGain[index / 64] |= 1L << (index % 64);
		Mercs.Add(merc);
		return merc;
	}
}

partial class GameServer
{
	// The mercenary at posx when it is the one the client names, else null.
	static SMERCENARY Named(Account a, int index, byte posx)
	{
		SMERCENARY m = a.Merc(posx);
		return m != null && m.iMercIndex == index ? m : null;
	}

	static bool SameGroup(int index1, int index2) { return tb_merc.GetMercenaryInfo(index1).groupDuplicate == tb_merc.GetMercenaryInfo(index2).groupDuplicate; }

	static SMERCDECK Deck(Account a, byte deckIndex) { return a.Decks.Find(d => d.iDeckIndex == deckIndex); }

	// The deck slot (1 to 4) of the deck, or null.
	static SUSEMERC Slot(SMERCDECK deck, byte slot) { return deck != null && slot >= 1 && slot <= deck.sUseMerc.Length ? deck.sUseMerc[slot - 1] : null; }

	static void SetSlot(SUSEMERC s, int index, byte posx, byte slot) { s.iMercIndex = index; s.iPosx = posx; s.iUsePosx = slot; }

	// Results: 3 no such slot, 4 not owned, 5 another mercenary, 6 one of its group is in the deck.
	bool RequestMercenaryRegist(HostID h, RmiContext c, int idx, int index, byte posx, byte deckIndex, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCDECK deck = Deck(a, deckIndex);
		SUSEMERC s = Slot(deck, slot);
		SMERCENARY m = a.Merc(posx);
		byte result = s == null ? (byte)3 : m == null ? (byte)4 : m.iMercIndex != index ? (byte)5
			: Array.Exists(deck.sUseMerc, u => u != s && u.iUsePosx != 0 && SameGroup(u.iMercIndex, index)) ? (byte)6 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryRegist(h, R, result, deckIndex, slot, posx, 255);
		byte release = s.iUsePosx != 0 ? s.iPosx : (byte)255;
		if (release != 255)
			a.Merc(release).iDeckBit &= (byte)~(1 << deckIndex);
		SetSlot(s, index, posx, slot);
		m.iDeckBit |= (byte)(1 << deckIndex);
		return _s2c.NotifyMercenaryRegist(h, R, OK, deckIndex, slot, posx, release);
	}

	// The mercenary leaves its slot for the target one; what held the target takes its old slot.
	bool RequestMercenaryMove(HostID h, RmiContext c, int idx, int index, byte posx, byte deckIndex, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCDECK deck = Deck(a, deckIndex);
		SUSEMERC target = Slot(deck, slot);
		SUSEMERC from = deck == null ? null : Array.Find(deck.sUseMerc, u => u.iUsePosx != 0 && u.iPosx == posx && u.iMercIndex == index);
		if (target == null || from == null)
			return _s2c.NotifyMercenaryMove(h, R, ERR_FAIL, deckIndex, slot, posx, 0, 255);
		byte fromSlot = from.iUsePosx, other = target.iUsePosx != 0 ? target.iPosx : (byte)255;
		int otherIndex = target.iMercIndex;
		SetSlot(target, index, posx, slot);
		if (other != 255 && from != target)
			SetSlot(from, otherIndex, other, fromSlot);
		else if (from != target)
			SetSlot(from, 0, 255, 0);
		return _s2c.NotifyMercenaryMove(h, R, OK, deckIndex, slot, posx, fromSlot, from != target ? other : posx);
	}

	// Results: 3 the slot does not hold it, 4 not owned, 5 another mercenary.
	bool RequestMercenaryRelease(HostID h, RmiContext c, int idx, int index, byte posx, byte deckIndex, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SUSEMERC s = Slot(Deck(a, deckIndex), slot);
		SMERCENARY m = a.Merc(posx);
		byte result = m == null ? (byte)4 : m.iMercIndex != index ? (byte)5 : s == null || s.iUsePosx == 0 || s.iPosx != posx ? (byte)3 : OK;
		if (result == OK)
		{
			SetSlot(s, 0, 255, 0);
			m.iDeckBit &= (byte)~(1 << deckIndex);
		}
		return _s2c.NotifyMercenaryRelease(h, R, result, deckIndex, slot, posx);
	}

	bool RequestDeckFormationChange(HostID h, RmiContext c, int idx, byte deckIndex, byte formation)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCDECK deck = Deck(a, deckIndex);
		if (deck == null || formation < 1 || formation > 4)
			return _s2c.NotifyDeckFormationChange(h, R, ERR_FAIL, deckIndex, formation);
		deck.iFormation = formation;
		return _s2c.NotifyDeckFormationChange(h, R, OK, deckIndex, formation);
	}

	// Tactics 1 to 3: front, middle, back.
	bool RequestMercenaryPosition(HostID h, RmiContext c, int idx, int index, byte posx, byte position)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY m = Named(a, index, posx);
		if (m == null || position < 1 || position > 3)
			return _s2c.NotifyMercenaryPosition(h, R, ERR_FAIL, new SMERCENARY());
		m.iTactics = position;
		return _s2c.NotifyMercenaryPosition(h, R, OK, m);
	}

	// Results: 3 not owned, 4 another mercenary, 5 in a deck.
	bool RequestMercenarySell(HostID h, RmiContext c, int idx, int index, byte posx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY m = a.Merc(posx);
		byte result = m == null ? (byte)3 : m.iMercIndex != index ? (byte)4 : m.iDeckBit != 0 ? (byte)5 : OK;
		if (result == OK)
		{
			a.Mercs.Remove(m);
			a.Cash.iGold += tb_merc.GetMercenaryInfo(index).sellPrice;
		}
		return _s2c.NotifyMercenarySell(h, R, result, posx, a.Cash.iGold);
	}

	// The material is used up; success (tb_strengthen_merc's rate in thousandths of a percent, plus the bonuses) raises the
	// enchant count, failure the main one's bonus rate. Results: 2 info, 3 no main, 4 enchanted to the limit, 5 no material,
	// 6 material in a deck, 7 not enough gold.
	bool RequestMercenaryEnchant(HostID h, RmiContext c, int idx, int mainIndex, byte mainPosx, int subIndex, byte subPosx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY main = Named(a, mainIndex, mainPosx), sub = Named(a, subIndex, subPosx);
		MercUpgradeInfo up = main == null || sub == null ? null
			: tb_strengthen_merc.GetMercEnchantInfo(tb_merc.GetMercenaryInfo(mainIndex).grade_current, tb_merc.GetMercenaryInfo(subIndex).grade_current);
		byte result = main == null ? (byte)3 : main.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL ? (byte)4 : sub == null || sub == main ? (byte)5
			: sub.iDeckBit != 0 ? (byte)6 : up == null ? ERR_FAIL : a.Cash.iGold < up.rqGold[main.iUpCount] ? (byte)7 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryEnchant(h, R, result, false, new SMERCENARY(), 255, a.Cash.iGold);
		a.Cash.iGold -= up.rqGold[main.iUpCount];
		a.Mercs.Remove(sub);
		bool success = Enchant(up.successRate + tb_strengthen_bonus.GetUpgradeBonus(2, (byte)tb_merc.GetMercenaryInfo(subIndex).rarity, sub.iUpCount), ref main.iUpCount, ref main.iBonusRate, up.failBonus);
		return _s2c.NotifyMercenaryEnchant(h, R, OK, success, main, subPosx, a.Cash.iGold);
	}

	// Two mercenaries of one grade at level 30 and fully enchanted make a random one of the next grade. Results: 2 info,
	// 3 no main, 4 no sub, 5 below level 30 or +5, 6 in a deck, 7 other grades, 9 no mercenary of the next grade.
	bool RequestMercenaryCombine(HostID h, RmiContext c, int idx, int mainIndex, byte mainPosx, int subIndex, byte subPosx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY main = Named(a, mainIndex, mainPosx), sub = Named(a, subIndex, subPosx);
		byte grade = main == null ? (byte)0 : tb_merc.GetMercenaryInfo(mainIndex).grade_current;
		List<MercenaryInfo> next = new List<MercenaryInfo>(tb_merc.GetDictionary.Values).FindAll(i => i.type == (byte)MERC_TYPE.NORMAL_COMPOSITION && i.grade_current == grade + 1);
		byte result = main == null ? (byte)3 : sub == null || sub == main ? (byte)4 : !Grown(main) || !Grown(sub) ? (byte)5
			: main.iDeckBit != 0 || sub.iDeckBit != 0 ? (byte)6 : tb_merc.GetMercenaryInfo(subIndex).grade_current != grade ? (byte)7 : next.Count == 0 ? (byte)9 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryCombine(h, R, result, new SMERCENARY(), 255, 255);
		SMERCENARY merc = a.Replace(main, sub, next[_random.Next(next.Count)].index);
		return _s2c.NotifyMercenaryCombine(h, R, OK, merc, mainPosx, subPosx);
	}

	static bool Grown(SMERCENARY m) { return m.iLevel >= GameSetting.MAX_MERC_LEVEL && m.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL; }

	// A mercenary at its level cap (30 or more) takes one of its group as material: the cap rises by 2 up to 40, for the
	// MercLimitOffFeeTable fee. Results: 2 no main, 3 not at the cap, 4 at 40, 5 no material, 6 material in a deck,
	// 7 another group, 8 not enough gold.
	bool RequestMercenaryLimitOff(HostID h, RmiContext c, int idx, int mainIndex, byte mainPosx, int subIndex, byte subPosx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY main = Named(a, mainIndex, mainPosx), sub = Named(a, subIndex, subPosx);
		MercenaryInfo info = tb_merc.GetMercenaryInfo(mainIndex);
		int fee = main == null || main.iLevel < GameSetting.MAX_MERC_LEVEL || main.iLevel >= GameSetting.MAX_LIMIT_OFF_LEVEL ? 0
			: ServerData.MercLimitOffFee.GetMercLimitOffFee(info.grade_current, main.iLevel);
		byte result = main == null ? ERR_FAIL : main.iLevel < GameSetting.MAX_MERC_LEVEL || main.iLevel < main.iMaxLevel ? (byte)3
			: main.iMaxLevel >= GameSetting.MAX_LIMIT_OFF_LEVEL ? (byte)4 : sub == null || sub == main ? (byte)5 : sub.iDeckBit != 0 ? (byte)6
			: tb_merc.GetMercenaryInfo(subIndex).groupLimitOff != info.groupLimitOff ? (byte)7 : a.Cash.iGold < fee ? (byte)8 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryLimitOff(h, R, result, new SMERCENARY(), 255, a.Cash.iGold);
		a.Cash.iGold -= fee;
		a.Mercs.Remove(sub);
		main.iMaxLevel = (short)Math.Min(main.iMaxLevel + 2, GameSetting.MAX_LIMIT_OFF_LEVEL);
		return _s2c.NotifyMercenaryLimitOff(h, R, OK, main, subPosx, a.Cash.iGold);
	}

	// A mercenary at level 30 and +5, in no deck, with a promotion mercenary of its job and grade as material, becomes the
	// mercenary of its job and rarity one grade up, for the tb_promote gold. Results: 2 no main, 3 no material, 4 below level
	// 30 or +5, 5 in a deck, 6 the material does not fit, 7 no higher grade, 8 not enough gold.
	bool RequestMercenaryUpgrade(HostID h, RmiContext c, int idx, int mainIndex, byte mainPosx, int subIndex, byte subPosx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY main = Named(a, mainIndex, mainPosx), sub = Named(a, subIndex, subPosx);
		MercenaryInfo info = tb_merc.GetMercenaryInfo(mainIndex), mat = tb_merc.GetMercenaryInfo(subIndex);
		MercenaryInfo next = info == null || info.grade_current >= info.grade_max ? null : new List<MercenaryInfo>(tb_merc.GetDictionary.Values).Find(i =>
			i.type == (byte)MERC_TYPE.NORMAL_COMPOSITION && i.job == info.job && i.rarity == info.rarity && i.grade_current == info.grade_current + 1);
		PromoteInfo cost = info == null ? null : new List<PromoteInfo>(tb_promote.GetDictionary.Values).Find(p => p.byGrade == info.grade_current && p.byRarity == (byte)info.rarity);
		byte result = main == null ? ERR_FAIL : sub == null || sub == main ? (byte)3 : !Grown(main) ? (byte)4 : main.iDeckBit != 0 ? (byte)5
			: mat.type != (byte)eMERC_TYPE.PROMOTION || mat.job != info.job || mat.grade_current != info.grade_current ? (byte)6
			: next == null ? (byte)7 : cost != null && a.Cash.iGold < cost.nRq_gold ? (byte)8 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryUpgrade(h, R, result, new SMERCENARY(), 255, 255, a.Cash.iGold);
		if (cost != null)
			a.Cash.iGold -= cost.nRq_gold;
		SMERCENARY merc = a.Replace(main, sub, next.index);
		return _s2c.NotifyMercenaryUpgrade(h, R, OK, merc, mainPosx, subPosx, a.Cash.iGold);
	}

	// For RANDOM_LEVELUP_COST gems a mercenary gains 1 to 5 levels up to its cap. Results: 3 not enough gems, 4 not owned,
	// 5 another mercenary, 6 already at its cap.
	bool RequestMercenaryLevelUP(HostID h, RmiContext c, int idx, int index, byte posx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SMERCENARY m = a.Merc(posx);
		byte result = m == null ? (byte)4 : m.iMercIndex != index ? (byte)5 : m.iLevel >= m.iMaxLevel ? (byte)6 : a.Cash.iCash < GameSetting.RANDOM_LEVELUP_COST ? (byte)3 : OK;
		if (result != OK)
			return _s2c.NotifyMercenaryLevelUP(h, R, result, new SMERCENARY(), a.Cash.iCash);
		short before = m.iLevel;
		a.Cash.iCash -= GameSetting.RANDOM_LEVELUP_COST;
		m.iLevel = (short)Math.Min(m.iLevel + _random.Next(1, 6), m.iMaxLevel);
		m.iExp = (int)tb_merc_level.GetExpInfo(m.iLevel).totalExp;
		_s2c.NotifyMercenaryLevelUP(h, R, OK, m, a.Cash.iCash);
		if (before < GameSetting.MAX_MERC_LEVEL && m.iLevel >= GameSetting.MAX_MERC_LEVEL)
			MercReachedMaxLevel(h, a, m);
		return true;
	}

	// A mercenary that reaches level 30 completes its book entry; the client hears of it by the book push.
	void MercReachedMaxLevel(HostID h, Account a, SMERCENARY m)
	{
		a.Book.pComplete[m.iMercIndex / 64] |= 1L << (m.iMercIndex % 64);
		_s2c.NotifyMercenaryBookInfo(h, R, a.Book, m.iMercIndex, tb_merc.GetMercenaryInfo(m.iMercIndex).type, 1);
	}
}
