using System.Globalization;
using UnityEngine;
using Xunit;

// The mercenary jobs as a player does them from the lobby, on the class's account and its starting mercenaries
// (tb_char_initialize, by position): 0 Aldric in deck 1, 1 Bram, 2 Corin, 3 Dain, 4 Aldric Lv.29, 5 Aldric,
// 6 Corin Lv.30 +5, 7 Dain Lv.30 +5, 8 Bram Lv.30 +5, 9 the promotion mercenary Valor, 10 Aldric Lv.30, 11 Dain.
// Each test uses mercenaries of its own, so the order of the tests does not matter.
public class MercenaryTests : PlayerTests
{
	const string Info = "LOBBY_MERCENARY_INFO", Detail = "LOBBY_MERCENARY_DETAIL_INFO";

	public MercenaryTests(GameServerProcess server) : base(server) { }

	// The path of the portrait of the mercenary at posx in the list at grid.
	static string Portrait(string grid, byte posx)
	{
		foreach (Transform t in WaitFor(grid).transform)
			if (t.gameObject.activeSelf && t.GetComponent<UIPortrait_MercenaryInfo>().MercPosX == posx)
				return grid + "/" + t.name;
		return grid + "/(no mercenary at " + posx + ")";
	}

	// A result panel takes its Exit only once its reveal has played (seconds of game time).
	static void Exit(string result)
	{
		for (int i = 0; i < 20 && Player.Find(result) != null; i++)
			Do("tap " + result + "/Exit");
		Assert.Null(Player.Find(result));
	}

	static int Number(string path) { return int.Parse(Text(path), NumberStyles.AllowThousands, CultureInfo.InvariantCulture); }

	static int Gold() { return Number(Info + "/Top/Gold/Label"); }

	// The lobby after a new start, the mercenaries, and the detail of the one at posx.
	void OpenDetail(byte posx)
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Mercenary");
		Do("tap " + Portrait(Info + "/List/Grid", posx));
		WaitFor(Detail + "/Close");
	}

	// Picks the material at posx in the list of panel and starts.
	static void PickAndStart(string panel, byte posx)
	{
		Do("tap " + Portrait(panel + "/List/Grid", posx));
		Do("tap " + panel + "/Start");
	}

	// The job's confirmation box (its fee is checked) and the result, once its exit takes touches; the gold falls by the fee.
	static void Confirm(string panel, string fee)
	{
		int gold = Gold();
		Assert.Equal(fee, Text(panel + "_MSGBOX/Gold"));
		Do("tap " + panel + "_MSGBOX/Ok");
		WaitFor(panel + "_RESULT_SYSTEM/Success");
		Do("wait 0.5");
		Assert.Equal(gold - int.Parse(fee), Gold());
	}

	[Fact]
	public void PutMercenaryIntoDeckSlot()
	{
		OpenDetail(1);
		Do("tap " + Detail + "/TeamIn");
		Do("tap " + Info + "/Select/2");
		Assert.Equal("Bram", Text(Info + "/Deck1/2/Portrait(Clone)/_uiLabelName"));
		// In a deck it cannot be sold.
		Do("tap " + Info + "/Deck1/2/Portrait(Clone)");
		Assert.StartsWith("cannot touch", Player.Command("tap " + Detail + "/Sell"));
	}

	[Fact]
	public void MoveMercenaryToAnotherSlot()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Mercenary");
		Do("tap " + Info + "/Deck1/1/Portrait(Clone)");
		Do("tap " + Detail + "/TeamMove");
		Do("tap " + Info + "/Select/4");
		Assert.Equal("Aldric", Text(Info + "/Deck1/4/Portrait(Clone)/_uiLabelName"));
		Assert.Null(Player.Find(Info + "/Deck1/1/Portrait(Clone)"));
	}

	[Fact]
	public void TakeMercenaryOutOfDeck()
	{
		OpenDetail(11);
		Do("tap " + Detail + "/TeamIn");
		Do("tap " + Info + "/Select/3");
		Do("tap " + Info + "/Deck1/3/Portrait(Clone)");
		Do("tap " + Detail + "/TeamOut");
		Assert.Null(Player.Find(Info + "/Deck1/3/Portrait(Clone)"));
		Do("tap " + Portrait(Info + "/List/Grid", 11));
		Assert.Null(Player.Command("tap " + Detail + "/Sell"));
	}

	[Fact]
	public void DecksTwoAndThreeStayLockedBelowTheirLevels()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Mercenary");
		Assert.Equal("locked", Text(Info + "/Tabs/2/Rock"));
		Assert.StartsWith("cannot touch", Player.Command("tap " + Info + "/Tabs/2"));
		Assert.StartsWith("cannot touch", Player.Command("tap " + Info + "/Tabs/3"));
		Assert.Null(Player.Find(Info + "/Deck2"));
	}

	[Fact]
	public void ChangedFormationIsKeptForTheNextStart()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Mercenary");
		Do("tap " + Info + "/FormationTab");
		Do("tap " + Info + "/Formation/3");
		WaitFor(Info + "/Formation/3/On");
		EnterLobby();
		Do("tap LOBBY/Menu/Mercenary");
		Do("tap " + Info + "/FormationTab");
		WaitFor(Info + "/Formation/3/On");
		Assert.Null(Player.Find(Info + "/Formation/1/On"));
	}

	[Fact]
	public void ChangedPositionIsKeptForTheNextStart()
	{
		OpenDetail(0);
		WaitFor("LOBBY_MERCENARY_SYSTEM/Position/1/On");
		Do("tap LOBBY_MERCENARY_SYSTEM/Position/3");
		OpenDetail(0);
		WaitFor("LOBBY_MERCENARY_SYSTEM/Position/3/On");
		Assert.Null(Player.Find("LOBBY_MERCENARY_SYSTEM/Position/1/On"));
	}

	[Fact]
	public void SellMercenaryForItsPrice()
	{
		OpenDetail(3);
		int gold = Gold();
		Do("tap " + Detail + "/Sell");
		Assert.Equal("100", Text("LOBBY_MERCENARY_SYSTEM/SellBox/Price"));
		Do("tap LOBBY_MERCENARY_SYSTEM/SellBox/Ok");
		Assert.Equal(gold + 100, Gold());
		Assert.EndsWith("(no mercenary at 3)", Portrait(Info + "/List/Grid", 3));
	}

	[Fact]
	public void EnchantMercenaryWithMaterial()
	{
		OpenDetail(0);
		Do("tap " + Detail + "/Enchant");
		// Picked and unpicked again: no material.
		Do("tap " + Portrait("LOBBY_MERCENARY_ENCHANT/List/Grid", 2));
		PickAndStart("LOBBY_MERCENARY_ENCHANT", 2);
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_SELECT_MATERIAL_MERC), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		PickAndStart("LOBBY_MERCENARY_ENCHANT", 2);
		Confirm("LOBBY_MERCENARY_ENCHANT", "100");
		Assert.Equal("+1", Text("LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM/Enchant"));
		Assert.EndsWith("(no mercenary at 2)", Portrait(Info + "/List/Grid", 2));
	}

	[Fact]
	public void ComposeTwoMercenariesIntoOneOfTheNextGrade()
	{
		OpenDetail(6);
		Do("tap " + Detail + "/Compose");
		PickAndStart("LOBBY_MERCENARY_COMPOSE", 7);
		Confirm("LOBBY_MERCENARY_COMPOSE", "0");
		// One of the normal mercenaries of the next grade.
		Assert.Contains(tb_merc.GetDictionary.Values, m => m.type == (byte)MERC_TYPE.NORMAL_COMPOSITION && m.grade_current == 2
			&& tb_text_merc.GetMercName(m.index).name == Text("LOBBY_MERCENARY_COMPOSE_RESULT_SYSTEM/Success/Name"));
		Exit("LOBBY_MERCENARY_COMPOSE_RESULT");
		Assert.Equal("Lv.1", Text(Portrait(Info + "/List/Grid", 6) + "/_uiLabelLevel"));
		Assert.EndsWith("(no mercenary at 7)", Portrait(Info + "/List/Grid", 7));
	}

	[Fact]
	public void LimitBreakRaisesTheLevelCapForAFee()
	{
		OpenDetail(10);
		Assert.Equal("/30", Text(Detail + "/MaxLevel"));
		Do("tap " + Detail + "/LimitOff");
		PickAndStart("LOBBY_MERCENARY_LIMITOFF", 5);
		Confirm("LOBBY_MERCENARY_LIMITOFF", "200");
		Assert.Equal("32", Text("LOBBY_MERCENARY_LIMITOFF_RESULT_SYSTEM/MaxLevel"));
		Exit("LOBBY_MERCENARY_LIMITOFF_RESULT");
		Assert.Equal("/32", Text(Detail + "/MaxLevel"));
		Assert.EndsWith("(no mercenary at 5)", Portrait(Info + "/List/Grid", 5));
	}

	[Fact]
	public void PromoteMercenaryToTheNextGradeOfItsJob()
	{
		OpenDetail(8);
		Do("tap " + Detail + "/Promote");
		PickAndStart("LOBBY_MERCENARY_PROMOTE", 9);
		Confirm("LOBBY_MERCENARY_PROMOTE", "500");
		Assert.Equal("Eldric", Text("LOBBY_MERCENARY_PROMOTE_RESULT_SYSTEM/Name"));
		Exit("LOBBY_MERCENARY_PROMOTE_RESULT");
		Assert.Equal("Eldric", Text(Portrait(Info + "/List/Grid", 8) + "/_uiLabelName"));
		Assert.EndsWith("(no mercenary at 9)", Portrait(Info + "/List/Grid", 9));
	}

	// Random level-up takes Aldric to level 30, which completes its book entry; then the gems are short.
	[Fact]
	public void RandomLevelUpToThirtyCompletesTheBookEntry()
	{
		OpenDetail(4);
		Do("tap " + Detail + "/RandomLevelUp");
		Do("tap LOBBY_MERCENARY_RANDOMLEVELUP/Ok");
		Assert.Equal("+1", Text("LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_SYSTEM/Level"));
		Assert.Equal(20, Number(Info + "/Top/Topaz/Label"));
		Exit("LOBBY_MERCENARY_RANDOMLEVELUP_RESULT");
		Assert.Equal("30", Text(Detail + "/Level"));
		Do("tap " + Detail + "/Close");
		Do("tap " + Portrait(Info + "/List/Grid", 1));
		Do("tap " + Detail + "/RandomLevelUp");
		Do("tap LOBBY_MERCENARY_RANDOMLEVELUP/Ok");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_SHORT_OF_CASH), Text("SYSTEMMESSAGEBOX/note"));
		EnterLobby();
		Do("tap LOBBY/Menu/Book");
		Do("tap LOBBY_MERCENARY_BOOK/List0/1");
		WaitFor("LOBBY_MERCENARY_BOOK_DETAIL_SYSTEM/Medal");
	}

	// A tap on a skill icon shows the skill's tooltip (tb_skill 111 at level 1); the next tap elsewhere hides it.
	[Fact]
	public void SkillIconShowsItsTooltip()
	{
		OpenDetail(0);
		Do("tap " + Detail + "/Skills/0");
		Assert.Equal("Deals 150% damage to one enemy.", Text("TOOLTIP/Note"));
		Do("tap " + Detail + "/Level");
		Assert.DoesNotContain("TOOLTIP/Note", Player.Screen());
	}

	[Fact]
	public void BookShowsTheMercenariesAndOnesDetail()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Book");
		Do("tap LOBBY_MERCENARY_BOOK/Tabs/3");
		Assert.Equal("Valor", Text("LOBBY_MERCENARY_BOOK/List3/55/Name"));
		Do("tap LOBBY_MERCENARY_BOOK/Tabs/0");
		Do("tap LOBBY_MERCENARY_BOOK/List0/50");
		Assert.Equal("Bram", Text("LOBBY_MERCENARY_BOOK_DETAIL/Name"));
		Assert.Equal("30", Text("LOBBY_MERCENARY_BOOK_DETAIL/Level"));
		Do("tap LOBBY_MERCENARY_BOOK_DETAIL/LevelDown");
		Assert.Equal("29", Text("LOBBY_MERCENARY_BOOK_DETAIL/Level"));
		Do("tap LOBBY_MERCENARY_BOOK_DETAIL/Exit");
		Do("tap LOBBY_MERCENARY_BOOK/Exit");
		WaitFor("LOBBY/Menu/Book");
	}
}
