using Xunit;

// The start as a new player meets it: the server stand-in as a process, the game started as the player
// program starts it, then the player's own commands through the patch, guest login, the intro movie,
// the character-edit tutorial and character creation up to the lobby; a second start logs straight in.
public class StartTests : PlayerTests
{
	public StartTests(GameServerProcess server) : base(server) { }

	[Fact]
	public void NewGuestCreatesACharacterAndReachesTheLobby()
	{
		NewPlayer("Tester", 2);
		Start();
		AssertLobby("Tester");
	}

	[Fact]
	public void SecondPlayerProgramReachesTheLobbyOnTheSameServer()
	{
		using (var other = new PlayerProcess(Server, "Other"))
			Assert.Contains("[LOBBY]", other.Do("show"));
	}
}
