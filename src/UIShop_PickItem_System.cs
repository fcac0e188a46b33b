/*
 * Holds the texts and buttons of the draw-result screen. UIShop_PickItem calls ShowNext, then
 * SetMercenary or SetItem once loading ends, and its SetMoreInfo passes in the shop entry for a
 * repeat draw. OnEnable hides the one-more, mercenary and item groups, so the screen shows only
 * the group filled by the latest call. A repeat draw first checks the player's balance, then opens
 * UIShopMessageBox with the discounted price. On confirm, it sends a buy request chosen by product
 * type.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UIShop_PickItem_System :  MonoBehaviour
{
	//용병
	[SerializeField]		GameObject				_goOneMore;
	[SerializeField]		GameObject				_goMerc;
	[SerializeField]		GameObject				_goItem;
	[SerializeField]		UISprite				_uiSpriteStarIcon;
	[SerializeField]		UILabel					_uiLabelName;
	[SerializeField]		UILabel					_uiLabelRarity;
	[SerializeField]		UITexture				_uiTextureIcon;
	[SerializeField]		UISprite				_uiJobIcon;

	[SerializeField]		UISprite				_uiSpriteBorder;
	[SerializeField]		UISprite				_uiSpriteBG;
	[SerializeField]		UISprite				_uiSpriteStar;
	[SerializeField]		UILabel					_uiLabelItemName;
	[SerializeField]		UILabel					_uiLabelOptionValue;
	[SerializeField]		UISprite[]				_uiSpriteOptionIcons;
	[SerializeField]		UISprite					_uiSpriteBuyIcon;
	[SerializeField]		UILabel					_uiLabelDiscount;

	public 				Transform				tfContinueBuy;
	public				Transform				tfOK;

	/// <summary>
	/// UIShop_PickItem sets this to true for mercenary results and false for item results.
	/// </summary>
	public				bool				bMode;
	private ShopInfo	_cShopInfo;
	public byte buyType = 255;		// 구매시 정보를 담아두기 위해

	public UITexture UITextureIcon
	{
		get { return _uiTextureIcon; }
	}

	void OnEnable()
	{
		_goOneMore.SetActive(false);
		_goMerc.SetActive(false);
		_goItem.SetActive(false);
	}

	/// <summary>
	/// Destroys the item and view panels only when DestroyManager.UIManager is true; OnDisable just
	/// closes them.
	/// </summary>
	void OnDestroy()
	{
		if (DestroyManager.UIManager)
		{
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_PICK_ITEM);
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_PICK_ITEM_VIEW);
		}
	}

	void OnDisable()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_PICK_ITEM, false);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_PICK_ITEM_VIEW, false);
	}

	public void ShowNext(bool show = false)
	{
		_goOneMore.SetActive(show);
	}

	public void SetMercenary(MercenaryInfo info)
	{
		// The grade becomes a two-digit sprite suffix, so grade 3 gives img_star_03.
		_uiSpriteStarIcon.spriteName = string.Format("img_star_{0:00}", info.grade_current);
		_uiSpriteStarIcon.MakePixelPerfect();
		StartCoroutine("UpdateSprite");

		MercNameInfo nameInfo = tb_text_merc.GetMercName(info.index);
		_uiLabelName.text = nameInfo.name;
		// Rarity text IDs are consecutive from RARITY_COMMON, so rarity 1 maps to RARITY_COMMON
		// and rarity 2 to the next ID.
		_uiLabelRarity.text = TextTranslation.GetText((T_ID.RARITY_COMMON + ((int)info.rarity - 1)));
		_uiLabelRarity.color = UtilityColor.GetRarityColor(info.rarity);

		_goMerc.SetActive(true);
	}

	/// <summary>
	/// Repeats MakePixelPerfect on both star sprites one frame after their sprite names are set.
	/// </summary>
	IEnumerator UpdateSprite()
	{
		yield return null;
		_uiSpriteStarIcon.MakePixelPerfect();
		_uiSpriteStar.MakePixelPerfect();
	}

	public void SetItem(ItemInfo info)
	{
		// All four option icons are hidden first, and each branch below turns on only the icons it
		// fills. The array therefore needs at least four entries.
		for (int i = 0; i < 4; ++i)
		{
			_uiSpriteOptionIcons[i].gameObject.SetActive(false);
		}

		_uiLabelItemName.text = tb_text_item.GetItemName(info.index);
		_uiLabelItemName.color = UtilityColor.GetGradeColor(info.strengthenId);

		_uiSpriteStar.spriteName = string.Format("img_star_item_{0:00}", info.strengthenId);
		_uiSpriteStar.MakePixelPerfect();
		StartCoroutine("UpdateSprite");

		_uiSpriteBorder.color = UtilityColor.GetRarityBorderColor(info.rarity);
		_uiJobIcon.spriteName = Utility.GetJobIconName(info.job);

		StringBuilder strValue = new StringBuilder();
		if (info.property1 == PropertyType.Weapon)
		{
			// Index tracks the next free icon so the icons line up with the text lines: attack,
			// optional defense, critical, then critical damage, for at most four.
			int Index = 0;

			// BG
			_uiSpriteBG.height = 370;

			// 첫번째 속성
			_uiSpriteOptionIcons[0].gameObject.transform.localPosition = new Vector3(-35, -60, 0);
			_uiSpriteOptionIcons[Index].spriteName = Utility.GetOptionIconName(EffectType.Atk_Up_Value);
			_uiSpriteOptionIcons[Index].gameObject.SetActive(true);
			++Index;
			strValue.Append(Utility.InsertComma(info.value1));

			// The defense line is added only when property2 is 1 and property3 names an existing
			// item; that item's value1 is shown.
			if (info.property2 == 1)
			{
				ItemInfo subItemInfo = ItemTable.GetItemInfo(info.property3);
				if (subItemInfo != null)
				{
					// 두번째 속성 아이콘
					_uiSpriteOptionIcons[Index].spriteName = Utility.GetOptionIconName(EffectType.Def_Up_Value);
					_uiSpriteOptionIcons[Index].gameObject.SetActive(true);
					++Index;
					strValue.AppendLine();
					// 두번째 속성 값
					strValue.Append(Utility.InsertComma(subItemInfo.value1));
				}
			}

			// 치명타
			strValue.AppendFormat("\n{0:0}%", info.util1 * 0.01);
			// 치명타피해
			strValue.AppendFormat("\n{0:0}%", info.util2 * 0.01);

			// 치명타
			_uiSpriteOptionIcons[Index].spriteName = Utility.GetOptionIconName(EffectType.Cri_Up);
			// The two text lines above scale util1 and util2 by 0.01 and round them, so a util1 of
			// 1500 shows as 15%. These two icons match those lines.
			_uiSpriteOptionIcons[Index].gameObject.SetActive(true);
			++Index;

			// 치명타피해
			_uiSpriteOptionIcons[Index].spriteName = Utility.GetOptionIconName(EffectType.Cri_Factor_Up);
			_uiSpriteOptionIcons[Index].gameObject.SetActive(true);
		}
		else if (info.property1 == PropertyType.Armor)
		{
			// BG
			_uiSpriteBG.height = 310;

			// 첫번째 속성
			_uiSpriteOptionIcons[0].gameObject.transform.localPosition = new Vector3(-35, -85, 0);
			_uiSpriteOptionIcons[0].spriteName = Utility.GetOptionIconName(EffectType.Def_Up_Value);
			_uiSpriteOptionIcons[0].gameObject.SetActive(true);
			strValue.Append(Utility.InsertComma(info.value1));

			// 두번째 속성
			double effectPerType = 0.0;

			// IsEffectPercentType returns the percent factor in effectPerType. When it succeeds,
			// util2 is scaled by that factor and shown as a rounded percent; otherwise util2 is
			// shown raw. util1 also chooses the second icon.
			if (Utility.IsEffectPercentType((short)info.util1, out effectPerType))
			{
				strValue.AppendFormat("\n{0:0}%", info.util2 * effectPerType);
			}
			else
			{
				strValue.AppendFormat("\n{0}", info.util2);
			}

			// 두번째 속성 아이콘
			_uiSpriteOptionIcons[1].spriteName = Utility.GetOptionIconName((EffectType)info.util1);
			_uiSpriteOptionIcons[1].gameObject.SetActive(true);
		}

		// When property1 is neither Weapon nor Armor, the option text stays empty but the item
		// group is still shown.
		_uiLabelOptionValue.text = strValue.ToString();
		_goItem.SetActive(true);
	}

	public void SetOneMore(ShopInfo cShopInfo)
	{
		_cShopInfo = cShopInfo;		// 버튼 클릭시 결제하기 위함.
		// Shows the discounted price, so a price of 300 with a discount of 30 shows 270.
		_uiLabelDiscount.text = Utility.InsertComma(_cShopInfo.nMoney_amount - _cShopInfo.nDiscount_amount);

		_uiSpriteBuyIcon.spriteName = _cShopInfo.szMoney_img_id;
		_uiSpriteBuyIcon.MakePixelPerfect();
		if(_cShopInfo.byMoney_type == 2)
		{
			_uiLabelDiscount.color = UtilityColor.GemColor;
		}
		else if( _cShopInfo.byMoney_type == 7 )
		{
			_uiLabelDiscount.color = UtilityColor.OrangeColor;		
		}
		else
		{
			_uiLabelDiscount.color = UtilityColor.DefaultOrangeColor;
		}
	}

	public void BtnTouchOneMore()
	{
		if(CheckBuyCost())
		{
			UIShopMessageBox messageBox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.SHOPMESSAGEBOX, null).GetComponent<UIShopMessageBox>();
			// The box shows the discounted price, and its confirm button calls BuyShopCallBack.
			messageBox.Set(_cShopInfo, _cShopInfo.nMoney_amount - _cShopInfo.nDiscount_amount, BuyShopCallBack);
		}
	}

	/// <summary>
	/// Product type 4 sends RequestBuyMercenary and type 5 sends RequestBuyItem, each with the full
	/// nMoney_amount cast to int. Other product types send nothing.
	/// </summary>
	void BuyShopCallBack(GameObject obj)
	{
		switch(_cShopInfo.byProduct_type)
		{
		case 4:
			NetBase_Request.Send(R_ID.RequestBuyMercenary,	_cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount, true);
			break;

		case 5:
			NetBase_Request.Send(R_ID.RequestBuyItem, _cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount, true);
			break;
		}
	}

	/// <summary>
	/// Server index 0 or 1 returns true without any check. Otherwise money type 2 is compared with
	/// cash, 3 with gold and 7 with hearts, using the undiscounted nMoney_amount. On a shortfall a
	/// message box opens and false is returned; any other money type passes.
	/// </summary>
	bool CheckBuyCost()
	{
		if(GameSetting.SelectServerIndex == 0 || GameSetting.SelectServerIndex == 1)
			return true;

		if(_cShopInfo.byMoney_type == 2)
		{
			if(_cShopInfo.nMoney_amount <= UserInfo.Instance.CashInfo.iCash)
				return true;

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_CASH));
			return false;
		}
		else if(_cShopInfo.byMoney_type == 3)
		{
			if(_cShopInfo.nMoney_amount <= UserInfo.Instance.CashInfo.iGold)
				return true;

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD));
			return false;
		}
		else if(_cShopInfo.byMoney_type == 7)
		{
			if(_cShopInfo.nMoney_amount <= UserInfo.Instance.CashInfo.iHeart)
				return true;

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_HEART));
			return false;
		}

		return true;
	}

	public void BtnTouch_Exit()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_PICK_ITEM_SYSTEM, true);

		//튜토리얼
		if(TutorialManager.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
		{
			TutorialManager.Instance.SendMessage("Step_7_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}
}
