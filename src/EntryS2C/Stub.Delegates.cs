/*
 * Declares a set of delegate types nested in the partial class Stub, which derives from RmiStub,
 * and overrides GetRmiIDList so the base class gets its ID list from Common.RmiIDList. Every
 * delegate returns bool and takes the sending HostID and the RmiContext as its first two
 * parameters, followed by its own values in a fixed order. Many come in pairs: an _Add shape
 * carrying an int count and a FastArray of records, and an _End shape carrying nothing beyond the
 * two common parameters. Because Stub is partial, these members merge with any other partial
 * declarations of Stub into one type.
 */
using System;
using Nettention.Proud;

namespace EntryS2C {
    internal partial class Stub : RmiStub {
        /// <summary>
        /// The getter does no work of its own and reads Common.RmiIDList on each access, so the
        /// base class sees whatever that array holds at the moment of each read.
        /// </summary>
        public override RmiID[] GetRmiIDList {
            get {
                return Common.RmiIDList;
            }
        }
        /// <summary>
        /// A method bound to this or any delegate below must take exactly these parameter types in
        /// this order, because C# matches a method to a delegate by parameter types and order, not
        /// by parameter names.
        /// </summary>
        public delegate bool NotifyCreateCharDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte Result, int UserIndex);
        /// <summary>
        /// Has the same parameter list as NotifyVerifyMarketInAppDelegate, so one method can be
        /// bound to either type; an instance of one delegate type still cannot be assigned to a
        /// variable of the other without wrapping it in a new delegate.
        /// </summary>
        public delegate bool NotifyVerifyStoreInAppDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, MysticTower.SBUYPACKAGE BuyPackage);
        /// <summary>
        /// The credential is a System.Guid, which is a value type, so a handler always receives a
        /// value and never null; bCharacter is typed byte rather than bool, so it can hold any
        /// value from 0 to 255.
        /// </summary>
        public delegate bool NotifyFirstLogonDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte Result, int UserIndex, byte bCharacter, System.Guid credential);
        public delegate bool NotifyNextLogonDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte Result);
        /// <summary>
        /// Carries nothing beyond the two common parameters, so a handler learns only which host
        /// sent it and under which RmiContext.
        /// </summary>
        public delegate bool NotifyMidnightDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool ShowErrorDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string errTxt);
        public delegate bool NotifyVerifyMarketInAppDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, MysticTower.SBUYPACKAGE BuyPackage);
        public delegate bool NotifyCharPositionDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte Position);
        public delegate bool NotifyCharInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SCHARINFO CharInfo, MysticTower.SSTAGEINFO sStageInfo, long TutorialBit);
        public delegate bool NotifyUnauthedAccessDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// In this and every other _Add shape, count travels as its own int beside the FastArray;
        /// nothing in the signature ties it to the array's length, so a handler that loops up to
        /// count relies on the sender keeping the two in agreement.
        /// </summary>
        public delegate bool ItemList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SITEM> CharItem);
        /// <summary>
        /// Each _End shape, like this one, takes only the two common parameters, so it carries no
        /// data of its own, and a handler cannot tell from its arguments how many _Add calls came
        /// before it.
        /// </summary>
        public delegate bool ItemList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool MercenaryList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SMERCENARY> Mercenary);
        public delegate bool MercenaryList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// Has the same parameter types as MercenaryList_AddDelegate but is a distinct delegate
        /// type, so one method could serve both while an instance of one cannot be stored as the
        /// other.
        /// </summary>
        public delegate bool NotifyOtherUserMercenaryDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SMERCENARY> Mercenary);
        public delegate bool SkillList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SCHARSKILL> CharSkill);
        public delegate bool SkillList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// Matches SkillList_AddDelegate in parameter types, with the same rule: one method fits
        /// both, but the two delegate types are not interchangeable.
        /// </summary>
        public delegate bool NotifyOtherUserSkillDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SCHARSKILL> Skill);
        public delegate bool FriendList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SFRIEND> Friend);
        public delegate bool FriendList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool FriendDuelRank_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SFRIENDDUEL> FriendDuel);
        public delegate bool FriendDuelRank_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// Takes count and a FastArray like the _Add shapes, but no _End delegate is declared
        /// alongside it.
        /// </summary>
        public delegate bool NotifyTeamSkillInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.STEAMSKILL> TeamSkill);
        /// <summary>
        /// TeamSkill and BonusSkill are both STEAMSKILL, so a handler tells them apart only by
        /// position: the first struct argument is TeamSkill and the last is BonusSkill, with
        /// UseCash and TotalCash between them.
        /// </summary>
        public delegate bool NotifyTeamSkillLearnDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.STEAMSKILL TeamSkill, int UseCash, int TotalCash, MysticTower.STEAMSKILL BonusSkill);
        public delegate bool MissionList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SMISSIONINFO> CharMission);
        public delegate bool MissionList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool AreaOpenList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SAREAOPEN> AreaInfo);
        public delegate bool AreaOpenList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// Pairs by name with NotifyOtherUserInfo_EndDelegate, but unlike the _Add shapes it
        /// carries one SOTHERUSERINFO together with a result and a UserIndex, not a count and an
        /// array.
        /// </summary>
        public delegate bool NotifyOtherUserInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int UserIndex, MysticTower.SOTHERUSERINFO OtherUserInfo);
        public delegate bool NotifyOtherUserInfo_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// Unlike the other _Add shapes, the array holds plain strings rather than MysticTower
        /// records; string is a reference type, so as far as the type allows, any entry may be
        /// null.
        /// </summary>
        public delegate bool FriendRequestList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<string> FriendID);
        public delegate bool FriendRequestList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool MercDeckList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SMERCDECK> MercDeck);
        public delegate bool MercDeckList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool DuelRankList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SDUELRANKINFO> DuelRankList);
        public delegate bool DuelRankList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// UserID is a string here, while the user values in other delegates are int UserIndex
        /// fields, so the two cannot be compared without a conversion.
        /// </summary>
        public delegate bool NotifyChangeUserTypeDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte Result, byte UserType, string UserID);
        public delegate bool NotifyCharCashDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MysticTower.SCASHINFO CashInfo, MysticTower.SBUYPACKAGE BuyPackage);
        public delegate bool NotifyMercenaryPositionDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SMERCENARY Mercenary);
        /// <summary>
        /// Six byte values follow result, and all share one type, so the compiler cannot catch a
        /// handler that swaps, say, TargetSlot with TargetMercPosx; only the declared order tells
        /// them apart, and each value stays within 0 to 255.
        /// </summary>
        public delegate bool NotifyMercenaryMoveDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte MoveSlot, byte MoveMercPosx);
        /// <summary>
        /// Has the same byte-only layout as the move delegate but ends with ReleaseMercPosx instead
        /// of a MoveSlot and MoveMercPosx pair, so the two need separate handler methods.
        /// </summary>
        public delegate bool NotifyMercenaryRegistDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte ReleaseMercPosx);
        public delegate bool NotifyMercenaryReleaseDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte DeckIndex, byte ReleaseSlot, byte ReleaseMercPosx);
        public delegate bool NotifyDeckFormationChangeDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte DeckIndex, byte Formation);
        public delegate bool NotifyBattlePhaseStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int RewardType);
        public delegate bool NotifyBattlePhaseEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int Gold, int Exp);
        /// <summary>
        /// RewardType is an int here but a byte in NotifyTowerStageEndDelegate, so code shared
        /// between the two handlers must convert: a byte widens to int implicitly, while the
        /// reverse needs an explicit cast.
        /// </summary>
        public delegate bool NotifyBattleStageEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, MysticTower.SITEM Item, MysticTower.SMERCENARY Mercenary, int SecretStage);
        /// <summary>
        /// Extends the Stage, TotalPhase and BatchInfo shape of the tower and secret stage start
        /// delegates with MercHelp and FriendIndex, so a method written for those two cannot be
        /// bound here.
        /// </summary>
        public delegate bool NotifyBattleStageStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int Stage, byte TotalPhase, Nettention.Proud.FastArray<int> BatchInfo, bool MercHelp, int FriendIndex);
        public delegate bool NotifyItemSellDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte SellItemPosx, int TotalGold);
        public delegate bool NotifyMercenarySellDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte SellMercPosx, int TotalGold);
        public delegate bool NotifyMercenaryLevelUPDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SMERCENARY Mercenary, int TotalCash);
        public delegate bool NotifyMercenaryEnchantDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool bSuccess, MysticTower.SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold);
        public delegate bool NotifyItemEnchantDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool bSuccess, MysticTower.SITEM Item, byte DeleteItemPosx, int TotalGold);
        /// <summary>
        /// SkillIndex is a short, the same width as the skill index that HaveSubActiveData stores
        /// and passes to tb_skill.GetSkillInfo, so the value can be passed on without a cast.
        /// </summary>
        public delegate bool NotifySkillLearnDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, short SkillIndex, byte SkillLevel, int TotalGold, int TotalCash);
        public delegate bool NotifySkillSettingDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, short SkillIndex, byte SkillSlot);
        public delegate bool NotifySkillReleaseDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, short ReleaseSkill, byte SkillSlot, int TotalGold);
        public delegate bool NotifyBuyItemDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte BuyType, MysticTower.SITEM Item, int TotalValue);
        public delegate bool NotifyBuyMercenaryDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte BuyType, MysticTower.SMERCENARY Mercenary, int TotalValue);
        /// <summary>
        /// BuyGold, TotalGold and TotalCash are consecutive ints, so their declared order, not
        /// their type, is what keeps them apart.
        /// </summary>
        public delegate bool NotifyBuyGameGoldDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte BuyType, int BuyGold, int TotalGold, int TotalCash);
        /// <summary>
        /// TotalPotion is a short here but an int in both in-app verify delegates; an int total
        /// needs an explicit cast to fit this parameter, and in an unchecked context that cast
        /// wraps any value above 32767.
        /// </summary>
        public delegate bool NotifyBuyGamePotionDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte BuyType, int BuyPotion, short TotalPotion, int TotalValue);
        /// <summary>
        /// Unlike NotifyBuyRandomBuffDelegate, which carries one SBUFFINFO, this passes a FastArray
        /// of them with no separate count parameter.
        /// </summary>
        public delegate bool NotifyBuyNomalBuffDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, Nettention.Proud.FastArray<MysticTower.SBUFFINFO> BuffInfo, int TotalGold);
        public delegate bool NotifyBuyRandomBuffDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SBUFFINFO RandomBuff, int TotalGold);
        public delegate bool NotifyItemReleaseDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte ReleaseSlot, int ReleaseItemIndex, byte ReleaseItemPosx, int TotalCash);
        public delegate bool NotifyTowerStageStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int Stage, byte TotalPhase, Nettention.Proud.FastArray<int> BatchInfo);
        /// <summary>
        /// RewardType is a byte here, so its values stay within 0 to 255, unlike the int RewardType
        /// of the battle and secret stage end delegates.
        /// </summary>
        public delegate bool NotifyTowerStageEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool Clear, byte RewardType, int RewardValue, MysticTower.SITEM Item, MysticTower.SMERCENARY Mercenary);
        /// <summary>
        /// Differs from NotifyMercenaryCombineDelegate only by the trailing TotalGold, so the two
        /// cannot share a handler method.
        /// </summary>
        public delegate bool NotifyMercenaryUpgradeDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx, int TotalGold);
        public delegate bool NotifyMercenaryCombineDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx);
        public delegate bool NotifyMercenaryLimitOffDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold);
        public delegate bool NotifyMercenaryBookInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MysticTower.SBOOKINFO sBookInfo, int MercIndex, byte Type, int Count);
        public delegate bool NotifyItemEquipDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte EquipSlot, byte EquipItemPosx, byte DeleteItemPosx);
        /// <summary>
        /// Unlike the _Add shapes, a result byte comes before count here, and the array holds
        /// SFRIEND_S records rather than SFRIEND.
        /// </summary>
        public delegate bool NotifyFriendRecommandDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int count, Nettention.Proud.FastArray<MysticTower.SFRIEND_S> userList);
        /// <summary>
        /// Shares the result-then-FriendIndex shape with the friend delete, friend summon and key
        /// post send delegates, so one method with that parameter list can be bound to any of the
        /// four types.
        /// </summary>
        public delegate bool NotifyFriendAddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int FriendIndex);
        public delegate bool NotifyFriendAddResultDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool Accept, int FriendIndex);
        public delegate bool NotifyFriendDeleteDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int FriendIndex);
        public delegate bool NotifyFriendSummonDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int FriendIndex);
        /// <summary>
        /// TotalHeart is a short, so its range is -32768 to 32767, narrower than the int totals
        /// used for gold and cash.
        /// </summary>
        public delegate bool NotifyFriendSendHeartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int FriendIndex, short TotalHeart);
        public delegate bool NotifyFriendBattleStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SDUELRIVAL FriendInfo);
        public delegate bool NotifyFriendBattleEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool WinFlag);
        public delegate bool NotifyKeyPostSendDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int FriendIndex);
        /// <summary>
        /// The three mission reward delegates share MissionType, Step, RewardType and a trailing
        /// NewMission, and differ only in what sits between them: two ints here, and an SITEM or an
        /// SMERCENARY in the next two.
        /// </summary>
        public delegate bool NotifyMissionRewardDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, int AddValue, int TotalValue, MysticTower.SMISSIONINFO NewMission);
        public delegate bool NotifyMissionRewardItemDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, MysticTower.SITEM AddItem, MysticTower.SMISSIONINFO NewMission);
        public delegate bool NotifyMissionRewardMercenaryDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, MysticTower.SMERCENARY AddMercenary, MysticTower.SMISSIONINFO NewMission);
        /// <summary>
        /// Carries UserIndex and the mission but no result byte, unlike the mission reward
        /// delegates above.
        /// </summary>
        public delegate bool NotifyMissionCompleteDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int UserIndex, MysticTower.SMISSIONINFO CompleteMission);
        public delegate bool NotifyAreaOpenDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int TotalCash, MysticTower.SAREAOPEN AreaInfo);
        public delegate bool NotifySecretStageStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int Stage, byte TotalPhase, Nettention.Proud.FastArray<int> BatchInfo);
        public delegate bool NotifySecretStageEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, MysticTower.SITEM Item, MysticTower.SMERCENARY Mercenary);
        public delegate bool NotifyPotionInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SPOTIONINFO sPotionInfo);
        /// <summary>
        /// Has no result byte; the first value after the common parameters is the bool
        /// MercHelpFlag.
        /// </summary>
        public delegate bool NotifyMercHelpInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, bool MercHelpFlag, int MercIndex);
        public delegate bool NotifyDuelStageStartDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SDUELRIVAL RivalInfo, int TotalCash);
        public delegate bool NotifyDuelStageEndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, bool WinFlag, int DuelPoint, int TotalDuelPoint);
        public delegate bool NotifyDuelRewardGetDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int RewardValue, int DuelRank);
        public delegate bool NotifyKeyPostResultDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, int PostIndex);
        public delegate bool PostBoxList_AddDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SPOST> Post);
        public delegate bool PostBoxList_EndDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        /// <summary>
        /// The three post box delegates follow the same pattern as the mission rewards: they share
        /// result, Type and PostIndex and differ only in the final values, two ints here and an
        /// SITEM or SMERCENARY in the next two.
        /// </summary>
        public delegate bool NotifyPostBoxGetPostDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte Type, int PostIndex, int AddValue, int TotalValue);
        public delegate bool NotifyPostBoxGetItemDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte Type, int PostIndex, MysticTower.SITEM AddItem);
        public delegate bool NotifyPostBoxGetMercenaryDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, byte Type, int PostIndex, MysticTower.SMERCENARY AddMercenary);
        public delegate bool NotifyAlarmMessageDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MysticTower.SALARMMESSAGE sAlarmMessage);
        public delegate bool NotifyAttendanceInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MysticTower.SATTENDANCE sAttendanceInfo);
        /// <summary>
        /// RewardValue is a byte, so it cannot exceed 255, and PremiumFlag is a byte rather than a
        /// bool, so it can hold values other than 0 and 1.
        /// </summary>
        public delegate bool NotifyAttendanceRewardDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, MysticTower.SATTENDANCE sAttendanceInfo, byte RewardType, byte RewardValue, byte PremiumFlag);
        /// <summary>
        /// DeleteDate arrives as a string rather than a DateTime, so any parsing, and any handling
        /// of text that fails to parse, falls to the handler.
        /// </summary>
        public delegate bool NotifyUserInfoDeleteDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, string DeleteDate);
        public delegate bool NotifyUserInfoDeleteCancelDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result);
        public delegate bool NotifyPublishPayloadDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, byte result, string Payload);
        /// <summary>
        /// UserIndex is an int while DBIndex is a byte; Name and Chat are strings, which as
        /// reference types may be null.
        /// </summary>
        public delegate bool NotifyUserChatDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int UserIndex, byte DBIndex, string Name, string Chat);
        public delegate bool NotifyCharDuelInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, MysticTower.SCHARDUEL sDuelInfo);
        /// <summary>
        /// Takes count and a FastArray like the _Add shapes, but no matching _End delegate is
        /// declared.
        /// </summary>
        public delegate bool NotifyBuffEventListDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int count, Nettention.Proud.FastArray<MysticTower.SEVENT_BUFF> BuffEventList);
    }
}
