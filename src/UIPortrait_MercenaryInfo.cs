/*
 * Shows the portrait card for one mercenary slot. SetMercenary takes the record either from the
 * other player's list, matched by iPosx, or from the user's own HaveMercenary, indexed by
 * position. It keeps that record in sMerc and MercPosX, then fills the card from the table and
 * name rows for its iMercIndex. Optional widgets are null-checked, so the same component serves
 * prefabs that lack them. The enchant label, job icon, rank, portrait and border are used without
 * checks. SetSelect reads sMerc, so SetMercenary must run before it.
 */
using UnityEngine;
using MysticTower;

public class UIPortrait_MercenaryInfo : MonoBehaviour 
{
	[SerializeField]
	private UILabel _uiLabelSubName;
	[SerializeField]
	private UILabel _uiLabelName;
	[SerializeField]
	private UILabel _uiLabelLevel;
	[SerializeField]
	private UILabel _uiLabelEnchant;
	[SerializeField]
	private UISprite _uiSpriteJobIcon;
	[SerializeField]
	private UISprite _uiSpriteRank;
	[SerializeField]
	private UISprite _uiSpriteMedal;
	[SerializeField]
	private UITexture _uiTexturePortrait;
	[SerializeField]
	private UISprite _uiSpriteBGLine;
	[SerializeField]
	private UISprite _uiSpriteNew;
	[SerializeField]
	private GameObject _goSelect;
	[SerializeField]
	private UISprite _uiSpriteLimitOff;
	[SerializeField]
	private UILabel _uiLabelLimitOff;

	// 저장하고 있는 용병 정보
	[HideInInspector]
	public SMERCENARY sMerc;
	/// <summary>
	/// 255 marks that no position has been set yet.
	/// </summary>
	[HideInInspector]
	public byte MercPosX = 255;

	private void Awake ()
	{
		if ( _uiLabelName != null )
		{
			_uiLabelName.text = string.Empty;
		}
		if ( _goSelect != null )
		{
			_goSelect.SetActive(false);
		}
	}

    /// <summary>
    /// 해당 포지션의 용병을 변경 한다.
    /// </summary>
    /// <param name="iPosX">포지션</param>
	public void SetMercenary( byte iPosX, bool isOther = false )
	{
		MercPosX = iPosX;
		// Cleared first so that a failed lookup never leaves the previous slot's record behind.
		sMerc = null;
        if (isOther)
        {
			sMerc = MonoSingleton<GameManager>.Instance.OtherMercenarys.Find(search => search.iPosx == iPosX);
        }
		else
		{
			sMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[iPosX];
		}
		

        MercenaryInfo info = tb_merc.GetMercenaryInfo(sMerc.iMercIndex);
        MercNameInfo nameInfo = tb_text_merc.GetMercName(sMerc.iMercIndex);

		// If either row is missing, only the name and level are cleared. Every other widget keeps
		// what the previous mercenary put there.
		if ( info != null && nameInfo != null )
		{
			if ( _uiLabelSubName != null )
			{
				_uiLabelSubName.text = nameInfo.subName;
				_uiLabelSubName.color = UtilityColor.GetGradeColor_Sub(info.grade_current);
			}
			if ( _uiLabelName != null )
			{
				_uiLabelName.text = nameInfo.name;
				_uiLabelName.color = UtilityColor.GetGradeColor(info.grade_current);
			}
			if ( _uiLabelLevel != null )
			{
                _uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), sMerc.iLevel);
			}
            // For example, iUpCount 3 shows "+3". Zero or less shows nothing.
            if (sMerc.iUpCount > 0)
            {
                _uiLabelEnchant.text = "+" + sMerc.iUpCount.ToString();
            }
            else
            {
                _uiLabelEnchant.text = string.Empty;
            }
			_uiSpriteJobIcon.spriteName = Utility.GetJobIconName(info.weaponType, false, info.roleType);
			_uiSpriteRank.spriteName = string.Format("img_star_s_{0:00}", info.grade_current);
			_uiSpriteRank.MakePixelPerfect();
            MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/merc/", "merc_" + info.groupLimitOff, _uiTexturePortrait);

            _uiSpriteBGLine.color = UtilityColor.GetRarityBorderColor(info.rarity);

            int groupIndex = 0;
            int maskIndex = 0;
            // The medal reads the Book_Complete bitmask at 64 bits per element. For example, index
            // 70 checks element 1, bit 6.
            groupIndex = info.index / 64;
            maskIndex = info.index % 64;
            if ( _uiSpriteMedal != null )
            {
                NGUITools.SetActive(_uiSpriteMedal.gameObject, Utility.CheckBit(maskIndex, ref MonoSingleton<UserInfo>.Instance.Book_Complete[groupIndex])); 
            }

            // 리밋 슬롯에서 사용, 획득상황UI
            if (_uiSpriteLimitOff != null)
            {
                // The limit-off sprite shows only while iMaxLevel is above the global cap.
                NGUITools.SetActive(_uiSpriteLimitOff.gameObject, sMerc.iMaxLevel > GameSetting.MAX_MERC_LEVEL ? true : false);

            }
            if (_uiLabelLimitOff != null && sMerc.iMaxLevel > GameSetting.MAX_MERC_LEVEL)
            {
                // The excess over the cap is halved with integer division. An excess of 6 shows
                // "2"... an excess of 6 shows "3" and an excess of 5 shows "2". At or below the
                // cap this label's text is left as it was.
                this._uiLabelLimitOff.text = ((sMerc.iMaxLevel - GameSetting.MAX_MERC_LEVEL) / 2).ToString();
            }
		}
		else
		{
			if ( _uiLabelName != null )
			{
				_uiLabelName.text = string.Empty;
			}
			if ( _uiLabelLevel != null )
			{
				_uiLabelLevel.text = string.Empty;
			}
		}
	}
	
	public void SetSelect (bool select)
	{
		if ( _goSelect != null )
		{
			// Any deck membership bit forces the marker on, whatever select is.
			if ( sMerc.iDeckBit > 0 )
			{
				_goSelect.SetActive(true);
			}
			else
			{
				_goSelect.SetActive(select);
			}
		}
	}

	public void ShowNew ( bool bShow )
	{
		if ( _uiSpriteNew != null )
		{
			NGUITools.SetActive(_uiSpriteNew.gameObject, bShow);
		}
	}

    public void HideMedal()
    {
        if (_uiSpriteMedal != null)
        {
            NGUITools.SetActive(_uiSpriteMedal.gameObject, false);
        }
    }
}
