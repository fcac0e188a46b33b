using System.Collections.Generic;

/// <summary>
/// A unit's base attack: the skill it uses, at what level and with which effect.
/// </summary>
public class BaseAttackInfo
{
	public short	nBaseIndex;
	public byte		byLevel;
	public string	strEffect;
}

/// <summary>
/// One skill slot of a unit (index 0 or below is an empty slot).
/// </summary>
public class AttackSkillInfo
{
	public short	nSkillIndex;
	public byte		byLevel;
	public int		nAnimationNum;
	public string	strEffect;
}

/// <summary>
/// A mercenary's or monster's attacks. Rows: unit index, base skill, level, effect, then four
/// slots of skill, level, motion, effect.
/// </summary>
public class UnitConditionInfo
{
	public int					index;
	public BaseAttackInfo		cBaseInfo = new BaseAttackInfo();
	public AttackSkillInfo[]	cSkill = new AttackSkillInfo[4];

	// Refills dic from the rows of either condition table; a duplicate index keeps the first row.
	public static void Load(Dictionary<int, UnitConditionInfo> dic, string text)
	{
		dic.Clear();

		TableBase.ReadRows(text, r =>
		{
			UnitConditionInfo info = new UnitConditionInfo();
			info.index = r.Int();
			info.cBaseInfo.nBaseIndex = r.Short();
			info.cBaseInfo.byLevel = r.Byte();
			info.cBaseInfo.strEffect = r.Str();
			for (int i = 0; i < info.cSkill.Length; ++i)
			{
				AttackSkillInfo skill = new AttackSkillInfo();
				skill.nSkillIndex = r.Short();
				skill.byLevel = r.Byte();
				skill.nAnimationNum = r.Int();
				skill.strEffect = r.Str();
				info.cSkill[i] = skill;
			}
			TableBase.AddFirst(dic, info.index, info);
		});
	}
}

public class MercConditionTable : TableBase
{
	private Dictionary<int, UnitConditionInfo> _dic = new Dictionary<int, UnitConditionInfo>();

	public UnitConditionInfo GetMercConditionInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		UnitConditionInfo.Load(_dic, fileName);
	}
}

public class MonsterConditionTable : TableBase
{
	private static Dictionary<int, UnitConditionInfo> _dic = new Dictionary<int, UnitConditionInfo>();

	public static UnitConditionInfo GetMonsterConditionInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		UnitConditionInfo.Load(_dic, fileName);
	}
}
