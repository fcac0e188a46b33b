// Stand-in for the game's server: decodes requests with EntryC2S.Stub and answers through EntryS2C.Proxy from the accounts it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Nettention.Proud;
using MysticTower;

// What the server reads from data/table, so that what it hands out exists in the client's tables.
static partial class ServerData
{
	public static List<string[]> Init = new List<string[]>();
	public static Dictionary<int, byte> MercJob = new Dictionary<int, byte>();
	public static List<Regex> Filter = new List<Regex>();

	public static void Load(string dir)
	{
		Rows(dir, "tb_char_initialize", r => Init.Add(new[] { r.Str(), r.Str(), r.Str(), r.HasMore ? r.Str() : "0" }));
		Rows(dir, "tb_merc", r => { int i = r.Int(); r.Byte(); MercJob[i] = r.Byte(); });
		LoadMail(dir);
		Rows(dir, "FilteringTable", r => { r.Int(); Filter.Add(new Regex(r.Str(), RegexOptions.IgnoreCase)); });
		LoadCharacter(dir);
		LoadMerc(dir);
		LoadShop(dir);
		LoadAdventure(dir);
		LoadArea(dir);
		LoadDuel(dir);
	}

	static void Rows(string dir, string name, Action<TableRow> row) { TableBase.ReadRows(File.ReadAllText(Path.Combine(dir, name + ".txt")), row); }
}

partial class GameServer
{
	// Result codes as NetBase reads them: 1 is success, the others pick the text Utility.GetPacketErr shows.
	const byte OK = 1, ERR_PW = 3, ERR_FAIL = 2, ERR_HAVE_CHAR = 2, ERR_DUP_NAME = 3, ERR_BAD_NAME = 4, ERR_NAME_LEN = 5;
	static readonly RmiContext R = RmiContext.ReliableSend;

	readonly NetServer _net = new NetServer();
	readonly EntryC2S.Stub _stub = new EntryC2S.Stub();
	readonly EntryS2C.Proxy _s2c = new EntryS2C.Proxy();
	readonly List<Account> _accounts = new List<Account>();
	readonly Dictionary<HostID, Account> _hosts = new Dictionary<HostID, Account>();

	public int Port { get { return _net.Port; } }

	public GameServer(string dataDir)
	{
		ServerData.Load(dataDir);
		// Each handler field of the stub is served by the method of the same name below, where there is one.
		foreach (FieldInfo f in typeof(EntryC2S.Stub).GetFields())
		{
			MethodInfo m = typeof(GameServer).GetMethod(f.Name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (m != null)
				f.SetValue(_stub, Delegate.CreateDelegate(f.FieldType, this, m));
		}
		_net.AttachStub(_stub);
		_net.AttachProxy(_s2c);
		_net.ClientLeaveHandler = h => { Account a; if (_hosts.TryGetValue(h, out a)) a.LeftAt = DateTime.UtcNow; _hosts.Remove(h); };
		// Each request is logged; a handler that throws is logged and the server goes on.
		_stub.enableNotifyCallFromStub = true;
		_net.ExceptionHandler = (h, e) => Console.Error.WriteLine("[{0}] {1}", h, e);
	}

	// Listens on 127.0.0.1 and handles the requests on a thread of its own.
	public void Start(int port)
	{
		_net.Start(port, GameSetting.ServerGuid[GameSetting.SelectServerIndex]);
		// The operator's commands (Session.cs) take the same lock.
		new Thread(() => { while (true) { lock (_net) { _net.FrameMove(); Midnight(false); } Thread.Sleep(5); } }) { IsBackground = true }.Start();
	}

	// The account logged on from this host; a request without one is refused.
	Account Acc(HostID h)
	{
		Account a;
		if (!_hosts.TryGetValue(h, out a))
			_s2c.NotifyUnauthedAccess(h, R);
		return a;
	}

	// The host the account logged on from last; HostID_None when it is offline.
	HostID HostOf(Account a)
	{
		HostID last = HostID.HostID_None;
		foreach (KeyValuePair<HostID, Account> p in _hosts)
			if (p.Value == a && p.Key > last)
				last = p.Key;
		return last;
	}

	static FastArray<T> Arr<T>(List<T> list) { FastArray<T> a = new FastArray<T>(); a.AddRange(list); return a; }

	bool RequestFirstLogon(HostID h, RmiContext c, byte type, string id, string pw, string token)
	{
		Account a = _accounts.Find(x => x.Type == type && x.Id == id);
		if (a != null && a.DeleteAsked != null)
			return DeletionPending(h, a, pw);
		if (a == null)
			_accounts.Add(a = new Account { Index = _accounts.Count + 1, Type = type, Id = id, Pw = pw });
		else if (type == (byte)LoginType.eGuest && a.Pw != pw)
			return _s2c.NotifyFirstLogon(h, R, ERR_PW, 0, 0, Guid.Empty);
		a.Credential = Guid.NewGuid();
		_hosts[h] = a;
		return _s2c.NotifyFirstLogon(h, R, OK, a.Index, (byte)(a.Char != null ? 1 : 0), a.Credential);
	}

	bool RequestNextLogon(HostID h, RmiContext c, string id, Guid credential)
	{
		Account a = _accounts.Find(x => x.Id == id && x.Credential == credential);
		if (a != null)
			_hosts[h] = a;
		return _s2c.NotifyNextLogon(h, R, a != null ? OK : ERR_FAIL);
	}

	bool RequestCreateChar(HostID h, RmiContext c, int idx, string name, byte gender, byte hairType, byte hairColor, byte faceType, byte cls)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		byte avail = Utility.IsAvailable(GameSetting.MAX_NAME_LEN, name);
		byte result = a.Char != null ? ERR_HAVE_CHAR : avail == 1 ? ERR_NAME_LEN : avail != 0 || ServerData.Filter.Exists(f => f.IsMatch(name)) ? ERR_BAD_NAME
			: _accounts.Exists(x => x.Char != null && string.Equals(x.Char.sName, name, StringComparison.OrdinalIgnoreCase)) ? ERR_DUP_NAME : OK;
		if (result == OK)
		{
			a.CreateChar(new SCHARINFO { sName = name, iGender = gender, iHairType = hairType, iHairColor = hairColor, iFaceType = faceType, iClass = cls, iLevel = 1, iTactics = Account.Tactics(cls), iLastDeck = 1 }, ServerData.Init);
			a.Welcome(ServerData.Init);
		}
		return _s2c.NotifyCreateChar(h, R, result, a.Index);
	}

	// The character, then the login burst in the order GameManager.RecvCharInfoPackets counts it.
	bool RequestCharInfo(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		if (a.Char == null)
			return _s2c.NotifyCharInfo(h, R, ERR_FAIL, new SCHARINFO(), a.Stage, a.TutorialBit);
		_s2c.NotifyCharInfo(h, R, OK, a.Char, a.Stage, a.TutorialBit);
		a.Potions();
		_s2c.NotifyCharCash(h, R, a.Cash, a.Buy);
		_s2c.SkillList_Add(h, R, a.Skills.Count, Arr(a.Skills));
		_s2c.SkillList_End(h, R);
		_s2c.ItemList_Add(h, R, a.Items.Count, Arr(a.Items));
		_s2c.ItemList_End(h, R);
		_s2c.MercenaryList_Add(h, R, a.Mercs.Count, Arr(a.Mercs));
		_s2c.MercenaryList_End(h, R);
		_s2c.MercDeckList_Add(h, R, a.Decks.Count, Arr(a.Decks));
		_s2c.MercDeckList_End(h, R);
		a.Friends.ForEach(Refresh);
		_s2c.FriendList_Add(h, R, a.Friends.Count, Arr(a.Friends));
		_s2c.FriendList_End(h, R);
		_s2c.FriendRequestList_Add(h, R, a.FriendRequests.Count, Arr(a.FriendRequests));
		_s2c.FriendRequestList_End(h, R);
		_s2c.NotifyMercenaryBookInfo(h, R, a.Book, 0, 0, 0);
		// The area being opened is marked while a friend's key waits in the mail (the client then shows LOBBY_KEY_NEWS).
		a.Areas[a.Areas.Count - 1].bUpdate = a.Posts.Exists(p => p.iPostType == (byte)PostType.Post_KeySend);
		_s2c.AreaOpenList_Add(h, R, a.Areas.Count, Arr(a.Areas));
		_s2c.AreaOpenList_End(h, R);
		_s2c.NotifyTeamSkillInfo(h, R, a.TeamSkills.Count, Arr(a.TeamSkills));
		_s2c.NotifyCharDuelInfo(h, R, DuelInfo(a));
		List<SFRIENDDUEL> duels = FriendDuels(a);
		_s2c.FriendDuelRank_Add(h, R, duels.Count, Arr(duels));
		_s2c.FriendDuelRank_End(h, R);
		_s2c.NotifyAttendanceInfo(h, R, a.Attend);
		_s2c.NotifyBuffEventList(h, R, ServerData.BuffEvents.Count, Arr(ServerData.BuffEvents));
		_s2c.NotifyMercHelpInfo(h, R, a.HelpMerc > 0, a.HelpMerc);
		_s2c.MissionList_Add(h, R, a.Missions.Count, Arr(a.Missions));
		return _s2c.MissionList_End(h, R);
	}

	bool RequestPotionInfo(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		return a == null || _s2c.NotifyPotionInfo(h, R, OK, a.Potions());
	}

	bool RequestPostBoxList(HostID h, RmiContext c, int idx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		_s2c.PostBoxList_Add(h, R, a.Posts.Count, Arr(a.Posts));
		return _s2c.PostBoxList_End(h, R);
	}

	bool RequestTutorialUpdate(HostID h, RmiContext c, int idx, long bits)
	{
		Account a = Acc(h);
		if (a != null)
			a.TutorialBit = bits;
		return true;
	}
}
