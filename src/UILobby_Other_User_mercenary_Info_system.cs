/*
 * Fills the detail panel for one mercenary with a colored name line, grade star and job icons, a
 * stat block computed from index, level and enchant, and skill icons from the condition table.
 * SetMercenary keeps the table row in _mercInfo, which SetSkillIcons and the tooltip handler read
 * later.
 */
using System.Text;
using UnityEngine;

public class UILobby_Other_User_mercenary_Info_system : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabelName;

	[SerializeField]
	private UISprite _uiSpriteStar;

	[SerializeField]
	private UISprite _uiSpriteJob;

	[SerializeField]
	private UILabel _uiLabelParam;

	private MercenaryInfo _mercInfo;

	[SerializeField]
	private UISprite[] _uiSpriteSkillIcons = new UISprite[4];

	public void SetMercenary(MercenaryInfo mercInfo, MysticTower.SMERCENARY merc)
	{
		_mercInfo = mercInfo;
		// A null row returns early and leaves the labels and icons as they were.
		if (_mercInfo == null)
		{
			return;
		}
		StringBuilder stringBuilder = new StringBuilder();
		MercNameInfo mercName = tb_text_merc.GetMercName(mercInfo.index);
		if (mercName != null)
		{
			stringBuilder.Append(UtilityColor.DefaultBeige);
			stringBuilder.AppendFormat(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), merc.iLevel);
			// Example: a mercenary with 2 enchants gets the beige level text, its grade-colored
			// name, then a green "+2". The suffix is omitted at 0 enchants.
			stringBuilder.AppendFormat(" {0}{1}", UtilityColor.GetGradeColorString(mercInfo.grade_current), mercName.name);
			if (merc.iUpCount > 0)
			{
				stringBuilder.AppendFormat("{0} +{1}", UtilityColor.Green, merc.iUpCount);
			}
			_uiLabelName.text = stringBuilder.ToString();
		}
		// The grade is zero-padded to two digits, so grade 3 selects "img_star_03".
		_uiSpriteStar.spriteName = string.Format("img_star_{0:00}", mercInfo.grade_current);
		_uiSpriteStar.MakePixelPerfect();
		_uiSpriteJob.spriteName = Utility.GetJobIconName(mercInfo.weaponType, true, byte.MaxValue);
		_uiSpriteJob.MakePixelPerfect();
		SCharStatus mercenaryStatus = Utility.GetMercenaryStatus(merc.iMercIndex, merc.iLevel, merc.iUpCount);
		// Attack, defense, HP and AP each get one line through InsertComma. Crit rate and crit
		// factor follow, stored in hundredths, so 1200 shows as "12%".
		stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(Utility.InsertComma(mercenaryStatus.iAtk));
		stringBuilder.AppendLine(Utility.InsertComma(mercenaryStatus.iDef));
		stringBuilder.AppendLine(Utility.InsertComma(mercenaryStatus.iHp));
		stringBuilder.AppendLine(Utility.InsertComma(mercenaryStatus.iAP));
		stringBuilder.AppendFormat("{0:0}%\n", mercenaryStatus.iCrt * 0.01);
		stringBuilder.AppendFormat("{0:0}%", mercenaryStatus.iCrtFactor * 0.01);
		_uiLabelParam.text = stringBuilder.ToString();
		SetSkillIcons();
	}

	private void SetSkillIcons()
	{
		if (_mercInfo != null)
		{
			UnitConditionInfo mercConditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(_mercInfo.index);
			// Loops over MAX_HAVE_SKILL_COUNT slots, so the icon array and cSkill need at least
			// that many entries. Slots whose skill index is 0 or below are hidden.
			for (int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; i++)
			{
				if (mercConditionInfo != null)
				{
					AttackSkillInfo attackSkillInfo = mercConditionInfo.cSkill[i];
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
			return;
		}
		for (int j = 0; j < GameSetting.MAX_HAVE_SKILL_COUNT; j++)
		{
			NGUITools.SetActive(_uiSpriteSkillIcons[j].gameObject, false);
		}
	}

	public void OnToolTip_Skill(GameObject obj)
	{
		// The icon's object name is its slot index, so an icon named "2" shows cSkill[2]. An empty
		// slot clears the tooltip.
		int num = int.Parse(obj.name);
		UnitConditionInfo mercConditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(_mercInfo.index);
		if (mercConditionInfo != null)
		{
			AttackSkillInfo attackSkillInfo = mercConditionInfo.cSkill[num];
			if (attackSkillInfo.nSkillIndex > 0)
			{
				UITooltip.ShowSkill(attackSkillInfo.nSkillIndex, attackSkillInfo.byLevel, false, obj);
			}
			else
			{
				UITooltip.ShowText(null);
			}
		}
	}
}
