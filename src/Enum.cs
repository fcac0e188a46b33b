using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Byte-backed, so values must stay within 0 to 255.
/// </summary>
public enum ActionStateType : byte
{
    None = 0,
    Action = 1,
    Buff = 2,
    BaseAttack = 3,
    Default = None
}

/// <summary>
/// The order matches SlotType, but numbering is shifted by one. ArmorType.cap is 1 while
/// SlotType.cap is 0, and ArmorType has no weapon. Converting between the two by a plain cast lands
/// on the wrong slot.
/// </summary>
public enum ArmorType
{
    none = 0,
    cap = 1,
    chest = 2,
    pants = 3,
    shoes = 4,
    gloves = 5
}

/// <summary>
/// Members carry explicit numbers, so each name must keep its value. The default value 0 is None.
/// </summary>
public enum AttackRangeType
{
    None = 0,

    Type_11110 = 11110,
    Type_11210 = 11210,
    Type_11220 = 11220,
    Type_11230 = 11230,
    Type_11310 = 11310,
    Type_11400 = 11400,

    Type_21110 = 21110,
    Type_21210 = 21210,
    Type_21211 = 21211,
    Type_21212 = 21212,
    Type_21213 = 21213,
    Type_21220 = 21220,
    Type_21230 = 21230,
    Type_21400 = 21400,
    Type_21401 = 21401,
    Type_21402 = 21402,
    Type_21403 = 21403,
}

/// <summary>
/// The volume is a float and the loop flag is the field named roop.
/// </summary>
public struct AudioData
{
    public string key;
    public string address;
    public float volume;
    public bool roop;
}

/// <summary>
/// Byte-backed. The default 0 is None.
/// </summary>
public enum BuffType : byte
{
    None = 0,
    Buff = 1,
    Debuff = 2
}

public enum FacebookLoginType
{
    eNone = 0,
    eLogin = 1,
    eConnect = 2,
}

/// <summary>
/// Values are implicit-free and explicit from 0 to 16. eDamage is 0, so default(DamageType) reads
/// as eDamage, not as "no damage".
/// </summary>
public enum DamageType
{
    eDamage = 0,
    eBlock = 1,
    eHeal = 2,
    eAbsorption = 3,
    eSheild = 4,

    eInvincible = 5,
    eVampire = 6,
    eBleeding = 7,
    ePoison = 8,
    eFire = 9,
    eDoubleDamage = 10,
    eIgnoreDefence = 11,
    eInstanceKill = 12,

    eCounterAttack = 13,
    eDoubleCounterAttack = 14,
    eScare = 15,
    eImmune = 16,
}

/// <summary>
/// Byte-backed. The two NonScale entries come after the UI entries, so new positions should take
/// numbers from 8 upward to keep the stored values unchanged.
/// </summary>
public enum EffectPosition : byte
{
    Top = 0,
    Center = 1,
    Bottom = 2,
    Weapon = 3,

    UICenter = 4,
    UITop = 5,

    Top_NonScale = 6,
    UITop_NonScale = 7,
}

/// <summary>
/// Values are explicit and must stay stable. Each Immune_ member sits beside its matching effect.
/// For example, Immune_Bleeding 4203 pairs with Dot_Damage_Bleeding 4220. New effects need a number
/// not already used here.
/// </summary>
public enum EffectType
{
    None = 0,
    none = None,

    Atk_Up_Value = 1111,            // 데미지 상승(고정)      basic value
    Atk_Down_Value = 1112,            // 데미지 하락(고정)      basic value
    Atk_Up_Percent = 1121,            // 데미지 상승(%)         rate%
    Atk_Down_Percent = 1122,            // 데미지 하락(%)         rate%

    /// <summary>
    /// The trailing notes give the base value the effect adds to or subtracts from. For example,
    /// with a basic value of 5, Cri_Up gives 10 + 5 = 15%.
    /// </summary>
    Cri_Up = 1221,            // 치명타 상승            default 10 + basic value%
    Cri_Down = 1222,            // 치명타 하락            default 10 - basic value%
    Cri_Factor_Up = 1321,            // 치명타 계수 상승       default 150 + basic value%
    Cri_Factor_Down = 1322,            // 치명타 계수 하락       default 150 - basic value%

    Def_Up_Value = 1411,            // 방어력 상승(고정)      basic value
    Def_Down_Value = 1412,            // 방어력 하락(고정)      basic value
    Def_Up_Percent = 1421,            // 방어력 상승(%)         rate%
    Def_Down_Percent = 1422,            // 방어력 하락(%)         rate%

    Block_Up = 1521,            // 블럭 확률 상승          default 5 + basic value%
    Block_Down = 1522,            // 블럭 확률 하락          default 5 + basic value%
    /// <summary>
    /// Worked number from the note: with a basic value of 10, Block_Factor_Up gives 75 + 10 = 85%.
    /// </summary>
    Block_Factor_Up = 1621,            // 블럭 계수 상승          default 75 + basic value%
    Block_Factor_Down = 1622,            // 블죽 계수 하락          default 75 - basic value%

    HP_Up_Value = 1711,             //HP 상승(고정)             basic value
    HP_Down_Value = 1712,             //HP 하락(고정)             basic value
    HP_Up_Percent = 1721,             //HP 상승(%)                rate%
    HP_Down_Percent = 1722,             //HP 하락(%)                rate%

    AP_Up_Value = 1811,             //AP 상승(%)                basic value
    AP_Down_Value = 1812,             //AP 하락(%)                basic value
    AP_Up_Percent = 1821,             //AP 상승(%)                rate%
    AP_Down_Percent = 1822,             //AP 하락(%)                rate%

    Immune_Physical = 2103,            // 물리 데미지 감소 면역
    Damage_Inc = 2121,            // 받는 물리 데미지 상승   rate% 
    Damage_Dec = 2122,            // 받는 물리 데미지 감소   rate%

    Immune_Magic = 2203,            // 마법 데미지 감소 면역
    MDamage_Inc = 2221,            // 받는 마법 데미지 상승   rate%
    MDamage_Dec = 2222,            // 받는 마법 데미지 감소   rate%

    AllDamage_Inc = 2321,            // 모든 데미지 상승        rate%
    AllDamage_Dec = 2322,            // 모든 데미지 감소        rate%

    Shield = 2420,            // 보호막          basic value?

    Heal_Value = 2510,            // 힐             basic value
    Heal_Percent = 2520,            //                rate%

    Absorption = 2620,            // 흡수            basic value

    Vampire = 2720,            // 흡혈            basic value

    CoolTime_Up_Percent = 2821,
    CoolTime_Down_Percent = 2822,

    Invincibility = 3100,            // 무적            duration

    Dispell_Debuff = 3200,

    Immune_Debuff = 3300,             //디버프, 버프

    Add_Damage_Debuff_Target = 4120,            // 대상이 가지고 있는 모든 디버프당 일정량의 추가 피해를 입힘

    Dot_Damage_Bleeding = 4220,            // 출혈. 즉시 정해진 HP비례량의 피해를 입히고 year 동안 HP가 매턴 HP비례량 만큼 닳음
    Immune_Bleeding = 4203,            // 출혈면역

    Dot_Damage_Poison = 4320,          // 중독
    Immune_Poison = 4303,

    Dot_Damage_Fire = 4420,            // 화상
    Immune_Fire = 4403,            // 화상면역

    InstantKill_Turn = 4520,            // x턴 이후 자신의 HP의 n%만큼 데미지를 입힘
    Immune_InstantKill = 4503,            // 즉사면역

    Dispell_Buff = 5100,            // 버프 제거

    Scare = 5200,            // 공포           duration
    Immune_Scare = 5203,

    Silence = 5300,            // 마법봉인        duration
    Immune_Silence = 5303,            // 마법봉인 면역

    Not_Move = 5400,            // 속박           duration

    Sleep = 5500,            // 수면 중 피격 시 제거     duration

    Petrification = 5600,            // 석화           duration
    Immune_Pertification = 5603,

    Freezing = 5700,            // 빙결           duration  
    Immune_Freezing = 5703,

    Sturn = 5800,            // 스턴           duration
    Immune_Sturn = 5803,

    DoubleDamage = 6120,            // 공격 시 피해 2배
    Ignore_Defense = 6220,            // 상대의 방어력을 무시
    InstantKill = 6320,            // 즉사

    CounterAttack_Up = 7121,            // 반격가능        basic value%
    CounterAttack_Down = 7122,            // 반격불가        
    CounterAttack_Factor_Up = 7221,            // 반격 계수 증가  basic Value%
    CounterAttack_Factor_Down = 7222,            // 반격 계수 하락
    Double_CounterAttack_Up = 7321,            // 2회 반격       basic value%
    Double_CounterAttack_Down = 7322,            // 2회 반격 막음

    GetGold_Up = 8121,
    GetItem_Up = 8221,
    GetMerc_Up = 8321,
    Find_SecretRoom_Up = 8421,
}

/// <summary>
/// Byte-backed, and shares its numbering with SkillStateType: Casting 1, Charging 2.
/// </summary>
public enum FireBombTiming : byte
{
    None = 0,
    Casting = 1,
    Charging = 2,
    Action = 3
}

/// <summary>
/// Only NONE has an explicit value. Every later id is its position from 0, so inserting or
/// reordering a member renumbers every id after it. END is the last member.
/// </summary>
public enum G_ID
{
    NONE = 0,

    /// <summary>
    /// LOADING takes the value 1, and each following id counts up by one.
    /// </summary>
    LOADING,
    LOADING_WAIT,
    MESSAGEBOX,
    SYSTEMMESSAGEBOX,
    TOOLTIP,
    NOTIFY,
    CHATTING,

    SYSTEM_OPTION,
    LETTER_BOX,    //편지보내기

    RECONNECT,

    MENU_USERINFO,
    MENU_ITEM,

    FADE_IN_OUT,
    SHOPMESSAGEBOX,
    SKILLMESSAGEBOX,
    ITEMMESSAGEBOX,

    TUTORIAL_FORCE,
    LOBBY_MERCENARY_LVUP,
    ATTEND,
    ATTENDMESSAGEBOX,

    INTRO,
    INTRO_LOGIN,
    INTRO_MOVIE,
    INTRO_CHARACTER_EDIT,
    INTRO_CHARACTER_VIEW,
    INTRO_CHARACTER_SYSTEM,

    // WEBVIEW
    WEBVIEW_NOTICE,
    WEBVIEW_COMMON,
    WEBVIEW_SPLIT,

    //방,스토리
    LOBBY,
    LOBBY_MAP,
    LOBBY_BATTLEROOM_INFO,
    LOBBY_BATTLEROOM_MONSTER_INFO,

    LOBBY_MERCENARY_INFO, //용병리스트 정보
    LOBBY_MERCENARY_DETAIL_INFO, //용병 강화창
    LOBBY_MERCENARY_VIEW,
    LOBBY_MERCENARY_SYSTEM,
  
    //용병 상세정보
    LOBBY_MERCENARY_BUILD,              //용병 건설
    LOBBY_MERCENARY_ENCHANT,            //강화 으로비
    LOBBY_MERCENARY_ENCHANT_MSGBOX,     //rp
    LOBBY_MERCENARY_ENCHANT_RESULT,     //강화 결과
    LOBBY_MERCENARY_ENCHANT_RESULT_VIEW,//강화 결과
    LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM,//강화 결과

    //캐릭터 상세정보
    LOBBY_CHARACTER_INFO,     
    LOBBY_CHARACTER_INFO_VIEW,
    LOBBY_CHARACTER_INFO_SYSTEM,
    LOBBY_CHARACTER_BUILD,      //캐릭터 건설
    LOBBY_CHARACTER_BUILD_MSGBOX,    // rp
    LOBBY_CHARACTER_BUILD_RESULT,
    LOBBY_CHARACTER,
    LOBBY_CHARACTER_VIEW,
    LOBBY_CHARACTER_NAME,

    LOBBY_SHOP,
   
    LOBBY_MERCENARY_COMPOSE,				//합성
    LOBBY_MERCENARY_COMPOSE_MSGBOX,			//합성 캐쉬/으르비
    LOBBY_MERCENARY_COMPOSE_RESULT,			//합성 결과
    LOBBY_MERCENARY_COMPOSE_RESULT_VIEW,	//합성 결과
    LOBBY_MERCENARY_COMPOSE_RESULT_SYSTEM,	//합성 결과
    LOBBY_MERCENARY_LIMITOFF,				//한계돌파
    LOBBY_MERCENARY_LIMITOFF_MSGBOX,		//한계돌파 캐쉬/으르비
    LOBBY_MERCENARY_LIMITOFF_RESULT,		//한계돌파 결과
    LOBBY_MERCENARY_LIMITOFF_RESULT_VIEW,	//한계돌파 결과
    LOBBY_MERCENARY_LIMITOFF_RESULT_SYSTEM, //한계돌파 결과
    LOBBY_MERCENARY_RANDOMLEVELUP,			//랜덤레벨 상승
    LOBBY_MERCENARY_RANDOMLEVELUP_RESULT,
    LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_VIEW,
    LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_SYSTEM,
    LOBBY_MERCENARY_PROMOTE,			   //등급승급 
    LOBBY_MERCENARY_PROMOTE_MSGBOX,        //등급승급 캐쉬/으르비
    LOBBY_MERCENARY_PROMOTE_RESULT,        //등급승급 결과
    LOBBY_MERCENARY_PROMOTE_RESULT_VIEW,   //등급승급 결과
    LOBBY_MERCENARY_PROMOTE_RESULT_SYSTEM, //등급승급 결과

    LOBBY_PICK_ITEM,		//보물상자 획득
    LOBBY_PICK_ITEM_VIEW,   //보물상자 획득
    LOBBY_PICK_ITEM_SYSTEM, //보물상자 획득

    LOBBY_MERCENARY_BOOK,			// 용병도감
    LOBBY_MERCENARY_BOOK_DETAIL,	// 용병도감 상세
    LOBBY_MERCENARY_BOOK_DETAIL_VIEW,
    LOBBY_MERCENARY_BOOK_DETAIL_SYSTEM,

    LOBBY_FRIEND,
    LOBBY_FRIEND_HEART_BOX,

    LOBBY_BATTLEROOM_FRIEND,

    LOBBY_MAIL, //exchange

    LOBBY_KEY_HELP,
    LOBBY_KEY_HELP_SEND,
    LOBBY_KEY_NEWS,

    LOBBY_UPDATE_MESSAGEBOX,

    LOBBY_MAP_FRIEND,
    LOBBY_MAP_FRIEND_VIEW,
    LOBBY_MAP_FRIEND_SYSTEM,
    LOBBY_BATTLE_ENTER, //PVE/PVP 선택
    LOBBY_BATTLE_PVP,
    LOBBY_BATTLE_PVP_WAIT,
    LOBBY_BATTLE_PVP_REWARDLIST,
    LOBBY_BATTLE_PVP_BATCH,
  
    LOBBY_OTHER_USERINFO,
    LOBBY_OTHER_USERINFO_VIEW,
    LOBBY_OTHER_USERINFO_SYSTEM,
    LOBBY_OTHER_USERINFO_NAME,
    LOBBY_OTHER_USER_MERCENARY,
    LOBBY_OTHER_USER_MERCENARY_VIEW,
    LOBBY_OTHER_USER_MERCENARY_SYSTEM,

    //3D 보는 창.
    CHARACTER_PREVIEW,
    CHARACTER_PREVIEW_VIEW,
    CHARACTER_PREVIEW_SYSTEM,

    LOBBY_ACHIEVEMENT,
    LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM,

    LOBBY_DAYQUEST,
    LOBBY_BATTLE_INFINITE_TOWER, //무한탑
    LOBBY_BATTLE_INFINITE_TOWER_WAIT,

    LOBBY_TEAMSKILL, //팀스킬트리.

    MONSTER_PREVIEW,    
    MONSTER_PREVIEW_VIEW,

    LOBBY_HAPPYTIME,
    PACKAGE, //패키지
    
    BATTLE_MAIN,        //* 전투
    BATTLE_NAME,
    BATTLE_STOP,
    BATTLE_RESULT,
    BATTLE_RESULT_VIEW,
    BATTLE_RESULT_SYSTEM,
    BATTLE_SKILLNAME,
    BATTLE_BOSS_EFFECT,     //경고 효과
    BATTLE_START_EFFECT,    //시작 전투
    BATTLE_END_EFFECT,      //끝 전투
    BATTLE_NEXT_PHASE_EFFECT,   //다음스테이지 전투

    BATTLE_PVP_LOADING,
    BATTLE_PVP_LOADING_VIEW,
    BATTLE_PVP_LOADING_ANCHOR,
    BATTLE_PVP_RESULT,
    BATTLE_PVP_RESULT_VIEW,
    BATTLE_PVP_RESULT_SYSTEM,
     
    BATTLE_PVP_MAIN,

    /// <summary>
    /// Keep END as the last member so it stays above every real id.
    /// </summary>
    END,
}

/// <summary>
/// None is -1, so ShowAll is 0 and the default value is ShowAll, not None. Members pair a show, sub
/// or hide choice for M with one for F.
/// </summary>
public enum HairType
{
    None = -1,
    ShowAll,
    SubAll,
    HideAll,
    ShowM_SubF,
    ShowM_HideF,
    SubM_ShowF,
    SubM_HideF,
    HideM_ShowF,
    HideM_SubF
}

/// <summary>
/// Battle event steps, each returned as an IEnumerator so it can run across frames. DirectStart is
/// given both the acting unit and the target. The others take nothing.
/// </summary>
public interface IEvent
{
    IEnumerator DirectStart(UnitState me, UnitState target);
    IEnumerator DirectEnd();
    IEnumerator DirectDie();
    /// <summary>
    /// The method name is spelled DIrectHit. Implementations must match that exact spelling.
    /// </summary>
    IEnumerator DIrectHit();
}

public enum LoadType : byte
{
    Resource,
    AssetBundle
}

/// <summary>
/// Byte-backed. eDev uses 255, the top byte value, so new login types fit between 3 and 254.
/// </summary>
public enum LoginType : byte
{
    eGuest = 0,
    eNone = eGuest,
    eFacebook = 1,
    eGoogle = 2,

    eDev = 255,
}

/// <summary>
/// Numbering starts at 1. The default value 0 matches no member.
/// </summary>
public enum MainJobType
{
    warrior = 1,
    archor = 2,
    mage = 3,
    monster = 4
}

/// <summary>
/// Field layout matters if it is read in order. Month and day are single bytes, so the start and
/// end bounds carry no year.
/// </summary>
public struct Package_Monthly_Header
{
    public byte max_buy;
    public byte start_month;
    public byte start_day;
    public byte end_month;
    public byte end_day;
    public byte special_image_type;
    public int special_tid_01;
    public int special_tid_02;
}

public enum PersistenceType
{
    Instance,
    Permanent
}

//우편 타입
public enum PostType : byte
{
	Post_None = 0,
	Post_Heart = 1,     //하트
	Post_Potion = 2,    //포션
	Post_Gold = 3,      //골드
	Post_Cash = 4,      //캐쉬 
	Post_KeyRequest = 5,//보낸키 입력
	Post_KeySend = 6,   //받은키 알림(히스토리)
	Post_Merc = 7,		//용병
    Post_Item = 8,		//아이템 상자
    Post_Random = 9,    // 랜덤 용병 소환
    Post_MAX
};

/// <summary>
/// Starts at 1. The default value 0 is not a product.
/// </summary>
public enum ProductType : byte
{
    RealMony	= 1,
    Gem			= 2,
    Dia			= Gem,
    Gold		= 3,
    Merc		= 4,
    Item		= 5,
    Potion		= 6,
    Heart		= 7
}

public enum PropertyType
{
    None = 0,
    Armor = 1,
    Weapon = 2
}

/// <summary>
/// Ids are numbered explicitly from 0 with no gaps. A new request takes the next free number, and
/// existing numbers must not be reused or changed.
/// </summary>
public enum R_ID
{
	RequestFirstLogon = 0,
	RequestNextLogin = 1,
	RequestUserInfoDelete = 2,
	RequestUserInfoDeleteCancel = 3,
	RequestCharInfo = 4,
	RequestCreateChar = 5,
	RequestUserChat = 6,
	RequestBattleStageStart = 7,
	RequestBattleStageEnd = 8,
	RequestBattlePhaseStart = 9,
	RequestBattlePhaseEnd = 10,
	RequestSecretStageStart = 11,
	RequestSecretStageEnd = 12,
	RequestFriendAdd = 13,
	RequestFriendAddResult = 14,
	RequestFriendSummon = 15,
	RequestFriendRecommand = 16,
	RequestFriendSendHeart = 17,
	RequestFriendDelete = 18,
	RequestFriendSearch = 19,
	RequestPostBoxList = 20,
	RequestPostBoxGetPost = 21,
	RequestKeyPostResult = 22,
	RequestBuyRandomBuff = 23,
	RequestBuyNomalBuff = 24,
	RequestItemEquip = 25,
	RequestItemRelease = 26,
	RequestItemSell = 27,
	RequestItemEnchant = 28,
	RequestSkillLearn = 29,
	RequestSkillSetting = 30,
	RequestSkillRelease = 31,
	RequestTeamSkillLearn = 32,
	RequestMercenarySell = 33,
	RequestMercenaryRelease = 34,
	RequestMercenaryRegist = 35,
	RequestMercenaryPosition = 36,
	RequestAreaOpen = 37,
	RequestKeyPostSend = 38,
	RequestBuyGameGold = 39,
	RequestBuyMercenary = 40,
	RequestBuyItem = 41,
	RequestBuyGamePotion = 42,
	RequestMercenaryLevelUP = 43,
	RequestMercenaryEnchant = 44,
	RequestDeulRank = 45,
	RequestDuelStageStart = 46,
	RequestDuelStageEnd = 47,
	RequestDuelRewardGet = 48,
	RequestMercenaryCombine = 49,
	RequestMercenaryLimitOff = 50,
	RequestOtherUserInfo = 51,
	RequestMissionReward = 52,
	RequestChangeUserType = 53,
	RequestPublishPayload = 54,
	RequestVerifyMarketInApp = 55,
	RequestVerifyStoreInApp = 56,
	RequestMercenaryUpgrade = 57,
	RequestAttendanceReward = 58,
	RequestCharPosition = 59,
	RequestTowerStageStart = 60,
	RequestTowerStageEnd = 61,
	RequestMercenaryMove = 62,
	RequestDeckFormationChange = 63,
	RequestPotionInfo = 64,
	RequestTutorialBit = 65,
    RequestFriendBattleStart = 66,
    RequestFriendBattleEnd = 67,
}

/// <summary>
/// The order is None, Superior, Rare, Legend, Unique, Epic, numbered 0 to 5. Any code that compares
/// by number relies on this order.
/// </summary>
public enum RarityType
{
    None = 0,
    Superior = 1,
    Rare = 2,
    Legend = 3,
    Unique = 4,
    Epic = 5
}

public enum ServerType
{
    Dev,
    Design,
    Test,
    Amazon
}

public enum SkillPropertyType : byte
{
    None = 0,
    Fire = 1,
    Water = 2,
    Earth = 3,
    Weather = 4
}

/// <summary>
/// None is 12000, not 0. default(SkillRangeType) is therefore 0, an unnamed value, and a check
/// against None will not catch it.
/// </summary>
public enum SkillRangeType
{
    None = 12000,
    Type_12100 = 12100,
    Type_12101 = 12101,
    Type_12102 = 12102,
    Type_12103 = 12103,
    Type_12104 = 12104,
    Type_12105 = 12105,
    Type_12106 = 12106,
    Type_12200 = 12200,
    Type_12300 = 12300,
    Type_12301 = 12301,
    Type_12302 = 12302,
    Type_12303 = 12303,
    Type_12304 = 12304,
    Type_12305 = 12305,
    Type_12306 = 12306,
    Type_12400 = 12400,

    Type_22120 = 22120,
    Type_22130 = 22130,
    Type_22210 = 22210,
    Type_22310 = 22310,
    Type_22311 = 22311,
}

/// <summary>
/// Byte-backed. CastingCharging is 3, which equals Casting (1) OR Charging (2).
/// </summary>
public enum SkillStateType : byte
{
    None = 0,
    Casting = 1,
    Charging = 2,
    CastingCharging = 3
}

public enum SkillType : byte
{
    None = 0,
    Physical = 1,
    Magic = 2,
    Passive = 3
}

/// <summary>
/// Zero-based and six long, the same length as UserInfo.CharUseItem. ArmorType uses the same order,
/// offset by one.
/// </summary>
public enum SlotType
{
    cap = 0,
    chest = 1,
    pants = 2,
    shoes = 3,
    gloves = 4,
    weapon = 5,
    max
}

/// <summary>
/// Values run implicitly from NONE at 0. Reordering changes every later tutorial number.
/// </summary>
public enum TUTORIAL_ID
{
    NONE = 0,

    CHARACTER_EDIT,  // 캐릭터 생성
    ITEM_SKILL,     // 장비/스킬
    MERCENARY,      // 용병
    ADVENTURE,      // 모험
    MISSION,       // 미션
    BATTLE,         // 전투
    TOWER,          // 무한 도전
    DECK,           // 20층 부터
    SUMMON,         // 30층 부터
    ITEM_UP,        // 40층 부터
    MERC_UP,        // 50층 부터
    MODE,           // 방 이동
    SHOP,           // 상점
    ADD_FRIEND,     // 친구
    OPEN_MAP,       // 영토 확장
    FAIL_ADVENTURE, // 스테이지 실패
    SECRET_ROOM,    // 비밀 방
    TEAMSKILL,      // 팀 스킬
}

// Constant sets; values follow the wire, table and index values the code compares them with.

/// <summary>
/// Package images in rows of ten from 1: the tens give the kind (gem, gold, potion, mercenary,
/// box), the ones the variant.
/// </summary>
public enum PackageImageType : byte
{
	Dia_0 = 1, Dia_1, Dia_2, Dia_3, Dia_4, Dia_5,
	Money_0 = 11, Money_1, Money_2, Money_3, Money_4, Money_5,
	Potion_0 = 21, Potion_1, Potion_2, Potion_3, Potion_4,
	Merce_0 = 31, Merce_1, Merce_2, Merce_3,
	Item_0 = 41, Item_1, Item_2
}

// Tower stage rewards, as eRewardType.
public enum E_TM_REWARD_TYPE { GEM = 2, GOLD = 3, MERCENARY = 4, ITEM = 5, POTION = 6, HEART = 7 }

// Other stage rewards; anything else is gold.
public enum E_REWARD_TYPE { INDIVIDUAL = 1, ITEM = 2 }

// SITEM.iEquipPosx, 1-based in the order of the equip slots (the weapon is 6).
public enum eEquipPos : byte
{
	EQUIPPOS_HELMET = 1, EQUIPPOS_ARMOR, EQUIPPOS_BOOTS, EQUIPPOS_GLOVES, EQUIPPOS_RIGHT_HAND, EQUIPPOS_LEFT_HAND
}

// Mission categories (MissionInfo.nMissionType / 100); EVENT is the first of the achievement tabs.
public enum MISSION_CATEGORY { DAY = 1, WEEK = 2, SEASON = 3, EVENT = 4 }

public enum SexType : byte { MALE = 1, FEMALE = 2, male = MALE }

public enum E_SEX : byte { MALE = 1 }

// ShopInfo.byMoney_type, numbered as ProductType.
public enum CurrencyType : byte { Cash = 2, Gold = 3, Heart = 7 }

// SFRIEND.iFriendType: 3 and 4 are requests waiting for a game or a social friend.
public enum FriendType : byte
{
	FRIEND = 1, SOCIAL = 2, WAIT = 3,
	ePartivipationAccept = FRIEND, eLetterAccept = SOCIAL
}

public enum eFriendType { Friend = 1, Recent = 2 }

// Friend add results.
public enum FriendResult : byte { MYSELF_FRIEND = 1, OTHER_PEOPLE_FRIEND_ADD = 5 }

public enum RESULT_ADD_FRIEND : byte { TRUE = 1 }

// GameSetting.SelectServerIndex values.
public enum LiveType { Amazon = 3 }

public enum eLoginBtn { DEV = 0 }

public enum SCENE_PERSISTENCE { PERSIST, NONPERSIST }

// The weapon slot of LookInfo.parts and of the equip arrays.
public enum AvatarParts : byte { weapon = 5 }

public enum ItemPart { weapon = 5 }

public enum EquipPositionType { equip_weapon = 5 }

// ItemInfo.property2 of a shield, as WeaponType.shield.
public enum EquipType { shield = 8 }

// WebViewUrlInfo.index of each options button.
public enum WEBVIEW_DATA_IDX { NOTICE = 1, CUSTOMER_CENTER = 2, GAME_GUIDE = 3, CALLCENTER = 4, CAFE = 5 }

// Shop tabs, 0-based (ShopInfo.byTab is one more).
public enum SHOP_KIND_IDX { SKI_HERO = 0, SKI_CASH = 1, SKI_GOLD = 2, SKI_POTION = 3 }

// Animator EmotionNum values.
public enum eAniEmotionState { eSmile = 1, eFail = 2 }

// SAREAOPEN.iOpenType; 0 is an area not opened yet, which asks friends for help.
public enum eMapKeyOpenType : byte { Help = 0, Cash = 1, Friend = 2 }

// Mercenary grades (stars).
public enum Grade : byte { R = 3, SR = 4, SSR = 5 }

// MercenaryInfo.type.
public enum MERC_TYPE : byte { NORMAL_COMPOSITION = 1 }

public enum eMERC_TYPE : byte { PROMOTION = 2 }

namespace MysticTower
{
	public enum EQUIP { EQUIP_WEAPON_RIGHT = 5 }
}

namespace GameData
{
	public enum PARTS_TYPE { WEAPON = 5 }
}
