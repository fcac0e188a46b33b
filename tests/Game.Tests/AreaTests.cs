using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MysticTower;
using Xunit;

// The map's second area (stages 21-40): locked once the first is cleared, opened with gems or with three friends'
// keys asked for and given through the mail, between players on one server; the happy-time event; and the rules the
// server keeps (the area's stages first, its price, its keys, once). Clearing the first area by playing takes long:
// the tests bring the account's clears forward with the server operator's "clear NAME STAGE" (an account edit seen
// at the next login) and play at most its last stage.
public class AreaTests : PlayerTests
{
	const string Help = "LOBBY_KEY_HELP", Mail = "LOBBY_MAIL/Pages/0/Grid";

	public AreaTests(GameServerProcess server) : base(server) { }

	static UserInfo User { get { return MonoSingleton<UserInfo>.Instance; } }

	// A new player whose clears the operator has brought forward to stage, logged in again to see them.
	void PlayerWithClears(string name, int stage)
	{
		NewPlayer(name);
		Server.Operator("clear " + name + " " + stage);
		Start();
		AssertLobby(name);
		Assert.Equal(stage, User.CharStageInfo.iClearStage);
	}

	// From the lobby after a login on the first area's end, which shows the hard map: the normal one.
	static void NormalMap()
	{
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/ModeButton");
		WaitFor("LOBBY_MAP/Normal/Keys/1");
	}

	// From the lobby: the map's key of the second area, then the gems button and its question.
	static void OpenWithGems()
	{
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/Normal/Keys/1");
		Do("tap " + Help + "/Gems");
		Assert.Equal(TextTranslation.GetText(T_ID.ASK_UNLOCK_BY_CASH), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Ok");
	}

	// The refusal the client shows, closed.
	static void AssertRefused(T_ID text)
	{
		Assert.Equal(TextTranslation.GetText(text), Text("SYSTEMMESSAGEBOX/note"));
		Do("tap SYSTEMMESSAGEBOX/Enter");
	}

	// The welcome mail's 30 gems, taken (50 + 30 covers the area's 60).
	static void TakeWelcomeGems()
	{
		Do("tap LOBBY/Menu/Mail");
		Do("tap LOBBY_MAIL/Tabs/3");
		Do("tap LOBBY_MAIL/Pages/3/Grid/MailItem(Clone)/Receive");
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Do("tap LOBBY_MAIL/Close");
	}

	// The screen path ending in end on the first line that has it (rows of one name are NAME#n).
	static string PathOf(string screen, string end)
	{
		Match m = Regex.Match(screen, @"\S+" + Regex.Escape(end));
		Assert.True(m.Success, "no " + end + " in\n" + screen);
		return m.Value;
	}

	// The next area by gems: the first area's last stage played opens no stage of the next, whose cloud stays; the area's price
	// in gems is refused while short and then opens it, with its first stage.
	[Fact]
	public void ClearingTheFirstAreaShowsTheNextLockedUntilGemsOpenIt()
	{
		PlayerWithClears("Opener", 19);
		// After stage 20 the mode tutorial and those of the levels it brings (other areas') would take over: marked as played.
		foreach (TUTORIAL_ID id in new[] { TUTORIAL_ID.MODE, TUTORIAL_ID.TOWER, TUTORIAL_ID.BATTLE, TUTORIAL_ID.DECK })
			Utility.SetBit((int)id, ref User.TutorialBit, true);
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/Normal/Stages/20/icon_20");
		Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		Do("tap BATTLE_MAIN/Controls/AutoBattle");
		Do("tap BATTLE_MAIN/Controls/Speed");
		for (int i = 0; i < 180 && Player.Find("BATTLE_RESULT/Info/Next") == null; i++)
			Do("wait 0.5");
		Assert.Equal("Victory", Text("BATTLE_RESULT/Info"));
		Do("tap BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");

		Do("tap LOBBY/Menu/Adventure");
		Assert.Equal("1-20", Text("LOBBY_MAP/Normal/Stages/20/icon_20"));
		Assert.Null(Player.Find("LOBBY_MAP/Normal/Stages/21/icon_21"));
		Assert.Equal("Locked", Text("LOBBY_MAP/Normal/Map/1/_LockCloud/Lock"));
		// The cloud itself asks for the hard stages first, as the client has it; the key beside it opens the dialog.
		Do("tap LOBBY_MAP/Normal/Map/1/_LockCloud");
		Assert.Equal(string.Format(TextTranslation.GetText(T_ID.MSG_HARD_STAGE_AFTER_GO), "1-20"), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		Do("tap LOBBY_MAP/Normal/Keys/1");
		Do("tap " + Help + "/Gems");
		Do("tap MESSAGEBOX/Ok");
		AssertRefused(T_ID.ERR_SHORT_OF_CASH);
		Assert.Equal("50", Text("LOBBY_MAP/Top/Topaz/Label"));
		Do("tap " + Help + "/Close");
		Do("tap LOBBY_MAP/Close");

		TakeWelcomeGems();
		OpenWithGems();
		Assert.Equal("20", Text("LOBBY_MAP/Top/Topaz/Label"));
		Assert.Equal("2-1", Text("LOBBY_MAP/Normal/Stages/21/icon_21"));
		Assert.Null(Player.Find("LOBBY_MAP/Normal/Map/1/_LockCloud"));
		Do("tap LOBBY_MAP/Normal/Stages/21/icon_21");
		Assert.Equal("Stone Bridge 1", Text("LOBBY_BATTLEROOM_MONSTER_INFO/StageName"));
		// What the server recorded.
		Start();
		AssertLobby("Opener");
		Assert.Equal((byte)eMapKeyOpenType.Cash, User.SareaOpen[1].iOpenType);
		Assert.Equal(20, User.CashInfo.iCash);
	}

	// The next area by keys: the player asks three friends for a key (once a day each); each finds the request in the
	// mail and gives the key, which reaches the asker's mail (and the lobby tells of it); taken, the keys fill the
	// dialog's three slots and open the area.
	[Fact]
	public void ThreeFriendsKeysAskedAndGivenByMailOpenTheArea()
	{
		string[] names = { "Bram", "Cora", "Dag" };
		PlayerProcess[] friends = Task.WhenAll(names.Select(n => Task.Run(() => new PlayerProcess(Server, n)))).Result;
		try
		{
			PlayerWithClears("Keeper", 20);
			Parallel.ForEach(friends, f =>
			{
				foreach (string command in new[] { "tap LOBBY/Menu/Friend", "tap LOBBY_FRIEND/Tabs/Request", "type LOBBY_FRIEND/Request/Search Keeper",
					"tap LOBBY_FRIEND/Request/SearchButton", "tap LOBBY_FRIEND/Request/Recommend/Grid/0000000000/Add", "tap LOBBY_FRIEND/Close" })
					f.Do(command);
			});
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/Request");
			foreach (string name in names)
				Do("tap LOBBY_FRIEND/Request/Wait/Grid/UIWindow_WaitRecommend(Clone)/Accept");
			Do("tap LOBBY_FRIEND/Close");

			NormalMap();
			Do("tap LOBBY_MAP/Normal/Keys/1");
			Assert.Null(Player.Find(Help + "/Unlock"));
			Do("tap " + Help + "/Ask");
			// A row waits a day after its request: its button counts down.
			for (int i = 0; i < names.Length; i++)
				Do("tap LOBBY_KEY_HELP_SEND/Scroll/Grid/00:00/Send");
			Assert.Equal("23:59", Text("LOBBY_KEY_HELP_SEND/Scroll/Grid/23:59/Send/Label"));
			Assert.Null(Player.Find("LOBBY_KEY_HELP_SEND/Scroll/Grid/00:00"));
			// Asked again within the day, the server refuses.
			Do("tap LOBBY_KEY_HELP_SEND/Scroll/Grid/23:59/Send BtnTouch_Send");
			Assert.Equal("[Failed] OnNotifyKeyPostSend - 3", Text("MESSAGEBOX/note"));
			Do("tap MESSAGEBOX/Enter");
			Do("tap LOBBY_KEY_HELP_SEND/Close");
			Do("tap " + Help + "/Close");
			Do("tap LOBBY_MAP/Close");

			Parallel.ForEach(friends, f =>
			{
				string screen = f.Do("tap LOBBY/Menu/Mail");
				string row = PathOf(screen, "/SendKey").Replace("/SendKey", "");
				Assert.Contains(row + "/Name: Keeper", screen);
				Assert.Contains(row + "/Text: " + TextTranslation.GetText(T_ID.MSG_REQ_KEY), screen);
				Assert.DoesNotContain("/SendKey", f.Do("tap " + row + "/SendKey"));
			});

			// Past the lobby's own tutorials and notices (other areas' jobs, set here), closing a panel tells of the keys.
			User.TutorialBit = -1L;
			MonoSingleton<TempStorage>.Instance.UserLevel = User.CharInfo.iLevel;
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE);
			Do("tap LOBBY/Menu/Mail");
			Do("tap LOBBY_MAIL/Close");
			WaitFor("LOBBY_KEY_NEWS");
			Do("tap LOBBY_KEY_NEWS/Ok");

			for (int i = 0; i < names.Length; i++)
			{
				Do("tap LOBBY/Menu/Mail");
				string row = PathOf(Player.Screen(), "/Text: " + TextTranslation.GetText(T_ID.MSG_GIFT_KEY)).Split(new[] { "/Text: " }, 2, System.StringSplitOptions.None)[0];
				Do("tap " + row + "/Receive");
				// The key taken opens the map's key dialog with the friend in the next slot.
				Assert.Contains(Text(Help + "/Keys/" + (i + 1) + "/Name"), names);
				if (i < names.Length - 1)
				{
					Do("tap " + Help + "/Close");
					Do("tap LOBBY_MAP/Close");
				}
			}
			Do("tap " + Help + "/Unlock");
			WaitFor("LOBBY_MAP/Normal/Stages/21/icon_21");
			Assert.Equal((byte)eMapKeyOpenType.Friend, User.SareaOpen[1].iOpenType);
			Assert.Equal(50, User.CashInfo.iCash);
		}
		finally
		{
			foreach (PlayerProcess f in friends)
				f.Dispose();
		}
	}

	// The server's event, every day all day, lights the map's happy-time sign, whose panel lists it as running.
	[Fact]
	public void HappyTimePanelShowsTheServersEventRunning()
	{
		EnterLobby();
		SEVENT_BUFF ev = Assert.Single(User.BuffEventList);
		Assert.Equal(20, ev.iEvnetRate);
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/HappyTime");
		Assert.Equal(UtilityColor.DefaultOrange + "00:00 ~ 24:00  +20%\n", WaitFor("LOBBY_HAPPYTIME/Events").GetComponent<UILabel>().text);
		Do("tap LOBBY_HAPPYTIME/Close");
		Assert.Null(Player.Find("LOBBY_HAPPYTIME"));
	}

	// The area opens once the stages before it are cleared, with all the keys it asks for, once; its stages are played
	// only when it is open.
	[Fact]
	public void AreaOpensAfterItsStagesWithItsKeysOnceAndOnlyThenItsStagesArePlayed()
	{
		EnterLobby();
		OpenWithGems();
		AssertRefused(T_ID.ERR_THEMA_INFO);
		string me = User.CharInfo.sName;
		Server.Operator("clear " + me + " 20");
		Start();
		AssertLobby(me);

		// Stage 21 in a room left open on stage 20: the area is shut.
		NormalMap();
		Do("tap LOBBY_MAP/Normal/Stages/20/icon_20");
		Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
		WaitFor("LOBBY_BATTLEROOM_INFO").GetComponent<UILobby_BattleRoom_Info>().SetNormalRoomInfo(21);
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		AssertRefused(T_ID.ERR_CAN_NOT_PLAY_STAGE);
		Do("tap LOBBY_BATTLEROOM_INFO/Close");

		// The keys' button shows with three keys only; sent with none, the server refuses.
		Do("tap LOBBY_MAP/Normal/Keys/1");
		Do("tap " + Help + " BtnTouch_UnLock");
		AssertRefused(T_ID.ERR_SHORT_OF_KEY);
		Do("tap " + Help + "/Close");
		Do("tap LOBBY_MAP/Close");

		TakeWelcomeGems();
		OpenWithGems();
		WaitFor("LOBBY_MAP/Normal/Stages/21/icon_21");
		// Open already: the dialog shows it so, and the gems are not asked again.
		Do("tap LOBBY_MAP/Normal/Keys/1");
		Assert.Null(Player.Find(Help + "/Gems"));
		Do("tap " + Help + " BtnTouch_NowOpen");
		Do("tap MESSAGEBOX/Ok");
		AssertRefused(T_ID.ERR_ALREADY_OPEN_THEMA);
		Assert.Equal(20, User.CashInfo.iCash);
		Do("tap " + Help + "/Close");

		Do("tap LOBBY_MAP/Normal/Stages/21/icon_21");
		Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		Assert.Equal("Stone Bridge 1", Text("BATTLE_MAIN/Anchor - Top/Stage"));
	}
}
