using UnityEngine;
using Xunit;

// Adventure as a new player meets it: the map and a stage's room, buffs, the stage battle played out by
// the game's own battle code up to its result, the helper, the secret room, giving up and retrying, and
// the rules the server and the battle apply (phases, experience, gold and rewards, defeat, refusals).
// A new player's first battle waits for the adventure tutorial's five notes; the helper mercenary every
// new account is offered opens the helper panel at each start.
public class AdventureTests : PlayerTests
{
	public AdventureTests(GameServerProcess server) : base(server) { }

	static UserInfo User { get { return MonoSingleton<UserInfo>.Instance; } }

	// From the lobby to the room of normal stage n.
	static void OpenRoom(int stage)
	{
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/Normal/Stages/" + stage + "/icon_" + stage);
		Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
	}

	// Start in the room, then in the helper panel (its first row, the helper mercenary, chosen).
	static void StartStage(bool firstBattle)
	{
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		EnterBattle(firstBattle);
	}

	static void EnterBattle(bool firstBattle)
	{
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		WaitFor("BATTLE_MAIN");
		for (int i = 0; firstBattle && i < 5; i++)
			Do("tap TUTORIAL_FORCE/BlackBG");
		// The battle has begun once its clock runs.
		UILabel clock = WaitFor("BATTLE_MAIN/Anchor - Top/Time").GetComponent<UILabel>();
		for (int i = 0; i < 30 && clock.text.Length == 0; i++)
			Do("wait 0.5");
	}

	// Auto battle and double speed on, then the battle runs by itself until PATH shows.
	static void RunUntil(string path)
	{
		Do("tap BATTLE_MAIN/Controls/AutoBattle");
		Do("tap BATTLE_MAIN/Controls/Speed");
		for (int i = 0; i < 180 && Player.Find(path) == null; i++)
			Do("wait 0.5");
		WaitFor(path);
	}

	// The first stage played to its victory.
	static void ClearFirstStage()
	{
		OpenRoom(1);
		StartStage(true);
		RunUntil("BATTLE_RESULT/Info/Next");
		Assert.Equal("Victory", Text("BATTLE_RESULT/Info"));
	}

	[Fact]
	public void MapShowsAStagesMonstersAndOpensItsRoom()
	{
		NewPlayer("Mapper");
		Do("tap LOBBY/Menu/Adventure");
		Assert.Equal("1-1", Text("LOBBY_MAP/Normal/Stages/1/icon_1"));
		Assert.Null(Player.Find("LOBBY_MAP/Normal/Stages/2/icon_2"));
		Assert.Null(Player.Find("LOBBY_MAP/SecretRoom"));
		// Hard mode waits for the first area's twenty stages.
		Do("tap LOBBY_MAP/ModeButton");
		Assert.Equal(TextTranslation.GetText(T_ID.NOTE_BATTLE_MAP_HEADMODE), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");

		Do("tap LOBBY_MAP/Normal/Stages/1/icon_1");
		Assert.Equal("Green Road 1", Text("LOBBY_BATTLEROOM_MONSTER_INFO/StageName"));
		Assert.Equal("Slime", Text("LOBBY_BATTLEROOM_MONSTER_INFO/Monsters/1"));
		Assert.Null(Player.Find("LOBBY_BATTLEROOM_MONSTER_INFO/Monsters/2"));
		Do("tap LOBBY_BATTLEROOM_MONSTER_INFO/Enter");
		Assert.Equal("Floor 1-1 (Easy)", Text("LOBBY_BATTLEROOM_INFO/Floor"));
		Assert.Equal("Aldric", Text("LOBBY_BATTLEROOM_INFO/Team/1/MercInfo(Clone)/_uiLabelName"));
	}

	[Fact]
	public void BuffsAreBoughtAndPaidForWhenTheStageStarts()
	{
		NewPlayer("Buyer");
		OpenRoom(1);
		// The random box (400 gold) is paid at once and reveals a shop buff at twice its value.
		Do("tap LOBBY_BATTLEROOM_INFO/Random");
		Do("tap MESSAGEBOX/Enter");
		Do("wait 2");
		Assert.Equal("600", Text("LOBBY_BATTLEROOM_INFO/Top/Normal/Gold/Label"));
		Assert.Contains("[Luxury]", Text("LOBBY_BATTLEROOM_INFO/Description"));
		// The attack buff (300) fits the gold left; the health buff (800) on top of it does not.
		Do("tap LOBBY_BATTLEROOM_INFO/Buffs/1");
		Do("tap LOBBY_BATTLEROOM_INFO/Buffs/3");
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD_BUY_BATTLE_ITEM), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		Assert.StartsWith("Attack +10", Text("LOBBY_BATTLEROOM_INFO/Description"));

		StartStage(true);
		Assert.Equal(300, User.CashInfo.iGold);
		// The room hands the battle the bought shop buff.
		Assert.Equal(1111, Assert.Single(User.BuffInfos).iIndex);
		Assert.Equal(6, User.CashInfo.sPotion.iGamePotion);
	}

	[Fact]
	public void StageIsPlayedToVictoryPaysItsPhasesAndOpensTheNextStage()
	{
		NewPlayer("Victor");
		ClearFirstStage();
		// Two waves (one slime, then two, of level 1: 10 gold a level, +20% in the happy time running all day) at 10
		// experience a phase.
		Assert.Equal("20", Text("BATTLE_RESULT/Info/Exp"));
		Assert.Equal("36", Text("BATTLE_RESULT/Info/Gold"));
		Do("tap BATTLE_RESULT/Info/Next");
		Assert.Equal("50", Text("BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Etc/Value"));
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");
		Assert.Equal("1,086", Text("LOBBY/Top/Gold/Label"));

		// What the server recorded: the clear, the experience, the gold and the potion spent.
		Start();
		AssertLobby("Victor");
		Assert.Equal("1,086", Text("LOBBY/Top/Gold/Label"));
		Assert.Equal(20, User.CharInfo.iExp);
		Assert.Equal(1, User.CharStageInfo.iClearStage);
		Assert.Equal(6, User.CashInfo.sPotion.iGamePotion);
		// The server counted the clear for the day's stage quest and completed the first-stage achievement.
		Assert.Equal(1, MonoSingleton<MissionManager>.Instance.GetCategory(1)[(int)eMissionType.MISSION_DAILY_STAGE].iCount);
		Assert.True(MonoSingleton<MissionManager>.Instance.GetCategory(4)[(int)eMissionType.MISSION_TYPE_STAGE_N].bComplete);
		// Its reward taken, the achievement's next step starts from the stage reached.
		Do("tap LOBBY/Menu/Mission");
		Do("tap LOBBY_ACHIEVEMENT/Pages/0/Grid/405/Complete");
		Assert.Equal("1 / 5", Text("LOBBY_ACHIEVEMENT/Pages/0/Grid/405/Progress/Label"));
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Do("tap LOBBY_ACHIEVEMENT/Close");
		// The spent potion's refill counts down.
		Assert.Matches(@"^\d+:\d\d$", Text("LOBBY/Top/Life/LabelTime"));
		Do("tap LOBBY/Menu/Adventure");
		Assert.Equal("1-2", Text("LOBBY_MAP/Normal/Stages/2/icon_2"));
	}

	// The starting Lv.29 Aldric (position 4) put in the deck keeps its level through the first stage and reaches level 30
	// there, which completes its book entry; the next start shows what the server kept.
	[Fact]
	public void MercenaryKeepsItsLevelAndReachesThirtyInBattle()
	{
		NewPlayer("Veteran");
		Do("tap LOBBY/Menu/Mercenary");
		foreach (Transform t in WaitFor("LOBBY_MERCENARY_INFO/List/Grid").transform)
			if (t.GetComponent<UIPortrait_MercenaryInfo>().MercPosX == 4)
				Do("tap LOBBY_MERCENARY_INFO/List/Grid/" + t.name);
		Do("tap LOBBY_MERCENARY_DETAIL_INFO/TeamIn");
		Do("tap LOBBY_MERCENARY_INFO/Select/1");
		Do("tap LOBBY_MERCENARY_INFO/Back");
		ClearFirstStage();
		Start();
		AssertLobby("Veteran");
		Assert.Equal("Lv.30 Aldric", Text("LOBBY_CHARACTER_NAME/0/LobbyName(Clone)/_uiLabelCharacterName"));
		Do("tap LOBBY/Menu/Book");
		Do("tap LOBBY_MERCENARY_BOOK/List0/1");
		WaitFor("LOBBY_MERCENARY_BOOK_DETAIL_SYSTEM/Medal");
	}

	// The lobby's potion clock runs from the game's start; at zero a potion comes back without a restart.
	[Fact]
	public void LobbyPotionClockCountsDownAndAPotionComesBack()
	{
		EnterLobby();
		// One potion short, its refill three seconds away; the label shows the clock once a second.
		User.CashInfo.sPotion.iGamePotion = 6;
		User.CashInfo.sPotion.iNextGamePotion = 3;
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 20 && User.CashInfo.sPotion.iGamePotion < 7; i++)
		{
			seen.Add(Text("LOBBY/Top/Life/LabelTime"));
			Do("wait 0.25");
		}
		Assert.Contains(seen, t => t == "0:02" || t == "0:01");
		Assert.Equal(7, User.CashInfo.sPotion.iGamePotion);
	}

	[Fact]
	public void SummonedHelperJoinsTheBattle()
	{
		NewPlayer("Caller");
		OpenRoom(1);
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Assert.Equal("Torvald", Text("LOBBY_BATTLEROOM_FRIEND/Helpers/2/_uiLabelName"));
		EnterBattle(true);

		// Paused, the battle stands still; a skill tapped meanwhile waits for its unit's next turn.
		Do("tap BATTLE_MAIN/Anchor - TopRight/Stop");
		Assert.Equal(0f, Time.timeScale);
		Do("tap BATTLE_MAIN/Skills/Merc/1/SkillIcon(Clone)");
		Assert.Equal("Reserved", Text("BATTLE_MAIN/Skills/Merc/1/SkillIcon(Clone)/Reserved"));
		Assert.NotNull(MonoSingleton<BattleManager>.Instance.ReserveUnitSkill);
		Do("tap BATTLE_STOP/Play");

		Do("tap BATTLE_MAIN/Summon");
		WaitFor("BATTLE_MAIN/Skills/Friend/SkillIcon(Clone)");
		Assert.Null(Player.Find("BATTLE_MAIN/Summon"));
		Assert.Contains(MonoSingleton<BattleManager>.Instance.UnitList, u => u.ThisUnitType == UnitType.Friend && u.HP > 0);
	}

	[Fact]
	public void SecretRoomOpenedByAClearIsPlayedForItsMercenary()
	{
		NewPlayer("Seeker");
		ClearFirstStage();
		Do("tap BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");
		Do("tap LOBBY/Menu/Adventure");
		Do("tap LOBBY_MAP/SecretRoom");
		Assert.Equal(TextTranslation.GetText(T_ID.WORD_SECRET_ROOM), Text("LOBBY_BATTLEROOM_INFO/Floor"));
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		RunUntil("BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/Info/Next");
		Assert.Equal("Brena", Text("BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Merc/Name"));
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");
		Assert.Contains(User.HaveMercenary.Values, m => m.iMercIndex == 56);
		// The room closes with the stage that used it.
		Do("tap LOBBY/Menu/Adventure");
		Assert.Null(Player.Find("LOBBY_MAP/SecretRoom"));
	}

	[Fact]
	public void GivingUpEndsTheStageWithoutAClear()
	{
		NewPlayer("Quitter");
		OpenRoom(1);
		StartStage(true);
		// The first battle, the adventure tutorial's, cannot be left; it resumes from the pause.
		Do("tap BATTLE_MAIN/Anchor - TopRight/Stop");
		Do("tap BATTLE_STOP/Home");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_NOW_TUTORIAL_BATTLE), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		Do("tap BATTLE_STOP/Play");
		Assert.Equal(1f, Time.timeScale);
		RunUntil("BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/Info/Next");
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/Home");

		OpenRoom(2);
		StartStage(false);
		Do("tap BATTLE_MAIN/Anchor - TopRight/Stop");
		Do("tap BATTLE_STOP/Home");
		Do("tap MESSAGEBOX/Ok");
		AssertLobby("Quitter");
		Start();
		AssertLobby("Quitter");
		Assert.Equal(1, User.CharStageInfo.iClearStage);
		Assert.Equal(2, User.CharStageInfo.iLastStage);
		Assert.Equal(5, User.CashInfo.sPotion.iGamePotion);
	}

	[Fact]
	public void DefeatPaysNothingAndRetryOpensTheRoomAgain()
	{
		NewPlayer("Fallen");
		OpenRoom(1);
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		// Once every unit has come on (the tutorial's notes wait for that), the allies at 1 HP face a slime that
		// cannot fall: the monster side wins.
		WaitFor("TUTORIAL_FORCE/BlackBG");
		foreach (UnitState unit in MonoSingleton<BattleManager>.Instance.UnitList)
			unit.HP = unit.IsAllience ? 1 : 100000;
		for (int i = 0; i < 5; i++)
			Do("tap TUTORIAL_FORCE/BlackBG");
		RunUntil("BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Fail/OK");
		Assert.Null(Player.Find("BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/NextStage"));
		Assert.Equal(0, MonoSingleton<BattleManager>.Instance.GetExpPoint);
		Assert.Equal(0, MonoSingleton<BattleManager>.Instance.GetGoldPoint);
		Assert.Equal(6, User.CashInfo.sPotion.iGamePotion);
		// The defeat's own tutorial note.
		Do("tap TUTORIAL_FORCE/BlackBG");

		// A player past the lobby's own tutorials and today's attendance and offers is taken back to the room.
		foreach (TUTORIAL_ID id in new[] { TUTORIAL_ID.ITEM_SKILL, TUTORIAL_ID.MERCENARY, TUTORIAL_ID.SHOP, TUTORIAL_ID.ADVENTURE, TUTORIAL_ID.SUMMON })
			Utility.SetBit((int)id, ref User.TutorialBit, true);
		MonoSingleton<TempStorage>.Instance.IsAttend = true;
		MonoSingleton<TempStorage>.Instance.IsOpenMonthlyPackage = true;
		Do("tap BATTLE_RESULT/BATTLE_RESULT_SYSTEM/Normal/ReStart");
		Assert.Equal("Floor 1-1 (Easy)", Text("LOBBY_BATTLEROOM_INFO/Floor"));
		Assert.Equal("1,000", Text("LOBBY_BATTLEROOM_INFO/Top/Normal/Gold/Label"));
		Assert.Equal(0, User.CharStageInfo.iClearStage);
		StartStage(false);
		Assert.Equal("Green Road 1", Text("BATTLE_MAIN/Anchor - Top/Stage"));
	}

	[Fact]
	public void ServerRefusesAStageNotOpenAndBuffsTheGoldDoesNotCover()
	{
		NewPlayer("Denied");
		OpenRoom(1);
		UILobby_BattleRoom_Info room = WaitFor("LOBBY_BATTLEROOM_INFO").GetComponent<UILobby_BattleRoom_Info>();
		// A room left open on a stage the account has not reached.
		room.SetNormalRoomInfo(3);
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_CAN_NOT_PLAY_STAGE), Text("SYSTEMMESSAGEBOX/note"));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Assert.Equal(7, User.CashInfo.sPotion.iGamePotion);

		// Gold the client still counts but the account no longer has.
		room.SetNormalRoomInfo(1);
		User.CashInfo.iGold = 5000;
		Do("tap LOBBY_BATTLEROOM_INFO/Buffs/2");
		Do("tap LOBBY_BATTLEROOM_INFO/Buffs/3");
		Do("tap LOBBY_BATTLEROOM_INFO/Start/Normal");
		Do("tap LOBBY_BATTLEROOM_FRIEND/Start");
		Assert.Equal(TextTranslation.GetText(T_ID.ERR_SHORT_OF_GOLD), Text("SYSTEMMESSAGEBOX/note"));
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_BATTLE_ITEM_BUY_COMMENT), NGUIText.StripSymbols(Text("LOBBY_BATTLEROOM_INFO/Description")));
		Assert.Equal(7, User.CashInfo.sPotion.iGamePotion);
	}
}
