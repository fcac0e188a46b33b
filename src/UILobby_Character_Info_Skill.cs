/*
 * Skill page of the character info screen. Awake builds the class's skill list once, and
 * UpdateSkill redraws the icons, learn levels, equipped slots and button states around the
 * selected icon. The buttons send learn, slot and release requests. The Receive methods write the
 * server's answers into UserInfo.CharSkills and UseSkillIdx and then redraw. Equipping takes two
 * taps: Apply raises _goApplyMark, then a slot tap sends the request.
 */
using MysticTower;
using UnityEngine;

public class UILobby_Character_Info_Skill : MonoBehaviour
{
	/// <summary>
	/// Highest skill level; Learn is disabled at this level.
	/// </summary>
	const byte MAX_SKILL_LEVEL = 5;

	[SerializeField] UISkillIcon[] _scSkillIcons;		// the class's skills in learn-level order
	[SerializeField] UISkillLevel[] _scSkillLevels;		// learn level under each icon
	[SerializeField] UISprite[] _uiSpriteSlot = new UISprite[GameSetting.MAX_SELECT_SKILL_COUNT];
	[SerializeField] Transform _tfSelectUI;
	[SerializeField] UIButton _uiButtonLearn;
	[SerializeField] UIButton _uiButtonApply;
	[SerializeField] UIButton _uiButtonRelease;
	[SerializeField] GameObject _goApplyMark;			// shown on the slots while one is picked

	/// <summary>
	/// Entries stay null when the class has fewer skills than there are icons; those icons are
	/// hidden.
	/// </summary>
	PlayerConditionInfo[] _infos;
	/// <summary>
	/// Icon picked by the last Click_Icon, or null after the page is enabled.
	/// </summary>
	UISkillIcon _scSelect;

	void Awake()
	{
		_infos = new PlayerConditionInfo[_scSkillIcons.Length];
		int n = 0;
		// One skill is taken per learn level, in level order, and the scan stops once every icon
		// has one. With six icons and skills only at levels 1, 5 and 10, the list is those three
		// followed by three nulls.
		for (int lv = 1; lv <= GameSetting.MAX_CHARACTER_LEVEL && n < _infos.Length; lv++)
		{
			PlayerConditionInfo info = PlayerConditionTable.GetPlayerCondition_ByLearnLv(lv, MonoSingleton<UserInfo>.Instance.CharInfo.iClass);
			if (info != null)
				_infos[n++] = info;
		}
	}

	void OnEnable()
	{
		// The selection is dropped each time the page is shown, so the buttons start disabled.
		_scSelect = null;
		_tfSelectUI.gameObject.SetActive(false);
		UpdateSkill();

		TutorialStep("Step_6_ItemSkill");
	}

	// Moves the item and skill tutorial on when it is running.
	void TutorialStep(string step)
	{
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL))
			MonoSingleton<TutorialManager>.Instance.SendMessage(step, SendMessageOptions.DontRequireReceiver);
	}

	void UpdateSkill()
	{
		for (int i = 0; i < _scSkillIcons.Length; i++)
		{
			_scSkillIcons[i].gameObject.SetActive(_infos[i] != null);
			_scSkillLevels[i].gameObject.SetActive(_infos[i] != null);
			if (_infos[i] == null)
				continue;

			_scSkillIcons[i].SetSkill(_infos[i], gameObject);
			// The level label is told whether the icon is in the eUse state.
			_scSkillLevels[i].Set(_infos[i].nLearnLev, _scSkillIcons[i].State == UISkillIcon.IconState.eUse);
		}

		short[] useSkill = MonoSingleton<UserInfo>.Instance.UseSkillIdx;
		for (int i = 0; i < _uiSpriteSlot.Length; i++)
		{
			// A 0 entry is an empty slot, and its sprite is hidden. UseSkillIdx must have at least
			// as many entries as there are slot sprites.
			_uiSpriteSlot[i].gameObject.SetActive(useSkill[i] > 0);
			_uiSpriteSlot[i].spriteName = Utility.GetSkillIconName(useSkill[i], true);
		}

		// Every redraw cancels a pending Apply.
		_goApplyMark.SetActive(false);
		bool isLearn = _scSelect != null && _scSelect.SkillLevel > 0;
		// Learn needs a selection below the max level. Apply needs at least level 1. Release also
		// needs the icon in eUse.
		_uiButtonLearn.isEnabled = _scSelect != null && _scSelect.SkillLevel < MAX_SKILL_LEVEL;
		_uiButtonApply.isEnabled = isLearn;
		_uiButtonRelease.isEnabled = isLearn && _scSelect.State == UISkillIcon.IconState.eUse;
	}

	// Sent by UISkillIcon.Click_Icon.
	public void Click_Icon(UISkillIcon icon)
	{
		_scSelect = icon;
		// The selection frame is moved under the tapped icon and centred on it.
		_tfSelectUI.parent = icon.transform;
		_tfSelectUI.localPosition = Vector3.zero;
		_tfSelectUI.gameObject.SetActive(true);
		UpdateSkill();

		TutorialStep("Step_7_ItemSkill");
	}

	public void BtnTouch_Learn()
	{
		if (_scSelect == null)
			return;

		if (_scSelect.SkillLevel >= MAX_SKILL_LEVEL)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_CANT_MORE_LEARN), null);
			return;
		}

		// Below the learn level the skill is learned early, for cash.
		bool isEarly = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < _scSelect.Info.nLearnLev;
		// The request asks for one level above the current one: level 2 asks for 3. The early flag
		// is set when, for example, the character is level 8 and the skill's learn level is 10.
		NetBase_Request.Send(R_ID.RequestSkillLearn, _scSelect.Info.nSkillIndex, (byte)(_scSelect.SkillLevel + 1), isEarly);
	}

	public void BtnTouch_Apply()
	{
		if (_scSelect == null || _scSelect.SkillLevel == 0)
			return;

		_goApplyMark.SetActive(true);

		TutorialStep("Step_9_ItemSkill");
	}

	// The slot buttons are named 1 to 4; a tap only counts after Apply.
	public void BtnTouch_Slot(GameObject go)
	{
		if (!_goApplyMark.activeSelf)
			return;

		_goApplyMark.SetActive(false);
		// _scSelect is still the icon chosen at Apply, because any new selection redraws and
		// lowers the mark.
		NetBase_Request.Send(R_ID.RequestSkillSetting, _scSelect.Info.nSkillIndex, byte.Parse(go.name));
	}

	public void BtnTouch_Release()
	{
		if (_scSelect == null || _scSelect.State != UISkillIcon.IconState.eUse)
			return;

		SCHARSKILL skill = MonoSingleton<UserInfo>.Instance.CharSkills[_scSelect.Info.nSkillIndex];
		// Release sends the slot the skill records in iUsePosx.
		NetBase_Request.Send(R_ID.RequestSkillRelease, skill.iSkillIndex, skill.iUsePosx);
	}

	public void ReceiveSkillLearn(short skillIndex, byte skillLevel)
	{
		SCHARSKILL skill;
		// A first learn adds a new entry for the skill; later levels update the existing one.
		if (!MonoSingleton<UserInfo>.Instance.CharSkills.TryGetValue(skillIndex, out skill))
		{
			skill = new SCHARSKILL();
			skill.iSkillIndex = skillIndex;
			MonoSingleton<UserInfo>.Instance.CharSkills.Add(skillIndex, skill);
		}
		skill.iSkillLevel = skillLevel;
		UpdateSkill();

		TutorialStep("Step_8_ItemSkill");
	}

	public void ReceiveSkillSetting(short skillIndex, byte skillSlot)
	{
		UserInfo u = MonoSingleton<UserInfo>.Instance;
		// The skill leaves its old slot, and the slot's old skill is unset.
		short oldSkill = u.UseSkillIdx[skillSlot - 1];
		if (oldSkill > 0)
			u.CharSkills[oldSkill].iUsePosx = 0;

		SCHARSKILL skill = u.CharSkills[skillIndex];
		if (skill.iUsePosx > 0)
			u.UseSkillIdx[skill.iUsePosx - 1] = 0;

		// Setting a skill into its own slot also works: the clearing steps unset it, and it is set
		// again here.
		skill.iUsePosx = skillSlot;
		u.UseSkillIdx[skillSlot - 1] = skillIndex;
		UpdateSkill();

		TutorialStep("Step_End_ItemSkill");
	}

	public void RecevieSkillRelease(short skillIndex, byte skillSlot)
	{
		// The server's slot number is used directly, again 1-based.
		MonoSingleton<UserInfo>.Instance.UseSkillIdx[skillSlot - 1] = 0;
		MonoSingleton<UserInfo>.Instance.CharSkills[skillIndex].iUsePosx = 0;
		UpdateSkill();
	}
}
