using System.Collections.Generic;
using System.Text;
using MysticTower;
using UnityEngine;

/// <summary>
/// Shared helpers: number text, packet error text, bit flags, stat sums from the tables, asset and
/// sprite names, sort names.
/// </summary>
public static class Utility
{
	public static string InsertComma(double value)
	{
		return string.Format("{0:#,##0}", value);
	}

	public static string InsertComma_ShowPoint(double value)
	{
		return string.Format("{0:#,##0.00}", value);
	}

	/// <summary>
	/// Failure result n shows the text of the n-th id given (for example 4 is the fourth); a code
	/// with no id, or NONE, shows the general error.
	/// </summary>
	public static string GetPacketErr(byte result, params T_ID[] errIds)
	{
		// Result 1 is success, so the first id is the text of result 2.
		if (result >= 2 && result - 2 < errIds.Length && errIds[result - 2] != T_ID.NONE)
			return TextTranslation.GetText(errIds[result - 2]);

		return TextTranslation.GetText(T_ID.ERR_DB);
	}

	public static bool CheckBit(int pos, ref long value)
	{
		return (value & (1L << pos)) != 0;
	}

	public static bool CheckBit(int pos, ref byte value)
	{
		return (value & (1 << pos)) != 0;
	}

	public static void SetBit(int pos, ref long value, bool isOn)
	{
		value = isOn ? value | (1L << pos) : value & ~(1L << pos);
	}

	public static void SetBit(int pos, ref byte value, bool isOn)
	{
		value = (byte)(isOn ? value | (1 << pos) : value & ~(1 << pos));
	}

	// Recursive search by name below parent; null when absent.
	public static Transform GetChild(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;

			child = GetChild(child, name);
			if (child != null)
				return child;
		}
		return null;
	}

	/// <summary>
	/// Option ids read as group (first two digits), kind (tens: 1 fixed value, 2 rate in 0.01%)
	/// and direction (ones: 1 up, 2 down). The out factor turns a rate into percent.
	/// </summary>
	public static bool IsEffectPercentType(int effectId, out double percent)
	{
		bool isPercent = (effectId / 10) % 10 == 2;
		percent = isPercent ? 0.01 : 1.0;
		return isPercent;
	}

	/// <summary>
	/// Adds what option effectId with value gives on top of baseStatus to addStatus. Effects that are
	/// no status value go to etcOption when one is given.
	/// </summary>
	public static void GetOptionStatus(short effectId, double value, SCharStatus baseStatus, ref SCharStatus addStatus, Dictionary<EffectType, double> etcOption = null)
	{
		double rate;
		bool isPercent = IsEffectPercentType(effectId, out rate);
		int sign = (effectId % 10 == 2) ? -1 : 1;

		switch (effectId / 100)
		{
		case 11: addStatus.iAtk += (int)(sign * StatValue(baseStatus.iAtk, value, isPercent)); break;
		case 12: addStatus.iCrt += (int)(sign * value); break;
		case 13: addStatus.iCrtFactor += (int)(sign * value); break;
		case 14: addStatus.iDef += (int)(sign * StatValue(baseStatus.iDef, value, isPercent)); break;
		case 17: addStatus.iHp += (int)(sign * StatValue(baseStatus.iHp, value, isPercent)); break;
		case 18: addStatus.iAP += sign * StatValue(baseStatus.iAP, value, isPercent); break;
		default:
			if (etcOption != null)
			{
				double prev;
				etcOption.TryGetValue((EffectType)effectId, out prev);
				etcOption[(EffectType)effectId] = prev + value;
			}
			break;
		}
	}

	static double StatValue(double baseValue, double value, bool isPercent)
	{
		return isPercent ? baseValue * value * 0.0001 : value;
	}

	/// <summary>
	/// Level status of the mercenary's job, raised by the enchant step of its grade (rates in
	/// 0.01%).
	/// </summary>
	public static SCharStatus GetMercenaryStatus(int mercIndex, int level, int upCount)
	{
		MercenaryInfo info = tb_merc.GetMercenaryInfo(mercIndex);
		if (info == null)
			return new SCharStatus();

		SCharStatus status = tb_pc_level.GetPcStat((short)level, info.job) ?? new SCharStatus();
		if (upCount > 0)
		{
			MercUpgradeStatInfo up = tb_strengthen_merc.GetUpgradeValue(info.grade_current, (byte)upCount);
			if (up != null)
			{
				status.iAtk += (int)(status.iAtk * up.atkIncPer * 0.0001);
				status.iHp += (int)(status.iHp * up.hpIncPer * 0.0001);
				status.iAP += status.iAP * up.apIncPer * 0.0001;
				status.iCrt += (int)(status.iCrt * up.crtRateIncPer * 0.0001);
				status.iCrtFactor += (int)(status.iCrtFactor * up.crtFactorIncPer * 0.0001);
			}
		}
		return status;
	}

	/// <summary>
	/// Sum of what the worn items give: main value plus enchant (a weapon's attack and critical
	/// rates, and the shield of a one-hand sword; an armor's defence and its option).
	/// </summary>
	public static SCharStatus GetEquipStatus(SITEM[] items, SCharStatus baseStatus)
	{
		SCharStatus status = new SCharStatus();
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] == null || items[i].iItemIndex == 0)
				continue;

			ItemInfo info = ItemTable.GetItemInfo(items[i].iItemIndex);
			if (info == null)
				continue;

			int value = info.value1 + tb_strengthen_item.GetUpgradeValue(info, items[i].iUpCount);
			if (info.property1 == PropertyType.Weapon)
			{
				status.iAtk += value;
				status.iCrt += info.util1;
				status.iCrtFactor += info.util2;

				ItemInfo shield = (info.property2 == (int)WeaponType.ohs) ? ItemTable.GetItemInfo(info.property3) : null;
				if (shield != null)
					status.iDef += shield.value1 + tb_strengthen_item.GetUpgradeValue(shield, items[i].iUpCount);
			}
			else
			{
				status.iDef += value;
				if (info.util1 > 0)
					GetOptionStatus((short)info.util1, info.util2, baseStatus, ref status);
			}
		}
		return status;
	}

	/// <summary>
	/// Heal and dispel skills first, then buffs (a self buff before the others), attacks last.
	/// </summary>
	public static eSkillPriority GetPriority(SkillInfo info)
	{
		for (int i = 0; i < info.cSubSkill.Length; i++)
		{
			if (info.cSubSkill[i] == null)
				continue;
			if (info.cSubSkill[i].tType == EffectType.Heal_Value || info.cSubSkill[i].tType == EffectType.Heal_Percent)
				return eSkillPriority.eHeal;
			if (info.cSubSkill[i].tType == EffectType.Dispell_Debuff)
				return eSkillPriority.eDispell;
		}

		if (info.tTargetType == TargetType.Self)
			return eSkillPriority.eFirstBuff;
		if (info.tTargetType == TargetType.Party)
			return eSkillPriority.eBuff;
		return eSkillPriority.eEnd;
	}

	// Player skills: effect "skill_<index>_<weapon>" under the job's effect path, motion 1.
	public static void GetPlayerAttackInfo(PlayerConditionInfo info, byte job, int level, WeaponType weapon, out AttackSkillInfo attackInfo)
	{
		attackInfo = new AttackSkillInfo();
		attackInfo.nSkillIndex = info.nSkillIndex;
		attackInfo.byLevel = (byte)level;
		attackInfo.nAnimationNum = 1;
		attackInfo.strEffect = string.Format("skill_{0}_{1}", info.nSkillIndex, weapon);
	}

	public static string GetSkillToolTp(short skillIndex, byte level, out string title)
	{
		SkillToolTipInfo tip = MonoSingleton<TableManager>.Instance.GetSkillToolTipInfo(skillIndex);
		title = string.Format("{0} {1}", (tip == null) ? string.Empty : tip.strName, string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), level));

		SkillInfo skill = tb_skill.GetSkillInfo(skillIndex);
		if (tip == null || skill == null || level < 1)
			return string.Empty;

		// Values are in hundredths of a percent (15000 is 150%).
		return string.Format(tip.strNote, skill.nValue[Mathf.Min(level, skill.nValue.Length) - 1] / 100);
	}

	// Melee moves three tiles, ranged two, the ballista one; none (monsters that stay) never moves.
	public static int GetMaxMoveCount(WeaponType type)
	{
		switch (type)
		{
		case WeaponType.none: return 0;
		case WeaponType.ballista: return 1;
		case WeaponType.bow:
		case WeaponType.crossbow:
		case WeaponType.staff: return 2;
		}
		return 3;
	}

	/// <summary>
	/// 0 when the name fits; 1 when its length is outside MIN_NAME_LEN..maxLength; 2 when it holds
	/// anything but letters and digits.
	/// </summary>
	public static byte IsAvailable(int maxLength, string name)
	{
		if (string.IsNullOrEmpty(name) || name.Length < GameSetting.MIN_NAME_LEN || name.Length > maxLength)
			return 1;

		foreach (char c in name)
		{
			if (!char.IsLetterOrDigit(c))
				return 2;
		}
		return 0;
	}

	// How an alarm's item was gained: 1 made, 2 random draw, 3 chosen.
	public static string GetGainType(byte gainType)
	{
		switch (gainType)
		{
		case 1: return TextTranslation.GetText(T_ID.WORD_MISSION_GET_CREATE);
		case 2: return TextTranslation.GetText(T_ID.WORD_MISSION_GET_RANDOM);
		case 3: return TextTranslation.GetText(T_ID.WORD_MISSION_GET_SELECT);
		}
		return string.Empty;
	}

	// Time passed since a server time: days and hours, or hours and minutes within a day.
	public static string GetPassedTimeText(string time)
	{
		System.TimeSpan t;
		TimesUtility.TryGetTimeCheck(time, out t);
		return t.Days > 0 ? string.Format(TextTranslation.GetText(T_ID.WORD_DAY_HOUR), t.Days, t.Hours) : string.Format(TextTranslation.GetText(T_ID.MSG_HOUR_MIN), t.Hours, t.Minutes);
	}

	#region asset and sprite names
	public static string GetUserIconName(int job, int sex)
	{
		return string.Format("user_{0}_{1}", job, sex);
	}

	public static string GetJobIconName(WeaponType weapon, bool isBig = false, int roleType = byte.MaxValue)
	{
		string name = string.Format("icon_weapon_{0}{1}", weapon, isBig ? "_b" : string.Empty);
		return (roleType == byte.MaxValue) ? name : string.Format("{0}_{1}", name, roleType);
	}

	public static string GetJobIconName(int job, bool isBig = false)
	{
		return string.Format("icon_job_{0}{1}", job, isBig ? "_b" : string.Empty);
	}

	// The icon of the skill table row; the _dis variant when the skill is not in use.
	public static string GetSkillIconName(int skillIndex, bool isUse = true)
	{
		SkillInfo info = tb_skill.GetSkillInfo((short)skillIndex);
		return string.Format("skill_{0}{1}", (info != null) ? info.nIconID : skillIndex, isUse ? string.Empty : "_dis");
	}

	public static string GetOptionIconName(EffectType type)
	{
		return string.Format("icon_option_{0}", (int)type);
	}

	public static string GetBuffIconName(EffectType type)
	{
		return string.Format("icon_buff_{0}", (int)type);
	}

	// Same art as the mail rewards, by eRewardType.
	public static string GetRewardIconName_achieve(int rewardType)
	{
		switch ((eRewardType)rewardType)
		{
		case eRewardType.eGem: return "img_mail_sapphire";
		case eRewardType.eGold: return "img_mail_gold";
		case eRewardType.eMerc: return "img_mail_card";
		case eRewardType.eItem: return "img_mail_box";
		case eRewardType.ePotion: return "img_mail_potion";
		case eRewardType.eHeart: return "img_mail_heart";
		}
		return string.Empty;
	}

	public static string GetItemIconAddress(ItemInfo info)
	{
		return string.Format("itemicons/{0}/", info.property1.ToString().ToLower());
	}

	// Armor icons differ by sex, weapon icons do not.
	public static string GetItemIconName(ItemInfo info, byte sex)
	{
		return (info.property1 == PropertyType.Armor) ? string.Format("item_{0}_{1}", info.index, sex) : string.Format("item_{0}", info.index);
	}

	public static string GetItemIconName(int itemIndex, byte sex)
	{
		return GetItemIconName(ItemTable.GetItemInfo(itemIndex), sex);
	}

	// Sex 0 for the parts all sexes share (weapons, shields).
	public static string GetEquipModelName(ItemInfo info, int sex)
	{
		return string.Format("equip_{0}_{1}", info.index, sex);
	}

	public static string GetHairModelName(byte modelNum, byte sex)
	{
		return string.Format("hair_{0}_{1:00}", sex, modelNum);
	}

	public static string GetFaceModelName(byte sex)
	{
		return string.Format("face_{0}", sex);
	}

	public static string GetAnimationControllerName(WeaponType type, int sex)
	{
		return string.Format("ctrl_{0}_{1}", type, sex);
	}

	public static string GetBaseAttackEffectName(WeaponType type)
	{
		return string.Format("attack_{0}", type);
	}

	public static string GetSkillEffectPath(MainJobType job)
	{
		return string.Format("effect/skill/{0}/", job);
	}

	// Level names: "map_<main>_<sub>_<room>_<difficulty>" and "map_tower_<theme>_<room>".
	public static string GetRoomName(short mainThema, byte subThema, int room, int dayNight)
	{
		return string.Format("map_{0:00}_{1:00}_{2:00}_{3}", mainThema, subThema, room, dayNight);
	}

	public static string GetTowerName(short mainTheme, int room)
	{
		return string.Format("map_tower_{0:00}_{1:00}", mainTheme, room);
	}
	#endregion

	#region mercenary sorting
	/// <summary>
	/// Grid name of a mercenary: deck members first (the digit flips with the direction, since the
	/// grid reverses the order), the chosen value, the other values in enum order, then index and
	/// slot.
	/// </summary>
	public static string GetName_forSorting(SMERCENARY merc, bool isSortUp, eSortType_Merc sortType)
	{
		MercenaryInfo info = tb_merc.GetMercenaryInfo(merc.iMercIndex);
		StringBuilder sb = new StringBuilder();

		sb.Append((merc.iDeckBit > 0) == isSortUp ? 1 : 9);
		sb.AppendFormat("_{0:000}", GetSortValue(sortType, merc, info));
		for (eSortType_Merc type = eSortType_Merc.eGrade; type < eSortType_Merc.eEnd; ++type)
		{
			if (type != sortType)
				sb.AppendFormat("_{0:000}", GetSortValue(type, merc, info));
		}
		sb.AppendFormat("_{0:000000}_{1:000}", merc.iMercIndex, merc.iPosx);

		return sb.ToString();
	}

	static int GetSortValue(eSortType_Merc type, SMERCENARY merc, MercenaryInfo info)
	{
		switch (type)
		{
		case eSortType_Merc.eGrade: return (info != null) ? info.grade_current : 0;
		case eSortType_Merc.eRarity: return (info != null) ? (int)info.rarity : 0;
		case eSortType_Merc.eEnchant: return merc.iUpCount;
		case eSortType_Merc.eLevel: return merc.iLevel;
		case eSortType_Merc.eJob: return (info != null) ? (int)info.weaponType : 0;
		case eSortType_Merc.eGroup: return (info != null) ? info.groupLimitOff : 0;
		}
		return 0;
	}

	public static void UpdateSortUI(UILabel labelType, UILabel labelUpDown, bool isSortUp, eSortType_Merc sortType)
	{
		labelUpDown.text = TextTranslation.GetText(isSortUp ? T_ID.WORD_ASCENDING : T_ID.WORD_DESCENDING);

		T_ID textId = T_ID.WORD_NORMAL;
		switch (sortType)
		{
		case eSortType_Merc.eGrade: textId = T_ID.WORD_GRADE; break;
		case eSortType_Merc.eRarity: textId = T_ID.WORD_RARITY; break;
		case eSortType_Merc.eEnchant: textId = T_ID.WORD_ENCHANT; break;
		case eSortType_Merc.eLevel: textId = T_ID.WORD_LEVEL_NO_DOT; break;
		case eSortType_Merc.eJob: textId = T_ID.WORD_JOB; break;
		case eSortType_Merc.eGroup: textId = T_ID.WORD_TEAM; break;
		}
		labelType.text = TextTranslation.GetText(textId);
	}
	#endregion
}
