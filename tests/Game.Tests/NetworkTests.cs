/*
 * Loopback round trips between the game client and a ProudNet server started inside the test.
 * Requests go from NetBase_Request through NetClient to NetServer, where EntryC2S.Stub handlers
 * copy their arguments into a shared slot through Got. Received then pumps the engine and server
 * until that slot fills. Replies are built by hand with Reply and Marshaler, pushed through
 * Sender, and checked through the UserInfo state that NetBase's handlers update. The constructor
 * points the selected GameSetting server at this local server, and Dispose restores it.
 */
using System;
using System.Threading;
using MysticTower;
using Nettention.Proud;
using PROTOCOL;
using UnityEngine;
using Xunit;
using Marshaler = MysticTower.Marshaler;
using RmiID = MysticTower.RmiID;

// Round trips over loopback: NetBase_Request -> NetClient -> NetServer -> EntryC2S.Stub, and replies
// written in the EntryS2C layout -> NetClient -> NetBase's handlers.
[Collection("Engine")]
public class NetworkTests : IDisposable
{
	/// <summary>
	/// Exposes the proxy's RmiSend so a handmade message can go to the client; the RMI id travels
	/// in the message body, written by Reply, so RmiID_None is passed here.
	/// </summary>
	class Sender : RmiProxy
	{
		public void Send(HostID to, Message msg) { RmiSend(to, RmiContext.ReliableSend, msg, "test", Nettention.Proud.RmiID.RmiID_None); }
	}

	/// <summary>
	/// The selected entry and the three saved values below let Dispose put the shared GameSetting
	/// tables back after each test.
	/// </summary>
	readonly int _sel = GameSetting.SelectServerIndex;
	readonly string _ip;
	readonly ushort _port;
	readonly Guid _guid;
	readonly NetServer _server = new NetServer();
	readonly EntryC2S.Stub _stub = new EntryC2S.Stub();
	readonly Sender _sender = new Sender();
	/// <summary>
	/// Filled by ClientJoinHandler once the client joins; the constructor waits for it before any
	/// test sends replies.
	/// </summary>
	HostID _client;
	/// <summary>
	/// Last argument set captured by a stub handler; null means nothing has arrived since the last
	/// Received.
	/// </summary>
	object[] _got;

	public NetworkTests()
	{
		_ip = GameSetting.ServerIPs[_sel]; _port = GameSetting.ServerPort[_sel]; _guid = GameSetting.ServerGuid[_sel];
		EngineHost.Reset();
		// A fresh version Guid is given both to the server and to GameSetting, so only this client
		// matches it.
		Guid version = Guid.NewGuid();
		_server.AttachStub(_stub);
		_server.AttachProxy(_sender);
		_server.ClientJoinHandler = id => _client = id;
		_server.Start(0, version);
		// The server starts with port 0 and its Port is read back afterwards, so the client
		// connects to whatever port it actually bound.
		GameSetting.ServerIPs[_sel] = "127.0.0.1"; GameSetting.ServerPort[_sel] = (ushort)_server.Port; GameSetting.ServerGuid[_sel] = version;
		NetBase net = MonoSingleton<NetBase>.Instance;
		EngineHost.Step();
		net.StartCoroutine(net.ConnectToServer());
		// Both sides must agree before tests run: NetBase reports Connected and the server has
		// recorded the client's HostID.
		Assert.True(Pump(() => net._netState == NetState.Connected && _client != HostID.HostID_None));
	}

	public void Dispose()
	{
		_server.Dispose();
		EngineHost.Reset();
		GameSetting.ServerIPs[_sel] = _ip; GameSetting.ServerPort[_sel] = _port; GameSetting.ServerGuid[_sel] = _guid;
	}

	/// <summary>
	/// Each tick drives the server's FrameMove and sleeps 1 ms before testing the condition; false
	/// means RunUntil's limit of 3000 passed first.
	/// </summary>
	bool Pump(Func<bool> done) { return EngineHost.RunUntil(() => { _server.FrameMove(); Thread.Sleep(1); return done(); }, 3000); }

	/// <summary>
	/// Handlers return its true to mark the message as handled; the arguments are kept for
	/// Received.
	/// </summary>
	bool Got(params object[] args) { _got = args; return true; }

	object[] Received()
	{
		Assert.True(Pump(() => _got != null));
		object[] got = _got;
		// Clearing the slot makes the next Received wait for a new message instead of reusing this
		// one.
		_got = null;
		return got;
	}

	[Fact]
	public void PlainValuesArriveConverted()
	{
		// The login type enum arrives as its byte, so eGuest is seen as (byte)0.
		_stub.RequestFirstLogon = (r, c, type, id, pw, token) => Got(type, id, pw, token);
		_stub.RequestBuyItem = (r, c, u, product, buyType, value, retry) => Got(product, buyType, value, retry);
		_stub.RequestFriendSendHeart = (r, c, u, friend) => Got(u, friend);
		NetBase_Request.Send(R_ID.RequestFirstLogon, LoginType.eGuest, "dev01", "pw", string.Empty);
		Assert.Equal(new object[] { (byte)0, "dev01", "pw", "" }, Received());
		Assert.Equal("dev01", MonoSingleton<UserInfo>.Instance.UserID);
		NetBase_Request.Send(R_ID.RequestBuyItem, (byte)3, (byte)1, 500, true);
		Assert.Equal(new object[] { (byte)3, (byte)1, 500, true }, Received());
		MonoSingleton<UserInfo>.Instance.iUserIndex = 7;
		// The user index 7 is taken from UserInfo and put ahead of the caller's 42; the trailing
		// true never reaches the stub.
		NetBase_Request.Send(R_ID.RequestFriendSendHeart, 42, true);
		Assert.Equal(new object[] { 7, 42 }, Received());
	}

	[Fact]
	public void RecordsArriveFieldForField()
	{
		SPURCHASE_MARKET sent = new SPURCHASE_MARKET { PackageName = "pkg", OrderID = "o1", ProductID = "gem_10", DeveloperPayload = "pay", PurchaseState = 2, PurchaseToken = "tok", Signature = "sig" };
		_stub.RequestVerifyMarketInApp = (r, c, u, p, consume) => Got(p.PackageName, p.OrderID, p.ProductID, p.DeveloperPayload, p.PurchaseState, p.PurchaseToken, p.Signature, consume);
		NetBase_Request.Send(R_ID.RequestVerifyMarketInApp, sent, true);
		Assert.Equal(new object[] { "pkg", "o1", "gem_10", "pay", (byte)2, "tok", "sig", true }, Received());
	}

	[Fact]
	public void ArraysArriveWithTheirCount()
	{
		// mode is left out of the capture, and posx is joined so the array can be compared as
		// "1,3,4".
		_stub.RequestBattlePhaseEnd = (r, c, u, stage, mode, phase, alive, posx) => Got(stage, phase, alive, string.Join(",", posx));
		_stub.RequestBuyNomalBuff = (r, c, u, buffs) => Got(string.Join(",", buffs));
		FastArray<byte> posx = new FastArray<byte> { 1, 3, 4 };
		NetBase_Request.Send(R_ID.RequestBattlePhaseEnd, 15, (byte)2, true, posx);
		Assert.Equal(new object[] { 15, (byte)2, true, "1,3,4" }, Received());
		NetBase_Request.Send(R_ID.RequestBuyNomalBuff, new object[] { new FastArray<short>() });
		// A zero-length array arrives empty, which joins to "".
		Assert.Equal(new object[] { "" }, Received());
	}

	[Fact]
	public void StateIsAddedToTheRequest()
	{
		UserInfo user = MonoSingleton<UserInfo>.Instance;
		TempStorage temp = MonoSingleton<TempStorage>.Instance;
		user.iUserIndex = 77; user.UserID = "dev01"; user.Credential = Guid.NewGuid(); user.TutorialBit = 1L << 40;
		temp.StageType = eStageType.eHard; temp.NormalStageNum = 12; temp.DeckIndex = 2;
		_stub.RequestBattleStageStart = (r, c, u, stage, mode, deck, help, friend) => Got(u, stage, mode, deck, help, friend);
		_stub.RequestDeckFormationChange = (r, c, u, deck, formation) => Got(u, deck, formation);
		_stub.RequestTutorialUpdate = (r, c, u, bits) => Got(u, bits);
		_stub.RequestNextLogon = (r, c, id, credential) => Got(id, credential);
		// The stub sees 77, 12, eHard as a byte and deck 2 from UserInfo and TempStorage, followed
		// by the caller's false and 5.
		NetBase_Request.Send(R_ID.RequestBattleStageStart, new object[] { false, 5 });
		Assert.Equal(new object[] { 77, 12, (byte)eStageType.eHard, (byte)2, false, 5 }, Received());
		NetBase_Request.Send(R_ID.RequestDeckFormationChange, (byte)3);
		Assert.Equal(new object[] { 77, (byte)2, (byte)3 }, Received());
		// R_ID.RequestTutorialBit reaches the RequestTutorialUpdate stub, carrying
		// UserInfo.TutorialBit.
		NetBase_Request.Send(R_ID.RequestTutorialBit);
		Assert.Equal(new object[] { 77, 1L << 40 }, Received());
		NetBase_Request.Send(R_ID.RequestNextLogin);
		Assert.Equal(new object[] { "dev01", user.Credential }, Received());
	}

	/// <summary>
	/// Starts a reply in the EntryS2C layout: the RMI id first, with the arguments written after it
	/// by the caller.
	/// </summary>
	static Message Reply(Nettention.Proud.RmiID id)
	{
		Message msg = new Message();
		msg.Write(id);
		return msg;
	}

	[Fact]
	public void RepliesReachNetBaseHandlers()
	{
		UserInfo user = MonoSingleton<UserInfo>.Instance;
		// The potion handler writes into CashInfo.sPotion, so CashInfo needs an object before that
		// reply arrives.
		user.CashInfo = new SCASHINFO();
		Message potion = Reply(RmiID.NotifyPotionInfo);
		potion.Write((byte)1);
		Marshaler.Write(potion, new SPOTIONINFO { iGamePotion = 4, iDuelPotion = 2, iTowerPotion = 1, iNextGamePotion = 300 });
		SAREAOPEN area = new SAREAOPEN { iArea = 3, iOpenType = 1, bUpdate = true };
		area.sHelpUser[1] = "friend";
		Message areas = Reply(RmiID.AreaOpenList_Add);
		// Count written before the marshaled array.
		areas.Write(1);
		Marshaler.Write(areas, new FastArray<SAREAOPEN> { area });
		Message skills = Reply(RmiID.NotifyTeamSkillInfo);
		skills.Write(2);
		Marshaler.Write(skills, new FastArray<STEAMSKILL> { new STEAMSKILL { iSkillIndex = 5, iSkillLevel = 2 }, new STEAMSKILL { iSkillIndex = 9, iSkillLevel = 1 } });
		_sender.Send(_client, potion);
		_sender.Send(_client, areas);
		_sender.Send(_client, skills);
		// The skills reply is sent last, so the wait only checks its effect before reading the
		// other two results.
		Assert.True(Pump(() => user.TeamSkills.Count == 2));
		SPOTIONINFO p = user.CashInfo.sPotion;
		Assert.Equal(new object[] { (short)4, (short)2, (short)1, 300 }, new object[] { p.iGamePotion, p.iDuelPotion, p.iTowerPotion, p.iNextGamePotion });
		SAREAOPEN a = user.SareaOpen[3];
		// Help user slots that were never set read back as "".
		Assert.Equal(new object[] { (byte)1, true, "", "friend", "" }, new object[] { a.iOpenType, a.bUpdate, a.sHelpUser[0], a.sHelpUser[1], a.sHelpUser[2] });
		Assert.Equal((byte)2, user.TeamSkills[5].iSkillLevel);
	}

	[Fact]
	public void UnknownIdIsRewound()
	{
		Message msg = Reply(RmiID.RequestFirstLogon_R2A_S);
		msg.Write((byte)0);
		// This id is outside the stub's set, so ProcessReceivedMessage returns false, and the read
		// offset returning to 0 leaves the message unread.
		Assert.False(new EntryS2C.Stub().ProcessReceivedMessage(new ReceivedMessage { ReadOnlyMessage = msg }, null));
		Assert.Equal(0, msg.ReadOffset);
	}
}
