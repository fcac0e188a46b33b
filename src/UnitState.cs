using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MysticTower;

/// <summary>
/// One unit on the battle field: who it is, where it stands, its stats and HP, the sub-states on
/// it and the record of the last hit it took. BattleManager, TurnProcess and AttackProcess drive it.
/// </summary>
public class UnitState : MonoBehaviour
{
	public UnitType ThisUnitType;
	public bool IsAllience;
	public int Key;
	public int Tactics;
	public MainJobType Job;
	public byte Sex;
	public short Level;
	public int Exp;
	public WeaponType tWeaponType;
	public AttackRangeType AttackType;
	public int MaxMoveCount;
	public TileSizeType TileSize = TileSizeType._1x1;
	public int StartTile;
	public int TileIndex;

	public SCharStatus Status;
	public SCharStatus EquipStatus;
	public SCharStatus TotalStatus;
	public int HP;
	// Place in the turn order: the smallest AP acts next.
	public double AP;
	public BaseAttackInfo cBaseAttack = new BaseAttackInfo();
	public List<AttackSkillInfo> PassiveInfo = new List<AttackSkillInfo>();
	public List<UIBattle_SkillIcon> linkSkillIcon = new List<UIBattle_SkillIcon>();

	// Left by the last hit this unit took; CounterUnit is set while it owes a counter attack.
	public DamageParam DamageInfo;
	public Dictionary<EffectType, HaveSubActiveData> SubActiveList = new Dictionary<EffectType, HaveSubActiveData>();
	// Weaker sub-states of an active type, waiting to take over when it ends.
	public List<HaveSubActiveData> SaveSubActiveList = new List<HaveSubActiveData>();
	public Dictionary<EffectType, GameObject> SubEffectList = new Dictionary<EffectType, GameObject>();
	public List<GameObject> EffectList = new List<GameObject>();

	public bool IsDeath { get; private set; }
	public Play_Data UIPlayData { get; private set; }
	public AttackTracer scTracer { get; private set; }
	public Animator Anim { get { return GetComponent<Animator>(); } }
	public EffectDummy scEffectDummy { get { return GetComponent<EffectDummy>(); } }

	void Awake()
	{
		scTracer = GetComponent<AttackTracer>();
		if (scTracer == null)
			scTracer = gameObject.AddComponent<AttackTracer>();
	}

	void OnDisable()
	{
		// A kept character (player, mercenary) is put away after the battle; the next battle gives
		// it a new unit.
		if (gameObject.activeSelf)
			return;
		Destroy(UIPlayData);
		Destroy(this);
	}

	void OnDestroy()
	{
		// Some effects this unit started have left its hierarchy.
		foreach (GameObject goEffect in EffectList)
			Destroy(goEffect);
	}

	/// <summary>
	/// Called when the unit appears. The first call also sums its totals, fills its HP and makes
	/// its name bar.
	/// </summary>
	public void SetBattleState()
	{
		Anim.SetBool("LobbyIdle", false);
		Anim.SetBool("Battle", true);
		if (UIPlayData != null)
			return;

		TotalStatus = new SCharStatus();
		TotalStatus.iHp = Status.iHp + EquipStatus.iHp;
		TotalStatus.iAtk = Status.iAtk + EquipStatus.iAtk;
		TotalStatus.iAtk_Min = Status.iAtk_Min + EquipStatus.iAtk_Min;
		TotalStatus.iAtk_Max = Status.iAtk_Max + EquipStatus.iAtk_Max;
		TotalStatus.iDef = Status.iDef + EquipStatus.iDef;
		TotalStatus.iAP = Status.iAP + EquipStatus.iAP;
		TotalStatus.iCrt = Status.iCrt + EquipStatus.iCrt;
		TotalStatus.iCrtFactor = Status.iCrtFactor + EquipStatus.iCrtFactor;
		TotalStatus.iBlock = Status.iBlock + EquipStatus.iBlock;
		TotalStatus.iBlockFactor = Status.iBlockFactor + EquipStatus.iBlockFactor;
		HP = TotalStatus.iHp;

		UIPlayData = gameObject.AddComponent<Play_Data>();
		UIPlayData.CreateUIName(transform, IsAllience);
		UIPlayData.SetLevel(Level);
		UIPlayData.SetHP(1f);
	}

	/// <summary>
	/// Heals up to the total HP and shows the new HP on the bar.
	/// </summary>
	public void AddHP(int value)
	{
		HP = Mathf.Min(HP + value, TotalStatus.iHp);
		UIPlayData.SetHP((float)HP / TotalStatus.iHp);
	}

	public bool CheckSubState(EffectType type)
	{
		return SubActiveList.ContainsKey(type);
	}

	/// <summary>
	/// The value of the active sub-state of this type, 0 without one.
	/// </summary>
	public int GetEffectOptionValue(EffectType type)
	{
		HaveSubActiveData data;
		return SubActiveList.TryGetValue(type, out data) ? data.nValue : 0;
	}

	// Frozen or petrified: the pose is held, and nobody can target the unit.
	public bool IsNotActiveState()
	{
		return CheckSubState(EffectType.Freezing) || CheckSubState(EffectType.Petrification);
	}

	// The unit loses its turns.
	public bool IsNotMoveState()
	{
		return IsNotActiveState() || CheckSubState(EffectType.Sturn) || CheckSubState(EffectType.Sleep);
	}

	public bool IsUseSkill()
	{
		return !IsNotMoveState() && !CheckSubState(EffectType.Scare) && !CheckSubState(EffectType.Silence);
	}

	public bool IsCounterAttack()
	{
		return !IsDeath && HP > 0 && !IsNotMoveState() && !CheckSubState(EffectType.Scare);
	}

	/// <summary>
	/// Puts the unit one turn gap further back; a higher iAP makes the gap smaller.
	/// </summary>
	public void EndTurn()
	{
		AP += (200 - TotalStatus.iAP) * BattleManager.Instance.seedAP;
	}

	/// <summary>
	/// Keeps a skill icon of this unit, in priority order, the order TurnProcess picks skills in.
	/// </summary>
	public void LinkSkillUI(UIBattle_SkillIcon icon)
	{
		linkSkillIcon.Insert(linkSkillIcon.FindLastIndex(x => x.Priority <= icon.Priority) + 1, icon);
	}

	public void ClearSubActive()
	{
		ClearSubActive(data => true);
	}

	// Between phases; SetPassive puts the passives on again.
	public void ClearDebuffNPassive()
	{
		ClearSubActive(data => data.isPassive || data.tBuffType == BuffType.Debuff);
	}

	// Undoes and removes the matching sub-states, with their effects and icons.
	void ClearSubActive(Predicate<HaveSubActiveData> match)
	{
		SaveSubActiveList.RemoveAll(match);
		List<EffectType> removeList = new List<EffectType>();
		foreach (HaveSubActiveData data in new List<HaveSubActiveData>(SubActiveList.Values))
		{
			if (!match(data))
				continue;
			// Not instant: taking off a pending instant kill or damage over time does not set it off.
			AttackProcess.Instance.ActiveSubSkill(this, data.tType, data.tSkillType, data.nAtk, data.nValue, false, false);
			removeList.Add(data.tType);
		}
		AttackProcess.Instance.RemoveSubActiveData(this, removeList);
	}

	/// <summary>
	/// Keeps the experience gained in battle in the user's data; the server counts it on its own.
	/// </summary>
	public void UpdateExpInfo(short nextLevel, int exp)
	{
		Level = nextLevel;
		Exp += exp;
		if (ThisUnitType == UnitType.Player)
		{
			UserInfo.Instance.CharInfo.iLevel = nextLevel;
			UserInfo.Instance.CharInfo.iExp = Exp;
		}
		else
		{
			SMERCENARY merc = UserInfo.Instance.HaveMercenary[(byte)Key];
			merc.iLevel = nextLevel;
			merc.iExp = Exp;
		}
	}

	public void SetAnimBoolean(string name, bool value)
	{
		Anim.SetBool(name, value);
		if (name == "Death" && value)
		{
			IsDeath = true;
			StartCoroutine(PlayClip("Death", () => BattleManager.Instance.DeathUnit()));
		}
	}

	public void SetAnimInteger(string name, int value)
	{
		Anim.SetInteger(name, value);
		// An action type starts the attack clip, whose end TurnProcess waits for.
		if (name == "ActionType" && value != 0)
			StartCoroutine(PlayClip("Attack", () => TurnProcess.Instance.AttackEnd(this)));
	}

	public void SetAnimDamage()
	{
		Anim.Play("Damage", 0, 0f);
		// A hit wakes a sleeping unit.
		if (CheckSubState(EffectType.Sleep))
			AttackProcess.Instance.RemoveSubActiveData(this, new List<EffectType> { EffectType.Sleep });
	}

	public IEnumerator WaitAnimationEnd(string name)
	{
		while (Anim.GetCurrentAnimatorStateInfo(0).IsName(name) && Anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			yield return null;
	}

	// The models' clips are placeholders without events, so the end event of a clip is sent here.
	IEnumerator PlayClip(string state, Action clipEnd)
	{
		Anim.Play(state, 0, 0f);
		yield return StartCoroutine(WaitAnimationEnd(state));
		clipEnd();
	}

	public void ChargingEnd(float time)
	{
		Invoke("ChargingStop", time);
	}

	void ChargingStop()
	{
		SetAnimBoolean("Charging", false);
	}

	// The end of a one-tile step that TurnProcess moves this unit by.
	void MoveEnd()
	{
		TurnProcess.Instance.MoveEnd();
	}
}
