using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The start as a new player meets it: the server stand-in as a process, the game started as the player
// program starts it, then the player's own commands through the patch, guest login, the intro movie,
// the character-edit tutorial and character creation up to the lobby; a second start logs straight in.
[Collection("Engine")]
public class StartTests : IDisposable
{
	static readonly FieldInfo DataPathCache = typeof(GameSetting).GetField("_strDefaultDataPath", BindingFlags.NonPublic | BindingFlags.Static);
	readonly int _sel = GameSetting.SelectServerIndex;
	readonly string _ip, _dataPath = EngineHost.DataPath, _resources = EngineHost.ResourcesPath;
	readonly ushort _port;
	readonly eCountry _country = GameSetting.CountryCode;
	readonly string _data = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
	readonly int _gamePort = FreePort(), _patchPort = FreePort();
	readonly Process _server;

	static string Repo([CallerFilePath] string file = "") { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..")); }

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public StartTests()
	{
		_ip = GameSetting.ServerIPs[_sel];
		_port = GameSetting.ServerPort[_sel];
		var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", _gamePort.ToString(),
			"--patch-port", _patchPort.ToString(), "--data", Path.Combine(Repo(), "data", "table") })
			psi.ArgumentList.Add(a);
		_server = Process.Start(psi);
		Assert.StartsWith("server on", _server.StandardOutput.ReadLine());
	}

	public void Dispose()
	{
		_server.Kill();
		_server.Dispose();
		EngineHost.Reset();
		EngineHost.DataPath = _dataPath;
		EngineHost.ResourcesPath = _resources;
		DataPathCache.SetValue(null, string.Empty);
		GameSetting.ServerIPs[_sel] = _ip;
		GameSetting.ServerPort[_sel] = _port;
		GameSetting.CountryCode = _country;
		Directory.Delete(_data, true);
	}

	void Start()
	{
		EngineHost.Reset();
		DataPathCache.SetValue(null, string.Empty);
		Player.Start(_data, "127.0.0.1", _gamePort, _patchPort, Path.Combine(Repo(), "Resources"));
	}

	static void Do(string command)
	{
		string error = Player.Command(command);
		Assert.True(error == null, command + ": " + error + "\n" + Player.Screen());
	}

	static void AssertLobby(string name)
	{
		for (int i = 0; i < 60 && Player.Find("LOBBY/Top/Name") == null; i++)
			Do("wait 0.5");
		Assert.True(Player.Find("LOBBY/Top/Name") != null, Player.Screen());
		Assert.Equal(name, Player.Find("LOBBY/Top/Name").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), 1), Player.Find("LOBBY/Top/Level").GetComponent<UILabel>().text);
	}

	[Fact]
	public void NewGuestCreatesACharacterAndReachesTheLobby()
	{
		Start();
		Do("tap SYSTEMMESSAGEBOX/Ok");					// the patch's download warning
		Do("tap INTRO_LOGIN/LoginPage/BtnGuest");
		Do("tap INTRO_MOVIE/Skip");
		for (int i = 0; i < 6; i++)
			Do("tap TUTORIAL_FORCE/BlackBG");			// the six steps of the character-edit tutorial
		Do("type INTRO_CHARACTER_EDIT/Name/Input Tester");
		Do("tap INTRO_CHARACTER_EDIT/Job/2");
		Do("tap INTRO_CHARACTER_EDIT/Create");
		AssertLobby("Tester");

		Start();
		AssertLobby("Tester");
	}
}
