using System.Linq;
using Xunit;

// Mail, missions, day quests and attendance as a new player meets them: the welcome mail (hearts 300 and 10, potions 5,
// gold 1000 and 500, gems 30, a mercenary, an item), the missions of tb_mission and the days of tb_attend.
public class MailTests : PlayerTests
{
	const string Gold = "LOBBY_MAIL/Pages/2/Grid/MailItem(Clone)", Note = "SYSTEMMESSAGEBOX/note";

	public MailTests(GameServerProcess server) : base(server) { }

	static void TakeAllGold()
	{
		Do("tap LOBBY/Menu/Mail");
		Do("tap LOBBY_MAIL/Tabs/2");
		Do("tap LOBBY_MAIL/AllReceive");
		Do("tap SYSTEMMESSAGEBOX/Enter");
	}

	[Fact]
	public void TodaysAttendanceRewardArrivesInTheMailAndMidnightOpensTheNextDay()
	{
		NewPlayer("Attender");
		Do("tap LOBBY/Menu/Attend");
		Do("tap ATTEND/Get");
		Assert.Equal("x500", Text("ATTENDMESSAGEBOX/A/Label"));
		Do("tap ATTENDMESSAGEBOX/Close");
		Assert.Equal("taken", Text("ATTEND/Days/1/Check"));
		Assert.Null(Player.Find("ATTEND/Days/2/Check"));
		Do("tap ATTEND/Close");
		Do("tap LOBBY/Menu/Mail");
		Do("tap LOBBY_MAIL/Tabs/2");
		Assert.Contains("Reward daily check. / 500 gold", Player.Screen());
		Do("tap LOBBY_MAIL/Close");
		Server.Operator("midnight");
		Do("wait 1");
		// Day 2 of the board: 3 potions.
		Do("tap LOBBY/Menu/Attend");
		Do("tap ATTEND/Get");
		Assert.Equal("x3", Text("ATTENDMESSAGEBOX/A/Label"));
	}

	[Fact]
	public void TakeAllTakesEachCurrencyPostOfTheTabAndSumsThem()
	{
		NewPlayer("Hoarder");
		TakeAllGold();
		Assert.Null(Player.Find(Gold));
		Assert.Equal("2,500", Text("LOBBY_MAIL/Top/Gold/Label"));
		// A second run sums only its own posts.
		Do("tap LOBBY_MAIL/Tabs/1");
		Do("tap LOBBY_MAIL/AllReceive");
		Assert.Equal("You got 5 potions.", Text(Note));
	}

	[Fact]
	public void GoldFromTheMailCompletesAMissionWhoseRewardStartsItsNextStep()
	{
		NewPlayer("Hunter");
		TakeAllGold();
		Do("tap LOBBY_MAIL/Close");
		Do("tap LOBBY/Menu/Mission");
		Do("tap LOBBY_ACHIEVEMENT/Tabs/3");
		Assert.Equal("new", Text("LOBBY_ACHIEVEMENT/New/3"));
		Do("tap LOBBY_ACHIEVEMENT/Pages/3/Grid/704/Complete");
		Assert.Equal("You got 10 gems.", Text(Note));
		Assert.Equal("Get 5000 gold.", Text("LOBBY_ACHIEVEMENT/Pages/3/Grid/704/Note"));
		Assert.Equal("0 / 5000", Text("LOBBY_ACHIEVEMENT/Pages/3/Grid/704/Progress/Label"));
		Assert.Equal("60", Text("LOBBY_ACHIEVEMENT/Top/Topaz/Label"));
	}

	[Fact]
	public void GoldBoughtInTheShopCompletesTheGoldMissionAndDayQuest()
	{
		EnterLobby();
		Do("tap LOBBY/Top/Gold/Btn");
		Do("tap LOBBY_SHOP/Gold/21");
		Do("tap SHOPMESSAGEBOX/Window/Ok");
		Assert.Equal("1,000 gold", Text(Note));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Do("tap LOBBY_SHOP/Close");
		Do("tap LOBBY/Menu/DayQuest");
		WaitFor("LOBBY_DAYQUEST/Pages/0/Grid/112/Complete");
		Do("tap LOBBY_DAYQUEST/Close");
		Do("tap LOBBY/Menu/Mission");
		Do("tap LOBBY_ACHIEVEMENT/Tabs/3");
		Do("tap LOBBY_ACHIEVEMENT/Pages/3/Grid/704/Complete");
		Assert.Equal("You got 10 gems.", Text(Note));
	}

	[Fact]
	public void ClaimingADayQuestCountsForTheWeeklyQuestAndMidnightStartsItAgain()
	{
		NewPlayer("Daily");
		TakeAllGold();
		Do("tap LOBBY_MAIL/Close");
		Do("tap LOBBY/Menu/DayQuest");
		Do("tap LOBBY_DAYQUEST/Pages/0/Grid/112/Complete");
		Assert.Equal("You got 5 gems.", Text(Note));
		Assert.Null(Player.Find("LOBBY_DAYQUEST/Pages/0/Grid/112/Complete"));
		Assert.False(Text("LOBBY_DAYQUEST/Pages/0/Grid/112/Progress/Label").StartsWith("0 / "));
		Do("tap LOBBY_DAYQUEST/Tabs/1");
		Assert.Equal("1 / 3", Text("LOBBY_DAYQUEST/Pages/1/Grid/201/Progress/Label"));
		Do("tap LOBBY_DAYQUEST/Tabs/0");
		Server.Operator("midnight");
		Do("wait 1");
		Assert.StartsWith("0 / ", Text("LOBBY_DAYQUEST/Pages/0/Grid/112/Progress/Label"));
	}

	// A player past the tutorials and the level-up notice (other areas' jobs, set here as they leave the game): closing
	// a panel shows the missions just done, then today's attendance board.
	[Fact]
	public void WithNothingElseWaitingTheLobbyShowsTheMissionsDoneThenTheAttendanceBoard()
	{
		NewPlayer("Finisher");
		MonoSingleton<UserInfo>.Instance.TutorialBit = -1L;
		MonoSingleton<TempStorage>.Instance.UserLevel = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel;
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE);
		TakeAllGold();
		Do("tap LOBBY_MAIL/Close");
		Assert.Equal("Missions complete: Treasure hunter and 1 more", Text("LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM/Note"));
		Do("tap LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM/Mission");
		WaitFor("LOBBY_ACHIEVEMENT/Pages/3/Grid/704/Complete");
		Do("tap LOBBY_ACHIEVEMENT/Close");
		WaitFor("ATTEND/Get");
	}

	// Tabs: hearts (and keys), potions, gold, gems, then the rest; take-all only on the first four.
	[Fact]
	public void TakingAPostAddsItsGoodsWhereItsKindGoes()
	{
		NewPlayer("Taker");
		UserInfo user = MonoSingleton<UserInfo>.Instance;
		int mercs = user.HaveMercenary.Count, items = user.InventoryItems.Values.Count(i => i.iItemIndex == 1101);
		Do("tap LOBBY/Menu/Mail");
		string[] tabs = { "300 hearts", "5 potions", "1000 gold", "30 gems", "Recv merc." };
		for (int i = 0; i < tabs.Length; i++)
		{
			Do("tap LOBBY_MAIL/Tabs/" + i);
			Assert.EndsWith(tabs[i], Text("LOBBY_MAIL/Pages/" + i + "/Grid/MailItem(Clone)/Text"));
		}
		Assert.Null(Player.Find("LOBBY_MAIL/AllReceive"));
		// The mercenary and the item are shown on the pick panel and join the roster and the inventory.
		Do("tap LOBBY_MAIL/Pages/4/Grid/MailItem(Clone)/Receive");
		Assert.Equal(tb_text_merc.GetMercName(1).name, Text("LOBBY_PICK_ITEM_SYSTEM/Merc/Name"));
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Do("tap LOBBY_MAIL/Pages/4/Grid/MailItem(Clone)/Receive");
		Assert.Equal(tb_text_item.GetItemName(1101), Text("LOBBY_PICK_ITEM_SYSTEM/Item/Name"));
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Assert.Equal(mercs + 1, user.HaveMercenary.Count);
		Assert.Equal(items + 1, user.InventoryItems.Values.Count(i => i.iItemIndex == 1101));
		Do("tap LOBBY_MAIL/Tabs/3");
		Do("tap LOBBY_MAIL/Pages/3/Grid/MailItem(Clone)/Receive");
		Assert.Equal("You got 30 gems.", Text(Note));
		Assert.Equal("80", Text("LOBBY_MAIL/Top/Topaz/Label"));
		Assert.Null(Player.Find("LOBBY_MAIL/Pages/3/Grid/MailItem(Clone)"));
	}

	[Fact]
	public void RefusalsShowTheirMessages()
	{
		NewPlayer("Refused");
		Do("tap LOBBY/Menu/Mail");
		Do("tap LOBBY_MAIL/Pages/0/Grid/MailItem(Clone)/Receive");
		Do("tap SYSTEMMESSAGEBOX/Enter");
		// 310 hearts: the next heart post is refused on this side.
		Do("tap LOBBY_MAIL/Pages/0/Grid/MailItem(Clone)/Receive");
		Assert.Equal("Warning max heart.", Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		// The server's refusals, asked as the buttons would: a post already taken, a quest not complete, attendance twice.
		NetBase_Request.Send(R_ID.RequestPostBoxGetPost, (byte)PostType.Post_Heart, 1, 0, 0);
		Assert.Equal("Error: post kind.", Text(Note));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		NetBase_Request.Send(R_ID.RequestMissionReward, 201, (byte)1, 0);
		Assert.Equal("Error: no complete achievement.", Text(Note));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Do("tap LOBBY_MAIL/Close");
		Do("tap LOBBY/Menu/Attend");
		Do("tap ATTEND/Get");
		Do("tap ATTENDMESSAGEBOX/Close");
		Assert.Equal("cannot touch ATTEND/Get", Player.Command("tap ATTEND/Get"));
		NetBase_Request.Send(R_ID.RequestAttendanceReward);
		Assert.Equal("OnNotifyAttendanceReward - 2", Text(Note));
	}
}
