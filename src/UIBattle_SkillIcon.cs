/*
 * Drives one skill button in the battle HUD. SetSkill loads the skill data and works out its
 * adjusted cooldown. StartCoolTime arms a countdown, and Update advances it each frame with a
 * shrinking overlay and an optional seconds label. Clicks toggle a single reserved skill that is
 * shared through BattleManager.ReserveUnitSkill. The linked unit must be set before SetSkill runs,
 * and Awake must have fetched the battle main panel before a click or SetDeath uses it. Once
 * SetDeath runs, StartCoolTime, SetEnable and clicks all return early.
 */
using UnityEngine;

public class UIBattle_SkillIcon : MonoBehaviour {
	// 인스펙터 쪽에서 UI 연결
	[SerializeField]
	private UISprite _uiSpriteIcon = null;
	[SerializeField]
	private UISprite _uiSpriteCoolTime = null;
	[SerializeField]
	private UILabel _uiLabelCoolTime = null;

	[SerializeField]
	private UILabel _uiLabelReserv = null;
	[SerializeField]
	private TweenAlpha _twAlpha = null;
	[SerializeField]
	private UnitState _linkUnitState = null;
	[SerializeField]
	private UISpriteAnimation _scClickEffect;

	// 쿨 시간 관련
	private float _fCurrCoolTime = 0.0f;
	private float _fMaxTime = 0.0f;
	private int _nSkillCoolTime = 0;
	private bool _isCoolTime = false;
	private bool _isDeath = false;
	private bool _isShowTime = true;
	private short _nSkillIndex = 0;
	private byte _bySkillLevel = 1;

	// 코드로 받아오는 UI
	private UIBattle_Main _scBattleMain = null;
	private AttackSkillInfo _attackInfo = null;
	private UIToolTipMessage _scTipMsg = null;

	[HideInInspector]
	public eSkillPriority Priority = eSkillPriority.eEnd;

	[HideInInspector]
	public SkillInfo unitSkillInfo = null;

	public bool IsCoolTime { get { return _isCoolTime; } }
	public AttackSkillInfo AttackInfo { get { return _attackInfo; } }
	public byte SkillLevel {
		get { return _bySkillLevel; }
		set { _bySkillLevel = value; }
	}
	/// <summary>
	/// Assigning a unit also registers this icon with it through LinkSkillUI, so a null value would
	/// throw inside the setter.
	/// </summary>
	public UnitState LinkUnit {
		get { return _linkUnitState; }
		set { _linkUnitState = value;
			_linkUnitState.LinkSkillUI (this);
		}
	}

	private void Awake()
	{
		_uiSpriteCoolTime.gameObject.SetActive (false);
		_uiLabelCoolTime.gameObject.SetActive (false);
		_uiSpriteCoolTime.fillAmount = 0;
		_uiLabelCoolTime.text = string.Empty;

		_twAlpha.enabled = false;
		_uiLabelReserv.gameObject.SetActive (false);

		UIManager uiMan = MonoSingleton<UIManager>.Instance;
		_scBattleMain = uiMan.GetPanel(G_ID.BATTLE_MAIN).GetComponent<UIBattle_Main>();
		_scTipMsg = GetComponent<UIToolTipMessage>();
	}

	// 파티에서 스킬을 가져올 때 사용하는 메소드
	public void SetSkill(short index, byte skLevel, AttackSkillInfo attackInfo, SkillInfo skillInfo = null)
	{
		_nSkillIndex = index;
		_bySkillLevel = skLevel;
		_attackInfo = attackInfo;

		if( skillInfo != null )
			unitSkillInfo = skillInfo;
		else
			unitSkillInfo = tb_skill.GetSkillInfo(index);

		// The option values scale the base cooldown in steps of 0.01%: with nCoolTime 10000, a
		// down value of 2000 and an up value of 0, the result is 10000 + (0 - 2000) = 8000.
		// Convert.ToInt32 rounds the net change to the nearest integer.
		int nCoolDn = _linkUnitState.GetEffectOptionValue (EffectType.CoolTime_Down_Percent);
		int nCoolUp = _linkUnitState.GetEffectOptionValue (EffectType.CoolTime_Up_Percent);

		double increaseDecreaseDn = unitSkillInfo.nCoolTime * nCoolDn * 0.0001;
		double increaseDecreaseUp = unitSkillInfo.nCoolTime * nCoolUp * 0.0001;
		_nSkillCoolTime = unitSkillInfo.nCoolTime + System.Convert.ToInt32 (increaseDecreaseUp - increaseDecreaseDn);

		_uiSpriteIcon.spriteName = Utility.GetSkillIconName (index, true);
		// The overlay is drawn at about 78% opacity (200 of 255).
		_uiSpriteCoolTime.alpha = 200.0f / 255.0f;
	}

	public void StartCoolTime(bool showTime, float time = 0)
	{
		if (_isDeath == true)	return; // 기사 폐지

		if (_isCoolTime == true)
		{
			// While a countdown runs, a new request replaces it only if it is at least as long as
			// the time left. For example, with max 8 and 5 elapsed, 3 seconds remain, so a request
			// of 4 restarts the timer at 4. The replacement always uses the time argument, even
			// when showTime is true.
			if(_fMaxTime - _fCurrCoolTime <= time)	// 원래 쿨타임이 더 짧게 남았으면
			{
				_isShowTime		= showTime;
				if (!showTime)	_uiLabelCoolTime.gameObject.SetActive(false);
				_fCurrCoolTime	= 0.0f;
				_fMaxTime		= time;
			}
			return;
		}
		
		// A fresh countdown uses the skill's cooldown converted to seconds (8000 becomes 8.0) when
		// showTime is true, and the passed time otherwise.
		_fCurrCoolTime	= 0.0f;
		_isCoolTime		= true;
		_isShowTime		= showTime;

		// key가 showTime이면 skillinfo의 cooltime을 가져오고,
		// 그렇지 않으면 파라미터로 넘어온 time을 가져온다.
		if (showTime)
			_fMaxTime = _nSkillCoolTime * 0.001f;
		else
			_fMaxTime = time;

		_uiSpriteCoolTime.fillAmount = 1.0f;
		_uiSpriteCoolTime.gameObject.SetActive (true);

		if (_isShowTime == true) {
			// The label shows truncated whole seconds. Starting a shown countdown also stops the
			// reserve blink and label, but it does not clear BattleManager.ReserveUnitSkill.
			int nTmp = (int)_fMaxTime;
			_uiLabelCoolTime.text = nTmp.ToString ();
			_uiLabelCoolTime.gameObject.SetActive (true);

			_twAlpha.enabled = false;
			_uiLabelReserv.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Passing false shows a full overlay and true hides it; the cooldown timer state is not
	/// touched.
	/// </summary>
	public void SetEnable(bool isEnable)
	{
		if (_isDeath == true)	return; // 기사 폐지

		_uiSpriteCoolTime.fillAmount = 1.0f;
		_uiSpriteCoolTime.gameObject.SetActive(!isEnable);
	}

	/// <summary>
	/// Stops any countdown and leaves the overlay full. If this icon holds the reservation, the
	/// battle main panel is told to drop it.
	/// </summary>
	public void SetDeath()
	{
		_isDeath		= true;
		_isCoolTime		= false;
		_fCurrCoolTime	= 0.0f;

		_uiSpriteCoolTime.fillAmount = 1.0f;
		_uiSpriteCoolTime.gameObject.SetActive (true);
		_uiLabelCoolTime.gameObject.SetActive (false);

		_uiLabelReserv.gameObject.SetActive (false);
		if (MonoSingleton<BattleManager>.Instance.ReserveUnitSkill == this)
			_scBattleMain.SetReserve (false);
	}

	/// <summary>
	/// Reserving plays the click effect from its start and fades the reserve label's tween from 1
	/// to 0; cancelling stops the tween and hides the label.
	/// </summary>
	public void SetReserve(bool isReserve)
	{
		if (isReserve == false) {
			_twAlpha.enabled = false;
			_uiLabelReserv.gameObject.SetActive (false);
		} else {
			_scClickEffect.gameObject.SetActive(true);
			_scClickEffect.Reset();
			_uiLabelReserv.gameObject.SetActive (true);
			_twAlpha.from = 1.0f;
			_twAlpha.to = 0.0f;
			_twAlpha.ResetToBeginning ();
			_twAlpha.PlayForward ();
		}
	}

	// 인스펙터로 스킬 아이콘에 연결되는 메소드
	public void IconClick_Skill()
	{
		// The checks run in order: a dead icon, PvP or friend battles, then a unit that cannot use
		// its skill, which opens the tooltip instead.
		if (_isDeath == true)	return; // 기사 폐지

		// 대련은 스킬 사용 안되게
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
		    MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		    return;
		
		if( LinkUnit.IsUseSkill() == false ) {
			_scTipMsg.OnForceOpen ();
			UITooltip.ShowSimpleTip( string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_USE_SKILL), gameObject );
			return;
		}

		// Clicking the reserved icon again cancels the reservation. Otherwise any previously
		// reserved icon is un-highlighted first, so only one icon shows as reserved.
		if (MonoSingleton<BattleManager>.Instance.ReserveUnitSkill == this)
		{ // 같은 스킬 아이콘을 한번 더 클릭했을때
			_scBattleMain.SetReserve(false);
			SetReserve(false);
		}
		else
		{ // 스킬 예약을 한다
			if (MonoSingleton<BattleManager>.Instance.ReserveUnitSkill != null)
				MonoSingleton<BattleManager>.Instance.ReserveUnitSkill.SetReserve(false);
			MonoSingleton<BattleManager>.Instance.ReserveUnitSkill = this;
			_scBattleMain.SetReserve(true, this.transform);
			SetReserve(true);
		}

		// Every click that passes the checks resets IsReservMove.
		MonoSingleton<BattleManager>.Instance.IsReservMove = false;
	}

	public void ShowToolTip(GameObject go)
	{
		UITooltip.ShowSkill (_nSkillIndex, _bySkillLevel, false, go);
	}
	
	// 외부에서 받아온 시간을 체킹해 받아서 UI를 활성화한다.
	private void Update()
	{
		// The timer freezes while the game is paused at time scale 0 or while reconnecting.
		if (_isCoolTime == false)	return;

		// 타임스케일이 0이면 시간을 체크하지 않는다
		if (Time.timeScale == 0.0f)						return;
		if(MonoSingleton<GameManager>.Instance.IsReconnecting)	return;

		// Scaled deltaTime is used, so a faster battle speed shortens the wait in real time. The
		// fill is 1 - elapsed/max; for example, 2 of 8 seconds gives 0.75.
		_fCurrCoolTime += Time.deltaTime;
		
		// 시간 UI가 활성화되고 있으면,
		_uiSpriteCoolTime.fillAmount = 1.0f - (_fCurrCoolTime / _fMaxTime);

		if (_isShowTime == true) {
			// The remaining time is truncated, so 8 - 2.3 = 5.7 shows as "5".
			int nTmp = (int)(_fMaxTime - _fCurrCoolTime);
			_uiLabelCoolTime.text = nTmp.ToString ();
		}

		// The countdown ends once elapsed reaches max, which hides the overlay and the label. A
		// max of 0 ends it on the first counted frame.
		if (_fCurrCoolTime < _fMaxTime )return;
		_isCoolTime 	= false;
		_fCurrCoolTime	= 0.0f;
		_uiSpriteCoolTime.gameObject.SetActive (false);
		_uiLabelCoolTime.gameObject.SetActive (false);
	}
}
