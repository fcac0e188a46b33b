/*
 * Runs the battle HUD. It keeps a play clock, animates the phase slider, restores the speed and
 * auto-battle settings from PlayerPrefs behind cleared-stage locks, and builds skill icons for the
 * player, the mercenaries, a summoned friend or helper mercenary, and the opposing side (the rival
 * in PvP or friend battles, monsters otherwise). Passive skills get no icon and are added straight
 * to the unit's PassiveInfo. Allied icons go into scUnitSkills and opposing ones into
 * scOtherUnitSkills; SetEnableIcon, UseSkill and DeathUnit work on those lists. OnEnable stops the
 * clock and _bBattleStart starts false, so Play must be called before the clock runs and before
 * the option and chat buttons respond.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UIBattle_Main : MonoBehaviour {

    /// <summary>
    /// Spacing in local units between skill icons: player icons form a two-by-two grid with it,
    /// while mercenary and friend icons stack upward in a single column.
    /// </summary>
    private const float SKILL_ICON_INTERVAL		= 91f;
    private const float PLAYER_SKILL_INTERVAL	= 40f;

    private const float MERC_ICON_DEFAULT_POS	= -200f;

    /// <summary>
    /// Y position and leftward offset for the summon button, used when it is placed next to the
    /// last active mercenary column.
    /// </summary>
    private const float FRIEND_ICON_Y			= 13f;
    private const float FRIEND_ICON_INTERVAL	= 120f;

    [SerializeField] private UILabel			_uiLabelStage;
    [SerializeField] private UILabel			_uiLabelTime;

    [SerializeField] private UILabel			_uiLabelGold;

    /// <summary>
    /// Indexed by buff position in OnEnable, so it needs at least as many entries as
    /// UserInfo.BuffInfos has items.
    /// </summary>
    [SerializeField] private List<UISprite>		_uiSpriteBuffIcon = new List<UISprite>();

    [SerializeField] private UISprite			_uiSpriteItem;
    [SerializeField] private UISprite			_uiSpriteCard;

    [SerializeField] private UISlider			_uiSliderPhase;

    [SerializeField] private UIToggle			_uiToggleSpeed;
    [SerializeField] private UIToggle			_uiToggleAutoSkill;

    [SerializeField] private GameObject			_goSummonBtn;
    [SerializeField] private GameObject			_goFriendSelect;

    [SerializeField] private UITexture			_uiTexFriendIcon;

    [SerializeField] private GameObject			_goStopButton;
    [SerializeField] private GameObject			_goChattingButton;

    [SerializeField] private Animation			_animBuffIcon;

    [SerializeField] private GameObject			_goSkillIconPref;

    [SerializeField] private Transform			_tfMercSkillParent;
    /// <summary>
    /// Activated in order as mercenaries are found, not by dictionary key. DeathUnit parses each
    /// parent's GameObject name as an integer index into _goSpriteDisable, so these objects are
    /// expected to carry their portrait slot number as their name.
    /// </summary>
    [SerializeField] private GameObject[]		_goMercSkillParents = new GameObject[GameSetting.MAX_USE_MERC_COUNT];

    [SerializeField] private GameObject			_goPlayerSkillParent;
    [SerializeField] private Transform			_tfSelectUnitSkill;

    [SerializeField] private GameObject			_goFriendSkillParent;

    [SerializeField] private GameObject			_goEnemySkillParent;

    /// <summary>
    /// Portrait slots: 0 is the player, 1 to _nMercCount are the mercenaries in activation order,
    /// and 5 is the friend or helper mercenary. Slot 5 is hard-coded, so the array must hold at
    /// least six entries.
    /// </summary>
    [SerializeField] private UITexture[]		_uiTexPortraits = new UITexture[GameSetting.MAX_USE_MERC_COUNT + 2];

    /// <summary>
    /// Death overlays that use the same slot layout as _uiTexPortraits; DeathUnit switches them on.
    /// </summary>
    [SerializeField] private GameObject[]		_goSpriteDisable = new GameObject[GameSetting.MAX_USE_MERC_COUNT + 2];

    /// <summary>
    /// Lock overlays shown when the speed or auto-battle feature is not yet unlocked by cleared
    /// stages.
    /// </summary>
    [SerializeField] private GameObject			_goSpeed_NotUse;
    [SerializeField] private GameObject			_goAutoSkill_NotUse;

    public Transform							tfPhase;
    public Transform							tfLB;
    public Transform							tfSkill;
    public Transform							tfStop;
    public Transform							tfFriend;

    /// <summary>
    /// Mirrored to the PlayerPrefs key "speedup" as 1 or 0.
    /// </summary>
    private bool								_bGameSpeedUp;
    /// <summary>
    /// Set only by Play and never cleared here; it gates the option and chat buttons.
    /// </summary>
    private bool								_bBattleStart;

    /// <summary>
    /// Running gold total; SetGold adds to it and OnEnable resets it to zero.
    /// </summary>
    private int									_nGold;
    /// <summary>
    /// Elapsed seconds shown on the clock. It is reset only in Awake, so disabling and re-enabling
    /// the HUD resumes from the old count.
    /// </summary>
    private int									_nPlayTime;
    /// <summary>
    /// Number of mercenary icon parents activated in OnEnable. The summon button and the friend
    /// skill column are placed relative to the last of these.
    /// </summary>
    private int									_nMercCount;

    /// <summary>
    /// _fPhase is the accumulated phase value and _fPhaseAdd is the amount added when the current
    /// one-second phase animation finishes.
    /// </summary>
    private float								_fPhase;
    private float								_fPhaseAdd;

    /// <summary>
    /// _timeBattle paces the clock with one tick per interval, and _timePhase runs the one-second
    /// phase slider animation.
    /// </summary>
    private TimesUtility.CDelayTime				_timeBattle		= new TimesUtility.CDelayTime();
    private TimesUtility.CDelayTime				_timePhase		= new TimesUtility.CDelayTime();

    /// <summary>
    /// scUnitSkills holds the player's, mercenaries' and friend's icons; scOtherUnitSkills holds
    /// the rival's or monsters' icons.
    /// </summary>
    [HideInInspector] public List<UIBattle_SkillIcon> scUnitSkills 		= new List<UIBattle_SkillIcon>();
    [HideInInspector] public List<UIBattle_SkillIcon> scOtherUnitSkills	= new List<UIBattle_SkillIcon>();

	public UILabel		UILabelTime		{ get{ return _uiLabelTime; } }

    public bool IsBattleStart { get { return _bBattleStart; } }

    /// <summary>
    /// Write-only property that pushes the value straight into the stage label.
    /// </summary>
    public string SetStageName { set { _uiLabelStage.text = value; } }

    void Awake()
    {
        _nPlayTime					= 0;
        // Starts at normal speed; OnEnable may switch to double speed from saved settings.
        Time.timeScale				= MonoSingleton<GameManager>.Instance.TimeScale;

        // 초기화
        _tfSelectUnitSkill.gameObject.SetActive(false);
        _uiLabelGold.text			= "0";
    }

	// Use this for initialization
	void Start () 
	{
        // Gives the clock a one-second interval. Play starts it.
        _timeBattle.Set(1f);

	}
	
	// Update is called once per frame
    void Update()
    {
        // A timeScale of zero means the option panel has paused the game, so both the clock and
        // the slider freeze.
        if (Time.timeScale == 0)
            return;

        // Nothing advances while the game manager reports a reconnect in progress.
        if (MonoSingleton<GameManager>.Instance.IsReconnecting) return;

        // 시간 측정기
        if (_timeBattle.CheckTime())
        {
            // Each elapsed interval adds one second. Minutes are not capped: 125 seconds shows
            // "02:05" and 6000 seconds shows "100:00".
            _timeBattle.Play();
            ++_nPlayTime;
            StringBuilder sbTemp = new StringBuilder();

            sbTemp.AppendFormat("{0:00}:{1:00}", _nPlayTime / 60, _nPlayTime % 60);
            _uiLabelTime.text = sbTemp.ToString();
        }

        // 페이즈 측정기
        if (_timePhase.isPlay())
        {
            // When the phase timer ends, the full increment is committed to _fPhase.
            if (_timePhase.CheckTime())
            {
                _timePhase.Stop();
                _fPhase += _fPhaseAdd;
            }
            else
            {
                // Mid-animation the slider shows committed plus partial progress over maxPhase.
                // For example, with _fPhase 0, _fPhaseAdd 1, DelayTime 0.5 and maxPhase 3, the
                // value is 0.5 / 3 ≈ 0.17.
                _uiSliderPhase.value = (_fPhase + (_fPhaseAdd * _timePhase.DelayTime())) / MonoSingleton<BattleManager>.Instance.maxPhase;
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole HUD each time it is enabled. The steps are: settings and timeScale,
    /// portraits, player and mercenary icons, summon button, opposing icons, buff icons, then the
    /// counters are reset.
    /// </summary>
    void OnEnable()
    {
        {
            // 레벨 5까지 배속 사용 불가
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage >= 5)
            {
                // Speed-up unlocks at 5 cleared stages. If no saved key exists, the current
                // _bGameSpeedUp value is kept.
                _goSpeed_NotUse.SetActive(false);
                if (PlayerPrefs.HasKey("speedup"))
                {
                    _bGameSpeedUp = PlayerPrefs.GetInt("speedup") == 1 ? true : false;
                }
            }
            else
            {
                // While locked, the setting is forced off and the saved value is overwritten with
                // 0.
                _goSpeed_NotUse.SetActive(true);
                _bGameSpeedUp = false;
                PlayerPrefs.SetInt("speedup", 0);
            }

            // 레벨 10까지 자동전투 사용 불가
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage >= 10)
            {
                // Auto battle unlocks at 10 cleared stages, with the same keep-or-force rules as
                // speed-up.
                _goAutoSkill_NotUse.SetActive(false);
                if (PlayerPrefs.HasKey("autobattle"))
                {
                    MonoSingleton<BattleManager>.Instance.IsAutoBattle = PlayerPrefs.GetInt("autobattle") == 1 ? true : false;
                }
            }
            else
            {
                _goAutoSkill_NotUse.SetActive(true);
                MonoSingleton<BattleManager>.Instance.IsAutoBattle = false;
                PlayerPrefs.SetInt("autobattle", 0);
            }

            if (_bGameSpeedUp)
            {
                Time.timeScale = MonoSingleton<GameManager>.Instance.TimeScaleDouble;
            }
            else
            {
                Time.timeScale = MonoSingleton<GameManager>.Instance.TimeScale;
            }            
        }

        // Records the applied scale in BattleManager so it can be read back elsewhere.
        MonoSingleton<BattleManager>.Instance.SaveTimeScale = Time.timeScale;

		if (_uiToggleSpeed != null) 
		{
			_uiToggleSpeed.value = _bGameSpeedUp;
		}
		
        // PvP and friend battles show auto-skill as on and disable the toggle's collider so it
        // cannot be clicked. BattleManager.IsAutoBattle itself is not changed by this branch.
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP || 
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
        {
            _uiToggleAutoSkill.value = true;

            BoxCollider colTemp = _uiToggleAutoSkill.GetComponent<BoxCollider>();
            if (colTemp)
                colTemp.enabled = false;
        }
        else
        {
            _uiToggleAutoSkill.value = MonoSingleton<BattleManager>.Instance.IsAutoBattle;
        }

        MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(MonoSingleton<UserInfo>.Instance.CharInfo.iClass, MonoSingleton<UserInfo>.Instance.CharInfo.iGender), _uiTexPortraits[0]);

        // idx and cnt are declared outside the loops because later sections reuse them.
        int idx = 0;
        int cnt = 0;

        // Player Skill UI 생성 + Set Passive
        for (; idx < GameSetting.MAX_SELECT_SKILL_COUNT; ++idx)
        {
            // Each selected skill slot is mapped through the player's class. Slots without a
            // condition entry or with a non-positive skill index are skipped.
            PlayerConditionInfo tempInfo = PlayerConditionTable.GetPlayerCondition(MonoSingleton<UserInfo>.Instance.UseSkillIdx[idx], MonoSingleton<UserInfo>.Instance.CharInfo.iClass);
            if (tempInfo == null)
            {
                continue;
            }

            short sSkillIdx = tempInfo.nSkillIndex;
            if (sSkillIdx <= 0)
            {
                continue;
            }

            // The player's learned skill record, indexed by skill index, supplies the level used
            // to build the attack info.
            MysticTower.SCHARSKILL userSkill = MonoSingleton<UserInfo>.Instance.CharSkills[sSkillIdx];
        
            UnitState spawnUnit = MonoSingleton<UnitManager>.Instance.Player.GetComponent<UnitState>();
			
			AttackSkillInfo tempInfo2 = null;
            Utility.GetPlayerAttackInfo(tempInfo, (byte)spawnUnit.Job, userSkill.iSkillLevel, spawnUnit.tWeaponType, out tempInfo2);
            SkillInfo tempSkillInfo = tb_skill.GetSkillInfo(sSkillIdx);

            // Passive 스킬은 UI 표시만 안하고 바로 적용
            if (tempSkillInfo.tSkillType == SkillType.Passive)
            {
                spawnUnit.PassiveInfo.Add(tempInfo2);
                continue;
            }

            // Active player icons fill a grid by count: 0 at (0,0), 1 at (0,91), 2 at (-91,0), 3
            // at (-91,91). A fifth icon would land on a used x column.
            GameObject temp					= NGUITools.AddChild(_goPlayerSkillParent, _goSkillIconPref);
            float fXPos						= (cnt >= 2 ? -SKILL_ICON_INTERVAL : 0);
            float fYPos						= (cnt % 2 == 0 ? 0 : SKILL_ICON_INTERVAL);
            temp.transform.localPosition	= new Vector3(fXPos, fYPos, 0f);

            UIBattle_SkillIcon script = temp.GetComponent<UIBattle_SkillIcon>();

            script.Priority					= Utility.GetPriority(tempSkillInfo);
            script.LinkUnit					= spawnUnit;
            script.SetSkill(sSkillIdx, tempInfo2.byLevel, tempInfo2, tempSkillInfo);

            scUnitSkills.Add(script);

            ++cnt;
        }

        // With no active player icon, the player parent is hidden and the mercenary parent takes
        // its position.
        if (scUnitSkills.Count == 0)
        {
            _goPlayerSkillParent.SetActive(false);

            _tfMercSkillParent.localPosition = _goPlayerSkillParent.transform.localPosition;
        }

        // Merc Skill UI 생성 + Set Passive
        foreach (GameObject tempObj in _goMercSkillParents)
        {
            tempObj.SetActive(false);
        }
        _nMercCount = 0;
        // Each MercenaryDic key also indexes HaveMercenary. A mercenary without condition info is
        // skipped and does not use up a slot.
        foreach (byte idx2 in MonoSingleton<UnitManager>.Instance.MercenaryDic.Keys)
        {
            int iMercIdx					= MonoSingleton<UserInfo>.Instance.HaveMercenary[idx2].iMercIndex;
            MercenaryInfo mercInfo			= tb_merc.GetMercenaryInfo(iMercIdx);

			UnitConditionInfo conditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(iMercIdx);

            if(conditionInfo == null)
                continue;

            _goMercSkillParents[_nMercCount].SetActive(true);

            // Portrait index is offset by one because slot 0 belongs to the player.
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", "merc_" + mercInfo.groupLimitOff, _uiTexPortraits[_nMercCount + 1]);
            UnitState spawnUnit = MonoSingleton<UnitManager>.Instance.MercenaryDic[idx2].GetComponent<UnitState>();
            
            cnt = 0;
            // Every condition entry has four skill slots; non-positive indices mean an empty slot.
            for (int iCnt = 0; iCnt < 4; ++iCnt)
            {
                short sSkillIdx = conditionInfo.cSkill[iCnt].nSkillIndex;
                if (sSkillIdx <= 0)
                {
                    continue;
                }

                SkillInfo tempSkillInfo = tb_skill.GetSkillInfo(sSkillIdx);

                // Passive 스킬은 UI 표시만 안하고 바로 적용
                if (tempSkillInfo.tSkillType == SkillType.Passive)
                {
                    spawnUnit.PassiveInfo.Add(conditionInfo.cSkill[iCnt]);
                    continue;
                }

                GameObject temp					= NGUITools.AddChild(_goMercSkillParents[_nMercCount], _goSkillIconPref);
                // Mercenary icons stack upward within their own parent: 0, 91, 182, and so on.
                temp.transform.localPosition	= new Vector3(0, cnt * SKILL_ICON_INTERVAL, 0);
                UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();

                script.Priority					= Utility.GetPriority(tempSkillInfo);
                script.LinkUnit					= spawnUnit;
                script.SetSkill(sSkillIdx, conditionInfo.cSkill[iCnt].byLevel, conditionInfo.cSkill[iCnt], tempSkillInfo);
				
                scUnitSkills.Add(script);
                cnt++;
            }

            ++_nMercCount;
        }

        // The summon button is hidden by default and shown only in normal or hard stages that have
        // a selected friend or helper mercenary.
        _goSummonBtn.SetActive(false);

        // 노말던전, 어려운던전의 경우 서포터가 있을경우 소환 버튼이 생성
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eNormal ||
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eHard)
        {
            if (MonoSingleton<UnitManager>.Instance.selectFriend != null || MonoSingleton<TempStorage>.Instance.IsHelpMerc)
            {
                _goSummonBtn.SetActive(true);
                _goFriendSelect.SetActive(false);

                // UI 생성
                if (MonoSingleton<TempStorage>.Instance.IsHelpMerc)
                {
                    MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(MonoSingleton<UserInfo>.Instance.HelpMercIndex);
                    // A helper mercenary uses a mercenary portrait; otherwise the selected
                    // friend's class and gender choose a user portrait.
                    MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", "merc_" + mercInfo.groupLimitOff, _uiTexFriendIcon);
                }
                else
                {
                    MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(MonoSingleton<UnitManager>.Instance.selectFriend.iClass, MonoSingleton<UnitManager>.Instance.selectFriend.iGender), _uiTexFriendIcon);
                }

                // scUnitSkills holds both player and mercenary icons here, so zero means no allied
                // icon at all and the button gets a fixed spot.
                if (scUnitSkills.Count == 0)
                {
                    _goSummonBtn.transform.localPosition = new Vector3(-45f, 45f, 0f);
                }
                else
                {
                    // Otherwise the button sits 120 units left of the last mercenary parent at y
                    // 13, or at x 0 when there are no mercenaries.
                    Vector3 targetPos = Vector3.zero;
                    if (_nMercCount > 0)
                    {
                        targetPos    = _goMercSkillParents[_nMercCount - 1].transform.localPosition;
                        targetPos.x -= FRIEND_ICON_INTERVAL;
                    }
                    targetPos.y = FRIEND_ICON_Y;
                    _goSummonBtn.transform.localPosition = targetPos;
                }
            }
        }

        // 대전
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP || 
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
        {
            // Player Skill UI 생성 + Set Passive
            cnt = 0;
            // Rival player skills are built the same way as the player's, from the rival's own
            // skill list and levels.
            for (idx = 0; idx < GameSetting.MAX_SELECT_SKILL_COUNT; ++idx)
            {
                PlayerConditionInfo tempInfo = PlayerConditionTable.GetPlayerCondition(MonoSingleton<BattleManager>.Instance.RivalInfo.sSkill[idx].iSkillIndex, MonoSingleton<BattleManager>.Instance.RivalInfo.iClass);
                if (tempInfo == null)
                    continue;

				short sSkillIdx = tempInfo.nSkillIndex;
                if (sSkillIdx <= 0)
                    continue;

                UnitState spawnUnit			= MonoSingleton<UnitManager>.Instance.OtherPlayer.GetComponent<UnitState>();
				
				AttackSkillInfo tempInfo2 = null;
                Utility.GetPlayerAttackInfo(tempInfo, (byte)spawnUnit.Job, MonoSingleton<BattleManager>.Instance.RivalInfo.sSkill[idx].iSkillLevel, spawnUnit.tWeaponType, out tempInfo2);
                SkillInfo tempSkillInfo  = tb_skill.GetSkillInfo(sSkillIdx);

                // Passive 스킬은 UI 표시만 안하고 바로 적용
                if (tempSkillInfo.tSkillType == SkillType.Passive)
                {
                    spawnUnit.PassiveInfo.Add(tempInfo2);
                    continue;
                }

                // Rival player icons form a row going left: x = 0, -80, -160, and so on, at y 0.
                GameObject temp					= NGUITools.AddChild(_goEnemySkillParent, _goSkillIconPref); 
                temp.transform.localPosition	= new Vector3(cnt * -80f, 0f, 0f);

                UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();
                script.Priority					= Utility.GetPriority(tempSkillInfo);
                script.LinkUnit					= spawnUnit;
                script.SetSkill(sSkillIdx, tempInfo2.byLevel, tempInfo2, tempSkillInfo);

                scOtherUnitSkills.Add(script);

                ++cnt;
            }


			var rivalInfo = MonoSingleton<BattleManager>.Instance.RivalInfo;
			int mercPos = 0;
			// Rival mercenaries are looked up in OtherMercDic by their iPosx field.
			foreach (MysticTower.SMERCENARY sTemp in rivalInfo.sMercenary)
			{
				int iMercIdx					= sTemp.iMercIndex;

				UnitConditionInfo conditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(iMercIdx);

				if(conditionInfo == null)
					continue;

				UnitState spawnUnit = MonoSingleton<UnitManager>.Instance.OtherMercDic[sTemp.iPosx].GetComponent<UnitState>();

				cnt = 0;
				for (int iCnt = 0; iCnt < 4; ++iCnt)
				{
					short sSkillIdx = conditionInfo.cSkill[iCnt].nSkillIndex;
                    if (sSkillIdx <= 0)
                        continue;

					SkillInfo tempSkillInfo = tb_skill.GetSkillInfo(sSkillIdx);

					// Passive 스킬은 UI 표시만 안하고 바로 적용
					if (tempSkillInfo.tSkillType == SkillType.Passive)
					{
						spawnUnit.PassiveInfo.Add(conditionInfo.cSkill[iCnt]);
						continue;
					}

					GameObject temp					= NGUITools.AddChild(_goEnemySkillParent, _goSkillIconPref);
					// Each rival mercenary gets a column at mercPos * -80 with icons from y -80
					// downward, so they sit below the rival player's row. The second rival
					// mercenary's second icon, for example, lands at (-80, -160).
					temp.transform.localPosition	= new Vector3(mercPos * -80f, (cnt+1) * -80f, 0f);
					UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();

					script.Priority					= Utility.GetPriority(tempSkillInfo);
					script.LinkUnit					= spawnUnit;
					script.SetSkill(sSkillIdx, conditionInfo.cSkill[iCnt].byLevel, conditionInfo.cSkill[iCnt], tempSkillInfo);
					
					scOtherUnitSkills.Add(script);
					cnt++;
				}
				mercPos++;
			}

        }
        else
        {
            // Outside PvP and friend battles, the opposing icons come from the current monsters.
            UpdateMonsterSkill();
        }

        // BuffInfo
        for (int i = 0; i < MonoSingleton<UserInfo>.Instance.BuffInfos.Count; i++)
        {
            MysticTower.SBUFFINFO temp = MonoSingleton<UserInfo>.Instance.BuffInfos[i];

            _uiSpriteBuffIcon[i].spriteName = Utility.GetBuffIconName((EffectType)temp.iIndex);
        }

        // Init
        _nGold = 0;
        NGUITools.SetActive(_uiSpriteItem.gameObject, false);
        NGUITools.SetActive(_uiSpriteCard.gameObject, false);

        // Clears the clock even if Start already set its interval; counting resumes only through
        // Play.
        _timeBattle.Stop();

    }

    void OnDisable()
    {
        _timeBattle.Stop();
    }

    /// <summary>
    /// Marks the battle as started, which enables the option and chat buttons, and starts the
    /// clock.
    /// </summary>
    public void Play()
    {
        _bBattleStart = true;
        _timeBattle.Play();
    }

    public void Stop()
    {
        _timeBattle.Stop();
    }

	/// <summary>
	/// Hides the top-right and top anchors by child name; a missing anchor is skipped.
	/// </summary>
	public void SetPVPMode() 
	{
		{
			Transform anchorTopRight = transform.FindChild("Anchor - TopRight");
			if (anchorTopRight != null)
				anchorTopRight.gameObject.SetActive(false);
		}
		{
			Transform anchorTop = transform.FindChild("Anchor - Top");
			if (anchorTop != null)
				anchorTop.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Adds a delta rather than setting the total. For example, calls with 100 then 1500 show
    /// "1,600", assuming InsertComma groups thousands.
    /// </summary>
    public void SetGold(int gold)
    {
        _nGold				+= gold;
        _uiLabelGold.text	= Utility.InsertComma(_nGold);
    }

    public void SetItem()
    {
        NGUITools.SetActive(_uiSpriteItem.gameObject, true);
    }

    public void SetCard()
    {
        NGUITools.SetActive(_uiSpriteCard.gameObject, true);
    }

    /// <summary>
    /// The increment is phase + 1, added to _fPhase after one second. The slider child named after
    /// maxPhase is also activated.
    /// </summary>
    public void StartPhase(int phase)
    {
        _fPhaseAdd		= phase + 1;
        _timePhase.Set(1f);
        _timePhase.Play();

        // 전환되어야 할 phase 표시
        _uiSliderPhase.transform.FindChild(MonoSingleton<BattleManager>.Instance.maxPhase.ToString()).gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the buff icon object and plays "ItemBuff_" plus the buff count, such as "ItemBuff_3"
    /// for three buffs. It yields each frame until that clip stops.
    /// </summary>
    public IEnumerator PlayBuffIcon()
    {
        _animBuffIcon.gameObject.SetActive(true);
        // More than four buffs has no matching clip, so the error is logged and the coroutine ends
        // with the object still active.
        if (MonoSingleton<UserInfo>.Instance.BuffInfos.Count > 4)
        {
            LogManager.LogError("[PlayBuffIcon] | Buff Count : {0}", MonoSingleton<UserInfo>.Instance.BuffInfos.Count);
            yield break;
        }

        string strAnimName = "ItemBuff_" + MonoSingleton<UserInfo>.Instance.BuffInfos.Count;

        _animBuffIcon.Play(strAnimName);
        while (_animBuffIcon.IsPlaying(strAnimName))
            yield return null;
    }

    /// <summary>
    /// Rebuilds the opposing icons from BattleManager.UnitList. It clears the list and destroys
    /// every icon under the enemy parent, including any rival icons.
    /// </summary>
    public void UpdateMonsterSkill()
    {
        scOtherUnitSkills.Clear();
        var icons	= _goEnemySkillParent.transform.GetComponentsInChildren<UIBattle_SkillIcon>();
        for (int i = 0; i < icons.Length; ++i)
        {
            // DestroyImmediate removes the icons at once. A deferred Destroy would leave them as
            // children until the end of the frame, alongside the rebuilt set.
            DestroyImmediate(icons[i].gameObject);
        }

        // Each monster that has condition info gets one column, even if all its skills are passive
        // or empty, so such a monster leaves an empty column.
        int monsterCnt = 0;
        for (int i = 0; i < MonoSingleton<BattleManager>.Instance.UnitList.Count; i++)
        {
            UnitState unitTemp = MonoSingleton<BattleManager>.Instance.UnitList[i];

            // 몬스터가 아니면 continue
            if (unitTemp.ThisUnitType != UnitType.Monster)
                continue;

            UnitConditionInfo userInfo = MonsterConditionTable.GetMonsterConditionInfo(unitTemp.Key);

            if (userInfo == null)
                continue;


            int cnt = 0;
            for (int j = 0; j < 4; j++)
            {
                short spAnswerIndex = userInfo.cSkill[j].nSkillIndex;

                // 없으면 스킵
                if (spAnswerIndex <= 0)
                    continue;

                SkillInfo skillInfo = tb_skill.GetSkillInfo(spAnswerIndex);

                if (skillInfo == null)
                {
                    // A skill index missing from the skill table is logged with the monster key
                    // and skipped.
                    LogManager.LogError("[UpdateMonsterSkill] Monster Skill Index Err | Mob ID : {0}, Skill ID : {1}", unitTemp.Key, spAnswerIndex);
                    continue;
                }

                // Passive 스킬은 UI 표시만 안하고 바로 적용
                if (skillInfo.tSkillType == SkillType.Passive)
                {
                    unitTemp.PassiveInfo.Add(userInfo.cSkill[j]);
                    continue;
                }

                GameObject temp					= NGUITools.AddChild(_goEnemySkillParent, _goSkillIconPref);
				// Names the icon after its skill index.
				temp.name						= spAnswerIndex.ToString();
				// Same layout as rival mercenaries: column monsterCnt * -80, with rows from y -80
				// downward.
				temp.transform.localPosition	= new Vector3(monsterCnt * -80f, (cnt + 1) * -80f, 0f);
                UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();

                script.Priority					= Utility.GetPriority(skillInfo);
                script.LinkUnit					= unitTemp;
                script.SetSkill(spAnswerIndex, userInfo.cSkill[j].byLevel, userInfo.cSkill[j], skillInfo);

                scOtherUnitSkills.Add(script);
                cnt++;
            }
            monsterCnt++;
        }
    }

    public void BtnClickOption()
    {
        // Ignored before Play. Otherwise it pauses by zeroing timeScale and opens the stop panel.
        if (!_bBattleStart)
            return;

        Time.timeScale = 0f;

        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_STOP);

        StartCoroutine(StopStopStop());
    }

    IEnumerator StopStopStop()
    {
        // One frame later, the pause is applied again if anything changed Time.timeScale in the
        // meantime.
        yield return null;
        if (Time.timeScale != 0)
            Time.timeScale = 0;
    }

    /// <summary>
    /// Flips speed-up, applies and records the new scale, syncs the toggle and persists 1 or 0
    /// under "speedup".
    /// </summary>
    public void BtnClick_ApplicationSpeed()
    {
        _bGameSpeedUp = !_bGameSpeedUp;
        if (_bGameSpeedUp)
            Time.timeScale = MonoSingleton<GameManager>.Instance.TimeScaleDouble;
        else
            Time.timeScale = MonoSingleton<GameManager>.Instance.TimeScale;

        MonoSingleton<BattleManager>.Instance.SaveTimeScale = Time.timeScale;

        _uiToggleSpeed.value = _bGameSpeedUp;

        PlayerPrefs.SetInt("speedup", _bGameSpeedUp ? 1 : 0);
    }

    public void BtnClick_AutoBattle()
    {
        // Auto battle cannot be toggled in PvP or friend battles, where OnEnable shows it as fixed
        // on.
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP || 
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
            return;

        MonoSingleton<BattleManager>.Instance.IsAutoBattle = !MonoSingleton<BattleManager>.Instance.IsAutoBattle;

        _uiToggleAutoSkill.value = MonoSingleton<BattleManager>.Instance.IsAutoBattle;

        PlayerPrefs.SetInt("autobattle", MonoSingleton<BattleManager>.Instance.IsAutoBattle ? 1 : 0);
    }

    public void BtnClick_SummonFriend()
    {
        // Each click toggles BattleManager's summon-wait flag; the friend select marker is shown
        // while it is set.
        MonoSingleton<BattleManager>.Instance.IsSummonWait = !MonoSingleton<BattleManager>.Instance.IsSummonWait;

        _goFriendSelect.SetActive(MonoSingleton<BattleManager>.Instance.IsSummonWait);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SUMMON))
        {
            // SendMessage with DontRequireReceiver raises no error if nothing handles
            // "End_Summon".
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_Summon", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Hides the summon button and builds friend icons into scUnitSkills. Those icons then share
    /// the allied global cooldown in UseSkill and the death handling in DeathUnit.
    /// </summary>
    public void SummonFriendUI()
    {
        _goSummonBtn.SetActive(false);

        _goFriendSkillParent.SetActive(true);

        UnitState spawnUnit		= MonoSingleton<UnitManager>.Instance.Friend.GetComponent<UnitState>();
        int cnt					= 0;

        if (MonoSingleton<TempStorage>.Instance.IsHelpMerc)
        {
            MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(MonoSingleton<UserInfo>.Instance.HelpMercIndex);
            // The helper mercenary's portrait goes into slot 5, and its skills come from the
            // mercenary condition table at their table levels.
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", "merc_" + mercInfo.groupLimitOff, _uiTexPortraits[5]);

            UnitConditionInfo conditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(MonoSingleton<UserInfo>.Instance.HelpMercIndex);

			for (int i = 0; i < 4; ++i)
            {
                short sSkillIdx = conditionInfo.cSkill[i].nSkillIndex;
                if (sSkillIdx <= 0)
                    continue;

                SkillInfo tempSkillInfo = tb_skill.GetSkillInfo(sSkillIdx);

                // Passive 스킬은 UI 표시만 안하고 바로 적용
                if (tempSkillInfo.tSkillType == SkillType.Passive)
                {
                    spawnUnit.PassiveInfo.Add(conditionInfo.cSkill[i]);
                    continue;
                }

                GameObject temp					= NGUITools.AddChild(_goFriendSkillParent, _goSkillIconPref);
				temp.transform.localPosition	= new Vector3(0, cnt * SKILL_ICON_INTERVAL, 0);
                UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();

                script.Priority					= Utility.GetPriority(tempSkillInfo);
                script.LinkUnit					= spawnUnit;
                script.SetSkill(sSkillIdx, conditionInfo.cSkill[i].byLevel, conditionInfo.cSkill[i], tempSkillInfo);
				
                scUnitSkills.Add(script);
                cnt++;
            }
        }
        else
        {
            // A friend player's skills are mapped through the friend's class and are always built
            // at skill level 1.
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/", Utility.GetUserIconName(MonoSingleton<UnitManager>.Instance.selectFriend.iClass, MonoSingleton<UnitManager>.Instance.selectFriend.iGender), _uiTexPortraits[5]);

			for (int i = 0; i < 4; ++i)
            {
                PlayerConditionInfo conditionInfo = PlayerConditionTable.GetPlayerCondition(MonoSingleton<UnitManager>.Instance.selectFriend.sSkill[i], MonoSingleton<UnitManager>.Instance.selectFriend.iClass);

                if (conditionInfo != null)
                {
                    short sSkillIdx = conditionInfo.nSkillIndex;
                    if (sSkillIdx > 0)
                    {

						AttackSkillInfo attackInfo = null;
                        Utility.GetPlayerAttackInfo(conditionInfo, (byte)spawnUnit.Job, 1, spawnUnit.tWeaponType, out attackInfo);
                        SkillInfo tempSkillInfo = tb_skill.GetSkillInfo(sSkillIdx);
                        // Passive 스킬은 UI 표시만 안하고 바로 적용
                        if (tempSkillInfo.tSkillType == SkillType.Passive)
                        {
                            spawnUnit.PassiveInfo.Add(attackInfo);
                            continue;
                        }

                        GameObject temp					= NGUITools.AddChild(_goFriendSkillParent, _goSkillIconPref);
                        UIBattle_SkillIcon script		= temp.GetComponent<UIBattle_SkillIcon>();

						// Friend icons stack upward in one column, like mercenary icons.
						temp.transform.localPosition	= new Vector3(0, cnt * SKILL_ICON_INTERVAL, 0);
						scUnitSkills.Add(script);

                        script.Priority					= Utility.GetPriority(tempSkillInfo);
                        script.LinkUnit					= spawnUnit;
                        script.SetSkill(sSkillIdx, attackInfo.byLevel, attackInfo, tempSkillInfo);
                        cnt++;
                    }
                }
            }
        }

        // With no active friend skill the parent is hidden. Otherwise it is placed 100 units left
        // of the last mercenary parent, or at the origin when there are none.
        if (cnt == 0)
        {
            _goFriendSkillParent.SetActive(false);
        }
        else
        {
            Vector3 targetPos = Vector3.zero;
            if (_nMercCount > 0)
            {
                targetPos    = _goMercSkillParents[_nMercCount - 1].transform.localPosition;
                targetPos.x -= 100f;
            }
            _goFriendSkillParent.transform.localPosition = targetPos;
        }
    }

    public void OpenChatting() 
    {
        // Chat opens only after Play; the panel's UIChatting component is fetched but not used
        // further here.
        if (!_bBattleStart)
            return;

		GameObject targetObject = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.CHATTING).gameObject; 
		UIChatting chattingScript = targetObject.GetComponent<UIChatting>();
    }

    /// <summary>
    /// Hides both the stop and chat buttons.
    /// </summary>
    public void SetHideStopButton()
    {
        NGUITools.SetActive(_goStopButton, false);
        NGUITools.SetActive(_goChattingButton, false);
    }

    /// <summary>
    /// When reserving, the selection marker is moved under the given parent and centred on it; a
    /// null parent leaves everything unchanged. Unreserving clears BattleManager's reserved skill
    /// and hides the marker.
    /// </summary>
    public void SetReserve(bool isReserve, Transform parent = null)
    {
        if (isReserve)
        {
            if(parent == null)
                return;

            _tfSelectUnitSkill.parent	= parent;
            _tfSelectUnitSkill.localPosition = Vector3.zero;
            _tfSelectUnitSkill.gameObject.SetActive(true);
        }
        else
        {
            MonoSingleton<BattleManager>.Instance.ReserveUnitSkill = null;
            _tfSelectUnitSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reserved and cooling icons are skipped, so enabling or disabling a side never changes their
    /// state.
    /// </summary>
    public void SetEnableIcon(bool isEnable, bool isAllience)
    {
        List<UIBattle_SkillIcon> targetList = null;
        if (isAllience)
            targetList			= scUnitSkills;
        else
            targetList			= scOtherUnitSkills;

        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i] == MonoSingleton<BattleManager>.Instance.ReserveUnitSkill)
                continue;

            if (targetList[i].IsCoolTime)
                continue;

            targetList[i].SetEnable(isEnable);
        }
    }

    /// <summary>
    /// The used icon starts its own cooldown with StartCoolTime(true, 0); every other icon on the
    /// same side starts the global cooldown.
    /// </summary>
    public void UseSkill(UIBattle_SkillIcon useSkill, bool isAllience)
    {
        if (isAllience)
        {
            for (int i = 0; i < scUnitSkills.Count; i++)
            {
                if (scUnitSkills[i] == useSkill)
                {
                    useSkill.StartCoolTime(true, 0f);
                }
                else
                {
                    scUnitSkills[i].StartCoolTime(false, GameSetting.GLOVAL_COOL_TIME);
                }
            }
        }
        else
        {
            for (int i = 0; i < scOtherUnitSkills.Count; i++)
            {
                if (scOtherUnitSkills[i] == useSkill)
                {
                    useSkill.StartCoolTime(true, 0f);
                }
                else
                {
                    scOtherUnitSkills[i].StartCoolTime(false, GameSetting.GLOVAL_COOL_TIME);
                }
            }
        }

        // If the used icon was the reserved one, the reservation and its marker are cleared.
        if (MonoSingleton<BattleManager>.Instance.ReserveUnitSkill == useSkill)
        {
            MonoSingleton<BattleManager>.Instance.ReserveUnitSkill = null;
            _tfSelectUnitSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Searches only scUnitSkills, so only allied units are marked; the player and friend overlays
    /// are set even when they have no icons.
    /// </summary>
    public void DeathUnit(UnitState unit)
    {
        List<UIBattle_SkillIcon> list = scUnitSkills.FindAll(script => script.LinkUnit == unit);
        foreach (var script in list)
        {
            script.SetDeath();
        }

        if (list != null)
        {
            if (unit.ThisUnitType == UnitType.Player)
            {
                _goSpriteDisable[0].SetActive(true);
            }
            else if (unit.ThisUnitType == UnitType.Friend)
            {
                _goSpriteDisable[5].SetActive(true);
            }
            else if (unit.ThisUnitType == UnitType.Mercenary && list.Count > 0)
            {
                // A mercenary's slot comes from the name of its icon's parent. For example, a
                // parent named "2" turns on _goSpriteDisable[2]. A mercenary with no icon finds no
                // slot.
                int iIndex = int.Parse(list[0].transform.parent.name);

                _goSpriteDisable[iIndex].SetActive(true);
            }
        }
    }
}
