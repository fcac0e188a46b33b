/*
 * Send reads the proxy, the user and the battle state from singletons on every call, works out the
 * stage number from the stage type, and then switches on the request id to pass the positional
 * arguments to the matching proxy method. Because the state is read fresh each time, the stage,
 * mode and deck that go out are whatever TempStorage holds at that moment, so screens must set
 * them before sending. An id with no case sends nothing and raises no error.
 */
using System;
using Nettention.Proud;
using MysticTower;
using PROTOCOL;

/// <summary>
/// Sends one request to the server through NetBase's C2S proxy. Callers pass only what the screen
/// knows; the user index and the stage, mode and deck of the current battle are added here, and
/// the boxed arguments are converted to the wire types that EntryC2S.Stub reads.
/// </summary>
public static class NetBase_Request
{
	/// <summary>
	/// args is read by position only: too few items throws IndexOutOfRangeException, a null item
	/// becomes zero or false through Convert, and a value too large for the target type, such as
	/// 300 for a byte, throws OverflowException.
	/// </summary>
	public static void Send(R_ID id, params object[] args)
	{
		EntryC2S.Proxy proxy = MonoSingleton<NetBase>.Instance._C2SProxy;
		HostID server = HostID.HostID_Server;
		// Every request in this method goes out reliably on this same context.
		RmiContext ctx = RmiContext.ReliableSend;
		UserInfo user = MonoSingleton<UserInfo>.Instance;
		TempStorage temp = MonoSingleton<TempStorage>.Instance;
		// The user index is read once here and placed before the arguments of almost every
		// request; only first logon, next logon and delete cancel are sent without it.
		int idx = user.iUserIndex;
		// The stage type is also the mode byte, as the stage table is keyed (StageManager).
		byte mode = (byte)temp.StageType;
		// The current deck goes only to start, register, release, move, formation, duel and friend
		// battle requests, and never to end or phase requests.
		byte deck = temp.DeckIndex;
		// Picks the stage counter by stage type. With eSecret and SecretStageNum 12 the value is
		// 12 even if NormalStageNum is 5; eInfiniteTower takes TowerStageNum, and every other type
		// falls back to NormalStageNum.
		int stage = temp.StageType == eStageType.eSecret ? temp.SecretStageNum : temp.StageType == eStageType.eInfiniteTower ? temp.TowerStageNum : temp.NormalStageNum;

		switch (id)
		{
		case R_ID.RequestFirstLogon:
			// Kept for RequestNextLogin and RequestUserInfoDeleteCancel.
			user.UserType = (LoginType)Convert.ToByte(args[0]);
			user.UserID = (string)args[1];
			// args[0] is converted twice, once for the stored login type and once for the wire, so
			// both hold the same byte.
			proxy.RequestFirstLogon(server, ctx, Convert.ToByte(args[0]), (string)args[1], (string)args[2], (string)args[3]);
			break;
		case R_ID.RequestNextLogin:
			// Sends only what UserInfo holds and reads no caller arguments, so UserID must already
			// be set, as RequestFirstLogon sets it, before this id is used.
			proxy.RequestNextLogon(server, ctx, user.UserID, user.Credential);
			break;
		case R_ID.RequestUserInfoDelete:
			proxy.RequestUserInfoDelete(server, ctx, idx, Convert.ToByte(args[0]), (string)args[1]);
			break;
		case R_ID.RequestUserInfoDeleteCancel:
			// The argument order here is string then byte, the reverse of RequestUserInfoDelete,
			// and no user index is sent.
			proxy.RequestUserInfoDeleteCancel(server, ctx, (string)args[0], Convert.ToByte(args[1]));
			break;
		case R_ID.RequestCharInfo:
			// Some callers pass the user index, others nothing; it is sent once either way.
			proxy.RequestCharInfo(server, ctx, idx);
			break;
		case R_ID.RequestCreateChar:
			// Five bytes follow the name, converted in order from args[1] through args[5].
			proxy.RequestCreateChar(server, ctx, idx, (string)args[0], Convert.ToByte(args[1]), Convert.ToByte(args[2]), Convert.ToByte(args[3]), Convert.ToByte(args[4]), Convert.ToByte(args[5]));
			break;
		case R_ID.RequestUserChat:
			// The sender name comes from CharInfo, so a null CharInfo throws
			// NullReferenceException here.
			proxy.RequestUserChat(server, ctx, idx, user.CharInfo.sName, (string)args[0]);
			break;
		case R_ID.RequestBattleStageStart:
			// Stage, mode and deck come from TempStorage, and the caller supplies only the bool
			// and the int.
			proxy.RequestBattleStageStart(server, ctx, idx, stage, mode, deck, Convert.ToBoolean(args[0]), Convert.ToInt32(args[1]));
			break;
		case R_ID.RequestBattleStageEnd:
			proxy.RequestBattleStageEnd(server, ctx, idx, stage, mode, Convert.ToBoolean(args[0]));
			break;
		case R_ID.RequestBattlePhaseStart:
			// Phase requests send the caller's number from args[0] instead of the derived stage,
			// but still take the mode from the stage type.
			proxy.RequestBattlePhaseStart(server, ctx, idx, Convert.ToInt32(args[0]), mode, Convert.ToByte(args[1]));
			break;
		case R_ID.RequestBattlePhaseEnd:
			// args[3] is cast rather than converted, so it must already be a FastArray<byte>; any
			// other type throws InvalidCastException.
			proxy.RequestBattlePhaseEnd(server, ctx, idx, Convert.ToInt32(args[0]), mode, Convert.ToByte(args[1]), Convert.ToBoolean(args[2]), (FastArray<byte>)args[3]);
			break;
		case R_ID.RequestSecretStageStart:
			// Here stage is SecretStageNum only while StageType is eSecret; with any other type
			// the normal or tower counter goes out.
			proxy.RequestSecretStageStart(server, ctx, idx, stage, mode, deck);
			break;
		case R_ID.RequestSecretStageEnd:
			proxy.RequestSecretStageEnd(server, ctx, idx, stage, mode, Convert.ToBoolean(args[0]));
			break;
		case R_ID.RequestFriendAdd:
			proxy.RequestFriendAdd(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToInt32(args[1]), (string)args[2]);
			break;
		case R_ID.RequestFriendAddResult:
			proxy.RequestFriendAddResult(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToBoolean(args[2]));
			break;
		case R_ID.RequestFriendSummon:
			proxy.RequestFriendSummon(server, ctx, idx, Convert.ToInt32(args[0]));
			break;
		case R_ID.RequestFriendRecommand:
			// The level is read from CharInfo at send time, and callers pass nothing.
			proxy.RequestFriendRecommand(server, ctx, idx, user.CharInfo.iLevel);
			break;
		case R_ID.RequestFriendSendHeart:
			// The second argument (always true) has no place on the wire.
			proxy.RequestFriendSendHeart(server, ctx, idx, Convert.ToInt32(args[0]));
			break;
		case R_ID.RequestFriendDelete:
			proxy.RequestFriendDelete(server, ctx, idx, Convert.ToInt32(args[0]));
			break;
		case R_ID.RequestFriendSearch:
			proxy.RequestFriendSearch(server, ctx, idx, (string)args[0]);
			break;
		case R_ID.RequestPostBoxList:
			proxy.RequestPostBoxList(server, ctx, idx);
			break;
		case R_ID.RequestPostBoxGetPost:
			proxy.RequestPostBoxGetPost(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToInt32(args[1]), Convert.ToInt32(args[2]), Convert.ToInt32(args[3]));
			break;
		case R_ID.RequestKeyPostResult:
			proxy.RequestKeyPostResult(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToInt32(args[1]));
			break;
		case R_ID.RequestBuyRandomBuff:
			// The buff index is narrowed to a short, so values above 32767 throw.
			proxy.RequestBuyRandomBuff(server, ctx, idx, Convert.ToInt16(args[0]));
			break;
		case R_ID.RequestBuyNomalBuff:
			proxy.RequestBuyNomalBuff(server, ctx, idx, (FastArray<short>)args[0]);
			break;
		case R_ID.RequestItemEquip:
			proxy.RequestItemEquip(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToByte(args[2]));
			break;
		case R_ID.RequestItemRelease:
			proxy.RequestItemRelease(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToByte(args[2]));
			break;
		case R_ID.RequestItemSell:
			proxy.RequestItemSell(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestItemEnchant:
			// Enchant-style calls take two int-and-byte pairs: args[0] with args[1], and args[2]
			// with args[3].
			proxy.RequestItemEnchant(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToByte(args[3]));
			break;
		case R_ID.RequestSkillLearn:
			proxy.RequestSkillLearn(server, ctx, idx, Convert.ToInt16(args[0]), Convert.ToByte(args[1]), Convert.ToBoolean(args[2]));
			break;
		case R_ID.RequestSkillSetting:
			proxy.RequestSkillSetting(server, ctx, idx, Convert.ToInt16(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestSkillRelease:
			proxy.RequestSkillRelease(server, ctx, idx, Convert.ToInt16(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestTeamSkillLearn:
			proxy.RequestTeamSkillLearn(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestMercenarySell:
			proxy.RequestMercenarySell(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestMercenaryRelease:
			// The current deck is inserted between the caller's second and third arguments, so
			// callers pass three values for the four wire slots that follow the index.
			proxy.RequestMercenaryRelease(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), deck, Convert.ToByte(args[2]));
			break;
		case R_ID.RequestMercenaryRegist:
			proxy.RequestMercenaryRegist(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), deck, Convert.ToByte(args[2]));
			break;
		case R_ID.RequestMercenaryPosition:
			proxy.RequestMercenaryPosition(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToByte(args[2]));
			break;
		case R_ID.RequestAreaOpen:
			proxy.RequestAreaOpen(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToInt16(args[1]));
			break;
		case R_ID.RequestKeyPostSend:
			proxy.RequestKeyPostSend(server, ctx, idx, Convert.ToInt32(args[0]));
			break;
		case R_ID.RequestBuyGameGold:
			proxy.RequestBuyGameGold(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]));
			break;
		case R_ID.RequestBuyMercenary:
			proxy.RequestBuyMercenary(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToBoolean(args[3]));
			break;
		case R_ID.RequestBuyItem:
			proxy.RequestBuyItem(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToBoolean(args[3]));
			break;
		case R_ID.RequestBuyGamePotion:
			proxy.RequestBuyGamePotion(server, ctx, idx, Convert.ToByte(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]));
			break;
		case R_ID.RequestMercenaryLevelUP:
			proxy.RequestMercenaryLevelUP(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestMercenaryEnchant:
			proxy.RequestMercenaryEnchant(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToByte(args[3]));
			break;
		case R_ID.RequestDeulRank:
			proxy.RequestDeulRank(server, ctx, idx);
			break;
		case R_ID.RequestDuelStageStart:
			// Duel starts send the deck but no stage or mode.
			proxy.RequestDuelStageStart(server, ctx, idx, deck, Convert.ToBoolean(args[0]));
			break;
		case R_ID.RequestDuelStageEnd:
			proxy.RequestDuelStageEnd(server, ctx, idx, Convert.ToBoolean(args[0]));
			break;
		case R_ID.RequestDuelRewardGet:
			proxy.RequestDuelRewardGet(server, ctx, idx);
			break;
		case R_ID.RequestMercenaryCombine:
			proxy.RequestMercenaryCombine(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToByte(args[3]));
			break;
		case R_ID.RequestMercenaryLimitOff:
			proxy.RequestMercenaryLimitOff(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToByte(args[3]));
			break;
		case R_ID.RequestOtherUserInfo:
			proxy.RequestOtherUserInfo(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]));
			break;
		case R_ID.RequestMissionReward:
			proxy.RequestMissionReward(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]));
			break;
		case R_ID.RequestChangeUserType:
			proxy.RequestChangeUserType(server, ctx, idx, Convert.ToByte(args[0]), (string)args[1], (string)args[2]);
			break;
		case R_ID.RequestPublishPayload:
			proxy.RequestPublishPayload(server, ctx, idx);
			break;
		case R_ID.RequestVerifyMarketInApp:
			proxy.RequestVerifyMarketInApp(server, ctx, idx, (SPURCHASE_MARKET)args[0], Convert.ToBoolean(args[1]));
			break;
		case R_ID.RequestVerifyStoreInApp:
			proxy.RequestVerifyStoreInApp(server, ctx, idx, (SPURCHASE_STORE)args[0], Convert.ToBoolean(args[1]));
			break;
		case R_ID.RequestMercenaryUpgrade:
			proxy.RequestMercenaryUpgrade(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), Convert.ToInt32(args[2]), Convert.ToByte(args[3]));
			break;
		case R_ID.RequestAttendanceReward:
			proxy.RequestAttendanceReward(server, ctx, idx);
			break;
		case R_ID.RequestCharPosition:
			proxy.RequestCharPosition(server, ctx, idx, Convert.ToByte(args[0]));
			break;
		case R_ID.RequestTowerStageStart:
			// Tower requests read TowerStageNum directly, whatever StageType currently is.
			proxy.RequestTowerStageStart(server, ctx, idx, temp.TowerStageNum, deck);
			break;
		case R_ID.RequestTowerStageEnd:
			// Tower end sends the caller's bool and int after the stage, with no mode.
			proxy.RequestTowerStageEnd(server, ctx, idx, temp.TowerStageNum, Convert.ToBoolean(args[0]), Convert.ToInt32(args[1]));
			break;
		case R_ID.RequestMercenaryMove:
			proxy.RequestMercenaryMove(server, ctx, idx, Convert.ToInt32(args[0]), Convert.ToByte(args[1]), deck, Convert.ToByte(args[2]));
			break;
		case R_ID.RequestDeckFormationChange:
			// Both callers pass the formation (the toggles are named by it); the deck is the current one.
			proxy.RequestDeckFormationChange(server, ctx, idx, deck, Convert.ToByte(args[0]));
			break;
		case R_ID.RequestPotionInfo:
			proxy.RequestPotionInfo(server, ctx, idx);
			break;
		case R_ID.RequestTutorialBit:
			// The proxy method's name differs from the id, and the whole bit set is taken from
			// UserInfo without reading any arguments.
			proxy.RequestTutorialUpdate(server, ctx, idx, user.TutorialBit);
			break;
		case R_ID.RequestFriendBattleStart:
			// The opponent comes from TempStorage.BattleFriendIndex, which must be set before this
			// id is sent.
			proxy.RequestFriendBattleStart(server, ctx, idx, deck, temp.BattleFriendIndex);
			break;
		case R_ID.RequestFriendBattleEnd:
			proxy.RequestFriendBattleEnd(server, ctx, idx, Convert.ToBoolean(args[0]));
			break;
		}
	}
}
