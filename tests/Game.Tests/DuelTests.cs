using System.Linq;
using MysticTower;
using Xunit;

// Duels, the season reward, the infinite tower and the friend battle, with a second player program on the same server: the
// ranking of all players, a duel and a spar played out by the game's battle code to their result, a tower floor to its reward,
// and the rules they rest on (the duel's level, points and grades, the reward once a season, the floor open and the reward caps).
// Players here are past the lobby's own tutorials (and the tower's and the duel's, met at levels 3 and 6) and have seen today's
// attendance and offers, so a battle's end leads back where it started.
public class DuelTests : PlayerTests
{
	const string PVP = "LOBBY_BATTLE_PVP", Room = "LOBBY_BATTLEROOM_INFO", Tower = "LOBBY_BATTLE_INFINITE_TOWER", Result = "BATTLE_PVP_RESULT_SYSTEM";

	public DuelTests(GameServerProcess server) : base(server) { }

	static UserInfo User { get { return MonoSingleton<UserInfo>.Instance; } }

	static string Note(string box) { return Text(box + "/note"); }

	// A new player past the tutorials: their bits set as finishing them would, on the server too, and the game started again.
	protected void NewPastTutorials(string name, int level = 1)
	{
		NewPlayer(name);
		if (level > 1)
			Server.Operator("level " + name + " " + level);
		foreach (TUTORIAL_ID id in new[] { TUTORIAL_ID.ITEM_SKILL, TUTORIAL_ID.MERCENARY, TUTORIAL_ID.SHOP, TUTORIAL_ID.ADVENTURE, TUTORIAL_ID.SUMMON, TUTORIAL_ID.TOWER, TUTORIAL_ID.BATTLE })
			Utility.SetBit((int)id, ref User.TutorialBit, true);
		NetBase_Request.Send(R_ID.RequestTutorialBit);
		Do("wait 1");
		Start();
		AssertLobby(name);
		MonoSingleton<TempStorage>.Instance.IsAttend = true;
		MonoSingleton<TempStorage>.Instance.IsOpenMonthlyPackage = true;
		if (Player.Find("ATTEND/Close") != null)
			Do("tap ATTEND/Close");
	}

	// The names on the rows of a ranking grid.
	static string[] Names(string grid)
	{
		return WaitFor(grid).GetComponentsInChildren<UILabel>().Where(l => l.name == "Name").Select(l => l.text).ToArray();
	}

	static void OpenDuelRoom()
	{
		Do("tap LOBBY/Menu/Battle");
		Do("tap LOBBY_BATTLE_ENTER/Duel");
		Do("tap " + PVP + "/Ready");
	}

	// Double speed on (it stays as the last battle left it), then frames run until PATH shows.
	static void RunUntil(string path)
	{
		if (!WaitFor("BATTLE_MAIN/Controls/Speed").GetComponent<UIToggle>().value)
			Do("tap BATTLE_MAIN/Controls/Speed");
		for (int i = 0; i < 180 && Player.Find(path) == null; i++)
			Do("wait 0.5");
		WaitFor(path);
	}

	// A duel or spar from its start to its result: once every unit has come on (with its HP full), the losing side's units are
	// left at 1 HP, so the battle code ends it in a few turns.
	static void Fight(bool win)
	{
		WaitFor("BATTLE_PVP_MAIN");
		for (int i = 0; i < 60 && MonoSingleton<BattleManager>.Instance.UnitList.Any(u => u.UIPlayData == null); i++)
			Do("wait 0.5");
		foreach (UnitState unit in MonoSingleton<BattleManager>.Instance.UnitList)
			if (unit.IsAllience != win)
				unit.HP = 1;
		RunUntil(Result + "/OK");
	}

	// The ranking lists every player with the points and grade each has; a player below the duel's level is stopped by the
	// client, and by the server when the client is wrong about the level.
	[Fact]
	public void BattleShowsTheRankingOfAllPlayersAndTheDuelWaitsForItsLevel()
	{
		using (new PlayerProcess(Server, "Ranked"))
		{
			NewPlayer("Ranker");
			Do("tap LOBBY/Menu/Battle");
			Do("tap LOBBY_BATTLE_ENTER/Duel");
			Assert.Equal(TextTranslation.GetText(T_ID.MSG_PVP_BATCH), Text("LOBBY_BATTLE_PVP_BATCH/Text"));
			Do("tap LOBBY_BATTLE_PVP_BATCH/Close");
			Assert.Contains("Ranker", Names(PVP + "/Total/Scroll/Grid"));
			Assert.Contains("Ranked", Names(PVP + "/Total/Scroll/Grid"));
			Assert.Equal("0 pts", Text(PVP + "/My/Score"));
			Assert.Equal("Rookie", Text(PVP + "/My/Grade"));
			Do("tap " + PVP + "/RewardList");
			Assert.Equal("1st", Text("LOBBY_BATTLE_PVP_REWARDLIST/Rewards/1/Rank"));
			Assert.Equal("Reward: 300 gems", Text("LOBBY_BATTLE_PVP_REWARDLIST/Rewards/1/Reward"));
			Do("tap LOBBY_BATTLE_PVP_REWARDLIST/Close");

			Do("tap " + PVP + "/Ready");
			Assert.Equal(TextTranslation.GetText(T_ID.WORD_PVP_ZONE), Text(Room + "/Floor"));
			Do("tap " + Room + "/Start/PvP");
			Assert.Equal(TextTranslation.GetText(T_ID.MSG_CANT_ENTER_LEVEL_LIMIT), Note("MESSAGEBOX"));
			Do("tap MESSAGEBOX/Enter");
			User.CharInfo.iLevel = 6;
			Do("tap " + Room + "/Start/PvP");
			Assert.Equal(TextTranslation.GetText(T_ID.ERR_DUEL_STAGE_01), Note("SYSTEMMESSAGEBOX"));
			Assert.Equal(GameSetting.MAX_DUELPOTION_COUNT, User.CashInfo.sPotion.iDuelPotion);
		}
	}

	// This player reaches the duel's level by playing three stages (20 + 24 + 28 experience); the rival gets there through
	// the server's state (the operator). The duel takes a duel potion, and its win moves points, wins and grade.
	[Fact]
	public void DuelReachedByPlayingIsWonForPointsAndAWin()
	{
		using (new PlayerProcess(Server, "Foe"))
		{
			Server.Operator("level Foe 6");
			NewPastTutorials("Duelist");
			for (int stage = 1; stage <= 3; stage++)
			{
				Do("tap LOBBY/Menu/Adventure");
				Do("tap LOBBY_MAP/Normal/Stages/" + stage + "/icon_" + stage);
				Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
				Do("tap " + Room + "/Start/Normal");
				Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
				if (!WaitFor("BATTLE_MAIN/Controls/AutoBattle").GetComponent<UIToggle>().value)
					Do("tap BATTLE_MAIN/Controls/AutoBattle");
				RunUntil("BATTLE_RESULT/Info/Next");
				Do("tap BATTLE_RESULT/Info/Next");
				Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");
			}
			Assert.Equal("Lv.6", Text("LOBBY/Top/Level"));

			OpenDuelRoom();
			Do("tap " + Room + "/Start/PvP");
			Assert.Equal("Foe", Text("BATTLE_PVP_LOADING/Rival/Name"));
			Fight(true);
			Assert.Equal("+20", Text(Result + "/Point/Change"));
			Do("tap " + Result + "/OK");
			// The lobby's own popups come before the duel panel: missions completed, the level reached.
			foreach (string popup in new[] { "LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM", "LOBBY_MERCENARY_LVUP" })
				if (Player.Find(popup + "/Close") != null)
					Do("tap " + popup + "/Close");
			Assert.Equal("1", Text(PVP + "/My/Wins"));
			Assert.Equal("100%", Text(PVP + "/My/WinPercent"));
			Assert.Equal("20 pts", Text(PVP + "/My/Score"));
			Assert.Equal("Bronze", Text(PVP + "/My/Grade"));
			Assert.Equal(GameSetting.MAX_DUELPOTION_COUNT - 1, User.CashInfo.sPotion.iDuelPotion);

			// What the server recorded: the ranking after the next login puts the winner above the rival.
			Start();
			Do("tap LOBBY/Menu/Battle");
			Do("tap LOBBY_BATTLE_ENTER/Duel");
			string[] names = Names(PVP + "/Total/Scroll/Grid");
			Assert.True(System.Array.IndexOf(names, "Duelist") < System.Array.IndexOf(names, "Foe"));
			Assert.Equal("1", Text(PVP + "/My/Wins"));
		}
	}

	// A win gains 20 points (Bronze from 20), a loss costs 10 (back to Rookie below 20); neither gives experience.
	[Fact]
	public void WinAndLossMovePointsAndGrade()
	{
		using (new PlayerProcess(Server, "Target"))
		{
			Server.Operator("level Target 6");
			NewPastTutorials("Pointer", 6);
			OpenDuelRoom();
			Do("tap " + Room + "/Start/PvP");
			Fight(true);
			Assert.Equal("Bronze", Text(Result + "/Point/Grade"));
			Do("tap " + Result + "/OK");
			Do("tap " + PVP + "/Ready");
			Do("tap " + Room + "/Start/PvP");
			Fight(false);
			Assert.True(Player.Find(Result + "/Lose") != null);
			Assert.Equal("-10", Text(Result + "/Point/Change"));
			Assert.Equal("10 pts", Text(Result + "/Point/Total"));
			Assert.Equal("Rookie", Text(Result + "/Point/Grade"));
			Assert.Equal(new[] { 1, 1 }, new[] { User.CharDuelInfo.iWin, User.CharDuelInfo.iLose });
			Assert.Equal(70, User.CharInfo.iExp);
		}
	}

	// The reward of a season is due once its end has passed, to a player who duelled in it: gems by rank, in the mail; the
	// best points of a season (one win: no player of this server wins more in one) rank first. A player who did not duel, and
	// the same player asking again, are refused.
	[Fact]
	public void SeasonRewardIsTakenOnceByAPlayerWhoDuelled()
	{
		using (var idle = new PlayerProcess(Server, "Idle"))
		{
			Server.Operator("level Idle 6");
			NewPastTutorials("Claimer", 6);
			OpenDuelRoom();
			Do("tap " + Room + "/Start/PvP");
			Fight(true);
			Do("tap " + Result + "/OK");
			Do("tap " + PVP + "/SeasonReward");
			Assert.Equal(TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_01), Note("SYSTEMMESSAGEBOX"));
			Do("tap SYSTEMMESSAGEBOX/Enter");

			Server.Operator("season");
			Do("tap " + PVP + "/SeasonReward");
			Assert.Equal(string.Format(TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_00), 300), Note("SYSTEMMESSAGEBOX"));
			Do("tap SYSTEMMESSAGEBOX/Enter");
			Assert.Contains(User.MailList.Values, p => p.iPostType == (byte)PostType.Post_Cash && p.iRewardType == 2 && p.iAmount == 300);
			Do("tap " + PVP + "/SeasonReward");
			Assert.Equal(TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_02), Note("SYSTEMMESSAGEBOX"));

			idle.Do("tap LOBBY/Menu/Battle");
			idle.Do("tap LOBBY_BATTLE_ENTER/Duel");
			Assert.Contains("SYSTEMMESSAGEBOX/note: " + TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_01), idle.Do("tap " + PVP + "/SeasonReward"));
		}
	}

	// The next floor of the tower is played for a scroll, its waves by the battle code, to its reward; back at the tower the
	// floor after it is the one open, also after the next login.
	[Fact]
	public void TowerFloorIsPlayedToItsRewardAndTheNextFloorOpens()
	{
		NewPastTutorials("Climber");
		string floor = TextTranslation.GetText(299);
		Do("tap LOBBY/Menu/Battle");
		Do("tap LOBBY_BATTLE_ENTER/Tower");
		Assert.Equal(string.Format(floor, 1), Text(Tower + "/Floor"));
		Assert.Equal("x500", Text(Tower + "/Reward/Amount"));
		Assert.Equal("2", Text(Tower + "/Monsters/Normal/Count"));
		Do("tap " + Tower + "/Enter");
		Do("tap " + Room + "/Start/Tower");
		Assert.Equal(TextTranslation.GetText(451) + "-1", Text("BATTLE_MAIN/Anchor - Top/Stage"));
		if (!WaitFor("BATTLE_MAIN/Controls/AutoBattle").GetComponent<UIToggle>().value)
			Do("tap BATTLE_MAIN/Controls/AutoBattle");
		RunUntil("BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/Info/Next");
		Assert.Equal("500", Text("BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Etc/Value"));
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Tower/Tower");
		Assert.Equal(string.Format(floor, 2), Text(Tower + "/Floor"));
		Assert.Equal(GameSetting.MAX_SCROLL_COUNT - 1, User.CashInfo.sPotion.iTowerPotion);
		Do("tap " + Tower + "/Floors/Grid/1");
		WaitFor(Tower + "/Complete");

		Start();
		AssertLobby("Climber");
		Assert.Equal(1, User.CharStageInfo.iTowerClearStage);
		Assert.Equal(1500, User.CashInfo.iGold);
	}

	// With floor 5 cleared (the operator's edit, seen at the next login) the tower opens on floor 6 with its reward, and it is entered.
	// Its four phases take five rooms of four, so one room is picked twice and its bundle is loaded once.
	[Fact]
	public void TowerFloorSixIsEnteredAfterFloorFive()
	{
		NewPlayer("Higher");
		Server.Operator("tower Higher 5");
		Start();
		AssertLobby("Higher");
		Do("tap LOBBY/Menu/Battle");
		Do("tap LOBBY_BATTLE_ENTER/Tower");
		Assert.Equal(string.Format(TextTranslation.GetText(299), 6), Text(Tower + "/Floor"));
		Assert.Equal("x600", Text(Tower + "/Reward/Amount"));
		Do("tap " + Tower + "/Enter");
		Do("tap " + Room + "/Start/Tower");
		Assert.Equal(TextTranslation.GetText(451) + "-6", Text("BATTLE_MAIN/Anchor - Top/Stage"));
		Assert.Equal(GameSetting.MAX_SCROLL_COUNT - 1, User.CashInfo.sPotion.iTowerPotion);
	}

	// The client holds back a floor whose reward would pass the hearts' limit and a climb without a scroll; the server refuses
	// a floor above the next one.
	[Fact]
	public void TowerRefusesAFullRewardAFloorNotOpenAndNoScroll()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Battle");
		Do("tap LOBBY_BATTLE_ENTER/Tower");
		Do("tap " + Tower + "/Enter");
		UILobby_BattleRoom_Info room = WaitFor(Room).GetComponent<UILobby_BattleRoom_Info>();
		// Floor 4 pays 5 hearts.
		MonoSingleton<TempStorage>.Instance.TowerStageNum = 4;
		room.SetTowerInfo();
		short hearts = User.CashInfo.iHeart;
		User.CashInfo.iHeart = (short)(GameSetting.MAX_HEART - 4);
		Do("tap " + Room + "/Start/Tower");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_TOWER_HEART_MAX), Note("SYSTEMMESSAGEBOX"));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		User.CashInfo.iHeart = hearts;
		Do("tap " + Room + "/Start/Tower");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_CAN_NOT_PLAY_STAGE), Note("SYSTEMMESSAGEBOX"));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Assert.Equal(GameSetting.MAX_SCROLL_COUNT, User.CashInfo.sPotion.iTowerPotion);
		User.CashInfo.sPotion.iTowerPotion = 0;
		Do("tap " + Room + "/Start/Tower");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_TOWER_NO_HAVE_SCROLL), Note("SYSTEMMESSAGEBOX"));
	}

	// A friend's row opens the battle room for a spar against the friend's team, played to its result for no points, back
	// to the friend list.
	[Fact]
	public void SparAgainstAFriendIsPlayedForNoPoints()
	{
		using (var buddy = new PlayerProcess(Server, "Buddy"))
		{
			NewPastTutorials("Sparrer");
			foreach (string command in new[] { "tap LOBBY/Menu/Friend", "tap LOBBY_FRIEND/Tabs/Request", "type LOBBY_FRIEND/Request/Search Sparrer",
				"tap LOBBY_FRIEND/Request/SearchButton", "tap LOBBY_FRIEND/Request/Recommend/Grid/0000000000/Add" })
				buddy.Do(command);
			Do("tap LOBBY/Menu/Friend");
			Do("tap LOBBY_FRIEND/Tabs/Request");
			Do("tap LOBBY_FRIEND/Request/Wait/Grid/UIWindow_WaitRecommend(Clone)/Accept");
			Do("tap LOBBY_FRIEND/Tabs/Game");
			Do("tap LOBBY_FRIEND/Game/Scroll/Grid/0000000000/Spar");
			Assert.Equal(TextTranslation.GetText(T_ID.WORD_FRIEND_BATTLE_TTILE), Text(Room + "/Floor"));
			Do("tap " + Room + "/Start/Friend");
			Assert.Equal("Buddy", Text("BATTLE_PVP_LOADING/Rival/Name"));
			Fight(true);
			WaitFor(Result + "/Win");
			Assert.Null(Player.Find(Result + "/Point"));
			Do("tap " + Result + "/OK");
			Assert.Equal("Buddy", Text("LOBBY_FRIEND/Game/Scroll/Grid/0000000000/Name"));
			Assert.Equal(0, User.CharDuelInfo.iWin);
			Assert.Equal(GameSetting.MAX_DUELPOTION_COUNT, User.CashInfo.sPotion.iDuelPotion);
		}
	}
}

// A server of its own, where no other player has reached the duel's level.
public class DuelAloneTests : PlayerTests
{
	public DuelAloneTests(GameServerProcess server) : base(server) { }

	[Fact]
	public void DuelWithoutARivalIsRefused()
	{
		using (new PlayerProcess(Server, "Newbie"))
		{
			EnterLobby();
			Server.Operator("level P" + Server.GamePort + " 6");
			Start();
			Do("tap LOBBY/Menu/Battle");
			Do("tap LOBBY_BATTLE_ENTER/Duel");
			Do("tap LOBBY_BATTLE_PVP/Ready");
			Do("tap LOBBY_BATTLEROOM_INFO/Start/PvP");
			Assert.Equal(TextTranslation.GetText(T_ID.ERR_DUEL_STAGE_04), Text("SYSTEMMESSAGEBOX/note"));
			Assert.Equal(GameSetting.MAX_DUELPOTION_COUNT, MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion);
		}
	}
}
