/*
 * Plays one skill's effects and sounds and reports when the whole sequence is over. SetReady fixes
 * how many damage calls to expect and starts the attack state. PlayEffect then spawns casting,
 * charging and action effects on the caster and, per combo, either projectiles or bursts on every
 * target. Projectiles fly with iTween and call back EffectMoveEnd, which spawns that combo's
 * bursts on the hit target. The first burst of each set calls DamageProcess, which counts calls
 * and, once all are in, ends the turn's effect and destroys this object; stored delays and
 * lifetimes are multiplied by 0.033 to get seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectProperty : MonoBehaviour
{
	[HideInInspector] public List<EffectData> CastingList = new List<EffectData>();
	[HideInInspector] public List<EffectData> ChargingList = new List<EffectData>();
	[HideInInspector] public List<EffectData> ActionList = new List<EffectData>();

	[HideInInspector] public SoundData CastingSound = new SoundData();
	[HideInInspector] public SoundData ChargingSound = new SoundData();
	[HideInInspector] public SoundData ActionSound = new SoundData();

	[HideInInspector] public List<FireCombo> FireList = new List<FireCombo>();
	[HideInInspector] public List<BombData>  BombList = new List<BombData>();

	[HideInInspector] public bool  Casting = false;
	[HideInInspector] public bool  Charging = false;
	[HideInInspector] public bool  Action = false;
	[HideInInspector] public float ChargingAnimationTime = 0;
	[HideInInspector] public ActionStateType ActionType = ActionStateType.Default;

	public GameObject GoParent
	{
		get { return _goParent; }
		set { _goParent = value; }
	}

	public List<GameObject> TargetList
	{
		get { return _targetList; }
	}

	[HideInInspector] public bool IsExistFire = false;
	[HideInInspector] public int ComboCount = 0;
	[HideInInspector] public bool IsTimeEvent = false;
	
	[SerializeField]
	private GameObject _goParent = null;
	[SerializeField] 
	private List<GameObject> _targetList = new List<GameObject>();

	private int _nTriggerCount = 0;
	private int _nEffectEndCount = 0;

	/// <summary>
	/// Empties every list, including each burst set's inner list, and drops references when this
	/// object is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		CastingList.Clear();
		ChargingList.Clear();
		ActionList.Clear();

		FireList.Clear();

		for(int nCombo = 0; nCombo < BombList.Count; ++nCombo)
		{
			BombList[nCombo].BombList.Clear();
			BombList[nCombo].SoundInfo = null;
		}

		BombList.Clear();
		_targetList.Clear();
		
		CastingSound = null;
		ChargingSound = null;
		ActionSound = null;

		_goParent = null;
	}

	public void SetReady()
	{
		// Each combo deals one damage call per target, so two targets with three combos expect 6
		// calls. This must run before PlayEffect so DamageProcess has the total to compare
		// against.
		_nTriggerCount = _targetList.Count * ComboCount;
		StartCoroutine(TurnProcess.Instance.SetAttackState(Casting, Charging, ActionType));
	}

	public void PlayEffect()
	{
		// Optional time and stop event components on this object are applied before any effect
		// coroutine starts.
		AnimationTimeEvent animationTimeEvent = gameObject.GetComponent<AnimationTimeEvent>();
		if(animationTimeEvent != null && animationTimeEvent.enabled)
		{
			animationTimeEvent.ApplyTimeEvent();
		}

		AnimationStopEvent animationStopEvent = gameObject.GetComponent<AnimationStopEvent>();
		if(animationStopEvent != null)
		{
			animationStopEvent.AnimationStop(_goParent);
		}

		if(Casting == true)
		{	// 캐스팅 이펙트
			for(int nCnt = 0, nMax = CastingList.Count; nCnt < nMax; ++nCnt)
			{
				StartCoroutine( CreateEffectData(CastingList[nCnt]) );
			}
		}

		// Sounds play whenever their name is set, whether or not the matching Casting, Charging or
		// Action flag is on.
		if(!string.IsNullOrEmpty(CastingSound.strName))
		{	// 캐스팅 사운드
			StartCoroutine(CreateSoundData(CastingSound));
		}		

		if(Charging == true)
		{   // 차징
			// The charging time uses the same 0.033 scale as effect delays, so 60 becomes 1.98
			// seconds.
			_goParent.GetComponent<UnitState>().ChargingEnd(ChargingAnimationTime * 0.033f);
			for(int nCnt = 0, nMax = ChargingList.Count; nCnt < nMax; ++nCnt)
			{
				StartCoroutine(CreateEffectData(ChargingList[nCnt]));
			}
		}

		if(!string.IsNullOrEmpty(ChargingSound.strName))
		{	// 차징 사운드
			StartCoroutine(CreateSoundData(ChargingSound));
		}

		if(Action == true)
		{   // 액션
			for(int nCnt = 0, nMax = ActionList.Count; nCnt < nMax; ++nCnt)
			{
				StartCoroutine(CreateEffectData(ActionList[nCnt]));
			}
		}

		if(!string.IsNullOrEmpty(ActionSound.strName))
		{	// 액션
			StartCoroutine(CreateSoundData(ActionSound));
		}

		// Each combo index reads FireList[nCombo] or BombList[nCombo], so the chosen list needs at
		// least ComboCount entries. With IsExistFire set, bursts and their sound wait until each
		// projectile lands.
		for(int nCombo = 0; nCombo < ComboCount; ++nCombo)
		{
			if(IsExistFire == true)
			{
				StartCoroutine(CreateFire(FireList[nCombo], nCombo));
			}
			else
			{
				BombData bomb = BombList[nCombo];

				for(int nEffect = 0, nMax = bomb.BombList.Count; nEffect < nMax; ++nEffect)
				{
					StartCoroutine(CreateBomb(bomb.BombList[nEffect], nCombo, nEffect));
				}

				if(!string.IsNullOrEmpty(bomb.SoundInfo.strName))
				{	// 폭발 사운드
					StartCoroutine(CreateSoundData(bomb.SoundInfo));
				}
			}
		}
	}

	/// <summary>
	/// Waits the scaled delay only when it is positive, then spawns the effect on the caster. A
	/// missing prefab skips both the wait and the spawn.
	/// </summary>
	IEnumerator CreateEffectData(EffectData data)
	{
		if(data.goEffect != null)
		{
			if(data.fDelay > 0)
			{
				yield return new WaitForSeconds(data.fDelay * 0.033f);
			}

			CreateEffect(data.goEffect, _goParent, data.fLifeTime, data.tPosType, data.v3AddPos, data.v3Scale, data.fParicleSize, data.bNonScale);
		}
	}

	/// <summary>
	/// When fLifeTime is positive, a second coroutine stops the sound by name after that scaled
	/// time. The load type setting picks the AudioManager call, and the non-asset-bundle path
	/// lowercases the name.
	/// </summary>
	IEnumerator CreateSoundData(SoundData info)
	{
		if(info.fDelayTime > 0)
		{
			yield return new WaitForSeconds(info.fDelayTime * 0.033f);
		}

		if(info.fLifeTime > 0)
		{
			StartCoroutine( SoundForceEnd(info.strName, info.fLifeTime) );
		}

		if(GameSetting.SkillSoundLoadType == LoadType.AssetBundle)
		{
			AudioManager.Instance.Play(info.strName, true);
		}
		else
		{
			AudioManager.Instance.Play_SkillTool(info.strName.ToLower(), true);
		}
	}

	/// <summary>
	/// Stops through the same AudioManager path that CreateSoundData chose, based on the same
	/// setting.
	/// </summary>
	IEnumerator SoundForceEnd(string soundName, float time)
	{
		yield return new WaitForSeconds(time * 0.033f);

		if(GameSetting.SkillSoundLoadType == LoadType.AssetBundle)
		{
			AudioManager.Instance.Stop(soundName);
		}
		else
		{
			AudioManager.Instance.Stop_SkillTool(soundName);
		}
	}

	/// <summary>
	/// Spawns one projectile per target at the caster's tPosType point.
	/// </summary>
	IEnumerator CreateFire(FireCombo combo, int index)
	{
		if(combo.fDelay > 0)
		{
			yield return new WaitForSeconds(combo.fDelay * 0.033f);
		}
		
		if(combo.goEffect != null)
		{
			foreach(GameObject goTarget in _targetList)
			{
				GameObject goEffect = CreateEffect(combo.goEffect, _goParent, combo.fLifeTime, combo.tPosType, combo.v3AddPos, combo.v3Scale, combo.fParicleSize, combo.bNonScale);
				// Unparenting lets the projectile move in world space, and it keeps the caster's
				// local rotation.
				goEffect.transform.parent        = null;
				goEffect.transform.localRotation = _goParent.transform.localRotation;

				Hashtable param = new Hashtable();
				// 타겟의 위치 재정립
				Transform tf = null;
				
				// tTargetPosType picks the target's dummy point, and Bottom uses the target root.
				// The projectile faces that point's position at launch.
				EffectDummy ed = goTarget.GetComponent<EffectDummy>();
				if(combo.tTargetPosType == EffectPosition.Weapon)
				{
					tf = ed.DmWeapon.transform;
					param.Add("position", tf);
					param.Add("looktarget", tf.position);
				}
				else if(combo.tTargetPosType == EffectPosition.Center)
				{
					tf = ed.DmCenter.transform;
					param.Add("position", tf);
					param.Add("looktarget", tf.position);
				}
				else if(combo.tTargetPosType == EffectPosition.Top)
				{
					tf = ed.DmTop.transform;
					param.Add("position", tf);
					param.Add("looktarget", tf.position);
				}
				else if(combo.tTargetPosType == EffectPosition.Bottom)
				{
					tf = goTarget.transform;
					param.Add("position", tf);
					param.Add("looktarget", tf.position);
				}
				// Because a speed is given rather than a time, travel time grows with distance. On
				// arrival iTween calls EffectMoveEnd on this object with effectParam.
				param.Add("speed", combo.fFireSpeed);
				param.Add("easetype", iTween.EaseType.linear);
				param.Add("oncompletetarget", gameObject);
				param.Add("oncomplete", "EffectMoveEnd");

				// The burst list and sound come from BombList at the same combo index, so BombList
				// must have an entry for every fired combo.
				EffectEndParam effectParam = new EffectEndParam(index, goEffect, goTarget, BombList[index].SoundInfo, BombList[index].BombList);
				param.Add("oncompleteparams", effectParam);

				iTween.MoveTo(goEffect, param);
			}
		}
	}

	/// <summary>
	/// After the scaled delay, the burst is spawned on every target. Only entry 0 of a burst set
	/// triggers damage, so a target takes one damage call per combo however many burst entries
	/// there are.
	/// </summary>
	IEnumerator CreateBomb(BombCombo combo, int index, int effectNum)
	{
		if(combo.fDelay > 0)
		{
			yield return new WaitForSeconds(combo.fDelay * 0.033f);
		}

		foreach(GameObject goTarget in _targetList)
		{
			if(combo.goEffect != null)
			{
				CreateEffect(combo.goEffect, goTarget, combo.fLifeTime, combo.tPosType, combo.v3AddPos, combo.v3Scale, combo.fParicleSize, combo.bNonScale);
			}

			if(effectNum == 0)
			{
				StartCoroutine(DamageProcess(goTarget, index));
			}
		}
	}

	/// <summary>
	/// Single-target counterpart of CreateBomb, used after a projectile lands. The same rule
	/// applies: only entry 0 deals damage.
	/// </summary>
	IEnumerator CreateFireBomb(BombCombo combo, int index, int effectNum, GameObject target)
	{
		if(combo.fDelay > 0)
		{
			yield return new WaitForSeconds(combo.fDelay * 0.033f);
		}

		if(combo.goEffect != null)
		{
			CreateEffect(combo.goEffect, target, combo.fLifeTime, combo.tPosType, combo.v3AddPos, combo.v3Scale, combo.fParicleSize, combo.bNonScale);
		}

		if(effectNum == 0)
		{
			StartCoroutine(DamageProcess(target, index));
		}
	}

	/// <summary>
	/// Every call is counted. When the count reaches the total from SetReady, it waits frame by
	/// frame while IsTimeEvent stays true, then reports the effect end and destroys this object,
	/// which also stops its remaining coroutines.
	/// </summary>
	IEnumerator DamageProcess(GameObject goTarget, int currCombo)
	{
		_nEffectEndCount++;

		UnitState attacker = _goParent.GetComponent<UnitState>();
		UnitState target   = goTarget.GetComponent<UnitState>();
		AttackProcess.Instance.DamageProcess(attacker, target, ComboCount, currCombo, ActionType);

		if(_nEffectEndCount == _nTriggerCount)
		{
			while(IsTimeEvent == true)
			{
				yield return null;
			}

			TurnProcess.Instance.EffectEnd();
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Instantiates the prefab inactive and schedules its destruction after the scaled lifetime
	/// when that is positive. It then places the copy under the chosen dummy point of goParent at
	/// addPos with no rotation and activates it. goParent must carry both EffectDummy and
	/// UnitState.
	/// </summary>
	private GameObject CreateEffect(GameObject goSourceEffect, GameObject goParent, float lifeTime, EffectPosition tPos, Vector3 addPos, Vector3 scale, float particleSize, bool nonScale)
	{
		if(goSourceEffect == null)
		{
			return null;
		}
		GameObject goEffect      = Instantiate(goSourceEffect) as GameObject;
		goEffect.SetActive(false);
		
		if(lifeTime > 0)
		{
			Destroy(goEffect, lifeTime * 0.033f);
		}

		EffectDummy ed = goParent.GetComponent<EffectDummy>();
		if(tPos == EffectPosition.Weapon)
		{
			goEffect.transform.parent = ed.DmWeapon.transform;
		}
		else if(tPos == EffectPosition.Center)
		{
			goEffect.transform.parent = ed.DmCenter.transform;
		}
		else if(tPos == EffectPosition.Top)
		{
			goEffect.transform.parent = ed.DmTop.transform;
		}
		else if(tPos == EffectPosition.Bottom)
		{
			goEffect.transform.parent = goParent.transform;
		}
		goEffect.transform.localPosition = addPos;
		goEffect.transform.localRotation = Quaternion.identity;
		// Centre effects are detached after placement, so they stay where they spawned instead of
		// following the unit.
		if(tPos == EffectPosition.Center)
		{
			goEffect.transform.parent = null;
		}
		goEffect.SetActive(true);
		
		UnitState unitState = goParent.GetComponent<UnitState>();
		
		if(nonScale == false)
		{
			// Scaling by the unit's tile size is skipped when nonScale is set. Every spawned
			// effect is also registered in the unit's EffectList.
			ResourceManager.Instance.SetEffectTransform(goEffect, scale, (byte)unitState.TileSize, particleSize);
		}
		
		// 유니트가 가지고 있다.
		unitState.EffectList.Add(goEffect);
		
		return goEffect;
	}

	/// <summary>
	/// Destroys the landed projectile 0.2 seconds later and starts that combo's bursts and sound on
	/// the hit target.
	/// </summary>
	public void EffectMoveEnd(EffectEndParam effectParam)
	{
		Destroy(effectParam.goEffect, 0.2f);

		for(int nCnt = 0,nMax = effectParam.listBomb.Count; nCnt < nMax; ++nCnt)
		{
			StartCoroutine(CreateFireBomb(effectParam.listBomb[nCnt], effectParam.nCurrCombo, nCnt, effectParam.goTarget));
		}

		// 타격 사운드
		if(!string.IsNullOrEmpty(effectParam.soundInfo.strName))
		{	// 폭발 사운드
			StartCoroutine(CreateSoundData(effectParam.soundInfo));
		}
	}
}
