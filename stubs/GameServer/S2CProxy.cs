// Stand-in for the game's server: its S2C proxy, writing each reply in the layout EntryS2C.Stub reads.
using System;
using Nettention.Proud;
using MysticTower;
using Marshaler = MysticTower.Marshaler;
using RmiID = MysticTower.RmiID;

namespace EntryS2C
{
	internal class Proxy : RmiProxy
	{
		public bool NotifyUnauthedAccess(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.NotifyUnauthedAccess);
			return RmiSend(remote, rmiContext, __msg, "NotifyUnauthedAccess", RmiID.NotifyUnauthedAccess);
		}
		public bool ShowError(HostID remote, RmiContext rmiContext, string errTxt)
		{
			Message __msg = Open(RmiID.ShowError);
			Marshaler.Write(__msg, errTxt);
			return RmiSend(remote, rmiContext, __msg, "ShowError", RmiID.ShowError);
		}
		public bool NotifyFirstLogon(HostID remote, RmiContext rmiContext, byte Result, int UserIndex, byte bCharacter, Guid credential)
		{
			Message __msg = Open(RmiID.NotifyFirstLogon);
			Marshaler.Write(__msg, Result); Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, bCharacter); Marshaler.Write(__msg, credential);
			return RmiSend(remote, rmiContext, __msg, "NotifyFirstLogon", RmiID.NotifyFirstLogon);
		}
		public bool NotifyNextLogon(HostID remote, RmiContext rmiContext, byte Result)
		{
			Message __msg = Open(RmiID.NotifyNextLogon);
			Marshaler.Write(__msg, Result);
			return RmiSend(remote, rmiContext, __msg, "NotifyNextLogon", RmiID.NotifyNextLogon);
		}
		public bool NotifyChangeUserType(HostID remote, RmiContext rmiContext, byte Result, byte UserType, string UserID)
		{
			Message __msg = Open(RmiID.NotifyChangeUserType);
			Marshaler.Write(__msg, Result); Marshaler.Write(__msg, UserType); Marshaler.Write(__msg, UserID);
			return RmiSend(remote, rmiContext, __msg, "NotifyChangeUserType", RmiID.NotifyChangeUserType);
		}
		public bool NotifyUserInfoDelete(HostID remote, RmiContext rmiContext, byte result, string DeleteDate)
		{
			Message __msg = Open(RmiID.NotifyUserInfoDelete);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, DeleteDate);
			return RmiSend(remote, rmiContext, __msg, "NotifyUserInfoDelete", RmiID.NotifyUserInfoDelete);
		}
		public bool NotifyUserInfoDeleteCancel(HostID remote, RmiContext rmiContext, byte result)
		{
			Message __msg = Open(RmiID.NotifyUserInfoDeleteCancel);
			Marshaler.Write(__msg, result);
			return RmiSend(remote, rmiContext, __msg, "NotifyUserInfoDeleteCancel", RmiID.NotifyUserInfoDeleteCancel);
		}
		public bool NotifyCreateChar(HostID remote, RmiContext rmiContext, byte Result, int UserIndex)
		{
			Message __msg = Open(RmiID.NotifyCreateChar);
			Marshaler.Write(__msg, Result); Marshaler.Write(__msg, UserIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyCreateChar", RmiID.NotifyCreateChar);
		}
		public bool NotifyCharInfo(HostID remote, RmiContext rmiContext, byte result, SCHARINFO CharInfo, SSTAGEINFO sStageInfo, long TutorialBit)
		{
			Message __msg = Open(RmiID.NotifyCharInfo);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, CharInfo); Marshaler.Write(__msg, sStageInfo); Marshaler.Write(__msg, TutorialBit);
			return RmiSend(remote, rmiContext, __msg, "NotifyCharInfo", RmiID.NotifyCharInfo);
		}
		public bool NotifyCharCash(HostID remote, RmiContext rmiContext, SCASHINFO CashInfo, SBUYPACKAGE BuyPackage)
		{
			Message __msg = Open(RmiID.NotifyCharCash);
			Marshaler.Write(__msg, CashInfo); Marshaler.Write(__msg, BuyPackage);
			return RmiSend(remote, rmiContext, __msg, "NotifyCharCash", RmiID.NotifyCharCash);
		}
		public bool SkillList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SCHARSKILL> CharSkill)
		{
			Message __msg = Open(RmiID.SkillList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, CharSkill);
			return RmiSend(remote, rmiContext, __msg, "SkillList_Add", RmiID.SkillList_Add);
		}
		public bool SkillList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.SkillList_End);
			return RmiSend(remote, rmiContext, __msg, "SkillList_End", RmiID.SkillList_End);
		}
		public bool ItemList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SITEM> CharItem)
		{
			Message __msg = Open(RmiID.ItemList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, CharItem);
			return RmiSend(remote, rmiContext, __msg, "ItemList_Add", RmiID.ItemList_Add);
		}
		public bool ItemList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.ItemList_End);
			return RmiSend(remote, rmiContext, __msg, "ItemList_End", RmiID.ItemList_End);
		}
		public bool MercenaryList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCENARY> Mercenary)
		{
			Message __msg = Open(RmiID.MercenaryList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, Mercenary);
			return RmiSend(remote, rmiContext, __msg, "MercenaryList_Add", RmiID.MercenaryList_Add);
		}
		public bool MercenaryList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.MercenaryList_End);
			return RmiSend(remote, rmiContext, __msg, "MercenaryList_End", RmiID.MercenaryList_End);
		}
		public bool MercDeckList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCDECK> MercDeck)
		{
			Message __msg = Open(RmiID.MercDeckList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, MercDeck);
			return RmiSend(remote, rmiContext, __msg, "MercDeckList_Add", RmiID.MercDeckList_Add);
		}
		public bool MercDeckList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.MercDeckList_End);
			return RmiSend(remote, rmiContext, __msg, "MercDeckList_End", RmiID.MercDeckList_End);
		}
		public bool FriendList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SFRIEND> Friend)
		{
			Message __msg = Open(RmiID.FriendList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, Friend);
			return RmiSend(remote, rmiContext, __msg, "FriendList_Add", RmiID.FriendList_Add);
		}
		public bool FriendList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.FriendList_End);
			return RmiSend(remote, rmiContext, __msg, "FriendList_End", RmiID.FriendList_End);
		}
		public bool FriendRequestList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<string> FriendID)
		{
			Message __msg = Open(RmiID.FriendRequestList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, FriendID);
			return RmiSend(remote, rmiContext, __msg, "FriendRequestList_Add", RmiID.FriendRequestList_Add);
		}
		public bool FriendRequestList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.FriendRequestList_End);
			return RmiSend(remote, rmiContext, __msg, "FriendRequestList_End", RmiID.FriendRequestList_End);
		}
		public bool NotifyMercenaryBookInfo(HostID remote, RmiContext rmiContext, SBOOKINFO sBookInfo, int MercIndex, byte Type, int Count)
		{
			Message __msg = Open(RmiID.NotifyMercenaryBookInfo);
			Marshaler.Write(__msg, sBookInfo); Marshaler.Write(__msg, MercIndex); Marshaler.Write(__msg, Type); Marshaler.Write(__msg, Count);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryBookInfo", RmiID.NotifyMercenaryBookInfo);
		}
		public bool AreaOpenList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SAREAOPEN> AreaInfo)
		{
			Message __msg = Open(RmiID.AreaOpenList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, AreaInfo);
			return RmiSend(remote, rmiContext, __msg, "AreaOpenList_Add", RmiID.AreaOpenList_Add);
		}
		public bool AreaOpenList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.AreaOpenList_End);
			return RmiSend(remote, rmiContext, __msg, "AreaOpenList_End", RmiID.AreaOpenList_End);
		}
		public bool NotifyTeamSkillInfo(HostID remote, RmiContext rmiContext, int count, FastArray<STEAMSKILL> TeamSkill)
		{
			Message __msg = Open(RmiID.NotifyTeamSkillInfo);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, TeamSkill);
			return RmiSend(remote, rmiContext, __msg, "NotifyTeamSkillInfo", RmiID.NotifyTeamSkillInfo);
		}
		public bool NotifyCharDuelInfo(HostID remote, RmiContext rmiContext, SCHARDUEL sDuelInfo)
		{
			Message __msg = Open(RmiID.NotifyCharDuelInfo);
			Marshaler.Write(__msg, sDuelInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyCharDuelInfo", RmiID.NotifyCharDuelInfo);
		}
		public bool FriendDuelRank_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SFRIENDDUEL> FriendDuel)
		{
			Message __msg = Open(RmiID.FriendDuelRank_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, FriendDuel);
			return RmiSend(remote, rmiContext, __msg, "FriendDuelRank_Add", RmiID.FriendDuelRank_Add);
		}
		public bool FriendDuelRank_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.FriendDuelRank_End);
			return RmiSend(remote, rmiContext, __msg, "FriendDuelRank_End", RmiID.FriendDuelRank_End);
		}
		public bool NotifyAttendanceInfo(HostID remote, RmiContext rmiContext, SATTENDANCE sAttendanceInfo)
		{
			Message __msg = Open(RmiID.NotifyAttendanceInfo);
			Marshaler.Write(__msg, sAttendanceInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyAttendanceInfo", RmiID.NotifyAttendanceInfo);
		}
		public bool NotifyCharPosition(HostID remote, RmiContext rmiContext, byte result, byte Position)
		{
			Message __msg = Open(RmiID.NotifyCharPosition);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Position);
			return RmiSend(remote, rmiContext, __msg, "NotifyCharPosition", RmiID.NotifyCharPosition);
		}
		public bool NotifyPotionInfo(HostID remote, RmiContext rmiContext, byte result, SPOTIONINFO sPotionInfo)
		{
			Message __msg = Open(RmiID.NotifyPotionInfo);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, sPotionInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyPotionInfo", RmiID.NotifyPotionInfo);
		}
		public bool PostBoxList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SPOST> Post)
		{
			Message __msg = Open(RmiID.PostBoxList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, Post);
			return RmiSend(remote, rmiContext, __msg, "PostBoxList_Add", RmiID.PostBoxList_Add);
		}
		public bool PostBoxList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.PostBoxList_End);
			return RmiSend(remote, rmiContext, __msg, "PostBoxList_End", RmiID.PostBoxList_End);
		}
		public bool NotifyBattleStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo, bool MercHelp, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyBattleStageStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, TotalPhase); Marshaler.Write(__msg, BatchInfo); Marshaler.Write(__msg, MercHelp); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyBattleStageStart", RmiID.NotifyBattleStageStart);
		}
		public bool NotifyBattleStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, SITEM Item, SMERCENARY Mercenary, int SecretStage)
		{
			Message __msg = Open(RmiID.NotifyBattleStageEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Clear); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, ExGold); Marshaler.Write(__msg, Item); Marshaler.Write(__msg, Mercenary); Marshaler.Write(__msg, SecretStage);
			return RmiSend(remote, rmiContext, __msg, "NotifyBattleStageEnd", RmiID.NotifyBattleStageEnd);
		}
		public bool NotifyBattlePhaseStart(HostID remote, RmiContext rmiContext, byte result, int RewardType)
		{
			Message __msg = Open(RmiID.NotifyBattlePhaseStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, RewardType);
			return RmiSend(remote, rmiContext, __msg, "NotifyBattlePhaseStart", RmiID.NotifyBattlePhaseStart);
		}
		public bool NotifyBattlePhaseEnd(HostID remote, RmiContext rmiContext, byte result, int Gold, int Exp)
		{
			Message __msg = Open(RmiID.NotifyBattlePhaseEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Gold); Marshaler.Write(__msg, Exp);
			return RmiSend(remote, rmiContext, __msg, "NotifyBattlePhaseEnd", RmiID.NotifyBattlePhaseEnd);
		}
		public bool NotifySecretStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo)
		{
			Message __msg = Open(RmiID.NotifySecretStageStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, TotalPhase); Marshaler.Write(__msg, BatchInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifySecretStageStart", RmiID.NotifySecretStageStart);
		}
		public bool NotifySecretStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, SITEM Item, SMERCENARY Mercenary)
		{
			Message __msg = Open(RmiID.NotifySecretStageEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Clear); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, ExGold); Marshaler.Write(__msg, Item); Marshaler.Write(__msg, Mercenary);
			return RmiSend(remote, rmiContext, __msg, "NotifySecretStageEnd", RmiID.NotifySecretStageEnd);
		}
		public bool NotifyTowerStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo)
		{
			Message __msg = Open(RmiID.NotifyTowerStageStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Stage); Marshaler.Write(__msg, TotalPhase); Marshaler.Write(__msg, BatchInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyTowerStageStart", RmiID.NotifyTowerStageStart);
		}
		public bool NotifyTowerStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, byte RewardType, int RewardValue, SITEM Item, SMERCENARY Mercenary)
		{
			Message __msg = Open(RmiID.NotifyTowerStageEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Clear); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, RewardValue); Marshaler.Write(__msg, Item); Marshaler.Write(__msg, Mercenary);
			return RmiSend(remote, rmiContext, __msg, "NotifyTowerStageEnd", RmiID.NotifyTowerStageEnd);
		}
		public bool NotifyMercenaryRegist(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte ReleaseMercPosx)
		{
			Message __msg = Open(RmiID.NotifyMercenaryRegist);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, TargetSlot); Marshaler.Write(__msg, TargetMercPosx); Marshaler.Write(__msg, ReleaseMercPosx);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryRegist", RmiID.NotifyMercenaryRegist);
		}
		public bool NotifyMercenaryRelease(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte ReleaseSlot, byte ReleaseMercPosx)
		{
			Message __msg = Open(RmiID.NotifyMercenaryRelease);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, ReleaseSlot); Marshaler.Write(__msg, ReleaseMercPosx);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryRelease", RmiID.NotifyMercenaryRelease);
		}
		public bool NotifyMercenaryMove(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte MoveSlot, byte MoveMercPosx)
		{
			Message __msg = Open(RmiID.NotifyMercenaryMove);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, TargetSlot); Marshaler.Write(__msg, TargetMercPosx); Marshaler.Write(__msg, MoveSlot); Marshaler.Write(__msg, MoveMercPosx);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryMove", RmiID.NotifyMercenaryMove);
		}
		public bool NotifyDeckFormationChange(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte Formation)
		{
			Message __msg = Open(RmiID.NotifyDeckFormationChange);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, DeckIndex); Marshaler.Write(__msg, Formation);
			return RmiSend(remote, rmiContext, __msg, "NotifyDeckFormationChange", RmiID.NotifyDeckFormationChange);
		}
		public bool NotifyMercenarySell(HostID remote, RmiContext rmiContext, byte result, byte SellMercPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyMercenarySell);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, SellMercPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenarySell", RmiID.NotifyMercenarySell);
		}
		public bool NotifyMercenaryLevelUP(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary, int TotalCash)
		{
			Message __msg = Open(RmiID.NotifyMercenaryLevelUP);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Mercenary); Marshaler.Write(__msg, TotalCash);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryLevelUP", RmiID.NotifyMercenaryLevelUP);
		}
		public bool NotifyMercenaryEnchant(HostID remote, RmiContext rmiContext, byte result, bool bSuccess, SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyMercenaryEnchant);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, bSuccess); Marshaler.Write(__msg, Mercenary); Marshaler.Write(__msg, DeleteMercPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryEnchant", RmiID.NotifyMercenaryEnchant);
		}
		public bool NotifyMercenaryCombine(HostID remote, RmiContext rmiContext, byte result, SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx)
		{
			Message __msg = Open(RmiID.NotifyMercenaryCombine);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, NewMercenary); Marshaler.Write(__msg, DeleteMainPosx); Marshaler.Write(__msg, DeleteSubPosx);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryCombine", RmiID.NotifyMercenaryCombine);
		}
		public bool NotifyMercenaryLimitOff(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyMercenaryLimitOff);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Mercenary); Marshaler.Write(__msg, DeleteMercPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryLimitOff", RmiID.NotifyMercenaryLimitOff);
		}
		public bool NotifyMercenaryPosition(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary)
		{
			Message __msg = Open(RmiID.NotifyMercenaryPosition);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Mercenary);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryPosition", RmiID.NotifyMercenaryPosition);
		}
		public bool NotifyMercenaryUpgrade(HostID remote, RmiContext rmiContext, byte result, SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyMercenaryUpgrade);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, NewMercenary); Marshaler.Write(__msg, DeleteMainPosx); Marshaler.Write(__msg, DeleteSubPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercenaryUpgrade", RmiID.NotifyMercenaryUpgrade);
		}
		public bool NotifyItemEquip(HostID remote, RmiContext rmiContext, byte result, byte EquipSlot, byte EquipItemPosx, byte DeleteItemPosx)
		{
			Message __msg = Open(RmiID.NotifyItemEquip);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, EquipSlot); Marshaler.Write(__msg, EquipItemPosx); Marshaler.Write(__msg, DeleteItemPosx);
			return RmiSend(remote, rmiContext, __msg, "NotifyItemEquip", RmiID.NotifyItemEquip);
		}
		public bool NotifyItemRelease(HostID remote, RmiContext rmiContext, byte result, byte ReleaseSlot, int ReleaseItemIndex, byte ReleaseItemPosx, int TotalCash)
		{
			Message __msg = Open(RmiID.NotifyItemRelease);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, ReleaseSlot); Marshaler.Write(__msg, ReleaseItemIndex); Marshaler.Write(__msg, ReleaseItemPosx); Marshaler.Write(__msg, TotalCash);
			return RmiSend(remote, rmiContext, __msg, "NotifyItemRelease", RmiID.NotifyItemRelease);
		}
		public bool NotifyItemSell(HostID remote, RmiContext rmiContext, byte result, byte SellItemPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyItemSell);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, SellItemPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyItemSell", RmiID.NotifyItemSell);
		}
		public bool NotifyItemEnchant(HostID remote, RmiContext rmiContext, byte result, bool bSuccess, SITEM Item, byte DeleteItemPosx, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyItemEnchant);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, bSuccess); Marshaler.Write(__msg, Item); Marshaler.Write(__msg, DeleteItemPosx); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyItemEnchant", RmiID.NotifyItemEnchant);
		}
		public bool NotifySkillLearn(HostID remote, RmiContext rmiContext, byte result, short SkillIndex, byte SkillLevel, int TotalGold, int TotalCash)
		{
			Message __msg = Open(RmiID.NotifySkillLearn);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, SkillIndex); Marshaler.Write(__msg, SkillLevel); Marshaler.Write(__msg, TotalGold); Marshaler.Write(__msg, TotalCash);
			return RmiSend(remote, rmiContext, __msg, "NotifySkillLearn", RmiID.NotifySkillLearn);
		}
		public bool NotifySkillSetting(HostID remote, RmiContext rmiContext, byte result, short SkillIndex, byte SkillSlot)
		{
			Message __msg = Open(RmiID.NotifySkillSetting);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, SkillIndex); Marshaler.Write(__msg, SkillSlot);
			return RmiSend(remote, rmiContext, __msg, "NotifySkillSetting", RmiID.NotifySkillSetting);
		}
		public bool NotifySkillRelease(HostID remote, RmiContext rmiContext, byte result, short ReleaseSkill, byte SkillSlot, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifySkillRelease);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, ReleaseSkill); Marshaler.Write(__msg, SkillSlot); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifySkillRelease", RmiID.NotifySkillRelease);
		}
		public bool NotifyBuyMercenary(HostID remote, RmiContext rmiContext, byte result, byte BuyType, SMERCENARY Mercenary, int TotalValue)
		{
			Message __msg = Open(RmiID.NotifyBuyMercenary);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, Mercenary); Marshaler.Write(__msg, TotalValue);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyMercenary", RmiID.NotifyBuyMercenary);
		}
		public bool NotifyBuyItem(HostID remote, RmiContext rmiContext, byte result, byte BuyType, SITEM Item, int TotalValue)
		{
			Message __msg = Open(RmiID.NotifyBuyItem);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, Item); Marshaler.Write(__msg, TotalValue);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyItem", RmiID.NotifyBuyItem);
		}
		public bool NotifyBuyGamePotion(HostID remote, RmiContext rmiContext, byte result, byte BuyType, int BuyPotion, short TotalPotion, int TotalValue)
		{
			Message __msg = Open(RmiID.NotifyBuyGamePotion);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, BuyPotion); Marshaler.Write(__msg, TotalPotion); Marshaler.Write(__msg, TotalValue);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyGamePotion", RmiID.NotifyBuyGamePotion);
		}
		public bool NotifyBuyGameGold(HostID remote, RmiContext rmiContext, byte result, byte BuyType, int BuyGold, int TotalGold, int TotalCash)
		{
			Message __msg = Open(RmiID.NotifyBuyGameGold);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, BuyType); Marshaler.Write(__msg, BuyGold); Marshaler.Write(__msg, TotalGold); Marshaler.Write(__msg, TotalCash);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyGameGold", RmiID.NotifyBuyGameGold);
		}
		public bool NotifyBuyNomalBuff(HostID remote, RmiContext rmiContext, byte result, FastArray<SBUFFINFO> BuffInfo, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyBuyNomalBuff);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, BuffInfo); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyNomalBuff", RmiID.NotifyBuyNomalBuff);
		}
		public bool NotifyBuyRandomBuff(HostID remote, RmiContext rmiContext, byte result, SBUFFINFO RandomBuff, int TotalGold)
		{
			Message __msg = Open(RmiID.NotifyBuyRandomBuff);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, RandomBuff); Marshaler.Write(__msg, TotalGold);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuyRandomBuff", RmiID.NotifyBuyRandomBuff);
		}
		public bool NotifyFriendRecommand(HostID remote, RmiContext rmiContext, byte result, int count, FastArray<SFRIEND_S> userList)
		{
			Message __msg = Open(RmiID.NotifyFriendRecommand);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, count); Marshaler.Write(__msg, userList);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendRecommand", RmiID.NotifyFriendRecommand);
		}
		public bool NotifyFriendAdd(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyFriendAdd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendAdd", RmiID.NotifyFriendAdd);
		}
		public bool NotifyFriendAddResult(HostID remote, RmiContext rmiContext, byte result, bool Accept, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyFriendAddResult);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Accept); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendAddResult", RmiID.NotifyFriendAddResult);
		}
		public bool NotifyFriendDelete(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyFriendDelete);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendDelete", RmiID.NotifyFriendDelete);
		}
		public bool NotifyFriendSummon(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyFriendSummon);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendSummon", RmiID.NotifyFriendSummon);
		}
		public bool NotifyFriendSendHeart(HostID remote, RmiContext rmiContext, byte result, int FriendIndex, short TotalHeart)
		{
			Message __msg = Open(RmiID.NotifyFriendSendHeart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendIndex); Marshaler.Write(__msg, TotalHeart);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendSendHeart", RmiID.NotifyFriendSendHeart);
		}
		public bool NotifyKeyPostSend(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
		{
			Message __msg = Open(RmiID.NotifyKeyPostSend);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyKeyPostSend", RmiID.NotifyKeyPostSend);
		}
		public bool NotifyKeyPostResult(HostID remote, RmiContext rmiContext, byte result, int PostIndex)
		{
			Message __msg = Open(RmiID.NotifyKeyPostResult);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, PostIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyKeyPostResult", RmiID.NotifyKeyPostResult);
		}
		public bool NotifyAreaOpen(HostID remote, RmiContext rmiContext, byte result, int TotalCash, SAREAOPEN AreaInfo)
		{
			Message __msg = Open(RmiID.NotifyAreaOpen);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, TotalCash); Marshaler.Write(__msg, AreaInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyAreaOpen", RmiID.NotifyAreaOpen);
		}
		public bool NotifyPostBoxGetPost(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, int AddValue, int TotalValue)
		{
			Message __msg = Open(RmiID.NotifyPostBoxGetPost);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Type); Marshaler.Write(__msg, PostIndex); Marshaler.Write(__msg, AddValue); Marshaler.Write(__msg, TotalValue);
			return RmiSend(remote, rmiContext, __msg, "NotifyPostBoxGetPost", RmiID.NotifyPostBoxGetPost);
		}
		public bool NotifyPostBoxGetItem(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, SITEM AddItem)
		{
			Message __msg = Open(RmiID.NotifyPostBoxGetItem);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Type); Marshaler.Write(__msg, PostIndex); Marshaler.Write(__msg, AddItem);
			return RmiSend(remote, rmiContext, __msg, "NotifyPostBoxGetItem", RmiID.NotifyPostBoxGetItem);
		}
		public bool NotifyPostBoxGetMercenary(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, SMERCENARY AddMercenary)
		{
			Message __msg = Open(RmiID.NotifyPostBoxGetMercenary);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Type); Marshaler.Write(__msg, PostIndex); Marshaler.Write(__msg, AddMercenary);
			return RmiSend(remote, rmiContext, __msg, "NotifyPostBoxGetMercenary", RmiID.NotifyPostBoxGetMercenary);
		}
		public bool NotifyTeamSkillLearn(HostID remote, RmiContext rmiContext, byte result, STEAMSKILL TeamSkill, int UseCash, int TotalCash, STEAMSKILL BonusSkill)
		{
			Message __msg = Open(RmiID.NotifyTeamSkillLearn);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, TeamSkill); Marshaler.Write(__msg, UseCash); Marshaler.Write(__msg, TotalCash); Marshaler.Write(__msg, BonusSkill);
			return RmiSend(remote, rmiContext, __msg, "NotifyTeamSkillLearn", RmiID.NotifyTeamSkillLearn);
		}
		public bool NotifyUserChat(HostID remote, RmiContext rmiContext, int UserIndex, byte DBIndex, string Name, string Chat)
		{
			Message __msg = Open(RmiID.NotifyUserChat);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, DBIndex); Marshaler.Write(__msg, Name); Marshaler.Write(__msg, Chat);
			return RmiSend(remote, rmiContext, __msg, "NotifyUserChat", RmiID.NotifyUserChat);
		}
		public bool DuelRankList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SDUELRANKINFO> DuelRankList)
		{
			Message __msg = Open(RmiID.DuelRankList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, DuelRankList);
			return RmiSend(remote, rmiContext, __msg, "DuelRankList_Add", RmiID.DuelRankList_Add);
		}
		public bool DuelRankList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.DuelRankList_End);
			return RmiSend(remote, rmiContext, __msg, "DuelRankList_End", RmiID.DuelRankList_End);
		}
		public bool NotifyDuelStageStart(HostID remote, RmiContext rmiContext, byte result, SDUELRIVAL RivalInfo, int TotalCash)
		{
			Message __msg = Open(RmiID.NotifyDuelStageStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, RivalInfo); Marshaler.Write(__msg, TotalCash);
			return RmiSend(remote, rmiContext, __msg, "NotifyDuelStageStart", RmiID.NotifyDuelStageStart);
		}
		public bool NotifyDuelStageEnd(HostID remote, RmiContext rmiContext, byte result, bool WinFlag, int DuelPoint, int TotalDuelPoint)
		{
			Message __msg = Open(RmiID.NotifyDuelStageEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, WinFlag); Marshaler.Write(__msg, DuelPoint); Marshaler.Write(__msg, TotalDuelPoint);
			return RmiSend(remote, rmiContext, __msg, "NotifyDuelStageEnd", RmiID.NotifyDuelStageEnd);
		}
		public bool NotifyDuelRewardGet(HostID remote, RmiContext rmiContext, byte result, int RewardValue, int DuelRank)
		{
			Message __msg = Open(RmiID.NotifyDuelRewardGet);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, RewardValue); Marshaler.Write(__msg, DuelRank);
			return RmiSend(remote, rmiContext, __msg, "NotifyDuelRewardGet", RmiID.NotifyDuelRewardGet);
		}
		public bool NotifyOtherUserInfo(HostID remote, RmiContext rmiContext, byte result, int UserIndex, SOTHERUSERINFO OtherUserInfo)
		{
			Message __msg = Open(RmiID.NotifyOtherUserInfo);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, OtherUserInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyOtherUserInfo", RmiID.NotifyOtherUserInfo);
		}
		public bool NotifyOtherUserMercenary(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCENARY> Mercenary)
		{
			Message __msg = Open(RmiID.NotifyOtherUserMercenary);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, Mercenary);
			return RmiSend(remote, rmiContext, __msg, "NotifyOtherUserMercenary", RmiID.NotifyOtherUserMercenary);
		}
		public bool NotifyOtherUserSkill(HostID remote, RmiContext rmiContext, int count, FastArray<SCHARSKILL> Skill)
		{
			Message __msg = Open(RmiID.NotifyOtherUserSkill);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, Skill);
			return RmiSend(remote, rmiContext, __msg, "NotifyOtherUserSkill", RmiID.NotifyOtherUserSkill);
		}
		public bool NotifyOtherUserInfo_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.NotifyOtherUserInfo_End);
			return RmiSend(remote, rmiContext, __msg, "NotifyOtherUserInfo_End", RmiID.NotifyOtherUserInfo_End);
		}
		public bool NotifyAlarmMessage(HostID remote, RmiContext rmiContext, SALARMMESSAGE sAlarmMessage)
		{
			Message __msg = Open(RmiID.NotifyAlarmMessage);
			Marshaler.Write(__msg, sAlarmMessage);
			return RmiSend(remote, rmiContext, __msg, "NotifyAlarmMessage", RmiID.NotifyAlarmMessage);
		}
		public bool MissionList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SMISSIONINFO> CharMission)
		{
			Message __msg = Open(RmiID.MissionList_Add);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, CharMission);
			return RmiSend(remote, rmiContext, __msg, "MissionList_Add", RmiID.MissionList_Add);
		}
		public bool MissionList_End(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.MissionList_End);
			return RmiSend(remote, rmiContext, __msg, "MissionList_End", RmiID.MissionList_End);
		}
		public bool NotifyMissionComplete(HostID remote, RmiContext rmiContext, int UserIndex, SMISSIONINFO CompleteMission)
		{
			Message __msg = Open(RmiID.NotifyMissionComplete);
			Marshaler.Write(__msg, UserIndex); Marshaler.Write(__msg, CompleteMission);
			return RmiSend(remote, rmiContext, __msg, "NotifyMissionComplete", RmiID.NotifyMissionComplete);
		}
		public bool NotifyMissionReward(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, int AddValue, int TotalValue, SMISSIONINFO NewMission)
		{
			Message __msg = Open(RmiID.NotifyMissionReward);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, MissionType); Marshaler.Write(__msg, Step); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, AddValue); Marshaler.Write(__msg, TotalValue); Marshaler.Write(__msg, NewMission);
			return RmiSend(remote, rmiContext, __msg, "NotifyMissionReward", RmiID.NotifyMissionReward);
		}
		public bool NotifyMissionRewardItem(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, SITEM AddItem, SMISSIONINFO NewMission)
		{
			Message __msg = Open(RmiID.NotifyMissionRewardItem);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, MissionType); Marshaler.Write(__msg, Step); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, AddItem); Marshaler.Write(__msg, NewMission);
			return RmiSend(remote, rmiContext, __msg, "NotifyMissionRewardItem", RmiID.NotifyMissionRewardItem);
		}
		public bool NotifyMissionRewardMercenary(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, SMERCENARY AddMercenary, SMISSIONINFO NewMission)
		{
			Message __msg = Open(RmiID.NotifyMissionRewardMercenary);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, MissionType); Marshaler.Write(__msg, Step); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, AddMercenary); Marshaler.Write(__msg, NewMission);
			return RmiSend(remote, rmiContext, __msg, "NotifyMissionRewardMercenary", RmiID.NotifyMissionRewardMercenary);
		}
		public bool NotifyPublishPayload(HostID remote, RmiContext rmiContext, byte result, string Payload)
		{
			Message __msg = Open(RmiID.NotifyPublishPayload);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, Payload);
			return RmiSend(remote, rmiContext, __msg, "NotifyPublishPayload", RmiID.NotifyPublishPayload);
		}
		public bool NotifyVerifyMarketInApp(HostID remote, RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, SBUYPACKAGE BuyPackage)
		{
			Message __msg = Open(RmiID.NotifyVerifyMarketInApp);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, TotalPotion); Marshaler.Write(__msg, TotalGold); Marshaler.Write(__msg, TotalCash); Marshaler.Write(__msg, BuyPackage);
			return RmiSend(remote, rmiContext, __msg, "NotifyVerifyMarketInApp", RmiID.NotifyVerifyMarketInApp);
		}
		public bool NotifyVerifyStoreInApp(HostID remote, RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, SBUYPACKAGE BuyPackage)
		{
			Message __msg = Open(RmiID.NotifyVerifyStoreInApp);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, ProductID); Marshaler.Write(__msg, TotalPotion); Marshaler.Write(__msg, TotalGold); Marshaler.Write(__msg, TotalCash); Marshaler.Write(__msg, BuyPackage);
			return RmiSend(remote, rmiContext, __msg, "NotifyVerifyStoreInApp", RmiID.NotifyVerifyStoreInApp);
		}
		public bool NotifyAttendanceReward(HostID remote, RmiContext rmiContext, byte result, SATTENDANCE sAttendanceInfo, byte RewardType, byte RewardValue, byte PremiumFlag)
		{
			Message __msg = Open(RmiID.NotifyAttendanceReward);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, sAttendanceInfo); Marshaler.Write(__msg, RewardType); Marshaler.Write(__msg, RewardValue); Marshaler.Write(__msg, PremiumFlag);
			return RmiSend(remote, rmiContext, __msg, "NotifyAttendanceReward", RmiID.NotifyAttendanceReward);
		}
		public bool NotifyMidnight(HostID remote, RmiContext rmiContext)
		{
			Message __msg = Open(RmiID.NotifyMidnight);
			return RmiSend(remote, rmiContext, __msg, "NotifyMidnight", RmiID.NotifyMidnight);
		}
		public bool NotifyMercHelpInfo(HostID remote, RmiContext rmiContext, bool MercHelpFlag, int MercIndex)
		{
			Message __msg = Open(RmiID.NotifyMercHelpInfo);
			Marshaler.Write(__msg, MercHelpFlag); Marshaler.Write(__msg, MercIndex);
			return RmiSend(remote, rmiContext, __msg, "NotifyMercHelpInfo", RmiID.NotifyMercHelpInfo);
		}
		public bool NotifyBuffEventList(HostID remote, RmiContext rmiContext, int count, FastArray<SEVENT_BUFF> BuffEventList)
		{
			Message __msg = Open(RmiID.NotifyBuffEventList);
			Marshaler.Write(__msg, count); Marshaler.Write(__msg, BuffEventList);
			return RmiSend(remote, rmiContext, __msg, "NotifyBuffEventList", RmiID.NotifyBuffEventList);
		}
		public bool NotifyFriendBattleStart(HostID remote, RmiContext rmiContext, byte result, SDUELRIVAL FriendInfo)
		{
			Message __msg = Open(RmiID.NotifyFriendBattleStart);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, FriendInfo);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendBattleStart", RmiID.NotifyFriendBattleStart);
		}
		public bool NotifyFriendBattleEnd(HostID remote, RmiContext rmiContext, byte result, bool WinFlag)
		{
			Message __msg = Open(RmiID.NotifyFriendBattleEnd);
			Marshaler.Write(__msg, result); Marshaler.Write(__msg, WinFlag);
			return RmiSend(remote, rmiContext, __msg, "NotifyFriendBattleEnd", RmiID.NotifyFriendBattleEnd);
		}

		Message Open(Nettention.Proud.RmiID id)
		{
			Message __msg = new Message();
			__msg.Write(id);
			return __msg;
		}
	}
}
