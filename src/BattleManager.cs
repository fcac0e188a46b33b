/*
 * Runs one battle from setup to the result request: Initialize prepares tiles, stage and units,
 * then an intro (a walk-in for normal, hard and tower stages) opens the UI, spawns units, applies
 * passives and sorts everyone into the turn queue. Turns flow through StartTurnProcess into
 * TurnProcess.TurnStart, and EndTurnProcess starts the next one while both sides still have units.
 * UnitDeath, StartDeath and DeathUnit share a pending-death counter; once it drains and a side is
 * empty, control goes to NextPhase (room scroll, BattleRestart, new phase request) or to
 * BattleEnd. Server round trips are awaited by polling public flags such as IsWaitPhaseEndPacket
 * and SummonFriendPaketResult, which something else must reset.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BattleManager : MonoSingleton<BattleManager> 
{
	public MysticTower.SDUELRIVAL RivalInfo;
	/// <summary>
	/// Working totals for SortUnit only; both are reset at the start of each sort.
	/// </summary>
	int _unitCount = 0;
	double _unitTotalAP = 0;
	/// <summary>
	/// Scale factor from the last SortUnit call, chosen so the average unit AP comes out as 10.
	/// </summary>
	public double seedAP = 0;
	UIBattle_Main _scBattleMain = null;
	UIBattle_PVP_Main _scBattlePVPMain = null;
	/// <summary>
	/// Living units per side; AddUnit and a successful summon raise these and UnitDeath lowers
	/// them, and a zero on either side ends the phase or battle.
	/// </summary>
	int _nAllianceCount = 0;
	int _nEnemyCount = 0;
	public bool IsSummonWait = false;
	public bool IsReservMove = false;
	/// <summary>
	/// Deaths whose handling has not finished; each UnitDeath adds one and each DeathUnit call
	/// removes one, and StartTurnProcess waits for zero before a new turn.
	/// </summary>
	int _nDeathUnitCount = 0;
	
	/// <summary>
	/// Fraction of the way through the player's current level at battle start, set in Initialize.
	/// </summary>
	public float fUserOldExp{ get; set; }
	public int GetGoldPoint = 0;
	public int GetExpPoint = 0;
	public int InstantKillRate{get; set;}
	public int RewardInfo = 0;
	public int EnemyCount{get{return _nEnemyCount;}}

	[HideInInspector]
	public int UINameIndex = 0;
	public int RewardType{ get; set; }
	
	public int maxPhase{ get; set; }
	/// <summary>
	/// Zero-based, so the last phase is maxPhase - 1; only NextPhase advances it.
	/// </summary>
	public int currPhase{ get; private set; }
	
	[HideInInspector]
	public bool IsSurrender = false;
	[HideInInspector]
	public bool IsAutoBattle = false;
	[HideInInspector]
	public bool IsWaitPhaseEndPacket = false;

	public UnitState friendUnit{ get; set; }
	/// <summary>
	/// Turn queue in ascending AP; the head is the unit chosen by default in StartTurnProcess, and
	/// dead units are removed by UnitDeath.
	/// </summary>
	public List<UnitState> UnitList = new List<UnitState>();
	/// <summary>
	/// Dying units whose death animation has not started yet; StartDeath empties it.
	/// </summary>
	List<UnitState> _deathWaitUnit = new List<UnitState>();
	/// <summary>
	/// Target found for the reserved skill on its reserved turn; cleared at the start of every
	/// turn.
	/// </summary>
	public AttackableUnit ReserveTarget{ get; private set; }
	public UIBattle_SkillIcon ReserveUnitSkill{ get; set; }
	
	public UIBattle_Main GetBattleMain
	{
		get{ return _scBattleMain;}
	}
	
	void Awake()
	{
		// Keeps the manager under the shared manager root when one exists, so it sits with the
		// other managers in the hierarchy.
		if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
		{
			transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
		}
	}
	
	public void Destory()
	{
		// Unit and friend cleanup only runs when this flag allows it; the manager object itself is
		// destroyed in every case.
		if (DestroyManager.UnitManager == true)
		{
			MonoSingleton<UnitManager>.Instance.ReturnCharacter();
			MonoSingleton<UnitManager>.Instance.selectFriend = null;
			if (MonoSingleton<UnitManager>.Instance.Friend != null)
			{
				Destroy(MonoSingleton<UnitManager>.Instance.Friend);
				MonoSingleton<UnitManager>.Instance.Friend = null;
			}
			if (MonoSingleton<UnitManager>.Instance.OtherPlayer != null)
			{
				Destroy(MonoSingleton<UnitManager>.Instance.OtherPlayer);
				MonoSingleton<UnitManager>.Instance.OtherPlayer = null;
			}
			
			// All extra mercenary objects are destroyed before the dictionary is cleared, so none
			// is left without a reference.
			foreach (var data in MonoSingleton<UnitManager>.Instance.OtherMercDic.Values)
			{
				Destroy(data);
			}
			MonoSingleton<UnitManager>.Instance.OtherMercDic.Clear();
			
		}
		Destroy(this.gameObject);
	}
	
	public sBatchInfo roomInfo = new sBatchInfo();
	public IEnumerator Initialize()
	{
		// Reset every battle, then set only when the stage is not PvP, friend battle or tower and
		// the first used item matches the value checked below.
		InstantKillRate = 0;
		if (MonoSingleton<TempStorage>.Instance.StageType != eStageType.ePvP && 
		    MonoSingleton<TempStorage>.Instance.StageType != eStageType.eFriendBattle &&
		    MonoSingleton<TempStorage>.Instance.StageType != eStageType.eInfiniteTower)
		{
			if (MonoSingleton<UserInfo>.Instance.CharUseItem[0] != null){
				ItemInfo item = ItemTable.GetItemInfo(MonoSingleton<UserInfo>.Instance.CharUseItem[0].iItemIndex);
				if (item.util1 == 6320)
				{
					InstantKillRate = item.util2;
				}
			}
		}
		
		ExpInfo expInfo = MonoSingleton<TableManager>.Instance.GetExpInfo(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel, UnitType.Player);
		if (expInfo != null)
		{
			// Experience beyond the level's starting total divided by the amount needed for the
			// next level; with iExp 1500, totalExp 1000 and nextExp 2000 this gives 0.25.
			float currExp = MonoSingleton<UserInfo>.Instance.CharInfo.iExp - expInfo.totalExp;
			fUserOldExp = currExp / expInfo.nextExp;
		}
		
		// Order matters: tiles first, then the stage, then the units, each coroutine finishing
		// before the next starts, and only then the battle begins.
		MonoSingleton<TileManager>.Instance.Initialize();
		yield return StartCoroutine(MonoSingleton<StageManager>.Instance.InitBattleStage());
		yield return StartCoroutine(MonoSingleton<UnitManager>.Instance.InitBattleUnit());
		BattleStart();
	}
	
	public void AddUnit(bool isAllience,UnitState unit)
	{
		// Does not re-sort; SortUnit orders the list later when the battle starts.
		UnitList.Add(unit);
		if (isAllience)
			_nAllianceCount++;
		else
			_nEnemyCount++;
	}
	
	void BattleStart()
	{
		// Normal, hard and tower stages first walk allied units into place; the other stage types
		// go straight to the common start.
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eNormal ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eHard ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			StartCoroutine(BattleStart_in());
		}
		else
		{
			StartCoroutine(BattleStart_Coroutine());
		}
	}
	
	[HideInInspector]
	public float SaveTimeScale = 1f;
	[HideInInspector]
	public int SummonFriendPaketResult = 1;
	int _i32MoveCount = 0;
	float _fOldTimeScale = 0f;
	
	IEnumerator BattleStart_in()
	{
		// Only allies walk in; enemies appear later through ActiveUnit.
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			if (unitInfo.IsAllience == false)
				continue;
			//시작 위치 잡아주기
			Vector3 movePos = unitInfo.transform.localPosition;
			// The unit starts 10 units ahead on z and walks back to its saved position at double
			// animation speed.
			unitInfo.transform.localPosition += Vector3.forward * 10f;
			unitInfo.gameObject.SetActive(true);
			unitInfo.SetBattleState();
			SetTrail(unitInfo);
			unitInfo.SetAnimBoolean("Move", true);
			unitInfo.Anim.speed = 2f;
			
			yield return null;
			// Each started move raises _i32MoveCount, and iTween calls MoveEnd on this object when
			// the move finishes, which lowers it again.
			iTween.MoveTo(unitInfo.gameObject, iTween.Hash("position", movePos, "speed", 7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveEnd", "oncompleteparams", unitInfo));
			_i32MoveCount++;
		}
		
		// Waits until every walk-in has reported back through MoveEnd before the rest of the start
		// sequence runs.
		while (_i32MoveCount > 0)
			yield return null;
		
		StartCoroutine(BattleStart_Coroutine());
	}
	
	/// <summary>
	/// iTween completion callback from BattleStart_in; restores normal walk state and animation
	/// speed for the unit passed as its parameter.
	/// </summary>
	void MoveEnd(UnitState info)
	{
		_i32MoveCount--;
		info.SetAnimBoolean("Move", false);
		info.Anim.speed = 1f;
	}
	
	IEnumerator BattleStart_Coroutine()
	{
		yield return StartCoroutine(SetBattleUI());
		
		// Buff icons play at time scale 1, and the previous scale is restored afterwards through
		// the SetDefaultTimeScale and ResetTimeScale pair.
		if (MonoSingleton<UserInfo>.Instance.BuffInfos.Count > 0)
		{
			SetDefaultTimeScale(1f);
			yield return StartCoroutine(_scBattleMain.PlayBuffIcon());
			ResetTimeScale();
		}
		
		yield return StartCoroutine(ActiveUnit());
		
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_NAME, null );
		if (_scBattlePVPMain != null)
			_scBattlePVPMain.CheckHP();
		
		// After a short pause the tutorial manager may take over; the loop below holds the battle
		// until the adventure or summon tutorial is no longer showing.
		yield return new WaitForSeconds(2f);
		
		//튜토리얼
		if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.ADVENTURE) == false)
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_9_Adventure", SendMessageOptions.DontRequireReceiver);
		}
		else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.SUMMON) == false)
		{
			if (MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.SUMMON)
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_Summon", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		while (MonoSingleton<TutorialManager>.Instance.IsAdventure ||
		       MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SUMMON) )
		{
			yield return null;
		}
		
		yield return StartCoroutine(PlayPhaseEffect(G_ID.BATTLE_START_EFFECT));
		
		// Passives are applied before sorting, so any AP-related effects are in place when
		// SortUnit computes turn order.
		SetPassive();
		SortUnit();
		
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
		{
			_scBattlePVPMain.Play();
		}
		else
		{
			_scBattleMain.Play();
		}
		
		// No network request or turn starts while the game is reconnecting.
		while (MonoSingleton<GameManager>.Instance.IsReconnecting)
			yield return null;
		
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
		{
			// PvP and friend battles start turns at once; other stages first ask the server to
			// start the phase and begin turns when RecvBattlePhaseStart is called.
			StartCoroutine(StartTurnProcess());
		}
		else
		{
			int stageNum = 0;
			if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
			{
				stageNum = MonoSingleton<TempStorage>.Instance.SecretStageNum;
			}
			else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
			{
				stageNum = MonoSingleton<TempStorage>.Instance.TowerStageNum;
			}
			else
			{
				stageNum = MonoSingleton<TempStorage>.Instance.NormalStageNum;
			}
			NetBase_Request.Send(R_ID.RequestBattlePhaseStart, stageNum, (byte)currPhase);
		}
	}
	
	IEnumerator SetBattleUI()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_SKILLNAME);
		// The main battle panel is opened for every stage type; PvP and friend battles also open
		// the PvP panel on top of it and switch the main panel into PvP mode.
		_scBattleMain = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_MAIN).GetComponent<UIBattle_Main>();
		
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP)
		{
			_scBattlePVPMain = MonoSingleton<UIManager>.Instance.OpenPanel (G_ID.BATTLE_PVP_MAIN).GetComponent<UIBattle_PVP_Main>();
			_scBattleMain.SetStageName = TextTranslation.GetText(T_ID.WORD_PVP_ZONE);
			_scBattleMain.SetPVPMode();
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
		{
			_scBattlePVPMain = MonoSingleton<UIManager>.Instance.OpenPanel (G_ID.BATTLE_PVP_MAIN).GetComponent<UIBattle_PVP_Main>();
			_scBattleMain.SetStageName = TextTranslation.GetText(T_ID.WORD_FRIEND_BATTLE_TTILE);
			_scBattleMain.SetPVPMode();
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			// Tower stages show a text entry followed by the tower stage number.
			_scBattleMain.SetStageName = string.Format("{0}-{1}", TextTranslation.GetText(451), MonoSingleton<TempStorage>.Instance.TowerStageNum);
			_scBattleMain.StartPhase(currPhase);
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
		{
			StageInfo secretInfo = tb_stage.GetStageInfo((short)(MonoSingleton<TempStorage>.Instance).SecretStageNum, (byte)MonoSingleton<TempStorage>.Instance.StageType);
			_scBattleMain.SetStageName = tb_text_stage.GetStageName(secretInfo.Index);
			_scBattleMain.StartPhase(currPhase);
		}
		else
		{
			StageInfo normalInfo = tb_stage.GetStageInfo((short)(MonoSingleton<TempStorage>.Instance).NormalStageNum, (byte)MonoSingleton<TempStorage>.Instance.StageType);
			_scBattleMain.SetStageName = tb_text_stage.GetStageName(normalInfo.Index);
			_scBattleMain.StartPhase(currPhase);
			// Every fifth normal stage is a boss stage, and the boss music and effect play only on
			// its last phase; stage 10 with maxPhase 3 triggers at currPhase 2.
			if (MonoSingleton<TempStorage>.Instance.NormalStageNum % 5 == 0)
			{
				if (currPhase == maxPhase - 1)
				{
					MonoSingleton<AudioManager>.Instance.Play("BGM_Battle_Boss", true);
					yield return StartCoroutine(PlayPhaseEffect(G_ID.BATTLE_BOSS_EFFECT));
				}
			}
		}
	}
	
	IEnumerator ActiveUnit()
	{
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			// In PvP, friend and secret stages every unit is spawned here; in the other stages
			// allies are already active from the walk-in, so only enemies spawn.
			if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
			    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle ||
			    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret ||
			    !unitInfo.IsAllience)
			{
				// Started without waiting, so all units spawn together; the fixed two-second wait
				// below covers their spawn delay.
				StartCoroutine(GetUnit(unitInfo));
			}
		}
		
		yield return new WaitForSeconds(2f);
		
		MonoSingleton<StageManager>.Instance.SetEnableHideObject(currPhase, false);
	}
	
	/// <summary>
	/// Server reply to the phase start request; stores the reward type and begins the first turn of
	/// the phase.
	/// </summary>
	public void RecvBattlePhaseStart(int reward)
	{
		RewardType = reward;
		StartCoroutine(StartTurnProcess());
	}
	
	void SetTrail(UnitState unitInfo)
	{
		EquipSetting equipInfo = unitInfo.gameObject.GetComponent<EquipSetting>();
		if (equipInfo != null)
		{
			Transform weaponBone = null;
			// The melee weapon bone is preferred; the bow bone is used only when the melee bone
			// holds nothing.
			if (equipInfo.tfWeaponBone.childCount > 0)
			{
				weaponBone = equipInfo.tfWeaponBone;
			}
			else if (equipInfo.tfBowBone.childCount > 0)
			{
				weaponBone = equipInfo.tfBowBone;
			}
			
			if (weaponBone != null)
			{
				MeleeWeaponTrail[] trails = weaponBone.GetComponentsInChildren<MeleeWeaponTrail>();
				if (trails.Length > 0)
				{
					// Only the first trail found under the weapon bone is created.
					trails[0].CreateTrail();
				}
			}
		}
	}
	
	void SetPassive()
	{
		// Side lists are built once and shared by every passive in this pass, so all passives see
		// the same target sets.
		List<UnitState> allience = new List<UnitState>();
		List<UnitState> enemy = new List<UnitState>();
		
		for (int i = 0; i<UnitList.Count; i++)
		{
			UnitState unit = UnitList[i];
			
			if (unit.IsAllience)
			{
				allience.Add(unit);
			}
			else
			{
				enemy.Add(unit);
			}
		}
		
		for (int i = 0; i<UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			
			for (int j = 0; j < unitInfo.PassiveInfo.Count; j++)
			{
				AttackSkillInfo info = unitInfo.PassiveInfo[j];
				SkillInfo skillInfo = tb_skill.GetSkillInfo(info.nSkillIndex);
				
				// Every unit's passives run in turn, including units on the other side, which may
				// target this side through the Enemy target type.
				ExcutePassive(skillInfo, info, unitInfo, ref allience, ref enemy);
			}
		}
	}
	
	/// <summary>
	/// Applies both sub-skill slots of one passive skill to its target group: the caster alone, the
	/// caster's own side, or the opposite side.
	/// </summary>
	void ExcutePassive(SkillInfo skillInfo, AttackSkillInfo attackInfo, UnitState self, ref List<UnitState> allience, ref List<UnitState> enemy)
	{
		List<UnitState> targetList = null;
		
		for (int i = 0; i < 2; i++)
		{
			// A passive has exactly two sub-skill slots; empty slots and types with no table entry
			// are skipped.
			SubSkillData subData = skillInfo.cSubSkill[i];
			
			if (subData.tType == EffectType.None)
				continue;
			
			SubSkillInfo subSkillInfo = MonoSingleton<TableManager>.Instance.GetSubSkillInfo(subData.tType);
			
			if (subSkillInfo == null)
				continue;
			
			if (skillInfo.tTargetType == TargetType.Self)
			{
				targetList = new List<UnitState>();
				targetList.Add(self);
			}
			else if (skillInfo.tTargetType == TargetType.Party)
			{
				if (self.IsAllience)
				{
					// The shared list objects are passed on, not copies.
					targetList = allience;	
				}
				else
				{
					targetList = enemy;	
				}
			}
			else if (skillInfo.tTargetType == TargetType.Enemy)
			{
				if (self.IsAllience)
				{
					targetList = enemy;	
				}
				else
				{
					targetList = allience;	
				}
			}
			
			for (int j = 0; j < targetList.Count; j++)
			{
				// The value array is indexed by skill level minus one, so a level 1 skill uses
				// nValue[0].
				AttackProcess.Instance.ApplyPassive(targetList[j], self, skillInfo.nIndex, subData.tType, subData.nValue[attackInfo.byLevel - 1], subData.nDuration);
			}
		}
	}
	
	/// <summary>
	/// Undoes the lasting passive effects a dead unit cast on every other unit, then refreshes the
	/// PvP HP display if that panel is open.
	/// </summary>
	void DeletePassive(UnitState unit)
	{
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState target = UnitList[i];
			if (target == unit) continue;
			
			// Matching effect types are collected first and removed after the loop, because
			// changing the dictionary while enumerating its Values would throw.
			List<EffectType> targetList = new List<EffectType>();
			
			foreach (HaveSubActiveData data in target.SubActiveList.Values)
			{
				// Only passive effects with the int.MaxValue duration cast by the dead unit are
				// reversed; timed effects run out on their own.
				if (data.isPassive && data.nDurationTime == int.MaxValue && data.scCaster == unit)
				{
					AttackProcess.Instance.ActiveSubSkill(target, data.tType, SkillType.None, data.nAtk, data.nValue, false, true, false);
					targetList.Add(data.tType);
				}
			}
			
			// The same effects are also removed from the saved list so they are not restored
			// later.
			target.SaveSubActiveList.RemoveAll (data => data.isPassive && data.nDurationTime == int.MaxValue && data.scCaster == unit);
			
			AttackProcess.Instance.RemoveSubActiveData(target, targetList);
		}
		
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
		{
			if (MonoSingleton<UIManager>.Instance.GetPanelActive (G_ID.BATTLE_PVP_MAIN))
				MonoSingleton<UIManager>.Instance.GetPanel (G_ID.BATTLE_PVP_MAIN).SendMessage ("CheckHP", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator StartTurnProcess()
	{
		// A new turn never starts while a death is still being processed.
		while (_nDeathUnitCount > 0)
			yield return null;
		
		ReserveTarget = null;
		
		// A friend is summoned only when a summon is pending and fewer than five allies are alive.
		if (IsSummonWait && _nAllianceCount < 5)
		{
			yield return StartCoroutine(SummonFriend_Coroutine());
		}
		
		if (ReserveUnitSkill == null)
		{
			// Without a reserved skill, an ally with a usable heal or dispel skill goes first;
			// otherwise the head of the AP queue acts.
			UnitState firstUnit = CheckFirstTurn();
			if (firstUnit != null)
			{
				MonoSingleton<TurnProcess>.Instance.SelectUnit = firstUnit;
			}
			else
			{
				MonoSingleton<TurnProcess>.Instance.SelectUnit = UnitList[0];
			}
		}
		else
		{
			// A ready reserved skill alternates with normal turns: one call gives its linked unit
			// the turn with a pre-chosen target and sets IsReservMove, the next clears the flag
			// and lets the queue head act.
			if (ReserveUnitSkill.IsCoolTime == false)
			{
				if (IsReservMove == true)
				{
					//이동으로 예약
					IsReservMove = false;
					
					MonoSingleton<TurnProcess>.Instance.SelectUnit = UnitList[0];
				}
				else
				{
					IsReservMove = true;
					
					MonoSingleton<TurnProcess>.Instance.SelectUnit = ReserveUnitSkill.LinkUnit;
					ReserveTarget = MonoSingleton<TurnProcess>.Instance.TryGetSkillTarget(ReserveUnitSkill, true);
				}
				
			}
			else
			{
				// A reserved skill still cooling down does not change the turn order.
				MonoSingleton<TurnProcess>.Instance.SelectUnit = UnitList[0];
			}
		}
		
		MonoSingleton<TurnProcess>.Instance.TurnStart();
	}
	
	/// <summary>
	/// Looks from the second queue entry onward for a unit on the same side as the queue head that
	/// has a heal or dispel skill off cooldown and can reach a target with its current move range;
	/// returns the first one found, or null.
	/// </summary>
	UnitState CheckFirstTurn()
	{
		for (int i = 1; i < UnitList.Count; i++)
		{
			UnitState unit = UnitList[i];
			
			if (unit.IsAllience != UnitList[0].IsAllience)
			{
				continue;
			}
			
			for (int j = 0; j < unit.linkSkillIcon.Count; j++)
			{
				UIBattle_SkillIcon iconInfo = unit.linkSkillIcon[j];
				if (iconInfo.Priority == eSkillPriority.eHeal || iconInfo.Priority == eSkillPriority.eDispell)
				{
					if (iconInfo.IsCoolTime)
						continue;
					
					List<int> checkTileList = new List<int>();
					
					// A unit under the no-move effect searches with a move count of 0, so only
					// targets reachable from its current tile count.
					int moveCount = unit.CheckSubState(EffectType.Not_Move)? 0 : unit.MaxMoveCount;
					
					AttackableUnit tryAttacker = MonoSingleton<TileManager>.Instance.GetMoveListNTarget(moveCount, unit, iconInfo.unitSkillInfo, false, iconInfo.Priority, ref checkTileList);
					if (tryAttacker != null)
					{
						return unit;
					}
				}
			}
		}
		
		return null;
	}
	
	public void EndTurnProcess(UnitState unit)
	{
		if (unit != null)
		{
			unit.DamageInfo.Clear();
		}
		
		// With one side empty no turn starts here; the end of the phase is handled through
		// DeathUnit once the deaths finish.
		if (_nAllianceCount > 0 && _nEnemyCount > 0)
			StartCoroutine(StartTurnProcess());
	}
	
	/// <summary>
	/// Places a unit in the AP-ascending queue; with bNew false the unit is taken out first, so
	/// this also re-sorts a unit whose AP changed.
	/// </summary>
	public void UpdateList(UnitState unit, bool bNew)
	{
		if (unit == null)
			return;
		
		if (UnitList.Count == 0)
		{
			UnitList.Add(unit);
			return;
		}
		
		//정렬
		if (bNew == false)
			UnitList.Remove(unit);
		
		// The unit goes before the first unit with a strictly higher AP, so equal AP places it
		// after the existing ones; with APs 3, 5 and 8, a unit with AP 5 lands at index 2.
		for (int i = 0; i < UnitList.Count; i++)
		{			
			if (unit.AP < UnitList[i].AP)
			{
				UnitList.Insert(i, unit);
				return;
			}
			else if (unit.AP == UnitList[i].AP &&
			         bNew)
			{
				int value = UnityEngine.Random.Range(0, 10000);
				if (value >= 5000)
					continue;
			}
		}
		
		// No higher AP found, so the unit joins the end of the queue.
		UnitList.Add(unit);
	}

	IEnumerator NextPhase()
	{
		// Hidden stage objects for the finished phase are shown again during the pause before the
		// phase ends.
		MonoSingleton<StageManager>.Instance.SetEnableHideObject(currPhase, true);
		
		yield return new WaitForSeconds(3f);
		//클라 라운드 넘어가는 표시
		
		Nettention.Proud.FastArray<byte> AliveMercenary = new Nettention.Proud.FastArray<byte>();
		// Survivors are collected before the request, since the server receives which player and
		// mercenaries are still alive.
		bool bUser = CheckAliveUnit(ref AliveMercenary);
		
		while (MonoSingleton<GameManager>.Instance.IsReconnecting)
			yield return null;

		IsWaitPhaseEndPacket = true;
		int stageNum = 0;
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
		{
			stageNum = MonoSingleton<TempStorage>.Instance.SecretStageNum;
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			stageNum = MonoSingleton<TempStorage>.Instance.TowerStageNum;
		}
		else
		{
			stageNum = MonoSingleton<TempStorage>.Instance.NormalStageNum;
		}
		NetBase_Request.Send(R_ID.RequestBattlePhaseEnd, 
		                     stageNum, (byte)currPhase, bUser, AliveMercenary);

		while (IsWaitPhaseEndPacket)
			yield return null;

		// The phase advances only after the server has answered the end request.
		++currPhase;
		MonoSingleton<TileManager>.Instance.ClearTileInfo();
		// Between phases only debuffs and passives are cleared, and SetPassive in BattleRestart
		// applies passives again.
		GetExp(false);
		
		//바뀜 연출
		yield return new WaitForSeconds(2f);
		// The next-phase effect has to finish before the phase display is updated and the units
		// start moving.
		yield return StartCoroutine(PlayPhaseEffect(G_ID.BATTLE_NEXT_PHASE_EFFECT));
		_scBattleMain.StartPhase(currPhase);

		//앞으로 이동
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState info = UnitList[i];
			Vector3 lookTargetPos = info.transform.localPosition;
			// Each unit turns toward a point one unit lower on z, the way the room moves.
			lookTargetPos.z--;

			iTween.LookTo(info.gameObject, iTween.Hash("looktarget", lookTargetPos, "time", 0.5f));
			info.SetAnimBoolean("Move", true);
		}
		
		//카메라는 고정
		Vector3 movePos = Vector3.zero;
		// The room is moved by the phase number times the room size on z, so phase 2 moves it to z
		// = 2 * RoomSize; MoveRoomEnd runs when this tween finishes.
		movePos.z += this.currPhase * BattleScene.Instance.RoomSize;
		iTween.MoveTo(BattleScene.Instance.BattleRoom, iTween.Hash("position", movePos, "speed", 7f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveRoomEnd"));
		
		//유닛 초기 배치
		yield return new WaitForSeconds(0.15f);
		// Player and mercenary units are placed on their starting tiles for the new room.
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			if (unitInfo.ThisUnitType == UnitType.Player ||
			    unitInfo.ThisUnitType == UnitType.Mercenary)
			{
				MonoSingleton<TileManager>.Instance.ArrangementUnit(unitInfo, true);
			}
		}
		
		//도우미 뒤 배치
		if (friendUnit != null && friendUnit.gameObject.activeSelf)
		{
			// A visible friend is placed on the first free tile found from index 30.
			friendUnit.StartTile = GetSummonTile(30);
			MonoSingleton<TileManager>.Instance.ArrangementUnit(friendUnit, true);
		}
	}

	/// <summary>
	/// iTween completion callback for the room move; stops the walk animations, sets up the new
	/// monsters and their skills, then starts BattleRestart.
	/// </summary>
	void MoveRoomEnd()
	{
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			unitInfo.SetAnimBoolean("Move", false);
		}

		MonoSingleton<UnitManager>.Instance.SetMonsterUnit();
		_scBattleMain.UpdateMonsterSkill();
		MonoSingleton<StageManager>.Instance.SetEnableHideObject(currPhase, false);
		
		StartCoroutine(BattleRestart());
	}
	
	IEnumerator BattleRestart()
	{
		// Only normal and hard stages get the boss introduction here, by the same rule of every
		// fifth stage on its last phase.
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eNormal ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eHard)
		{
			if (MonoSingleton<TempStorage>.Instance.NormalStageNum % 5 == 0)
			{
				if (currPhase == maxPhase - 1)
				{
					MonoSingleton<AudioManager>.Instance.Play("BGM_Battle_Boss", true);
						
					yield return StartCoroutine(PlayPhaseEffect(G_ID.BATTLE_BOSS_EFFECT));
				}
			}
		}
		
		//몬스터 활성화
		for (int i = 0; i < UnitList.Count; i++)
		{
			// Only enemies are spawned for the new phase; allies stay active from the previous
			// one.
			UnitState unitInfo = UnitList[i];
			if (!unitInfo.IsAllience)
			{
				StartCoroutine(GetUnit(unitInfo));
			}
		}
		
		yield return new WaitForSeconds(2f);
		
		// Passives and AP order are rebuilt for the new set of units before the next phase is
		// requested.
		SetPassive();
		SortUnit();
		
		while (MonoSingleton<GameManager>.Instance.IsReconnecting)
			yield return null;
		
		int stageNum = 0;
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
		{
			stageNum = MonoSingleton<TempStorage>.Instance.SecretStageNum;
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			stageNum = MonoSingleton<TempStorage>.Instance.TowerStageNum;
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType != eStageType.ePvP &&
		         MonoSingleton<TempStorage>.Instance.StageType != eStageType.eFriendBattle)
		{
			stageNum = MonoSingleton<TempStorage>.Instance.NormalStageNum;
		}
		NetBase_Request.Send(R_ID.RequestBattlePhaseStart, stageNum, (byte)currPhase);
		
	}
	
	/// <summary>
	/// Stops the battle UI, plays the end effect, reports results and rewards, runs the victory
	/// scene on a win, then sends the stage end request for the stage type.
	/// </summary>
	IEnumerator BattleEnd()
	{
		_scBattleMain.SetHideStopButton();
		_scBattleMain.Stop();
		if (_scBattlePVPMain != null)
		{
			_scBattlePVPMain.SetHideStopButton();
			_scBattlePVPMain.Stop();
		}
		
		yield return new WaitForSeconds(2f);
		
		yield return StartCoroutine(PlayPhaseEffect(G_ID.BATTLE_END_EFFECT));
		
		// The battle counts as won when at least one ally is still alive.
		bool isSuccess = (_nAllianceCount > 0);
		Nettention.Proud.FastArray<byte> AliveMercenary = new Nettention.Proud.FastArray<byte>();
		bool bUser = CheckAliveUnit(ref AliveMercenary);
		
		while (MonoSingleton<GameManager>.Instance.IsReconnecting)
			yield return null;
		
		// Outside PvP and friend battles the last phase is also reported, and experience is
		// granted only after the server answers and only on a win.
		if (MonoSingleton<TempStorage>.Instance.StageType != eStageType.ePvP &&
		    MonoSingleton<TempStorage>.Instance.StageType != eStageType.eFriendBattle)
		{
			IsWaitPhaseEndPacket = true;
			int stageNum = 0;
			if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
			{
				stageNum = MonoSingleton<TempStorage>.Instance.SecretStageNum;
			}
			else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
			{
				stageNum = MonoSingleton<TempStorage>.Instance.TowerStageNum;
			}
			else
			{
				stageNum = MonoSingleton<TempStorage>.Instance.NormalStageNum;
			}
			NetBase_Request.Send(R_ID.RequestBattlePhaseEnd, 
			                     stageNum, 
			                     (byte)currPhase, bUser, AliveMercenary);

			while (IsWaitPhaseEndPacket)
				yield return null;

			if(isSuccess)
				GetExp(true);
			
			yield return new WaitForSeconds(2f);
		}

		if (isSuccess)
		{
			//눈 떠보기
			for (int i = 0; i < UnitList.Count; i++)
			{
				UnitState unitInfo = UnitList[i];
				StartCoroutine(unitInfo.gameObject.GetComponent<FaceEyeAnimation>().SetOpenEyes());
			}
		}
		
		if (isSuccess)
		{
			// When no unit has been recorded as the last attacker, the first ally in the queue is
			// used for the victory scene.
			if (MonoSingleton<TurnProcess>.Instance.LastAttackUnit == null)
			{
				for (int i = 0; i < UnitList.Count; i++)
				{
					UnitState unitInfo = UnitList[i];
					if (unitInfo.IsAllience)
					{
						MonoSingleton<TurnProcess>.Instance.LastAttackUnit = unitInfo;
						break;
					}
				}
			}
			
			StartCoroutine(MonoSingleton<DirectScene>.Instance.DirectStart(MonoSingleton<TurnProcess>.Instance.LastAttackUnit, null, 0));
			
			SetDefaultTimeScale(1f);
			for (int i = 0; i < UnitList.Count; i++)
			{
				UnitState unitInfo = UnitList[i];
				NGUITools.SetActive(unitInfo.UIPlayData.uiName.gameObject, false);
				Vector3 lookTargetPos = Camera.main.transform.position;
				lookTargetPos.y = 0;
				iTween.LookTo(unitInfo.gameObject, iTween.Hash("looktarget", lookTargetPos, "time", 0.1f));
				Animator anim = unitInfo.GetComponent<Animator>();
				anim.SetBool("Battle", false);
				anim.SetBool("LobbyIdle", true);
				MonoSingleton<EquipManager>.Instance.SetWeaponToBack(unitInfo.gameObject);
				
				// Random.Range with ints excludes the upper bound, so this yields 1 to 6, and 6 is
				// mapped to 7, giving emotion values 1 to 5 or 7.
				int rand = UnityEngine.Random.Range(1, 7);
				if (rand == 6)
					rand = 7;
				
				anim.SetInteger("EmotionNum", rand);
				// CurrEmotionNum is set one frame after EmotionNum.
				yield return null;
				
				anim.SetInteger("CurrEmotionNum", rand);
			}
			
			// The victory scene runs at time scale 1 for three seconds before the previous scale
			// is restored.
			yield return new WaitForSeconds(3f);
			ResetTimeScale();
		}
		
		while (MonoSingleton<GameManager>.Instance.IsReconnecting)
			yield return null;
		
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP)
		{
			NetBase_Request.Send(R_ID.RequestDuelStageEnd, isSuccess);
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
		{
			NetBase_Request.Send(R_ID.RequestFriendBattleEnd, isSuccess);
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
		{
			NetBase_Request.Send(R_ID.RequestSecretStageEnd, isSuccess);
		}
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			NetBase_Request.Send(R_ID.RequestTowerStageEnd, isSuccess, 0);
		}
		else
		{
			NetBase_Request.Send(R_ID.RequestBattleStageEnd, isSuccess);
		}
		
		if (GameSetting.GS_VIBERATE)
		{
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// isEnd true clears all active effects at battle end, false clears only debuffs and passives
	/// between phases; experience is granted in both cases except in tower, PvP and friend battles.
	/// </summary>
	void GetExp(bool isEnd)
	{
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			if (isEnd)
			{
				unitInfo.ClearSubActive();
			}
			else
			{
				unitInfo.ClearDebuffNPassive();
			}

			if (MonoSingleton<TempStorage>.Instance.StageType != eStageType.eInfiniteTower &&
				MonoSingleton<TempStorage>.Instance.StageType != eStageType.ePvP &&
			    MonoSingleton<TempStorage>.Instance.StageType != eStageType.eFriendBattle)
			{
				if (unitInfo.ThisUnitType == UnitType.Player &&
					GameSetting.MAX_CHARACTER_LEVEL > unitInfo.Level)
				{
					short nextLevel = unitInfo.UIPlayData.SetExp(unitInfo.Level, unitInfo.Exp, GetExpPoint, unitInfo.ThisUnitType);
					//서버에 정보 기록하기
					unitInfo.UpdateExpInfo(nextLevel, GetExpPoint);
				}
				else if (unitInfo.ThisUnitType == UnitType.Mercenary)
				{
					// A mercenary below the max level stored for it gains experience; if it is not
					// below that, it still gains while under the general mercenary level cap.
					if (MonoSingleton<UserInfo>.Instance.HaveMercenary[(byte)unitInfo.Key].iMaxLevel > unitInfo.Level)
					{
						short nextLevel = unitInfo.UIPlayData.SetExp(unitInfo.Level, unitInfo.Exp, GetExpPoint, unitInfo.ThisUnitType);
						//서버에 정보 기록하기
						unitInfo.UpdateExpInfo(nextLevel, GetExpPoint);
					}
					else if (GameSetting.MAX_MERC_LEVEL > unitInfo.Level)
					{
						short nextLevel = unitInfo.UIPlayData.SetExp(unitInfo.Level, unitInfo.Exp, GetExpPoint, unitInfo.ThisUnitType);
						//서버에 정보 기록하기
						unitInfo.UpdateExpInfo(nextLevel, GetExpPoint);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Opens the effect panel, waits until its first child Animation stops playing, then closes the
	/// panel.
	/// </summary>
	IEnumerator PlayPhaseEffect(G_ID gid)
	{
		Animation anim = MonoSingleton<UIManager>.Instance.OpenPanel(gid).GetComponentInChildren<Animation>();
		while(anim.isPlaying)
		{
			yield return null;
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(gid, true);
	}
	
	/// <summary>
	/// Shows a ground effect at the unit's spot, then half a second later activates the unit in
	/// battle state with its weapon trail.
	/// </summary>
	IEnumerator GetUnit(UnitState unitInfo)
	{
		GameObject go = MonoSingleton<ResourceManager>.Instance.GetResource_Effect("effect/etc/", 
		                                                                           "sacredground", 
		                                                                           unitInfo.gameObject, 
		                                                                           (byte)unitInfo.TileSize);
		go.transform.localPosition = Vector3.up * 0.05f;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		// The effect is created under the unit and then moved under this manager, so it keeps its
		// world position but does not follow the unit; it is destroyed after two seconds.
		go.transform.parent = MonoSingleton<BattleManager>.Instance.transform;
		Destroy(go, 2f);
		
		yield return new WaitForSeconds(0.5f);
		unitInfo.gameObject.SetActive(true);
		unitInfo.SetBattleState();
		SetTrail(unitInfo);
	}

	/// <summary>
	/// Rebuilds the queue from scratch: each unit's AP is (200 - iAP) * seedAP with seedAP = 10 *
	/// count / sum of (200 - iAP); with iAP 100 and 150 the terms are 100 and 50, seedAP is 20 /
	/// 150, the APs are about 13.3 and 6.7, and the unit with iAP 150 goes first.
	/// </summary>
	void SortUnit()
	{
		List<UnitState> temp = new List<UnitState>(UnitList);
		UnitList.Clear();
		_unitCount = 0;
		_unitTotalAP = 0;
		foreach (UnitState unit in temp)
		{
			_unitCount++;
			_unitTotalAP +=  (200 - unit.TotalStatus.iAP);
		}
		
		seedAP = 10 * (double)_unitCount / _unitTotalAP;
		foreach (UnitState unit in temp)
		{
			unit.AP = (200 - unit.TotalStatus.iAP) * seedAP;
			UpdateList(unit, true);
		}
	}
	
	/// <summary>
	/// UnitList holds only living units, so this reports whether the player is alive and appends
	/// the key of each living mercenary.
	/// </summary>
	bool CheckAliveUnit(ref Nettention.Proud.FastArray<byte> aliveMerc)
	{
		bool bUser = false;
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState unitInfo = UnitList[i];
			if (unitInfo.ThisUnitType == UnitType.Player)
			{
				bUser = true;
			}
			else if (unitInfo.ThisUnitType == UnitType.Mercenary)
			{
				aliveMerc.Add((byte)unitInfo.Key);
			}
		}
		
		return bUser;
	}
	
	IEnumerator SummonFriend_Coroutine()
	{
		//거리 체크
		int frontTile = 100;
		// Finds the lowest tile index among allies, starting from 100 when none is lower.
		for (int i = 0; i < UnitList.Count; i++)
		{
			UnitState checkUnit = UnitList[i];
			if (!checkUnit.IsAllience)
				continue;
			
			if (checkUnit.TileIndex < frontTile)
			{
				frontTile = checkUnit.TileIndex;
			}
		}
		
		// From 35 upward the search starts at 30; below that the index is rounded down to a
		// multiple of 5, so 17 becomes 15.
		if (frontTile >= 35)
		{
			frontTile = 30;
		}
		else
		{
			frontTile = frontTile / 5 * 5;
		}
		
		int summonTile = GetSummonTile(frontTile);
		
		if (summonTile >= 0)
		{
			// -1 marks the summon reply as pending; the loop below waits until something else sets
			// the result, and only a value of 1 counts as success.
			SummonFriendPaketResult = -1;
			while (MonoSingleton<GameManager>.Instance.IsReconnecting)
				yield return null;
			
			if (MonoSingleton<UnitManager>.Instance.selectFriend != null)
			{
				NetBase_Request.Send(R_ID.RequestFriendSummon, 
				                     MonoSingleton<UnitManager>.Instance.selectFriend.iUserIndex);
			}
			else if (MonoSingleton<TempStorage>.Instance.IsHelpMerc)
			{
				NetBase_Request.Send(R_ID.RequestFriendSummon, 0);
			}
			
			while (SummonFriendPaketResult == -1)
				yield return null;
			
			if (SummonFriendPaketResult == 1)
			{
				IsSummonWait = false;
				
				if (MonoSingleton<UnitManager>.Instance.selectFriend != null)
				{
					// The friend's help time is stamped with the current UTC time and the stored
					// friend selection is reset to -1.
					MonoSingleton<UnitManager>.Instance.selectFriend.sHelpTime = DateTime.UtcNow.ToString();
					MonoSingleton<TempStorage>.Instance.SelectHelpFriend = -1;
				}
				MonoSingleton<TempStorage>.Instance.IsUseHelpMerc = true;
				
				friendUnit.StartTile = summonTile;
				MonoSingleton<TileManager>.Instance.ArrangementUnit(friendUnit, false);
				MonoSingleton<GridManager>.Instance.SetUnitGrid(friendUnit);
				_nAllianceCount++;
				StartCoroutine(GetUnit(friendUnit));
				yield return new WaitForSeconds(2f);
				
				// The friend takes the head of the queue with the same AP as the current head, so
				// it gets the next turn.
				friendUnit.AP = UnitList[0].AP;
				UnitList.Insert(0, friendUnit);
				_scBattleMain.SummonFriendUI();
				
				// The friend's passives are applied against freshly built side lists, which
				// already include the friend.
				List<UnitState> allienceList = new List<UnitState>();
				List<UnitState> enemyList = new List<UnitState>();
				for (int i = 0; i<UnitList.Count; i++)
				{
					UnitState state = UnitList[i];
					
					if (state.IsAllience)
					{
						allienceList.Add(state);
					}
					else
					{
						enemyList.Add(state);
					}
				}
				
				//소환수 패시브 적용
				for (int j = 0; j < friendUnit.PassiveInfo.Count; j++)
				{
					AttackSkillInfo info = friendUnit.PassiveInfo[j];
					SkillInfo skillInfo = tb_skill.GetSkillInfo(info.nSkillIndex);
					
					ExcutePassive(skillInfo, info, friendUnit, ref allienceList, ref enemyList);
				}
				
				yield return new WaitForSeconds(1f);
			}			
		}
	}
	
	/// <summary>
	/// Returns a free tile for the friend, or -1 when none is free: it scans blocks of five indices
	/// from frontTile up to below 40, trying the offsets for the friend's job in order; job 1 from
	/// 15 tries 17, 18, 16, 19, 15, then 22 and so on.
	/// </summary>
	int GetSummonTile(int frontTile)
	{
		int friendJob = 0;
		// A help mercenary's job comes from the mercenary table; otherwise the selected friend's
		// class is used.
		if (MonoSingleton<TempStorage>.Instance.IsHelpMerc)
		{
			MercenaryInfo info = tb_merc.GetMercenaryInfo(MonoSingleton<UserInfo>.Instance.HelpMercIndex);
			friendJob = info.job;
		}
		else if (MonoSingleton<UnitManager>.Instance.selectFriend != null)
		{
			friendJob = MonoSingleton<UnitManager>.Instance.selectFriend.iClass;
		}
		
		int[] tileLoca = null;
		if (friendJob == 1)
		{
			int[] arr = {2, 3, 1, 4, 0};
			tileLoca = arr;
		}
		else if (friendJob == 2)
		{
			int[] arr = {7, 8, 6, 9, 5};
			tileLoca = arr;
		}
		else if (friendJob == 3)
		{
			int[] arr = {9, 5, 8, 6, 7};
			tileLoca = arr;
		}

		for (; frontTile < 40; frontTile+= 5)
		{
			for (int j=0; j<5; j++)
			{
				int tileIndex = frontTile + tileLoca[j];
				TileInfo tile = MonoSingleton<TileManager>.Instance.GetTileInfo(tileIndex);
				if (tile.Unit == null)
				{
					return tileIndex;
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Removes a dead unit from the tiles, grid, UI and turn queue, undoes its passives and updates
	/// the side count; its death animation starts at once unless the direct scene is in use, and
	/// until then it waits in _deathWaitUnit.
	/// </summary>
	public void UnitDeath(UnitState unit)
	{
		MonoSingleton<TileManager>.Instance.DeathUnit(unit.TileIndex);
		MonoSingleton<GridManager>.Instance.DeathUnit(unit);
		_scBattleMain.DeathUnit(unit);
		UnitList.Remove(unit);
		
		DeletePassive(unit);
		
		if (unit.IsAllience)
		{
			_nAllianceCount--;
		}
		else
		{
			_nEnemyCount--;
		}

		_nDeathUnitCount++;
		
		_deathWaitUnit.Add(unit);
		
		if (MonoSingleton<DirectScene>.Instance.Use == false)
		{
			StartDeath();
		}
	}
	
	/// <summary>
	/// Starts the death animation for every queued unit and clears its effects, then empties the
	/// queue.
	/// </summary>
	public void StartDeath()
	{
		for (int i = 0; i < _deathWaitUnit.Count; i++)
		{
			UnitState unit = _deathWaitUnit[i];
			unit.ClearSubActive();
			unit.SetAnimBoolean("Death", true);
		}
		_deathWaitUnit.Clear();
	}

	/// <summary>
	/// Finishes one pending death; only when none are pending and one side is empty does it go on
	/// to NextPhase, if enemies are gone and phases remain, or to BattleEnd.
	/// </summary>
	public void DeathUnit()
	{
		_nDeathUnitCount--;
		
		if (_nDeathUnitCount > 0)
			return;
		
		if (_nAllianceCount > 0 &&
		    _nEnemyCount > 0)
			return;

		if (_nEnemyCount == 0 &&
		    currPhase + 1 < maxPhase)
		{
			StartCoroutine(NextPhase());
		}
		else
		{
			StartCoroutine(BattleEnd());
		}
		
	}
	
	
	/// <summary>
	/// Stores the current scale so ResetTimeScale can restore it; only one level is kept, so a
	/// second call before the reset overwrites the stored value.
	/// </summary>
	public void SetDefaultTimeScale(float save)
	{
		_fOldTimeScale = Time.timeScale;
		SaveTimeScale = save;
		Time.timeScale = save;
	}
	
	public void ResetTimeScale()
	{
		// SaveTimeScale follows the restored value, so both stay in step after the reset.
		Time.timeScale = _fOldTimeScale;
		SaveTimeScale = Time.timeScale;
	}
}
