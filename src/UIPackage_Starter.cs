/*
 * Shows a starter package's price and reward slots, and handles its purchase. Awake reads the
 * package info once, and UI_Init fills four main reward slots plus one bonus slot from it. The
 * slots get their sprite name and size from the image type through GetImageName and GetImageSize.
 * BtnClick_BuyNow starts the store purchase and passes BuyNow_Callback, which uses the same stored
 * info. With an order ID, that callback shows a notice, refreshes the lobby if it is open, logs
 * the sale and the cash and gold totals, and then closes the package panel.
 */
using UnityEngine;

public class UIPackage_Starter : MonoBehaviour
{
	/// <summary>
	/// Four slots for the main rewards. UI_Init and BuyNow_Callback both index 0 to 3, so this
	/// array and main_image_type, main_amount and main_tid each need at least four entries.
	/// </summary>
	[SerializeField] UIPackage_Starter_Item[]		_cItems;
	[SerializeField] UIPackage_Starter_Item			_cBonusItem;
	[SerializeField] UILabel 						_lbPrice;
	[SerializeField] UILabel 						_lbSalePrice;
	/// <summary>
	/// Read once in Awake and reused by BuyNow_Callback for the product ID, sale amount and reward
	/// totals.
	/// </summary>
	private Package_Starter_Info 					_PackageInfo;

	void Awake()
	{
		_PackageInfo = tb_package_starter.GetInfo;
		UI_Init();
	}
	
	void UI_Init()
	{
		_lbPrice.text = Utility.InsertComma_ShowPoint(_PackageInfo.money_amount);
		_lbSalePrice.text = string.Format(TextTranslation.GetText(T_ID.PACKAGE_STARTER_ONLY_PRICE), Utility.InsertComma_ShowPoint(tb_package_starter.GetInfo.sale_amount));

		for (int i = 0; i < 4; ++i)
		{
			// An image type of 0 marks an empty slot, and its whole item object is hidden.
			if(_PackageInfo.main_image_type[i] == 0)
			{
				_cItems[i].goItem.SetActive(false);
			}
			else
			{
				_cItems[i].spImage.spriteName = GetImageName(_PackageInfo.main_image_type[i]);
				Vector2 vec = GetImageSize(false, _PackageInfo.main_image_type[i]);
				_cItems[i].spImage.width = (int)vec.x;
				_cItems[i].spImage.height = (int)vec.y;
				
				// Image types come in groups of ten, and (type-1)/10 picks the kind. Kinds 3 and 4
				// show a separate "xN" quantity and a plain name. Other kinds put the
				// comma-formatted amount into the translated name, so type 12 (kind 1) with amount
				// 5000 shows the amount inside the name text.
				int imageKind = (_PackageInfo.main_image_type[i]-1) / 10;
				if(imageKind == 3 || imageKind == 4)
				{
					_cItems[i].goQty.SetActive(true);
					_cItems[i].lbQty.text = "x" + _PackageInfo.main_amount[i];
					_cItems[i].lbName.text = TextTranslation.GetText(_PackageInfo.main_tid[i]);
				}
				else
				{
					_cItems[i].goQty.SetActive(false);
					_cItems[i].lbName.text = string.Format(TextTranslation.GetText(_PackageInfo.main_tid[i]), Utility.InsertComma(_PackageInfo.main_amount[i]));
				}
			}
		}

		// The bonus slot goes through the same steps as a main slot, but it has no empty case and
		// uses the larger bonus sizes.
		_cBonusItem.spImage.spriteName = GetImageName(_PackageInfo.bonus_image_type);
		Vector2 vec2 = GetImageSize(true, _PackageInfo.bonus_image_type);
		_cBonusItem.spImage.width = (int)vec2.x;
		_cBonusItem.spImage.height = (int)vec2.y;
		int imageKind2 = (_PackageInfo.bonus_image_type-1) / 10;
		if(imageKind2 == 3 || imageKind2 == 4)
		{
			_cBonusItem.goQty.SetActive(true);
			_cBonusItem.lbQty.text = "x" + _PackageInfo.bonus_amount;
			_cBonusItem.lbName.text = TextTranslation.GetText(_PackageInfo.bonus_tid);
		}
		else
		{
			_cBonusItem.goQty.SetActive(false);
			_cBonusItem.lbName.text = string.Format(TextTranslation.GetText(_PackageInfo.bonus_tid), Utility.InsertComma(_PackageInfo.bonus_amount));
		}
	}

	// 이미지 종류에 따른 가로 x 세로 크기
	Vector2 GetImageSize(bool isBonus, byte imageType)
	{
		// Each image type has a fixed width and height, with a larger pair when isBonus is true. A
		// type not listed in the switch returns (0,0).
		Vector2 size = Vector3.zero;

		switch(imageType)
		{
		case 1:
			if(isBonus)				size = new Vector2(130, 98);		
			else						size = new Vector2(103, 78);	
			break;
		case 2:
		case 3:
			if(isBonus)				size = new Vector2(158, 116);		
			else						size = new Vector2(121, 89);
			break;
		case 4:
			if(isBonus)				size = new Vector2(147, 126);		
			else						size = new Vector2(113, 97);
			break;
		case 5:
		case 15:
		case 24:
			if(isBonus)				size = new Vector2(124, 118);		
			else						size = new Vector2(103, 98);	
			break;			
		case 6:
		case 16:
		case 25:
			if(isBonus)				size = new Vector2(115, 125);		
			else						size = new Vector2(96, 105);
			break;	
			
		case 11:
			if(isBonus)				size = new Vector2(146, 98);		
			else						size = new Vector2(116, 78);
			break;			
		case 12:
			if(isBonus)				size = new Vector2(160, 110);		
			else						size = new Vector2(130, 89);
			break;		
		case 13:
			if(isBonus)				size = new Vector2(137, 134);		
			else						size = new Vector2(97, 94);
			break;	
			
		case 14:
		case 23:
			if(isBonus)				size = new Vector2(147, 132);		
			else						size = new Vector2(112, 102);
			break;			
		case 21:
			if(isBonus)				size = new Vector2(95, 122);		
			else						size = new Vector2(57, 73);
			break;			
		case 22:
			if(isBonus)				size = new Vector2(121, 103);		
			else						size = new Vector2(88, 75);
			break;	
   
		case 31:
		case 33:
			if(isBonus)				size = new Vector2(90, 120);		
			else						size = new Vector2(72, 96);		
			break;			
		case 32:
		case 34:
			if(isBonus)				size = new Vector2(111, 121);		
			else						size = new Vector2(90, 98);		
			break;

		case 41:
		case 42:
			if(isBonus)				size = new Vector2(143, 120);		
			else						size = new Vector2(116, 97);		
			break;	
		case 43:
			if(isBonus)				size = new Vector2(160, 123);		
			else						size = new Vector2(130, 100);
			break;	
		}

		return size;
	}

	/// <summary>
	/// Builds the sprite name from the kind, (type-1)/10, and the level, (type-1)%10, and adds a
	/// two-digit suffix only when the level is above 0. Type 1 gives img_shop_topaz, type 12 gives
	/// img_shop_gold_01, and type 33 is kind 3 with level 2 raised to 3, giving
	/// img_shop_soldier_03.
	/// </summary>
	string GetImageName(byte imageType)
	{
		string name = string.Empty;
		int itemType = (imageType - 1) / 10;
		int itemLevel = (imageType - 1) % 10;

		if(itemType == 0)
		{
			name = "img_shop_topaz";
		}
		else if(itemType == 1)
		{
			name = "img_shop_gold";
		}
		else if(itemType == 2)
		{
			name = "img_shop_potion";
		}
		else if(itemType == 3)
		{
			name = "img_shop_soldier";
			itemLevel += 1;					// 용병 이미지는 _01부터 시작
		}
		else if(itemType == 4)
		{
			name = "img_shop_box";
		}

		if(itemLevel > 0)
			name += "_" + itemLevel.ToString("00");

		return name;
	}

	/// <summary>
	/// The purchase is keyed by the package's productID, and BuyNow_Callback is passed as the
	/// handler that receives an order ID.
	/// </summary>
	public void BtnClick_BuyNow()
	{
		BillingManager.Instance.Purchase(_PackageInfo.productID, BuyNow_Callback);
	}

	public void BuyNow_Callback(string orderID)
	{
		UIManager.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.PACKAGE_STARTER_RECV_BUY));

		// 로비 Package버튼 갱신
		if(UIManager.Instance.GetPanelActive(G_ID.LOBBY))
		{
			// OpenPanel returns the lobby panel so PackageCheck can refresh it.
			// DontRequireReceiver keeps SendMessage from raising an error when no component
			// handles that message.
			UIManager.Instance.OpenPanel(G_ID.LOBBY, null).SendMessage("PackageCheck", SendMessageOptions.DontRequireReceiver);
		}

		GameManager.Instance.GA_LogItem(orderID, _PackageInfo.productID, _PackageInfo.productID, "PACKAGE", _PackageInfo.sale_amount, 1, "USD");
		GameManager.Instance.GA_LogTransaction(orderID, _PackageInfo.productID, _PackageInfo.sale_amount, 0.0, 0.0, "USD");

		GameManager.Instance.Adbrix_buy(_PackageInfo.productID);
		
		// Adds up the main rewards of kind 0 (topaz images) for the CASH event and kind 1 (gold
		// images) for the GOLD event. Empty slots are skipped, and a total of 0 logs no event.
		int getCashCount = 0;
		int getGoldCount = 0;
		for(int i = 0; i < 4; i ++)
		{
			if(_PackageInfo.main_image_type[i] == 0)
				continue;

			int itemType = (_PackageInfo.main_image_type[i] - 1) / 10;
			if(itemType == 0) getCashCount += _PackageInfo.main_amount[i];
			else if(itemType == 1) getGoldCount += _PackageInfo.main_amount[i];
		}
		if(getCashCount > 0)
		{
			GameManager.Instance.GA_LogEvent("CASH", "PACKAGE(+)", string.Format("{0}({1})", UserInfo.Instance.UserID, UserInfo.Instance.iUserIndex), getCashCount);
		}
		if(getGoldCount > 0)
		{
			GameManager.Instance.GA_LogEvent("GOLD", "PACKAGE(+)", string.Format("{0}({1})", UserInfo.Instance.UserID, UserInfo.Instance.iUserIndex), getGoldCount);
		}

		// 구매가 완료됐으니 배경UI는 닫아버림
		UIManager.Instance.ClosePanel(G_ID.PACKAGE, true);		
	}
}
