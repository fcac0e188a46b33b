/*
 * Runs one unit's turn as a chain of coroutines and callbacks that share SelectUnit, _moveList,
 * _sSkillAttackData and _cAttackTarget. TurnStart resets them and TurnReady chooses between death,
 * standing still, a scared walk or a normal turn. For a normal turn, GetMoveListNTarget picks the
 * skill, target and path, and Move and MoveEnd walk the path one tile at a time before Attack.
 * Attack spawns the effect, fills damage and may play a direct scene. The turn ends only after
 * both AttackEnd and EffectEnd report, and WaitTurnEnd then either closes the turn or restarts
 * Attack for a counterattack.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnProcess : MonoSingleton<TurnProcess>
{
	public UnitState SelectUnit = null;
	public UnitState LastAttackUnit = null;
	/// <summary>
	/// Counts completion reports from AttackEnd and EffectEnd; TurnEnd runs when the second one
	/// arrives, and the count goes back to 0.
	/// </summary>
	private int _nRecvCount = 0;
	/// <summary>
	/// Tile indices still to walk, in order. TileManager fills it through ref, and MoveEnd removes
	/// the front entry after each step.
	/// </summary>
	private List<int> _moveList = new List<int>();
	/// <summary>
	/// Skill icon chosen by GetMoveListNTarget. AttackStart reports it once and then nulls it, so
	/// base attacks and counters report nothing.
	/// </summary>
	private UIBattle_SkillIcon _scUseSkill = null;
	/// <summary>
	/// Motion, level, effect name and skill info for the attack about to run. GetMoveListNTarget or
	/// the counter branch of WaitTurnEnd writes it, and Attack and SetAttackState read it.
	/// </summary>
	private SkillAttackData _sSkillAttackData;
	/// <summary>
	/// Main target plus its multiTarget list. Null means no attack this turn, so Move and MoveEnd
	/// go straight to TurnEnd.
	/// </summary>
	private AttackableUnit _cAttackTarget = null;
	/// <summary>
	/// Effect spawned by Attack; AttackStart plays it, so Attack must have run first.
	/// </summary>
	private EffectProperty _scEffectProperty = null;
	public AttackableUnit AtteckTarget
	{
		get
		{
			return _cAttackTarget;
		}
	}
	
	public UnitState MainTarget
	{
		get
		{
			return _cAttackTarget != null ? _cAttackTarget.target : null;
		}
	}
	
	private void Awake()
	{
		// 클릭처리 때문에 BattleController 자식으로 돌림
		this.transform.parent = BattleManager.Instance.transform;
	}

	/// <summary>
	/// SelectUnit must already be set. The counter is reset here so a leftover report from an
	/// earlier turn cannot end this one early.
	/// </summary>
	public void TurnStart()
	{
		this._nRecvCount = 0;
		this._sSkillAttackData.Clear();
		this._cAttackTarget = null;

		this.SelectUnit.DamageInfo.Clear();
		
		StartCoroutine(this.TurnReady());
	}

	private System.Collections.IEnumerator TurnReady()
	{
		// Waits until the previous direct scene has been closed, since DirectEnd clears Use.
		while (DirectScene.Instance.Use)
			yield return null;

		GridManager.Instance.SetActiveGrid(this.SelectUnit, true);

		yield return StartCoroutine(this.SelectUnit.WaitAnimationEnd("Damage"));

		// start time 발동 확인
		AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 0);
		
		// HP is checked after the start-of-turn sub skill; a unit at 0 or below dies, and the turn
		// ends with no unit passed on.
		if (this.SelectUnit.HP <= 0)
		{
			BattleManager.Instance.UnitDeath(this.SelectUnit);

			BattleManager.Instance.EndTurnProcess(null);
			yield break;
		}
		else if (this.SelectUnit.IsNotMoveState())
		{
			// An immobile unit gets its sub skill step and ends the turn without moving or
			// attacking.
			AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 1);

			this.TurnEnd();
		}
		else if (this.SelectUnit.CheckSubState(EffectType.Scare))
		{
			// A scared unit walks through ScareMove instead; _cAttackTarget stays null, so that
			// walk ends in TurnEnd without an attack.
			this.SelectUnit.UIPlayData.SetStateAtTop(DamageType.eScare);

			StartCoroutine(this.ScareMove());
		}
		else
		{
			// Fills _cAttackTarget, _moveList and _sSkillAttackData together.
			this.GetMoveListNTarget();

			if (this._cAttackTarget != null)
			{
				eSkillPriority AttackPriority = Utility.GetPriority(this._sSkillAttackData.cSkillInfo);
				// For a first-priority buff aimed at itself, the unit keeps the buff but takes the
				// path the base attack would use, with that path's final entry dropped.
				if (AttackPriority == eSkillPriority.eFirstBuff
					&& this._sSkillAttackData.cSkillInfo.tTargetType == TargetType.Self)
				{
					// 0 blocks all movement, and int.MaxValue leaves the path unbounded, unlike
					// TryGetSkillTarget, which caps it at the unit's MaxMoveCount.
					var MaxMoveCount = this.SelectUnit.CheckSubState(EffectType.Not_Move) ? 0 : int.MaxValue;
					SkillInfo sSkillInfo = tb_skill.GetSkillInfo(this.SelectUnit.cBaseAttack.nBaseIndex);
					TileManager.Instance.GetMoveListNTarget (MaxMoveCount, this.SelectUnit, sSkillInfo, true, eSkillPriority.eEnd, ref this._moveList);
					if (this._moveList.Count > 0)
					{
						this._moveList.RemoveAt (this._moveList.Count - 1);
					}
				}
			}

			StartCoroutine(this.Move());
		}
	}

	private void TurnEnd()
	{
		StartCoroutine(this.WaitTurnEnd());
	}

	private System.Collections.IEnumerator WaitTurnEnd()
	{
		UIManager.Instance.GetPanel(G_ID.BATTLE_SKILLNAME).SendMessage("FinishMe", SendMessageOptions.DontRequireReceiver);

		// An open direct scene is closed first, and WaitTurnEnd waits for its end and die steps.
		if (DirectScene.Instance.Use)
		{
			yield return StartCoroutine(DirectScene.Instance.DirectEnd());
		}

		//배속 시 딜레이 제거
		if (PlayerPrefs.GetInt("speedup") == 1)
			BattleManager.Instance.SetDefaultTimeScale(GameManager.Instance.TimeScaleDouble);
		else
			BattleManager.Instance.SetDefaultTimeScale(GameManager.Instance.TimeScale);

		//카메라 숨김 초기화
		HideUnitProcess.Instance.EndHideUnit();

		GameObject goTraces = GameObject.Find("Traces");
		if (goTraces != null)
		{
			GameObject.Destroy(goTraces);
		}

		GridManager.Instance.SetActiveGrid(this.SelectUnit, false);
		
		// A set CounterUnit on the acting unit's own DamageInfo marks this attack as a counter, so
		// the turn closes here instead of chaining further.
		if (this.SelectUnit.DamageInfo.CounterUnit != null)
		{
			if (this.SelectUnit.DamageInfo.isDoubleCounter)
			{
				// The flag is cleared before Attack restarts, so a double counter gives exactly
				// one extra attack; it is skipped when the target is already dead.
				this.SelectUnit.DamageInfo.isDoubleCounter = false;

				if (this._cAttackTarget.target.HP > 0)
				{
					this.SelectUnit.UIPlayData.SetStateAtTop(DamageType.eDoubleCounterAttack);

					StartCoroutine(this.Attack());
				}
				else
				{
					BattleManager.Instance.EndTurnProcess(this.SelectUnit);
				}				
			}
			else
			{
				BattleManager.Instance.EndTurnProcess(this.SelectUnit);				
			}			
		}
		else
		{
			// Normal close: the turn is ended and the list updated before the end-of-turn sub
			// skill, and HP is checked after that step.
			this.SelectUnit.EndTurn();
			
			BattleManager.Instance.UpdateList(this.SelectUnit, false);

			// continue time 발동 확인
			AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 2);		//turn end 대응

			if (this.SelectUnit.HP <= 0)
			{
				BattleManager.Instance.UnitDeath(this.SelectUnit);

				BattleManager.Instance.EndTurnProcess(this.SelectUnit);
			}
			else if (this._cAttackTarget != null && this._cAttackTarget.target.DamageInfo.CounterUnit != null)
			{
				UnitState cUnitState = this._cAttackTarget.target;
				
				this._cAttackTarget = cUnitState.DamageInfo.CounterUnit;
				
				this._sSkillAttackData.nMotionIndex = 0;
				this._sSkillAttackData.bySkillLevel = cUnitState.cBaseAttack.byLevel;
				this._sSkillAttackData.strEffectName = cUnitState.cBaseAttack.strEffect;
				this._sSkillAttackData.cSkillInfo = tb_skill.GetSkillInfo(cUnitState.cBaseAttack.nBaseIndex);
				this.SelectUnit = cUnitState;
				
				yield return StartCoroutine(cUnitState.WaitAnimationEnd("Damage"));

				this.SelectUnit.UIPlayData.SetStateAtTop(DamageType.eCounterAttack);

				StartCoroutine(this.Attack());				
			}
			else
			{
				BattleManager.Instance.EndTurnProcess(this.SelectUnit);
			}
		}
	}

	private System.Collections.IEnumerator Move()
	{
		while (GameManager.Instance.IsReconnecting)
			yield return null;

		// An empty path means the target is already in range, or no target exists; the Not_Move
		// sub skill step only runs in the second case.
		if (this._moveList.Count == 0)
		{
			if (this._cAttackTarget != null)
				StartCoroutine(this.Attack());
			else
			{
				if (this.SelectUnit.CheckSubState(EffectType.Not_Move))
					AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 1);

				this.TurnEnd();
			}
		}
		else
		{
			StartCoroutine(this.Move(this._moveList[0]));
		}
	}

	private System.Collections.IEnumerator ScareMove()
	{
		while (GameManager.Instance.IsReconnecting)
			yield return null;

		// The sub skill step runs before the Not_Move check, so an immobile scared unit still gets
		// it.
		AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 1);

		if (this.SelectUnit.CheckSubState(EffectType.Not_Move))
		{
			this.TurnEnd();
			
			yield break;
		}

		TileManager.Instance.GetScareMoveTile(this.SelectUnit, ref this._moveList);

		if (this._moveList.Count == 0)
		{
			this.TurnEnd();
		}
		else
		{
			StartCoroutine(this.Move(this._moveList[0]));
		}
	}

	private System.Collections.IEnumerator Move(int moveIndex)
	{
		// Large units are placed by an offset from the tile position. If TileSize casts to 2,
		// moveSize is 1, and the goal shifts by +0.6 in x and -0.6 in z; a size that casts to 1
		// gives no shift.
		int moveSize = ((byte)this.SelectUnit.TileSize) - 1;

		Vector3 nextPos = TileManager.Instance.GetTilePosition(moveIndex);
		nextPos.x += 0.6f * moveSize;
		nextPos.z -= 0.6f * moveSize;
		// The height is kept from the unit so the facing and the tween stay level.
		nextPos.y = this.SelectUnit.transform.position.y;

		this.SelectUnit.transform.localRotation = Quaternion.LookRotation(nextPos - this.SelectUnit.transform.localPosition);

		this.SelectUnit.SetAnimBoolean("Move", true);

		yield return null;

		// Walks at 3 units per second, linearly. The completion callback is named MoveEnd, and
		// MoveEnd expects _moveList[0] to still be the tile just reached.
		iTween.MoveTo(this.SelectUnit.gameObject, iTween.Hash("position", nextPos, "speed", 3f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "MoveEnd"));

		if(this.SelectUnit.ThisUnitType != UnitType.Monster)
			AudioManager.Instance.Play("S_c_run1_0", true);

	}

	public void MoveEnd()
	{
		int moveIndex = this._moveList[0];
		// UnitMove gets the old TileIndex as the source, so TileIndex must be updated only after
		// this call.
		TileManager.Instance.UnitMove(this.SelectUnit, (byte)this.SelectUnit.TileSize, moveIndex, this.SelectUnit.TileIndex);

		this.SelectUnit.TileIndex = moveIndex;

		this._moveList.RemoveAt(0);

		if (this._moveList.Count == 0)
		{
			// The run sound is stopped only for non-monsters, matching where Move started it.
			if(this.SelectUnit.ThisUnitType != UnitType.Monster)
				AudioManager.Instance.Stop("S_c_run1_0");

			this.SelectUnit.SetAnimBoolean("Move", false);

			if (this._cAttackTarget != null)
				StartCoroutine(this.Attack());
			else
				this.TurnEnd();
		}
		else
		{
			StartCoroutine(this.Move(this._moveList[0]));
		}
	}

	private System.Collections.IEnumerator Attack()
	{
		while (GameManager.Instance.IsReconnecting)
			yield return null;

		// The sub skill step runs again here, so a turn that moved gets it both before the walk
		// (in Move or ScareMove with Not_Move) and before the attack.
		AttackProcess.Instance.ProcessSubSkill(this.SelectUnit, 1);

		this.LastAttackUnit = this.SelectUnit;
		
		EquipSetting setting = SelectUnit.GetComponent<EquipSetting>();
		if (setting != null)
		{
			setting.SetTrail_Emit( true);
		}

		// The look-at tween takes 0.2 s, and the wait below is a little longer so the turn
		// finishes first.
		iTween.LookTo(this.SelectUnit.gameObject, iTween.Hash("looktarget", this._cAttackTarget.target.transform, "time", 0.2f));

		// 공격 1프레임은 바라보는 시간
		yield return new WaitForSeconds(0.25f);

		GameObject goEffect = ResourceManager.Instance.GetResource_Effect(Utility.GetSkillEffectPath(this.SelectUnit.Job), this._sSkillAttackData.strEffectName, this.SelectUnit.gameObject, (byte)this.SelectUnit.TileSize);

		if (goEffect != null)
		{
			this._scEffectProperty = goEffect.GetComponent<EffectProperty>();
			this._scEffectProperty.TargetList.Clear();
			this._scEffectProperty.GoParent = this.SelectUnit.gameObject;

			// Skill levels are 1-based: level 1 reads nValue[0] and level 3 reads nValue[2]. A
			// value of 0 or less deals no damage.
			int nDamgePower = this._sSkillAttackData.cSkillInfo.nValue[this._sSkillAttackData.bySkillLevel - 1];

			// 아군이면 우리편, 적군이면 적군. 즉 둘이 같으면 버프
			// 공격류 스킬
			bool isBuff = false;
			// Attacker and target on the same side (both allies or both enemies) make this a buff,
			// which never gets a direct scene.
			if ((!this.SelectUnit.IsAllience && !this._cAttackTarget.target.IsAllience)
			    || (this.SelectUnit.IsAllience && this._cAttackTarget.target.IsAllience))
			{
				isBuff = true;
				DirectScene.Instance.Use = false;
			}

			this._scEffectProperty.TargetList.Add(this._cAttackTarget.target.gameObject);

			// Each target's DamageInfo is wiped and stamped with the skill before CalcDamage, so
			// the isCritical read below comes from this attack only.
			this._cAttackTarget.target.DamageInfo.Clear();
			this._cAttackTarget.target.DamageInfo.cSkillInfo = this._sSkillAttackData.cSkillInfo;
			this._cAttackTarget.target.DamageInfo.nSkillLevel = this._sSkillAttackData.bySkillLevel;
			if (isBuff == false)
			{	
				if (nDamgePower > 0)
				{
					AttackProcess.Instance.CalcDamage(nDamgePower, this._sSkillAttackData.cSkillInfo, this.SelectUnit, this._cAttackTarget.target);
				}
					// Tracer lines are drawn only for an allied attacker when no direct scene is
					// active.
					if(this.SelectUnit.IsAllience && DirectScene.Instance.Use == false)
	                {
						this._cAttackTarget.target.scTracer.AddTracer(this.SelectUnit.scEffectDummy.DmTop.transform, this._cAttackTarget.target.scEffectDummy.DmTop.transform, true);
	                }
			}

			for (int i = 0, iMax = this._cAttackTarget.multiTarget.Count; i < iMax; ++i)
			{
				this._scEffectProperty.TargetList.Add(this._cAttackTarget.multiTarget[i].gameObject);

				this._cAttackTarget.multiTarget[i].DamageInfo.Clear();
				this._cAttackTarget.multiTarget[i].DamageInfo.cSkillInfo = this._sSkillAttackData.cSkillInfo;
				this._cAttackTarget.multiTarget[i].DamageInfo.nSkillLevel = this._sSkillAttackData.bySkillLevel;
				if (isBuff == false)
				{	
					if (nDamgePower > 0)
					{
						AttackProcess.Instance.CalcDamage(nDamgePower, this._sSkillAttackData.cSkillInfo, this.SelectUnit, this._cAttackTarget.multiTarget[i]);
					}
					if(this.SelectUnit.IsAllience && DirectScene.Instance.Use == false)
						{
						this._cAttackTarget.multiTarget[i].scTracer.AddTracer(this.SelectUnit.scEffectDummy.DmTop.transform, this._cAttackTarget.multiTarget[i].scEffectDummy.DmTop.transform, true);
						}
				}
			}
			// The direct scene survives only if some target took a critical hit. If the main
			// target is not critical but multiTarget[1] is, Use stays true. With GS_DIRECT off,
			// Use is left as is.
			if (GameSetting.GS_DIRECT && DirectScene.Instance.Use)
			{
				bool Critical = false;
				Critical = this._cAttackTarget.target.DamageInfo.isCritical;
				if (Critical == false)
				{
					for (int i = 0, iMax = this._cAttackTarget.multiTarget.Count; i < iMax; ++i)
					{
						Critical = this._cAttackTarget.multiTarget[i].DamageInfo.isCritical;
						if (Critical == true)
							break;
					}
				}
				DirectScene.Instance.Use = Critical;
			}

			// DirectEnd is started here without waiting, so it runs alongside the rest of Attack.
			if (DirectScene.Instance.MultiTarget == true)
			{
				StartCoroutine(DirectScene.Instance.DirectEnd());
			}

			if (isBuff)
			{
				UIManager.Instance.GetPanel(G_ID.BATTLE_SKILLNAME).SendMessage("ShowMe", SendMessageOptions.DontRequireReceiver);

				yield return new WaitForSeconds(0.4f);
			}

			// Shows the skill name, fades the screen, then plays the scene for the skill's
			// scene_type.
			if (DirectScene.Instance.Use)
			{
				UIManager.Instance.GetPanel(G_ID.BATTLE_SKILLNAME).SendMessage("ShowMe", SendMessageOptions.DontRequireReceiver);

				// 충격이 어두워짐
				UIManager.Instance.OpenPanel(G_ID.FADE_IN_OUT, null);

				yield return new WaitForSeconds(0.4f);

				//Boss모델이 릭된 문제가 있어 다이렉트 타입을 수정함.(중형,대형 몬스터 6번 타입 예외처리.)
				bool bBoss = false;
				// Any unit larger than 1x1 (the attacker, the target or any multi target) moves
				// the scene up by one. With scene_type 4 and a 2x2 target, scene 5 plays.
				if (this._cAttackTarget.target.TileSize != TileSizeType._1x1)
				{
					bBoss = true;
				}
				if (this.SelectUnit.TileSize != TileSizeType._1x1)
				{
					bBoss = true;
				}
				if (bBoss == false)
				{
					for (int i = 0, iMax = this._cAttackTarget.multiTarget.Count; i < iMax; ++i)
					{
						if (this._cAttackTarget.multiTarget[i].TileSize != TileSizeType._1x1)
						{
							bBoss = true;
						}
						if (bBoss == true)
						{
							break;
						}
					}
				}
				if (bBoss == true)
				{
					yield return StartCoroutine(DirectScene.Instance.DirectStart(this.SelectUnit, this._cAttackTarget.target, this._sSkillAttackData.cSkillInfo.scene_type + 1));
				}
				else
				{
					yield return StartCoroutine(DirectScene.Instance.DirectStart(this.SelectUnit, this._cAttackTarget.target, this._sSkillAttackData.cSkillInfo.scene_type));
				}

				while (!DirectScene.Instance.Finish)
					yield return null;

				// 공격받고 있는 Unit 숨김
				yield return StartCoroutine(HideUnitProcess.Instance.StartHideUnit(this.SelectUnit, this._cAttackTarget.target, this._cAttackTarget.multiTarget));
				yield return null;
			}

			// Allied non-buff attacks get an extra 1 s pause before the effect is readied.
			if (isBuff == false && this.SelectUnit.IsAllience == true)
            {
				yield return new WaitForSeconds(1.0f);

			}

			// The attack now goes on through callbacks: AttackStart plays the effect, and
			// AttackEnd and EffectEnd each count toward ending the turn.
			this._scEffectProperty.SetReady();
		}
		else
		{
			// No effect resource means no hit at all, and the turn closes at once.
			this.TurnEnd();
		}
	}

	public void AttackEnd(UnitState unit)
	{
		// Tracers on every target are switched off before the animation parameters are reset.
		if (this._cAttackTarget.target != null)
			this._cAttackTarget.target.scTracer.AddTracer(null, null, false);

		if (this._cAttackTarget.multiTarget.Count > 0)
		{
			for (int i = 0, iMax = this._cAttackTarget.multiTarget.Count; i < iMax; ++i)
			{
				this._cAttackTarget.multiTarget[i].scTracer.AddTracer(null, null, false);
			}
		}

		EquipSetting setting = unit.GetComponent<EquipSetting>();
		if (setting != null)
		{
			setting.SetTrail_Emit(false);
		}

		unit.SetAnimInteger("SkillType", 0);
		unit.SetAnimInteger("ActionType", 0);

		this._nRecvCount += 1;

		// Only the second of the two reports ends the turn, whichever one arrives first.
		if (this._nRecvCount == 2)
		{
			this._nRecvCount = 0;

			this.TurnEnd();
		}
	}

	public void EffectEnd()
	{
		this._nRecvCount += 1;

		if (this._nRecvCount == 2)
		{
			this._nRecvCount = 0;

			this.TurnEnd();
		}
	}
	
	public System.Collections.IEnumerator SetAttackState(bool bCasting, bool bCharging, ActionStateType tAction)
	{
		while (GameManager.Instance.IsReconnecting)
			yield return null;
		
		// Waits for the walk animation to finish, plus 0.2 s, before the attack parameters are
		// set.
		yield return StartCoroutine(this.SelectUnit.WaitAnimationEnd("Move"));

		yield return new WaitForSeconds(0.2f);

		this.SelectUnit.SetAnimInteger("ActionType", (byte)tAction);

		if (this.SelectUnit.ThisUnitType != UnitType.Monster)
		{
			this.SelectUnit.SetAnimInteger("SkillType", this._sSkillAttackData.nMotionIndex);
		}
		else
		{
			SkillStateType tSkill = SkillStateType.None;

			// Monsters map their flags to a skill state: both set gives CastingCharging, only one
			// gives Casting or Charging, and neither gives None.
			if (bCasting && bCharging)
				tSkill = SkillStateType.CastingCharging;
			else if (bCasting)
				tSkill = SkillStateType.Casting;
			else if (bCharging)
				tSkill = SkillStateType.Charging;

			this.SelectUnit.SetAnimBoolean("Charging", bCharging);
			this.SelectUnit.SetAnimInteger("SkillType", (byte)tSkill);
		}

		this.AttackStart();
	}

	public void AttackStart()
	{
		if (this._scUseSkill != null)
		{
			// The chosen skill is reported once per attack; nulling it stops counters from
			// reporting it again.
			BattleManager.Instance.GetBattleMain.UseSkill(this._scUseSkill, this.SelectUnit.IsAllience);

			this._scUseSkill = null;
		}

		this._scEffectProperty.PlayEffect();
	}

	// 실제 target도 정해줌
	private void GetMoveListNTarget()
	{
		// Skill choice depends on mode. A silenced unit always falls to the base attack. Without a
		// reserved skill, automatic play picks among usable skills. A reserved skill with a target
		// is used directly. A reserved skill for this unit without a target only sets a path.
		List<UseableSkill> useableList = new List<UseableSkill>();

		if (this.SelectUnit.CheckSubState(EffectType.Silence) == false)
		{
			if (BattleManager.Instance.ReserveUnitSkill == null)
			{
				if (BattleManager.Instance.IsAutoBattle
				    || TempStorage.Instance.StageType == eStageType.ePvP
				    || TempStorage.Instance.StageType == eStageType.eFriendBattle
				    || this.SelectUnit.ThisUnitType == UnitType.Monster)
				{
					UIBattle_SkillIcon firstSkillIcon = null;
					// Collects every skill off cooldown that shares the priority of the first
					// skill found to have a target. For example, with B (priority 1) on target, C
					// (priority 1) off target and D (priority 2), D ends the loop and only B is
					// kept.
					for (int i = 0; i < this.SelectUnit.linkSkillIcon.Count; i++)
					{
						UIBattle_SkillIcon useSkillIcon = this.SelectUnit.linkSkillIcon[i];

						if (useSkillIcon.IsCoolTime)
							continue;
						else if (firstSkillIcon != null && firstSkillIcon.Priority != useSkillIcon.Priority)
							break;

						// Each call overwrites _moveList, so a copy of the path is kept with each
						// usable skill and restored for the one picked at random.
						AttackableUnit useSkillTarget = TryGetSkillTarget(useSkillIcon, false);
						if (useSkillTarget != null)
						{
							firstSkillIcon = useSkillIcon;

							UseableSkill addSkill;
							addSkill.info = useSkillIcon;
							addSkill.target = useSkillTarget;
							addSkill.moveList = new List<int>(this._moveList);

							useableList.Add(addSkill);
						}
					}
				}
			}
			else if (BattleManager.Instance.ReserveTarget != null)
			{
				UseableSkill addSkill;
				addSkill.info = BattleManager.Instance.ReserveUnitSkill;
				addSkill.target = BattleManager.Instance.ReserveTarget;
				// A null path leaves _moveList as it is when this skill is applied.
				addSkill.moveList = null;

				useableList.Add (addSkill);
			}
			else if (BattleManager.Instance.ReserveUnitSkill.LinkUnit == this.SelectUnit)
			{
				//대상이 따로 잡혀 있지 않은 경우 공격 대상을 구하는데.
				//m_moveList에 그 경로가 담기게 됨.
				var MaxMoveCount = this.SelectUnit.CheckSubState(EffectType.Not_Move) ? 0 : int.MaxValue;
				SkillInfo sSkillInfo = tb_skill.GetSkillInfo(this.SelectUnit.cBaseAttack.nBaseIndex);
				// Only the path is set and _cAttackTarget stays null, so the unit walks and then
				// ends its turn without attacking.
				TileManager.Instance.GetMoveListNTarget (MaxMoveCount, this.SelectUnit, sSkillInfo, true, eSkillPriority.eEnd, ref this._moveList);
				return;
			}
		}

		// The base-attack fallback also covers a reserved skill that belongs to another unit. A
		// null result leaves _sSkillAttackData as cleared in TurnStart.
		if (useableList.Count == 0)
		{
			// 자동전투 이전에 사용안함을 선택
			// 종결되는 평타!
			var MaxMoveCount = this.SelectUnit.CheckSubState(EffectType.Not_Move) ? 0 : int.MaxValue;
			SkillInfo sSkillInfo = tb_skill.GetSkillInfo(this.SelectUnit.cBaseAttack.nBaseIndex);
			this._cAttackTarget = TileManager.Instance.GetMoveListNTarget (MaxMoveCount, this.SelectUnit, sSkillInfo, true, eSkillPriority.eEnd, ref this._moveList);
			//이동마저 불가한 경우
			if (this._cAttackTarget != null)
			{
				this._sSkillAttackData.nMotionIndex = 0;
				this._sSkillAttackData.bySkillLevel = this.SelectUnit.cBaseAttack.byLevel;
				this._sSkillAttackData.strEffectName = this.SelectUnit.cBaseAttack.strEffect;
				this._sSkillAttackData.cSkillInfo = sSkillInfo;
			}
		}
		else
		{
			// The upper bound of the int Range is excluded, so every index is valid; each listed
			// skill is equally likely.
			var randomIndex = Random.Range(0, useableList.Count);
			var useable = useableList[randomIndex];
			if (useable.moveList != null)
				this._moveList = useable.moveList;

			this._sSkillAttackData.nMotionIndex = useable.info.AttackInfo.nAnimationNum;
			this._sSkillAttackData.bySkillLevel = useable.info.SkillLevel;
			this._sSkillAttackData.strEffectName = useable.info.AttackInfo.strEffect;
			this._sSkillAttackData.cSkillInfo = useable.info.unitSkillInfo;
			this._cAttackTarget = useable.target;
			this._scUseSkill = useable.info;

			SkillToolTipInfo UseToolTipInfo = MonoSingleton<TableManager>.Instance.GetSkillToolTipInfo (useable.info.unitSkillInfo.nIndex);
			if(UseToolTipInfo != null)
				UIManager.Instance.GetPanel (G_ID.BATTLE_SKILLNAME).SendMessage ("SetSkillName", UseToolTipInfo.strName, SendMessageOptions.DontRequireReceiver);

			// Every chosen skill turns the direct scene on; Attack later turns it off for buffs or
			// hits without a critical.
			DirectScene.Instance.Use = true;
		}
	}

	/// <summary>
	/// Ties a candidate skill to its target and to a copy of the path found for it.
	/// </summary>
	private struct UseableSkill
	{
		public AttackableUnit target;
		public UIBattle_SkillIcon info;
		public List<int> moveList;
	}

	/// <summary>
	/// 들어온 스킬 정보 팔아와 사용 가능 여부를 반환해줌.
	/// </summary>
	/// <param name="info">The skill info.</param>
	/// <param name="isForce">이동 여부와 상관없이 타겟만 반환 유무.</param>
	/// <returns>스킬 사용 가능하면 Target UnitState를 그렇지 않다면 null을 반환.</returns>
	public AttackableUnit TryGetSkillTarget(UIBattle_SkillIcon info, bool isForce)
	{
		var MaxMoveCount = this.SelectUnit.CheckSubState(EffectType.Not_Move) ? 0 : this.SelectUnit.MaxMoveCount;
		AttackableUnit target = TileManager.Instance.GetMoveListNTarget(MaxMoveCount, this.SelectUnit, info.unitSkillInfo, isForce, info.Priority, ref this._moveList);

		return target;
	}
}
