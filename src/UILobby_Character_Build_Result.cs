/*
 * Shows the result of an item enchant attempt. Awake builds one item icon once, SetItem fills it,
 * and then ShowSuccess or ShowFailed reveals the matching panel. ShowSuccessOption reads the
 * enchant count and table data from that icon, so SetItem has to run before ShowSuccess.
 * Touch_Exit does nothing until one of the Show methods has activated the icon parent. After that
 * it sends the player back to the build panel, or to the character info panel once the item is at
 * the enchant cap.
 */
using UnityEngine;
using System.Text;
using MysticTower;

public class UILobby_Character_Build_Result : MonoBehaviour 
{
	[SerializeField]				GameObject	_goSuccess;
	[SerializeField]				GameObject	_gofailed;

	[SerializeField]				GameObject	_goIconPref;
	[SerializeField]				GameObject	_goIconParent;

	[SerializeField]				UILabel		_uiLabelItemName;
	[SerializeField]				UILabel		_uiLabelEnchant;
	[SerializeField]				UISprite	_uiSpriteBG;


	[SerializeField]				GameObject	_goCurrValue;
	[SerializeField]				GameObject	_goNextValue;

	[SerializeField]				GameObject[]	_goAtkDefIcons;
	[SerializeField]				GameObject[]	_goNextAtkDefIcons;
	[SerializeField]				UILabel		_uiLabelValue;
	[SerializeField]				UILabel		_uiLabelNextValue;

	[SerializeField]				UILabel		_uiLabelFailedBonus;

	[SerializeField]				GameObject	_goBlackBG;

    /// <summary>
    /// Icon copy spawned once from _goIconPref under _goIconParent; every later call reuses it.
    /// </summary>
    private UIItemIcon _scIcon = null;

	void Awake()
	{
		// The copy starts hidden and only appears once SetItem runs.
		GameObject l_goObj = NGUITools.AddChild( _goIconParent, _goIconPref );
		l_goObj.gameObject.SetActive( false );
        _scIcon = l_goObj.GetComponent<UIItemIcon>();
	}

	public void ShowSuccess()
	{
		ShowSuccessOption();

		_goIconParent.SetActive( true );
		_goSuccess.SetActive( true );
    }

	public void ShowFailed()
	{
		ShowFailedOption();

		_goIconParent.SetActive( true );
		_gofailed.SetActive( true );
    }

	public void SetItem( SITEM item, UIItemIcon icon )
	{
		_scIcon.gameObject.SetActive( true );
        _scIcon.SetItem( item, null);

		_uiLabelEnchant.text = string.Format("+{0}", item.iUpCount);

        // The green "+N" suffix is added only for enchanted items; at count 0 the name shows just
        // the grade color and the name.
        if (item.iUpCount > 0)
        {
            _uiLabelItemName.text = string.Format("{0}{1} {2}+{3}", UtilityColor.GetGradeColorString(icon.Info.strengthenId), icon.ItemName, UtilityColor.Green, item.iUpCount);
        }
        else
        {
            _uiLabelItemName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(icon.Info.strengthenId), icon.ItemName);
        }

		// The bracketed figure is the new bonus rate minus the bonus rate of the passed icon's
		// item, e.g. 15 and 10 give "15%(+5%)".
		_uiLabelFailedBonus.text = string.Format("{0}{1}   {2}{3}%{4}(+{5}%)", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_ENCHANT_POINT ), UtilityColor.DefaultBeige, item.iBonusRate, UtilityColor.Green, item.iBonusRate - icon.Item.iBonusRate);
	}

	public void ShowSuccessOption()
	{
        // before item upgrade count
		byte	l_leftValue	= (byte)(_scIcon.Item.iUpCount - 1);
		// next item upgrade count
        byte    l_rightValue = _scIcon.Item.iUpCount;

        // Totals come from the upgrade table at one below the current count and at the current
        // count, e.g. 12 and 20 with value1 100 show 112 now and "120 (+8)" next.
        int     l_totalBeforeValue =tb_strengthen_item.GetUpgradeValue(_scIcon.Info, l_leftValue);
        int     l_totalNextValue = tb_strengthen_item.GetUpgradeValue(_scIcon.Info, l_rightValue);

		int		l_upValue   = l_totalNextValue - l_totalBeforeValue;

        // All three stat icon slots are cleared first: slot 0 is single attack, 1 is armor and 2
        // is the two-attack weapon. An item of any other property1 keeps every slot hidden and
        // leaves the labels untouched.
        for( int i = 0; i < 3; i++ )
		{
			_goAtkDefIcons[i].SetActive( false );
			_goNextAtkDefIcons[i].SetActive( false );
		}

		if( _scIcon.Info.property1 == PropertyType.Weapon )
		{
			// Weapon case
			if( _scIcon.Info.property2 == 1 )
			{
				// 2 Attack type int
				_goAtkDefIcons[2].SetActive(true);
				_goNextAtkDefIcons[2].SetActive(true);

                // get attack 2 type item info
                ItemInfo l_item = ItemTable.GetItemInfo(_scIcon.Info.property3);

                // The second attack line uses the item named by property3, upgraded at the same
                // two counts as the first.
                int l_Attack2BeforeValue = tb_strengthen_item.GetUpgradeValue(l_item, l_leftValue);
                int l_Attack2AfterValue = tb_strengthen_item.GetUpgradeValue(l_item, l_rightValue);

				int l_upValue2 = l_Attack2AfterValue - l_Attack2BeforeValue;

				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("{0}{1} {2}(+{3})",UtilityColor.DefaultBeige, _scIcon.Info.value1 + l_totalNextValue, UtilityColor.Green, l_upValue.ToString());
				sb.AppendLine();
				sb.AppendFormat("{0}{1} {2}(+{3})",UtilityColor.DefaultBeige, l_item.value1 + l_Attack2AfterValue , UtilityColor.Green,  l_upValue2.ToString());

				// Current values are written as two newline-separated lines so they line up with
				// the two-line next-value label.
				_uiLabelValue.text = string.Format("{0}\n{1}", _scIcon.Info.value1 + l_totalBeforeValue, l_item.value1 + l_Attack2BeforeValue);
				_uiLabelNextValue.text = sb.ToString();
            }
			else
			{
				_goAtkDefIcons[0].SetActive(true);
				_goNextAtkDefIcons[0].SetActive(true);

				_uiLabelValue.text = (_scIcon.Info.value1 + l_totalBeforeValue).ToString();
                _uiLabelNextValue.text = string.Format("{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, _scIcon.Info.value1 + l_totalNextValue, UtilityColor.Green, l_upValue.ToString());
			}
		}
		else if( _scIcon.Info.property1 == PropertyType.Armor )			// Armor..
		{
			_goAtkDefIcons[1].SetActive(true);
			_goNextAtkDefIcons[1].SetActive(true);

			_uiLabelValue.text = (_scIcon.Info.value1 + l_totalBeforeValue).ToString();
            _uiLabelNextValue.text = string.Format("{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, _scIcon.Info.value1 + l_totalNextValue, UtilityColor.Green, l_upValue.ToString());
		}
	}

	public void ShowFailedOption()
	{
		// A failure shrinks the background to 270 and hides both value rows, since no stat
		// changed.
		_uiSpriteBG.height = 270;

		_goCurrValue.SetActive( false );
		_goNextValue.SetActive( false );
	}

	public void Touch_Exit()
	{
		// Only ShowSuccess or ShowFailed activates the icon parent, so taps before a result is
		// shown do nothing.
		if( _goIconParent.activeSelf == false )
			return;

        // At the enchant cap the build panel is closed and character info is opened instead; below
        // it the build panel is reopened for another try.
        if (_scIcon.Item != null && _scIcon.Item.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD, true);
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_INFO, null);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_BUILD, null);
        }

		// The result panel closes on either path.
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_CHARACTER_BUILD_RESULT, true );
	}

	public void ShowBlackBG()
	{
		_goBlackBG.SetActive( true );
	}
}
