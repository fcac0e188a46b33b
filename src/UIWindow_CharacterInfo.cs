/*
 * Shows the info card for one owned mercenary. SetInfo keeps the record, looks up its table and
 * name rows, and fills name, level, enchant, job icon, stars and border color. It also builds the
 * portrait name merc_<groupLimitOff> and loads it at once only while the card is active. OnEnable
 * reloads the remembered name, so a card filled while hidden gets its portrait when shown. The
 * selection marker is set by Select and cleared on every disable. The getters let callers reach
 * the labels, icons and stored record.
 */
using UnityEngine;
using MysticTower;

public class UIWindow_CharacterInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabelName;
	[SerializeField]
	private UISprite _uiSpriteRank;
    [SerializeField]
    private UISprite _uiSpriteJobIcon;
	[SerializeField]
	private UITexture _uiTexturePortrait;
    [SerializeField]
    private UILabel _uiLabelLevel;
	[SerializeField]
	private UILabel _uiLabelEnchant;
    [SerializeField]
    private UISprite _uiSpriteBGRetail;
	[SerializeField]
	private GameObject _goSelect;
    [SerializeField]
    private UITexture _uiTexUserIcon;

    private SMERCENARY _haveMercenary;

	// 실제 로드 하는 텍스쳐이름
	private string _iconName = string.Empty;
    
	public UILabel UILabelName
	{
		get { return _uiLabelName; }
	}
	public UILabel UILabelLevel
	{
		get { return _uiLabelLevel; }
	}
    public UISprite UISpriteJobIcon
    {
        get { return _uiSpriteJobIcon; }
    }
    public UITexture UITexUserIcon
    {
        get { return _uiTexUserIcon; }
    }
	public SMERCENARY haveMercenary
	{
		get { return _haveMercenary; }
	}

	private void OnEnable ()
	{
		if ( _iconName != string.Empty )
		{
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", _iconName, _uiTexturePortrait);
        }
	}

	private void OnDisable ()
	{
		_goSelect.SetActive(false);
	}

	public void SetInfo (SMERCENARY info)
	{
		// The record is stored even when the table lookups below fail. In that case the widgets
		// keep their previous contents.
		_haveMercenary = info;

        MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(_haveMercenary.iMercIndex);
        MercNameInfo nameInfo = tb_text_merc.GetMercName(_haveMercenary.iMercIndex);


        if (mercInfo != null && nameInfo != null)
        {
            if (_uiLabelName != null)
            {
                _uiLabelName.text = nameInfo.name;
            }

            // Unlike the other widgets, the level label and job icon are used without a null
            // check.
            _uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), _haveMercenary.iLevel);

            if (this._uiLabelEnchant != null)
            {
                if (_haveMercenary.iUpCount > 0)
                {
                    this._uiLabelEnchant.text = "+" + _haveMercenary.iUpCount.ToString();
                }
                else
                {
                    this._uiLabelEnchant.text = string.Empty;
                }
            }

            _uiSpriteJobIcon.spriteName = Utility.GetJobIconName(mercInfo.weaponType, false, mercInfo.roleType);
            if (this._uiSpriteRank != null)
            {
                this._uiSpriteRank.spriteName = string.Format("img_star_s_{0:00}", mercInfo.grade_current);
                this._uiSpriteRank.MakePixelPerfect();
            }

            
            if (_uiTexturePortrait != null)
            {
                this._iconName = string.Format("merc_{0}", mercInfo.groupLimitOff);
                // Loading is skipped while the card is inactive. OnEnable loads the same name once
                // the card is shown.
                if (
                    this.gameObject.activeInHierarchy
                    &&  this._iconName != null
                    )
                    MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", this._iconName, this._uiTexturePortrait);
            }

            if (this._uiSpriteBGRetail != null)
            {
                this._uiSpriteBGRetail.color = UtilityColor.GetRarityBorderColor(mercInfo.rarity);
            }
        }
	}

	public void Select ( bool flag )
	{
		_goSelect.SetActive(flag);
	}
}
