/*
 * Left panel of the character info screen. OnEnable sets the job icon from the equipped weapon.
 * UpdateStatus, called from outside, fills the name, level and four stats as base level stats plus
 * equipment stats.
 */
using UnityEngine;

public class UILobby_Character_Info_LeftWindow : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelName;
	[SerializeField] UILabel _uiLabelLevel;
	[SerializeField] UISprite _uiSpriteJob;
	[SerializeField] UILabel _uiLabelAtk;
	[SerializeField] UILabel _uiLabelDef;
	[SerializeField] UILabel _uiLabelHp;
	[SerializeField] UILabel _uiLabelAP;

	void OnEnable()
	{
		// The job follows the equipped weapon, slot 6.
		MysticTower.SITEM weapon = MonoSingleton<UserInfo>.Instance.CharUseItem[5];
		// An empty slot or an unknown item leaves the job icon as it was.
		ItemInfo info = weapon != null ? ItemTable.GetItemInfo(weapon.iItemIndex) : null;
		if (info != null)
			UpdateUserJob((WeaponType)(byte)info.property2);
	}

	public void UpdateStatus()
	{
		UserInfo u = MonoSingleton<UserInfo>.Instance;
		_uiLabelName.text = u.CharInfo.sName;
		_uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), u.CharInfo.iLevel);

		SCharStatus sCharStatus = tb_pc_level.GetPcStat(u.CharInfo.iLevel, u.CharInfo.iClass);
		// Equipment stats are worked out from the equipped items and the base stats.
		SCharStatus sEquipStatus = Utility.GetEquipStatus(u.CharUseItem, sCharStatus);
		// Each shown stat is base plus equipment; 1200 base attack and 350 from items show
		// "1,550".
		_uiLabelAtk.text = Utility.InsertComma(sCharStatus.iAtk + sEquipStatus.iAtk);
		_uiLabelDef.text = Utility.InsertComma(sCharStatus.iDef + sEquipStatus.iDef);
		_uiLabelHp.text = Utility.InsertComma(sCharStatus.iHp + sEquipStatus.iHp);
		// AP is formatted with no decimals and no thousands separator.
		_uiLabelAP.text = string.Format("{0:0}", sCharStatus.iAP + sEquipStatus.iAP);
	}

	public void UpdateUserJob(WeaponType weapon)
	{
		_uiSpriteJob.spriteName = Utility.GetJobIconName(weapon, true);
	}
}
