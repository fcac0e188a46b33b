/*
 * Team skill page. The level labels show every team skill's level, and the selected skill gets its
 * name, level and gem cost for the next level. Learn checks the table row, the max level and the
 * player's cash before sending a request. The reply updates UserInfo.TeamSkills, redraws the page
 * and passes the new cash to UpdateUserCash.
 */
using MysticTower;
using UnityEngine;

public class UILobby_TeamSkill : MonoBehaviour
{
	/// <summary>
	/// Highest team skill level; at this level the page shows MAX and disables Learn.
	/// </summary>
	const byte MAX_TEAMSKILL_LEVEL = 5;

	// The skill buttons are named by team skill index; label i shows the level of index i + 1.
	[SerializeField] UILabel[] _uiLabelLevel;
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelSkillLevel;
	[SerializeField] UILabel _uiLabelCost;
	[SerializeField] UIButton _uiButtonLearn;

	/// <summary>
	/// Starts at index 1 and keeps the last choice across enables.
	/// </summary>
	byte _selectIndex = 1;

	void OnEnable()
	{
		UpdateTeamSkill();

		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TEAMSKILL))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_TeamSkill", SendMessageOptions.DontRequireReceiver);
	}

	byte GetLevel(byte index)
	{
		STEAMSKILL teamSkill;
		// A skill the player has never learned reads as level 0.
		return MonoSingleton<UserInfo>.Instance.TeamSkills.TryGetValue(index, out teamSkill) ? teamSkill.iSkillLevel : (byte)0;
	}

	void UpdateTeamSkill()
	{
		for (int i = 0; i < _uiLabelLevel.Length; i++)
			_uiLabelLevel[i].text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), GetLevel((byte)(i + 1)));

		TeamSkillInfo info = tb_skill_team.GetTeamSkillInfo(_selectIndex);
		byte level = GetLevel(_selectIndex);
		_uiLabelName.text = info != null ? TextTranslation.GetText(info.nameID) : string.Empty;
		_uiLabelSkillLevel.text = level >= MAX_TEAMSKILL_LEVEL ? TextTranslation.GetText(T_ID.WORD_MAX) : string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), level);
		// rqGem is indexed by the current level, so at level 0 the cost is rqGem[0] and at level 2
		// it is rqGem[2]. rqGem therefore needs at least five entries.
		_uiLabelCost.text = info != null && level < MAX_TEAMSKILL_LEVEL ? Utility.InsertComma(info.rqGem[level]) : string.Empty;
		// Learn stays disabled without a table row for the selected index.
		_uiButtonLearn.isEnabled = info != null && level < MAX_TEAMSKILL_LEVEL;
	}

	public void BtnTouch_Skill(GameObject go)
	{
		_selectIndex = byte.Parse(go.name);
		UpdateTeamSkill();
	}

	public void BtnTouch_Learn()
	{
		TeamSkillInfo info = tb_skill_team.GetTeamSkillInfo(_selectIndex);
		byte level = GetLevel(_selectIndex);
		if (info == null || level >= MAX_TEAMSKILL_LEVEL)
			return;

		// Cash is checked here before the request is sent.
		if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash < info.rqGem[level])
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_CASH), null);
			return;
		}

		// The request asks for one level above the current one.
		NetBase_Request.Send(R_ID.RequestTeamSkillLearn, _selectIndex, (byte)(level + 1));
	}

	// The reply may carry a second, bonus team skill; index 0 means none.
	public void RecvTeamSkillLearn(STEAMSKILL teamSkill, STEAMSKILL bonusSkill)
	{
		// The reply replaces or adds the entry under the skill's own index.
		MonoSingleton<UserInfo>.Instance.TeamSkills[teamSkill.iSkillIndex] = teamSkill;
		if (bonusSkill != null && bonusSkill.iSkillIndex > 0)
			MonoSingleton<UserInfo>.Instance.TeamSkills[bonusSkill.iSkillIndex] = bonusSkill;

		UpdateTeamSkill();
		// SendMessage reaches the components on this GameObject only, and DontRequireReceiver
		// allows none of them to handle it.
		SendMessage("UpdateUserCash", MonoSingleton<UserInfo>.Instance.CashInfo.iCash, SendMessageOptions.DontRequireReceiver);
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_TEAMSKILL);
	}
}
