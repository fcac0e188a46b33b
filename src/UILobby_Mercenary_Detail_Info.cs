/*
 * Drives the lobby's single-mercenary detail panel: given a roster position it fills labels, stat
 * lines, experience bar, skill icons and action buttons, and builds a 3D model of the mercenary in
 * the separate view panel. OnEnable must run before SetMercenary, because it opens the view and
 * system panels and caches their scripts, which SetMercenary then uses to parent the model and
 * pass unit info. The selected record is kept in haveMercenary and read by every button handler.
 * UpdateMercenary refreshes only the text, stats and level-related buttons for a position, leaving
 * the model, skill icons and team buttons as they are. Closing, team and upgrade buttons hand the
 * record to other panels by position and close this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MysticTower;

/// <summary>
/// Lobby panel showing one owned mercenary; the fields below are wired in the inspector, and the
/// last group holds references cached at run time.
/// </summary>
public class UILobby_Mercenary_Detail_Info : MonoBehaviour
{
    [SerializeField]
    private UIButton        _uiButtonRandomLevelUp;
    [SerializeField]
    private UIButton        _uiButtonBuild;   
    [SerializeField]
    private UIButton        _uiButtonRelease;
    
    [SerializeField]
    private UIButton        _uiButtonTeamIn;
    [SerializeField]
    private UIButton        _uiButtonTeamOut;
    [SerializeField]
    private UIButton        _uiButtonTeamMove;
    [SerializeField]
    private UIButton        _uiButtonLimitOff;
    [SerializeField]
    private UIButton        _uiButtonPromote;


    [SerializeField]
    private UILabel         _uiLabelStateName;
    [SerializeField]
    private UILabel         _uiLabelState;
    [SerializeField]
    private GameObject      _goViewTopLeft;
    [SerializeField]
    private GameObject      _goViewBottomRight;
    [SerializeField]
    private UILabel         _uiLabelLevel;
    [SerializeField]
    private UILabel         _uiLabelMaxLevel;
    [SerializeField]
    private UISlider        _uiSliderExp;
    [SerializeField]
    private UILabel         _uiLabelName;
    [SerializeField]
    private UITexture       _uiTextureRarity;
    [SerializeField]
    private SpinWithMouse   _scSpinWithMouse;

    // for ChildSonControls
    [SerializeField]
    private UITexture _uiTexture;
    
    [SerializeField]
    private UISprite _uiSpriteRerity;
    [SerializeField]
    private UILabel _uiLabelRarity;
	/// <summary>
	/// Serialized, so the inspector array replaces this initial size; SetMercenary walks
	/// GameSetting.MAX_HAVE_SKILL_COUNT slots, so the array needs at least that many sprites, and
	/// OnToolTip_Skill reads each slot's index back from its GameObject name.
	/// </summary>
	[SerializeField]
    private UISprite[] _uiSpriteSkillIcons = new UISprite[GameSetting.MAX_HAVE_SKILL_COUNT];
    
    public Transform tfApplyBtn;
    public Transform tfUpBtn;
    public Transform tfCloseBtn;
	
	/// <summary>
	/// Cached on the first OnEnable from the view panel; its tfCharParent holds the spawned model
	/// and is the spin target.
	/// </summary>
	UICamera_ViewSetting _scCameraView;
	/// <summary>
	/// Cached on the first OnEnable from the system panel; used for unit info and the sell
	/// confirmation box.
	/// </summary>
	UILobby_Mercenary_System _scSystem;
	
	/// <summary>
	/// EquipSetting of the current model; ClearPrefab clears its parts and nulls it.
	/// </summary>
	EquipSetting _scEquipSetting;
	/// <summary>
	/// Model spawned by SetMercenary; destroyed when another mercenary is shown, or handed to
	/// UnitManager.saveCharacter by the team-in and team-move buttons.
	/// </summary>
	GameObject   _goCurrCharacter;
	
	/// <summary>
	/// Record currently shown; ClearPrefab sets it to null, so button handlers need SetMercenary or
	/// UpdateMercenary to run again after a clear.
	/// </summary>
	[HideInInspector]
	public SMERCENARY haveMercenary;
#region for ChildSonControls
    void Awake()
    {
        // Background texture of the grade frame, loaded once per panel instance.
        _uiTexture.mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "bg_grade");
		
		// 스텟 표시 
        StringBuilder sb = new StringBuilder();
        // Six names, one per line, in the same order as the six value lines SetMercenary and
        // UpdateMercenary write into _uiLabelState: attack, defence, vitality, action points,
        // critical rate, critical damage.
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_ATTACK));
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_DEFENCE));
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_VITALITY));
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_ACTIVE_POINT));
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_CRITICAL_RATE));
        sb.AppendLine(TextTranslation.GetText(T_ID.WORD_CRITICAL_DAMAGE));

        _uiLabelStateName.text = sb.ToString();        
    }
#endregion
    void OnDestroy()
    {
        // Panel notifications run only while the UI manager is still available, so this is skipped
        // during its own teardown.
        if (DestroyManager.UIManager == true)
        {		
            // Lets the mercenary list panel refresh its data when this detail view goes away.
            if( MonoSingleton<UIManager>.Instance.IsExistPanel(G_ID.LOBBY_MERCENARY_INFO) )
			{
				UILobby_Mercenary_Info scMercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
				if( scMercInfo != null )
				{
					scMercInfo.ReceiveUpdateMercenary();
				}
			}
			
			// The system and view panels are opened by OnEnable, so they are destroyed together
			// with this panel.
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_SYSTEM);
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_VIEW);
        }
    }
	
	#region NGUI 콜백
	void OnEnable()
	{
		// Rebinds the shared view camera to this panel's corners before the view panel opens.
		ResetViewPort();
		
		// Must come before the spin target is set, because _scCameraView is only available once
		// this panel exists.
		UIPanel goView = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_VIEW, null);
		// The returned panel is queried only the first time; later enables reuse the cached
		// script.
		if( _scCameraView == null)
			_scCameraView = goView.GetComponent<UICamera_ViewSetting>();
		
		// Dragging the mouse rotates the character parent, and so the model SetMercenary places
		// under it.
		_scSpinWithMouse.target = _scCameraView.tfCharParent;
		
		UIPanel goTab = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_SYSTEM);
		if( _scSystem == null )
			_scSystem = goTab.GetComponent<UILobby_Mercenary_System>();
	}
	
	void OnDisable()
	{
		// Hides any skill tooltip left open from OnToolTip_Skill.
		UITooltip.ShowText(null);
		
        // Mirrors OnEnable: both helper panels close when this panel is hidden.
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_SYSTEM, false);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_VIEW, false);
	}
	#endregion
	
	#region 뷰포트 콜백
	/// <summary>
	/// Points the view camera's UIViewport at this panel's two corner objects, so the 3D model
	/// renders inside that rectangle.
	/// </summary>
	public void ResetViewPort()
	{
		UIViewport port = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		port.topLeft = _goViewTopLeft.transform;
		port.bottomRight = _goViewBottomRight.transform;
	}
	#endregion
	
	/// <summary>
	/// Full rebuild for the mercenary at roster position iPosX: labels, button states, stats,
	/// experience, skill icons, team buttons and a new model. Needs OnEnable to have cached
	/// _scSystem and _scCameraView first.
	/// </summary>
	public void SetMercenary(byte iPosX)
	{
        // 이전 용병 데이터 지우기
        if (_goCurrCharacter != null)
        {
			// Parts are cleared before the model is destroyed; ClearPrefab also nulls
			// haveMercenary, which is set again just below.
			ClearPrefab();
            Object.DestroyImmediate(_goCurrCharacter);
        }
        
        // Reads the roster entry directly, without the existence check that UpdateMercenary makes.
        haveMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[iPosX];
        
        // Any deck bit set means the mercenary is used in a deck, so the release button is
        // disabled.
        if (haveMercenary.iDeckBit > 0)
        {
            _uiButtonRelease.isEnabled = false;
        }
        else
        {
            _uiButtonRelease.isEnabled = true;
        }

        MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo((int)haveMercenary.iMercIndex);
		MercNameInfo mercTextInfo = tb_text_merc.GetMercName((int)haveMercenary.iMercIndex);
			
		// When either table row is missing nothing below is updated, but the tutorial messages at
		// the end are still sent.
		if( mercInfo != null && mercTextInfo != null )
		{
			LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercInfo.lookIndex);
			FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercInfo.faceIndex);
			
			if( lookInfo == null || faceInfo == null )
			{
				// A mercenary whose look or face data cannot be found has no model to build, so
				// the panel closes itself.
				MonoSingleton<UIManager>.Instance.ClosePanel(gameObject);
			}
			else
			{
			// Enchant count is appended in green; for example, an upgrade count of 3 shows the
			// grade-coloured name followed by "+3".
			if( haveMercenary.iUpCount > 0)
			{
				_uiLabelName.text = string.Format("{0}{1} {2}+{3}", UtilityColor.GetGradeColorString( (int)mercInfo.grade_current), mercTextInfo.name, UtilityColor.Green, haveMercenary.iUpCount );
			}
			else
			{
				_uiLabelName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString( (int)mercInfo.grade_current), mercTextInfo.name );
			}
            
            // Below GameSetting.MAX_ENCHANT_LEVEL the Build button shows; at or above it, Promote
            // replaces it.
            bool bCheckEnchant = true;
            if (haveMercenary.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL)
            {
                bCheckEnchant = false;
            }

            NGUITools.SetActive(_uiButtonBuild.gameObject, bCheckEnchant);
            NGUITools.SetActive(_uiButtonPromote.gameObject, !bCheckEnchant);

            // Net effect: Promote is enabled only when the level has reached
            // GameSetting.MAX_MERC_LEVEL and grade_current is still below grade_max.
            if (bCheckEnchant == false)
            {
                if (GameSetting.MAX_MERC_LEVEL > haveMercenary.iLevel)
                {
                    _uiButtonPromote.isEnabled = false;
                }
                else
                {
                    if (haveMercenary.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL)
                    {
                        _uiButtonPromote.isEnabled = true;                  
                    }
                    else
                    {
                        _uiButtonPromote.isEnabled = false;
                    }

                    if (_uiButtonPromote.isEnabled)
                    {
                        if (mercInfo.grade_current >= mercInfo.grade_max)
                        {
                            _uiButtonPromote.isEnabled = false;
                        }
                        else
                        {
                            _uiButtonPromote.isEnabled = true;
                        }
                    }                    
                }
            }          
			
            _uiLabelLevel.text = haveMercenary.iLevel.ToString();
            // An iMaxLevel of 0 means the cap is GameSetting.MAX_MERC_LEVEL; otherwise iMaxLevel
            // is the cap shown after the slash.
            if (haveMercenary.iMaxLevel == 0)
            {
                _uiLabelMaxLevel.text = string.Format("/{0}", GameSetting.MAX_MERC_LEVEL);
            }
            else
            {
                _uiLabelMaxLevel.text = string.Format("/{0}", haveMercenary.iMaxLevel);
            }		
            
			// Rarity values start at 1 and map to consecutive text ids: rarity 1 gives
			// WORD_RARITY_COMMON, rarity 2 the id after it, and so on.
			_uiLabelRarity.text = TextTranslation.GetText((T_ID)(((int)mercInfo.rarity - 1) + T_ID.WORD_RARITY_COMMON));
			_uiLabelRarity.color = UtilityColor.GetRarityColor(mercInfo.rarity);	
			
            //Last
            if (((haveMercenary.iMaxLevel == 0 && (haveMercenary.iLevel == GameSetting.MAX_MERC_LEVEL)) == true) ||
                (haveMercenary.iMaxLevel != 0 && (haveMercenary.iLevel == haveMercenary.iMaxLevel)) == true)
            {
                // The level equals its cap (iMaxLevel, or GameSetting.MAX_MERC_LEVEL when that is
                // 0), so random level-up gives way to the limit-off button; the test uses
                // equality, so only a level exactly at the cap switches.
                NGUITools.SetActive(_uiButtonRandomLevelUp.gameObject, false);
                NGUITools.SetActive(_uiButtonLimitOff.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(_uiButtonRandomLevelUp.gameObject, true);
                NGUITools.SetActive(_uiButtonLimitOff.gameObject, false);
            }

            // Base stats from index, level and upgrade count; team-skill bonuses are summed
            // separately into traitStatus.
            SCharStatus mercStatus = Utility.GetMercenaryStatus(haveMercenary.iMercIndex, haveMercenary.iLevel, haveMercenary.iUpCount);
			SCharStatus traitStatus = new SCharStatus();
			
            foreach(STEAMSKILL teamSkill in MonoSingleton<UserInfo>.Instance.TeamSkills.Values)
            {
                // Skills at level 0 are not learned and add nothing.
                if (teamSkill.iSkillLevel == 0)
                    continue;                
                
                TeamSkillInfo tmaSkillInfo = tb_skill_team.GetTeamSkillInfo(teamSkill.iSkillIndex);
                if (tmaSkillInfo != null)
                {
                    // effectValue is indexed by level minus one, so a level 1 skill uses
                    // effectValue[0]; GetOptionStatus adds to traitStatus through ref.
                    Utility.GetOptionStatus(tmaSkillInfo.effectID,
                        tmaSkillInfo.effectValue[teamSkill.iSkillLevel - 1] ,mercStatus, ref traitStatus);
                }   
            }
			
			#region 좌상단 스텟
            StringBuilder sbState = new StringBuilder();           
			
			// A positive bonus is shown in blue as base plus bonus; otherwise the base value is
			// shown in beige.
			if (traitStatus.iAtk > 0)
			{
				sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iAtk + traitStatus.iAtk));
			}
			else
			{	
				sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iAtk));
			}
			
			if (traitStatus.iDef > 0)
			{
				sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iDef + traitStatus.iDef));
			}
			else
			{	
				sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iDef));
			}
			
			if (traitStatus.iHp > 0)
			{
				sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iHp + traitStatus.iHp));
			}
			else
			{
				sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iHp));
			}
			
			if (traitStatus.iAP > 0)
			{
				sbState.AppendFormat("{0}{1:0}\n", UtilityColor.Blue, (mercStatus.iAP + traitStatus.iAP));
			}
			else
			{
				sbState.AppendFormat("{0}{1:0}\n", UtilityColor.DefaultBeige, mercStatus.iAP);
			}
			
			if (traitStatus.iCrt > 0)
			{
				// Critical values are stored at a hundredfold scale and formatted with no
				// decimals; for example, 1520 becomes 15.2 and is shown as "15%".
				sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.Blue, (mercStatus.iCrt + traitStatus.iCrt) * 0.01);
			}
			else
			{
				sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.DefaultBeige, mercStatus.iCrt * 0.01);
			}
			
			if (traitStatus.iCrtFactor > 0)
			{
				sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.Blue, (mercStatus.iCrtFactor + traitStatus.iCrtFactor) * 0.01);
			}
			else
			{
				// The last line has no newline, so the label ends after the sixth value.
				sbState.AppendFormat("{0}{1:0}%", UtilityColor.DefaultBeige, mercStatus.iCrtFactor * 0.01);
			}
            _uiLabelState.text = sbState.ToString();
			#endregion
            
			//경험치
            ExpInfo tbExpInfo = MonoSingleton<TableManager>.Instance.GetExpInfo(haveMercenary.iLevel, UnitType.Mercenary);
            if (tbExpInfo != null)
            {
                // Progress inside the current level: with iExp 1500, a table totalExp of 1200 and
                // nextExp of 600, the slider gets (1500 - 1200) / 600 = 0.5.
                float totalExp = haveMercenary.iExp - tbExpInfo.totalExp;
                float currentExp = (float)totalExp / tbExpInfo.nextExp;
                _uiSliderExp.value =  currentExp;
            }
			
			// Fills the system panel with name, grade, job, tactics and index.
			_scSystem.SetUnitInfo(mercTextInfo.name, mercInfo.grade_current, mercInfo.job, haveMercenary.iTactics, (byte)mercInfo.index);
			
			_uiTextureRarity.color = UtilityColor.GetRarityColor(mercInfo.rarity);			
            _uiSpriteRerity.color = UtilityColor.GetRarityBorderColor(mercInfo.rarity);

            // Must run after haveMercenary is set, since it matches its position against the team
            // keys.
            SetTeamInOut();
			
			// 스킬 
            UnitConditionInfo tbMercCondition = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(mercInfo.index);
            for (int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; ++i)
            {
                // Without a condition row every slot is hidden.
                if (tbMercCondition != null)
                {
                    AttackSkillInfo attackSkillInfo = tbMercCondition.cSkill[i];
                    // A skill index of 0 or less marks an empty slot, whose icon is hidden.
                    if (attackSkillInfo.nSkillIndex > 0)
                    {
                        _uiSpriteSkillIcons[i].spriteName = Utility.GetSkillIconName(attackSkillInfo.nSkillIndex, true);
                        NGUITools.SetActive(_uiSpriteSkillIcons[i].gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(_uiSpriteSkillIcons[i].gameObject, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(_uiSpriteSkillIcons[i].gameObject, false);
                }
            }
			
            // 캐릭터 생성 
			if (mercInfo.sex == 1)
			{
				_goCurrCharacter = Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject;
			}
			else
			{
				_goCurrCharacter = Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject;
			}

            _goCurrCharacter.transform.parent = _scCameraView.tfCharParent;
            // The female model is shifted 0.04 to the right in local space; the male stays at the
            // origin.
            _goCurrCharacter.transform.localPosition = (mercInfo.sex == 1) ? Vector3.zero : Vector3.right * 0.04f;
            _goCurrCharacter.transform.localScale = Vector3.one;
            _goCurrCharacter.transform.localRotation = Quaternion.identity;
            _goCurrCharacter.SetActive(true);
			
			Animator animator = _goCurrCharacter.GetComponent<Animator>();
			
			// Spear is the default when the weapon part has no item entry; otherwise the item's
			// property2 gives the weapon type for the animator controller.
			WeaponType weaponType = WeaponType.spear;
			ItemInfo itemInfo = ItemTable.GetItemInfo(lookInfo.parts[(int)GameData.PARTS_TYPE.WEAPON]);
			if( itemInfo != null )
			{
				weaponType = (WeaponType)(byte)itemInfo.property2;
			}
			
			MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(animator, weaponType, (byte)mercInfo.sex);
			
			_scEquipSetting = _goCurrCharacter.GetComponent<EquipSetting>();
			
			// Parts are loaded asynchronously, so the model may show before its equipment is in
			// place.
			StartCoroutine( LoadCharacter(lookInfo, faceInfo, (byte)mercInfo.sex) );
			}
		}

		// The mercenary tutorial takes precedence; at most one tutorial step message is sent per
		// call.
		if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY) ) // 용병 관련 튜도리얼.
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_Mercenary", SendMessageOptions.DontRequireReceiver);
        else if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_MercUp", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Shows the loading-wait panel for as long as EquipManager swaps in all parts, hair and face
	/// textures, then closes it.
	/// </summary>
	IEnumerator LoadCharacter(LookInfo lookInfo, FaceInfo faceInfo, byte sex)
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);
		
		yield return StartCoroutine( MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_scEquipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex) );
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
	}

	#region 버튼 콜백

    /// <summary>
    /// Back button: an open sell confirmation box is closed first and the panel stays; otherwise
    /// the model's parts are cleared and the panel closes.
    /// </summary>
    public void CloseButton()
    {
		if( _scSystem.goSellMsgBox.activeSelf )
		{
			_scSystem.goSellMsgBox.SetActive(false);
			return;
		}
		
		ClearPrefab();

        // During the upgrade tutorial, closing also ends the tutorial, closes the mercenary list
        // and returns to the lobby.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_MercUp", SendMessageOptions.DontRequireReceiver);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_INFO);

            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
        }
    }
	
	/// <summary>
	/// Shows Team In when the mercenary's position is not among UseMercenaryKey, and Team Out plus
	/// Team Move when it is; every key is checked.
	/// </summary>
	void SetTeamInOut()
	{
		bool isInTeam = false;
		
		for(int i = 0; i < MonoSingleton<UserInfo>.Instance.UseMercenaryKey.Length; i++)
		{
			if(MonoSingleton<UserInfo>.Instance.UseMercenaryKey[i] == haveMercenary.iPosx)
			{
				isInTeam = true;
			}
		}
		
		NGUITools.SetActive( _uiButtonTeamIn.gameObject, !isInTeam );
		NGUITools.SetActive( _uiButtonTeamOut.gameObject, isInTeam );
		NGUITools.SetActive( _uiButtonTeamMove.gameObject, isInTeam );
	}
	
	/// <summary>
	/// Releases the model's equipment parts and forgets both the EquipSetting and the shown record;
	/// the model GameObject itself is not destroyed here.
	/// </summary>
	public void ClearPrefab()
	{
		if( _scEquipSetting != null )
		{
			_scEquipSetting.PartsClear();
		}
		_scEquipSetting = null;
		
		haveMercenary = null;
	}
	
	/// <summary>
	/// Light refresh for position iPosx after it changes elsewhere; if the position is no longer in
	/// the roster it returns without touching any widget.
	/// </summary>
	public void UpdateMercenary(byte iPosx)
	{
        // 강화 시스템 때문에.. 강화 받을 용병 리스트 클릭 후, 다른 메뉴 갔다가 확인 누르면.. 데이터가 리셋 되는 버그....
		if( MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(iPosx, out haveMercenary) == false)
		{
			return;
		}
		
		MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo((int)haveMercenary.iMercIndex);
		MercNameInfo mercTextInfo = tb_text_merc.GetMercName((int)haveMercenary.iMercIndex);
			
		// The name is only rewritten when both table rows exist; the level, stat and button
		// updates below run regardless.
		if( mercInfo != null && mercTextInfo != null )
		{
			if( haveMercenary.iUpCount > 0)
			{
				_uiLabelName.text = string.Format("{0}{1} {2}+{3}", UtilityColor.GetGradeColorString( (int)mercInfo.grade_current), mercTextInfo.name, UtilityColor.Green, haveMercenary.iUpCount );
			}
			else
			{
				_uiLabelName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString( (int)mercInfo.grade_current), mercTextInfo.name );
			}
		}
        // Same level cap rule as SetMercenary: iMaxLevel 0 falls back to
        // GameSetting.MAX_MERC_LEVEL.
        _uiLabelLevel.text = haveMercenary.iLevel.ToString();
        if (haveMercenary.iMaxLevel == 0)
        {
            _uiLabelMaxLevel.text = string.Format("/{0}", GameSetting.MAX_MERC_LEVEL);
        }
        else
        {
            _uiLabelMaxLevel.text = string.Format("/{0}", haveMercenary.iMaxLevel);
        }
        
        // 스텟 
        SCharStatus mercStatus = Utility.GetMercenaryStatus(haveMercenary.iMercIndex, haveMercenary.iLevel, haveMercenary.iUpCount);
		SCharStatus traitStatus = new SCharStatus();
        
		foreach(STEAMSKILL teamSkill in MonoSingleton<UserInfo>.Instance.TeamSkills.Values)
        {
            if (teamSkill.iSkillLevel == 0)
                continue;                
              
			TeamSkillInfo tmaSkillInfo = tb_skill_team.GetTeamSkillInfo(teamSkill.iSkillIndex);
            if (tmaSkillInfo != null)
            {
                Utility.GetOptionStatus(tmaSkillInfo.effectID,
                    tmaSkillInfo.effectValue[teamSkill.iSkillLevel - 1] ,mercStatus, ref traitStatus);
            } 
        }
		
		#region 좌상단 스텟
        StringBuilder sbState = new StringBuilder();           
		
		if (traitStatus.iAtk > 0)
		{
			sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iAtk + traitStatus.iAtk));
		}
		else
		{	
			sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iAtk));
		}
		
		if (traitStatus.iDef > 0)
		{
			sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iDef + traitStatus.iDef));
		}
		else
		{	
			sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iDef));
		}
		
		if (traitStatus.iHp > 0)
		{
			sbState.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(mercStatus.iHp + traitStatus.iHp));
		}
		else
		{
			sbState.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(mercStatus.iHp));
		}
		
		if (traitStatus.iAP > 0)
		{
			sbState.AppendFormat("{0}{1:0}\n", UtilityColor.Blue, (mercStatus.iAP + traitStatus.iAP));
		}
		else
		{
			sbState.AppendFormat("{0}{1:0}\n", UtilityColor.DefaultBeige, mercStatus.iAP);
		}
		
		if (traitStatus.iCrt > 0)
		{
			sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.Blue, (mercStatus.iCrt + traitStatus.iCrt) * 0.01);
		}
		else
		{
			sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.DefaultBeige, mercStatus.iCrt * 0.01);
		}
		
		if (traitStatus.iCrtFactor > 0)
		{
			sbState.AppendFormat("{0}{1:0}%\n", UtilityColor.Blue, (mercStatus.iCrtFactor + traitStatus.iCrtFactor) * 0.01);
		}
		else
		{
			sbState.AppendFormat("{0}{1:0}%", UtilityColor.DefaultBeige, mercStatus.iCrtFactor * 0.01);
		}
		
        _uiLabelState.text = sbState.ToString();
		#endregion
		
		//경험치
        ExpInfo tbExpInfo = MonoSingleton<TableManager>.Instance.GetExpInfo(haveMercenary.iLevel, UnitType.Mercenary);
        if (tbExpInfo != null)
        {
            float totalExp = haveMercenary.iExp - tbExpInfo.totalExp;
            float currentExp = (float)totalExp / tbExpInfo.nextExp;
            _uiSliderExp.value =  currentExp;
        }
		
		// Same rule for Build and Promote as in SetMercenary, so these buttons update after an
		// enchant or level change.
		bool bCheckEnchant = true;
		
        if (haveMercenary.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL)
        {
            bCheckEnchant = false;
        }

        NGUITools.SetActive(_uiButtonBuild.gameObject, bCheckEnchant);
        NGUITools.SetActive(_uiButtonPromote.gameObject, !bCheckEnchant);

        if (bCheckEnchant == false)
        {
            if (GameSetting.MAX_MERC_LEVEL > haveMercenary.iLevel)
            {
                _uiButtonPromote.isEnabled = false;
            }
            else
            {
                if (haveMercenary.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL)
                {
                    _uiButtonPromote.isEnabled = true;                  
                }
                else
                {
                    _uiButtonPromote.isEnabled = false;
                }

                if (_uiButtonPromote.isEnabled)
                {
                    if (mercInfo.grade_current >= mercInfo.grade_max)
                    {
                        _uiButtonPromote.isEnabled = false;
                    }
                    else
                    {
                        _uiButtonPromote.isEnabled = true;
                    }
                }                    
            }
        }	
		
        //Last
        if (((haveMercenary.iMaxLevel == 0 && (haveMercenary.iLevel == GameSetting.MAX_MERC_LEVEL)) == true) ||
            (haveMercenary.iMaxLevel != 0 && (haveMercenary.iLevel == haveMercenary.iMaxLevel)) == true)
        {
            NGUITools.SetActive(_uiButtonRandomLevelUp.gameObject, false);
            NGUITools.SetActive(_uiButtonLimitOff.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_uiButtonRandomLevelUp.gameObject, true);
            NGUITools.SetActive(_uiButtonLimitOff.gameObject, false);
        }
	}


    void OnToolTip_Skill(GameObject obj)
    {
        // Relies on each skill icon being named by its slot number, such as "0" or "1".
        int iSlotIndex = int.Parse(obj.name);
        UnitConditionInfo tbMercCondition = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(haveMercenary.iMercIndex);
        if (tbMercCondition != null)
        {
            AttackSkillInfo attackSkillInfo = tbMercCondition.cSkill[iSlotIndex];
            if (attackSkillInfo.nSkillIndex > 0)
            {
                // Passes the skill's level from the condition table and the hovered object to
                // position the tooltip.
                UITooltip.ShowSkill(attackSkillInfo.nSkillIndex, (byte)attackSkillInfo.byLevel, false, obj);
            }
            else
            {
                // Empty slots hide any open tooltip instead of showing one.
                UITooltip.ShowText(null);
            }
        }
    }
    
    // 파티에 넣기
    public void BtnClickTeamIn()
    {
		// Hands the record to the list panel, which is expected to be open, and keeps the model
		// alive in UnitManager.saveCharacter; ClearPrefab is not called, so the model keeps its
		// parts.
		UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		
		mercInfo.SetInMercenary(haveMercenary);	
		
		MonoSingleton<UnitManager>.Instance.saveCharacter = _goCurrCharacter;
		
		MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, false);	
    }
    
    // 파티에서 빼기
    public void BtnClickTeamOut()
    {		
		UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		
		// Unlike Team In, the parts are cleared and nothing is saved, since the panel is closed by
		// its id.
		mercInfo.SetOutMercenary(haveMercenary);
		
		ClearPrefab();
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
    }
    
    // 팀 자리 바꾸기
    public void BtnClickTeamMove()
    {
		UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		
		// Same hand-off as Team In: the list panel gets the record and the model survives in
		// saveCharacter.
		mercInfo.SetMoveMercenary(haveMercenary);
		
		MonoSingleton<UnitManager>.Instance.saveCharacter = _goCurrCharacter;
		
		MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, false);	
    }

    public void BtnClickSellMercenary()
    {
		// Opens the confirmation box first; the price label keeps its old text when the table has
		// no row.
		_scSystem.goSellMsgBox.SetActive(true);
		
		MercenaryInfo info = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
		if( info != null )
		{
			_scSystem.uiLabelSellPrice.text = Utility.InsertComma(info.sellPrice);
		}
    }

    public void SellMercCallBack()
    {
        // Sends both the table index and the roster position; this method does not change any
        // panel state itself.
        NetBase_Request.Send(R_ID.RequestMercenarySell, new object[] { haveMercenary.iMercIndex, haveMercenary.iPosx });
    }

    public void BtnTouchMercenaryEnchant()
    {
        // The enchant panel gets this mercenary's position through SetMainMercenary, then this
        // panel closes.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_ENCHANT, gameObject).SendMessage("SetMainMercenary", haveMercenary.iPosx, SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, false);
    }
    
    public void BtnTouchRandomLevelup()
    {
        // Sends the whole record rather than a position, and this panel stays open.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP).SendMessage("Set", haveMercenary, SendMessageOptions.DontRequireReceiver);
    }
    
    public void BtnTouch_Compose()
    {
        // Composition needs both maximum enchant and GameSetting.MAX_MERC_LEVEL; either one short
        // shows a warning and stops.
        if (haveMercenary.iUpCount < GameSetting.MAX_ENCHANT_LEVEL ||
            haveMercenary.iLevel < GameSetting.MAX_MERC_LEVEL)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty,
                TextTranslation.GetText(T_ID.MSG_COMPOSE_UPGRADE_WARNING));
            return;
        }
        
        // Mercenaries used in any deck cannot be composed.
        if (haveMercenary.iDeckBit > 0)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty,
                TextTranslation.GetText(T_ID.MSG_COMPOSE_USE_WARNING));
            return;
        }	
		
		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
		if( mercenaryInfo != null )
		{
			// The grade check is skipped when the table has no row, and the compose panel still
			// opens.
			if( mercenaryInfo.grade_current >= GameSetting.MAX_GRADE_LEVEL )
			{
				MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty,
					TextTranslation.GetText(T_ID.MSG_COMPOSE_MAX_GRADE_WARNING));
				return;
			}
		}
		
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_COMPOSE, gameObject).SendMessage("SetMainMercenary", haveMercenary.iPosx, SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, false);
    }
    
    public void BtnTouch_LimitOff()
    {
        // Limit-off opens without checks; the button is only shown while the level is at its cap.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF, gameObject).SendMessage("SetMainMercenary", haveMercenary.iPosx, SendMessageOptions.DontRequireReceiver);
        
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, false);
    }
    
    public void BtnTouch_Promote()
    {
        // Promotion is blocked for mercenaries in a deck, then for those already at
        // GameSetting.MAX_GRADE_LEVEL.
        if (haveMercenary.iDeckBit > 0)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.WORD_MERC_PROMOTE_PERCENT));
            return;
        }

		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
		if( mercenaryInfo != null )
		{
			if( mercenaryInfo.grade_current >= GameSetting.MAX_GRADE_LEVEL )
			{
				MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty,
					TextTranslation.GetText(T_ID.MSG_COMPOSE_MAX_GRADE_WARNING));
				return;
			}
		}
		
		
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE, gameObject).SendMessage("SetMainMercenary", haveMercenary.iPosx, SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, false);
    }
	#endregion
}
