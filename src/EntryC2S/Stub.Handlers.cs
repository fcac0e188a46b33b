/*
 * Holds the receiving side's handlers as public delegate fields, one per call and in the same
 * order as the sending methods of Proxy. Each field starts as an anonymous delegate written
 * without a parameter list, so the one body delegate { return false; } fits every delegate type
 * whatever its parameters, provided none is out. Calling a field therefore never meets null unless
 * code sets it to null. Code that handles a call replaces the field with its own delegate.
 */
using System;
using Nettention.Proud;

namespace EntryC2S
{
	internal partial class Stub : RmiStub
	{
		// One handler per call; the server assigns them. An unassigned one returns false.
		public RequestFirstLogonDelegate RequestFirstLogon = delegate { return false; };
		/// <summary>
		/// The fields belong to each instance, so assigning a handler on one Stub leaves every
		/// other Stub object with its defaults.
		/// </summary>
		public RequestNextLogonDelegate RequestNextLogon = delegate { return false; };
		public RequestChangeUserTypeDelegate RequestChangeUserType = delegate { return false; };
		public RequestUserInfoDeleteDelegate RequestUserInfoDelete = delegate { return false; };
		public RequestUserInfoDeleteCancelDelegate RequestUserInfoDeleteCancel = delegate { return false; };
		public RequestCreateCharDelegate RequestCreateChar = delegate { return false; };
		public RequestCharInfoDelegate RequestCharInfo = delegate { return false; };
		public RequestCharPositionDelegate RequestCharPosition = delegate { return false; };
		public RequestPotionInfoDelegate RequestPotionInfo = delegate { return false; };
		public RequestPostBoxListDelegate RequestPostBoxList = delegate { return false; };
		public RequestBattleStageStartDelegate RequestBattleStageStart = delegate { return false; };
		public RequestBattleStageEndDelegate RequestBattleStageEnd = delegate { return false; };
		public RequestBattlePhaseStartDelegate RequestBattlePhaseStart = delegate { return false; };
		/// <summary>
		/// These are plain fields, not events, so any code holding a Stub can read, replace or
		/// invoke them directly. Assigning with = replaces the default, while += would chain
		/// delegates and return only the last one's result.
		/// </summary>
		public RequestBattlePhaseEndDelegate RequestBattlePhaseEnd = delegate { return false; };
		public RequestSecretStageStartDelegate RequestSecretStageStart = delegate { return false; };
		public RequestSecretStageEndDelegate RequestSecretStageEnd = delegate { return false; };
		public RequestTowerStageStartDelegate RequestTowerStageStart = delegate { return false; };
		public RequestTowerStageEndDelegate RequestTowerStageEnd = delegate { return false; };
		public RequestMercenaryRegistDelegate RequestMercenaryRegist = delegate { return false; };
		public RequestMercenaryReleaseDelegate RequestMercenaryRelease = delegate { return false; };
		public RequestMercenaryMoveDelegate RequestMercenaryMove = delegate { return false; };
		public RequestDeckFormationChangeDelegate RequestDeckFormationChange = delegate { return false; };
		public RequestMercenarySellDelegate RequestMercenarySell = delegate { return false; };
		public RequestMercenaryLevelUPDelegate RequestMercenaryLevelUP = delegate { return false; };
		public RequestMercenaryEnchantDelegate RequestMercenaryEnchant = delegate { return false; };
		public RequestMercenaryCombineDelegate RequestMercenaryCombine = delegate { return false; };
		public RequestMercenaryLimitOffDelegate RequestMercenaryLimitOff = delegate { return false; };
		public RequestMercenaryPositionDelegate RequestMercenaryPosition = delegate { return false; };
		public RequestMercenaryUpgradeDelegate RequestMercenaryUpgrade = delegate { return false; };
		public RequestItemEquipDelegate RequestItemEquip = delegate { return false; };
		public RequestItemReleaseDelegate RequestItemRelease = delegate { return false; };
		public RequestItemSellDelegate RequestItemSell = delegate { return false; };
		public RequestItemEnchantDelegate RequestItemEnchant = delegate { return false; };
		public RequestSkillLearnDelegate RequestSkillLearn = delegate { return false; };
		public RequestSkillSettingDelegate RequestSkillSetting = delegate { return false; };
		public RequestSkillReleaseDelegate RequestSkillRelease = delegate { return false; };
		public RequestBuyMercenaryDelegate RequestBuyMercenary = delegate { return false; };
		/// <summary>
		/// A lambda assigned here must name one parameter per delegate parameter; only the
		/// anonymous delegate { } form used by the defaults may leave them out.
		/// </summary>
		public RequestBuyItemDelegate RequestBuyItem = delegate { return false; };
		public RequestBuyGamePotionDelegate RequestBuyGamePotion = delegate { return false; };
		public RequestBuyGameGoldDelegate RequestBuyGameGold = delegate { return false; };
		public RequestBuyNomalBuffDelegate RequestBuyNomalBuff = delegate { return false; };
		public RequestBuyRandomBuffDelegate RequestBuyRandomBuff = delegate { return false; };
		public RequestFriendRecommandDelegate RequestFriendRecommand = delegate { return false; };
		public RequestFriendSearchDelegate RequestFriendSearch = delegate { return false; };
		public RequestFriendAddDelegate RequestFriendAdd = delegate { return false; };
		public RequestFriendAddResultDelegate RequestFriendAddResult = delegate { return false; };
		public RequestFriendDeleteDelegate RequestFriendDelete = delegate { return false; };
		public RequestFriendSummonDelegate RequestFriendSummon = delegate { return false; };
		public RequestFriendSendHeartDelegate RequestFriendSendHeart = delegate { return false; };
		public RequestKeyPostSendDelegate RequestKeyPostSend = delegate { return false; };
		public RequestKeyPostResultDelegate RequestKeyPostResult = delegate { return false; };
		public RequestAreaOpenDelegate RequestAreaOpen = delegate { return false; };
		public RequestPostBoxGetPostDelegate RequestPostBoxGetPost = delegate { return false; };
		public RequestTeamSkillLearnDelegate RequestTeamSkillLearn = delegate { return false; };
		public RequestUserChatDelegate RequestUserChat = delegate { return false; };
		public RequestDeulRankDelegate RequestDeulRank = delegate { return false; };
		public RequestDuelStageStartDelegate RequestDuelStageStart = delegate { return false; };
		public RequestDuelStageEndDelegate RequestDuelStageEnd = delegate { return false; };
		public RequestDuelRewardGetDelegate RequestDuelRewardGet = delegate { return false; };
		public RequestOtherUserInfoDelegate RequestOtherUserInfo = delegate { return false; };
		public RequestMissionRewardDelegate RequestMissionReward = delegate { return false; };
		public RequestPublishPayloadDelegate RequestPublishPayload = delegate { return false; };
		public RequestVerifyMarketInAppDelegate RequestVerifyMarketInApp = delegate { return false; };
		public RequestVerifyStoreInAppDelegate RequestVerifyStoreInApp = delegate { return false; };
		public RequestAttendanceRewardDelegate RequestAttendanceReward = delegate { return false; };
		public RequestTutorialUpdateDelegate RequestTutorialUpdate = delegate { return false; };
		public RequestFriendBattleStartDelegate RequestFriendBattleStart = delegate { return false; };
		/// <summary>
		/// The last handler matches the last sending method; a new call needs a field here with the
		/// same default, so that it too returns false until code assigns it.
		/// </summary>
		public RequestFriendBattleEndDelegate RequestFriendBattleEnd = delegate { return false; };
	}
}
