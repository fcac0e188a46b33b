/*
 * Fills the reward or failure panel that follows a battle result. Awake hides every content group
 * and both button sets, then OnEnable shows the tower or normal button set for the current stage
 * type. Callers use SetMercenary, SetItem, SetEtc or SetFail; each populates its group, shows it
 * and runs CheckTutorial, which may start one forced tutorial. SetEtc returns early for a type it
 * does not handle, leaving its group hidden and skipping the tutorial check.
 */
using UnityEngine;
using System.Text;

public class UIBattle_Result_System : MonoBehaviour
{
    #region INSPECTOR
    /// <summary>
    /// Content groups; a setter turns on only the group it fills.
    /// </summary>
    [SerializeField] GameObject _goMerc;
    [SerializeField] GameObject _goItem;
    [SerializeField] GameObject _goEtc;
    [SerializeField] GameObject _goFail;

    [SerializeField] UILabel _uiLabelMercName;
    [SerializeField] UILabel _uiLabelMercRarity;
    [SerializeField] UISprite _uiSpriteStarIcon;

    [SerializeField] UISprite _uiSpriteItemBG;
    [SerializeField] UISprite _uiJobIcon;
    [SerializeField] UISprite _uiSpriteItemBorder;
    [SerializeField] UISprite _uiSpriteItemStar;
    [SerializeField] UITexture _uiTexItemIcon;
    [SerializeField] UILabel _uiLabelItemName;
    [SerializeField] UILabel _uiLabelItemOption;
    [SerializeField] UISprite[] _uiSpriteItemStatIcons;

    [SerializeField] UILabel _uiLabelEtcTitle;
    [SerializeField] UILabel _uiLabelEtcValue;
    [SerializeField] UISprite _uiSpriteEtcIcon;
    #endregion

    /// <summary>
    /// Button sets for normal and tower stages, chosen in OnEnable.
    /// </summary>
    public GameObject goNormal;
    public GameObject goTower;
    
    public Transform tfHome;
    public Transform tfMerc;
    public Transform tfMap;
    public Transform tfCharacter;
    /// <summary>
    /// Hidden by SetFail outside the infinite tower.
    /// </summary>
    public GameObject goNextStage;

    #region MONOBEHAVIOUR
    /// <summary>
    /// Awake runs before the first OnEnable, so both button sets start hidden before one is turned
    /// on.
    /// </summary>
    private void Awake()
    {
        _goMerc.SetActive(false);
        _goItem.SetActive(false);
        _goEtc.SetActive(false);
        _goFail.SetActive(false);

        goNormal.SetActive(false);
        goTower.SetActive(false);
    }

    private void OnEnable()
    {
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
        {
            goTower.SetActive(true);
        }
        else
        {
            goNormal.SetActive(true);
        }
    }
    #endregion

    #region CALLBACK
    public void SetMercenary(MercenaryInfo info)
    {
        // Grade is zero-padded to two digits; e.g. grade 3 selects img_star_03.
        _uiSpriteStarIcon.spriteName = string.Format("img_star_{0:00}", info.grade_current);
        _uiSpriteStarIcon.MakePixelPerfect();

        MercNameInfo mercName = tb_text_merc.GetMercName(info.index);
        _uiLabelMercName.text = mercName.name;
        // Rarity text IDs are consecutive from BASE_52_RARITY_1, so rarity 1 maps to that ID and
        // rarity 3 to two past it; rarity is expected to start at 1.
        _uiLabelMercRarity.text = TextTranslation.GetText((T_ID)((int)T_ID.BASE_52_RARITY_1 + (info.rarity - 1)));
        _uiLabelMercRarity.color = UtilityColor.GetRarityColor(info.rarity);
        _goMerc.SetActive(true);

        CheckTutorial(true);
    }

    public void SetItem(ItemInfo info)
    {
        string dir = Utility.GetItemIconAddress(info);
        string name = Utility.GetItemIconName(info.index, MonoSingleton<UserInfo>.Instance.CharInfo.iGender);
        MonoSingleton<ResourceManager>.Instance.Load_Texture(dir, name, _uiTexItemIcon, false);

        _uiJobIcon.spriteName = Utility.GetJobIconName(info.job, false);

        // Clears the first four stat icons, the most either branch below turns on, so the array
        // needs at least four entries.
        for (int i = 0; i < 4; i++)
            _uiSpriteItemStatIcons[i].gameObject.SetActive(false);

        _uiLabelItemName.text = tb_text_item.GetItemName(info.index);
        _uiLabelItemName.color = UtilityColor.GetGradeColor(info.strengthenId);
        _uiSpriteItemBorder.color = UtilityColor.GetRarityBorderColor(info.rarity);
        _uiSpriteItemStar.spriteName = string.Format("img_star_item_{0:00}", info.strengthenId);
        _uiSpriteItemStar.MakePixelPerfect();

        StringBuilder builder = new StringBuilder();
        // Weapons list attack, then a defense line when property2 is Armor and property3 finds an
        // armor item, then two percent lines from util1 and util2 scaled by 0.01; e.g. util1 1500
        // shows 15%. Icons follow the same order, so the index reaches 3 at most.
        if (info.property1 == PropertyType.Weapon)
        {
            int iNumber = 0;
            _uiSpriteItemBG.height = 370;

            _uiSpriteItemStatIcons[iNumber].gameObject.SetActive(true);
            _uiSpriteItemStatIcons[iNumber].spriteName = Utility.GetOptionIconName(EffectType.Atk_Up_Value);
            ++iNumber;

            builder.Append(Utility.InsertComma(info.value1));
            if (info.property2 == (int)PropertyType.Armor)
            {
                ItemInfo armorInfo = ItemTable.GetItemInfo(info.property3);
                if (armorInfo != null)
                {
                    _uiSpriteItemStatIcons[iNumber].gameObject.SetActive(true);
                    _uiSpriteItemStatIcons[iNumber].spriteName = Utility.GetOptionIconName(EffectType.Def_Up_Value);
                    ++iNumber;

                    builder.AppendLine();
                    builder.Append(Utility.InsertComma(armorInfo.value1));
                }
            }

            builder.AppendFormat("\n{0:0}%", info.util1 * 0.01);
            builder.AppendFormat("\n{0:0}%", info.util2 * 0.01);

            _uiSpriteItemStatIcons[iNumber].gameObject.SetActive(true);
            _uiSpriteItemStatIcons[iNumber].spriteName = Utility.GetOptionIconName(EffectType.Cri_Up);
            ++iNumber;

            _uiSpriteItemStatIcons[iNumber].gameObject.SetActive(true);
            _uiSpriteItemStatIcons[iNumber].spriteName = Utility.GetOptionIconName(EffectType.Cri_Factor_Up);
        }
        else if (info.property1 == PropertyType.Armor)
        {
            // Armor shows defense and one util line: util1 names the effect and, when
            // IsEffectPercentType reports it as a percent type, util2 is multiplied by the
            // returned factor and shown with %, otherwise util2 is shown as is.
            _uiSpriteItemBG.height = 310;
            _uiSpriteItemStatIcons[0].gameObject.SetActive(true);
            _uiSpriteItemStatIcons[0].spriteName = Utility.GetOptionIconName(EffectType.Def_Up_Value);

            builder.Append(Utility.InsertComma(info.value1));
            
            double percentValue = 0;
            if (Utility.IsEffectPercentType((short)info.util1, out percentValue) == true)
            {
                builder.AppendFormat("\n{0:0}%", info.util2 * percentValue);
            }
            else
            {
                builder.AppendFormat("\n{0}", info.util2);
            }

            _uiSpriteItemStatIcons[1].gameObject.SetActive(true);
            _uiSpriteItemStatIcons[1].spriteName = Utility.GetOptionIconName((EffectType)info.util1);
        }
        
        // Other property types leave the text empty, every stat icon hidden and the background
        // height unchanged.
        _uiLabelItemOption.text = builder.ToString();
        _goItem.SetActive(true);

        CheckTutorial(true);
    }

    /// <summary>
    /// Handles the gem, gold, potion and heart codes of E_TM_REWARD_TYPE; potion and heart share
    /// the orange colour.
    /// </summary>
    public void SetEtc(int type, int value)
    {
        if (type == (int)E_TM_REWARD_TYPE.GEM)                     // 젬.
        {
            _uiSpriteEtcIcon.spriteName = "img_tower_zem";
            _uiLabelEtcTitle.text = TextTranslation.GetText(T_ID.WORD_REWARD_GEM);
            _uiLabelEtcTitle.color = UtilityColor.GemColor;
            _uiLabelEtcValue.color = UtilityColor.GemColor;
        }
        else if (type == (int)E_TM_REWARD_TYPE.GOLD)                      // 황금.
        {
            _uiSpriteEtcIcon.spriteName = "img_tower_gold";
            _uiLabelEtcTitle.text = TextTranslation.GetText(T_ID.WORD_REWARD_GOLD);
            _uiLabelEtcTitle.color = UtilityColor.YellowColor;
            _uiLabelEtcValue.color = UtilityColor.YellowColor;
        }
        else if (type == (int)E_TM_REWARD_TYPE.POTION)                   // 체력 포션.
        {
            _uiSpriteEtcIcon.spriteName = "img_tower_potion";
            _uiLabelEtcTitle.text = TextTranslation.GetText(T_ID.WORD_REWARD_POTION);
            _uiLabelEtcTitle.color = UtilityColor.OrangeColor;
            _uiLabelEtcValue.color = UtilityColor.OrangeColor;
        }
        else if (type == (int)E_TM_REWARD_TYPE.HEART)                // 체력 하트.
        {
            _uiSpriteEtcIcon.spriteName = "img_tower_heart";
            _uiLabelEtcTitle.text = TextTranslation.GetText(T_ID.WORD_REWARD_HEART);
            _uiLabelEtcTitle.color = UtilityColor.OrangeColor;
            _uiLabelEtcValue.color = UtilityColor.OrangeColor;
        }
        else
        {
            // Unknown types leave _goEtc hidden and skip CheckTutorial.
            return;
        }

        _uiSpriteEtcIcon.MakePixelPerfect();
        _uiLabelEtcValue.text = Utility.InsertComma(value);
        _goEtc.SetActive(true);

        CheckTutorial(true);
    }

    public void SetFail()
    {
        _goFail.SetActive(true);
        // The next-stage button is hidden only outside the infinite tower.
        if (MonoSingleton<TempStorage>.Instance.StageType != eStageType.eInfiniteTower)
        {
            goNextStage.SetActive(false);
        }

        CheckTutorial(false);
    }

    /// <summary>
    /// On success at most one tutorial starts per call, tried in order: a step message if ADVENTURE
    /// is current, then MODE on normal stage 20, OPEN_MAP on hard stage 20 (both read
    /// NormalStageNum), then TOWER from level 3, BATTLE from level 6 and DECK from level 10, each
    /// only if not yet played. E.g. a level 12 player who played none of the last three gets TOWER
    /// now and BATTLE on a later result. On failure only FAIL_ADVENTURE is checked.
    /// </summary>
    private void CheckTutorial(bool isSuccess)
    {
        if (isSuccess == true)
        {
            if (MonoSingleton<TutorialManager>.Instance.CurrID == TUTORIAL_ID.ADVENTURE)
            {
                MonoSingleton<TutorialManager>.Instance.SendMessage("Step_15_Adventure", SendMessageOptions.RequireReceiver);
            }
            else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.MODE) == false
                && MonoSingleton<TempStorage>.Instance.StageType == eStageType.eNormal
                && MonoSingleton<TempStorage>.Instance.NormalStageNum == 20)
            {
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.MODE);
            }
            else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.OPEN_MAP) == false
                && MonoSingleton<TempStorage>.Instance.StageType == eStageType.eHard
                && MonoSingleton<TempStorage>.Instance.NormalStageNum == 20)
            {
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.OPEN_MAP);
            }
            else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.TOWER) == false
                && MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 3)
            {
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.TOWER);
            }
            else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.BATTLE) == false
                && MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 6)
            {
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.BATTLE);
            }
            else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.DECK) == false
                && MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 10)
            {
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.DECK);
            }
        }
        else
        {
            if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.FAIL_ADVENTURE) == false)
                MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.FAIL_ADVENTURE);
        }
    }
    #endregion
}
