/*
 * Fills the stat, job, skill and equipment widgets of the character preview for either a mercenary
 * or another player, and handles tooltip events from those widgets. SetMercenary and SetCharacter
 * each rewrite the labels and then call SetSkillIcons. The stored mercenary decides whether skills
 * and tooltips read the mercenary condition table or the other user's data held by GameManager; it
 * is null after SetCharacter. Tooltip handlers take the slot index from the touched object's name.
 */
using UnityEngine;
using System.Text;
using MysticTower;

public class UICharacter_Preview_System : MonoBehaviour
{
    #region Inspector 연결
    [SerializeField] private UISprite _uiSpriteStar;
    [SerializeField] private UISprite _uiSpriteJob;
    [SerializeField] private UILabel _uiLabelParam;

    /// <summary>
    /// Skill icons are indexed by skill slot. The equipment arrays are indexed by equipment slot 0
    /// to 5, matching the order of the other user's sEquip.
    /// </summary>
    [SerializeField] private UISprite[] _uiSpriteSkillIcons = new UISprite[GameSetting.MAX_HAVE_SKILL_COUNT];
    [SerializeField] private UITexture[] _uiTexEquipIcons = new UITexture[] { null, null, null, null, null, null };
    [SerializeField] private UISprite[] _uiSpriteEquipGrade = new UISprite[] { null, null, null, null, null, null };
    [SerializeField] private UISprite[] _uiSpriteItemStar = new UISprite[] { null, null, null, null, null, null, };

    [SerializeField] private GameObject _goEquipParent;

	#endregion
	
	#region Private

    /// <summary>
    /// Null while a player is shown; non-null only when the last call was SetMercenary with a
    /// mercenary.
    /// </summary>
    private MercenaryInfo _mercInfo;
	#endregion


    public void SetMercenary(MercenaryInfo mercInfo)
    {
		// The equip row is hidden first, so even a null mercenary leaves it hidden; in that case
		// the remaining widgets keep their old content.
		_goEquipParent.SetActive(false);

        _mercInfo = mercInfo;

        if (_mercInfo == null)
            return;

		StringBuilder sb = new StringBuilder();

        _uiSpriteStar.gameObject.SetActive(true);
        // The grade is zero-padded to two digits, so grade 3 selects img_star_03.
        _uiSpriteStar.spriteName = string.Format("img_star_{0:00}", mercInfo.grade_current);
        _uiSpriteStar.MakePixelPerfect();

        _uiSpriteJob.spriteName = Utility.GetJobIconName(mercInfo.weaponType, true);
        _uiSpriteJob.MakePixelPerfect();

        // Status comes from a utility lookup by mercenary index, not from fields on the info
        // object.
        SCharStatus sCreatureStatus = Utility.GetMercenaryStatus(_mercInfo.index, 1, 1); 

        sb = new StringBuilder();

        // Six lines in fixed order: attack, defense, HP and AP run through InsertComma, then crit
        // and crit factor. Those two are stored in hundredths and shown as whole percents, so 1200
        // becomes 12%.
        sb.AppendLine(Utility.InsertComma(sCreatureStatus.iAtk));
        sb.AppendLine(Utility.InsertComma(sCreatureStatus.iDef));
        sb.AppendLine(Utility.InsertComma(sCreatureStatus.iHp));
		sb.AppendLine(Utility.InsertComma(sCreatureStatus.iAP));
		sb.AppendFormat("{0:0}%\n", sCreatureStatus.iCrt * 0.01);
		sb.AppendFormat("{0:0}%", sCreatureStatus.iCrtFactor * 0.01);
        _uiLabelParam.text = sb.ToString();

        SetSkillIcons();
    }

    public void SetCharacter()
    {
        SOTHERUSERINFO sInfo = MonoSingleton<GameManager>.Instance.OtherUserInfo;
        // A mercenary shown before is cleared, so skills and tooltips read the player, and the equip
        // row it hid is shown again.
        _mercInfo = null;
        _goEquipParent.SetActive(true);
        _uiSpriteStar.gameObject.SetActive(false);

        // Slot 5 is the weapon; with no weapon, the job icon keeps whatever sprite it showed
        // before.
        ItemInfo weaponInfo = sInfo.sEquip[5] != null ? ItemTable.GetItemInfo(sInfo.sEquip[5].iItemIndex) : null;
        if (weaponInfo != null)
        {
            _uiSpriteJob.spriteName = Utility.GetJobIconName((WeaponType)weaponInfo.property2, true);
            _uiSpriteJob.MakePixelPerfect();
        }

		for (int i = 0; i < 6; ++i )
		{
			// A slot's icon is hidden when the slot is empty or its item is missing from the
			// table; in those cases the star and grade sprites are not updated.
			if (sInfo.sEquip[i] == null)
			{
				_uiTexEquipIcons[i].gameObject.SetActive(false);
			}
			else
				{
					ItemInfo sItemInfo = ItemTable.GetItemInfo(sInfo.sEquip[i].iItemIndex);
					if (sItemInfo != null)
					{
						_uiTexEquipIcons[i].gameObject.SetActive(true);

						// Strengthen level 2 selects img_star_item_02 and gives a 26 pixel wide
						// sprite.
						_uiSpriteItemStar[i].spriteName = string.Format("img_star_item_{0:00}", sItemInfo.strengthenId);
                        ChangeSmallSize(_uiSpriteItemStar[i], sItemInfo.strengthenId);
                        

						string address = Utility.GetItemIconAddress(sItemInfo);
						// The icon name depends on the other user's gender as well as the item.
						string key = Utility.GetItemIconName(sItemInfo, MonoSingleton<GameManager>.Instance.OtherUserInfo.iGender);

						MonoSingleton<ResourceManager>.Instance.Load_Texture(address, key, _uiTexEquipIcons[i], false);
						_uiSpriteEquipGrade[i].color = UtilityColor.GetRarityBorderColor(sItemInfo.rarity);
					}
					else
					{
						_uiTexEquipIcons[i].gameObject.SetActive(false);
					}
				}
			}	

        // Shown values are the base stats for the player's level and class plus the equipment
        // bonus, added field by field; the equipment status is computed with the base stats passed
        // in.
        SCharStatus sPcStatus = tb_pc_level.GetPcStat(sInfo.iLevel, sInfo.iClass);
        SCharStatus sEquipStatus = Utility.GetEquipStatus(sInfo.sEquip, sPcStatus);

		StringBuilder sb = new StringBuilder();

        sb.AppendLine(Utility.InsertComma(sPcStatus.iAtk + sEquipStatus.iAtk));
        sb.AppendLine(Utility.InsertComma(sPcStatus.iDef + sEquipStatus.iDef));
        sb.AppendLine(Utility.InsertComma(sPcStatus.iHp + sEquipStatus.iHp));
		sb.AppendLine(Utility.InsertComma(sPcStatus.iAP + sEquipStatus.iAP));
		sb.AppendFormat("{0:0}%\n", (sPcStatus.iCrt + sEquipStatus.iCrt) * 0.01); 
		sb.AppendFormat("{0:0}%", (sPcStatus.iCrtFactor + sEquipStatus.iCrtFactor) * 0.01);
        _uiLabelParam.text = sb.ToString();

        SetSkillIcons();
    }

    /// <summary>
    /// Widths grow by about nine pixels per strengthen level, from 17 at level 1 to 70 at level 7.
    /// Any other value, including 0, gives a zero width, and the height is always 16.
    /// </summary>
    private void ChangeSmallSize(UISprite sprite, byte grade)
    {
        int width = 0;

        switch (grade)
        {
            case 1:
                width = 17;
                break;
            case 2:
                width = 26;
                break;
            case 3:
                width = 34;
                break;
            case 4:
                width = 43;
                break;
            case 5:
                width = 52;
                break;
            case 6:
                width = 61;
                break;
            case 7:
                width = 70;
                break;
        }

        sprite.width = width;
        sprite.height = 16;
    }

    void SetSkillIcons()
    {
        // Mercenary case: a slot is shown only when the condition row exists and its skill index
        // is above 0. Without a row, every slot is hidden.
        if (_mercInfo != null)
        {
            UnitConditionInfo conditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(_mercInfo.index);

            for (int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; ++i)
            {
                if (conditionInfo != null)
                {
                    AttackSkillInfo skillInfo = conditionInfo.cSkill[i];
                    if (skillInfo.nSkillIndex > 0)
                    {
                        _uiSpriteSkillIcons[i].spriteName = Utility.GetSkillIconName(skillInfo.nSkillIndex);
                        _uiSpriteSkillIcons[i].gameObject.SetActive(true);                       
                    }
                    else
                    {
                        _uiSpriteSkillIcons[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    _uiSpriteSkillIcons[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Player case: the other user's skills fill slots in order up to the slot count. Extra
            // skills are not shown, and the remaining slots are hidden.
            if (MonoSingleton<GameManager>.Instance.OtherUserSkill.Count > 0)
            {
                int count = MonoSingleton<GameManager>.Instance.OtherUserSkill.Count;

                for (int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; ++i)
                {
                    if (i < count)
                    {
                        _uiSpriteSkillIcons[i].spriteName = Utility.GetSkillIconName(MonoSingleton<GameManager>.Instance.OtherUserSkill[i].iSkillIndex);
                        _uiSpriteSkillIcons[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        _uiSpriteSkillIcons[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; ++i)
                {
                    _uiSpriteSkillIcons[i].gameObject.SetActive(false);
                }
            }
        }        
    }

    public void OnToolTip_Skill(GameObject obj)
    {
        // The slot index is the touched object's name parsed as an integer, so each icon object
        // must be named by its slot number; int.Parse throws on any other name.
        int index = int.Parse(obj.name);

        // For a mercenary the tooltip uses the skill's own level; without a condition row, the
        // tooltip is neither shown nor hidden.
        if (_mercInfo != null)
        {
            UnitConditionInfo conditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(_mercInfo.index);
            if (conditionInfo != null)
            {
                AttackSkillInfo skillInfo = conditionInfo.cSkill[index];
                if (skillInfo.nSkillIndex > 0)
                {
                    UITooltip.ShowSkill(skillInfo.nSkillIndex, skillInfo.byLevel, false, obj);
                }
                else
                {
                    UITooltip.ShowText(null);
                }
            }
        }
        else
        {
            // Player skills always show at level 1; with no skills at all, the tooltip is left
            // unchanged.
            if (MonoSingleton<GameManager>.Instance.OtherUserSkill.Count > 0)
            {
                if (index < MonoSingleton<GameManager>.Instance.OtherUserSkill.Count)
                {
                    UITooltip.ShowSkill(MonoSingleton<GameManager>.Instance.OtherUserSkill[index].iSkillIndex, 1, false, obj);
                }
                else
                {
                    UITooltip.ShowText(null);
                }
            }
        }
    }

    public void OnToolTip_Item(GameObject obj)
    {
        int index = int.Parse(obj.name);
        // The same name-as-index rule applies; the index always addresses the other user's
        // equipment, even while a mercenary is shown.
        SITEM sInfo = MonoSingleton<GameManager>.Instance.OtherUserInfo.sEquip[index];

        if (sInfo == null)
        {
            UITooltip.ShowText(null);
            return;
        }

        ItemInfo itemInfo = ItemTable.GetItemInfo(sInfo.iItemIndex);

        // An item missing from the table leaves the tooltip as it was; otherwise the tip includes
        // the upgrade count.
        if (itemInfo != null)
        {
			UITooltip.ShowItemTip(itemInfo, sInfo.iUpCount, obj);
        }
    }
}
