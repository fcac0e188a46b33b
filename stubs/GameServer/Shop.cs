// Stand-in for the game's server: the shop (gold, mercenaries, items and potions for gems, gold or hearts) and the check of real-money purchases.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nettention.Proud;
using MysticTower;

// The shop's tables, read with the game's own table classes; ItemTable rows as index, kind, job, grade.
static partial class ServerData
{
	public static List<int[]> Items = new List<int[]>();

	static void LoadShop(string dir)
	{
		foreach (TableBase t in new TableBase[] { new tb_shop(), new tb_ticket_merc(), new tb_ticket_item(), new tb_merc(), new tb_package_starter(), new tb_package_monthly() })
			t.Load(File.ReadAllText(Path.Combine(dir, t.GetType().Name + ".txt")));
		Rows(dir, "ItemTable", r => { int i = r.Int(), kind = (int)r.Enum<PropertyType>(); r.Int(); r.Int(); int job = r.Int(); r.Int(); r.Str(); Items.Add(new[] { i, kind, job, r.Byte() }); });
	}
}

partial class Account
{
	// Bought potions go on top of the refilled ones, up to MAX_POTION.
	public short AddPotions(int count)
	{
		Potions();
		_potion[0] = (short)Math.Min(_potion[0] + count, GameSetting.MAX_POTION);
		return Potions().iGamePotion;
	}

	// The balance of a currency, or -1 for one the shop does not take.
	public int Balance(byte currency)
	{
		return currency == (byte)CurrencyType.Cash ? Cash.iCash : currency == (byte)CurrencyType.Gold ? Cash.iGold : currency == (byte)CurrencyType.Heart ? Cash.iHeart : -1;
	}

	public void Spend(byte currency, int amount)
	{
		if (currency == (byte)CurrencyType.Cash) Cash.iCash -= amount;
		else if (currency == (byte)CurrencyType.Gold) Cash.iGold -= amount;
		else Cash.iHeart -= (short)amount;
	}
}

partial class GameServer
{
	// Billing results as OnNotifyVerifyMarketInApp reads them.
	const byte BILL_CANCEL = 3, BILL_USED = 4, BILL_NOT_APPLY = 5, BILL_EXCESS = 6;
	readonly HashSet<string> _orders = new HashSet<string>();

	// Takes the price of the product row of that type and id from the account: the row, or null with the refusal. Refusals
	// count from 2 in the order of the texts NetBase shows: a full list (mercenaries, items), an unknown product or another
	// currency than the row's, a balance that does not cover the price. The client's own price (useValue) is not trusted.
	ShopInfo Pay(Account a, ProductType type, byte productId, byte buyType, bool retry, bool? full, out byte result)
	{
		ShopInfo row = tb_shop.GetShopTable.Values.FirstOrDefault(s => s.byProduct_type == (byte)type && s.product_id == productId);
		// One more of the same draw costs the discounted price.
		int price = row == null ? 0 : (int)row.nMoney_amount - (retry ? row.nDiscount_amount : 0);
		byte wrong = (byte)(full == null ? 2 : 3);
		result = full == true ? (byte)2 : row == null || row.byMoney_type != buyType || a.Balance(buyType) < 0 ? wrong : a.Balance(buyType) < price ? (byte)(wrong + 1) : OK;
		if (result != OK)
			return null;
		a.Spend(buyType, price);
		return row;
	}

	bool RequestBuyGameGold(HostID h, RmiContext c, int idx, byte productId, byte buyType, int useValue)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		byte result;
		ShopInfo row = Pay(a, ProductType.Gold, productId, buyType, false, null, out result);
		int gold = row == null ? 0 : row.nProvide_amount + row.nBonus_amount;
		a.Cash.iGold += gold;
		_s2c.NotifyBuyGameGold(h, R, result, buyType, gold, a.Cash.iGold, a.Cash.iCash);
		CountMissions(h, a, gold, eMissionType.MISSION_TYPE_GOLD_GET, eMissionType.MISSION_DAILY_GOLD_GET);
		return true;
	}

	bool RequestBuyGamePotion(HostID h, RmiContext c, int idx, byte productId, byte buyType, int useValue)
	{
		Account a = Acc(h);
		byte result = 0;
		ShopInfo row = a == null ? null : Pay(a, ProductType.Potion, productId, buyType, false, null, out result);
		int potions = row == null ? 0 : row.nProvide_amount + row.nBonus_amount;
		return a == null || _s2c.NotifyBuyGamePotion(h, R, result, buyType, potions, a.AddPotions(potions), Math.Max(a.Balance(buyType), 0));
	}

	bool RequestBuyMercenary(HostID h, RmiContext c, int idx, byte productId, byte buyType, int useValue, bool retry)
	{
		Account a = Acc(h);
		byte result = 0;
		ShopInfo row = a == null ? null : Pay(a, ProductType.Merc, productId, buyType, retry, a.Mercs.Count >= GameSetting.MAX_MERC_COUNT, out result);
		bool sent = a == null || _s2c.NotifyBuyMercenary(h, R, result, buyType, row == null ? new SMERCENARY() : DrawMerc(a, row.nMerc_template_id), Math.Max(a.Balance(buyType), 0));
		if (row != null)
			CountMissions(h, a, 1, eMissionType.MISSION_DAILY_MERC_GET, eMissionType.MISSION_TYPE_MERC_GET);
		return sent;
	}

	bool RequestBuyItem(HostID h, RmiContext c, int idx, byte productId, byte buyType, int useValue, bool retry)
	{
		Account a = Acc(h);
		byte result = 0;
		ShopInfo row = a == null ? null : Pay(a, ProductType.Item, productId, buyType, retry, a.Items.Count >= GameSetting.MAX_ITEM_COUNT, out result);
		bool sent = a == null || _s2c.NotifyBuyItem(h, R, result, buyType, row == null ? new SITEM() : DrawItem(a, new[] { row.nItem_template_id_01, row.nItem_template_id_02, row.nItem_template_id_03 }[a.Char.iClass - 1]), Math.Max(a.Balance(buyType), 0));
		if (row != null)
			CountMissions(h, a, 1, eMissionType.MISSION_TYPE_ITEM_GET, eMissionType.MISSION_DAILY_ITEM_GET);
		return sent;
	}

	// A mercenary drawn from a ticket: the ticket's own one, or any of its grade range.
	SMERCENARY DrawMerc(Account a, short ticketId)
	{
		MercTicketInfo ticket = tb_ticket_merc.GetMercTicketInfo(ticketId);
		List<MercenaryInfo> draw = tb_merc.GetDictionary.Values.Where(m => ticket.provideType == 1 ? m.index == ticket.templateID : m.grade_current >= ticket.minLev && m.grade_current <= ticket.maxLev).ToList();
		return a.AddMerc(draw[_random.Next(draw.Count)].index, 1);
	}

	// An item drawn from a ticket (a shop row's is that of the player's job, its item1..item3): the ticket's own of the
	// player's job (t1..t3, as the item tutorial's material), or any weapon (text type 0) or armor (1) of its grade range
	// that the job can wear.
	SITEM DrawItem(Account a, short ticketId)
	{
		ItemTicketInfo ticket = tb_ticket_item.GetItemTicketInfo(ticketId);
		PropertyType kind = ticket.textType == 1 ? PropertyType.Armor : PropertyType.Weapon;
		List<int> draw = ticket.provideType == 1 ? new List<int> { ticket.templateID[a.Char.iClass - 1] }
			: ServerData.Items.Where(i => i[1] == (int)kind && (i[2] == 0 || i[2] == a.Char.iClass) && i[3] >= ticket.minLev && i[3] <= ticket.maxLev).Select(i => i[0]).ToList();
		SITEM item = new SITEM { iItemIndex = draw[_random.Next(draw.Count)], iPosx = a.FreeItemPos(), iAmount = 1 };
		a.Items.Add(item);
		return item;
	}

	// A fresh tag for the store's purchase; the check below rests on the purchase data itself and its order id.
	bool RequestPublishPayload(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		return a == null || _s2c.NotifyPublishPayload(h, R, OK, Guid.NewGuid().ToString("N"));
	}

	// The store's purchase data: a gem row, the starter or a monthly package, paid, its order not used before, and a
	// package not bought more often than it may be; then its goods, the payment and the package count go to the account.
	bool RequestVerifyMarketInApp(HostID h, RmiContext c, int idx, SPURCHASE_MARKET p, bool consume)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		ShopInfo gem = tb_shop.GetShopTable.Values.FirstOrDefault(s => s.byProduct_type == (byte)ProductType.Gem && s.szProductId == p.ProductID);
		Package_Starter_Info starter = tb_package_starter.GetInfo.productID == p.ProductID ? tb_package_starter.GetInfo : null;
		Package_Monthly_Info monthly = tb_package_monthly.GetDictionary.Values.FirstOrDefault(m => m.productID == p.ProductID);
		byte result = gem == null && starter == null && monthly == null ? BILL_NOT_APPLY : p.PurchaseState != 0 ? BILL_CANCEL : _orders.Contains(p.OrderID) ? BILL_USED
			: starter != null && a.Buy.iBeginnerPack != 0 || monthly != null && a.Buy.iMonthlyPack >= tb_package_monthly.GetHeader.max_buy ? BILL_EXCESS : OK;
		if (result == OK)
		{
			_orders.Add(p.OrderID);
			if (gem != null)
			{
				a.Cash.iCash += gem.nProvide_amount + gem.nBonus_amount;
				a.Cash.iPayments += (int)gem.nMoney_amount;
			}
			else if (starter != null)
			{
				for (int i = 0; i < 4; i++)
					Grant(a, starter.main_image_type[i], starter.main_amount[i]);
				Grant(a, starter.bonus_image_type, starter.bonus_amount);
				a.Buy.iBeginnerPack = 1;
				a.Cash.iPayments += (int)starter.sale_amount;
			}
			else
			{
				a.Cash.iCash += monthly.main_amount;
				Grant(a, monthly.bonus_image_type, monthly.bonus_amount);
				a.Buy.iMonthlyPack++;
				a.Cash.iPayments += (int)monthly.money_amount;
			}
		}
		return _s2c.NotifyVerifyMarketInApp(h, R, result, p.ProductID, a.Potions().iGamePotion, a.Cash.iGold, a.Cash.iCash, a.Buy);
	}

	// A package good by its image type, in bands of ten from 1: gems, gold, potions (0 is an empty slot).
	static void Grant(Account a, byte imageType, int amount)
	{
		if (imageType == 0)
			return;
		int kind = (imageType - 1) / 10;
		if (kind == 0) a.Cash.iCash += amount;
		else if (kind == 1) a.Cash.iGold += amount;
		else if (kind == 2) a.AddPotions(amount);
	}
}
