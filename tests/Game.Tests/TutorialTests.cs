using System.Linq;
using UnityEngine;
using Xunit;

// The forced tutorials as a new player meets them: each step shows its note from tb_tutorial_text and points at
// what the player taps next; a tutorial run to its end is saved and not shown again.
public class TutorialTests : PlayerTests
{
	const string NOTE = "TUTORIAL_FORCE/TextBox/Text", TARGET = "TUTORIAL_FORCE/Target/";

	public TutorialTests(GameServerProcess server) : base(server) { }

	static UserInfo User { get { return MonoSingleton<UserInfo>.Instance; } }

	string _note;

	// Waits for the next step's note, then taps what the step points at (TARGET + target, where "*" stands for the first
	// child of what is raised, or for nothing when it has none), or the note where it points at nothing.
	void Step(string target = null)
	{
		for (int i = 0; i < 120 && (Player.Find(NOTE) == null || Text(NOTE) == _note); i++)
			Do("wait 0.5");
		_note = Text(NOTE);
		Assert.NotEqual("NULL", _note);
		Transform raised = Player.Find("TUTORIAL_FORCE/Target").transform;
		if (target != null && target.StartsWith("*"))
			target = raised.childCount == 0 ? null : raised.GetChild(0).name + target.Substring(1);
		Do(target == null ? "tap TUTORIAL_FORCE/BlackBG" : "tap " + TARGET + target);
	}

	void Steps(params string[] targets)
	{
		foreach (string target in targets)
			Step(target);
	}

	// The first child of the raised UI that is a mercenary row of posx.
	static string Row(string grid, int posx)
	{
		return grid + "/" + WaitFor(TARGET + grid).transform.Cast<Transform>().First(t => t.name.EndsWith("_" + posx.ToString("000"))).name;
	}

	// From character creation: items and skills, mercenaries, the shop, the first stage, the mission it completes, the
	// enchant of a mercenary that the mission's reward leads to, friends and the secret room; none of them opens at the
	// next start.
	[Fact]
	public void NewPlayersLobbyTutorialsRunToTheirEndsAndAreNotShownAgain()
	{
		NewPlayer("Pupil");
		Steps("Character", "0/UIItemIcon(Clone)", "Detail", null, "Equip", "Skill", null, "0", "Learn", "Apply", "Slots/1", "Back");
		// The first mercenary is in team 1 already: the formation tab.
		Steps("Mercenary", "FormationTab", null, "Back");
		Steps("Shop", null, null, "1", "Window/Ok", null, "Ok", null, "3", "Window/Ok", null, "Ok", "Close");
		Steps("Adventure", null, "1/icon_1", null, null, "Enter", null, null, null, "Normal", null, null, null, null, null);
		Do("tap BATTLE_MAIN/Controls/Speed");
		for (int i = 0; i < 120 && Player.Find("BATTLE_RESULT/Info/Next") == null; i++)
			Do("wait 0.5");
		Do("tap BATTLE_RESULT/Info/Next");
		Step("Home");
		// The stage's mission gives a mercenary, and the enchant tutorial follows.
		Steps(null, "Mission", null, "405/Complete");
		Do("tap LOBBY_PICK_ITEM_SYSTEM/Ok");
		Steps("Close", "Mercenary");
		Steps(Row("List/Grid", 1), "Enchant", null, null, null);
		Steps("*", "Start", "Ok");
		for (int i = 0; i < 20 && Player.Find("LOBBY_MERCENARY_ENCHANT_RESULT") != null; i++)
			Do("tap LOBBY_MERCENARY_ENCHANT_RESULT/Exit");
		Step("Close");
		// Back in the lobby: friends, where a player recommended (if any) is asked.
		Steps("Friend", "*/Add", "Close");
		AssertLobby("Pupil");
		// The first stage opened the secret room: the map shows it, and its tutorial ends on entering.
		Do("tap LOBBY/Menu/Adventure");
		Steps(null, "SecretRoom", null, "Normal");
		WaitFor("BATTLE_MAIN");
		Assert.All(new[] { TUTORIAL_ID.ITEM_SKILL, TUTORIAL_ID.MERCENARY, TUTORIAL_ID.SHOP, TUTORIAL_ID.ADVENTURE, TUTORIAL_ID.MISSION,
			TUTORIAL_ID.MERC_UP, TUTORIAL_ID.ADD_FRIEND, TUTORIAL_ID.SECRET_ROOM }, id => Assert.True(Utility.CheckBit((int)id, ref User.TutorialBit), id.ToString()));

		Start();
		AssertLobby("Pupil");
		Do("wait 1");
		Assert.False(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen());
	}
}
