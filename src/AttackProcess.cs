/*
 * Resolves attack damage and timed status effects for battle units through a single shared
 * instance. CalcDamage rolls one attack's total and writes it, with a damage kind, into the
 * target's DamageInfo. DamageProcess then spends that total hit by hit across a combo. It also
 * rolls counters and handles HP loss, death, lifesteal, absorption and UI, and on the last hit it
 * rolls the skill's sub-skills. CheckSubSkill and ApplyPassive record effects in SubActiveList and
 * park losers in SaveSubActiveList; ProcessSubSkill ticks them at three timings, and
 * RemoveSubActiveData promotes the strongest parked entry. ActiveSubSkill routes each apply or
 * undo to a stat helper.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AttackProcess
{
    /// <summary>
    /// Rates in this class are in ten-thousandths, since the code multiplies them by 0.0001. So
    /// 1000 makes a block remove a tenth of the damage, before the target's iBlockFactor is added
    /// to it.
    /// </summary>
    private const int BLOCK_REDUCE_VALUE = 1000;    // 방어막 경감 수치 
    /// <summary>
    /// Base counter chance. The target's CounterAttack_Up option raises it and CounterAttack_Down
    /// lowers it, then it is capped at MAX_LIMIT_RATE before one roll against Random.Range(0,
    /// GameSetting.MAX_RATE).
    /// </summary>
    private const int COUNTER_ATTACK_RATE = 2000;   // 반격 기본 확률
    /// <summary>
    /// A counter scales the skill multiplier by (8000 + Factor_Up − Factor_Down) × 0.0001. With no
    /// options, a multiplier of 10000 becomes 8000, so the counter's base damage is 80% of a normal
    /// hit's.
    /// </summary>
    private const int COUNTER_ATTACK_DAMAGE = 8000; // 반격 데미지 배수
    /// <summary>
    /// Base chance for a successful counter to strike twice, adjusted by the target's
    /// Double_CounterAttack_Up and Down options. It only sets the target's isDoubleCounter flag.
    /// </summary>
    private const int COUNTER_ATTACK_DOUBLE = 500;  // 반격 시 2번 공격 시도값
    /// <summary>
    /// The static constructor creates the single instance before first use, and the private
    /// constructor stops other code from making more.
    /// </summary>
    static AttackProcess instance;

    AttackProcess()
    {
    }

    static AttackProcess()
    {
        instance = new AttackProcess();
    }

    /// <summary>
    /// Always returns the same object. The class has no other fields, so all state it changes lives
    /// on the UnitState arguments and the global managers.
    /// </summary>
    public static AttackProcess Instance
    {
        get
        {
            return instance;
        }
    }

    #region [공격 및 데미지 계산]
    /// <summary>
    /// 데미지를 계산한다
    /// </summary>
    /// <param name="skillDamage">데미지 배수</param>
    /// <param name="info">스킬정보</param>
    /// <param name="attacker">공격자</param>
    /// <param name="target">방어자</param>
    public void CalcDamage(int skillDamage, SkillInfo info, UnitState attacker, UnitState target)
    {
        // 버프, 회복 스킬은 데미지를 계산하지 않고 넘어감
        if (info.tSkillType == SkillType.None || info.tSkillType == SkillType.Passive)
            return;

        // 무적 상태인 경우 데미지 계산을 하지 않고 리턴
        if (target.CheckSubState(EffectType.Invincibility))
        {
            // An invincible target still gets nValue 1 rather than 0, because DamageProcess only
            // acts when nValue is above zero. Its invincible branch then plays the hurt motion
            // without touching HP.
            target.DamageInfo.nValue = 1;
            target.DamageInfo.tType = DamageType.eInvincible;
            return;
        }

        // 스킬계열에 대한 데미지 무효 상태이기 때문에 리턴
        if (
        (target.CheckSubState(EffectType.Immune_Physical) && info.tSkillType == SkillType.Physical) ||
        (target.CheckSubState(EffectType.Immune_Magic) && info.tSkillType == SkillType.Magic))
        {
            // Immunity only matches the skill's own family. A physical-immune target still takes
            // magic damage, and skills of any other type pass this check.
            target.DamageInfo.nValue = 1;
            target.DamageInfo.tType = DamageType.eImmune;
            return;
        }

        // 즉사스킬 디버프 처리..
        if (attacker.ThisUnitType == UnitType.Character && BattleManager.Instance.InstantKillRate > 0)
        {
            // Instant kill is rolled only for character attackers and only while the battle-wide
            // InstantKillRate is positive. On success the damage equals the target's current HP
            // and every later step is skipped, so block, defense and shields never reduce it.
            int nKill = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
            if (nKill < BattleManager.Instance.InstantKillRate)
            {
                target.DamageInfo.tType = DamageType.eInstanceKill;
                target.DamageInfo.nValue = target.HP;
                return;
            }
        }

        // 몬스터 스킬 배수만큼 계산
        double nMonsterSkillFactor = skillDamage;

        // 반격 일때 스킬 데미지 배율 보정
        if (attacker.DamageInfo.CounterUnit != null)
        {
            // A CounterUnit set on the attacker marks this attack as a counter. Example:
            // skillDamage 10000 with no counter options gives 10000 × 8000 × 0.0001 = 8000.
            nMonsterSkillFactor = (nMonsterSkillFactor * (COUNTER_ATTACK_DAMAGE + attacker.GetEffectOptionValue(EffectType.CounterAttack_Factor_Up) - attacker.GetEffectOptionValue(EffectType.CounterAttack_Factor_Down))) * 0.0001;        // 반격일 경우의 데미지 계수
        }
        // 기초 데미지 
        double dBaseDamage = (((double)attacker.TotalStatus.iAtk * nMonsterSkillFactor) * 0.0001);

        // 데미지 계산
        double nMax = dBaseDamage + ((dBaseDamage * (double)attacker.TotalStatus.iAtk_Max) * 0.0001);
        // Damage is rolled between a lower and an upper bound around the base. Example: iAtk 1000
        // with factor 10000 gives base 1000; iAtk_Max 1000 and iAtk_Min 500 then give bounds of
        // 1100 and 950.
        double nMin = dBaseDamage - ((dBaseDamage * (double)attacker.TotalStatus.iAtk_Min) * 0.0001);
        // Unity's float Random.Range includes both ends, so adding 1 lets the roll reach nMax + 1.
        // Bounds of 950 and 1100 become a roll from 950 to 1101.
        double nDamage = UnityEngine.Random.Range(System.Convert.ToSingle(nMin), System.Convert.ToSingle(nMax) + 1);

        // The attacker's own ignore-defense, double-damage and debuff-bonus options are the
        // starting values. The loop adds those carried by the skill stored in the target's
        // DamageInfo.
        int nIgnoreDef = attacker.GetEffectOptionValue(EffectType.Ignore_Defense);
        int nDoubleDamage = attacker.GetEffectOptionValue(EffectType.DoubleDamage);
        int nAddDamageDebuff = attacker.GetEffectOptionValue(EffectType.Add_Damage_Debuff_Target);
        // Exactly two sub-skill slots are read, at the stored skill level. nSkillLevel is 1-based,
        // so level 1 reads nValue[0]. The double-damage cap is applied again after each slot.
        for (int i = 0; i < 2; i++)
        {
            EffectType nType = target.DamageInfo.cSkillInfo.cSubSkill[i].tType;
            int nValue = target.DamageInfo.cSkillInfo.cSubSkill[i].nValue[target.DamageInfo.nSkillLevel - 1];
            if (nType == EffectType.Ignore_Defense)
            {
                nIgnoreDef += nValue;
            }
            if (nType == EffectType.DoubleDamage)
            {
                nDoubleDamage += nValue;
            }
            if (nDoubleDamage > GameSetting.MAX_LIMIT_RATE)
            {
                nDoubleDamage = GameSetting.MAX_LIMIT_RATE;
            }
            if (nType == EffectType.Add_Damage_Debuff_Target)
            {
                nAddDamageDebuff += nValue;
            }
        }

        // 1. 막기 처리
        int nTemp2 = target.TotalStatus.iBlock;
        // Block chance is capped at MAX_LIMIT_RATE before the PvP doubling. In PvP and friend
        // battles the effective chance can therefore reach twice the cap.
        if (nTemp2 > GameSetting.MAX_LIMIT_RATE)
        {
            nTemp2 = GameSetting.MAX_LIMIT_RATE;
        }

        if (TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
        {
            nTemp2 *= 2; // PVP의 경우 2배
        }
        // A hit is blocked when the roll falls below the chance, so a chance of 0 or less never
        // blocks.
        int nTemp = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
        if (nTemp < nTemp2)
        {
            // A block removes (1000 + iBlockFactor) ten-thousandths of the rolled damage, doubled
            // in PvP, and always at least 1 point. Example: 1000 damage with iBlockFactor 500
            // removes 150, or 300 in PvP.
            int nReducePercent = (BLOCK_REDUCE_VALUE + target.TotalStatus.iBlockFactor);
            if (TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
            {
                nReducePercent *= 2; // PVP의 경우 2배
            }
            double dReduce = (((double)nDamage * (nReducePercent * 0.0001)));
            if (dReduce < 1)
            {
                dReduce = 1;
            }
            nDamage -= dReduce;
            // Each later special outcome (ignore defense, double damage, shield) overwrites tType,
            // so the last one that happens decides the damage kind shown. A critical is tracked
            // separately in isCritical and does not overwrite it.
            target.DamageInfo.tType = DamageType.eBlock;
        }

        // 2. 방어력 처리
        double nTarget_Def = target.TotalStatus.iDef;

        if (nIgnoreDef > 0)
        {
            // Ignore-defense cuts defense by a share: 2000 against 1000 defense leaves 800. Any
            // positive value marks the hit eIgnoreDefence, even when the target's defense is
            // already 0.
            nTarget_Def -= (double)(nTarget_Def * nIgnoreDef * 0.0001);
            target.DamageInfo.tType = DamageType.eIgnoreDefence;
        }
        // Defense scales damage linearly against 3500: 800 defense keeps 1 − 800/3500 ≈ 77% of the
        // damage. Defense of 3500 or more makes this factor zero or negative.
        nDamage *= 1 - (nTarget_Def / 3500f);

        //3. 더블데미지
        int nDoubleDamageProbability = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
        // The double-damage chance was already capped in the loop above. Unlike the block chance,
        // it is not doubled in PvP.
        if (nDoubleDamageProbability < nDoubleDamage)
        {
            // 2배 공격 
            nDamage = (double)(nDamage * 2);
            target.DamageInfo.tType = DamageType.eDoubleDamage;
        }

        // 4. 크리티컬 처리
        int nCriPercent = attacker.TotalStatus.iCrt;
        // Crit chance is capped like block. iCrtFactor is a full multiplier in ten-thousandths,
        // not a bonus: 15000 turns 800 damage into 1200, and a value below 10000 would lower the
        // hit.
        if (nCriPercent > GameSetting.MAX_LIMIT_RATE)
        {
            nCriPercent = GameSetting.MAX_LIMIT_RATE;
        }
        nTemp = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
        if (nTemp < nCriPercent)
        {
            nDamage = (double)((nDamage * attacker.TotalStatus.iCrtFactor) * 0.0001);
            target.DamageInfo.isCritical = true;
        }

        // 5. 데미지 감소 처리
        int nDecDamage = target.GetEffectOptionValue(EffectType.AllDamage_Dec);
        // The all-damage options take priority over the type-specific ones. Damage_Dec or
        // MDamage_Dec is read only when AllDamage_Dec is 0, and the increase side works the same
        // way. Skills that are neither physical nor magic only get the all-damage values.
        int nIncDamage = target.GetEffectOptionValue(EffectType.AllDamage_Inc);
        if (nDecDamage == 0)
        {
            if (info.tSkillType == SkillType.Physical)
            {
                nDecDamage = target.GetEffectOptionValue(EffectType.Damage_Dec);
            }
            else if (info.tSkillType == SkillType.Magic)
            {
                nDecDamage = target.GetEffectOptionValue(EffectType.MDamage_Dec);
            }
        }
        if (nIncDamage == 0)
        {
            if (info.tSkillType == SkillType.Physical)
            {
                nIncDamage = target.GetEffectOptionValue(EffectType.Damage_Inc);
            }
            else if (info.tSkillType == SkillType.Magic)
            {
                nIncDamage = target.GetEffectOptionValue(EffectType.MDamage_Inc);
            }
        }

        // Only the reduction is capped, at MAX_DMG_REDUCE. The increase and reduction are then
        // applied as one net share. Example: inc 1000 and dec 3000 on 1000 damage gives 1000 +
        // 1000 × −0.2 = 800.
        if (nDecDamage > GameSetting.MAX_DMG_REDUCE)
        {
            nDecDamage = GameSetting.MAX_DMG_REDUCE;
        }
        nDamage += (double)(nDamage * ((nIncDamage - nDecDamage) * 0.0001));

        // 5. 추가 데미지
        nDamage += (double)(nDamage * (nAddDamageDebuff * 0.0001));

        // 6. 흡수막
        int nShield = target.GetEffectOptionValue(EffectType.Shield);
        // The shield removes a share of the damage after all bonuses. Any positive shield marks
        // the hit eSheild, replacing block, double damage or ignore-defense as the kind shown.
        nDamage -= (double)(nDamage * (nShield * 0.0001));
        if (nShield > 0)
        {
            target.DamageInfo.tType = DamageType.eSheild;
        }

        // Any hit that reaches this point deals at least 1 damage.
        if (nDamage <= 0)
        {
            nDamage = 1;
        }

        // Convert.ToInt32 rounds to the nearest integer, with ties going to the even number, so
        // 2.5 becomes 2. A value outside the int range throws OverflowException. DamageProcess
        // later splits this total across the combo hits.
        target.DamageInfo.nValue = Convert.ToInt32(nDamage);
    }
    #endregion

    /// <summary>
    /// 연속공격, 타격 마다 체크합니다(연출보호 상관없이 실행함)
    /// </summary>
    /// <param name="attacker">공격자</param>
    /// <param name="target">방어자</param>
    /// <param name="TotalCombo">연속 콤보 전체 수</param>
    /// <param name="currCombo">현재 연속 콤보수</param>
    /// <param name="actionType">발동 타입</param>
    public void DamageProcess(UnitState attacker, UnitState target, int TotalCombo, int currCombo, ActionStateType actionType)
    {
        // A dead target takes no further hits, counters or sub-skills, and triggers no PvP HP
        // check.
        if (target.IsDeath)
            return;

        // Buff actions, and hits whose stored damage is 0, skip the damage block but still reach
        // the sub-skill and PvP steps below. For None or Passive skills CalcDamage returns without
        // writing nValue, so whatever value was there before stays.
        if (actionType != ActionStateType.Buff && target.DamageInfo.nValue > 0)
        {
            // 반격 체크
            if (attacker.DamageInfo.CounterUnit == null &&
                TurnProcess.Instance.MainTarget == target &&
                TotalCombo == (currCombo + 1) &&
                target.IsCounterAttack())
            {
                // A counter is only rolled on the last hit of a combo, against the main target,
                // when the target can counter. An attacker that already has a CounterUnit set
                // cannot provoke one. The chance is 2000 adjusted by the target's options, capped,
                // then rolled once.
                int nTemp = COUNTER_ATTACK_RATE + target.GetEffectOptionValue(EffectType.CounterAttack_Up) - target.GetEffectOptionValue(EffectType.CounterAttack_Down);
                if (nTemp > GameSetting.MAX_LIMIT_RATE)
                {
                    nTemp = GameSetting.MAX_LIMIT_RATE;
                }
                int nRandom = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
                if (nRandom < nTemp)
                {
                    // 반격 대상자를 세팅한다
                    SkillInfo info = tb_skill.GetSkillInfo(target.cBaseAttack.nBaseIndex);
                    // TileManager picks the unit to strike back at, using the target's base attack
                    // skill. A null result means no counter happens, and the double-counter roll
                    // is skipped.
                    target.DamageInfo.CounterUnit = TileManager.Instance.CheckCounterAttack(target, attacker, info);

                    if (target.DamageInfo.CounterUnit != null)
                    {
                        // 반격이 걸린 상태이면 반격을 2번 할 수 있다
                        nTemp = COUNTER_ATTACK_DOUBLE + target.GetEffectOptionValue(EffectType.Double_CounterAttack_Up) - target.GetEffectOptionValue(EffectType.Double_CounterAttack_Down);
                        if (nTemp > GameSetting.MAX_LIMIT_RATE)
                        {
                            nTemp = GameSetting.MAX_LIMIT_RATE;
                        }
                        // isDoubleCounter is written on both outcomes, so a flag left over from an
                        // earlier counter does not carry into this one.
                        nRandom = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
                        if (nRandom < nTemp)
                        {
                            target.DamageInfo.isDoubleCounter = true;
                        }
                        else
                        {
                            target.DamageInfo.isDoubleCounter = false;
                        }
                    }
                }
            }

            // SetCry is sent to non-monsters through Unity's SendMessage. DontRequireReceiver
            // means nothing fails when no component handles it.
            if (target.ThisUnitType != UnitType.Monster)
                target.SendMessage("SetCry", SendMessageOptions.DontRequireReceiver);

            // 무적, 데미지 무효인 경우
            if (target.DamageInfo.tType == DamageType.eInvincible || target.DamageInfo.tType == DamageType.eImmune)
            {
                // The invincible and immune path only turns the target, plays the hurt motion and
                // sound, and shows a 0-damage state. HP, lifesteal and absorption are left alone.
                if (attacker != null)
                    target.transform.LookAt(attacker.transform);

                // 데미지 당하는 모션
                target.SetAnimDamage();
                if (target.ThisUnitType != UnitType.Monster)
                {
                    // 크리 소리로 변경
                    if (target.Sex == 1)
                        AudioManager.Instance.Play("Snd_char_m_0_cridamage", true);
                    else if (target.Sex == 2)
                        AudioManager.Instance.Play("Snd_char_f_0_cridamage", true);
                }

                // 무적
                target.UIPlayData.SetDamageState(0, target.DamageInfo.tType, false);
            }
            else
            {
                // 나누어 떨어지지 않는 경우 마지막 타격에 비율로 처리
                int nMascDamage = Convert.ToInt32(target.DamageInfo.nValue / TotalCombo);
                // Damage is split evenly over the combo, and the remainder goes on the last hit.
                // Example: 100 over 3 hits gives 33, 33 and 34, which add back to 100.
                if (TotalCombo == (currCombo + 1))
                    nMascDamage += Convert.ToInt32(target.DamageInfo.nValue % TotalCombo);

                // 흡혈 계산
                if (attacker != null)
                {
                    // Lifesteal adds the attacker's Vampire option to the first Vampire slot of
                    // the skill. It heals the attacker by that share of this hit's damage,
                    // measured before the 1-damage floor below.
                    int nVampire = attacker.GetEffectOptionValue(EffectType.Vampire);
                    for (int i = 0; i < 2; i++)
                    {
                        if (target.DamageInfo.cSkillInfo.cSubSkill[i].tType == EffectType.Vampire)
                        {
                            nVampire += target.DamageInfo.cSkillInfo.cSubSkill[i].nValue[target.DamageInfo.nSkillLevel - 1];
                            break;
                        }
                    }

                    if (nVampire > 0)
                        Vampire_Damage_Type(attacker, nMascDamage, nVampire);
                }

                // 흡수 처리
                if (target.DamageInfo.tType != DamageType.eInstanceKill)
                {
                    // Absorption heals the target by a share of the incoming hit, while the target
                    // still takes the full hit. Instant kills are excluded, so the kill amount is
                    // never partly healed back. Example: 500 damage with 2000 absorption heals
                    // 100.
                    int nAbsorption = target.GetEffectOptionValue(EffectType.Absorption);
                    if (nAbsorption > 0)
                    {
                        int nHeal = (int)((nMascDamage * nAbsorption) * 0.0001);
                        target.AddHP(nHeal);
                        target.UIPlayData.SetHeal(nHeal, DamageType.eAbsorption);
                    }
                }

                // 데미지 처리
                if (nMascDamage < 1)
                    nMascDamage = 1;

                // HP can go below 0 here. Death is only declared on the last combo hit, so an
                // earlier hit that empties HP only sets the bar to 0.
                target.HP -= nMascDamage;

                if ((TotalCombo == currCombo + 1) && (target.HP <= 0))
                {
                    // Pending counter state is cleared before UnitDeath, so a target dying on this
                    // hit does not strike back.
                    target.DamageInfo.CounterUnit = null;
                    target.DamageInfo.isDoubleCounter = false;
                    BattleManager.Instance.UnitDeath(target);
                }

                // 공격자 방향
                if (attacker != null)
                    target.transform.LookAt(attacker.transform);

                // 데미지 당하는 모션
                target.SetAnimDamage();
                if (target.ThisUnitType != UnitType.Monster)
                {
                    // 크리 소리로 변경
                    if (target.Sex == 1)
                        AudioManager.Instance.Play("Snd_char_m_0_cridamage", true);
                    else if (target.Sex == 2)
                        AudioManager.Instance.Play("Snd_char_f_0_cridamage", true);
                }

                // HP 바 갱신
                if (target.HP <= 0)
                {
                    target.UIPlayData.SetHP(0);
                }
                else
                {
                    // The HP bar takes the fraction of TotalStatus.iHp that remains: 350 of 1000
                    // gives 0.35.
                    float fRate = (float)target.HP / (float)target.TotalStatus.iHp;
                    target.UIPlayData.SetHP(fRate);
                }

                // 데미지 형태
                if (TotalCombo == (currCombo + 1))
                {
                    // Only the last hit shows the damage kind and the critical flag, and a
                    // single-hit attack also takes this branch. Instant kills always show without
                    // the critical flag.
                    if (target.DamageInfo.tType == DamageType.eSheild)
                    {
                        target.UIPlayData.SetDamageState(nMascDamage, DamageType.eSheild, target.DamageInfo.isCritical);
                    }
                    else if (target.DamageInfo.tType == DamageType.eBlock)
                    {
                        target.UIPlayData.SetDamageState(nMascDamage, DamageType.eBlock, target.DamageInfo.isCritical);
                    }
                    else if (target.DamageInfo.tType == DamageType.eDoubleDamage)
                    {
                        target.UIPlayData.SetDamageState(nMascDamage, DamageType.eDoubleDamage, target.DamageInfo.isCritical);
                    }
                    else if (target.DamageInfo.tType == DamageType.eIgnoreDefence)
                    {
                        target.UIPlayData.SetDamageState(nMascDamage, DamageType.eIgnoreDefence, target.DamageInfo.isCritical);
                    }
                    else if (target.DamageInfo.tType == DamageType.eInstanceKill)
                    {
                        target.UIPlayData.SetDamageState(nMascDamage, DamageType.eInstanceKill, false);
                    }
                    else
                    {
                        target.UIPlayData.SetDamage(nMascDamage, target.DamageInfo.isCritical);
                    }
                }
                else if (TotalCombo > 1)
                {
                    // Middle hits of a multi-hit combo show plain numbers without the critical
                    // mark.
                    target.UIPlayData.SetDamage(nMascDamage, false);
                }
            }
        }

        // 서브 스킬 처리
        if (TotalCombo == (currCombo + 1) && target.HP > 0)
        {
            // 효과 
            int nSubSkillRate = UnityEngine.Random.Range(0, GameSetting.MAX_RATE);
            // Sub-skills are rolled once per attack, on the last hit, and only if the target
            // survived. One roll against the skill's nSubSkillRate decides both slots together,
            // and slots of type None are skipped.
            if (nSubSkillRate < target.DamageInfo.cSkillInfo.nSubSkillRate)
            {
                int nLevel = target.DamageInfo.nSkillLevel;
                for (int i = 0; i < 2; i++)
                {
                    SubSkillData data = target.DamageInfo.cSkillInfo.cSubSkill[i];
                    if (data.tType != EffectType.None)
                        CheckSubSkill(target, attacker, target.DamageInfo.cSkillInfo.nIndex, data.tType, data.nValue[nLevel - 1], data.nDuration);
                }
            }

            // Counter state is cleared once the target can no longer counter. Otherwise it stays
            // set so the counter can take place.
            if (!target.IsCounterAttack())
            {
                // 처리 완료
                target.DamageInfo.CounterUnit = null;
                target.DamageInfo.isDoubleCounter = false;
            }
        }

        // PVP 로 생존 유닛을 확인한다.
        if (TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
        {
            // In PvP and friend battles, the PvP panel rechecks HP after every hit that gets this
            // far, not only after lethal ones.
            if (UIManager.Instance.GetPanelActive(G_ID.BATTLE_PVP_MAIN))
                UIManager.Instance.GetPanel(G_ID.BATTLE_PVP_MAIN).SendMessage("CheckHP", SendMessageOptions.DontRequireReceiver);
        }
    }

    #region [서브스킬 적용 파트]
    /// <summary>
    /// 상태 이상 공격인 경우
    /// </summary>
    public void CheckSubSkill(UnitState target, UnitState caster, short skillIndex, EffectType type, int value, int duration)
    {
        // Effect types missing from the sub-skill table are ignored, and so are types the target
        // is immune to.
        SubSkillInfo subInfo = MonoSingleton<TableManager>.Instance.GetSubSkillInfo(type);
        if (subInfo == null)
        {
            return;
        }

        if (IsImmuneSubSkill(target, subInfo, type))
            return;

        // 지속시간이 0인 경우는 즉발성 버프이다(지속 없음)
        bool applyBuff = duration <= 0;
        if (duration > 0)
        {
            HaveSubActiveData data = null;
            // SubActiveList is keyed by type, so it holds at most one entry per type. A new timed
            // effect must either replace the existing entry or be dropped.
            if (target.SubActiveList.TryGetValue(type, out data))
            {
                // 패시브인 경우에는 저장하지 않는다
                if (data.isPassive)
                {
                    // 기존 패시브 버프가 존재하는 경우 수치 비교
                    if (data.nValue < value || (data.nValue == value && data.nAtk < caster.TotalStatus.iAtk))
                    {
                        //수치가 높거나 동일하지만 공격력이 높다면
                        applyBuff = true;
                        // A timed effect beats a stored passive only with a higher value, or with
                        // the same value from a caster with more attack. The passive is undone and
                        // parked in SaveSubActiveList, so RemoveSubActiveData can bring it back
                        // when the timed effect ends. A weaker timed effect is dropped, not
                        // parked.
                        ActiveSubSkill(target, type, SkillType.None, data.nAtk, data.nValue, false);
                        target.SubActiveList.Remove(type);
                        target.SaveSubActiveList.Add(data);
                    }
                }
                else
                {
                    // 기존 버프가 있는 상태이기 때문에 중첩되지 않는다
                    //버프를 해제후 새로운 버프 적용
                    applyBuff = true;
                    // A non-passive buff of the same type is always replaced, even by a weaker
                    // one. It is undone first, so its stat change is not applied twice. An
                    // instant-kill entry is not undone, because its undo ends the unit.
                    if (type != EffectType.InstantKill_Turn)
                        ActiveSubSkill(target, type, SkillType.None, data.nAtk, data.nValue, false);
                    target.SubActiveList.Remove(type);
                }
            }
            else
            {
                applyBuff = true;
            }

            // 해제시에 어떻게 처리되는가 하는 정보도 넘겨준다
            if (applyBuff)
            {
                // The entry is built from the caster, skill, value and duration. Its nAtk, nValue
                // and tSkillType are what ProcessSubSkill and dispels later pass back to
                // ActiveSubSkill to undo it. isPassive false marks it as replaceable by any later
                // timed effect.
                HaveSubActiveData saveData = new HaveSubActiveData(caster, skillIndex, type, subInfo.tBuffType, value, duration, false);
                target.SubActiveList.Add(type, saveData);

                // 이펙트가 존재한다면
                if (subInfo.strEffectName != "-" && !target.SubEffectList.ContainsKey(type))
                {
                    // An effect name of "-" means the effect has no visual. Only one visual per
                    // type is kept, so a replacing effect keeps the existing object. The anchor
                    // depends on tPos, and a position not listed here leaves objPos null.
                    GameObject objPos = null;
                    if (subInfo.tPos == EffectPosition.Weapon)
                    {
                        objPos = target.scEffectDummy.DmWeapon;
                    }
                    else if (subInfo.tPos == EffectPosition.Center)
                    {
                        objPos = target.scEffectDummy.DmCenter;
                    }
                    else if (subInfo.tPos == EffectPosition.Top || subInfo.tPos == EffectPosition.Top_NonScale)
                    {
                        objPos = target.scEffectDummy.DmTop;
                    }
                    else if (subInfo.tPos == EffectPosition.Bottom)
                    {
                        objPos = target.gameObject;
                    }
                    else if (subInfo.tPos == EffectPosition.UICenter ||
                        subInfo.tPos == EffectPosition.UITop ||
                        subInfo.tPos == EffectPosition.UITop_NonScale)
                    {
                        objPos = target.UIPlayData.uiName.UIPanel.gameObject;
                    }

                    // Visuals scale with the unit's TileSize, except at the NonScale positions,
                    // which always use size 1.
                    int nSize = (int)target.TileSize;
                    if (subInfo.tPos == EffectPosition.Top_NonScale || subInfo.tPos == EffectPosition.UITop_NonScale)
                    {
                        nSize = 1;
                    }

                    GameObject subEffect = MonoSingleton<ResourceManager>.Instance.GetResource_Effect("effect/subskill/", subInfo.strEffectName, objPos, nSize);
                    target.UIPlayData.uiName.tEffectPos = subInfo.tPos;
                    // Bottom visuals are raised 0.05 along the up axis. Top and UI visuals are
                    // also stored as the name plate's goSubEffect, which keeps only the most
                    // recent one.
                    if (subInfo.tPos == EffectPosition.Bottom)
                    {
                        subEffect.transform.localPosition = subEffect.transform.localPosition + Vector3.up * 0.05f;
                    }
                    else if (subInfo.tPos == EffectPosition.Top ||
                        subInfo.tPos == EffectPosition.Top_NonScale ||
                        subInfo.tPos == EffectPosition.UICenter ||
                        subInfo.tPos == EffectPosition.UITop ||
                        subInfo.tPos == EffectPosition.UITop_NonScale)
                    {
                        target.UIPlayData.uiName.goSubEffect = subEffect;
                    }
                    target.SubEffectList.Add(type, subEffect);
                }

                // Buff icons are refreshed only when a timed entry was recorded.
                target.UIPlayData.UpdateBuffIcons(target);
            }
        }

        // This runs for instant sub-skills and for timed ones that were recorded, so a kept
        // passive is not stacked.
        SkillInfo skillInfo = tb_skill.GetSkillInfo(skillIndex);
        // bOverlap is false, so the stat helpers really change TotalStatus. The caster's current
        // attack is what percent heals and damage-over-time scale from.
        if (applyBuff)
            ActiveSubSkill(target, type, skillInfo.tSkillType, caster.TotalStatus.iAtk, value, true, false, false);

        // 먼저 실행되어야 한다...
        if (type != EffectType.Heal_Percent && type != EffectType.Heal_Value && type != EffectType.Vampire)
        {
            // The center state popup is shown for every type except heals and lifesteal, whether
            // or not applyBuff was set.
            target.UIPlayData.SetStateAtCenter(type);
        }
    }

    /// <summary>
    /// 지속시간을 갖지 않는 일괄 적용형 서브스킬
    /// </summary>
    public void ApplyPassive(UnitState target, UnitState caster, short skillIndex, EffectType type, int value, int duration)
    {
        // Unlike CheckSubSkill, this skips immunity checks and ignores duration when deciding what
        // to store. The entry is always marked passive. A new passive beats the current entry,
        // passive or timed, with a higher value, or with the same value from a caster with more
        // attack. A losing new passive is parked in SaveSubActiveList rather than dropped.
        SubSkillInfo subInfo = MonoSingleton<TableManager>.Instance.GetSubSkillInfo(type);
        if (subInfo == null)
        {
            return;
        }

        HaveSubActiveData data = null;
        HaveSubActiveData saveData = new HaveSubActiveData(caster, skillIndex, type, subInfo.tBuffType, value, duration, true);

        bool applyBuff = false;
        if (target.SubActiveList.TryGetValue(type, out data))
        {
            // 기존 패시브 버프가 존재하는 경우 수치 비교
            if (data.isPassive)
            {
                if (data.nValue < value || (data.nValue == value && data.nAtk < caster.TotalStatus.iAtk))
                {
                    //수치가 높거나 동일하지만 공격력이 높다면
                    ActiveSubSkill(target, type, SkillType.None, data.nAtk, data.nValue, false);
                    // A displaced passive is parked so it can come back when the winner is
                    // removed. A displaced timed entry in the branch below is discarded instead.
                    target.SaveSubActiveList.Add(data);
                    target.SubActiveList.Remove(type);
                    applyBuff = true;
                    target.SubActiveList.Add(type, saveData);
                }
                else
                {
                    // 현재 버프가 새로 들어온 버프보다 수치가 높기 때문에 저장만 한다
                    target.SaveSubActiveList.Add(saveData);
                }
            }
            else
            {
                //수치가 높거나 동일하지만 공격력이 높다면
                if (data.nValue < value || (data.nValue == value && data.nAtk < caster.TotalStatus.iAtk))
                {
                    ActiveSubSkill(target, type, SkillType.None, data.nAtk, data.nValue, false);
                    target.SubActiveList.Remove(type);
                    applyBuff = true;
                    target.SubActiveList.Add(type, saveData);
                }
                else
                {
                    // 현재 버프가 새로 들어온 버프보다 수치가 높기 때문에 저장만 한다
                    target.SaveSubActiveList.Add(saveData);
                }
            }
        }
        else
        {
            applyBuff = true;
            target.SubActiveList.Add(type, saveData);
        }

        // The visual is attached even when the new passive lost and was only parked, as long as no
        // visual of this type exists yet.
        if (subInfo.strEffectName != "-" && !target.SubEffectList.ContainsKey(type))
        {
            GameObject objPos = null;
            if (subInfo.tPos == EffectPosition.Weapon)
            {
                objPos = target.scEffectDummy.DmWeapon;
            }
            else if (subInfo.tPos == EffectPosition.Center)
            {
                objPos = target.scEffectDummy.DmCenter;
            }
            else if (subInfo.tPos == EffectPosition.Top || subInfo.tPos == EffectPosition.Top_NonScale)
            {
                objPos = target.scEffectDummy.DmTop;
            }
            else if (subInfo.tPos == EffectPosition.Bottom)
            {
                objPos = target.gameObject;
            }
            else if (subInfo.tPos == EffectPosition.UICenter ||
                subInfo.tPos == EffectPosition.UITop ||
                subInfo.tPos == EffectPosition.UITop_NonScale)
            {
                objPos = target.UIPlayData.uiName.UIPanel.gameObject;
            }

            int nSize = (int)target.TileSize;
            if (subInfo.tPos == EffectPosition.Top_NonScale || subInfo.tPos == EffectPosition.UITop_NonScale)
            {
                nSize = 1;
            }

            GameObject subEffect = MonoSingleton<ResourceManager>.Instance.GetResource_Effect("effect/subskill/", subInfo.strEffectName, objPos, nSize);
            target.UIPlayData.uiName.tEffectPos = subInfo.tPos;
            if (subInfo.tPos == EffectPosition.Bottom)
            {
                subEffect.transform.localPosition = subEffect.transform.localPosition + Vector3.up * 0.05f;
            }
            else if (subInfo.tPos == EffectPosition.Top ||
                subInfo.tPos == EffectPosition.Top_NonScale ||
                subInfo.tPos == EffectPosition.UICenter ||
                subInfo.tPos == EffectPosition.UITop ||
                subInfo.tPos == EffectPosition.UITop_NonScale)
            {
                target.UIPlayData.uiName.goSubEffect = subEffect;
            }
            target.SubEffectList.Add(type, subEffect);
        }

        // Stats, icons and the center popup change only when the new passive became the active
        // entry.
        if (applyBuff)
        {
            target.UIPlayData.UpdateBuffIcons(target);
            SkillInfo skillInfo = tb_skill.GetSkillInfo(skillIndex);
            ActiveSubSkill(target, type, skillInfo.tSkillType, caster.TotalStatus.iAtk, value, true, false, false);

            // 먼저 실행되어야 한다...
            if (type != EffectType.Heal_Percent && type != EffectType.Heal_Value && type != EffectType.Vampire)
            {
                target.UIPlayData.SetStateAtCenter(type);
            }
        }
    }

    // 행동 불가 계열은 턴 시작시에 해제한다
    private bool IsLateRemoveEffect(EffectType type)
    {
        // These action-blocking types expire at turn start (timing 0) instead of turn end. They
        // are not re-run each turn like the other entries.
        switch (type)
        {
            case EffectType.Scare:
            case EffectType.Silence:
            case EffectType.Not_Move:
            case EffectType.Sleep:
            case EffectType.Petrification:
            case EffectType.Freezing:
            case EffectType.Sturn:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 버프 쿨타임 차감 및 해당 버프가 끝났는지 확인
    /// </summary>
    public void ProcessSubSkill(UnitState unit, byte timingType)
    {
        // Expired types are collected first and removed after the loop, because a Dictionary
        // cannot be changed while its Values are being enumerated.
        List<EffectType> removeList = new List<EffectType>();
        // 보유하고 있는 버프의 종류에 따른 타이밍 처리
        foreach (HaveSubActiveData data in unit.SubActiveList.Values)
        {
            // 0 턴 시작시, 1 유닛 행동시, 2 턴 종료시
            if (timingType == 0)
            {
                // At timing 0, action-blocking entries that have run out are undone. Every other
                // entry is re-run with bInstant and bOverlap true. The stat helpers skip that call
                // because the stat is already applied, but damage-over-time and instant-kill
                // entries tick, and heal and dispel entries repeat.
                if (IsLateRemoveEffect(data.tType))
                {
                    // 지속시간이 다 된 경우에는 리스트에 추가
                    if (data.nDurationTime <= 0)
                    {
                        ActiveSubSkill(unit, data.tType, data.tSkillType, data.nAtk, data.nValue, false);
                        removeList.Add(data.tType);
                    }
                }
                else
                {
                    ActiveSubSkill(unit, data.tType, data.tSkillType, data.nAtk, data.nValue, true, true, true);
                }
            }
            else if (timingType == 1)
            {
                // Timing 1 takes one action off every entry, active or parked. An entry with
                // int.MaxValue never runs down.
                if (data.nDurationTime != int.MaxValue)
                    data.nDurationTime--;
            }
            else if (timingType == 2 && !IsLateRemoveEffect(data.tType))
            {
                // 지속시간이 다 된 경우에는 리스트에 추가
                if (data.nDurationTime <= 0)
                {
                    // Timing 2 removes expired entries other than the action-blocking types,
                    // undoing each effect first.
                    ActiveSubSkill(unit, data.tType, data.tSkillType, data.nAtk, data.nValue, false);
                    removeList.Add(data.tType);
                }
            }
        }

        // 겹침 버프 
        for (int i = 0; i < unit.SaveSubActiveList.Count; i++)
        {
            // Parked entries only tick and expire here and are never applied. Removing by index
            // steps i back so the next entry is not skipped.
            HaveSubActiveData data = unit.SaveSubActiveList[i];
            if (timingType == 1)
            {
                if (data.nDurationTime != int.MaxValue)
                    data.nDurationTime--;
            }
            else if (timingType == 2)
            {
                // 지속시간이 다 된 경우에는 리스트에 추가
                if (data.nDurationTime <= 0)
                {
                    unit.SaveSubActiveList.RemoveAt(i);
                    i--;
                }
            }
        }

        // 지속시간 차감, 지속턴이 다 되서 해제 대상이 된 데이터 모두 해제 처리
        RemoveSubActiveData(unit, removeList);

        // The PvP HP check runs only at turn start and turn end, the timings at which
        // damage-over-time ticks can change HP.
        if (TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
        {
            if (timingType != 1 && UIManager.Instance.GetPanelActive(G_ID.BATTLE_PVP_MAIN))
                UIManager.Instance.GetPanel(G_ID.BATTLE_PVP_MAIN).SendMessage("CheckHP", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Each removed type is replaced by the strongest parked entry of that type: higher value
    /// first, then higher caster attack, with the earliest winning ties. That entry is applied.
    /// Only when nothing is waiting is the type's visual destroyed, so a promoted entry keeps the
    /// old visual. This method only swaps entries, so ProcessSubSkill and Dispell_Type undo the
    /// removed effect before calling it.
    /// </summary>
    public void RemoveSubActiveData(UnitState unit, List<EffectType> removeList)
    {
        for (int i = 0; i < removeList.Count; i++)
        {
            unit.SubActiveList.Remove(removeList[i]);
            // 지속시간 다 된 스킬중 효과가 중첩되는 상태면 다음 스킬 발동시켜줌

            HaveSubActiveData nextData = null;
            // 한 사람에게 효과가 중복되는 버프가 적용될 수 있기 때문에 별도로 중첩 가능한 서브스킬을 저장함
            List<HaveSubActiveData> saveDataList = unit.SaveSubActiveList.FindAll(data => { return data.tType == removeList[i]; });
            for (int j = 0; j < saveDataList.Count; j++)
            {
                HaveSubActiveData data = saveDataList[j];
                // 비교후 저장함, 수치가 높을 때만
                if (nextData == null || nextData.nValue < data.nValue || (nextData.nValue == data.nValue && nextData.nAtk < data.nAtk))
                {
                    nextData = data;
                }
            }

            // Promotion moves the entry from the parked list to the active list, so the same entry
            // cannot be promoted twice.
            if (nextData != null)
            {
                // 다음 버프를 넣어줌
                unit.SubActiveList.Add(nextData.tType, nextData);
                unit.SaveSubActiveList.Remove(nextData);
                // bOverlap false means stat buffs are applied here, because the waiting entry was
                // not active. DoT and instant-kill effects also trigger.
                ActiveSubSkill(unit, nextData.tType, nextData.tSkillType, nextData.nAtk, nextData.nValue, true, true, false);
            }
            else
            {
                // 모션 해제
                GameObject effectObj = null;
                if (unit.SubEffectList.TryGetValue(removeList[i], out effectObj))
                {
                    if (effectObj != null)
                        GameObject.Destroy(effectObj);
                    unit.SubEffectList.Remove(removeList[i]);
                }
            }
        }

        // Icons are refreshed once after all removals, and not at all for an empty list.
        if (removeList.Count > 0)
            unit.UIPlayData.UpdateBuffIcons(unit);
    }

    /// <summary>
    /// 보류중 해제된 버프 및 즉시 처리해야 될 데이터에 대한 처리
    /// </summary>
    public void ActiveSubSkill(UnitState target, EffectType tType, SkillType skillType, int nAttackValue, int nValue, bool bActive, bool bInstant = true, bool bOverlap = false)
    {
        // 처리되지 않는 서브 스킬은 리턴
        switch (tType)
        {
            // bActive true applies an effect and false undoes it. The stat helpers do nothing when
            // bActive and bOverlap are both true, because the stat is already in place.
            // Damage-over-time and instant kill only run when bInstant is true. Types not listed
            // here, such as Not_Move, Sleep or the immunities, do nothing in this method.
            case EffectType.Atk_Up_Value: Atk_Up_Type(target, nValue, false, true, bActive, bOverlap); break;
            case EffectType.Atk_Down_Value: Atk_Up_Type(target, nValue, false, false, bActive, bOverlap); break;
            case EffectType.Atk_Up_Percent: Atk_Up_Type(target, nValue, true, true, bActive, bOverlap); break;
            case EffectType.Atk_Down_Percent: Atk_Up_Type(target, nValue, true, false, bActive, bOverlap); break;
            case EffectType.Cri_Up: Cri_Up_Type(target, nValue, true, bActive, bOverlap); break;
            case EffectType.Cri_Down: Cri_Up_Type(target, nValue, false, bActive, bOverlap); break;
            case EffectType.Cri_Factor_Up: Cri_Factor_Up_Type(target, nValue, true, bActive, bOverlap); break;
            case EffectType.Cri_Factor_Down: Cri_Factor_Up_Type(target, nValue, false, bActive, bOverlap); break;
            case EffectType.Def_Up_Value: Def_Up_Type(target, nValue, false, true, bActive, bOverlap); break;
            case EffectType.Def_Down_Value: Def_Up_Type(target, nValue, false, false, bActive, bOverlap); break;
            case EffectType.Def_Up_Percent: Def_Up_Type(target, nValue, true, true, bActive, bOverlap); break;
            case EffectType.Def_Down_Percent: Def_Up_Type(target, nValue, true, false, bActive, bOverlap); break;
            case EffectType.Block_Up: Block_Up_Type(target, nValue, true, bActive, bOverlap); break;
            case EffectType.Block_Down: Block_Up_Type(target, nValue, false, bActive, bOverlap); break;
            case EffectType.Block_Factor_Up: Block_Factor_Up_Type(target, nValue, true, bActive, bOverlap); break;
            case EffectType.Block_Factor_Down: Block_Factor_Up_Type(target, nValue, false, bActive, bOverlap); break;
            case EffectType.AP_Up_Value: AP_Up_Type(target, nValue, false, true, bActive, bOverlap); break;
            case EffectType.AP_Down_Value: AP_Up_Type(target, nValue, false, false, bActive, bOverlap); break;
            case EffectType.AP_Up_Percent: AP_Up_Type(target, nValue, true, true, bActive, bOverlap); break;
            case EffectType.AP_Down_Percent: AP_Up_Type(target, nValue, true, false, bActive, bOverlap); break;
            // Heal_Value heals a flat nValue. Heal_Percent heals that share of nAttackValue, which
            // is the caster's attack, not the target's maximum HP.
            case EffectType.Heal_Value: Heal_Type(target, nAttackValue, nValue, false, bActive); break;
            case EffectType.Heal_Percent: Heal_Type(target, nAttackValue, nValue, true, bActive); break;
            // For dispels, nValue is the maximum number of entries removed, not a rate.
            case EffectType.Dispell_Debuff: Dispell_Type(target, nValue, false); break;
            case EffectType.Dispell_Buff: Dispell_Type(target, nValue, true); break;
            case EffectType.Dot_Damage_Poison: if (bInstant) Dot_Damage_Type(target, nAttackValue, nValue, bActive, DamageType.ePoison, skillType); break;
            case EffectType.Dot_Damage_Fire: if (bInstant) Dot_Damage_Type(target, nAttackValue, nValue, bActive, DamageType.eFire, skillType); break;
            case EffectType.Dot_Damage_Bleeding: if (bInstant) Dot_Damage_Type(target, nAttackValue, nValue, bActive, DamageType.eBleeding, skillType); break;
            case EffectType.InstantKill_Turn: if (bInstant) InstantKill_Turn_Type(target, nAttackValue, nValue, bActive); break;
            // Petrification uses the same frozen-animation handling as Freezing. Scare, Silence
            // and Sturn only cancel a reserved skill.
            case EffectType.Petrification: Freezing_Type(target, bActive); break;
            case EffectType.Freezing: Freezing_Type(target, bActive); break;
            case EffectType.Scare: NotUseSkill_Type(target, bActive); break;
            case EffectType.Silence: NotUseSkill_Type(target, bActive); break;
            case EffectType.Sturn: NotUseSkill_Type(target, bActive); break;
        }
    }

    // 특정 상태이상에 대해서는 서브 스킬 적용 처리를 하지 않는다
    private bool IsImmuneSubSkill(UnitState target, SubSkillInfo subInfo, EffectType type)
    {
        // General debuff immunity blocks every effect the table marks as Debuff. The per-type
        // immunities below apply whatever buff type the table gives the effect.
        if (subInfo.tBuffType == BuffType.Debuff && target.CheckSubState(EffectType.Immune_Debuff))   // 디버프 전체
        {
            return true;
        }

        if (type == EffectType.Dot_Damage_Bleeding && target.CheckSubState(EffectType.Immune_Bleeding))   // 출혈
        {
            return true;
        }
        if (type == EffectType.Dot_Damage_Poison && target.CheckSubState(EffectType.Immune_Poison))       // 맹독
        {
            return true;
        }
        if (type == EffectType.Dot_Damage_Fire && target.CheckSubState(EffectType.Immune_Fire))           // 화염
        {
            return true;
        }
        if (type == EffectType.InstantKill_Turn && target.CheckSubState(EffectType.Immune_InstantKill))   // 즉사
        {
            return true;
        }
        if (type == EffectType.Scare && target.CheckSubState(EffectType.Immune_Scare))                    // 공포
        {
            return true;
        }
        if (type == EffectType.Silence && target.CheckSubState(EffectType.Immune_Silence))                // 침묵
        {
            return true;
        }
        if (type == EffectType.Petrification && target.CheckSubState(EffectType.Immune_Pertification))   // 석화
        {
            return true;
        }
        if (type == EffectType.Freezing && target.CheckSubState(EffectType.Immune_Freezing))             // 빙결
        {
            return true;
        }
        if (type == EffectType.Sturn && target.CheckSubState(EffectType.Immune_Sturn))                    // 기절
        {
            return true;
        }
        return false;
    }

    private void Heal_Type(UnitState target, int nAttackValue, int nValue, bool isPercent, bool bActive)
    {
        // Heals cannot be undone, so removal or expiry does nothing here.
        if (!bActive)
        {
            // 회복형은 해제 처리가 없다.  걍 바로 리턴..
            return;
        }

        int nHeal = nValue;
        if (isPercent)
        {
            // Example: caster attack 2000 with value 5000 heals 1000. Convert.ToInt32 rounds to
            // the nearest integer.
            nHeal = Convert.ToInt32((nAttackValue * nValue) * 0.0001);
        }

        target.AddHP(nHeal);

        target.UIPlayData.SetHeal(nHeal, DamageType.eHeal);
    }

    private void Cri_Up_Type(UnitState target, int nValue, bool buff, bool bActive, bool bOverlap)
    {
        // Every stat helper follows this shape. It does nothing when the stat is already applied
        // (bActive and bOverlap). Otherwise it adds for an active buff or a removed debuff, and
        // subtracts for an active debuff or a removed buff. Applying and then undoing with the
        // same nValue leaves TotalStatus unchanged.
        if (bActive && bOverlap)
            return;

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iCrt += nValue;
            }
            else
            {
                target.TotalStatus.iCrt -= nValue;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iCrt -= nValue;
            }
            else
            {
                target.TotalStatus.iCrt += nValue;
            }
        }
    }

    private void Cri_Factor_Up_Type(UnitState target, int nValue, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iCrtFactor += nValue;
            }
            else
            {
                target.TotalStatus.iCrtFactor -= nValue;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iCrtFactor -= nValue;
            }
            else
            {
                target.TotalStatus.iCrtFactor += nValue;
            }
        }
    }

    #region [공격력, 방어력, 방어막, 회피] 상승 서브스킬
    private void Atk_Up_Type(UnitState target, int nValue, bool isPercent, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        int nAtk = nValue;
        // Percent changes are taken from base plus equipment attack, not TotalStatus, so other
        // buffs do not compound them. Example: 900 base plus 100 equipment at 2000 gives 200.
        if (isPercent)
        {
            // 즉발기 PASSIVE 스킬일 경우 원래 것으로 계산
            nAtk = Convert.ToInt32(((target.Status.iAtk + target.EquipStatus.iAtk) * nValue) * 0.0001);
        }

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iAtk += nAtk;
            }
            else
            {
                target.TotalStatus.iAtk -= nAtk;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iAtk -= nAtk;
            }
            else
            {
                target.TotalStatus.iAtk += nAtk;
            }
        }
    }

    private void Def_Up_Type(UnitState target, int nValue, bool isPercent, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        int nDef = nValue;
        // Uses the same base-plus-equipment rule as attack: 1500 defense at 1000 gives 150.
        if (isPercent)
        {
            // 즉발기 PASSIVE 스킬일 경우 원래 것으로 계산
            nDef = Convert.ToInt32(((target.Status.iDef + target.EquipStatus.iDef) * nValue) * 0.0001);
        }

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iDef += nDef;
            }
            else
            {
                target.TotalStatus.iDef -= nDef;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iDef -= nDef;
            }
            else
            {
                target.TotalStatus.iDef += nDef;
            }
        }
    }

    private void Block_Up_Type(UnitState target, int nValue, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        // iBlock is the block chance that CalcDamage caps and then rolls against.
        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iBlock += nValue;
            }
            else
            {
                target.TotalStatus.iBlock -= nValue;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iBlock -= nValue;
            }
            else
            {
                target.TotalStatus.iBlock += nValue;
            }
        }
    }

    /// <summary>
    /// iBlockFactor adds to the base share of 1000 that a block removes in CalcDamage.
    /// </summary>
    private void Block_Factor_Up_Type(UnitState target, int nValue, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iBlockFactor += nValue;
            }
            else
            {
                target.TotalStatus.iBlockFactor -= nValue;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iBlockFactor -= nValue;
            }
            else
            {
                target.TotalStatus.iBlockFactor += nValue;
            }
        }
    }
    #endregion

    private void AP_Up_Type(UnitState target, int nValue, bool isPercent, bool buff, bool bActive, bool bOverlap)
    {
        if (bActive && bOverlap)
            return;

        // AP is kept as a double, so percent changes are not rounded, unlike attack and defense.
        double nAP = nValue;
        if (isPercent)
        {
            // 즉발기 PASSIVE 스킬일 경우 원래 것으로 계산
            nAP = ((target.Status.iAP + target.EquipStatus.iAP) * nValue) * 0.0001;
        }

        if (bActive)
        {
            if (buff)
            {
                target.TotalStatus.iAP += nAP;
            }
            else
            {
                target.TotalStatus.iAP -= nAP;
            }
        }
        else
        {
            if (buff)
            {
                target.TotalStatus.iAP -= nAP;
            }
            else
            {
                target.TotalStatus.iAP += nAP;
            }
        }
    }

    /// <summary>
    /// 버프, 디버프 해제 처리
    /// </summary>
    /// <param name="buff"> 지울 이펙트중 버프가 존재하는 경우..(false면 활성화 상태 디버프 해제)</param>
    private void Dispell_Type(UnitState target, int nValue, bool buff)
    {
        List<EffectType> removeList = new List<EffectType>();

        // bInstant records whether the unit was unable to act before the dispel. If the dispel
        // ends that state, the held damage pose is released by playing Damage at its end and
        // stopping playback.
        bool bInstant = target.IsNotActiveState();

        int nCount = 0;
        // Only non-passive entries on the chosen side are removed, at most nValue of them, in
        // dictionary order. Each is undone in turn, then all are removed together, which also lets
        // parked entries take their place.
        foreach (HaveSubActiveData data in target.SubActiveList.Values)
        {   //data.isPassive 가 false 인 경우는 플레이어 스킬로 걸린 디버프를 말한다
            if (data.isPassive)
                continue;

            if ((buff && data.tBuffType == BuffType.Buff) || (buff == false && data.tBuffType == BuffType.Debuff))
            {
                removeList.Add(data.tType);
                // The instant-kill undo ends the unit, so it is not run on dispel.
                if (data.tType != EffectType.InstantKill_Turn)
                    ActiveSubSkill(target, data.tType, data.tSkillType, data.nAtk, data.nValue, false);

                nCount++;
                if (nCount >= nValue)
                    break;
            }
        }

        RemoveSubActiveData(target, removeList);

        // 해제 시킨후 애니 해제 처리
        if (bInstant && !target.IsNotActiveState())
        {
            target.Anim.Play("Damage", 0, 1.0f);
            target.Anim.StopPlayback();
        }
    }

    private void Dot_Damage_Type(UnitState target, int nAttackValue, int nValue, bool bActive, DamageType type, SkillType skillType)
    {
        if (!bActive)
            return;

        // Each tick deals a share of the attack passed in, which is the caster's attack stored
        // when the effect was applied: 1500 attack at 1000 deals 150. HP can go below 0, and no
        // death is declared here.
        if (target.HP > 0)
        {
            int nDot = (int)((nAttackValue * nValue) * 0.0001);
            target.HP -= nDot;

            if (target.HP <= 0)
            {
                // 아직 죽지 않은 상태이기 때문에 HP 바 0으로만
                target.UIPlayData.SetHP(0f);
            }
            else
            {
                float fRate = (float)target.HP / (float)target.TotalStatus.iHp;
                target.UIPlayData.SetHP(fRate);
            }

            target.UIPlayData.SetDamageState(nDot, type, false);
        }
    }

    private void InstantKill_Turn_Type(UnitState target, int nAttackValue, int nValue, bool bActive)
    {
        // Undoing this effect, as happens when it expires, sets HP to 0. While it is active, a
        // positive nValue deals a share of the caster's attack each time it triggers.
        if (!bActive)
        {
            target.HP = 0;
            return;
        }

        if (nValue > 0)
        {
            int nDot = (int)((nAttackValue * nValue) * 0.0001);
            target.HP -= nDot;

            if (target.HP <= 0)
            {
                // 아직 죽지 않은 상태이기 때문에 HP 바 0으로만
                target.UIPlayData.SetHP(0f);
            }
            else
            {
                float fRate = (float)target.HP / (float)target.TotalStatus.iHp;
                target.UIPlayData.SetHP(fRate);
            }
            // 턴종료 디버프인데 처음에 들어갈 경우...
            target.UIPlayData.SetDamage(nDot, false);
        }
    }

    /// <summary>
    /// Heals the unit passed in by nPercent ten-thousandths of nValue. DamageProcess passes the
    /// attacker and one hit's damage, so 400 damage with 2500 heals 100.
    /// </summary>
    public void Vampire_Damage_Type(UnitState target, int nValue, int nPercent)
    {
        int nDot = Convert.ToInt32((nValue * nPercent) * 0.0001);
        target.AddHP(nDot);

        target.UIPlayData.SetHeal(nDot, DamageType.eVampire);
    }

    private void Freezing_Type(UnitState target, bool bActive)
    {
        //HP가 0이 아닐때만 동작 
        if (target.HP <= 0)
            return;

        // Playing Damage from its midpoint and then calling Animator.StartPlayback holds the pose.
        // Release plays the clip's end and stops playback. Activation also cancels a reserved
        // skill.
        if (bActive)
        {
            target.Anim.Play("Damage", 0, 0.5f);
            target.Anim.StartPlayback();
            NotUseSkill_Type(target, bActive);
        }
        else
        {
            target.Anim.Play("Damage", 0, 1.0f);
            target.Anim.StopPlayback();
        }
    }
    /// <summary>
    /// 스킬 사용 불가(예약상태 해제)
    /// </summary>
    private void NotUseSkill_Type(UnitState target, bool bActive)
    {
        // Dead units are left alone, both on apply and on undo.
        if (target.HP <= 0)
            return;

        // Only activation does anything. If the battle's reserved skill belongs to this unit, its
        // reservation, the main battle UI's reservation and the reserved move are all cleared.
        // Undo has no effect.
        if (bActive && BattleManager.Instance.ReserveUnitSkill != null && BattleManager.Instance.ReserveUnitSkill.LinkUnit == target)
        {
            BattleManager.Instance.ReserveUnitSkill.SetReserve(false);

            BattleManager.Instance.GetBattleMain.SetReserve(false, null);
            BattleManager.Instance.IsReservMove = false;
        }
    }
    #endregion
}
