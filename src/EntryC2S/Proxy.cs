/*
 * Turns each outgoing call into one Message and hands it to the ProudNet RmiProxy base for
 * sending. Every public method takes the same path: Open creates a fresh Message with the call's
 * id already written, the method appends its arguments with MysticTower.Marshaler in parameter
 * order, and RmiSend receives the target host, the caller's RmiContext, the message, the call name
 * and the id. The bool from RmiSend is returned unchanged, so the caller sees exactly what the
 * base reported. Nothing is stored between calls, and no method checks or alters its arguments
 * before writing them.
 */
using System;
using Nettention.Proud;
using MysticTower;
using Marshaler = MysticTower.Marshaler;
using RmiID = MysticTower.RmiID;

namespace EntryC2S
{
	// Client side of the C2S calls: each writes its id and arguments in the order EntryC2S.Stub reads them.
	internal class Proxy : RmiProxy
	{
		/// <summary>
		/// Layout after the id is byte, string, string, string. The strings are written as given;
		/// nothing here tests them for null or length. This call's id is the first argument to Span
		/// in Common.RmiIDList.
		/// </summary>
		public bool RequestFirstLogon(HostID remote, RmiContext rmiContext, byte UserType, string UserID, string UserPassword, string AccessToken)
		{
			Message __msg = Open(RmiID.RequestFirstLogon_R2A_S);
			Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, UserID); Marshaler.Write(__msg, UserPassword); Marshaler.Write(__msg, AccessToken);
			return RmiSend(remote, rmiContext, __msg, "RequestFirstLogon", RmiID.RequestFirstLogon_R2A_S);
		}
		/// <summary>
		/// Pairs the string UserID with a Guid written second through Marshaler's Guid overload; an
		/// empty Guid is sent as is.
		/// </summary>
		public bool RequestNextLogon(HostID remote, RmiContext rmiContext, string UserID, Guid credential)
		{
			Message __msg = Open(RmiID.RequestNextLogon_R2A_S);
			Marshaler.Write(__msg, UserID); Marshaler.Write(__msg, credential);
			return RmiSend(remote, rmiContext, __msg, "RequestNextLogon", RmiID.RequestNextLogon_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, string, string. UserIndex leads here, whereas RequestFirstLogon
		/// starts with the byte UserType, so the two calls cannot be read with one parse order.
		/// </summary>
		public bool RequestChangeUserType(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, string UserID, string AccessToken)
		{
			Message __msg = Open(RmiID.RequestChangeUserType_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, UserID); Marshaler.Write(__msg, AccessToken);
			return RmiSend(remote, rmiContext, __msg, "RequestChangeUserType", RmiID.RequestChangeUserType_R2A_S);
		}
		/// <summary>
		/// Writes int, byte, string; RequestUserInfoDeleteCancel below has no UserIndex and writes
		/// UserID before UserType, so the two layouts differ.
		/// </summary>
		public bool RequestUserInfoDelete(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, string UserID)
		{
			Message __msg = Open(RmiID.RequestUserInfoDelete_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, UserID);
			return RmiSend(remote, rmiContext, __msg, "RequestUserInfoDelete", RmiID.RequestUserInfoDelete_R2A_S);
		}
		/// <summary>
		/// Like the logon calls it carries no UserIndex, and the string goes ahead of the byte;
		/// keep that order if a field is added, or every later read shifts.
		/// </summary>
		public bool RequestUserInfoDeleteCancel(HostID remote, RmiContext rmiContext, string UserID, byte UserType)
		{
			Message __msg = Open(RmiID.RequestUserInfoDeleteCancel_R2A_S);
			Marshaler.Write(__msg, UserID); Marshaler.Write(__msg, UserType);
			return RmiSend(remote, rmiContext, __msg, "RequestUserInfoDeleteCancel", RmiID.RequestUserInfoDeleteCancel_R2A_S);
		}
		/// <summary>
		/// Seven fields: int, string, then five bytes. Because the five bytes share one type,
		/// swapping two of them, such as HairType and HairColor, still compiles yet sends each
		/// value in the other's slot.
		/// </summary>
		public bool RequestCreateChar(HostID remote, RmiContext rmiContext, int UserIndex, string CharName, byte Gender, byte HairType, byte HairColor, byte FaceType, byte Class)
		{
			Message __msg = Open(RmiID.RequestCreateChar_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, CharName); Marshaler.Write(__msg, Gender); Marshaler.Write(__msg, HairType); Marshaler.Write(__msg, HairColor); Marshaler.Write(__msg, FaceType); Marshaler.Write(__msg, Class);
			return RmiSend(remote, rmiContext, __msg, "RequestCreateChar", RmiID.RequestCreateChar_R2A_S);
		}
		/// <summary>
		/// RequestCharInfo(host, ctx, 7) yields a message holding the RequestCharInfo_R2A_S id
		/// followed by the int 7. RequestPotionInfo and RequestPostBoxList use the same one-int
		/// layout and differ only by id.
		/// </summary>
		public bool RequestCharInfo(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestCharInfo_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestCharInfo", RmiID.RequestCharInfo_R2A_S);
		}
		/// <summary>
		/// Adds one byte after UserIndex; Position is a byte, so a value above 255 cannot reach
		/// this method without a cast at the caller.
		/// </summary>
		public bool RequestCharPosition(HostID remote, RmiContext rmiContext, int UserIndex, byte Position)
		{
			Message __msg = Open(RmiID.RequestCharPosition_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Position);
			return RmiSend(remote, rmiContext, __msg, "RequestCharPosition", RmiID.RequestCharPosition_R2A_S);
		}
		/// <summary>
		/// Same shape as RequestCharInfo; only the id and the name passed to RmiSend change.
		/// </summary>
		public bool RequestPotionInfo(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestPotionInfo_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestPotionInfo", RmiID.RequestPotionInfo_R2A_S);
		}
		/// <summary>
		/// Same one-int layout as RequestCharInfo.
		/// </summary>
		public bool RequestPostBoxList(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestPostBoxList_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestPostBoxList", RmiID.RequestPostBoxList_R2A_S);
		}
		/// <summary>
		/// Six fields: int, int, byte, byte, bool, int. FriendIndex is written whatever MercHelp
		/// holds; this method neither skips nor zeroes it.
		/// </summary>
		public bool RequestBattleStageStart(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte DeckIndex, bool MercHelp, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestBattleStageStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, MercHelp); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestBattleStageStart", RmiID.RequestBattleStageStart_R2A_S);
		}
		/// <summary>
		/// Shares its first three fields with RequestBattleStageStart, then ends with the bool
		/// Clear; RequestSecretStageEnd writes the same int, int, byte, bool layout under another
		/// id.
		/// </summary>
		public bool RequestBattleStageEnd(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, bool Clear)
		{
			Message __msg = Open(RmiID.RequestBattleStageEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, Clear);
			return RmiSend(remote, rmiContext, __msg, "RequestBattleStageEnd", RmiID.RequestBattleStageEnd_R2A_S);
		}
		/// <summary>
		/// Identical to RequestBattleStageEnd up to Mode, then a byte CurrentPhase in place of the
		/// bool.
		/// </summary>
		public bool RequestBattlePhaseStart(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte CurrentPhase)
		{
			Message __msg = Open(RmiID.RequestBattlePhaseStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, CurrentPhase);
			return RmiSend(remote, rmiContext, __msg, "RequestBattlePhaseStart", RmiID.RequestBattlePhaseStart_R2A_S);
		}
		/// <summary>
		/// The longest battle layout: int, int, byte, byte, bool, then the FastArray&lt;byte&gt; as
		/// the final field. An empty array goes to Marshaler.Write like any other; its length is
		/// not checked here.
		/// </summary>
		public bool RequestBattlePhaseEnd(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte CurrentPhase, bool Alive, FastArray<byte> MercPosx)
		{
			Message __msg = Open(RmiID.RequestBattlePhaseEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, CurrentPhase); Marshaler.Write(__msg, Alive); Marshaler.Write(__msg, MercPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestBattlePhaseEnd", RmiID.RequestBattlePhaseEnd_R2A_S);
		}
		/// <summary>
		/// Same int, int, byte, byte layout as RequestBattlePhaseStart, with DeckIndex in the last
		/// byte slot.
		/// </summary>
		public bool RequestSecretStageStart(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, byte DeckIndex)
		{
			Message __msg = Open(RmiID.RequestSecretStageStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, DeckIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestSecretStageStart", RmiID.RequestSecretStageStart_R2A_S);
		}
		/// <summary>
		/// Same four-field layout as RequestBattleStageEnd; only the id separates them.
		/// </summary>
		public bool RequestSecretStageEnd(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte Mode, bool Clear)
		{
			Message __msg = Open(RmiID.RequestSecretStageEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Mode); Marshaler.Write(__msg, Clear);
			return RmiSend(remote, rmiContext, __msg, "RequestSecretStageEnd", RmiID.RequestSecretStageEnd_R2A_S);
		}
		/// <summary>
		/// Has no Mode byte, unlike the battle and secret stage calls: int, int, then the byte
		/// DeckIndex.
		/// </summary>
		public bool RequestTowerStageStart(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, byte DeckIndex)
		{
			Message __msg = Open(RmiID.RequestTowerStageStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, DeckIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestTowerStageStart", RmiID.RequestTowerStageStart_R2A_S);
		}
		/// <summary>
		/// The bool Clear sits between ints, so the order is int, int, bool, int. SelectIndex is
		/// always written, whatever Clear holds.
		/// </summary>
		public bool RequestTowerStageEnd(HostID remote, RmiContext rmiContext, int UserIndex, int Stage, bool Clear, int SelectIndex)
		{
			Message __msg = Open(RmiID.RequestTowerStageEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, Clear); Marshaler.Write(__msg, SelectIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestTowerStageEnd", RmiID.RequestTowerStageEnd_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte, byte, byte. RequestMercenaryRelease and RequestMercenaryMove
		/// write the same types in the same order, so only the id tells their payloads apart.
		/// </summary>
		public bool RequestMercenaryRegist(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte TargetSlot)
		{
			Message __msg = Open(RmiID.RequestMercenaryRegist_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, TargetSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryRegist", RmiID.RequestMercenaryRegist_R2A_S);
		}
		/// <summary>
		/// Same layout as RequestMercenaryRegist; ReleaseSlot fills the final byte where TargetSlot
		/// was.
		/// </summary>
		public bool RequestMercenaryRelease(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte ReleaseSlot)
		{
			Message __msg = Open(RmiID.RequestMercenaryRelease_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, ReleaseSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryRelease", RmiID.RequestMercenaryRelease_R2A_S);
		}
		/// <summary>
		/// Same field types and order as RequestMercenaryRegist, including TargetSlot last.
		/// </summary>
		public bool RequestMercenaryMove(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte DeckIndex, byte TargetSlot)
		{
			Message __msg = Open(RmiID.RequestMercenaryMove_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, TargetSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryMove", RmiID.RequestMercenaryMove_R2A_S);
		}
		/// <summary>
		/// Only two bytes follow UserIndex; DeckIndex must come before Formation, because both are
		/// bytes and a swap would pass the compiler unnoticed.
		/// </summary>
		public bool RequestDeckFormationChange(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, byte Formation)
		{
			Message __msg = Open(RmiID.RequestDeckFormationChange_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, Formation);
			return RmiSend(remote, rmiContext, __msg, "RequestDeckFormationChange", RmiID.RequestDeckFormationChange_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte. RequestMercenaryLevelUP writes the same three types, so
		/// MercIndex 12 with MercPosx 3 gives both calls the same payload and only the id differs.
		/// </summary>
		public bool RequestMercenarySell(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx)
		{
			Message __msg = Open(RmiID.RequestMercenarySell_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenarySell", RmiID.RequestMercenarySell_R2A_S);
		}
		/// <summary>
		/// Same three-field layout as RequestMercenarySell.
		/// </summary>
		public bool RequestMercenaryLevelUP(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx)
		{
			Message __msg = Open(RmiID.RequestMercenaryLevelUP_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryLevelUP", RmiID.RequestMercenaryLevelUP_R2A_S);
		}
		/// <summary>
		/// Two index and position pairs, main first and sub second, giving int, int, byte, int,
		/// byte after the id.
		/// </summary>
		public bool RequestMercenaryEnchant(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, int SubMercIndex, byte SubMercPosx)
		{
			Message __msg = Open(RmiID.RequestMercenaryEnchant_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, SubMercIndex); Marshaler.Write(__msg, SubMercPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryEnchant", RmiID.RequestMercenaryEnchant_R2A_S);
		}
		/// <summary>
		/// Same int, int, byte, int, byte layout as RequestMercenaryEnchant, with the pairs named
		/// Main and Sub.
		/// </summary>
		public bool RequestMercenaryCombine(HostID remote, RmiContext rmiContext, int UserIndex, int MainIndex, byte MainPosx, int SubIndex, byte SubPosx)
		{
			Message __msg = Open(RmiID.RequestMercenaryCombine_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MainIndex); Marshaler.Write(__msg, MainPosx); Marshaler.Write(__msg, SubIndex); Marshaler.Write(__msg, SubPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryCombine", RmiID.RequestMercenaryCombine_R2A_S);
		}
		/// <summary>
		/// Matches RequestMercenaryEnchant field for field; SubMercIndex and SubMercPosx travel
		/// together after the main pair.
		/// </summary>
		public bool RequestMercenaryLimitOff(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, int SubMercIndex, byte SubMercPosx)
		{
			Message __msg = Open(RmiID.RequestMercenaryLimitOff_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, SubMercIndex); Marshaler.Write(__msg, SubMercPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryLimitOff", RmiID.RequestMercenaryLimitOff_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte, byte, with Position right after MercPosx.
		/// </summary>
		public bool RequestMercenaryPosition(HostID remote, RmiContext rmiContext, int UserIndex, int MercIndex, byte MercPosx, byte Position)
		{
			Message __msg = Open(RmiID.RequestMercenaryPosition_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, MercPosx); Marshaler.Write(__msg, Position);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryPosition", RmiID.RequestMercenaryPosition_R2A_S);
		}
		/// <summary>
		/// Same layout as RequestMercenaryCombine.
		/// </summary>
		public bool RequestMercenaryUpgrade(HostID remote, RmiContext rmiContext, int UserIndex, int MainIndex, byte MainPosx, int SubIndex, byte SubPosx)
		{
			Message __msg = Open(RmiID.RequestMercenaryUpgrade_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MainIndex); Marshaler.Write(__msg, MainPosx); Marshaler.Write(__msg, SubIndex); Marshaler.Write(__msg, SubPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestMercenaryUpgrade", RmiID.RequestMercenaryUpgrade_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte, byte, mirroring RequestMercenaryPosition with ItemPosx and
		/// EquipSlot in the byte slots.
		/// </summary>
		public bool RequestItemEquip(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx, byte EquipSlot)
		{
			Message __msg = Open(RmiID.RequestItemEquip_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ItemIndex); Marshaler.Write(__msg, ItemPosx); Marshaler.Write(__msg, EquipSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestItemEquip", RmiID.RequestItemEquip_R2A_S);
		}
		/// <summary>
		/// Same four types as RequestItemEquip; the Release-named parameters fill the same slots.
		/// </summary>
		public bool RequestItemRelease(HostID remote, RmiContext rmiContext, int UserIndex, int ReleaseItemIndex, byte ReleaseItemPosx, byte ReleaseSlot)
		{
			Message __msg = Open(RmiID.RequestItemRelease_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ReleaseItemIndex); Marshaler.Write(__msg, ReleaseItemPosx); Marshaler.Write(__msg, ReleaseSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestItemRelease", RmiID.RequestItemRelease_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte, as in RequestMercenarySell, with the item fields where the
		/// mercenary fields were.
		/// </summary>
		public bool RequestItemSell(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx)
		{
			Message __msg = Open(RmiID.RequestItemSell_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ItemIndex); Marshaler.Write(__msg, ItemPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestItemSell", RmiID.RequestItemSell_R2A_S);
		}
		/// <summary>
		/// Same int, int, byte, int, byte layout as RequestMercenaryEnchant, with the item pairs in
		/// place of the mercenary pairs.
		/// </summary>
		public bool RequestItemEnchant(HostID remote, RmiContext rmiContext, int UserIndex, int ItemIndex, byte ItemPosx, int SubItemIndex, byte SubItemPosx)
		{
			Message __msg = Open(RmiID.RequestItemEnchant_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ItemIndex); Marshaler.Write(__msg, ItemPosx); Marshaler.Write(__msg, SubItemIndex); Marshaler.Write(__msg, SubItemPosx);
			return RmiSend(remote, rmiContext, __msg, "RequestItemEnchant", RmiID.RequestItemEnchant_R2A_S);
		}
		/// <summary>
		/// SkillIndex is a short here, so overload resolution picks Marshaler's short Write;
		/// RequestTeamSkillLearn passes its SkillIndex as a byte, so the two layouts differ in that
		/// field's type.
		/// </summary>
		public bool RequestSkillLearn(HostID remote, RmiContext rmiContext, int UserIndex, short SkillIndex, byte SkillLevel, bool EarlyLearn)
		{
			Message __msg = Open(RmiID.RequestSkillLearn_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, SkillIndex); Marshaler.Write(__msg, SkillLevel); Marshaler.Write(__msg, EarlyLearn);
			return RmiSend(remote, rmiContext, __msg, "RequestSkillLearn", RmiID.RequestSkillLearn_R2A_S);
		}
		/// <summary>
		/// Layout is int, short, byte. Changing SkillIndex to another type would make a different
		/// Write overload run, and the reader would no longer match.
		/// </summary>
		public bool RequestSkillSetting(HostID remote, RmiContext rmiContext, int UserIndex, short SkillIndex, byte SkillSlot)
		{
			Message __msg = Open(RmiID.RequestSkillSetting_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, SkillIndex); Marshaler.Write(__msg, SkillSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestSkillSetting", RmiID.RequestSkillSetting_R2A_S);
		}
		/// <summary>
		/// Same int, short, byte layout as RequestSkillSetting, with ReleaseSkill in the short
		/// slot.
		/// </summary>
		public bool RequestSkillRelease(HostID remote, RmiContext rmiContext, int UserIndex, short ReleaseSkill, byte SkillSlot)
		{
			Message __msg = Open(RmiID.RequestSkillRelease_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ReleaseSkill); Marshaler.Write(__msg, SkillSlot);
			return RmiSend(remote, rmiContext, __msg, "RequestSkillRelease", RmiID.RequestSkillRelease_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, byte, int, bool; RequestBuyItem writes the same five types in the
		/// same order.
		/// </summary>
		public bool RequestBuyMercenary(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue, bool Retry)
		{
			Message __msg = Open(RmiID.RequestBuyMercenary_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, UseValue); Marshaler.Write(__msg, Retry);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyMercenary", RmiID.RequestBuyMercenary_R2A_S);
		}
		/// <summary>
		/// Same layout as RequestBuyMercenary; the trailing bool Retry is sent as given.
		/// </summary>
		public bool RequestBuyItem(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue, bool Retry)
		{
			Message __msg = Open(RmiID.RequestBuyItem_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, UseValue); Marshaler.Write(__msg, Retry);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyItem", RmiID.RequestBuyItem_R2A_S);
		}
		/// <summary>
		/// Drops the trailing Retry bool of RequestBuyItem, leaving int, byte, byte, int.
		/// </summary>
		public bool RequestBuyGamePotion(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue)
		{
			Message __msg = Open(RmiID.RequestBuyGamePotion_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, UseValue);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyGamePotion", RmiID.RequestBuyGamePotion_R2A_S);
		}
		/// <summary>
		/// Same four-field layout as RequestBuyGamePotion.
		/// </summary>
		public bool RequestBuyGameGold(HostID remote, RmiContext rmiContext, int UserIndex, byte ProductID, byte BuyType, int UseValue)
		{
			Message __msg = Open(RmiID.RequestBuyGameGold_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, UseValue);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyGameGold", RmiID.RequestBuyGameGold_R2A_S);
		}
		/// <summary>
		/// Sends the whole FastArray&lt;short&gt; as the second field; RequestBuyRandomBuff passes
		/// a single short there, so the two payloads cannot be read alike.
		/// </summary>
		public bool RequestBuyNomalBuff(HostID remote, RmiContext rmiContext, int UserIndex, FastArray<short> BuffOption)
		{
			Message __msg = Open(RmiID.RequestBuyNomalBuff_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, BuffOption);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyNomalBuff", RmiID.RequestBuyNomalBuff_R2A_S);
		}
		/// <summary>
		/// Layout is int then one short.
		/// </summary>
		public bool RequestBuyRandomBuff(HostID remote, RmiContext rmiContext, int UserIndex, short BuffOption)
		{
			Message __msg = Open(RmiID.RequestBuyRandomBuff_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, BuffOption);
			return RmiSend(remote, rmiContext, __msg, "RequestBuyRandomBuff", RmiID.RequestBuyRandomBuff_R2A_S);
		}
		/// <summary>
		/// Level is a short, written after UserIndex.
		/// </summary>
		public bool RequestFriendRecommand(HostID remote, RmiContext rmiContext, int UserIndex, short Level)
		{
			Message __msg = Open(RmiID.RequestFriendRecommand_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Level);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendRecommand", RmiID.RequestFriendRecommand_R2A_S);
		}
		/// <summary>
		/// Layout is int then string; SearchName goes out unchanged, with no trimming or empty
		/// check here.
		/// </summary>
		public bool RequestFriendSearch(HostID remote, RmiContext rmiContext, int UserIndex, string SearchName)
		{
			Message __msg = Open(RmiID.RequestFriendSearch_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, SearchName);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendSearch", RmiID.RequestFriendSearch_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, int, string, with UserType ahead of FriendIndex.
		/// </summary>
		public bool RequestFriendAdd(HostID remote, RmiContext rmiContext, int UserIndex, byte UserType, int FriendIndex, string FriendID)
		{
			Message __msg = Open(RmiID.RequestFriendAdd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, FriendIndex); Marshaler.Write(__msg, FriendID);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendAdd", RmiID.RequestFriendAdd_R2A_S);
		}
		/// <summary>
		/// The order flips against RequestFriendAdd: FriendIndex comes before UserType, giving int,
		/// int, byte, bool. Reading this call with RequestFriendAdd's order would misread every
		/// field after UserIndex.
		/// </summary>
		public bool RequestFriendAddResult(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex, byte UserType, bool Accept)
		{
			Message __msg = Open(RmiID.RequestFriendAddResult_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex); Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, Accept);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendAddResult", RmiID.RequestFriendAddResult_R2A_S);
		}
		/// <summary>
		/// Two ints; RequestFriendSummon, RequestFriendSendHeart and RequestKeyPostSend share this
		/// layout and differ only by id.
		/// </summary>
		public bool RequestFriendDelete(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestFriendDelete_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendDelete", RmiID.RequestFriendDelete_R2A_S);
		}
		/// <summary>
		/// Same two-int layout as RequestFriendDelete.
		/// </summary>
		public bool RequestFriendSummon(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestFriendSummon_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendSummon", RmiID.RequestFriendSummon_R2A_S);
		}
		/// <summary>
		/// Same two-int layout as RequestFriendDelete.
		/// </summary>
		public bool RequestFriendSendHeart(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestFriendSendHeart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendSendHeart", RmiID.RequestFriendSendHeart_R2A_S);
		}
		/// <summary>
		/// Same two-int layout as RequestFriendDelete.
		/// </summary>
		public bool RequestKeyPostSend(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestKeyPostSend_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestKeyPostSend", RmiID.RequestKeyPostSend_R2A_S);
		}
		/// <summary>
		/// Three ints: the two of RequestKeyPostSend followed by PostIndex.
		/// </summary>
		public bool RequestKeyPostResult(HostID remote, RmiContext rmiContext, int UserIndex, int FriendIndex, int PostIndex)
		{
			Message __msg = Open(RmiID.RequestKeyPostResult_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, FriendIndex); Marshaler.Write(__msg, PostIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestKeyPostResult", RmiID.RequestKeyPostResult_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, short; AreaIndex is a short, so only values from -32768 to 32767
		/// can be passed without a cast by the caller.
		/// </summary>
		public bool RequestAreaOpen(HostID remote, RmiContext rmiContext, int UserIndex, byte OpenType, short AreaIndex)
		{
			Message __msg = Open(RmiID.RequestAreaOpen_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, OpenType); Marshaler.Write(__msg, AreaIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestAreaOpen", RmiID.RequestAreaOpen_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, int, int, int. The three trailing ints share one type, so their
		/// order alone keeps PostIndex, PostValue and SelectIndex apart.
		/// </summary>
		public bool RequestPostBoxGetPost(HostID remote, RmiContext rmiContext, int UserIndex, byte Type, int PostIndex, int PostValue, int SelectIndex)
		{
			Message __msg = Open(RmiID.RequestPostBoxGetPost_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Type); Marshaler.Write(__msg, PostIndex); Marshaler.Write(__msg, PostValue); Marshaler.Write(__msg, SelectIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestPostBoxGetPost", RmiID.RequestPostBoxGetPost_R2A_S);
		}
		/// <summary>
		/// Both SkillIndex and SkillLevel are bytes here, unlike RequestSkillLearn, where
		/// SkillIndex is a short.
		/// </summary>
		public bool RequestTeamSkillLearn(HostID remote, RmiContext rmiContext, int UserIndex, byte SkillIndex, byte SkillLevel)
		{
			Message __msg = Open(RmiID.RequestTeamSkillLearn_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, SkillIndex); Marshaler.Write(__msg, SkillLevel);
			return RmiSend(remote, rmiContext, __msg, "RequestTeamSkillLearn", RmiID.RequestTeamSkillLearn_R2A_S);
		}
		/// <summary>
		/// Layout is int then two strings; Name must stay ahead of Chat, since a swap of same-typed
		/// fields still compiles.
		/// </summary>
		public bool RequestUserChat(HostID remote, RmiContext rmiContext, int UserIndex, string Name, string Chat)
		{
			Message __msg = Open(RmiID.RequestUserChat_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, Name); Marshaler.Write(__msg, Chat);
			return RmiSend(remote, rmiContext, __msg, "RequestUserChat", RmiID.RequestUserChat_R2A_S);
		}
		/// <summary>
		/// Same one-int layout as RequestCharInfo.
		/// </summary>
		public bool RequestDeulRank(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestDeulRank_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestDeulRank", RmiID.RequestDeulRank_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, bool.
		/// </summary>
		public bool RequestDuelStageStart(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, bool UseCash)
		{
			Message __msg = Open(RmiID.RequestDuelStageStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, UseCash);
			return RmiSend(remote, rmiContext, __msg, "RequestDuelStageStart", RmiID.RequestDuelStageStart_R2A_S);
		}
		/// <summary>
		/// Layout is int then bool; RequestFriendBattleEnd writes the same two fields under another
		/// id.
		/// </summary>
		public bool RequestDuelStageEnd(HostID remote, RmiContext rmiContext, int UserIndex, bool WinFlag)
		{
			Message __msg = Open(RmiID.RequestDuelStageEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, WinFlag);
			return RmiSend(remote, rmiContext, __msg, "RequestDuelStageEnd", RmiID.RequestDuelStageEnd_R2A_S);
		}
		/// <summary>
		/// Same one-int layout as RequestCharInfo.
		/// </summary>
		public bool RequestDuelRewardGet(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestDuelRewardGet_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestDuelRewardGet", RmiID.RequestDuelRewardGet_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte: the caller's UserIndex first, then OtherUserIndex and DBIndex.
		/// </summary>
		public bool RequestOtherUserInfo(HostID remote, RmiContext rmiContext, int UserIndex, int OtherUserIndex, byte DBIndex)
		{
			Message __msg = Open(RmiID.RequestOtherUserInfo_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, OtherUserIndex); Marshaler.Write(__msg, DBIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestOtherUserInfo", RmiID.RequestOtherUserInfo_R2A_S);
		}
		/// <summary>
		/// Layout is int, int, byte, int; MissionType is a full int while Step is a single byte.
		/// </summary>
		public bool RequestMissionReward(HostID remote, RmiContext rmiContext, int UserIndex, int MissionType, byte Step, int SelectIndex)
		{
			Message __msg = Open(RmiID.RequestMissionReward_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, MissionType); Marshaler.Write(__msg, Step); Marshaler.Write(__msg, SelectIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestMissionReward", RmiID.RequestMissionReward_R2A_S);
		}
		/// <summary>
		/// Same one-int layout as RequestCharInfo.
		/// </summary>
		public bool RequestPublishPayload(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestPublishPayload_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestPublishPayload", RmiID.RequestPublishPayload_R2A_S);
		}
		/// <summary>
		/// The SPURCHASE_MARKET value goes out as one field, through whichever Marshaler.Write
		/// overload accepts that type, between UserIndex and the bool Consume.
		/// </summary>
		public bool RequestVerifyMarketInApp(HostID remote, RmiContext rmiContext, int UserIndex, SPURCHASE_MARKET PurchaseData, bool Consume)
		{
			Message __msg = Open(RmiID.RequestVerifyMarketInApp_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, PurchaseData); Marshaler.Write(__msg, Consume);
			return RmiSend(remote, rmiContext, __msg, "RequestVerifyMarketInApp", RmiID.RequestVerifyMarketInApp_R2A_S);
		}
		/// <summary>
		/// Same shape as RequestVerifyMarketInApp with SPURCHASE_STORE in the middle; the two
		/// struct types select different Write overloads.
		/// </summary>
		public bool RequestVerifyStoreInApp(HostID remote, RmiContext rmiContext, int UserIndex, SPURCHASE_STORE PurchaseData, bool Consume)
		{
			Message __msg = Open(RmiID.RequestVerifyStoreInApp_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, PurchaseData); Marshaler.Write(__msg, Consume);
			return RmiSend(remote, rmiContext, __msg, "RequestVerifyStoreInApp", RmiID.RequestVerifyStoreInApp_R2A_S);
		}
		/// <summary>
		/// Same one-int layout as RequestCharInfo.
		/// </summary>
		public bool RequestAttendanceReward(HostID remote, RmiContext rmiContext, int UserIndex)
		{
			Message __msg = Open(RmiID.RequestAttendanceReward_R2A_S);
			Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestAttendanceReward", RmiID.RequestAttendanceReward_R2A_S);
		}
		/// <summary>
		/// BitInfo is a long, so the long Write overload runs; narrowing the parameter to int would
		/// change the layout the reader must expect.
		/// </summary>
		public bool RequestTutorialUpdate(HostID remote, RmiContext rmiContext, int UserIndex, long BitInfo)
		{
			Message __msg = Open(RmiID.RequestTutorialUpdate_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, BitInfo);
			return RmiSend(remote, rmiContext, __msg, "RequestTutorialUpdate", RmiID.RequestTutorialUpdate_R2A_S);
		}
		/// <summary>
		/// Layout is int, byte, int; unlike RequestBattleStageStart there is no MercHelp flag, and
		/// FriendIndex follows DeckIndex directly.
		/// </summary>
		public bool RequestFriendBattleStart(HostID remote, RmiContext rmiContext, int UserIndex, byte DeckIndex, int FriendIndex)
		{
			Message __msg = Open(RmiID.RequestFriendBattleStart_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendBattleStart", RmiID.RequestFriendBattleStart_R2A_S);
		}
		/// <summary>
		/// Its id is the second argument to Span in Common.RmiIDList, next to RequestFirstLogon's,
		/// so adding a call past either end means revisiting that line.
		/// </summary>
		public bool RequestFriendBattleEnd(HostID remote, RmiContext rmiContext, int UserIndex, bool WinFlag)
		{
			Message __msg = Open(RmiID.RequestFriendBattleEnd_R2A_S);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, WinFlag);
			return RmiSend(remote, rmiContext, __msg, "RequestFriendBattleEnd", RmiID.RequestFriendBattleEnd_R2A_S);
		}

		/// <summary>
		/// Every public method calls this first, so the id always leads the message and the
		/// arguments follow it. A new Message is made on each call, so nothing carries over between
		/// requests. The parameter is Nettention.Proud.RmiID, so the MysticTower.RmiID constants
		/// passed in must be of, or convert to, that type.
		/// </summary>
		Message Open(Nettention.Proud.RmiID id)
		{
			Message __msg = new Message();
			__msg.Write(id);
			return __msg;
		}
	}
}
