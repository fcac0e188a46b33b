using System;
using System.IO;
using System.Linq;
using MysticTower;
using Xunit;

// Friends, chat and another player's profile between two players on one server: the game in this
// process (the class's player) and a second player program.
public class SocialTests : PlayerTests
{
	const string Search = "LOBBY_FRIEND/Request/Search", Recommended = "LOBBY_FRIEND/Request/Recommend/Grid", Found = Recommended + "/0000000000";
	const string Waiting = "LOBBY_FRIEND/Request/Wait/Grid/UIWindow_WaitRecommend(Clone)";

	public SocialTests(GameServerProcess server) : base(server) { }

	string Me { get { return "P" + Server.GamePort; } }

	// From the lobby: find a player by name and ask them to be a friend.
	static string[] Asking(string name)
	{
		return new[] { "tap LOBBY/Menu/Friend", "tap LOBBY_FRIEND/Tabs/Request", "type " + Search + " " + name, "tap LOBBY_FRIEND/Request/SearchButton", "tap " + Found + "/Add" };
	}

	// The names on the rows of the grid at path.
	static string[] Names(string grid)
	{
		return WaitFor(grid).GetComponentsInChildren<UILabel>().Where(l => l.name == "Name").Select(l => l.text).ToArray();
	}

	// The row of the friend list whose name is name.
	static string FriendRow(string name)
	{
		string grid = "LOBBY_FRIEND/Game/Scroll/Grid";
		foreach (UnityEngine.Transform row in WaitFor(grid).transform)
			if (row.Find("Name").GetComponent<UILabel>().text == name)
				return grid + "/" + row.name;
		throw new Xunit.Sdk.XunitException("no friend " + name + "\n" + Player.Screen());
	}

	// A chat line goes to the other player masked; the other's name in the chat opens their profile.
	[Fact]
	public void ChatLineReachesTheOtherPlayerWhoseNameOpensTheirProfile()
	{
		using (var other = new PlayerProcess(Server, "Viewed"))
		{
			other.Do("tap LOBBY/Menu/Chat");
			EnterLobby();
			Do("tap LOBBY/Menu/Chat");
			Do("type CHATTING/Input hello admin");
			Do("tap CHATTING/Send");
			Assert.Equal(" : hello ***", Text("CHATTING/Scroll/Grid/0/Text"));
			string screen = other.Do("wait 1");
			Assert.Contains("CHATTING/Scroll/Grid/0/Name: " + Me, screen);
			Assert.Contains("CHATTING/Scroll/Grid/0/Text: : hello ***", screen);

			other.Do("type CHATTING/Input hi");
			other.Do("tap CHATTING/Send");
			Assert.Equal("Viewed", Text("CHATTING/Scroll/Grid/1/Name"));
			Do("tap CHATTING/Scroll/Grid/1/Name");
			Do("tap MENU_USERINFO/CharInfo");
			Assert.Equal("Viewed", Text("LOBBY_OTHER_USERINFO_SYSTEM/Name"));
			Assert.Equal(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), 1), Text("LOBBY_OTHER_USERINFO_SYSTEM/Level"));
			string merc = tb_text_merc.GetMercName(1).name;
			Assert.Equal("Lv.1 " + merc, Text("LOBBY_OTHER_USERINFO_NAME/0/LobbyName(Clone)/_uiLabelCharacterName"));
			Do("tap LOBBY_OTHER_USERINFO_SYSTEM/Mercenary");
			// Both players are new, so the other holds as many mercenaries as this one.
			Assert.EndsWith(" " + MonoSingleton<UserInfo>.Instance.HaveMercenary.Count + " / 100", Text("LOBBY_OTHER_USER_MERCENARY/Count"));
			Assert.EndsWith(merc, Text("LOBBY_OTHER_USER_MERCENARY_SYSTEM/Name"));
		}
	}

	// The other player is recommended and found by part of the name, and sees the request;
	// refused, the request is gone and the player is recommended again.
	[Fact]
	public void RecommendedAndSearchedPlayerGetsTheRequestAndMayRefuseIt()
	{
		using (var other = new PlayerProcess(Server, "Sought"))
		{
			EnterLobby();
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/Request");
			Assert.Contains("Sought", Names(Recommended));
			Do("type " + Search + " sou");
			Do("tap LOBBY_FRIEND/Request/SearchButton");
			Assert.Equal(new[] { "Sought" }, Names(Recommended));
			Do("tap " + Found + "/Add");
			Assert.Contains("cannot touch", Player.Command("tap " + Found + "/Add"));
			Assert.Contains("LOBBY_FRIEND/Tabs/Request/New: NEW", other.Do("tap LOBBY/Menu/Friend"));
			Assert.Contains(Waiting + "/Name: " + Me, other.Do("tap LOBBY_FRIEND/Tabs/Request"));
			Assert.Contains("LOBBY_FRIEND/Request/WaitCount: ( 0 / 30 Person )", other.Do("tap " + Waiting + "/Refuse"));
			Do("tap LOBBY_FRIEND/Request/Refresh");
			Assert.Contains("Sought", Names(Recommended));
		}
	}

	// An accepted request makes both friends; hearts go both ways once a day, the
	// friend's as mail; the next login shows the friend's level as the friend's account has it now;
	// a deleted friend is gone, also after the next login.
	[Fact]
	public void FriendsSendHeartsOnceADayAndDelete()
	{
		using (var other = new PlayerProcess(Server, "Hearty"))
		{
			EnterLobby();
			foreach (string command in Asking(Me))
				other.Do(command);
			Do("wait 1");
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/Request");
			Assert.Equal("Hearty", Text(Waiting + "/Name"));
			Do("tap " + Waiting + "/Accept");
			Do("tap LOBBY_FRIEND/Tabs/Game");
			string row = FriendRow("Hearty");
			Assert.Contains("LOBBY_FRIEND/Game/Scroll/Grid/0000000000/Name: " + Me, other.Do("tap LOBBY_FRIEND/Tabs/Game"));

			Assert.Contains("LOBBY_FRIEND/Game/Scroll/Grid/0000000000/Heart/Time: 23:59", other.Do("tap LOBBY_FRIEND/Game/Scroll/Grid/0000000000/Heart"));
			Assert.Contains("LOBBY/Top/Heart/Label: 11", other.Do("tap LOBBY_FRIEND/Close"));
			int hearts = MonoSingleton<UserInfo>.Instance.CashInfo.iHeart;
			Do("tap " + row + "/Heart");
			Assert.Contains(MonoSingleton<UserInfo>.Instance.MailList.Values, p => p.iPostType == (byte)PostType.Post_Heart && p.sCharName == "Hearty" && p.iAmount == 1);
			Assert.Equal(hearts + 1, MonoSingleton<UserInfo>.Instance.CashInfo.iHeart);

			Server.Operator("level Hearty 6");
			Start();
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/Game");
			row = FriendRow("Hearty");
			Assert.Equal(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), 6), Text(row + "/Level"));
			Assert.Equal("23:59", Text(row + "/Heart/Time"));
			Assert.Contains("cannot touch", Player.Command("tap " + row + "/Heart"));

			Do("tap " + row + "/Delete");
			Do("tap " + row + "/DeleteConfirm/Ok");
			Assert.Null(Player.Find(row));
			Start();
			AssertLobby(Me);
			Assert.DoesNotContain(MonoSingleton<UserInfo>.Instance.FriendAll.Values, f => f.sName == "Hearty");
		}
	}

	[Fact]
	public void FacebookFriendsAreOfferedAndAnUnknownOneIsRefused()
	{
		string id = Environment.GetEnvironmentVariable("FB_STANDIN_USER_ID"), friends = Environment.GetEnvironmentVariable("FB_STANDIN_FRIENDS");
		Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", "fb" + Server.GamePort);
		Environment.SetEnvironmentVariable("FB_STANDIN_FRIENDS", "fbnobody:Quinn");
		try
		{
			Start(Path.Combine(Path.GetTempPath(), "social-fb-" + Guid.NewGuid().ToString("N")));
			string[] commands = PlayerProcess.NewPlayerCommands("F" + Server.GamePort, 1);
			commands[0] = "tap INTRO_LOGIN/LoginPage/BtnFacebook";
			foreach (string command in commands)
				Do(command);
			AssertLobby("F" + Server.GamePort);
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/SocialWait");
			string row = "LOBBY_FRIEND/SocialWait/Use/Recommend/Grid/UIWindow_RecSnS(Clone)";
			Assert.Equal("Quinn", Text(row + "/Name"));
			Do("tap " + row + "/Add");
			Assert.Equal(TextTranslation.GetText(T_ID.ERR_NOT_FOUND_FRIEND), Text("SYSTEMMESSAGEBOX/note"));
		}
		finally
		{
			FB.Logout();
			Environment.SetEnvironmentVariable("FB_STANDIN_USER_ID", id);
			Environment.SetEnvironmentVariable("FB_STANDIN_FRIENDS", friends);
		}
	}

	[Fact]
	public void SearchWithAShortOrUnknownNameSaysSo()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Friend");
		Do("tap LOBBY_FRIEND/Tabs/Request");
		Do("tap LOBBY_FRIEND/Request/SearchButton");
		Assert.Equal(string.Format(TextTranslation.GetText(T_ID.ERR_OVER_LENGTH_CHARACTERNAME), GameSetting.MIN_NAME_LEN, GameSetting.MAX_NAME_LEN), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		Do("type " + Search + " Nobody42");
		Do("tap LOBBY_FRIEND/Request/SearchButton");
		WaitFor("LOBBY_FRIEND/Request/NotFound");
	}
}
