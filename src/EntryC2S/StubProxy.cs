/*
 * Declares one partial part of a Stub class in EntryC2S, derived from the Nettention.Proud RmiStub
 * base type, holding two sets of members: private string constants that spell out remote call
 * names, and private static delegate fields that all start out null. The constants and the fields
 * line up one to one by call name. The only exception is RmiName_First, which repeats the
 * first-logon text and has no field of its own. Because every member is private, only code inside
 * Stub, in any of its partial declarations, can read the constants or read and set the fields.
 */
using Nettention.Proud;

namespace EntryC2S
{
    // Stub class
    internal partial class Stub : Nettention.Proud.RmiStub
    {
        /// <summary>
        /// Each constant's value is the exact text after its RmiName_ prefix. Changing a value
        /// changes the string every user of that constant sees, while renaming a constant leaves
        /// its text as it was.
        /// </summary>
        private const string RmiName_RequestFirstLogon = "RequestFirstLogon";

        /// <summary>
        /// Holds the same text as RmiName_RequestFirstLogon, so a string comparison against either
        /// constant gives the same result. It is also the only constant whose name does not follow
        /// the RmiName_ plus call-name pattern.
        /// </summary>
        private const string RmiName_First = "RequestFirstLogon";

        /// <summary>
        /// The logon and user-info names come first. RequestUserInfoDelete and
        /// RequestUserInfoDeleteCancel share a prefix, so a StartsWith test on the shorter one
        /// would also match the longer.
        /// </summary>
        private const string RmiName_RequestNextLogon = "RequestNextLogon";

        private const string RmiName_RequestChangeUserType = "RequestChangeUserType";

        private const string RmiName_RequestUserInfoDelete = "RequestUserInfoDelete";

        private const string RmiName_RequestUserInfoDeleteCancel = "RequestUserInfoDeleteCancel";

        private const string RmiName_RequestCreateChar = "RequestCreateChar";

        private const string RmiName_RequestCharInfo = "RequestCharInfo";

        private const string RmiName_RequestCharPosition = "RequestCharPosition";

        private const string RmiName_RequestPotionInfo = "RequestPotionInfo";

        private const string RmiName_RequestPostBoxList = "RequestPostBoxList";

        /// <summary>
        /// Start and End names come in pairs that differ only in that suffix: battle stage, battle
        /// phase, secret stage and tower stage here, and duel stage and friend battle further down.
        /// </summary>
        private const string RmiName_RequestBattleStageStart = "RequestBattleStageStart";

        private const string RmiName_RequestBattleStageEnd = "RequestBattleStageEnd";

        private const string RmiName_RequestBattlePhaseStart = "RequestBattlePhaseStart";

        private const string RmiName_RequestBattlePhaseEnd = "RequestBattlePhaseEnd";

        private const string RmiName_RequestSecretStageStart = "RequestSecretStageStart";

        private const string RmiName_RequestSecretStageEnd = "RequestSecretStageEnd";

        private const string RmiName_RequestTowerStageStart = "RequestTowerStageStart";

        private const string RmiName_RequestTowerStageEnd = "RequestTowerStageEnd";

        /// <summary>
        /// The mercenary names run from RequestMercenaryRegist to RequestMercenaryUpgrade, with
        /// RequestDeckFormationChange between them. Default C# string equality is ordinal and
        /// case-sensitive, so RequestMercenaryLevelUP matches only with the capital P.
        /// </summary>
        private const string RmiName_RequestMercenaryRegist = "RequestMercenaryRegist";

        private const string RmiName_RequestMercenaryRelease = "RequestMercenaryRelease";

        private const string RmiName_RequestMercenaryMove = "RequestMercenaryMove";

        private const string RmiName_RequestDeckFormationChange = "RequestDeckFormationChange";

        private const string RmiName_RequestMercenarySell = "RequestMercenarySell";

        private const string RmiName_RequestMercenaryLevelUP = "RequestMercenaryLevelUP";

        private const string RmiName_RequestMercenaryEnchant = "RequestMercenaryEnchant";

        private const string RmiName_RequestMercenaryCombine = "RequestMercenaryCombine";

        private const string RmiName_RequestMercenaryLimitOff = "RequestMercenaryLimitOff";

        private const string RmiName_RequestMercenaryPosition = "RequestMercenaryPosition";

        private const string RmiName_RequestMercenaryUpgrade = "RequestMercenaryUpgrade";

        /// <summary>
        /// Item, skill and buy names follow. Item and skill both have a Release entry, so
        /// RequestItemRelease and RequestSkillRelease must not be confused with
        /// RequestMercenaryRelease.
        /// </summary>
        private const string RmiName_RequestItemEquip = "RequestItemEquip";

        private const string RmiName_RequestItemRelease = "RequestItemRelease";

        private const string RmiName_RequestItemSell = "RequestItemSell";

        private const string RmiName_RequestItemEnchant = "RequestItemEnchant";

        private const string RmiName_RequestSkillLearn = "RequestSkillLearn";

        private const string RmiName_RequestSkillSetting = "RequestSkillSetting";

        private const string RmiName_RequestSkillRelease = "RequestSkillRelease";

        private const string RmiName_RequestBuyMercenary = "RequestBuyMercenary";

        private const string RmiName_RequestBuyItem = "RequestBuyItem";

        private const string RmiName_RequestBuyGamePotion = "RequestBuyGamePotion";

        private const string RmiName_RequestBuyGameGold = "RequestBuyGameGold";

        /// <summary>
        /// Values such as RequestBuyNomalBuff and RequestFriendRecommand are kept letter for
        /// letter. Changing their spelling here changes the text they carry.
        /// </summary>
        private const string RmiName_RequestBuyNomalBuff = "RequestBuyNomalBuff";

        private const string RmiName_RequestBuyRandomBuff = "RequestBuyRandomBuff";

        private const string RmiName_RequestFriendRecommand = "RequestFriendRecommand";

        private const string RmiName_RequestFriendSearch = "RequestFriendSearch";

        private const string RmiName_RequestFriendAdd = "RequestFriendAdd";

        private const string RmiName_RequestFriendAddResult = "RequestFriendAddResult";

        private const string RmiName_RequestFriendDelete = "RequestFriendDelete";

        private const string RmiName_RequestFriendSummon = "RequestFriendSummon";

        private const string RmiName_RequestFriendSendHeart = "RequestFriendSendHeart";

        /// <summary>
        /// RequestKeyPostSend and RequestKeyPostResult form a send/result pair, much as
        /// RequestFriendAdd and RequestFriendAddResult do above.
        /// </summary>
        private const string RmiName_RequestKeyPostSend = "RequestKeyPostSend";

        private const string RmiName_RequestKeyPostResult = "RequestKeyPostResult";

        private const string RmiName_RequestAreaOpen = "RequestAreaOpen";

        private const string RmiName_RequestPostBoxGetPost = "RequestPostBoxGetPost";

        private const string RmiName_RequestTeamSkillLearn = "RequestTeamSkillLearn";

        private const string RmiName_RequestUserChat = "RequestUserChat";

        /// <summary>
        /// RequestDeulRank and the RequestDuel names that follow spell their shared stem
        /// differently. A search or prefix match on one form will not find the other.
        /// </summary>
        private const string RmiName_RequestDeulRank = "RequestDeulRank";

        private const string RmiName_RequestDuelStageStart = "RequestDuelStageStart";

        private const string RmiName_RequestDuelStageEnd = "RequestDuelStageEnd";

        private const string RmiName_RequestDuelRewardGet = "RequestDuelRewardGet";

        private const string RmiName_RequestOtherUserInfo = "RequestOtherUserInfo";

        private const string RmiName_RequestMissionReward = "RequestMissionReward";

        private const string RmiName_RequestPublishPayload = "RequestPublishPayload";

        /// <summary>
        /// The two in-app verification names differ only in Market versus Store.
        /// </summary>
        private const string RmiName_RequestVerifyMarketInApp = "RequestVerifyMarketInApp";

        private const string RmiName_RequestVerifyStoreInApp = "RequestVerifyStoreInApp";

        private const string RmiName_RequestAttendanceReward = "RequestAttendanceReward";

        private const string RmiName_RequestTutorialUpdate = "RequestTutorialUpdate";

        private const string RmiName_RequestFriendBattleStart = "RequestFriendBattleStart";

        /// <summary>
        /// This is the last name: 69 constants in all, but only 68 distinct values, since
        /// RmiName_First repeats one of them.
        /// </summary>
        private const string RmiName_RequestFriendBattleEnd = "RequestFriendBattleEnd";

        /// <summary>
        /// Typed by a delegate nested in the RmiStub base class. The explicit null only restates
        /// the default every static reference field gets. Invoking the field while it is still null
        /// throws NullReferenceException, so any call through it needs a null check or an earlier
        /// assignment.
        /// </summary>
        private static RmiStub.AfterRmiInvocationDelegate cachedAfterRmiInvocation = null;
        /// <summary>
        /// The Before counterpart to the field above, typed by the other nested RmiStub delegate.
        /// It starts null and has the same need for a null check before use.
        /// </summary>
        private static RmiStub.BeforeRmiInvocationDelegate cachedBeforeRmiInvocation = null;
        /// <summary>
        /// From here on, each field is typed by a delegate named after one remote call and is named
        /// cached plus that call name. There are 68 of them, one per distinct constant value, so
        /// the duplicated first-logon text maps to this single field.
        /// </summary>
        private static RequestFirstLogonDelegate cachedRequestFirstLogon = null;
        /// <summary>
        /// Being static, this field and every other one hold a single value for the whole Stub
        /// type. Assigning it through one Stub object changes what every other Stub object sees.
        /// </summary>
        private static RequestNextLogonDelegate cachedRequestNextLogon = null;
        private static RequestChangeUserTypeDelegate cachedRequestChangeUserType = null;
        private static RequestUserInfoDeleteDelegate cachedRequestUserInfoDelete = null;
        private static RequestUserInfoDeleteCancelDelegate cachedRequestUserInfoDeleteCancel = null;
        private static RequestCreateCharDelegate cachedRequestCreateChar = null;
        private static RequestCharInfoDelegate cachedRequestCharInfo = null;
        private static RequestCharPositionDelegate cachedRequestCharPosition = null;
        private static RequestPotionInfoDelegate cachedRequestPotionInfo = null;
        private static RequestPostBoxListDelegate cachedRequestPostBoxList = null;
        /// <summary>
        /// The battle, secret and tower stage fields keep the same start/end order as their
        /// constants, so each start field sits directly above its end field.
        /// </summary>
        private static RequestBattleStageStartDelegate cachedRequestBattleStageStart = null;
        private static RequestBattleStageEndDelegate cachedRequestBattleStageEnd = null;
        private static RequestBattlePhaseStartDelegate cachedRequestBattlePhaseStart = null;
        private static RequestBattlePhaseEndDelegate cachedRequestBattlePhaseEnd = null;
        private static RequestSecretStageStartDelegate cachedRequestSecretStageStart = null;
        private static RequestSecretStageEndDelegate cachedRequestSecretStageEnd = null;
        private static RequestTowerStageStartDelegate cachedRequestTowerStageStart = null;
        private static RequestTowerStageEndDelegate cachedRequestTowerStageEnd = null;
        /// <summary>
        /// The mercenary fields mirror the constant list in the same order, including
        /// RequestDeckFormationChange between RequestMercenaryMove and RequestMercenarySell.
        /// </summary>
        private static RequestMercenaryRegistDelegate cachedRequestMercenaryRegist = null;
        private static RequestMercenaryReleaseDelegate cachedRequestMercenaryRelease = null;
        private static RequestMercenaryMoveDelegate cachedRequestMercenaryMove = null;
        private static RequestDeckFormationChangeDelegate cachedRequestDeckFormationChange = null;
        private static RequestMercenarySellDelegate cachedRequestMercenarySell = null;
        private static RequestMercenaryLevelUPDelegate cachedRequestMercenaryLevelUP = null;
        private static RequestMercenaryEnchantDelegate cachedRequestMercenaryEnchant = null;
        private static RequestMercenaryCombineDelegate cachedRequestMercenaryCombine = null;
        private static RequestMercenaryLimitOffDelegate cachedRequestMercenaryLimitOff = null;
        private static RequestMercenaryPositionDelegate cachedRequestMercenaryPosition = null;
        private static RequestMercenaryUpgradeDelegate cachedRequestMercenaryUpgrade = null;
        private static RequestItemEquipDelegate cachedRequestItemEquip = null;
        private static RequestItemReleaseDelegate cachedRequestItemRelease = null;
        private static RequestItemSellDelegate cachedRequestItemSell = null;
        private static RequestItemEnchantDelegate cachedRequestItemEnchant = null;
        private static RequestSkillLearnDelegate cachedRequestSkillLearn = null;
        private static RequestSkillSettingDelegate cachedRequestSkillSetting = null;
        private static RequestSkillReleaseDelegate cachedRequestSkillRelease = null;
        /// <summary>
        /// The buy fields keep the constant spellings, so the delegate type for the normal buff is
        /// RequestBuyNomalBuffDelegate. Any code naming that type has to use this spelling.
        /// </summary>
        private static RequestBuyMercenaryDelegate cachedRequestBuyMercenary = null;
        private static RequestBuyItemDelegate cachedRequestBuyItem = null;
        private static RequestBuyGamePotionDelegate cachedRequestBuyGamePotion = null;
        private static RequestBuyGameGoldDelegate cachedRequestBuyGameGold = null;
        private static RequestBuyNomalBuffDelegate cachedRequestBuyNomalBuff = null;
        private static RequestBuyRandomBuffDelegate cachedRequestBuyRandomBuff = null;
        private static RequestFriendRecommandDelegate cachedRequestFriendRecommand = null;
        private static RequestFriendSearchDelegate cachedRequestFriendSearch = null;
        private static RequestFriendAddDelegate cachedRequestFriendAdd = null;
        private static RequestFriendAddResultDelegate cachedRequestFriendAddResult = null;
        private static RequestFriendDeleteDelegate cachedRequestFriendDelete = null;
        private static RequestFriendSummonDelegate cachedRequestFriendSummon = null;
        private static RequestFriendSendHeartDelegate cachedRequestFriendSendHeart = null;
        /// <summary>
        /// Key-post and post-box fields are not next to each other: RequestAreaOpen sits between
        /// RequestKeyPostResult and RequestPostBoxGetPost, while RequestPostBoxList appears much
        /// earlier.
        /// </summary>
        private static RequestKeyPostSendDelegate cachedRequestKeyPostSend = null;
        private static RequestKeyPostResultDelegate cachedRequestKeyPostResult = null;
        private static RequestAreaOpenDelegate cachedRequestAreaOpen = null;
        private static RequestPostBoxGetPostDelegate cachedRequestPostBoxGetPost = null;
        private static RequestTeamSkillLearnDelegate cachedRequestTeamSkillLearn = null;
        private static RequestUserChatDelegate cachedRequestUserChat = null;
        /// <summary>
        /// The field for the rank call keeps the Deul spelling of its constant, unlike the three
        /// Duel stage and reward fields below it.
        /// </summary>
        private static RequestDeulRankDelegate cachedRequestDeulRank = null;
        private static RequestDuelStageStartDelegate cachedRequestDuelStageStart = null;
        private static RequestDuelStageEndDelegate cachedRequestDuelStageEnd = null;
        private static RequestDuelRewardGetDelegate cachedRequestDuelRewardGet = null;
        private static RequestOtherUserInfoDelegate cachedRequestOtherUserInfo = null;
        private static RequestMissionRewardDelegate cachedRequestMissionReward = null;
        private static RequestPublishPayloadDelegate cachedRequestPublishPayload = null;
        /// <summary>
        /// The Market and Store verification fields have distinct delegate types, so a delegate
        /// built for one cannot be stored in the other's field without conversion.
        /// </summary>
        private static RequestVerifyMarketInAppDelegate cachedRequestVerifyMarketInApp = null;
        private static RequestVerifyStoreInAppDelegate cachedRequestVerifyStoreInApp = null;
        private static RequestAttendanceRewardDelegate cachedRequestAttendanceReward = null;
        private static RequestTutorialUpdateDelegate cachedRequestTutorialUpdate = null;
        private static RequestFriendBattleStartDelegate cachedRequestFriendBattleStart = null;
        /// <summary>
        /// This last field closes the one-to-one pairing with the constants. Adding a call in the
        /// same pattern means adding a constant, a delegate type named after it and a static field,
        /// all together.
        /// </summary>
        private static RequestFriendBattleEndDelegate cachedRequestFriendBattleEnd = null;
    }
}
