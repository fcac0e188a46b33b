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
