/*
 * Declares a table of string constants for a class derived from the RmiStub type of
 * Nettention.Proud, one constant per remote method name. Except for RmiName_First, each constant's
 * value is exactly the text of its own identifier after the RmiName_ prefix. The fields have no
 * access modifier, so they are private to the class. Being const, they are fixed at compile time
 * and their values are copied into each place that reads them. The class is internal and partial,
 * so it is visible only inside its assembly and its declaration may be split across several source
 * files.
 */
using Nettention.Proud;

namespace EntryS2C
{
	internal partial class Stub : Nettention.Proud.RmiStub
	{
		/// <summary>
		/// This literal is written a second time in RmiName_First just below; editing one string
		/// without the other makes the two constants disagree.
		/// </summary>
		const string RmiName_NotifyUnauthedAccess = "NotifyUnauthedAccess";
		/// <summary>
		/// Unlike every other constant here, its identifier does not match its value: it repeats
		/// the text of NotifyUnauthedAccess. That makes it the only value in this table that is not
		/// unique.
		/// </summary>
		const string RmiName_First = "NotifyUnauthedAccess";

		/// <summary>
		/// Each value is an exact, case-sensitive piece of text. Renaming an identifier leaves its
		/// string unchanged, and changing a string leaves the identifier unchanged, so the two must
		/// be edited together to keep the naming rule above.
		/// </summary>
		const string RmiName_ShowError = "ShowError";
		const string RmiName_NotifyFirstLogon = "NotifyFirstLogon";
		const string RmiName_NotifyNextLogon = "NotifyNextLogon";
		const string RmiName_NotifyChangeUserType = "NotifyChangeUserType";
		const string RmiName_NotifyUserInfoDelete = "NotifyUserInfoDelete";
		const string RmiName_NotifyUserInfoDeleteCancel = "NotifyUserInfoDeleteCancel";
		const string RmiName_NotifyCreateChar = "NotifyCreateChar";
		const string RmiName_NotifyCharInfo = "NotifyCharInfo";
		const string RmiName_NotifyCharCash = "NotifyCharCash";
		/// <summary>
		/// Names ending in _Add and _End come in pairs that share a stem, such as SkillList_Add
		/// with SkillList_End. Each pair gives one list two distinct names.
		/// </summary>
		const string RmiName_SkillList_Add = "SkillList_Add";
		const string RmiName_SkillList_End = "SkillList_End";
		const string RmiName_ItemList_Add = "ItemList_Add";
		const string RmiName_ItemList_End = "ItemList_End";
		const string RmiName_MercenaryList_Add = "MercenaryList_Add";
		const string RmiName_MercenaryList_End = "MercenaryList_End";
		const string RmiName_MercDeckList_Add = "MercDeckList_Add";
		const string RmiName_MercDeckList_End = "MercDeckList_End";
		const string RmiName_FriendList_Add = "FriendList_Add";
		const string RmiName_FriendList_End = "FriendList_End";
		const string RmiName_FriendRequestList_Add = "FriendRequestList_Add";
		const string RmiName_FriendRequestList_End = "FriendRequestList_End";
		/// <summary>
		/// NotifyMercenaryBookInfo has no _Add or _End partner, unlike the list names on either
		/// side of it.
		/// </summary>
		const string RmiName_NotifyMercenaryBookInfo = "NotifyMercenaryBookInfo";
		const string RmiName_AreaOpenList_Add = "AreaOpenList_Add";
		const string RmiName_AreaOpenList_End = "AreaOpenList_End";
		const string RmiName_NotifyTeamSkillInfo = "NotifyTeamSkillInfo";
		const string RmiName_NotifyCharDuelInfo = "NotifyCharDuelInfo";
		const string RmiName_FriendDuelRank_Add = "FriendDuelRank_Add";
		const string RmiName_FriendDuelRank_End = "FriendDuelRank_End";
		const string RmiName_NotifyAttendanceInfo = "NotifyAttendanceInfo";
		const string RmiName_NotifyCharPosition = "NotifyCharPosition";
		const string RmiName_NotifyPotionInfo = "NotifyPotionInfo";
		/// <summary>
		/// PostBoxList follows the same _Add and _End pairing as the earlier list names.
		/// </summary>
		const string RmiName_PostBoxList_Add = "PostBoxList_Add";
		const string RmiName_PostBoxList_End = "PostBoxList_End";
		/// <summary>
		/// Stage and phase names come as Start and End pairs, such as NotifyBattleStageStart with
		/// NotifyBattleStageEnd. Battle phase, secret stage, tower stage, duel stage and friend
		/// battle follow the same form.
		/// </summary>
		const string RmiName_NotifyBattleStageStart = "NotifyBattleStageStart";
		const string RmiName_NotifyBattleStageEnd = "NotifyBattleStageEnd";
		const string RmiName_NotifyBattlePhaseStart = "NotifyBattlePhaseStart";
		const string RmiName_NotifyBattlePhaseEnd = "NotifyBattlePhaseEnd";
		const string RmiName_NotifySecretStageStart = "NotifySecretStageStart";
		const string RmiName_NotifySecretStageEnd = "NotifySecretStageEnd";
		const string RmiName_NotifyTowerStageStart = "NotifyTowerStageStart";
		const string RmiName_NotifyTowerStageEnd = "NotifyTowerStageEnd";
		/// <summary>
		/// The mercenary, item, skill and buy entries from here on are single names with no paired
		/// partner.
		/// </summary>
		const string RmiName_NotifyMercenaryRegist = "NotifyMercenaryRegist";
		const string RmiName_NotifyMercenaryRelease = "NotifyMercenaryRelease";
		const string RmiName_NotifyMercenaryMove = "NotifyMercenaryMove";
		const string RmiName_NotifyDeckFormationChange = "NotifyDeckFormationChange";
		const string RmiName_NotifyMercenarySell = "NotifyMercenarySell";
		const string RmiName_NotifyMercenaryLevelUP = "NotifyMercenaryLevelUP";
		const string RmiName_NotifyMercenaryEnchant = "NotifyMercenaryEnchant";
		const string RmiName_NotifyMercenaryCombine = "NotifyMercenaryCombine";
		const string RmiName_NotifyMercenaryLimitOff = "NotifyMercenaryLimitOff";
		const string RmiName_NotifyMercenaryPosition = "NotifyMercenaryPosition";
		const string RmiName_NotifyMercenaryUpgrade = "NotifyMercenaryUpgrade";
		const string RmiName_NotifyItemEquip = "NotifyItemEquip";
		const string RmiName_NotifyItemRelease = "NotifyItemRelease";
		const string RmiName_NotifyItemSell = "NotifyItemSell";
		const string RmiName_NotifyItemEnchant = "NotifyItemEnchant";
		const string RmiName_NotifySkillLearn = "NotifySkillLearn";
		const string RmiName_NotifySkillSetting = "NotifySkillSetting";
		const string RmiName_NotifySkillRelease = "NotifySkillRelease";
		const string RmiName_NotifyBuyMercenary = "NotifyBuyMercenary";
		const string RmiName_NotifyBuyItem = "NotifyBuyItem";
		const string RmiName_NotifyBuyGamePotion = "NotifyBuyGamePotion";
		const string RmiName_NotifyBuyGameGold = "NotifyBuyGameGold";
		const string RmiName_NotifyBuyNomalBuff = "NotifyBuyNomalBuff";
		const string RmiName_NotifyBuyRandomBuff = "NotifyBuyRandomBuff";
		const string RmiName_NotifyFriendRecommand = "NotifyFriendRecommand";
		const string RmiName_NotifyFriendAdd = "NotifyFriendAdd";
		const string RmiName_NotifyFriendAddResult = "NotifyFriendAddResult";
		const string RmiName_NotifyFriendDelete = "NotifyFriendDelete";
		const string RmiName_NotifyFriendSummon = "NotifyFriendSummon";
		const string RmiName_NotifyFriendSendHeart = "NotifyFriendSendHeart";
		const string RmiName_NotifyKeyPostSend = "NotifyKeyPostSend";
		const string RmiName_NotifyKeyPostResult = "NotifyKeyPostResult";
		const string RmiName_NotifyAreaOpen = "NotifyAreaOpen";
		const string RmiName_NotifyPostBoxGetPost = "NotifyPostBoxGetPost";
		const string RmiName_NotifyPostBoxGetItem = "NotifyPostBoxGetItem";
		const string RmiName_NotifyPostBoxGetMercenary = "NotifyPostBoxGetMercenary";
		const string RmiName_NotifyTeamSkillLearn = "NotifyTeamSkillLearn";
		const string RmiName_NotifyUserChat = "NotifyUserChat";
		/// <summary>
		/// DuelRankList is a separate pair from FriendDuelRank earlier, with different stems and
		/// different strings.
		/// </summary>
		const string RmiName_DuelRankList_Add = "DuelRankList_Add";
		const string RmiName_DuelRankList_End = "DuelRankList_End";
		const string RmiName_NotifyDuelStageStart = "NotifyDuelStageStart";
		const string RmiName_NotifyDuelStageEnd = "NotifyDuelStageEnd";
		const string RmiName_NotifyDuelRewardGet = "NotifyDuelRewardGet";
		const string RmiName_NotifyOtherUserInfo = "NotifyOtherUserInfo";
		const string RmiName_NotifyOtherUserMercenary = "NotifyOtherUserMercenary";
		const string RmiName_NotifyOtherUserSkill = "NotifyOtherUserSkill";
		/// <summary>
		/// This is the only _End name whose stem has no _Add counterpart; it pairs with
		/// NotifyOtherUserInfo, declared three lines above.
		/// </summary>
		const string RmiName_NotifyOtherUserInfo_End = "NotifyOtherUserInfo_End";
		const string RmiName_NotifyAlarmMessage = "NotifyAlarmMessage";
		/// <summary>
		/// MissionList_Add and MissionList_End are the last _Add and _End pair in the table.
		/// </summary>
		const string RmiName_MissionList_Add = "MissionList_Add";
		const string RmiName_MissionList_End = "MissionList_End";
		const string RmiName_NotifyMissionComplete = "NotifyMissionComplete";
		const string RmiName_NotifyMissionReward = "NotifyMissionReward";
		const string RmiName_NotifyMissionRewardItem = "NotifyMissionRewardItem";
		const string RmiName_NotifyMissionRewardMercenary = "NotifyMissionRewardMercenary";
		/// <summary>
		/// NotifyVerifyMarketInApp and NotifyVerifyStoreInApp, just below, are two distinct strings
		/// even though their stems differ by one word.
		/// </summary>
		const string RmiName_NotifyPublishPayload = "NotifyPublishPayload";
		const string RmiName_NotifyVerifyMarketInApp = "NotifyVerifyMarketInApp";
		const string RmiName_NotifyVerifyStoreInApp = "NotifyVerifyStoreInApp";
		const string RmiName_NotifyAttendanceReward = "NotifyAttendanceReward";
		const string RmiName_NotifyMidnight = "NotifyMidnight";
		const string RmiName_NotifyMercHelpInfo = "NotifyMercHelpInfo";
		const string RmiName_NotifyBuffEventList = "NotifyBuffEventList";
		const string RmiName_NotifyFriendBattleStart = "NotifyFriendBattleStart";
		/// <summary>
		/// This is the last entry; no constant repeats it the way RmiName_First repeats the first
		/// one.
		/// </summary>
		const string RmiName_NotifyFriendBattleEnd = "NotifyFriendBattleEnd";
	}
}
