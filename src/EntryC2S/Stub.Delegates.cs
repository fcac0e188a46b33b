/*
 * Declares the handler signature for each client-to-server remote call that Stub accepts, as
 * delegate types nested in a partial subclass of ProudNet's RmiStub. Every signature starts with
 * the sender's HostID and the message's RmiContext, then lists that call's own arguments, and
 * returns a bool to the stub. The stub reports which message IDs it serves by reading
 * Common.RmiIDList, so these delegates and that ID list must describe the same set of calls. No
 * state is held here; only types and one property are declared.
 */
using System;
using Nettention.Proud;

namespace EntryC2S
{
	// You can inherit and override stub class functions.
	partial class Stub : RmiStub
	{
		/// <summary>
		/// Overrides the property the RmiStub base reads to learn which message IDs this stub
		/// answers. It returns whatever Common.RmiIDList holds when read, so adding a call means
		/// updating that list as well as declaring a delegate below.
		/// </summary>
		public override RmiID[] GetRmiIDList { get { return Common.RmiIDList; } }

		// C2S methods to be called from client.
		public delegate bool RequestAreaOpenDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte OpenType, short AreaIndex);
		/// <summary>
		/// Apart from RequestFirstLogon, RequestNextLogon and RequestUserInfoDeleteCancel, each
		/// request here passes the caller's UserIndex as its first payload argument.
		/// </summary>
		public delegate bool RequestAttendanceRewardDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		/// <summary>
		/// MercPosx is a variable-length FastArray rather than a fixed count, and each element,
		/// like every byte parameter here, is limited to 0 through 255.
		/// </summary>
		public delegate bool RequestBattlePhaseEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte CurrentPhase, bool Alive, FastArray<byte> MercPosx);
		public delegate bool RequestBattlePhaseStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte CurrentPhase);
		public delegate bool RequestBattleStageEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, bool Clear);
		/// <summary>
		/// No parameter is optional, so a handler always receives FriendIndex together with
		/// MercHelp and must read both whatever MercHelp holds.
		/// </summary>
		public delegate bool RequestBattleStageStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte DeckIndex, bool MercHelp, int FriendIndex);
		/// <summary>
		/// RequestBuyGameGold and RequestBuyGamePotion share the same parameter list, and
		/// RequestBuyItem and RequestBuyMercenary extend it with a Retry flag.
		/// </summary>
		public delegate bool RequestBuyGameGoldDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue);
		public delegate bool RequestBuyGamePotionDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue);
		public delegate bool RequestBuyItemDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue, bool Retry);
		public delegate bool RequestBuyMercenaryDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue, bool Retry);
		/// <summary>
		/// RequestBuyNomalBuff takes an array of short options, while RequestBuyRandomBuff below
		/// takes a single short. A short ranges from -32768 to 32767.
		/// </summary>
		public delegate bool RequestBuyNomalBuffDelegate(HostID remote, RmiContext rmiContext, int UserIndex, FastArray<short> BuffOption);
		public delegate bool RequestBuyRandomBuffDelegate(HostID remote, RmiContext rmiContext, int UserIndex, short BuffOption);
		public delegate bool RequestChangeUserTypeDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, string UserID, string AccessToken);
		public delegate bool RequestCharInfoDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestCharPositionDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte Position);
		public delegate bool RequestCreateCharDelegate(HostID remote, RmiContext rmiContext, int UserIndex, string CharName, byte Gender, byte HairType, byte HairColor, byte FaceType, byte Class);
		public delegate bool RequestDeckFormationChangeDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, byte Formation);
		public delegate bool RequestDeulRankDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestDuelRewardGetDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestDuelStageEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, bool WinFlag);
		public delegate bool RequestDuelStageStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, bool UseCash);
		/// <summary>
		/// Carries no UserIndex; the caller is described only by UserType, UserID, UserPassword and
		/// AccessToken.
		/// </summary>
		public delegate bool RequestFirstLogonDelegate(HostID remote, RmiContext rmiContext, byte UserType, string UserID, string UserPassword, string AccessToken);
		/// <summary>
		/// The friend is given both as FriendIndex and as the FriendID string, and UserType sits
		/// between UserIndex and FriendIndex.
		/// </summary>
		public delegate bool RequestFriendAddDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, int FriendIndex, string FriendID);
		/// <summary>
		/// Here UserType follows FriendIndex, unlike RequestFriendAdd, so handlers for the two must
		/// not assume the same argument order.
		/// </summary>
		public delegate bool RequestFriendAddResultDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex, byte UserType, bool Accept);
		public delegate bool RequestFriendBattleEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, bool WinFlag);
		public delegate bool RequestFriendBattleStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, int FriendIndex);
		public delegate bool RequestFriendDeleteDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex);
		public delegate bool RequestFriendRecommandDelegate(HostID remote, RmiContext rmiContext, int UserIndex, short Level);
		public delegate bool RequestFriendSearchDelegate(HostID remote, RmiContext rmiContext, int UserIndex, string SearchName);
		public delegate bool RequestFriendSendHeartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex);
		public delegate bool RequestFriendSummonDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex);
		/// <summary>
		/// Each item or mercenary in the calls that follow is named by an int index paired with a
		/// byte Posx value, and calls that act on two of them repeat that pair for the second.
		/// </summary>
		public delegate bool RequestItemEnchantDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx, int SubItemIndex, byte SubItemPosx);
		public delegate bool RequestItemEquipDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx, byte EquipSlot);
		public delegate bool RequestItemReleaseDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int ReleaseItemIndex, byte ReleaseItemPosx, byte ReleaseSlot);
		public delegate bool RequestItemSellDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx);
		public delegate bool RequestKeyPostResultDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex, int PostIndex);
		public delegate bool RequestKeyPostSendDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex);
		public delegate bool RequestMercenaryCombineDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MainIndex, byte MainPosx, int SubIndex, byte SubPosx);
		public delegate bool RequestMercenaryEnchantDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, int SubMercIndex, byte SubMercPosx);
		public delegate bool RequestMercenaryLevelUPDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx);
		public delegate bool RequestMercenaryLimitOffDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, int SubMercIndex, byte SubMercPosx);
		/// <summary>
		/// RequestMercenaryMove and RequestMercenaryRegist have identical parameter lists.
		/// </summary>
		public delegate bool RequestMercenaryMoveDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte TargetSlot);
		public delegate bool RequestMercenaryPositionDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte Position);
		public delegate bool RequestMercenaryRegistDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte TargetSlot);
		public delegate bool RequestMercenaryReleaseDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte ReleaseSlot);
		public delegate bool RequestMercenarySellDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx);
		public delegate bool RequestMercenaryUpgradeDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MainIndex, byte MainPosx, int SubIndex, byte SubPosx);
		public delegate bool RequestMissionRewardDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int MissionType, byte Step, int SelectIndex);
		/// <summary>
		/// Identifies the caller by UserID and a Guid credential, a 128-bit value, instead of a
		/// UserIndex.
		/// </summary>
		public delegate bool RequestNextLogonDelegate(HostID remote, RmiContext rmiContext, string UserID, Guid credential);
		/// <summary>
		/// DBIndex is a byte, so only values 0 through 255 can be sent.
		/// </summary>
		public delegate bool RequestOtherUserInfoDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int OtherUserIndex, byte DBIndex);
		public delegate bool RequestPostBoxGetPostDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte Type, int PostIndex, int PostValue, int SelectIndex);
		public delegate bool RequestPostBoxListDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestPotionInfoDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestPublishPayloadDelegate(HostID remote, RmiContext rmiContext, int UserIndex);
		public delegate bool RequestSecretStageEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, bool Clear);
		public delegate bool RequestSecretStageStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte DeckIndex);
		/// <summary>
		/// SkillIndex is a short here but a byte in RequestTeamSkillLearn below, so team skill
		/// indexes above 255 cannot be expressed.
		/// </summary>
		public delegate bool RequestSkillLearnDelegate(HostID remote, RmiContext rmiContext, int UserIndex, short SkillIndex, byte SkillLevel, bool EarlyLearn);
		public delegate bool RequestSkillReleaseDelegate(HostID remote, RmiContext rmiContext, int UserIndex, short ReleaseSkill, byte SkillSlot);
		public delegate bool RequestSkillSettingDelegate(HostID remote, RmiContext rmiContext, int UserIndex, short SkillIndex, byte SkillSlot);
		public delegate bool RequestTeamSkillLearnDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte SkillIndex, byte SkillLevel);
		/// <summary>
		/// Unlike the battle and secret stage calls, the tower calls carry no Mode byte, and the
		/// end call adds SelectIndex.
		/// </summary>
		public delegate bool RequestTowerStageEndDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, bool Clear, int SelectIndex);
		public delegate bool RequestTowerStageStartDelegate(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte DeckIndex);
		/// <summary>
		/// BitInfo is a 64-bit long, so it holds at most 64 separate flags.
		/// </summary>
		public delegate bool RequestTutorialUpdateDelegate(HostID remote, RmiContext rmiContext, int UserIndex, long BitInfo);
		public delegate bool RequestUserChatDelegate(HostID remote, RmiContext rmiContext, int UserIndex, string Name, string Chat);
		/// <summary>
		/// Takes UserID before UserType and no UserIndex, while RequestUserInfoDelete below takes
		/// UserIndex, then UserType, then UserID.
		/// </summary>
		public delegate bool RequestUserInfoDeleteCancelDelegate(HostID remote, RmiContext rmiContext, string UserID, byte UserType);
		public delegate bool RequestUserInfoDeleteDelegate(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, string UserID);
		/// <summary>
		/// RequestVerifyMarketInApp and RequestVerifyStoreInApp differ only in the type of
		/// PurchaseData; both pass Consume as a bool.
		/// </summary>
		public delegate bool RequestVerifyMarketInAppDelegate(HostID remote, RmiContext rmiContext, int UserIndex, MysticTower.SPURCHASE_MARKET PurchaseData, bool Consume);
		public delegate bool RequestVerifyStoreInAppDelegate(HostID remote, RmiContext rmiContext, int UserIndex, MysticTower.SPURCHASE_STORE PurchaseData, bool Consume);
	}
}
