// Stand-in for the game's server: friends (recommend, search, request, answer, delete, hearts), chat and other players' profiles, between the accounts it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using MysticTower;

partial class Account
{
	public int FriendDeletes;
	public DateTime FriendDeleteDay;

	// Friends and social friends, without the requests waiting for an answer.
	public int FriendCount { get { return Friends.Count(f => f.iFriendType == (byte)FriendType.FRIEND || f.iFriendType == (byte)FriendType.SOCIAL); } }

	public SFRIEND Friend(int index) { return Friends.Find(f => f.iUserIndex == index); }

	// The login id others may see: the social one, none for a guest.
	public string SocialId { get { return Type == (byte)LoginType.eGuest ? string.Empty : Id; } }

	// This account, online now, as another account's friend-list entry of the given type.
	public SFRIEND AsFriend(byte type)
	{
		SFRIEND f = new SFRIEND { iUserIndex = Index, sUserID = SocialId, iFriendType = type, iClass = Char.iClass, iGender = Char.iGender,
			iHairType = Char.iHairType, iHairColor = Char.iHairColor, iFaceType = Char.iFaceType, iLevel = Char.iLevel, sName = Char.sName,
			sHelpTime = string.Empty, sHeartTime = string.Empty, sKeyTime = string.Empty, sLogoutTime = GameServer.ServerTime(DateTime.UtcNow) };
		foreach (SITEM item in Items)
			if (item.iEquipPosx > 0)
				f.sEquip[item.iEquipPosx - 1] = item.iItemIndex;
		return f;
	}

	// The equipment others see, weapon last; without a weapon the class default, as the client shows its own (NetBase.OnItemListEnd).
	public SITEM[] Equip()
	{
		SITEM[] equip = new SITEM[6];
		for (int i = 0; i < equip.Length; i++)
			equip[i] = Items.Find(x => x.iEquipPosx == i + 1) ?? new SITEM();
		if (equip[5].iItemIndex == 0)
			equip[5] = new SITEM { iItemIndex = GameSetting.DefaultWeapon[Char.iClass - 1], iPosx = 255, iEquipPosx = (byte)eEquipPos.EQUIPPOS_LEFT_HAND };
		return equip;
	}
}

partial class GameServer
{
	const int RECOMMEND_COUNT = 10, FRIEND_DELETES_A_DAY = 5;
	const byte SOCIAL_WAIT = 4;	// a request through the social login, as UILobby_Friend_SocialWait lists it
	// Results of RequestFriendAdd, RequestFriendAddResult, RequestFriendDelete and RequestFriendSendHeart, in the order of the texts NetBase shows.
	const byte ERR_ADD_MAX_FRIEND = 2, ERR_ADD_NOT_FOUND = 3;
	const byte ERR_ANSWER_ASKER_FULL = 2, ERR_ANSWER_ASKER_GONE = 3, ERR_ANSWER_NO_REQUEST = 4, ERR_ANSWER_MY_LIST_FULL = 5;
	const byte ERR_DELETE_LIMIT = 2, ERR_DELETE_NO_FRIEND = 3;
	const byte ERR_HEART_NO_FRIEND = 2, ERR_HEART_TOO_SOON = 3;

	// Server times as the client's TimesUtility reads them.
	public static string ServerTime(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss"); }

	Account WithChar(int index) { return _accounts.Find(x => x.Index == index && x.Char != null); }

	DateTime LastSeen(Account a) { return HostOf(a) != HostID.HostID_None ? DateTime.UtcNow : a.LeftAt; }

	SFRIEND_S AsFound(Account a)
	{
		return new SFRIEND_S { iUserIndex = a.Index, iClass = a.Char.iClass, iGender = a.Char.iGender, iLevel = a.Char.iLevel, sName = a.Char.sName, sLogonTime = ServerTime(LastSeen(a)) };
	}

	// A friend-list entry brought up to the friend's account as it is now: the level, the name and the last logout (now while online).
	void Refresh(SFRIEND f)
	{
		Account o = WithChar(f.iUserIndex);
		if (o == null)
			return;
		f.iLevel = o.Char.iLevel;
		f.sName = o.Char.sName;
		f.sLogoutTime = ServerTime(LastSeen(o));
	}

	// Pushes one new entry to the owner's friend list, if the owner is online.
	void PushFriend(Account owner, SFRIEND f)
	{
		HostID h = HostOf(owner);
		if (h == HostID.HostID_None)
			return;
		_s2c.FriendList_Add(h, R, 1, Arr(new List<SFRIEND> { f }));
		_s2c.FriendList_End(h, R);
	}

	// Players near the asker's level who are neither friends nor asked already, the ones seen last first.
	bool RequestFriendRecommand(HostID h, RmiContext c, int idx, short level)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		List<SFRIEND_S> list = _accounts.Where(x => x != a && x.Char != null && a.Friend(x.Index) == null && x.Friend(a.Index) == null)
			.OrderBy(x => Math.Abs(x.Char.iLevel - level)).ThenByDescending(LastSeen).Take(RECOMMEND_COUNT).Select(AsFound).ToList();
		return _s2c.NotifyFriendRecommand(h, R, OK, list.Count, Arr(list));
	}

	bool RequestFriendSearch(HostID h, RmiContext c, int idx, string name)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		List<SFRIEND_S> list = _accounts.Where(x => x != a && x.Char != null && x.Char.sName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).Select(AsFound).ToList();
		return _s2c.NotifyFriendRecommand(h, R, OK, list.Count, Arr(list));
	}

	// A request in the game names the player; a social one names the social id. The asked player gets it as a waiting entry.
	bool RequestFriendAdd(HostID h, RmiContext c, int idx, byte userType, int friendIdx, string friendId)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		Account to = userType == (byte)LoginType.eGuest ? WithChar(friendIdx) : _accounts.Find(x => x.Type == userType && x.Id == friendId && x.Char != null);
		if (to == null || to == a)
			return _s2c.NotifyFriendAdd(h, R, ERR_ADD_NOT_FOUND, friendIdx);
		if (a.FriendCount >= GameSetting.MAX_FRIEND_COUNT)
			return _s2c.NotifyFriendAdd(h, R, ERR_ADD_MAX_FRIEND, to.Index);
		if (userType != (byte)LoginType.eGuest && !a.FriendRequests.Contains(friendId))
			a.FriendRequests.Add(friendId);
		// Asking again, or asking a friend, changes nothing.
		if (to.Friend(a.Index) == null)
		{
			SFRIEND f = a.AsFriend(userType == (byte)LoginType.eGuest ? (byte)FriendType.WAIT : SOCIAL_WAIT);
			to.Friends.Add(f);
			PushFriend(to, f);
		}
		return _s2c.NotifyFriendAdd(h, R, OK, to.Index);
	}

	// Accepting makes both friends (social ones when the request came through the social login); refusing drops the request.
	bool RequestFriendAddResult(HostID h, RmiContext c, int idx, int friendIdx, byte userType, bool accept)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SFRIEND f = a.Friend(friendIdx);
		if (f == null || (f.iFriendType != (byte)FriendType.WAIT && f.iFriendType != SOCIAL_WAIT))
			return _s2c.NotifyFriendAddResult(h, R, ERR_ANSWER_NO_REQUEST, accept, friendIdx);
		Account from = WithChar(friendIdx);
		if (!accept || from == null)
		{
			a.Friends.Remove(f);
			return _s2c.NotifyFriendAddResult(h, R, accept ? ERR_ANSWER_ASKER_GONE : OK, accept, friendIdx);
		}
		if (a.FriendCount >= GameSetting.MAX_FRIEND_COUNT)
			return _s2c.NotifyFriendAddResult(h, R, ERR_ANSWER_MY_LIST_FULL, accept, friendIdx);
		if (from.FriendCount >= GameSetting.MAX_FRIEND_COUNT)
		{
			a.Friends.Remove(f);
			return _s2c.NotifyFriendAddResult(h, R, ERR_ANSWER_ASKER_FULL, accept, friendIdx);
		}
		byte type = (byte)(f.iFriendType == (byte)FriendType.WAIT ? FriendType.FRIEND : FriendType.SOCIAL);
		f.iFriendType = type;
		SFRIEND mine = from.Friend(a.Index);
		if (mine != null)
			mine.iFriendType = type;
		else
		{
			from.Friends.Add(mine = a.AsFriend(type));
			PushFriend(from, mine);
		}
		return _s2c.NotifyFriendAddResult(h, R, OK, accept, friendIdx);
	}

	// Both lose each other; a few deletes a day.
	bool RequestFriendDelete(HostID h, RmiContext c, int idx, int friendIdx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SFRIEND f = a.Friend(friendIdx);
		if (f == null || (f.iFriendType != (byte)FriendType.FRIEND && f.iFriendType != (byte)FriendType.SOCIAL))
			return _s2c.NotifyFriendDelete(h, R, ERR_DELETE_NO_FRIEND, friendIdx);
		if (a.FriendDeleteDay != DateTime.UtcNow.Date)
		{
			a.FriendDeleteDay = DateTime.UtcNow.Date;
			a.FriendDeletes = 0;
		}
		if (a.FriendDeletes >= FRIEND_DELETES_A_DAY)
			return _s2c.NotifyFriendDelete(h, R, ERR_DELETE_LIMIT, friendIdx);
		a.FriendDeletes++;
		a.Friends.Remove(f);
		Account other = WithChar(friendIdx);
		if (other != null)
			other.Friends.RemoveAll(x => x.iUserIndex == a.Index);
		return _s2c.NotifyFriendDelete(h, R, OK, friendIdx);
	}

	// One heart a day to each friend: the friend gets it as mail, the sender gains one as well.
	bool RequestFriendSendHeart(HostID h, RmiContext c, int idx, int friendIdx)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		SFRIEND f = a.Friend(friendIdx);
		Account to = WithChar(friendIdx);
		if (f == null || to == null || (f.iFriendType != (byte)FriendType.FRIEND && f.iFriendType != (byte)FriendType.SOCIAL))
			return _s2c.NotifyFriendSendHeart(h, R, ERR_HEART_NO_FRIEND, friendIdx, a.Cash.iHeart);
		if (!string.IsNullOrEmpty(f.sHeartTime) && DateTime.UtcNow - DateTime.Parse(f.sHeartTime) < TimeSpan.FromDays(1))
			return _s2c.NotifyFriendSendHeart(h, R, ERR_HEART_TOO_SOON, friendIdx, a.Cash.iHeart);
		f.sHeartTime = ServerTime(DateTime.UtcNow);
		a.Cash.iHeart = (short)Math.Min(a.Cash.iHeart + 1, GameSetting.MAX_HEART);
		CountMission(h, a, eMissionType.MISSION_DAILY_FRIEND_HEART, 1);
		CountMission(h, a, eMissionType.MISSION_TYPE_FRIEND_HEART, 1);
		to.PostFrom(a, PostType.Post_Heart, 1);
		PushPosts(to);
		return _s2c.NotifyFriendSendHeart(h, R, OK, friendIdx, a.Cash.iHeart);
	}

	// A chat line goes to every other player online; the client masks it with its FilteringTable before sending.
	bool RequestUserChat(HostID h, RmiContext c, int idx, string name, string chat)
	{
		Account a = Acc(h);
		if (a == null || a.Char == null)
			return true;
		foreach (KeyValuePair<HostID, Account> p in _hosts.ToList())
			if (p.Key != h && p.Value.Char != null)
				_s2c.NotifyUserChat(p.Key, R, a.Index, 0, a.Char.sName, chat);
		return true;
	}

	// Another player's character, mercenaries and skills.
	bool RequestOtherUserInfo(HostID h, RmiContext c, int idx, int other, byte db)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		Account o = WithChar(other);
		if (o == null)
			return _s2c.NotifyOtherUserInfo(h, R, ERR_FAIL, other, new SOTHERUSERINFO());
		_s2c.NotifyOtherUserInfo(h, R, OK, other, new SOTHERUSERINFO { iUserIndex = o.Index, iUserType = o.Type, szName = o.Char.sName, iGender = o.Char.iGender,
			iHairType = o.Char.iHairType, iHairColor = o.Char.iHairColor, iFaceType = o.Char.iFaceType, iClass = o.Char.iClass, iLevel = o.Char.iLevel, iLastDeck = o.Char.iLastDeck, sEquip = o.Equip() });
		_s2c.NotifyOtherUserMercenary(h, R, o.Mercs.Count, Arr(o.Mercs));
		_s2c.NotifyOtherUserSkill(h, R, o.Skills.Count, Arr(o.Skills));
		return _s2c.NotifyOtherUserInfo_End(h, R);
	}
}
