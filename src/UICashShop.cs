/*
 * Builds the cash shop screen and carries a purchase from button click to server reply. Awake
 * fills four tab grids with one icon per shop-table entry and shows the player's VIP progress. A
 * click stores the chosen entry in _cShopInfo. Dia products then go to BillingManager, and other
 * products go through a balance check and a confirmation box that sends the server request. The
 * Receive* methods handle the server's answers and read _cShopInfo again for message amounts and
 * the pick-item panel, so that field must still hold the clicked entry when they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICashShop : MonoBehaviour
{
	[SerializeField] private GameObject _goUIPrefab = null;
	[SerializeField] private UIScrollView _uiScrollView = null;

	[SerializeField] private UILabel _uiLabelVipLevel = null;
	[SerializeField] private UIProgressBar _uiGage	= null;
	[SerializeField] private UILabel _uiLabelGage	= null;
	[SerializeField] private UILabel _uiLabelNextVIPCash = null;
	[SerializeField] private UILabel _uiLabelNextVIPLevel = null;

	public	Transform	tfBuyMerc		= null;
	public	Transform	tfBuyItem		= null;
	public	Transform	tfBackBtn		= null;

	/// <summary>
	/// Tab toggles, indexed 0 to 3 by Set and ChangeTab.
	/// </summary>
	[SerializeField]
	private UIToggle[] _toggle	= new UIToggle[4];
	/// <summary>
	/// Grids indexed by ShopInfo.byTab - 1, so every shop entry used by Awake needs a byTab from 1
	/// to 4.
	/// </summary>
	[SerializeField]
	private UIGrid[] _uiGrids  = new UIGrid[4];
	/// <summary>
	/// Entry picked by the last BtnClick_BuyShop. OnEnable clears it to null, and the purchase
	/// callbacks read it.
	/// </summary>
	private ShopInfo _cShopInfo = null;

	/// <summary>
	/// Creates every shop icon and fills the VIP labels once, when the component first wakes. The
	/// icons are not rebuilt later.
	/// </summary>
	private void Awake()
	{
		foreach(ShopInfo info in tb_shop.GetShopTable.Values)
		{
			// Entries with nIndex 0 get no icon.
			if(info.nIndex == 0) continue;
			GameObject goMenu = Instantiate(_goUIPrefab) as GameObject;
			goMenu.transform.parent = _uiGrids[info.byTab - 1].transform;
            goMenu.transform.localPosition = Vector3.zero;
            goMenu.transform.localScale = Vector3.one;
            // The icon is named after nIndex because BtnClick_BuyShop parses the clicked object's
            // name back into the shop-table key.
            goMenu.name = info.nIndex.ToString();
			UICashShop_Icon scMenu = goMenu.GetComponent<UICashShop_Icon>();
			scMenu.SetIcon(info);
			// The null checks keep only the first matching tab-1 icon for each product_id, 1 and
			// 101, even if the table holds more matches.
			if(null == tfBuyMerc && 1 == info.byTab && 1 == info.product_id)
			{
				tfBuyMerc = goMenu.transform;
			}
			else if(null == tfBuyItem && 1 == info.byTab && 101 == info.product_id)
			{
				tfBuyItem = goMenu.transform;
			}
		}

		// Expects VIP levels in ascending nRq_payment order. Each reached level overwrites the
		// level label, and the first unreached level fills the next-level labels and stops the
		// loop. For example, with payments 150 and requirements 0, 100, 300, the label shows the
		// 100 level and the gauge shows 150/300 = 0.5. If every level is reached, the next-level
		// labels and gauge are never set.
		foreach(ViplevelInfo info in tb_vip_level.GetTable.Values)
		{
			if(info.nRq_payment <= MonoSingleton<UserInfo>.Instance.CashInfo.iPayments)
			{
				_uiLabelVipLevel.text = string.Format("Lv.{0}", info.byLevel);
			}
			else
			{
				_uiLabelNextVIPCash.text = info.nRq_payment.ToString();
				_uiLabelNextVIPLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_ATTEND_VIP_LEVEL)
														  , info.byLevel);
				_uiLabelGage.text = string.Format("{0}/{1}", MonoSingleton<UserInfo>.Instance.CashInfo.iPayments
														   , info.nRq_payment);
				_uiGage.value = (float)MonoSingleton<UserInfo>.Instance.CashInfo.iPayments / (float)info.nRq_payment;
				break;
			}
		}
	}

	private void OnEnable()
	{
		// Runs each time the panel is shown, so the screen view is logged and the selection is
		// dropped on every reopen.
		MonoSingleton<GameManager>.Instance.GA_LogScreen("STORE");
		_cShopInfo = null;
		if(true == MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_Shop", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Switches to tab index 0 to 3 and schedules a scroll reset.
	/// </summary>
	public void Set(int index)
	{
		_toggle[index].value = true;
		StartCoroutine(UpdatePos());
	}

	/// <summary>
	/// Waits one frame before scrolling, so the reset runs in the frame after the tab switch
	/// instead of inside the same call.
	/// </summary>
	private IEnumerator UpdatePos()
	{
		yield return null;

		_uiScrollView.Scroll(0f);
		_uiScrollView.ResetPosition();
	}

	public void ChangeTab(GameObject go)
	{
		// The button's GameObject name must be a tab index from 0 to 3.
		int iIndex = int.Parse(go.name);
		_toggle[iIndex].value = true;
	}
	#region 버튼 입력 함수
	/// <summary>
	/// 닫기 버튼 클릭 함수
	/// </summary>
	public void CloseButton()
	{	
		// Ends the shop tutorial step first, then notifies this GameObject's components with
		// ReturnBack, and only then closes the panel.
		if(true == MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
			MonoSingleton<TutorialManager>.Instance.SendMessage("End_Shop", SendMessageOptions.DontRequireReceiver);
		SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_SHOP, true);
	}

	public void BtnClick_BuyShop(GameObject obj)
	{
		// The name was set to nIndex in Awake.
		short iNo = short.Parse(obj.name);
		_cShopInfo = tb_shop.GetShopInfo(iNo);
		// Dia products are paid through BillingManager and only reach BuyShop_Callback. Every
		// other type must first pass CheckBuyCost and then the confirmation box, whose callback
		// sends the server request.
		if((byte)ProductType.Dia == _cShopInfo.byProduct_type)
		{
			MonoSingleton<BillingManager>.Instance.Purchase(_cShopInfo.szProductId, BuyShop_Callback);
		}
		else if(true == CheckBuyCost())
		{
			UIShopMessageBox scBuyMsgBox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.SHOPMESSAGEBOX, null)
															.GetComponent<UIShopMessageBox>();
			scBuyMsgBox.Set(_cShopInfo, _cShopInfo.nMoney_amount, BuyShopCallBack);
		}
	}
	#endregion
	
	/// <summary>
	/// Billing success handler. It shows the granted amounts and logs the order in analytics, with
	/// nMoney_amount as the price in USD. The event value is provide plus bonus, so 100 provided
	/// and 10 bonus log 110.
	/// </summary>
	public void BuyShop_Callback(string orderID)
	{
		MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty,
			string.Format(TextTranslation.GetText(T_ID.MSG_CASH_SHOP_GEM_BUY), _cShopInfo.nProvide_amount, _cShopInfo.nBonus_amount));
		
		MonoSingleton<GameManager>.Instance.GA_LogItem(
			orderID, _cShopInfo.szProductId, _cShopInfo.szProductId, "CASH", _cShopInfo.nMoney_amount, 1, "USD");
					
		MonoSingleton<GameManager>.Instance.GA_LogTransaction(orderID, _cShopInfo.szProductId, 
			_cShopInfo.nMoney_amount, 0, 0, "USD");
		
		MonoSingleton<GameManager>.Instance.GA_LogEvent(
			"CASH", "SHOP(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID
										   , MonoSingleton<UserInfo>.Instance.iUserIndex), _cShopInfo.nProvide_amount + _cShopInfo.nBonus_amount);
		
		MonoSingleton<GameManager>.Instance.Adbrix_buy(_cShopInfo.szProductId);
	}
	
	/// <summary>
	/// Confirmation handler. It picks the server request from the product type and sends product
	/// id, currency type and price. Types without a case send nothing.
	/// </summary>
	private void BuyShopCallBack(GameObject obj)
	{
		switch((ProductType)_cShopInfo.byProduct_type)
		{
		case ProductType.Gold:
			NetBase_Request.Send(R_ID.RequestBuyGameGold, _cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount);
			break;
		case ProductType.Merc:
			NetBase_Request.Send(R_ID.RequestBuyMercenary, _cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount, false);
			break;
		case ProductType.Item:
			NetBase_Request.Send(R_ID.RequestBuyItem, _cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount, false);
			break;
		case ProductType.Potion:
			NetBase_Request.Send(R_ID.RequestBuyGamePotion, _cShopInfo.product_id, _cShopInfo.byMoney_type, (int)_cShopInfo.nMoney_amount);
			break;
		}
	}

	/// <summary>
	/// Returns true when the player can pay for _cShopInfo. Otherwise it shows the matching
	/// shortage message and returns false.
	/// </summary>
	private bool CheckBuyCost()
	{	
		// Dev and UnReal connections skip the balance check entirely.
		if(GameSetting.ConnectType.Dev == GameSetting.SelectServerIndex ||
		   GameSetting.ConnectType.UnReal == GameSetting.SelectServerIndex)
			return true;
		
		if((byte)CurrencyType.Cash == _cShopInfo.byMoney_type)
		{
			if(_cShopInfo.nMoney_amount <= MonoSingleton<UserInfo>.Instance.CashInfo.iCash)
				return true;
			
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_CASH));
			return false;
		}
		else if((byte)CurrencyType.Gold == _cShopInfo.byMoney_type)
		{
			if(_cShopInfo.nMoney_amount <= MonoSingleton<UserInfo>.Instance.CashInfo.iGold)
				return true;
			
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD));
			return false;
		}
		
		else if((byte)CurrencyType.Heart == _cShopInfo.byMoney_type)
		{
			if(_cShopInfo.nMoney_amount <= MonoSingleton<UserInfo>.Instance.CashInfo.iHeart)
				return true;
			
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_HEART));
			return false;
		}
		// A currency other than cash, gold or heart is not checked and counts as affordable.
		return true;
	}
	
	/// <summary>
	/// Server reply for a gold purchase. It sets the new gold and cash totals on the UICashItemInfo
	/// attached to this GameObject.
	/// </summary>
	public void ReceiveBuyGameGold(byte BuyType, int TotalGold, int UserCash)
	{
		UICashItemInfo scCashInfo = gameObject.GetComponent<UICashItemInfo>();
		scCashInfo.UpdateGold(TotalGold);
		scCashInfo.UpdateUserCash(UserCash);
		
		MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty,
			string.Format(TextTranslation.GetText(T_ID.WORD_CASH_SHOP_GOLD_BUY),
			Utility.InsertComma(_cShopInfo.nProvide_amount), Utility.InsertComma(_cShopInfo.nBonus_amount)));
	}
	
	/// <summary>
	/// Server reply for a mercenary purchase. It records the mercenary, unlocks a grade
	/// achievement, marks the collection book and opens the result panel.
	/// </summary>
	public void ReceiveBuyMercenary(byte BuyType, MysticTower.SMERCENARY Mercenary, int UserValue)
	{
		// A slot key already in HaveMercenary ends the method early, so the Add below never meets
		// a duplicate key.
		if(MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(Mercenary.iPosx))
			return;
		
		MercenaryInfo infoMerc = tb_merc.GetMercenaryInfo(Mercenary.iMercIndex);
		if(null != infoMerc)
		{
			if((byte)Grade.R == infoMerc.grade_current)
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_THE_MIGHTY_ONE);
			else if((byte)Grade.SR == infoMerc.grade_current)
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_THE_EXTRAORDINARY);
			else if((byte)Grade.SSR == infoMerc.grade_current)
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_PERFECTIONIST);
		}
		MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary.iPosx, Mercenary);
		MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(Mercenary.iPosx);
		
		// The book is a bit set of 64-bit words. A mercenary index of 130 gives word 2, bit 2.
		int index = 0;
		int bit = 0;
		index = Mercenary.iMercIndex / 64;
		bit = Mercenary.iMercIndex % 64;
		// Only a first-time gain marks the index as new in the book and sets its bit. Repeat gains
		// leave both untouched.
		if(false == Utility.CheckBit(bit, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[index]))
		{
			MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(Mercenary.iMercIndex);
			Utility.SetBit(bit, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[index], true);
		}
			
		UpdateCashInfo(BuyType, UserValue);

		// Opens the pick panel first, then fetches it to attach _cShopInfo, so SetMoreInfo works
		// on the panel that ShowMercenary just filled.
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM, null).GetComponent<UIShop_PickItem>()
            				.ShowMercenary(Mercenary, true, BuyType);
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().SetMoreInfo(_cShopInfo);
	}

	/// <summary>
	/// Server reply for an item purchase. It stores the item by slot, flags it as new, updates the
	/// spent currency and shows it on the pick panel.
	/// </summary>
	public void ReceiveBuyItem(byte BuyType, MysticTower.SITEM Item, int UserValue)
	{
		MonoSingleton<UserInfo>.Instance.InventoryItems.Add(Item.iPosx, Item);		
		MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(Item.iPosx);
		
		UpdateCashInfo(BuyType, UserValue);

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM, null).GetComponent<UIShop_PickItem>()
            				.ShowItem(Item, true, BuyType);
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().SetMoreInfo(_cShopInfo);
	}
	
	public void ReceiveBuyGamePotion(byte BuyType, short TotalPotion, int UserValue)
	{
		// Stores the server's potion total. At or above MAX_POTION_COUNT, iNextGamePotion is set
		// to 0.
		MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion = TotalPotion;
		if(GameSetting.MAX_POTION_COUNT <= MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion)
			MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion = 0;
		UpdateCashInfo(BuyType, UserValue);
		
		MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty,
			string.Format(TextTranslation.GetText(T_ID.WORD_CASH_SHOP_POTION_BUY),
				Utility.InsertComma(_cShopInfo.nProvide_amount), Utility.InsertComma(_cShopInfo.nBonus_amount)));
	}
	
	/// <summary>
	/// Refreshes the one balance matching the currency type with the server's value, then refreshes
	/// the potion display in every case. For heart, the value is cut to short.
	/// </summary>
	private void UpdateCashInfo(byte BuyType, int UserValue)
	{
		UICashItemInfo scCashInfo = gameObject.GetComponent<UICashItemInfo>();
		if(BuyType == (byte)CurrencyType.Cash)
		{
			scCashInfo.UpdateUserCash(UserValue);
		}
		else if(BuyType == (byte)CurrencyType.Gold)
		{
			scCashInfo.UpdateGold(UserValue);
		}
		else if(BuyType == (byte)CurrencyType.Heart)
		{
			scCashInfo.UpdateUserHeart((short)UserValue);
		}
		scCashInfo.UpdateUserGamePotion();
	}

	/// <summary>
	/// Repeats the VIP label logic of Awake and relies on the same ascending table order.
	/// </summary>
	private void UpdateVIP()
	{
		foreach(ViplevelInfo info in tb_vip_level.GetTable.Values)
		{
			if(info.nRq_payment <= MonoSingleton<UserInfo>.Instance.CashInfo.iPayments)
			{
				_uiLabelVipLevel.text = string.Format("Lv.{0}", info.byLevel);
			}
			else
			{
				_uiLabelNextVIPCash.text = info.nRq_payment.ToString();
				_uiLabelNextVIPLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_ATTEND_VIP_LEVEL)
				                                          , info.byLevel);
				_uiLabelGage.text = string.Format("{0}/{1}", MonoSingleton<UserInfo>.Instance.CashInfo.iPayments
				                                  , info.nRq_payment);
				_uiGage.value = (float)MonoSingleton<UserInfo>.Instance.CashInfo.iPayments / (float)info.nRq_payment;
				break;
			}
		}
	}
}
