/*
 * Holds the signed-in player's account, character, mercenary, item, skill, friend, duel and mail
 * data as public fields on one singleton component. Three fixed-length arrays store the mercenary
 * keys of three decks, and the deck in use is chosen through TempStorage's DeckIndex. Awake places
 * the object under the GameManager's ManagerBase and fills every deck slot with 0xff.
 */
using MysticTower;
using System.Collections.Generic;
using System.Diagnostics;

public class UserInfo : MonoSingleton<UserInfo>
{
	public string UserID;
	public int iUserIndex;
	public System.Guid Credential;

	public SCHARINFO CharInfo			= null;			//캐릭터
	public SCASHINFO CashInfo			= null;			//캐시
	public SBUYPACKAGE BuyPackageInfo;

	public LoginType UserType;

	public long TutorialBit;
	public bool IsMissionFinish;
	public bool IsDayQuestFinish;

	public bool IsMercHelp;
	public int HelpMercIndex;

	public bool IsNewGameFriend;
	public bool IsNewSNSFriend;

	public List< SEVENT_BUFF > BuffEventList = new List< SEVENT_BUFF >();

	public SSTAGEINFO CharStageInfo		= null;			//캐릭굨

	public long[] Book_MercGain			= new long[8];
	public long[] Book_Complete			= new long[8];
 
 	public SCHARDUEL CharDuelInfo       = null;
	public Dictionary <byte, SMERCENARY> HaveMercenary = new Dictionary<byte, SMERCENARY>();
	public List < byte > MercenaryNew = new List<byte>();
	public List< int > MercenaryBookNew = new List<int>();


	public byte[] UseMercenaryKeys0		= new byte[GameSetting.MAX_USE_MERC_COUNT];
	public byte[] UseMercenaryKeys1		= new byte[GameSetting.MAX_USE_MERC_COUNT];
	public byte[] UseMercenaryKeys2		= new byte[GameSetting.MAX_USE_MERC_COUNT];
	/// <summary>
	/// Maps TempStorage's DeckIndex 1, 2 and 3 to UseMercenaryKeys0, 1 and 2. Any other index, 0
	/// included, falls back to UseMercenaryKeys0. The stored array itself is returned, so writes
	/// through it change that deck.
	/// </summary>
	public byte[] UseMercenaryKey
	{
		get
		{
			if (MonoSingleton< TempStorage >.Instance.DeckIndex == 1) return UseMercenaryKeys0;
			else if (MonoSingleton< TempStorage >.Instance.DeckIndex == 2) return UseMercenaryKeys1;
			else if (MonoSingleton< TempStorage >.Instance.DeckIndex == 3) return UseMercenaryKeys2;

			return UseMercenaryKeys0;
		}
	}

	/// <summary>
	/// Uses the same 1-based mapping as UseMercenaryKey, but for a deck number the caller passes
	/// in. For example, deck 2 returns UseMercenaryKeys1, and deck 0 or 4 returns
	/// UseMercenaryKeys0.
	/// </summary>
	public byte[] GetUseMercenaryKey(int deck)
	{
		if (deck == 1) return UseMercenaryKeys0;
		else if (deck == 2) return UseMercenaryKeys1;
		else if (deck == 3) return UseMercenaryKeys2;

		return UseMercenaryKeys0;
	}

	public SITEM[] CharUseItem = new SITEM[6];
	public Dictionary <byte,SITEM> InventoryItems = new Dictionary <byte, SITEM>();
	public List < byte > InventoryItemsNew = new List< byte >();
	
	public Dictionary<short, SCHARSKILL > CharSkills = new Dictionary<short, SCHARSKILL>();
	public short[] UseSkillIdx = new short[ GameSetting.MAX_SELECT_SKILL_COUNT ];

	public Dictionary <byte, STEAMSKILL> TeamSkills = new Dictionary<byte, STEAMSKILL>();
	public Dictionary <int, SFRIEND > FriendAll = new Dictionary<int, SFRIEND>();

	public List < string > AddFriendList = new List< string >();

	public Dictionary <short, SAREAOPEN > SareaOpen = new Dictionary<short, SAREAOPEN>();

	public List<SBUFFINFO> BuffInfos = new List<SBUFFINFO>();

	public Stopwatch LastDeulRankRecvCheck = new Stopwatch();
	public List < SFRIENDDUEL > FriendDuels = new List<SFRIENDDUEL>();
	public List < SDUELRANKINFO > DuelRankInfo = new List<SDUELRANKINFO>();

	public Dictionary<int, SPOST > MailList = new Dictionary<int, SPOST>();	//우편보내기
	public Stopwatch LastMailRecvCheck = new Stopwatch();



	void Awake()
	{
		// When ManagerBase is null, the object keeps its current parent.
		if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
		{
			transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
		}

		// Every slot of all three decks starts as 0xff instead of the array default 0. The loop
		// runs to MAX_USE_MERC_COUNT, the length of all three arrays.
		int nCount = GameSetting.MAX_USE_MERC_COUNT;
		for (int i = 0; i < nCount; ++i)
		{
			UseMercenaryKeys0[i] = 0xff;
			UseMercenaryKeys1[i] = 0xff;
			UseMercenaryKeys2[i] = 0xff;
		}
	}
}
