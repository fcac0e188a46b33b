// Stand-in for the game's server: the character screen's requests (equipment, selling, enchanting, skills, tactics, team skills).
using System;
using System.Collections.Generic;
using System.IO;
using Nettention.Proud;
using MysticTower;

static partial class ServerData
{
	// Skill index -> learn price of levels 1-5 in gold, then in cash for learning before the learn level
	// (the columns after the four PlayerConditionTable reads).
	public static Dictionary<short, int[]> SkillPrice = new Dictionary<short, int[]>();

	// The character screen's tables, read by the game's own table classes.
	static void LoadCharacter(string dir)
	{
		foreach (TableBase t in new TableBase[] { new ItemTable(), new tb_strengthen_item(), new tb_strengthen_bonus(), new tb_skill(), new PlayerConditionTable(), new tb_skill_team() })
			t.Load(File.ReadAllText(Path.Combine(dir, t.GetType().Name + ".txt")));
		Rows(dir, "PlayerConditionTable", r =>
		{
			r.Int(); r.Byte();
			short skill = r.Short();
			r.Short();
			List<int> price = new List<int>();
			while (r.HasMore)
				price.Add(r.Int());
			SkillPrice[skill] = price.ToArray();
		});
	}
}

partial class GameServer
{
	// The result codes below are the places of their texts in the lists that the client's reply handlers pass to
	// Utility.GetPacketErr, counted from 2.
	static readonly Random _random = new Random();

	// The equip slot of an item: armor by its type, weapons 6, anything else none (0).
	static byte EquipSlot(ItemInfo info)
	{
		return (byte)(info.property1 == PropertyType.Armor ? info.property2 : info.property1 == PropertyType.Weapon ? 6 : 0);
	}

	static SITEM FindItem(Account a, int index, byte posx)
	{
		return a.Items.Find(i => i.iPosx == posx && i.iItemIndex == index);
	}

	bool RequestItemEquip(HostID h, RmiContext c, int idx, int itemIndex, byte posx, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SITEM item = FindItem(a, itemIndex, posx);
		ItemInfo info = ItemTable.GetItemInfo(itemIndex);
		// ITEM_INFO_WARNING, SLOT_INFO_WARNING, NO_ITEM, ALREADY_ATTACH_ITEM, NO_USE_ATTACH_ITEM, SHORT_OF_ATTACH_LEVEL, DIFFERENT_ATTACH_JOB
		byte result = item == null ? (byte)4 : info == null ? (byte)2 : EquipSlot(info) == 0 ? (byte)6 : EquipSlot(info) != slot ? (byte)3
			: item.iEquipPosx != 0 ? (byte)5 : info.job != a.Char.iClass ? (byte)8 : info.minLev > a.Char.iLevel ? (byte)7 : OK;
		if (result == OK)
		{
			// The item in the slot goes back to the inventory.
			SITEM old = a.Items.Find(i => i.iEquipPosx == slot);
			if (old != null)
				old.iEquipPosx = 0;
			item.iEquipPosx = slot;
		}
		return _s2c.NotifyItemEquip(h, R, result, slot, posx, byte.MaxValue);
	}

	// Taking an item off costs GameSetting.ITEM_RELEASE_COST cash.
	bool RequestItemRelease(HostID h, RmiContext c, int idx, int itemIndex, byte posx, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SITEM item = FindItem(a, itemIndex, posx);
		// ITEM_INFO_WARNING, SLOT_INFO_WARNING, NO_ITEM, NOT_WEAR_ITEM, SHORT_OF_CASH
		byte result = item == null ? (byte)4 : item.iEquipPosx == 0 ? (byte)5 : item.iEquipPosx != slot ? (byte)3
			: a.Cash.iCash < GameSetting.ITEM_RELEASE_COST ? (byte)6 : OK;
		if (result == OK)
		{
			a.Cash.iCash -= GameSetting.ITEM_RELEASE_COST;
			item.iEquipPosx = 0;
		}
		return _s2c.NotifyItemRelease(h, R, result, slot, itemIndex, posx, a.Cash.iCash);
	}

	bool RequestItemSell(HostID h, RmiContext c, int idx, int itemIndex, byte posx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SITEM item = a.Items.Find(i => i.iPosx == posx);
		ItemInfo info = ItemTable.GetItemInfo(itemIndex);
		// ITEM_INFO_WARNING, NO_ITEM, DIFFERENT_ITEM, USE_ATTACH_ITEM
		byte result = item == null ? (byte)3 : item.iItemIndex != itemIndex ? (byte)4 : info == null ? (byte)2 : item.iEquipPosx != 0 ? (byte)5 : OK;
		if (result == OK)
		{
			a.Cash.iGold += info.sellPrice * Math.Max((short)1, item.iAmount);
			a.Items.Remove(item);
		}
		return _s2c.NotifyItemSell(h, R, result, posx, a.Cash.iGold);
	}

	// The material is used up either way. Success raises the enchant count and clears the item's bonus rate;
	// failure adds the table's fail bonus to it, in percent on top of the next try's rate.
	bool RequestItemEnchant(HostID h, RmiContext c, int idx, int itemIndex, byte posx, int subIndex, byte subPosx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SITEM main = FindItem(a, itemIndex, posx), sub = posx == subPosx ? null : FindItem(a, subIndex, subPosx);
		ItemInfo subInfo = ItemTable.GetItemInfo(subIndex);
		ItemUpgradeInfo up = tb_strengthen_item.GetItemUpgradeInfo(ItemTable.GetItemInfo(itemIndex), subInfo);
		// ITEM_INFO_WARNING, NO_HAVE_MAIN_ITEM, NO_USE_MORE_ENCHANT, NO_HAVE_TARGET_ITEM, USED_ITEM_NO_TARGET, SHORT_OF_GOLD
		byte result = main == null ? (byte)3 : sub == null ? (byte)5 : sub.iEquipPosx != 0 ? (byte)6 : main.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL ? (byte)4
			: up == null ? (byte)2 : a.Cash.iGold < up.rqGold[main.iUpCount] ? (byte)7 : OK;
		bool success = false;
		if (result == OK)
		{
			a.Cash.iGold -= up.rqGold[main.iUpCount];
			a.Items.Remove(sub);
			success = Enchant(up.rate[main.iUpCount] + tb_strengthen_bonus.GetUpgradeBonus(1, (byte)subInfo.rarity, sub.iUpCount), ref main.iUpCount, ref main.iBonusRate, up.failBunus);
		}
		return _s2c.NotifyItemEnchant(h, R, result, success, main ?? new SITEM(), subPosx, a.Cash.iGold);
	}

	// An enchant's roll: the rate in thousandths of a percent plus the bonus rate in percent. Success raises the enchant
	// count and clears the bonus rate; failure adds the fail bonus to it.
	static bool Enchant(int rate, ref byte upCount, ref byte bonusRate, byte failBonus)
	{
		bool success = _random.Next(100000) < rate + bonusRate * 1000;
		if (success)
		{
			upCount++;
			bonusRate = 0;
		}
		else
			bonusRate += failBonus;
		return success;
	}

	// A skill of the character's class is learned one level at a time: for gold from its learn level on, before
	// that (early) for cash.
	bool RequestSkillLearn(HostID h, RmiContext c, int idx, short skillIndex, byte level, bool early)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		int[] price;
		ServerData.SkillPrice.TryGetValue(skillIndex, out price);
		PlayerConditionInfo cond = PlayerConditionTable.GetPlayerCondition(skillIndex, a.Char.iClass);
		SCHARSKILL skill = a.Skills.Find(s => s.iSkillIndex == skillIndex);
		int now = skill != null ? skill.iSkillLevel : 0, max = price != null ? price.Length / 2 : 0;
		bool isEarly = cond != null && a.Char.iLevel < cond.nLearnLev;
		// CANT_MORE_LEARN, SKILL_INFO_WARNING, DIFFERENT_ATTACH_JOB, NO_LEARN_LEVEL, SHORT_OF_GOLD, SHORT_OF_CASH, SKILL_LEVEL
		byte result = price == null || tb_skill.GetSkillInfo(skillIndex) == null ? (byte)3 : cond == null ? (byte)4 : level > max ? (byte)2
			: level != now + 1 ? (byte)8 : isEarly && !early ? (byte)5 : isEarly && a.Cash.iCash < price[max + level - 1] ? (byte)7
			: !isEarly && a.Cash.iGold < price[level - 1] ? (byte)6 : OK;
		if (result == OK)
		{
			if (isEarly)
				a.Cash.iCash -= price[max + level - 1];
			else
				a.Cash.iGold -= price[level - 1];
			if (skill == null)
				a.Skills.Add(skill = new SCHARSKILL { iSkillIndex = skillIndex });
			skill.iSkillLevel = level;
		}
		return _s2c.NotifySkillLearn(h, R, result, skillIndex, level, a.Cash.iGold, a.Cash.iCash);
	}

	// A learned skill goes into slot 1-4; the skill that was there leaves it.
	bool RequestSkillSetting(HostID h, RmiContext c, int idx, short skillIndex, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SCHARSKILL skill = a.Skills.Find(s => s.iSkillIndex == skillIndex);
		// SKILL_INFO_TABLE_WARNING, CANT_SETTING_SLOT, SKILL_INFO_WARNING, ALREADY_ATTACH_SKILL
		byte result = tb_skill.GetSkillInfo(skillIndex) == null ? (byte)2 : slot < 1 || slot > GameSetting.MAX_SELECT_SKILL_COUNT ? (byte)3
			: skill == null ? (byte)4 : skill.iUsePosx == slot ? (byte)5 : OK;
		if (result == OK)
		{
			SCHARSKILL old = a.Skills.Find(s => s.iUsePosx == slot);
			if (old != null)
				old.iUsePosx = 0;
			skill.iUsePosx = slot;
		}
		return _s2c.NotifySkillSetting(h, R, result, skillIndex, slot);
	}

	// Taking a skill out of its slot is free: no table prices it.
	bool RequestSkillRelease(HostID h, RmiContext c, int idx, short skillIndex, byte slot)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SCHARSKILL skill = a.Skills.Find(s => s.iSkillIndex == skillIndex);
		// SHORT_OF_GOLD, SKILL_INFO_WARNING, DIFFERENT_SKILL
		byte result = skill == null ? (byte)3 : skill.iUsePosx != slot ? (byte)4 : OK;
		if (result == OK)
			skill.iUsePosx = 0;
		return _s2c.NotifySkillRelease(h, R, result, skillIndex, slot, a.Cash.iGold);
	}

	// Front, middle or back row.
	bool RequestCharPosition(HostID h, RmiContext c, int idx, byte position)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		byte result = position >= 1 && position <= 3 ? OK : ERR_FAIL;
		if (result == OK)
			a.Char.iTactics = position;
		return _s2c.NotifyCharPosition(h, R, result, a.Char.iTactics);
	}

	// Team skills rise one level at a time for the cash tb_skill_team asks; the reply carries no bonus skill (index 0).
	bool RequestTeamSkillLearn(HostID h, RmiContext c, int idx, byte index, byte level)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		TeamSkillInfo info = tb_skill_team.GetTeamSkillInfo(index);
		STEAMSKILL skill = a.TeamSkills.Find(s => s.iSkillIndex == index) ?? new STEAMSKILL { iSkillIndex = index };
		// ALREADY_ATTACH_SKILL, TEAMSKILL_INDEX, TEAMSKILL_LEVEL, SHORT_OF_CASH
		byte result = info == null ? (byte)3 : level <= skill.iSkillLevel ? (byte)2 : level != skill.iSkillLevel + 1 || level > info.rqGem.Length ? (byte)4
			: a.Cash.iCash < info.rqGem[level - 1] ? (byte)5 : OK;
		int cost = result == OK ? info.rqGem[level - 1] : 0;
		if (result == OK)
		{
			a.Cash.iCash -= cost;
			if (skill.iSkillLevel == 0)
				a.TeamSkills.Add(skill);
			skill.iSkillLevel = level;
			CountMission(h, a, eMissionType.MISSION_TYPE_TEAMSKILL1 + index - 1, 1);
		}
		return _s2c.NotifyTeamSkillLearn(h, R, result, skill, cost, a.Cash.iCash, new STEAMSKILL());
	}
}
