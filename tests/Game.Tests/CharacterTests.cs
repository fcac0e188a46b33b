using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// The character screen as a player reaches it from the lobby: the lobby tutorial through it, then equipment, selling,
// enchanting, skills, tactics and team skills on the class's warrior (Iron, Rusty, Worn and Old Sword to start with,
// 1,000 gold, 50 gems). Each test picks its items by name, so they hold in any order.
public class CharacterTests : PlayerTests
{
	const string INFO = "LOBBY_CHARACTER_INFO/", WORN = INFO + "Inven/Equip/6/UIItemIcon(Clone)", SKILL = INFO + "Skill/Skills/";

	public CharacterTests(GameServerProcess server) : base(server) { }

	// From the lobby's first step: the weapon is equipped, the first skill learned and put in slot 1, back to the lobby.
	static void FollowTutorial()
	{
		foreach (string target in new[] { "Character", "0/UIItemIcon(Clone)", "Detail", null, "Equip", "Skill", null, "0", "Learn", "Apply", "Slots/1", "Back" })
			Do(target == null ? "tap TUTORIAL_FORCE/BlackBG" : "tap TUTORIAL_FORCE/Target/" + target);
		AssertLobby(MonoSingleton<UserInfo>.Instance.CharInfo.sName);
	}

	// The class's player in the lobby, past the tutorial.
	void EnterReadyLobby()
	{
		bool isNew = !Server.HasPlayer;
		EnterLobby();
		if (isNew)
			FollowTutorial();
	}

	void OpenCharacter(string tab = "Item")
	{
		EnterReadyLobby();
		Do("tap LOBBY/Menu/Character");
		Do("tap " + INFO + "Tabs/" + tab);
	}

	// The icon of the item named name among those listed under items.
	static string Item(string name, string items = INFO + "Inven/Items/")
	{
		for (int i = 0; i < 21; i++) {
			GameObject go = Player.Find(items + i + "/UIItemIcon(Clone)");
			if (go != null && go.GetComponent<UIItemIcon>().ItemName == name)
				return items + i + "/UIItemIcon(Clone)";
		}
		return null;
	}

	static string Worn() { return WaitFor(WORN).GetComponent<UIItemIcon>().ItemName; }

	static int Number(string path) { return int.Parse(Text(path), NumberStyles.AllowThousands, CultureInfo.InvariantCulture); }
	static int Gold(string panel = INFO) { return Number(panel + "Top/Gold/Label"); }
	static int Gems(string panel = INFO) { return Number(panel + "Top/Topaz/Label"); }

	[Fact]
	public void LobbyTutorialGoesThroughTheCharacterScreenAndIsNotShownAgain()
	{
		NewPlayer("Tutee");
		FollowTutorial();
		Assert.True(Utility.CheckBit((int)TUTORIAL_ID.ITEM_SKILL, ref MonoSingleton<UserInfo>.Instance.TutorialBit));
		Start();
		AssertLobby("Tutee");
		Do("wait 1");
		Assert.False(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL));
		// The second start shows what the tutorial equipped and learned.
		Do("tap LOBBY/Menu/Character");
		Assert.Equal("Iron Sword", Worn());
		Do("tap " + INFO + "Tabs/Skill");
		Assert.Equal("Lv.1", Text(SKILL + "0/SkillLevel"));
		WaitFor(INFO + "Skill/Slots/1/Icon/Mark");
	}

	// A weapon already worn is replaced after a question, and is no longer marked as worn.
	[Fact]
	public void EquippingPutsTheItemInItsSlot()
	{
		OpenCharacter();
		Do("tap " + Item("Rusty Sword"));
		Do("tap " + INFO + "Inven/Buttons/Equip");
		if (Player.Find("ITEMMESSAGEBOX/Ok") != null)
			Do("tap ITEMMESSAGEBOX/Ok");
		Assert.Equal("Rusty Sword", Worn());
		Do("tap " + Item("Iron Sword"));
		Do("tap " + INFO + "Inven/Buttons/Equip");
		Do("tap ITEMMESSAGEBOX/Ok");
		Assert.Equal("Iron Sword", Worn());
		Assert.Null(Player.Find(Item("Rusty Sword") + "/Use"));
	}

	[Fact]
	public void UnequippingTakesTheItemOffForGems()
	{
		OpenCharacter();
		int gems = Gems();
		Do("tap " + WORN);
		Do("tap " + INFO + "Inven/Buttons/Release");
		Assert.Equal("15", Text("ITEMMESSAGEBOX/Cost/Label"));
		Do("tap ITEMMESSAGEBOX/Ok");
		Assert.Null(Player.Find(WORN));
		Assert.Equal(gems - 15, Gems());
	}

	[Fact]
	public void SellingRemovesTheItemAndAddsItsPrice()
	{
		OpenCharacter();
		int gold = Gold();
		Do("tap " + Item("Worn Sword"));
		Do("tap " + INFO + "Inven/Buttons/Sell");
		Assert.Equal("30", Text(INFO + "Inven/SellBox/Price"));
		Do("tap " + INFO + "Inven/SellBox/Ok");
		Assert.Equal(gold + 30, Gold());
		Assert.Null(Item("Worn Sword"));
	}

	// At +0 the table's rate is 100%: the item rises to +1, the material is gone, the price is paid.
	[Fact]
	public void EnchantingRaisesTheItemAndUsesUpTheMaterial()
	{
		OpenCharacter();
		int gold = Gold();
		Do("tap " + Item("Iron Sword"));
		Do("tap " + INFO + "Inven/Buttons/Enchant");
		Do("tap " + Item("Old Sword", "LOBBY_CHARACTER_BUILD/Items/"));
		Assert.Equal("100", Text("LOBBY_CHARACTER_BUILD/Gold/Label"));
		Do("tap LOBBY_CHARACTER_BUILD/Enchant");
		Do("tap LOBBY_CHARACTER_BUILD_MSGBOX/Enchant");
		WaitFor("LOBBY_CHARACTER_BUILD_RESULT/Success");
		Assert.Equal("+1", Text("LOBBY_CHARACTER_BUILD_RESULT/Enchant"));
		Do("tap LOBBY_CHARACTER_BUILD_RESULT/Ok");
		Do("tap LOBBY_CHARACTER_BUILD/Back");
		Assert.Equal("+1", Text(Item("Iron Sword") + "/UpCount"));
		Assert.Null(Item("Old Sword"));
		Assert.Equal(gold - 100, Gold());
	}

	// Learns the next level of the skill at icon for price, then is refused with the client's text when money is short.
	void LearnThenRefused(int icon, string level, Func<int> money, int price, T_ID refusal)
	{
		OpenCharacter("Skill");
		int before = money();
		Do("tap " + SKILL + icon);
		Do("tap " + INFO + "Skill/Learn");
		Assert.Equal(level, Text(SKILL + icon + "/SkillLevel"));
		Assert.Equal(before - price, money());
		Do("tap " + INFO + "Skill/Learn");
		Assert.Equal(TextTranslation.GetText(refusal), Text("SYSTEMMESSAGEBOX/note"));
		Assert.Equal(level, Text(SKILL + icon + "/SkillLevel"));
		Assert.Equal(before - price, money());
	}

	// Level 2 of the first skill costs 300 gold; level 3 costs 2,000, more than the player has.
	[Fact]
	public void LearningASkillCostsGoldAndIsRefusedWhenTheGoldIsShort()
	{
		LearnThenRefused(0, "Lv.2", () => Gold(), 300, T_ID.ERR_SHORT_OF_GOLD);
	}

	// The level 5 skill learned at level 1 costs gems: 20 for level 1, 60 for level 2.
	[Fact]
	public void LearningASkillEarlyCostsGemsAndIsRefusedWhenTheGemsAreShort()
	{
		LearnThenRefused(1, "Lv.1", () => Gems(), 20, T_ID.ERR_SHORT_OF_CASH);
	}

	[Fact]
	public void SlottingASkillPutsItInTheSlot()
	{
		OpenCharacter("Skill");
		Do("tap " + SKILL + "0");
		Do("tap " + INFO + "Skill/Apply");
		Do("tap " + INFO + "Skill/Slots/3");
		WaitFor(INFO + "Skill/Slots/3/Icon/Mark");
		Assert.Null(Player.Find(INFO + "Skill/Slots/1/Icon"));
		Assert.Equal("In use", Text(SKILL + "0/Learn/Enable"));
	}

	[Fact]
	public void UnslottingASkillEmptiesItsSlot()
	{
		OpenCharacter("Skill");
		Do("tap " + SKILL + "0");
		Do("tap " + INFO + "Skill/Release");
		for (int i = 1; i <= GameSetting.MAX_SELECT_SKILL_COUNT; i++)
			Assert.Null(Player.Find(INFO + "Skill/Slots/" + i + "/Icon"));
		Assert.Null(Player.Find(SKILL + "0/Learn/Enable"));
	}

	[Fact]
	public void TacticPositionIsKeptForTheNextStart()
	{
		OpenCharacter();
		Do("tap " + INFO + "Position/3");
		Assert.Equal(3, MonoSingleton<UserInfo>.Instance.CharInfo.iTactics);
		Start();
		Do("tap LOBBY/Menu/Character");
		Assert.True(WaitFor(INFO + "Position/3").GetComponent<UIToggle>().value);
	}

	// A tap on the lobby's character sets an emote (1 to 5 or 7) on its Animator; a tap on an empty slot does nothing.
	[Fact]
	public void TappingTheLobbyCharacterPlaysAnEmote()
	{
		EnterReadyLobby();
		Do("tap LOBBY_CHARACTER_VIEW/Character Root/4");
		Assert.Contains(MonoSingleton<UnitManager>.Instance.Player.GetComponent<Animator>().GetInteger("CurrEmotionNum"), new[] { 1, 2, 3, 4, 5, 7 });
		Do("tap LOBBY_CHARACTER_VIEW/Character Root/3");
	}

	[Fact]
	public void TeamSkillIsLearnedForGems()
	{
		EnterReadyLobby();
		Do("tap LOBBY/Menu/TeamSkill");
		int gems = Gems("LOBBY_TEAMSKILL/");
		Do("tap LOBBY_TEAMSKILL/Skills/1");
		Assert.Equal("10", Text("LOBBY_TEAMSKILL/Cost/Label"));
		Do("tap LOBBY_TEAMSKILL/Learn");
		Assert.Equal("Lv.1", Text("LOBBY_TEAMSKILL/Skills/1/Level"));
		Assert.Equal(gems - 10, Gems("LOBBY_TEAMSKILL/"));
	}
}
