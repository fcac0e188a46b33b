/*
 * Plain data classes carry character, inventory, mercenary, friend, mail, duel, purchase and event
 * state between client and server. They hold no logic and nest one inside another, so a duel rival
 * carries its own skills, items, mercenaries, deck and team skills.
 */
namespace MysticTower
{
	// Network records; field order and types follow the Write/Read pairs in Marshaler.cs.
	public class SCHARINFO { public string sName; public byte iGender, iHairType, iHairColor, iFaceType, iClass; public short iLevel; public int iExp; public byte iTactics, iLastDeck; }
	/// <summary>
	/// Keeps separate clear and last values for normal and hard stages, but only a clear value for
	/// the tower.
	/// </summary>
	public class SSTAGEINFO { public short iClearStage, iLastStage, iHardClearStage, iHardLastStage, iTowerClearStage; }
	public class SCHARSKILL { public short iSkillIndex; public byte iSkillLevel, iUsePosx; }
	public class SITEM { public int iItemIndex; public byte iPosx, iEquipPosx; public short iAmount; public byte iUpCount; public short iOpIdx1, iOpValue1, iOpIdx2, iOpValue2; public byte iBonusRate; }
	public class SMERCENARY { public int iMercIndex; public byte iPosx, iDeckBit; public short iMaxLevel, iLevel; public int iExp; public byte iUpCount; public int iDexterity; public byte iTactics, iBonusRate; }
	/// <summary>
	/// sUseMerc always starts as four null references, so each SUSEMERC must be created before its
	/// fields are set.
	/// </summary>
	public class SMERCDECK { public byte iDeckIndex, iFormation; public SUSEMERC[] sUseMerc = new SUSEMERC[4]; }
	public class SUSEMERC { public int iMercIndex; public byte iPosx, iUsePosx; }
	/// <summary>
	/// sPotion is a class field that stays null until assigned, so code that reads potion counts
	/// through a new SCASHINFO must set it first.
	/// </summary>
	public class SCASHINFO { public int iGold, iCash; public short iHeart; public int iPayments; public SPOTIONINFO sPotion; }
	public class SPOTIONINFO { public short iGamePotion, iDuelPotion, iTowerPotion; public int iNextGamePotion, iNextDuelPotion, iNextTowerPotion; }
	/// <summary>
	/// bPremium is a byte, not a bool like bCheck, even though both names start with b.
	/// </summary>
	public class SATTENDANCE { public byte iType, iCount; public bool bCheck; public byte bPremium; }
	// A value: the battle room keeps a bought random buff in one, iIndex 0 while none is bought.
	public struct SBUFFINFO { public short iIndex, iValue; }
	public class SFRIEND
	{
		public int iUserIndex; public byte iDBIndex; public string sUserID; public byte iFriendType, iClass, iGender, iHairType, iHairColor, iFaceType; public short iLevel; public string sName;
		/// <summary>
		/// Both arrays have fixed lengths of six and four, and their entries start at zero until
		/// filled.
		/// </summary>
		public int[] sEquip = new int[6]; public short[] sSkill = new short[4];
		public short iClearStage, iHardClearStage, iTowerClearStage; public string sHelpTime, sHeartTime, sKeyTime, sLogoutTime;
	}
	public class SFRIEND_S { public int iUserIndex; public byte iDBIndex, iClass, iGender; public short iLevel; public string sName, sLogonTime; }
	public class SPOST { public int iPostIndex; public byte iRewardType, iPostType; public int iPostValue, iAmount, iSendUserIndex; public string sSendUserID, sCharName, sDeleteTime; }
	public class SCHARDUEL { public int iWin, iLose, iPoint, iRank, iTotal; public short iCloseMinute; }
	public class SFRIENDDUEL { public int iUserIndex, iDuelPoint; }
	public class SDUELRANKINFO { public int iUserIndex; public byte iDBIndex; public string szName; public byte iClass, iGender; public short iLevel; public int iDuelRank, iDuelPoint; }
	/// <summary>
	/// Both arrays are created with eight zeroed elements when the object is constructed.
	/// </summary>
	public class SBOOKINFO { public long[] pMercGain = new long[8], pComplete = new long[8]; }
	/// <summary>
	/// sHelpUser starts as three null strings.
	/// </summary>
	public class SAREAOPEN { public short iArea; public byte iOpenType; public bool bUpdate; public string[] sHelpUser = new string[3]; }
	public class STEAMSKILL { public byte iSkillIndex, iSkillLevel; }
	public class SDUELRIVAL
	{
		public int iUserIndex; public string szName; public byte iGender, iHairType, iHairColor, iFaceType, iClass; public short iLevel; public byte iTactics; public int iDuelPoint; public byte iFormation, iFLevel;
		/// <summary>
		/// Each array here starts as null references, at lengths five, six, four and ten, and
		/// sDeckInfo below is also null until assigned.
		/// </summary>
		public SCHARSKILL[] sSkill = new SCHARSKILL[5]; public SITEM[] sEquip = new SITEM[6]; public SMERCENARY[] sMercenary = new SMERCENARY[4];
		public SMERCDECK sDeckInfo; public STEAMSKILL[] sTeamSkill = new STEAMSKILL[10];
	}
	public class SALARMMESSAGE { public byte Type; public int Index; public byte GainType; public int GainValue, UserIndex; public byte DBIndex; public string szName; }
	/// <summary>
	/// sEquip starts as six null SITEM references.
	/// </summary>
	public class SOTHERUSERINFO { public int iUserIndex; public byte iUserType; public string szName; public byte iGender, iHairType, iHairColor, iFaceType, iClass; public short iLevel; public byte iLastDeck; public SITEM[] sEquip = new SITEM[6]; }
	public class SMISSIONINFO { public int iType; public byte iStep; public int iCount; public bool bActive, bComplete; }
	/// <summary>
	/// Marketplace and store receipts have separate shapes, and NetBase_Request casts its boxed
	/// argument straight to one of them, so a caller must pass exactly this type.
	/// </summary>
	public class SPURCHASE_MARKET { public string PackageName, OrderID, ProductID, DeveloperPayload; public byte PurchaseState; public string PurchaseToken, Signature; }
	public class SEVENT_BUFF { public int iIndex; public byte iDayOfWeek, iStartHour, iEndHour, iEvnetType, iEvnetRate; }
	public class SPURCHASE_STORE { public string ProductID, TransactionID, ReceiptData; public int Quantity; public byte TransactionState; }
	public class SBUYPACKAGE { public byte iBeginnerPack, iMonthlyPack, iClassPack, iTempPack1, iTempPack2; }
}
