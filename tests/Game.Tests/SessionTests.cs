/*
 * Runs option, account and session scenarios on the game in this process against the class's
 * server. Most tests reuse the class account through EnterLobby, while the delete and alarm tests
 * make fresh accounts so the shared one stays usable. Server.Operator drives the server from
 * outside with drop, stop, start, level and alarm lines. Conditions that no screen path shows,
 * such as the reconnect flag, are polled with Until, which steps engine frames itself instead of
 * issuing wait commands.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Options, account and session as a player meets them: settings kept for the next start, the notice and the
// other addresses, game services, quitting, deleting the account and cancelling it, linking it, reconnecting
// after a drop (the server operator's commands), and the server's alarms.
public class SessionTests : PlayerTests
{
	public SessionTests(GameServerProcess server) : base(server) { }

	/// <summary>
	/// Matches the name EnterLobby gives the class account, so lobby checks and operator lines
	/// address that account.
	/// </summary>
	string Name { get { return "P" + Server.GamePort; } }

	static bool Reconnecting { get { return MonoSingleton<GameManager>.Instance.IsReconnecting; } }

	// Runs frames in real time until done() (checked after every frame) or the seconds pass.
	static bool Until(double seconds, Func<bool> done)
	{
		// The wall clock, not game time, bounds the loop; done() runs before each step, so a
		// condition already true returns without stepping.
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > seconds)
				return false;
			// One 60th of a second per pass, paced by the 16 ms sleep, so a 10 second limit allows
			// at most about 625 frames.
			EngineHost.Step(1f / 60);
			Thread.Sleep(16);
		}
		return true;
	}

	[Fact]
	public void OptionsAreReadBackByTheNextStartAndThePrologueReplays()
	{
		EnterLobby();
		// Read before toggling, so the checks after the restart expect the opposite of whatever
		// the account held.
		bool bgm = GameSetting.QS_AudioBGM, vibrate = GameSetting.GS_VIBERATE;
		Do("tap LOBBY/Menu/Option");
		Do("tap SYSTEM_OPTION/Sound/BGM");
		Do("tap SYSTEM_OPTION/Game/Vibrate");
		Do("tap SYSTEM_OPTION/Speed/0");
		Do("type SYSTEM_OPTION/Sound/BGMVolume 0.3");
		// Start without a folder reuses the previous data folder, so the values below can only
		// come from what the first run saved.
		Start();
		AssertLobby(Name);
		Do("tap LOBBY/Menu/Option");
		Assert.Equal(!bgm, WaitFor("SYSTEM_OPTION/Sound/BGM").GetComponent<UIToggle>().value);
		Assert.Equal(!vibrate, WaitFor("SYSTEM_OPTION/Game/Vibrate").GetComponent<UIToggle>().value);
		Assert.True(WaitFor("SYSTEM_OPTION/Speed/0").GetComponent<UIToggle>().value);
		Assert.False(WaitFor("SYSTEM_OPTION/Speed/2").GetComponent<UIToggle>().value);
		Assert.Equal(0.3f, WaitFor("SYSTEM_OPTION/Sound/BGMVolume").GetComponent<UISlider>().value);
		Assert.Equal(0.3f, GameSetting.QS_AudioBGM_Volume);

		// The prologue replays the intro movie; after Skip the game returns to the lobby without
		// character edit.
		Do("tap SYSTEM_OPTION/Url/Prolog");
		Do("tap INTRO_MOVIE/Skip");
		Assert.Null(Player.Find("INTRO_MOVIE"));
		Assert.Null(Player.Find("INTRO_CHARACTER_EDIT"));
		AssertLobby(Name);
	}

	[Fact]
	public void NoticeLoadsItsAddressInTheWebViewAndTheOtherButtonsOpenTheirs()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Option");
		Do("tap SYSTEM_OPTION/Url/Notice");
		WaitFor("WEBVIEW_NOTICE/Exit");
		// Single fails if no root, or more than one root, carries a web view.
		WebViewObject web = EngineHost.Roots.Select(g => g.GetComponent<WebViewObject>()).Single(w => w != null);
		Assert.Equal("http://127.0.0.1/notice", web.Url);
		Assert.True(web.Visible);
		Do("tap WEBVIEW_NOTICE/Exit");
		Assert.Null(Player.Find("WEBVIEW_NOTICE"));

		// These buttons hand their addresses to EngineHost.OpenedUrls instead of the web view,
		// expected in the order tapped.
		foreach (string button in new[] { "Customer", "GameGuide", "CallCenter", "Cafe" })
			Do("tap SYSTEM_OPTION/Url/" + button);
		Assert.Equal(new[] { "http://127.0.0.1/customer", "http://127.0.0.1/guide", "http://127.0.0.1/callcenter", "http://127.0.0.1/community" }, EngineHost.OpenedUrls);
	}

	[Fact]
	public void RankingAndAchievementButtonsOpenTheGameServicesScreens()
	{
		EnterLobby();
		// Shown is static, so it is cleared first to compare only this test's two screens.
		Social.Shown.Clear();
		Do("tap LOBBY/Menu/Ranking");
		Do("tap LOBBY/Menu/Achievement");
		Assert.Equal(new[] { "leaderboard", "achievements" }, Social.Shown);
	}

	[Fact]
	public void ExitFromTheLobbyEndsTheGame()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Exit");
		Do("tap SYSTEMMESSAGEBOX/Enter");
		Do("wait 1");
		Assert.True(EngineHost.QuitRequested);
	}

	// Deleting restarts the game without its login; each login then offers the cancel, refusing it ends the game.
	[Fact]
	public void DeletedAccountIsOfferedTheCancelAtEachLoginUntilItIsCancelled()
	{
		// A fresh account, because deleting the class account would break the other tests.
		NewPlayer("Deleter");
		Do("tap LOBBY/Menu/Option");
		Do("tap SYSTEM_OPTION/Account/Delete");
		Do("tap SYSTEM_OPTION/DeleteConfirm/Ok");
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_ACCOUNT_OUT), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Enter");
		WaitFor("INTRO_LOGIN/LoginPage/BtnGuest");
		// With AutoLogin gone the next start shows the login page instead of logging straight in.
		Assert.False(PlayerPrefs.HasKey("AutoLogin"));

		Do("tap INTRO_LOGIN/LoginPage/BtnGuest");
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_ACCOUNT_OUT_CANCEL), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Cancel");
		Do("wait 1");
		Assert.True(EngineHost.QuitRequested);

		// A new start on the same folder offers the cancel again at login.
		Start();
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_ACCOUNT_OUT_CANCEL), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Ok");
		Assert.Equal(TextTranslation.GetText(T_ID.MSG_ACCOUNT_COUT_CANCEL_TO_INGAME), Text("MESSAGEBOX/note"));
		Do("tap MESSAGEBOX/Ok");
		AssertLobby("Deleter");
	}

	[Fact]
	public void LinkedGuestAccountLogsOnAsTheSignedInUser()
	{
		EnterLobby();
		Do("tap LOBBY/Menu/Option");
		Do("tap SYSTEM_OPTION/Account/Link");
		Assert.Equal(FB.UserId, Text("SYSTEM_OPTION/Account/UserID"));
		Assert.Null(Player.Find("SYSTEM_OPTION/Account/Link"));
		Start();
		AssertLobby(Name);
		Assert.Equal(LoginType.eFacebook, MonoSingleton<UserInfo>.Instance.UserType);
		Assert.Equal(FB.UserId, MonoSingleton<UserInfo>.Instance.UserID);
	}

	[Fact]
	public void DroppedConnectionShowsTheWaitAndLogsBackOn()
	{
		EnterLobby();
		Server.Operator("drop " + Name);
		bool waited = false;
		// waited latches once the wait panel has shown during the reconnect; the condition holds
		// only after that and once reconnecting has ended, so a reconnect without the wait panel
		// fails.
		Assert.True(Until(10, () => (waited |= Reconnecting && MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOADING_WAIT)) && !Reconnecting));
		Assert.False(MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOADING_WAIT));
	}

	// The reconnect panel comes after the third failed try (8 s apart); its retry logs back on once the server is up.
	[Fact]
	public void ThreeFailedReconnectsOfferRetryWhichLogsBackOn()
	{
		EnterLobby();
		try
		{
			// The finally restarts the server even when an assert fails, since later tests of the
			// class share it.
			Server.Operator("stop");
			WaitFor("LOADING_WAIT");
			// Ten seconds after the stop the panel must still be absent; WaitFor then allows up to
			// 30 more seconds.
			Do("wait 10");
			Assert.Null(Player.Find("RECONNECT"));
			WaitFor("RECONNECT/Retry");
		}
		finally
		{
			Server.Operator("start");
		}
		Do("tap RECONNECT/Retry");
		Assert.True(Until(10, () => !Reconnecting));
		Assert.Null(Player.Find("RECONNECT"));
		Assert.Null(Player.Find("LOADING_WAIT"));
	}

	[Fact]
	public void ServerAlarmAboutAnotherPlayerShowsInNotifyAndTheChat()
	{
		EnterLobby();
		// NewPlayer switches this process to a new account, so the alarm concerns Name as another
		// player.
		NewPlayer("Watcher");
		Server.Operator("alarm " + Name + " merc 1 2");
		Assert.Equal(Name, Text("NOTIFY/Get/Name"));
		Assert.Equal("Aldric", Text("NOTIFY/Get/Thing"));
		Assert.Equal("x1", Text("NOTIFY/Get/Grade"));
		Assert.Equal(TextTranslation.GetText(T_ID.WORD_MISSION_GET_RANDOM), Text("NOTIFY/Get/Gain"));
		// The chat keeps the alarm among its lines.
		Do("tap LOBBY/Menu/Chat");
		Assert.Equal("Aldric", Text("CHATTING/Scroll/Grid/0/Thing"));
	}

	// The alarm's mercenary (tb_merc 53) in the chat opens its preview: name, stats, skill tooltip; Close goes back to the chat.
	[Fact]
	public void AlarmMercenaryInTheChatOpensItsPreview()
	{
		EnterLobby();
		Server.Operator("alarm " + Name + " merc 53 2");
		Do("tap LOBBY/Menu/Chat");
		Do("tap CHATTING/Scroll/Grid/0/Thing");
		Assert.EndsWith("Eldric", Text("CHARACTER_PREVIEW/Name"));
		// The parameter label holds one value per line, compared in order.
		Assert.Equal(new[] { "21", "10", "210", "100", "5%", "150%" }, Text("CHARACTER_PREVIEW_SYSTEM/Param").Split('\n'));
		Do("tap CHARACTER_PREVIEW_SYSTEM/Skills/0");
		Assert.StartsWith("Power Strike Lv.1", Text("TOOLTIP/Title"));
		Do("tap CHARACTER_PREVIEW/Close");
		Assert.Null(Player.Find("CHARACTER_PREVIEW"));
		WaitFor("CHATTING/Scroll/Grid/0/Thing");
	}
}
