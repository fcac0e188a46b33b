using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

// The server stand-in as a process, one for each test class that uses it.
public sealed class GameServerProcess : IDisposable
{
	public readonly int GamePort = FreePort(), PatchPort = FreePort();
	readonly Process _server;
	/// <summary>Whether the test class's own player has been made on this server.</summary>
	public bool HasPlayer;

	public static string Repo([CallerFilePath] string file = "") { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..")); }

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public GameServerProcess()
	{
		var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", GamePort.ToString(),
			"--patch-port", PatchPort.ToString(), "--data", Path.Combine(Repo(), "data", "table") })
			psi.ArgumentList.Add(a);
		_server = Process.Start(psi);
		_server.ErrorDataReceived += (s, e) => { };
		_server.BeginErrorReadLine();
		Assert.StartsWith("server on", _server.StandardOutput.ReadLine());
	}

	/// <summary>A line on the server's standard input (the operator's part).</summary>
	public void Operator(string line) { _server.StandardInput.WriteLine(line); }

	public void Dispose()
	{
		_server.Kill();
		_server.Dispose();
	}
}

// The game in this process, started as the player program starts it, driven by the player's own commands.
// Each test class has its own server; a test that needs a fresh account calls NewPlayer, one that
// can share the class's account calls EnterLobby.
[Collection("Engine")]
public abstract class PlayerTests : IClassFixture<GameServerProcess>, IDisposable
{
	static readonly FieldInfo DataPathCache = typeof(GameSetting).GetField("_strDefaultDataPath", BindingFlags.NonPublic | BindingFlags.Static);
	static readonly string Shared = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
	protected readonly GameServerProcess Server;
	readonly int _sel = GameSetting.SelectServerIndex;
	readonly string _ip, _dataPath = EngineHost.DataPath, _resources = EngineHost.ResourcesPath;
	readonly ushort _port;
	readonly eCountry _country = GameSetting.CountryCode;
	string _data;

	protected PlayerTests(GameServerProcess server)
	{
		Server = server;
		_ip = GameSetting.ServerIPs[_sel];
		_port = GameSetting.ServerPort[_sel];
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		EngineHost.DataPath = _dataPath;
		EngineHost.ResourcesPath = _resources;
		DataPathCache.SetValue(null, string.Empty);
		GameSetting.ServerIPs[_sel] = _ip;
		GameSetting.ServerPort[_sel] = _port;
		GameSetting.CountryCode = _country;
	}

	/// <summary>Starts the game on the data folder (the device's storage) as the player program does.</summary>
	protected void Start(string data = null)
	{
		_data = data ?? _data;
		EngineHost.Reset();
		DataPathCache.SetValue(null, string.Empty);
		// A start is a new process: the game's own static state begins as it does there.
		DestroyManager.Reset();
		GameSetting.ReLogin = GameSetting.GS_PROLOG = false;
		Player.Start(_data, "127.0.0.1", Server.GamePort, Server.PatchPort, Path.Combine(GameServerProcess.Repo(), "Resources"));
	}

	/// <summary>A new player on a new device: patch, guest login, intro movie, tutorial, character creation, lobby.</summary>
	protected void NewPlayer(string name, int job = 1)
	{
		Start(Path.Combine(Shared, name));
		foreach (string command in PlayerProcess.NewPlayerCommands(name, job))
			Do(command);
		AssertLobby(name);
		Assert.Equal(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), 1), Text("LOBBY/Top/Level"));
	}

	/// <summary>The class's own player, made by the first test that asks; later tests start the game and log straight in.</summary>
	protected void EnterLobby(int job = 1)
	{
		string name = "P" + Server.GamePort;
		if (Server.HasPlayer) {
			Start(Path.Combine(Shared, name));
			AssertLobby(name);
		} else {
			NewPlayer(name, job);
			Server.HasPlayer = true;
		}
	}

	protected static void Do(string command)
	{
		string error = Player.Command(command);
		Assert.True(error == null, command + ": " + error + "\n" + Player.Screen());
	}

	/// <summary>Lets frames run until PATH shows (or 30 seconds pass).</summary>
	protected static GameObject WaitFor(string path)
	{
		for (int i = 0; i < 60 && Player.Find(path) == null; i++)
			Do("wait 0.5");
		GameObject go = Player.Find(path);
		Assert.True(go != null, "no " + path + "\n" + Player.Screen());
		return go;
	}

	/// <summary>The text of the label at PATH.</summary>
	protected static string Text(string path) { return WaitFor(path).GetComponent<UILabel>().text; }

	protected static void AssertLobby(string name)
	{
		Assert.Equal(name, Text("LOBBY/Top/Name"));
	}
}

// Another player: the player program as a process of its own, with its own data folder, on the same server.
public sealed class PlayerProcess : IDisposable
{
	readonly Process _p;

	public static string[] NewPlayerCommands(string name, int job)
	{
		return new[] { "tap INTRO_LOGIN/LoginPage/BtnGuest", "tap INTRO_MOVIE/Skip",
			"tap TUTORIAL_FORCE/BlackBG", "tap TUTORIAL_FORCE/BlackBG", "tap TUTORIAL_FORCE/BlackBG",
			"tap TUTORIAL_FORCE/BlackBG", "tap TUTORIAL_FORCE/BlackBG", "tap TUTORIAL_FORCE/BlackBG",
			"type INTRO_CHARACTER_EDIT/Name/Input " + name, "tap INTRO_CHARACTER_EDIT/Job/" + job, "tap INTRO_CHARACTER_EDIT/Create" };
	}

	public PlayerProcess(GameServerProcess server, string name, int job = 1)
	{
		string data = Path.Combine(Path.GetTempPath(), "player-process-" + Guid.NewGuid().ToString("N"));
		var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = GameServerProcess.Repo() };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "player.dll"), "--data", data,
			"--port", server.GamePort.ToString(), "--patch-port", server.PatchPort.ToString() })
			psi.ArgumentList.Add(a);
		_p = Process.Start(psi);
		_p.ErrorDataReceived += (s, e) => { };
		_p.BeginErrorReadLine();
		foreach (string command in NewPlayerCommands(name, job))
			Do(command);
		Assert.Contains("LOBBY/Top/Name: " + name, Do("wait 3"));
	}

	/// <summary>Runs one command in that program and returns the screen it printed.</summary>
	public string Do(string command)
	{
		_p.StandardInput.WriteLine(command);
		var screen = new StringBuilder();
		for (string line; (line = _p.StandardOutput.ReadLine()) != null && line != "----";)
			screen.AppendLine(line);
		string s = screen.ToString();
		Assert.False(s.StartsWith("! "), command + ": " + s);
		return s;
	}

	public void Dispose()
	{
		if (!_p.HasExited)
			_p.Kill();
		_p.Dispose();
	}
}
