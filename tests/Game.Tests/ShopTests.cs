using System.Linq;
using UnityEngine;
using Xunit;

// The shop as a player meets it: buying gold, mercenary and item tickets and potions with gems, gold or hearts,
// one more from the pick panel, gems and packages for real money through the billing stand-in (which pays only
// when the test itself sets Paid), and purchases the store still holds recovered at the next start.
public class ShopTests : PlayerTests
{
	public ShopTests(GameServerProcess server) : base(server) { }

	public override void Dispose()
	{
		GoogleIAB.Paid = false;
		GoogleIAB.Owned.Clear();
		base.Dispose();
	}

	// Lets frames run until the label at PATH shows TEXT (or 15 seconds pass).
	static void Expect(string text, string path)
	{
		for (int i = 0; i < 30 && Text(path) != text; i++)
			Do("wait 0.5");
		Assert.Equal(text, Text(path));
	}

	static void Confirm(string row)
	{
		Do("tap " + row);
		Do("tap SHOPMESSAGEBOX/Window/Ok");
	}

	static void Message(string text)
	{
		Expect(text, "SYSTEMMESSAGEBOX/note");
		Do("tap SYSTEMMESSAGEBOX/Enter");
	}

	static int Gems { get { return MonoSingleton<UserInfo>.Instance.CashInfo.iCash; } }

	[Fact]
	public void MercenaryTicketFromTheMenuShowsTheDrawnMercenary()
	{
		EnterLobby();
		int gems = Gems;
		var before = MonoSingleton<UserInfo>.Instance.HaveMercenary.Keys.ToList();
		Do("tap LOBBY/Menu/Shop");
		Confirm("LOBBY_SHOP/Heroes/1");
		Assert.Equal(Utility.InsertComma(gems - 30), Text("LOBBY_SHOP/Top/Topaz/Label"));
		// The panel shows the one mercenary drawn.
		var drawn = MonoSingleton<UserInfo>.Instance.HaveMercenary.Values.Where(m => !before.Contains(m.iPosx)).ToList();
		Assert.Single(drawn);
		Assert.Equal(tb_text_merc.GetMercName(drawn[0].iMercIndex).name, Text("LOBBY_PICK_ITEM_SYSTEM/Merc/Name"));
		// It joins the mercenary list.
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Do("tap LOBBY_SHOP/Close");
		Do("tap LOBBY/Menu/Mercenary");
		Assert.EndsWith(" " + (before.Count + 1) + " / 100", Text("LOBBY_MERCENARY_INFO/List/Count"));
	}

	[Fact]
	public void OneMoreFromThePickPanelCostsTheDiscountedPrice()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Shop");
		Confirm("LOBBY_SHOP/Heroes/2");
		Expect("4", "LOBBY_PICK_ITEM_SYSTEM/OneMore/Price");
		Assert.Equal("5", Text("LOBBY_SHOP/Top/Heart/Label"));
		// The purchase box of a draw closes 1.2 seconds after the draw.
		Do("wait 1");
		Confirm("LOBBY_PICK_ITEM_SYSTEM/OneMore/Buy");
		Expect("1", "LOBBY_SHOP/Top/Heart/Label");
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Assert.Null(Player.Find("LOBBY_PICK_ITEM"));
	}

	// Gold costs gems, the weapon box costs gold and hands over a weapon of the player's job, potions cost gems.
	[Fact]
	public void EachProductTakesItsPriceInItsOwnCurrency()
	{
		EnterLobby();
		int gems = Gems, gold = MonoSingleton<UserInfo>.Instance.CashInfo.iGold;
		Do("tap LOBBY/Top/Gold/Btn");
		Confirm("LOBBY_SHOP/Gold/21");
		Message("1,000 gold");
		Assert.Equal(Utility.InsertComma(gold + 1000), Text("LOBBY_SHOP/Top/Gold/Label"));
		Do("tap LOBBY_SHOP/Tabs/0");
		Confirm("LOBBY_SHOP/Heroes/3");
		// The weapon drawn is one of the warrior's.
		string weapon = Text("LOBBY_PICK_ITEM_SYSTEM/Item/Name");
		Assert.Contains(MonoSingleton<UserInfo>.Instance.InventoryItems.Values, i => tb_text_item.GetItemName(i.iItemIndex) == weapon
			&& ItemTable.GetItemInfo(i.iItemIndex).property1 == PropertyType.Weapon && ItemTable.GetItemInfo(i.iItemIndex).job == 1);
		Assert.Equal(Utility.InsertComma(gold + 500), Text("LOBBY_SHOP/Top/Gold/Label"));
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Do("tap LOBBY_SHOP/Tabs/3");
		Confirm("LOBBY_SHOP/Potions/31");
		Message("1 potions");
		Assert.Equal(Utility.InsertComma(gems - 15), Text("LOBBY_SHOP/Top/Topaz/Label"));
	}

	[Fact]
	public void ARowTheGemsDoNotCoverIsRefused()
	{
		EnterLobby();
		int gems = Gems;
		Do("tap LOBBY/Top/Topaz/Btn");
		Do("tap LOBBY_SHOP/Tabs/2");
		Do("tap LOBBY_SHOP/Gold/22");
		Message(TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_CASH));
		Assert.Null(Player.Find("SHOPMESSAGEBOX"));
		Assert.Equal(gems, Gems);
		// Closed, the shop hands back to the lobby it was opened from.
		Do("tap LOBBY_SHOP/Close");
		WaitFor("LOBBY/Top/Name");
	}

	[Fact]
	public void GemsForRealMoneyArriveOnlyWhenTheStorePays()
	{
		EnterLobby();
		int gems = Gems;
		Do("tap LOBBY/Top/Topaz/Btn");
		Do("tap LOBBY_SHOP/Gems/11");
		Message(TextTranslation.GetText(T_ID.ERROR_BILLING_CANCEL));
		Assert.Equal(Utility.InsertComma(gems), Text("LOBBY_SHOP/Top/Topaz/Label"));
		GoogleIAB.Paid = true;
		Do("tap LOBBY_SHOP/Gems/11");
		Message("100 gems (+0 bonus)");
		Expect(Utility.InsertComma(gems + 100), "LOBBY_SHOP/Top/Topaz/Label");
		Assert.Empty(GoogleIAB.Owned);
	}

	// Once bought, the monthly package is no longer offered, and the server refuses it past max_buy.
	[Fact]
	public void MonthlyPackageIsBoughtOnlyWhenPaidAndOnlyAsOftenAsOffered()
	{
		EnterLobby();
		int gems = Gems, gold = MonoSingleton<UserInfo>.Instance.CashInfo.iGold;
		Do("tap LOBBY/Menu/Monthly");
		Do("tap PACKAGE/Month/1");
		Message(TextTranslation.GetText(T_ID.ERROR_BILLING_CANCEL));
		GoogleIAB.Paid = true;
		Do("tap PACKAGE/Month/1");
		Message("Monthly gem pack bought.");
		Expect(Utility.InsertComma(gems + 300), "LOBBY/Top/Topaz/Label");
		Assert.Equal(Utility.InsertComma(gold + 3000), Text("LOBBY/Top/Gold/Label"));
		Assert.Null(Player.Find("LOBBY/Menu/Monthly"));
		Assert.Null(Player.Find("PACKAGE"));
		Do("tap LOBBY OpenMonthlyPackage");
		Do("tap PACKAGE/Month/1");
		Message(TextTranslation.GetText(T_ID.ERROR_BILLING_EXCESS_BUY_COUNT));
		Assert.Equal(Utility.InsertComma(gems + 300), Text("LOBBY/Top/Topaz/Label"));
	}

	// A purchase made while the game was closed: held by the store only when paid, then verified and consumed at login.
	[Fact]
	public void APaidPurchaseTheStoreStillHoldsIsRecoveredAtTheNextStart()
	{
		EnterLobby();
		int gems = Gems;
		EngineHost.Reset();
		GoogleIAB.purchaseProduct("topaz_01", "");
		Start();
		Expect(Utility.InsertComma(gems), "LOBBY/Top/Topaz/Label");
		EngineHost.Reset();
		GoogleIAB.Paid = true;
		GoogleIAB.purchaseProduct("topaz_01", "");
		Start();
		Expect(Utility.InsertComma(gems + 100), "LOBBY/Top/Topaz/Label");
		Assert.Empty(GoogleIAB.Owned);
	}
}
