// Stand-in for the game's server: one account in memory, made from tb_char_initialize, with potions that refill over time.
using System;
using System.Collections.Generic;
using MysticTower;

partial class Account
{
	// Game potion, duel potion, tower scroll: the limits and refill times the client counts with.
	static readonly int[] MAX = { GameSetting.MAX_POTION_COUNT, GameSetting.MAX_DUELPOTION_COUNT, GameSetting.MAX_SCROLL_COUNT };
	static readonly int[] CHARGE = { GameSetting.POTION_CHARGE_TIME, GameSetting.DUALPOTION_CHARGE_TIME, GameSetting.SCROLL_CHARGE_TIME };

	public int Index;
	public byte Type;
	public string Id, Pw;
	public Guid Credential;
	public DateTime LeftAt = DateTime.UtcNow;	// when its host last left
	public SCHARINFO Char;
	public SSTAGEINFO Stage = new SSTAGEINFO();
	public long TutorialBit;
	public SCASHINFO Cash = new SCASHINFO();
	public SBUYPACKAGE Buy = new SBUYPACKAGE();
	public List<SCHARSKILL> Skills = new List<SCHARSKILL>();
	public List<SITEM> Items = new List<SITEM>();
	public List<SMERCENARY> Mercs = new List<SMERCENARY>();
	public List<SMERCDECK> Decks = new List<SMERCDECK>();
	public List<SFRIEND> Friends = new List<SFRIEND>();
	public List<string> FriendRequests = new List<string>();
	public List<SPOST> Posts = new List<SPOST>();
	public List<SMISSIONINFO> Missions = new List<SMISSIONINFO>();
	public List<SAREAOPEN> Areas = new List<SAREAOPEN>();
	public List<STEAMSKILL> TeamSkills = new List<STEAMSKILL>();
	public SCHARDUEL Duel = new SCHARDUEL();
	public SATTENDANCE Attend = new SATTENDANCE { iType = 1 };
	public SBOOKINFO Book = new SBOOKINFO();
	short[] _potion = Array.ConvertAll(MAX, m => (short)m);
	DateTime[] _since = new DateTime[3];

	// The character and its starting goods: tb_char_initialize rows are kind, template index, amount (and a mercenary's enchant count).
	public void CreateChar(SCHARINFO info, List<string[]> init)
	{
		Char = info;
		for (byte d = 1; d <= GameSetting.MAX_MERC_DECK_COUNT; d++)
		{
			SMERCDECK deck = new SMERCDECK { iDeckIndex = d, iFormation = 1 };
			for (int i = 0; i < deck.sUseMerc.Length; i++)
				deck.sUseMerc[i] = new SUSEMERC { iPosx = 255 };
			Decks.Add(deck);
		}
		Areas.Add(new SAREAOPEN { iArea = 1 });
		foreach (string[] row in init)
		{
			int index = int.Parse(row[1]), amount = int.Parse(row[2]);
			switch (row[0])
			{
			case "gold": Cash.iGold += amount; break;
			case "cash": Cash.iCash += amount; break;
			case "heart": Cash.iHeart += (short)amount; break;
			case "item":
				// Equipment of another class is not handed out.
				int job = ItemTable.GetItemInfo(index).job;
				if (job == 0 || job == info.iClass)
					Items.Add(new SITEM { iItemIndex = index, iPosx = (byte)Items.Count, iAmount = (short)amount });
				break;
			case "merc": AddMerc(index, (short)amount).iUpCount = byte.Parse(row[3]); break;
			case "helper": HelpMerc = index; break;
			}
		}
	}

	// A new mercenary takes the first free position, with the total experience of its level (tb_merc_level); the character's first
	// one takes slot 1 of deck 1 (a later one would sit in a deck the client does not know of). The book marks it as gained.
	public SMERCENARY AddMerc(int index, short level)
	{
		SMERCENARY merc = new SMERCENARY { iMercIndex = index, iPosx = FreeMercPosx(), iMaxLevel = GameSetting.MAX_MERC_LEVEL, iLevel = level, iExp = (int)ServerData.MercExp[level - 1], iTactics = Tactics(ServerData.MercJob[index]) };
		SUSEMERC slot = Array.Find(Decks[0].sUseMerc, s => s.iUsePosx == 0);
		if (slot != null && Mercs.Count == 0)
		{
			slot.iMercIndex = index;
			slot.iPosx = merc.iPosx;
			slot.iUsePosx = (byte)(Array.IndexOf(Decks[0].sUseMerc, slot) + 1);
			merc.iDeckBit = 1 << 1;
		}
		Book.pMercGain[index / 64] |= 1L << (index % 64);
		Mercs.Add(merc);
		return merc;
	}

	// Front row for warriors, middle for mages, back for archers.
	public static byte Tactics(int job) { return (byte)(job == 1 ? 1 : job == 3 ? 2 : 3); }

	// Each kind refills by one per charge time while below its limit; iNext* is the wait for the next one.
	public SPOTIONINFO Potions()
	{
		DateTime now = DateTime.UtcNow;
		int[] next = new int[3];
		for (int k = 0; k < 3; k++)
		{
			if (_potion[k] >= MAX[k])
			{
				_since[k] = now;
				continue;
			}
			int add = Math.Min((int)((now - _since[k]).TotalSeconds / CHARGE[k]), MAX[k] - _potion[k]);
			_potion[k] += (short)add;
			_since[k] = _since[k].AddSeconds(add * CHARGE[k]);
			next[k] = _potion[k] >= MAX[k] ? 0 : CHARGE[k] - (int)(now - _since[k]).TotalSeconds;
		}
		return Cash.sPotion = new SPOTIONINFO { iGamePotion = _potion[0], iDuelPotion = _potion[1], iTowerPotion = _potion[2], iNextGamePotion = next[0], iNextDuelPotion = next[1], iNextTowerPotion = next[2] };
	}
}
