/*
 * Decodes server-to-client remote calls and passes each one to a public delegate field that the
 * client assigns. ProcessReceivedMessage saves the read offset of the message and reads the
 * message id. A switch then reads that message's arguments, in a fixed order, into locals and
 * wraps them with the handler in a closure, together with the sender id and a new RmiContext.
 * After the switch it runs the core's read check, the optional profiling hooks around a timed
 * handler call, and a not-implemented warning when the handler returns false. If the id cannot be
 * read or has no case, the offset is rewound and the method returns false, so the message stays
 * whole for another stub.
 */
using System;
using Nettention.Proud;
using MysticTower;
using Marshaler = MysticTower.Marshaler;
using RmiID = MysticTower.RmiID;

namespace EntryS2C {
	internal partial class Stub : RmiStub {
		// One handler per message; an unassigned one returns false, which shows the not-implemented warning.
		public NotifyUnauthedAccessDelegate NotifyUnauthedAccess = delegate { return false; };
		/// <summary>
		/// ShowError is called with one string argument, errTxt. It is the only message here whose
		/// whole payload is a single string.
		/// </summary>
		public ShowErrorDelegate ShowError = delegate { return false; };
		/// <summary>
		/// The dispatcher never checks whether a field was reassigned, only what it returns, so a
		/// handler that returns true silences the warning. Setting a field to null makes the
		/// closure throw NullReferenceException when that message arrives, because no null check is
		/// made before the call.
		/// </summary>
		public NotifyFirstLogonDelegate NotifyFirstLogon = delegate { return false; };
		public NotifyNextLogonDelegate NotifyNextLogon = delegate { return false; };
		public NotifyChangeUserTypeDelegate NotifyChangeUserType = delegate { return false; };
		public NotifyUserInfoDeleteDelegate NotifyUserInfoDelete = delegate { return false; };
		public NotifyUserInfoDeleteCancelDelegate NotifyUserInfoDeleteCancel = delegate { return false; };
		public NotifyCreateCharDelegate NotifyCreateChar = delegate { return false; };
		public NotifyCharInfoDelegate NotifyCharInfo = delegate { return false; };
		public NotifyCharCashDelegate NotifyCharCash = delegate { return false; };
		/// <summary>
		/// Each *_Add handler receives a count and a FastArray. Its *_End partner receives only the
		/// sender and the context. The dispatcher never compares the count with the array length
		/// and never checks that an End follows its Adds.
		/// </summary>
		public SkillList_AddDelegate SkillList_Add = delegate { return false; };
		public SkillList_EndDelegate SkillList_End = delegate { return false; };
		public ItemList_AddDelegate ItemList_Add = delegate { return false; };
		public ItemList_EndDelegate ItemList_End = delegate { return false; };
		public MercenaryList_AddDelegate MercenaryList_Add = delegate { return false; };
		public MercenaryList_EndDelegate MercenaryList_End = delegate { return false; };
		public MercDeckList_AddDelegate MercDeckList_Add = delegate { return false; };
		public MercDeckList_EndDelegate MercDeckList_End = delegate { return false; };
		public FriendList_AddDelegate FriendList_Add = delegate { return false; };
		public FriendList_EndDelegate FriendList_End = delegate { return false; };
		public FriendRequestList_AddDelegate FriendRequestList_Add = delegate { return false; };
		public FriendRequestList_EndDelegate FriendRequestList_End = delegate { return false; };
		/// <summary>
		/// Unlike the list pairs, NotifyMercenaryBookInfo has no End partner. Its handler receives
		/// an SBOOKINFO struct followed by an int, a byte and an int.
		/// </summary>
		public NotifyMercenaryBookInfoDelegate NotifyMercenaryBookInfo = delegate { return false; };
		public AreaOpenList_AddDelegate AreaOpenList_Add = delegate { return false; };
		public AreaOpenList_EndDelegate AreaOpenList_End = delegate { return false; };
		public NotifyTeamSkillInfoDelegate NotifyTeamSkillInfo = delegate { return false; };
		public NotifyCharDuelInfoDelegate NotifyCharDuelInfo = delegate { return false; };
		public FriendDuelRank_AddDelegate FriendDuelRank_Add = delegate { return false; };
		public FriendDuelRank_EndDelegate FriendDuelRank_End = delegate { return false; };
		public NotifyAttendanceInfoDelegate NotifyAttendanceInfo = delegate { return false; };
		public NotifyCharPositionDelegate NotifyCharPosition = delegate { return false; };
		public NotifyPotionInfoDelegate NotifyPotionInfo = delegate { return false; };
		public PostBoxList_AddDelegate PostBoxList_Add = delegate { return false; };
		public PostBoxList_EndDelegate PostBoxList_End = delegate { return false; };
		/// <summary>
		/// The start and end handlers for the battle, secret and tower stages take different
		/// argument lists, as the switch cases below show. Their delegate types cannot be swapped
		/// for one another.
		/// </summary>
		public NotifyBattleStageStartDelegate NotifyBattleStageStart = delegate { return false; };
		public NotifyBattleStageEndDelegate NotifyBattleStageEnd = delegate { return false; };
		public NotifyBattlePhaseStartDelegate NotifyBattlePhaseStart = delegate { return false; };
		public NotifyBattlePhaseEndDelegate NotifyBattlePhaseEnd = delegate { return false; };
		public NotifySecretStageStartDelegate NotifySecretStageStart = delegate { return false; };
		public NotifySecretStageEndDelegate NotifySecretStageEnd = delegate { return false; };
		public NotifyTowerStageStartDelegate NotifyTowerStageStart = delegate { return false; };
		public NotifyTowerStageEndDelegate NotifyTowerStageEnd = delegate { return false; };
		public NotifyMercenaryRegistDelegate NotifyMercenaryRegist = delegate { return false; };
		public NotifyMercenaryReleaseDelegate NotifyMercenaryRelease = delegate { return false; };
		public NotifyMercenaryMoveDelegate NotifyMercenaryMove = delegate { return false; };
		public NotifyDeckFormationChangeDelegate NotifyDeckFormationChange = delegate { return false; };
		public NotifyMercenarySellDelegate NotifyMercenarySell = delegate { return false; };
		public NotifyMercenaryLevelUPDelegate NotifyMercenaryLevelUP = delegate { return false; };
		public NotifyMercenaryEnchantDelegate NotifyMercenaryEnchant = delegate { return false; };
		public NotifyMercenaryCombineDelegate NotifyMercenaryCombine = delegate { return false; };
		public NotifyMercenaryLimitOffDelegate NotifyMercenaryLimitOff = delegate { return false; };
		public NotifyMercenaryPositionDelegate NotifyMercenaryPosition = delegate { return false; };
		public NotifyMercenaryUpgradeDelegate NotifyMercenaryUpgrade = delegate { return false; };
		public NotifyItemEquipDelegate NotifyItemEquip = delegate { return false; };
		public NotifyItemReleaseDelegate NotifyItemRelease = delegate { return false; };
		public NotifyItemSellDelegate NotifyItemSell = delegate { return false; };
		public NotifyItemEnchantDelegate NotifyItemEnchant = delegate { return false; };
		public NotifySkillLearnDelegate NotifySkillLearn = delegate { return false; };
		public NotifySkillSettingDelegate NotifySkillSetting = delegate { return false; };
		public NotifySkillReleaseDelegate NotifySkillRelease = delegate { return false; };
		public NotifyBuyMercenaryDelegate NotifyBuyMercenary = delegate { return false; };
		public NotifyBuyItemDelegate NotifyBuyItem = delegate { return false; };
		public NotifyBuyGamePotionDelegate NotifyBuyGamePotion = delegate { return false; };
		public NotifyBuyGameGoldDelegate NotifyBuyGameGold = delegate { return false; };
		public NotifyBuyNomalBuffDelegate NotifyBuyNomalBuff = delegate { return false; };
		public NotifyBuyRandomBuffDelegate NotifyBuyRandomBuff = delegate { return false; };
		public NotifyFriendRecommandDelegate NotifyFriendRecommand = delegate { return false; };
		public NotifyFriendAddDelegate NotifyFriendAdd = delegate { return false; };
		public NotifyFriendAddResultDelegate NotifyFriendAddResult = delegate { return false; };
		public NotifyFriendDeleteDelegate NotifyFriendDelete = delegate { return false; };
		public NotifyFriendSummonDelegate NotifyFriendSummon = delegate { return false; };
		public NotifyFriendSendHeartDelegate NotifyFriendSendHeart = delegate { return false; };
		public NotifyKeyPostSendDelegate NotifyKeyPostSend = delegate { return false; };
		public NotifyKeyPostResultDelegate NotifyKeyPostResult = delegate { return false; };
		public NotifyAreaOpenDelegate NotifyAreaOpen = delegate { return false; };
		public NotifyPostBoxGetPostDelegate NotifyPostBoxGetPost = delegate { return false; };
		public NotifyPostBoxGetItemDelegate NotifyPostBoxGetItem = delegate { return false; };
		public NotifyPostBoxGetMercenaryDelegate NotifyPostBoxGetMercenary = delegate { return false; };
		public NotifyTeamSkillLearnDelegate NotifyTeamSkillLearn = delegate { return false; };
		/// <summary>
		/// NotifyUserChat and NotifyMissionComplete are among the few handlers whose arguments
		/// begin with an int instead of the leading result byte that most replies carry.
		/// </summary>
		public NotifyUserChatDelegate NotifyUserChat = delegate { return false; };
		public DuelRankList_AddDelegate DuelRankList_Add = delegate { return false; };
		public DuelRankList_EndDelegate DuelRankList_End = delegate { return false; };
		public NotifyDuelStageStartDelegate NotifyDuelStageStart = delegate { return false; };
		public NotifyDuelStageEndDelegate NotifyDuelStageEnd = delegate { return false; };
		public NotifyDuelRewardGetDelegate NotifyDuelRewardGet = delegate { return false; };
		/// <summary>
		/// NotifyOtherUserInfo, NotifyOtherUserMercenary and NotifyOtherUserSkill are followed by
		/// NotifyOtherUserInfo_End. That message has no arguments, the same shape as the list End
		/// messages.
		/// </summary>
		public NotifyOtherUserInfoDelegate NotifyOtherUserInfo = delegate { return false; };
		public NotifyOtherUserMercenaryDelegate NotifyOtherUserMercenary = delegate { return false; };
		public NotifyOtherUserSkillDelegate NotifyOtherUserSkill = delegate { return false; };
		public NotifyOtherUserInfo_EndDelegate NotifyOtherUserInfo_End = delegate { return false; };
		public NotifyAlarmMessageDelegate NotifyAlarmMessage = delegate { return false; };
		public MissionList_AddDelegate MissionList_Add = delegate { return false; };
		public MissionList_EndDelegate MissionList_End = delegate { return false; };
		public NotifyMissionCompleteDelegate NotifyMissionComplete = delegate { return false; };
		public NotifyMissionRewardDelegate NotifyMissionReward = delegate { return false; };
		public NotifyMissionRewardItemDelegate NotifyMissionRewardItem = delegate { return false; };
		public NotifyMissionRewardMercenaryDelegate NotifyMissionRewardMercenary = delegate { return false; };
		public NotifyPublishPayloadDelegate NotifyPublishPayload = delegate { return false; };
		public NotifyVerifyMarketInAppDelegate NotifyVerifyMarketInApp = delegate { return false; };
		public NotifyVerifyStoreInAppDelegate NotifyVerifyStoreInApp = delegate { return false; };
		public NotifyAttendanceRewardDelegate NotifyAttendanceReward = delegate { return false; };
		/// <summary>
		/// NotifyMidnight has no payload, like NotifyUnauthedAccess and the End messages, so its
		/// case reads nothing after the id.
		/// </summary>
		public NotifyMidnightDelegate NotifyMidnight = delegate { return false; };
		public NotifyMercHelpInfoDelegate NotifyMercHelpInfo = delegate { return false; };
		public NotifyBuffEventListDelegate NotifyBuffEventList = delegate { return false; };
		public NotifyFriendBattleStartDelegate NotifyFriendBattleStart = delegate { return false; };
		/// <summary>
		/// This last field matches the last id passed to the span in Common.RmiIDList, whose first
		/// id is NotifyUnauthedAccess, the first field above.
		/// </summary>
		public NotifyFriendBattleEndDelegate NotifyFriendBattleEnd = delegate { return false; };

		/// <summary>
		/// Reads the message id and the arguments in delegate order, then calls the handler. An
		/// unknown id is rewound and left to another stub (false).
		/// </summary>
		public override bool ProcessReceivedMessage(ReceivedMessage pa, Object hostTag) {
			// The sender id is read once and captured by every handler closure. HostID_None only
			// raises a warning; decoding still goes on and the handler still runs.
			HostID remote = pa.RemoteHostID;
			if (remote == HostID.HostID_None) {
				ShowUnknownHostIDWarning(remote);
			}
			// The starting offset is saved so that both failure paths can restore it: an id that
			// cannot be read and an id with no case. The message is then left unconsumed for
			// whichever stub tries it next.
			Message __msg = pa.ReadOnlyMessage;
			int __myReadOffset = __msg.ReadOffset;
			Nettention.Proud.RmiID __msgID;
			// If the id cannot be read, no context is built and no handler runs; the method
			// returns false at once.
			if (!__msg.Read(out __msgID)) {
				__msg.ReadOffset = __myReadOffset;
				return false;
			}
			// A new context is made for each message. It copies the sender, relay flag, host tag,
			// and encryption and compression modes from the received message. Every handler gets
			// this instance as its second argument, right after the sender id.
			RmiContext rmiContext = new RmiContext();
			{ rmiContext.sentFrom = pa.RemoteHostID; rmiContext.relayed = pa.IsRelayed; rmiContext.hostTag = hostTag; rmiContext.encryptMode = pa.EncryptMode; rmiContext.compressMode = pa.CompressMode; }
			// Every case assigns both __name and __call, and the default case returns. Both are
			// therefore definitely assigned once the switch ends, which the compiler requires
			// before the calls below.
			string __name;
			Func<bool> __call;
			// Cases only read and capture; no handler runs inside the switch. Each lambda captures
			// the locals of its own case block, so the handler sees exactly the values read for
			// this message.
			switch (__msgID) {
				// NotifyUnauthedAccess has no payload, so the case reads nothing after the id and
				// needs no braces.
				case RmiID.NotifyUnauthedAccess:
					__name = RmiName_NotifyUnauthedAccess; __call = () => NotifyUnauthedAccess(remote, rmiContext);
					break;
				// Braces give each case block its own scope. This lets many cases declare locals
				// with the same name, such as result or count, without a clash.
				case RmiID.ShowError: {
					// Arguments are read with Marshaler.Read one after another from the current
					// read offset, in the order the sender wrote them. Skipping a read or swapping
					// two of them would misplace every later value.
					Marshaler.Read(__msg, out string errTxt);
					__name = RmiName_ShowError; __call = () => ShowError(remote, rmiContext, errTxt);
				} break;
				case RmiID.NotifyFirstLogon: {
					// NotifyFirstLogon reads a byte, an int, a byte and a Guid, in that order. The
					// handler's parameters repeat this order after the sender and the context.
					Marshaler.Read(__msg, out byte Result); Marshaler.Read(__msg, out int UserIndex); Marshaler.Read(__msg, out byte bCharacter); Marshaler.Read(__msg, out Guid credential);
					__name = RmiName_NotifyFirstLogon; __call = () => NotifyFirstLogon(remote, rmiContext, Result, UserIndex, bCharacter, credential);
				} break;
				case RmiID.NotifyNextLogon: {
					// Some replies carry only the result byte and pass just that one value on.
					Marshaler.Read(__msg, out byte Result);
					__name = RmiName_NotifyNextLogon; __call = () => NotifyNextLogon(remote, rmiContext, Result);
				} break;
				case RmiID.NotifyChangeUserType: {
					// Local names differ in case between messages (Result here, result in most
					// others). Only position and type matter to the reads.
					Marshaler.Read(__msg, out byte Result); Marshaler.Read(__msg, out byte UserType); Marshaler.Read(__msg, out string UserID);
					__name = RmiName_NotifyChangeUserType; __call = () => NotifyChangeUserType(remote, rmiContext, Result, UserType, UserID);
				} break;
				case RmiID.NotifyUserInfoDelete: {
					// DeleteDate arrives as a string and is passed to the handler unparsed.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out string DeleteDate);
					__name = RmiName_NotifyUserInfoDelete; __call = () => NotifyUserInfoDelete(remote, rmiContext, result, DeleteDate);
				} break;
				case RmiID.NotifyUserInfoDeleteCancel: {
					Marshaler.Read(__msg, out byte result);
					__name = RmiName_NotifyUserInfoDeleteCancel; __call = () => NotifyUserInfoDeleteCancel(remote, rmiContext, result);
				} break;
				case RmiID.NotifyCreateChar: {
					Marshaler.Read(__msg, out byte Result); Marshaler.Read(__msg, out int UserIndex);
					__name = RmiName_NotifyCreateChar; __call = () => NotifyCreateChar(remote, rmiContext, Result, UserIndex);
				} break;
				case RmiID.NotifyCharInfo: {
					// Two structs are read between the leading byte and the trailing long. Their
					// own field layout comes from the Marshaler overloads for SCHARINFO and
					// SSTAGEINFO, not from this method.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SCHARINFO CharInfo); Marshaler.Read(__msg, out SSTAGEINFO sStageInfo); Marshaler.Read(__msg, out long TutorialBit);
					__name = RmiName_NotifyCharInfo; __call = () => NotifyCharInfo(remote, rmiContext, result, CharInfo, sStageInfo, TutorialBit);
				} break;
				case RmiID.NotifyCharCash: {
					// NotifyCharCash has no leading result byte. It is just two structs, SCASHINFO
					// then SBUYPACKAGE.
					Marshaler.Read(__msg, out SCASHINFO CashInfo); Marshaler.Read(__msg, out SBUYPACKAGE BuyPackage);
					__name = RmiName_NotifyCharCash; __call = () => NotifyCharCash(remote, rmiContext, CashInfo, BuyPackage);
				} break;
				case RmiID.SkillList_Add: {
					// count is read as a separate int before the array, and both are passed on
					// unchanged. Nothing here compares count with the number of elements read into
					// CharSkill.
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SCHARSKILL> CharSkill);
					__name = RmiName_SkillList_Add; __call = () => SkillList_Add(remote, rmiContext, count, CharSkill);
				} break;
				// End messages have no payload, so these cases have no braces and read nothing.
				case RmiID.SkillList_End:
					__name = RmiName_SkillList_End; __call = () => SkillList_End(remote, rmiContext);
					break;
				case RmiID.ItemList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SITEM> CharItem);
					__name = RmiName_ItemList_Add; __call = () => ItemList_Add(remote, rmiContext, count, CharItem);
				} break;
				case RmiID.ItemList_End:
					__name = RmiName_ItemList_End; __call = () => ItemList_End(remote, rmiContext);
					break;
				case RmiID.MercenaryList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SMERCENARY> Mercenary);
					__name = RmiName_MercenaryList_Add; __call = () => MercenaryList_Add(remote, rmiContext, count, Mercenary);
				} break;
				case RmiID.MercenaryList_End:
					__name = RmiName_MercenaryList_End; __call = () => MercenaryList_End(remote, rmiContext);
					break;
				case RmiID.MercDeckList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SMERCDECK> MercDeck);
					__name = RmiName_MercDeckList_Add; __call = () => MercDeckList_Add(remote, rmiContext, count, MercDeck);
				} break;
				case RmiID.MercDeckList_End:
					__name = RmiName_MercDeckList_End; __call = () => MercDeckList_End(remote, rmiContext);
					break;
				case RmiID.FriendList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SFRIEND> Friend);
					__name = RmiName_FriendList_Add; __call = () => FriendList_Add(remote, rmiContext, count, Friend);
				} break;
				case RmiID.FriendList_End:
					__name = RmiName_FriendList_End; __call = () => FriendList_End(remote, rmiContext);
					break;
				case RmiID.FriendRequestList_Add: {
					// FriendRequestList_Add is the only *_Add message whose array holds plain
					// strings rather than a struct type.
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<string> FriendID);
					__name = RmiName_FriendRequestList_Add; __call = () => FriendRequestList_Add(remote, rmiContext, count, FriendID);
				} break;
				case RmiID.FriendRequestList_End:
					__name = RmiName_FriendRequestList_End; __call = () => FriendRequestList_End(remote, rmiContext);
					break;
				case RmiID.NotifyMercenaryBookInfo: {
					// The book info message puts its struct first and reads the int, byte and int
					// after it.
					Marshaler.Read(__msg, out SBOOKINFO sBookInfo); Marshaler.Read(__msg, out int MercIndex); Marshaler.Read(__msg, out byte Type); Marshaler.Read(__msg, out int Count);
					__name = RmiName_NotifyMercenaryBookInfo; __call = () => NotifyMercenaryBookInfo(remote, rmiContext, sBookInfo, MercIndex, Type, Count);
				} break;
				case RmiID.AreaOpenList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SAREAOPEN> AreaInfo);
					__name = RmiName_AreaOpenList_Add; __call = () => AreaOpenList_Add(remote, rmiContext, count, AreaInfo);
				} break;
				case RmiID.AreaOpenList_End:
					__name = RmiName_AreaOpenList_End; __call = () => AreaOpenList_End(remote, rmiContext);
					break;
				case RmiID.NotifyTeamSkillInfo: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<STEAMSKILL> TeamSkill);
					__name = RmiName_NotifyTeamSkillInfo; __call = () => NotifyTeamSkillInfo(remote, rmiContext, count, TeamSkill);
				} break;
				case RmiID.NotifyCharDuelInfo: {
					// Some notifications carry a single struct and nothing else, like this duel
					// info and the attendance info below.
					Marshaler.Read(__msg, out SCHARDUEL sDuelInfo);
					__name = RmiName_NotifyCharDuelInfo; __call = () => NotifyCharDuelInfo(remote, rmiContext, sDuelInfo);
				} break;
				case RmiID.FriendDuelRank_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SFRIENDDUEL> FriendDuel);
					__name = RmiName_FriendDuelRank_Add; __call = () => FriendDuelRank_Add(remote, rmiContext, count, FriendDuel);
				} break;
				case RmiID.FriendDuelRank_End:
					__name = RmiName_FriendDuelRank_End; __call = () => FriendDuelRank_End(remote, rmiContext);
					break;
				case RmiID.NotifyAttendanceInfo: {
					Marshaler.Read(__msg, out SATTENDANCE sAttendanceInfo);
					__name = RmiName_NotifyAttendanceInfo; __call = () => NotifyAttendanceInfo(remote, rmiContext, sAttendanceInfo);
				} break;
				case RmiID.NotifyCharPosition: {
					// Position arrives as a byte after the result byte.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte Position);
					__name = RmiName_NotifyCharPosition; __call = () => NotifyCharPosition(remote, rmiContext, result, Position);
				} break;
				case RmiID.NotifyPotionInfo: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SPOTIONINFO sPotionInfo);
					__name = RmiName_NotifyPotionInfo; __call = () => NotifyPotionInfo(remote, rmiContext, result, sPotionInfo);
				} break;
				case RmiID.PostBoxList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SPOST> Post);
					__name = RmiName_PostBoxList_Add; __call = () => PostBoxList_Add(remote, rmiContext, count, Post);
				} break;
				case RmiID.PostBoxList_End:
					__name = RmiName_PostBoxList_End; __call = () => PostBoxList_End(remote, rmiContext);
					break;
				case RmiID.NotifyBattleStageStart: {
					// NotifyBattleStageStart reads six values. Its first four (byte, int, byte,
					// FastArray<int>) match the secret and tower stage starts, and it then adds a
					// bool and an int.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int Stage); Marshaler.Read(__msg, out byte TotalPhase); Marshaler.Read(__msg, out FastArray<int> BatchInfo); Marshaler.Read(__msg, out bool MercHelp); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyBattleStageStart; __call = () => NotifyBattleStageStart(remote, rmiContext, result, Stage, TotalPhase, BatchInfo, MercHelp, FriendIndex);
				} break;
				case RmiID.NotifyBattleStageEnd: {
					// The battle stage end reads an SITEM and an SMERCENARY after the flag and
					// integers. It also appends a final int, SecretStage, which the secret stage
					// end below does not have.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool Clear); Marshaler.Read(__msg, out int RewardType); Marshaler.Read(__msg, out int ExGold); Marshaler.Read(__msg, out SITEM Item); Marshaler.Read(__msg, out SMERCENARY Mercenary); Marshaler.Read(__msg, out int SecretStage);
					__name = RmiName_NotifyBattleStageEnd; __call = () => NotifyBattleStageEnd(remote, rmiContext, result, Clear, RewardType, ExGold, Item, Mercenary, SecretStage);
				} break;
				case RmiID.NotifyBattlePhaseStart: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int RewardType);
					__name = RmiName_NotifyBattlePhaseStart; __call = () => NotifyBattlePhaseStart(remote, rmiContext, result, RewardType);
				} break;
				case RmiID.NotifyBattlePhaseEnd: {
					// The phase end reads two ints after the result byte, Gold then Exp.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int Gold); Marshaler.Read(__msg, out int Exp);
					__name = RmiName_NotifyBattlePhaseEnd; __call = () => NotifyBattlePhaseEnd(remote, rmiContext, result, Gold, Exp);
				} break;
				case RmiID.NotifySecretStageStart: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int Stage); Marshaler.Read(__msg, out byte TotalPhase); Marshaler.Read(__msg, out FastArray<int> BatchInfo);
					__name = RmiName_NotifySecretStageStart; __call = () => NotifySecretStageStart(remote, rmiContext, result, Stage, TotalPhase, BatchInfo);
				} break;
				case RmiID.NotifySecretStageEnd: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool Clear); Marshaler.Read(__msg, out int RewardType); Marshaler.Read(__msg, out int ExGold); Marshaler.Read(__msg, out SITEM Item); Marshaler.Read(__msg, out SMERCENARY Mercenary);
					__name = RmiName_NotifySecretStageEnd; __call = () => NotifySecretStageEnd(remote, rmiContext, result, Clear, RewardType, ExGold, Item, Mercenary);
				} break;
				case RmiID.NotifyTowerStageStart: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int Stage); Marshaler.Read(__msg, out byte TotalPhase); Marshaler.Read(__msg, out FastArray<int> BatchInfo);
					__name = RmiName_NotifyTowerStageStart; __call = () => NotifyTowerStageStart(remote, rmiContext, result, Stage, TotalPhase, BatchInfo);
				} break;
				case RmiID.NotifyTowerStageEnd: {
					// Here RewardType is a byte, while the battle and secret stage ends read it as
					// an int. The tower end also reads RewardValue in the place where they read
					// ExGold.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool Clear); Marshaler.Read(__msg, out byte RewardType); Marshaler.Read(__msg, out int RewardValue); Marshaler.Read(__msg, out SITEM Item); Marshaler.Read(__msg, out SMERCENARY Mercenary);
					__name = RmiName_NotifyTowerStageEnd; __call = () => NotifyTowerStageEnd(remote, rmiContext, result, Clear, RewardType, RewardValue, Item, Mercenary);
				} break;
				case RmiID.NotifyMercenaryRegist: {
					// The deck messages read every index, slot and position argument as one byte,
					// so each value lies in 0 to 255.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte DeckIndex); Marshaler.Read(__msg, out byte TargetSlot); Marshaler.Read(__msg, out byte TargetMercPosx); Marshaler.Read(__msg, out byte ReleaseMercPosx);
					__name = RmiName_NotifyMercenaryRegist; __call = () => NotifyMercenaryRegist(remote, rmiContext, result, DeckIndex, TargetSlot, TargetMercPosx, ReleaseMercPosx);
				} break;
				case RmiID.NotifyMercenaryRelease: {
					// Release carries one fewer byte than Regist: a slot and a position, with no
					// target position.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte DeckIndex); Marshaler.Read(__msg, out byte ReleaseSlot); Marshaler.Read(__msg, out byte ReleaseMercPosx);
					__name = RmiName_NotifyMercenaryRelease; __call = () => NotifyMercenaryRelease(remote, rmiContext, result, DeckIndex, ReleaseSlot, ReleaseMercPosx);
				} break;
				case RmiID.NotifyMercenaryMove: {
					// Move reads six bytes in total: result, deck index, then a target slot and
					// position, then a move slot and position.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte DeckIndex); Marshaler.Read(__msg, out byte TargetSlot); Marshaler.Read(__msg, out byte TargetMercPosx); Marshaler.Read(__msg, out byte MoveSlot); Marshaler.Read(__msg, out byte MoveMercPosx);
					__name = RmiName_NotifyMercenaryMove; __call = () => NotifyMercenaryMove(remote, rmiContext, result, DeckIndex, TargetSlot, TargetMercPosx, MoveSlot, MoveMercPosx);
				} break;
				case RmiID.NotifyDeckFormationChange: {
					// Formation is read as a byte after the deck index.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte DeckIndex); Marshaler.Read(__msg, out byte Formation);
					__name = RmiName_NotifyDeckFormationChange; __call = () => NotifyDeckFormationChange(remote, rmiContext, result, DeckIndex, Formation);
				} break;
				case RmiID.NotifyMercenarySell: {
					// Sell replies carry the position as a byte and the total that follows as an
					// int.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte SellMercPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyMercenarySell; __call = () => NotifyMercenarySell(remote, rmiContext, result, SellMercPosx, TotalGold);
				} break;
				case RmiID.NotifyMercenaryLevelUP: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SMERCENARY Mercenary); Marshaler.Read(__msg, out int TotalCash);
					__name = RmiName_NotifyMercenaryLevelUP; __call = () => NotifyMercenaryLevelUP(remote, rmiContext, result, Mercenary, TotalCash);
				} break;
				case RmiID.NotifyMercenaryEnchant: {
					// bSuccess is read right after the result byte. The SMERCENARY comes next,
					// then the byte position and the int total.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool bSuccess); Marshaler.Read(__msg, out SMERCENARY Mercenary); Marshaler.Read(__msg, out byte DeleteMercPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyMercenaryEnchant; __call = () => NotifyMercenaryEnchant(remote, rmiContext, result, bSuccess, Mercenary, DeleteMercPosx, TotalGold);
				} break;
				case RmiID.NotifyMercenaryCombine: {
					// Combine and Upgrade share the struct-then-two-bytes layout. Upgrade adds an
					// int TotalGold at the end, so the two cases read different lengths.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SMERCENARY NewMercenary); Marshaler.Read(__msg, out byte DeleteMainPosx); Marshaler.Read(__msg, out byte DeleteSubPosx);
					__name = RmiName_NotifyMercenaryCombine; __call = () => NotifyMercenaryCombine(remote, rmiContext, result, NewMercenary, DeleteMainPosx, DeleteSubPosx);
				} break;
				case RmiID.NotifyMercenaryLimitOff: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SMERCENARY Mercenary); Marshaler.Read(__msg, out byte DeleteMercPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyMercenaryLimitOff; __call = () => NotifyMercenaryLimitOff(remote, rmiContext, result, Mercenary, DeleteMercPosx, TotalGold);
				} break;
				case RmiID.NotifyMercenaryPosition: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SMERCENARY Mercenary);
					__name = RmiName_NotifyMercenaryPosition; __call = () => NotifyMercenaryPosition(remote, rmiContext, result, Mercenary);
				} break;
				case RmiID.NotifyMercenaryUpgrade: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SMERCENARY NewMercenary); Marshaler.Read(__msg, out byte DeleteMainPosx); Marshaler.Read(__msg, out byte DeleteSubPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyMercenaryUpgrade; __call = () => NotifyMercenaryUpgrade(remote, rmiContext, result, NewMercenary, DeleteMainPosx, DeleteSubPosx, TotalGold);
				} break;
				case RmiID.NotifyItemEquip: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte EquipSlot); Marshaler.Read(__msg, out byte EquipItemPosx); Marshaler.Read(__msg, out byte DeleteItemPosx);
					__name = RmiName_NotifyItemEquip; __call = () => NotifyItemEquip(remote, rmiContext, result, EquipSlot, EquipItemPosx, DeleteItemPosx);
				} break;
				case RmiID.NotifyItemRelease: {
					// ReleaseItemIndex is an int, while the slot and position around it are bytes.
					// The total at the end here is TotalCash, not TotalGold as in the other item
					// replies.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte ReleaseSlot); Marshaler.Read(__msg, out int ReleaseItemIndex); Marshaler.Read(__msg, out byte ReleaseItemPosx); Marshaler.Read(__msg, out int TotalCash);
					__name = RmiName_NotifyItemRelease; __call = () => NotifyItemRelease(remote, rmiContext, result, ReleaseSlot, ReleaseItemIndex, ReleaseItemPosx, TotalCash);
				} break;
				case RmiID.NotifyItemSell: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte SellItemPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyItemSell; __call = () => NotifyItemSell(remote, rmiContext, result, SellItemPosx, TotalGold);
				} break;
				case RmiID.NotifyItemEnchant: {
					// Item enchant has the same shape as mercenary enchant, with an SITEM in place
					// of the SMERCENARY.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool bSuccess); Marshaler.Read(__msg, out SITEM Item); Marshaler.Read(__msg, out byte DeleteItemPosx); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyItemEnchant; __call = () => NotifyItemEnchant(remote, rmiContext, result, bSuccess, Item, DeleteItemPosx, TotalGold);
				} break;
				case RmiID.NotifySkillLearn: {
					// SkillIndex is read as a 16-bit short, unlike the int indices used elsewhere.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out short SkillIndex); Marshaler.Read(__msg, out byte SkillLevel); Marshaler.Read(__msg, out int TotalGold); Marshaler.Read(__msg, out int TotalCash);
					__name = RmiName_NotifySkillLearn; __call = () => NotifySkillLearn(remote, rmiContext, result, SkillIndex, SkillLevel, TotalGold, TotalCash);
				} break;
				case RmiID.NotifySkillSetting: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out short SkillIndex); Marshaler.Read(__msg, out byte SkillSlot);
					__name = RmiName_NotifySkillSetting; __call = () => NotifySkillSetting(remote, rmiContext, result, SkillIndex, SkillSlot);
				} break;
				case RmiID.NotifySkillRelease: {
					// Release names its skill argument ReleaseSkill but reads it as the same short
					// type as SkillIndex.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out short ReleaseSkill); Marshaler.Read(__msg, out byte SkillSlot); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifySkillRelease; __call = () => NotifySkillRelease(remote, rmiContext, result, ReleaseSkill, SkillSlot, TotalGold);
				} break;
				case RmiID.NotifyBuyMercenary: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte BuyType); Marshaler.Read(__msg, out SMERCENARY Mercenary); Marshaler.Read(__msg, out int TotalValue);
					__name = RmiName_NotifyBuyMercenary; __call = () => NotifyBuyMercenary(remote, rmiContext, result, BuyType, Mercenary, TotalValue);
				} break;
				case RmiID.NotifyBuyItem: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte BuyType); Marshaler.Read(__msg, out SITEM Item); Marshaler.Read(__msg, out int TotalValue);
					__name = RmiName_NotifyBuyItem; __call = () => NotifyBuyItem(remote, rmiContext, result, BuyType, Item, TotalValue);
				} break;
				case RmiID.NotifyBuyGamePotion: {
					// BuyPotion is an int but TotalPotion is a short. The total is therefore
					// limited to -32768..32767, while the purchase value is read as 32 bits.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte BuyType); Marshaler.Read(__msg, out int BuyPotion); Marshaler.Read(__msg, out short TotalPotion); Marshaler.Read(__msg, out int TotalValue);
					__name = RmiName_NotifyBuyGamePotion; __call = () => NotifyBuyGamePotion(remote, rmiContext, result, BuyType, BuyPotion, TotalPotion, TotalValue);
				} break;
				case RmiID.NotifyBuyGameGold: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte BuyType); Marshaler.Read(__msg, out int BuyGold); Marshaler.Read(__msg, out int TotalGold); Marshaler.Read(__msg, out int TotalCash);
					__name = RmiName_NotifyBuyGameGold; __call = () => NotifyBuyGameGold(remote, rmiContext, result, BuyType, BuyGold, TotalGold, TotalCash);
				} break;
				case RmiID.NotifyBuyNomalBuff: {
					// The normal buff reply carries an array of SBUFFINFO. The random buff reply
					// below carries a single SBUFFINFO.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out FastArray<SBUFFINFO> BuffInfo); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyBuyNomalBuff; __call = () => NotifyBuyNomalBuff(remote, rmiContext, result, BuffInfo, TotalGold);
				} break;
				case RmiID.NotifyBuyRandomBuff: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SBUFFINFO RandomBuff); Marshaler.Read(__msg, out int TotalGold);
					__name = RmiName_NotifyBuyRandomBuff; __call = () => NotifyBuyRandomBuff(remote, rmiContext, result, RandomBuff, TotalGold);
				} break;
				case RmiID.NotifyFriendRecommand: {
					// Here count follows a result byte. In the *_Add messages, count comes first.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SFRIEND_S> userList);
					__name = RmiName_NotifyFriendRecommand; __call = () => NotifyFriendRecommand(remote, rmiContext, result, count, userList);
				} break;
				case RmiID.NotifyFriendAdd: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyFriendAdd; __call = () => NotifyFriendAdd(remote, rmiContext, result, FriendIndex);
				} break;
				case RmiID.NotifyFriendAddResult: {
					// Accept is a bool read between the result byte and the friend index.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool Accept); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyFriendAddResult; __call = () => NotifyFriendAddResult(remote, rmiContext, result, Accept, FriendIndex);
				} break;
				case RmiID.NotifyFriendDelete: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyFriendDelete; __call = () => NotifyFriendDelete(remote, rmiContext, result, FriendIndex);
				} break;
				case RmiID.NotifyFriendSummon: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyFriendSummon; __call = () => NotifyFriendSummon(remote, rmiContext, result, FriendIndex);
				} break;
				case RmiID.NotifyFriendSendHeart: {
					// TotalHeart is read as a short, so it is limited to the 16-bit signed range.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int FriendIndex); Marshaler.Read(__msg, out short TotalHeart);
					__name = RmiName_NotifyFriendSendHeart; __call = () => NotifyFriendSendHeart(remote, rmiContext, result, FriendIndex, TotalHeart);
				} break;
				case RmiID.NotifyKeyPostSend: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int FriendIndex);
					__name = RmiName_NotifyKeyPostSend; __call = () => NotifyKeyPostSend(remote, rmiContext, result, FriendIndex);
				} break;
				case RmiID.NotifyKeyPostResult: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int PostIndex);
					__name = RmiName_NotifyKeyPostResult; __call = () => NotifyKeyPostResult(remote, rmiContext, result, PostIndex);
				} break;
				case RmiID.NotifyAreaOpen: {
					// TotalCash is read before the SAREAOPEN struct, the reverse of the
					// struct-first order in several other replies.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int TotalCash); Marshaler.Read(__msg, out SAREAOPEN AreaInfo);
					__name = RmiName_NotifyAreaOpen; __call = () => NotifyAreaOpen(remote, rmiContext, result, TotalCash, AreaInfo);
				} break;
				case RmiID.NotifyPostBoxGetPost: {
					// The three post-box replies share a result byte, a byte Type and an int
					// PostIndex. They then differ in payload: two ints, an SITEM, or an
					// SMERCENARY.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte Type); Marshaler.Read(__msg, out int PostIndex); Marshaler.Read(__msg, out int AddValue); Marshaler.Read(__msg, out int TotalValue);
					__name = RmiName_NotifyPostBoxGetPost; __call = () => NotifyPostBoxGetPost(remote, rmiContext, result, Type, PostIndex, AddValue, TotalValue);
				} break;
				case RmiID.NotifyPostBoxGetItem: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte Type); Marshaler.Read(__msg, out int PostIndex); Marshaler.Read(__msg, out SITEM AddItem);
					__name = RmiName_NotifyPostBoxGetItem; __call = () => NotifyPostBoxGetItem(remote, rmiContext, result, Type, PostIndex, AddItem);
				} break;
				case RmiID.NotifyPostBoxGetMercenary: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out byte Type); Marshaler.Read(__msg, out int PostIndex); Marshaler.Read(__msg, out SMERCENARY AddMercenary);
					__name = RmiName_NotifyPostBoxGetMercenary; __call = () => NotifyPostBoxGetMercenary(remote, rmiContext, result, Type, PostIndex, AddMercenary);
				} break;
				case RmiID.NotifyTeamSkillLearn: {
					// Two STEAMSKILL values surround the two ints, and the handler receives them
					// in the same positions.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out STEAMSKILL TeamSkill); Marshaler.Read(__msg, out int UseCash); Marshaler.Read(__msg, out int TotalCash); Marshaler.Read(__msg, out STEAMSKILL BonusSkill);
					__name = RmiName_NotifyTeamSkillLearn; __call = () => NotifyTeamSkillLearn(remote, rmiContext, result, TeamSkill, UseCash, TotalCash, BonusSkill);
				} break;
				case RmiID.NotifyUserChat: {
					// Chat has no result byte. It starts with an int and a byte, then reads two
					// strings, Name before Chat.
					Marshaler.Read(__msg, out int UserIndex); Marshaler.Read(__msg, out byte DBIndex); Marshaler.Read(__msg, out string Name); Marshaler.Read(__msg, out string Chat);
					__name = RmiName_NotifyUserChat; __call = () => NotifyUserChat(remote, rmiContext, UserIndex, DBIndex, Name, Chat);
				} break;
				case RmiID.DuelRankList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SDUELRANKINFO> DuelRankList);
					__name = RmiName_DuelRankList_Add; __call = () => DuelRankList_Add(remote, rmiContext, count, DuelRankList);
				} break;
				case RmiID.DuelRankList_End:
					__name = RmiName_DuelRankList_End; __call = () => DuelRankList_End(remote, rmiContext);
					break;
				case RmiID.NotifyDuelStageStart: {
					// The duel stage start reads an SDUELRIVAL struct, the same type the friend
					// battle start reads further down.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SDUELRIVAL RivalInfo); Marshaler.Read(__msg, out int TotalCash);
					__name = RmiName_NotifyDuelStageStart; __call = () => NotifyDuelStageStart(remote, rmiContext, result, RivalInfo, TotalCash);
				} break;
				case RmiID.NotifyDuelStageEnd: {
					// WinFlag is a bool, followed by two ints.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool WinFlag); Marshaler.Read(__msg, out int DuelPoint); Marshaler.Read(__msg, out int TotalDuelPoint);
					__name = RmiName_NotifyDuelStageEnd; __call = () => NotifyDuelStageEnd(remote, rmiContext, result, WinFlag, DuelPoint, TotalDuelPoint);
				} break;
				case RmiID.NotifyDuelRewardGet: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int RewardValue); Marshaler.Read(__msg, out int DuelRank);
					__name = RmiName_NotifyDuelRewardGet; __call = () => NotifyDuelRewardGet(remote, rmiContext, result, RewardValue, DuelRank);
				} break;
				case RmiID.NotifyOtherUserInfo: {
					// The other-user info reply reads an int index before its SOTHERUSERINFO
					// struct.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int UserIndex); Marshaler.Read(__msg, out SOTHERUSERINFO OtherUserInfo);
					__name = RmiName_NotifyOtherUserInfo; __call = () => NotifyOtherUserInfo(remote, rmiContext, result, UserIndex, OtherUserInfo);
				} break;
				case RmiID.NotifyOtherUserMercenary: {
					// The other-user mercenary and skill lists reuse the SMERCENARY and SCHARSKILL
					// array types of the player's own lists, but each has its own id and handler.
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SMERCENARY> Mercenary);
					__name = RmiName_NotifyOtherUserMercenary; __call = () => NotifyOtherUserMercenary(remote, rmiContext, count, Mercenary);
				} break;
				case RmiID.NotifyOtherUserSkill: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SCHARSKILL> Skill);
					__name = RmiName_NotifyOtherUserSkill; __call = () => NotifyOtherUserSkill(remote, rmiContext, count, Skill);
				} break;
				case RmiID.NotifyOtherUserInfo_End:
					__name = RmiName_NotifyOtherUserInfo_End; __call = () => NotifyOtherUserInfo_End(remote, rmiContext);
					break;
				case RmiID.NotifyAlarmMessage: {
					Marshaler.Read(__msg, out SALARMMESSAGE sAlarmMessage);
					__name = RmiName_NotifyAlarmMessage; __call = () => NotifyAlarmMessage(remote, rmiContext, sAlarmMessage);
				} break;
				case RmiID.MissionList_Add: {
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SMISSIONINFO> CharMission);
					__name = RmiName_MissionList_Add; __call = () => MissionList_Add(remote, rmiContext, count, CharMission);
				} break;
				case RmiID.MissionList_End:
					__name = RmiName_MissionList_End; __call = () => MissionList_End(remote, rmiContext);
					break;
				case RmiID.NotifyMissionComplete: {
					// Mission complete starts with an int, not a result byte.
					Marshaler.Read(__msg, out int UserIndex); Marshaler.Read(__msg, out SMISSIONINFO CompleteMission);
					__name = RmiName_NotifyMissionComplete; __call = () => NotifyMissionComplete(remote, rmiContext, UserIndex, CompleteMission);
				} break;
				case RmiID.NotifyMissionReward: {
					// The three mission reward replies share a result byte, an int MissionType, a
					// byte Step and a byte RewardType. They then differ in the reward payload, and
					// each ends with an SMISSIONINFO.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int MissionType); Marshaler.Read(__msg, out byte Step); Marshaler.Read(__msg, out byte RewardType); Marshaler.Read(__msg, out int AddValue); Marshaler.Read(__msg, out int TotalValue); Marshaler.Read(__msg, out SMISSIONINFO NewMission);
					__name = RmiName_NotifyMissionReward; __call = () => NotifyMissionReward(remote, rmiContext, result, MissionType, Step, RewardType, AddValue, TotalValue, NewMission);
				} break;
				case RmiID.NotifyMissionRewardItem: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int MissionType); Marshaler.Read(__msg, out byte Step); Marshaler.Read(__msg, out byte RewardType); Marshaler.Read(__msg, out SITEM AddItem); Marshaler.Read(__msg, out SMISSIONINFO NewMission);
					__name = RmiName_NotifyMissionRewardItem; __call = () => NotifyMissionRewardItem(remote, rmiContext, result, MissionType, Step, RewardType, AddItem, NewMission);
				} break;
				case RmiID.NotifyMissionRewardMercenary: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out int MissionType); Marshaler.Read(__msg, out byte Step); Marshaler.Read(__msg, out byte RewardType); Marshaler.Read(__msg, out SMERCENARY AddMercenary); Marshaler.Read(__msg, out SMISSIONINFO NewMission);
					__name = RmiName_NotifyMissionRewardMercenary; __call = () => NotifyMissionRewardMercenary(remote, rmiContext, result, MissionType, Step, RewardType, AddMercenary, NewMission);
				} break;
				case RmiID.NotifyPublishPayload: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out string Payload);
					__name = RmiName_NotifyPublishPayload; __call = () => NotifyPublishPayload(remote, rmiContext, result, Payload);
				} break;
				case RmiID.NotifyVerifyMarketInApp: {
					// The market and store in-app replies have identical layouts, so both cases
					// read the same six values. Only the id, the name and the handler differ.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out string ProductID); Marshaler.Read(__msg, out int TotalPotion); Marshaler.Read(__msg, out int TotalGold); Marshaler.Read(__msg, out int TotalCash); Marshaler.Read(__msg, out SBUYPACKAGE BuyPackage);
					__name = RmiName_NotifyVerifyMarketInApp; __call = () => NotifyVerifyMarketInApp(remote, rmiContext, result, ProductID, TotalPotion, TotalGold, TotalCash, BuyPackage);
				} break;
				case RmiID.NotifyVerifyStoreInApp: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out string ProductID); Marshaler.Read(__msg, out int TotalPotion); Marshaler.Read(__msg, out int TotalGold); Marshaler.Read(__msg, out int TotalCash); Marshaler.Read(__msg, out SBUYPACKAGE BuyPackage);
					__name = RmiName_NotifyVerifyStoreInApp; __call = () => NotifyVerifyStoreInApp(remote, rmiContext, result, ProductID, TotalPotion, TotalGold, TotalCash, BuyPackage);
				} break;
				case RmiID.NotifyAttendanceReward: {
					// RewardValue is a byte here, unlike the int RewardValue in the tower stage
					// end and the duel reward.
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SATTENDANCE sAttendanceInfo); Marshaler.Read(__msg, out byte RewardType); Marshaler.Read(__msg, out byte RewardValue); Marshaler.Read(__msg, out byte PremiumFlag);
					__name = RmiName_NotifyAttendanceReward; __call = () => NotifyAttendanceReward(remote, rmiContext, result, sAttendanceInfo, RewardType, RewardValue, PremiumFlag);
				} break;
				case RmiID.NotifyMidnight:
					__name = RmiName_NotifyMidnight; __call = () => NotifyMidnight(remote, rmiContext);
					break;
				case RmiID.NotifyMercHelpInfo: {
					// MercHelpFlag is read as a bool before the int index.
					Marshaler.Read(__msg, out bool MercHelpFlag); Marshaler.Read(__msg, out int MercIndex);
					__name = RmiName_NotifyMercHelpInfo; __call = () => NotifyMercHelpInfo(remote, rmiContext, MercHelpFlag, MercIndex);
				} break;
				case RmiID.NotifyBuffEventList: {
					// The buff event list uses the count-then-array shape of the *_Add messages
					// but has no End partner.
					Marshaler.Read(__msg, out int count); Marshaler.Read(__msg, out FastArray<SEVENT_BUFF> BuffEventList);
					__name = RmiName_NotifyBuffEventList; __call = () => NotifyBuffEventList(remote, rmiContext, count, BuffEventList);
				} break;
				case RmiID.NotifyFriendBattleStart: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out SDUELRIVAL FriendInfo);
					__name = RmiName_NotifyFriendBattleStart; __call = () => NotifyFriendBattleStart(remote, rmiContext, result, FriendInfo);
				} break;
				case RmiID.NotifyFriendBattleEnd: {
					Marshaler.Read(__msg, out byte result); Marshaler.Read(__msg, out bool WinFlag);
					__name = RmiName_NotifyFriendBattleEnd; __call = () => NotifyFriendBattleEnd(remote, rmiContext, result, WinFlag);
				} break;
				// Any id without a case here rewinds to the saved offset, so the id itself is
				// unread again. Another stub can then decode the message from the start.
				default:
					__msg.ReadOffset = __myReadOffset;
					return false;
			}
			// The read check runs only for ids that have a case. It runs after all arguments are
			// read and before the handler, and it is given the message name.
			core.PostCheckReadMessage(__msg, __name);
			// The profiling hooks run only when enableStubProfiling is set. The before-summary
			// carries the id, name, sender and host tag but no timing.
			if (enableStubProfiling) {
				var sumHint = new BeforeRmiSummary();
				sumHint.rmiID = __msgID; sumHint.rmiName = __name; sumHint.hostID = remote; sumHint.hostTag = hostTag;
				this.BeforeRmiInvocation(sumHint);
			}
			// The start time is taken whether or not profiling is on. Elapsed time is the
			// difference of two millisecond readings, so a begin of 1000 and an end of 1012 give
			// an elapsedTime of 12. That span also includes the not-implemented warning, not just
			// the handler.
			long __begin = PreciseCurrentTime.GetTimeMs();
			// A false return, including one from the default delegates, only triggers the warning.
			// It does not make this method return false.
			if (false == __call()) {
				core.ShowNotImplementedRmiWarning(__name);
			}
			if (enableStubProfiling) {
				var sum = new AfterRmiSummary();
				sum.rmiID = __msgID; sum.rmiName = __name; sum.hostID = remote; sum.hostTag = hostTag; sum.elapsedTime = PreciseCurrentTime.GetTimeMs() - __begin;
				this.AfterRmiInvocation(sum);
			}
			// true means the id had a case and its handler was called, whatever the handler
			// returned.
			return true;
		}
	}
}
