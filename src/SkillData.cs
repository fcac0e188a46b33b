/*
 * Plain data carriers for skill attacks, applied effects and damage; the two structs can be reset
 * in place with Clear, while HaveSubActiveData fixes its values from the caster and the skill
 * table when it is constructed.
 */
using UnityEngine;

public struct SkillAttackData
{
    public int nMotionIndex;
    public string strEffectName;
    public SkillInfo cSkillInfo;
    public byte bySkillLevel;

    public void Clear()
    {
        nMotionIndex = 0;
        // Resets the level to 1 rather than 0, so a cleared struct reads as a level-one skill.
        bySkillLevel = 1;
        strEffectName = string.Empty;
        cSkillInfo = null;
    }
}

public class HaveSubActiveData
{
    public bool isPassive;
    public short nSkillIndex;    
    public EffectType tType;
    public BuffType tBuffType;
    public SkillType tSkillType;
    public int nAtk;
    public int nValue;
    public int nDurationTime;
    public UnitState scCaster;
    public HaveSubActiveData(UnitState caster, short skillIndex, EffectType type, BuffType buffType, int value, int duration, bool passive)
    {
        isPassive = passive;
        scCaster = caster;
        nSkillIndex = skillIndex;
        tType = type;
        tBuffType = buffType;
        // Copies the caster's attack at construction, so later changes to the caster's status do
        // not alter nAtk.
        nAtk = caster.TotalStatus.iAtk;
        nValue = value;
        // A duration of 0 becomes int.MaxValue: 0 gives 2147483647, while 5 stays 5.
        nDurationTime = duration == 0 ? int.MaxValue : duration;

        SkillInfo sInfo = tb_skill.GetSkillInfo(skillIndex);
        tSkillType = sInfo.tSkillType;
    }

}

public struct DamageParam
{
    public int nValue;
    public bool isCritical;
    public DamageType tType;
    public SkillInfo cSkillInfo;
    public int nSkillLevel;
    public AttackableUnit CounterUnit;
    public bool isDoubleCounter;

    public DamageParam(int value, bool critical, DamageType type, SkillInfo info, int skillLevel)
    {
        nValue = value;
        isCritical = critical;
        tType = type;
        cSkillInfo = info;
        nSkillLevel = skillLevel;
        // Gives the two fields that have no matching parameter the same defaults Clear uses, null
        // and false.
        CounterUnit = null;
        isDoubleCounter = false;
    }

    public void Clear()
    {
        nValue = 0;
        isCritical = false;
        tType = DamageType.eDamage;
        cSkillInfo = null;
        nSkillLevel = 0;
        CounterUnit = null;
        isDoubleCounter = false;
    }
}
