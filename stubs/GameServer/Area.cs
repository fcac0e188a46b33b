// Stand-in for the game's server: the map's areas opened with gems or with friends' keys, keys asked of friends and given through the mail, and the happy-time events, from tb_area and tb_event_buff.
using System;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using MysticTower;

static partial class ServerData
{
	public static Dictionary<short, int[]> Areas = new Dictionary<short, int[]>();	// area -> friends' keys, gems that open it
	public static List<SEVENT_BUFF> BuffEvents = new List<SEVENT_BUFF>();

	static void LoadArea(string dir)
	{
		Rows(dir, "tb_area", r => { short area = r.Short(); Areas[area] = new[] { r.Int(), r.Int() }; });
		Rows(dir, "tb_event_buff", r => BuffEvents.Add(new SEVENT_BUFF { iIndex = r.Int(), iDayOfWeek = r.Byte(), iStartHour = r.Byte(), iEndHour = r.Byte(), iEvnetType = r.Byte(), iEvnetRate = r.Byte() }));
	}

	// Happy-time event type 1 raises the gold of the waves.
	public const byte EVENT_GOLD = 1;

	// The amount raised by the rate of each event of the type running now: its day (7 every day) and hours in UTC, as the
	// client's map compares them.
	public static int HappyTime(byte type, int amount)
	{
		DateTime now = DateTime.UtcNow;
		return amount + BuffEvents.Where(e => e.iEvnetType == type && (e.iDayOfWeek == (byte)now.DayOfWeek || e.iDayOfWeek == 7)
			&& now.Hour >= e.iStartHour && now.Hour < e.iEndHour).Sum(e => amount * e.iEvnetRate / 100);
	}
}

partial class Account
{
	// Area n holds normal stages 20n+1 to 20n+20, as the client's map draws them; area 0 is always open.
	public const int AREA_STAGES = 20;

	public bool StageAreaOpen(int stage)
	{
		short area = (short)((stage - 1) / AREA_STAGES);
		return area == 0 || Areas.Exists(x => x.iArea == area && x.iOpenType != (byte)eMapKeyOpenType.Help);
	}

	// A post from another player, numbered with this account's other posts.
	public void PostFrom(Account from, PostType type, int amount)
	{
		Posts.Add(new SPOST { iPostIndex = ++_lastPost, iPostType = (byte)type, iAmount = amount, iSendUserIndex = from.Index, sSendUserID = from.SocialId,
			sCharName = from.Char.sName, sDeleteTime = GameServer.ServerTime(DateTime.UtcNow.AddDays(7)) });
	}
}

partial class GameServer
{
	// NotifyAreaOpen results in the order of the texts the client shows: open type, area, already open, keys, gems.
	const byte ERR_OPEN_TYPE = 2, ERR_AREA = 3, ERR_AREA_OPEN = 4, ERR_KEYS = 5, ERR_GEMS = 6;
	// NotifyKeyPostSend and NotifyKeyPostResult (the client shows the number): not a friend or no such request; asked
	// already in the last day or the asker gone.
	const byte ERR_KEY_NO_FRIEND = 2, ERR_KEY_TOO_SOON = 3, ERR_KEY_NO_POST = 2, ERR_KEY_ASKER_GONE = 3;

	// An area opens once the stages before it are cleared: at once for its gems, or with the keys of as many friends as
	// tb_area asks (their names in its helper slots).
	bool RequestAreaOpen(HostID h, RmiContext c, int idx, byte type, short area)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SAREAOPEN info = a.Areas.Find(x => x.iArea == area);
		int[] price;
		ServerData.Areas.TryGetValue(area, out price);
		byte result = type != (byte)eMapKeyOpenType.Cash && type != (byte)eMapKeyOpenType.Friend ? ERR_OPEN_TYPE
			: info == null || price == null || a.Stage.iClearStage < area * Account.AREA_STAGES ? ERR_AREA
			: info.iOpenType != (byte)eMapKeyOpenType.Help ? ERR_AREA_OPEN
			: type == (byte)eMapKeyOpenType.Friend && info.sHelpUser.Count(n => !string.IsNullOrEmpty(n)) < price[0] ? ERR_KEYS
			: type == (byte)eMapKeyOpenType.Cash && a.Cash.iCash < price[1] ? ERR_GEMS : OK;
		if (result != OK)
			return _s2c.NotifyAreaOpen(h, R, result, a.Cash.iCash, info ?? new SAREAOPEN { iArea = area });
		if (type == (byte)eMapKeyOpenType.Cash)
			a.Cash.iCash -= price[1];
		info.iOpenType = type;
		return _s2c.NotifyAreaOpen(h, R, OK, a.Cash.iCash, info);
	}

	// A friend is asked for a key once a day: the request reaches them as mail.
	bool RequestKeyPostSend(HostID h, RmiContext c, int idx, int friendIdx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SFRIEND f = a.Friend(friendIdx);
		Account to = f != null && (f.iFriendType == (byte)FriendType.FRIEND || f.iFriendType == (byte)FriendType.SOCIAL) ? WithChar(friendIdx) : null;
		TimeSpan wait;
		byte result = to == null ? ERR_KEY_NO_FRIEND : TimesUtility.TryGetTimeCheck(f.sKeyTime, 1, out wait) ? ERR_KEY_TOO_SOON : OK;
		if (result == OK)
		{
			f.sKeyTime = ServerTime(DateTime.UtcNow);
			to.PostFrom(a, PostType.Post_KeyRequest, 0);
			PushPosts(to);
		}
		return _s2c.NotifyKeyPostSend(h, R, result, friendIdx);
	}

	// The friend gives the key: the request leaves their mail and the key reaches the asker's, who takes it into the
	// helpers of the area being opened (RequestPostBoxGetPost).
	bool RequestKeyPostResult(HostID h, RmiContext c, int idx, int sender, int postIndex)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SPOST p = a.Posts.Find(x => x.iPostIndex == postIndex && x.iPostType == (byte)PostType.Post_KeyRequest && x.iSendUserIndex == sender);
		Account to = p == null ? null : WithChar(sender);
		byte result = p == null ? ERR_KEY_NO_POST : to == null ? ERR_KEY_ASKER_GONE : OK;
		if (result == OK)
		{
			a.Posts.Remove(p);
			to.PostFrom(a, PostType.Post_KeySend, 1);
			PushPosts(to);
			// The area being opened is marked while the key waits; the asker's lobby then tells of it (LOBBY_KEY_NEWS).
			SAREAOPEN opening = to.Areas[to.Areas.Count - 1];
			opening.bUpdate = true;
			HostID toHost = HostOf(to);
			if (toHost != HostID.HostID_None)
			{
				_s2c.AreaOpenList_Add(toHost, R, 1, Arr(new List<SAREAOPEN> { opening }));
				_s2c.AreaOpenList_End(toHost, R);
			}
		}
		return _s2c.NotifyKeyPostResult(h, R, result, postIndex);
	}

	// The mail list again for the account, if it is online.
	void PushPosts(Account a)
	{
		HostID h = HostOf(a);
		if (h != HostID.HostID_None)
			RequestPostBoxList(h, R, a.Index);
	}
}
