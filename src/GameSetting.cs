/*
 * Holds the game's global settings as static members: fixed limits and timings, server connection
 * tables, load modes, default character parts, and achievement and leaderboard keys. User options
 * come in two kinds. The QS properties read PlayerPrefs, but their setters only write static
 * fields. The GS properties both read and write PlayerPrefs. DefaultDataPath builds its folder
 * path on the first read and caches it.
 */
using UnityEngine;
using System;
using System.Text;
using Nettention.Proud;

using ICSharpCode.SharpZipLib.Zip;

	
public class GameSetting
{
	public static readonly int VersionA = 1;
	public static readonly int VersionB = 7;
	public static readonly int VersionC = 7;
	public static readonly string PLATFROM = "android/";
	
	#region SERVER
	
	public static readonly string PATCH_URL = "http://203.0.113.10/MysticTest/";
	public static readonly string PATCH_URL_AMAZON = "http://patch-cdn.example/Patch/";
	/// <summary>
	/// ServerIPs, ServerPort and ServerGuid are parallel arrays: one index picks the address, port
	/// and GUID together, so all three must keep the same length and order.
	/// </summary>
	public static readonly string[] ServerIPs = 
	{
		//LocalTest
		"192.168.3.7",
		"192.168.5.202",
		"203.0.113.10",
		//Amazon
		"game-server.example",
		
		
	};
	
	public static readonly ushort[] ServerPort = 
	{
		17301, //LocalTest
		17301,
		17301,
		17301,
	};
	/// <summary>
	/// Each GUID is parsed from the hexadecimal-struct string form that the Guid constructor
	/// accepts, and all four entries are the same value.
	/// </summary>
	public static readonly Guid[] ServerGuid =
	{
		new Guid("{0x580d4adf,0x379b,0x40a3,{0x81,0xa5,0x49,0x5d,0xeb,0x43,0x45,0x15}}"), //LocalTest
		new Guid("{0x580d4adf,0x379b,0x40a3,{0x81,0xa5,0x49,0x5d,0xeb,0x43,0x45,0x15}}"),
		new Guid("{0x580d4adf,0x379b,0x40a3,{0x81,0xa5,0x49,0x5d,0xeb,0x43,0x45,0x15}}"),
		new Guid("{0x580d4adf,0x379b,0x40a3,{0x81,0xa5,0x49,0x5d,0xeb,0x43,0x45,0x15}}"),
	};
	
	/// <summary>
	/// This is the index into the three server arrays, and 3 selects the last entry.
	/// TimesUtility.TryGetTimeCheck switches from UTC to the local clock when this is 0.
	/// </summary>
	public static int SelectServerIndex = 3;
	public static class ConnectType { public const int Dev = 0, UnReal = 1; }
	
	public static bool ReLogin = false;
	
	#endregion
	
	/// <summary>
	/// With these limits, name length runs from 2 to 12.
	/// </summary>
	public static readonly int MAX_PASSWORD_LEN = 25;
	public static readonly int MAX_NAME_LEN = 12;
	public static readonly int MIN_NAME_LEN = 2;
	
	public static bool PASS = false;
	public static bool WaitForServer = false;
	
	public static string URL_NOTICE = "-";
	public static string URL_PRIVACY_POLICY = "-";
	public static string URL_TERMS_OF_SERVICE = "-";

	/// <summary>
	/// These four choose where resources, tables, animation controllers and skill sounds load from.
	/// All start as AssetBundle and can be changed at runtime.
	/// </summary>
	public static LoadType ResourceLoadType = LoadType.AssetBundle;
	public static LoadType TableLoadType = LoadType.AssetBundle;
	public static LoadType AnimationControllerType = LoadType.AssetBundle;
	public static LoadType SkillSoundLoadType = LoadType.AssetBundle;
	
	public static eCountry CountryCode = eCountry.Eng;
	public static readonly int MAX_HAVE_SKILL_COUNT = 4;
	public static readonly int MAX_SELECT_SKILL_COUNT = 4;
	
	public static readonly float GLOVAL_COOL_TIME = 10.0f;
	/// <summary>
	/// These are byte arrays, so every entry must stay within 0 to 255.
	/// </summary>
	public static readonly byte[] TEAMSKILL_POINT = new byte[]{1,3,5,7,10};
	public static readonly byte[] TEAMSKILL_LEVEL_POINT = new byte[]{34,21,0};
	
	//Item
	public static readonly int MAX_ITEM_COUNT = 60;
	public static readonly int MAX_ENCHANT_LEVEL = 5;
	public static readonly int ITEM_RELEASE_COST = 15; //사용하지 않음 (서버에서 사용)

	public static readonly int MAX_MERC_COUNT = 100;
	public static readonly Int16 MAX_MERC_LEVEL = 30;
	public static readonly byte MAX_GRADE_LEVEL = 5;
	public static readonly Int16 MAX_LIMIT_OFF_LEVEL = 40;
	public static readonly int MAX_USE_MERC_COUNT = 4;
	public static readonly int RANDOM_LEVELUP_COST = 30; 
	public static readonly int MAX_MERC_DECK_COUNT = 3;

	public static readonly Int16 MAX_CHARACTER_LEVEL = 30; 
	
	public static readonly int MAX_FRIEND_COUNT = 50; 
	public static readonly int MAX_FRIEND_REQ_COUNT = 30;

	public static readonly int MAX_HEART = 300;
	public static readonly int MAX_POTION = 999; 
	
	/// <summary>
	/// Both timers are in milliseconds: 5*60*1000 = 300,000 and 30*60*1000 = 1,800,000.
	/// </summary>
	public static readonly int MAIL_REQUEST_TIME = 5*60*1000; //5분
	public static readonly int DEULRANK_REQUEST_TIME = 30*60*1000; //30분
	
	public static readonly int MAX_RATE = 10000; 
	/// <summary>
	/// Read against MAX_RATE of 10000, 8000 is 80 percent and 9000 is 90 percent of the full scale.
	/// </summary>
	public static readonly int MAX_LIMIT_RATE = 8000; 
	public static readonly int MAX_DMG_REDUCE = 9000; 
	
	// Default
	public static int[] DefaultParts = new int[]{
		0,		//1:머리예시		 Unuse
		2,		//7:무기예시	 	 2: 2Hits, Bow, SpaearGun
		3,       //3:몸예시
		4,       //4:어깨
		5, 		//5:손
		0		//6:장난감예시	  	
	};
	public static int[] DefaultWeapon = new int[]{2773, 2777, 2780};
	public static readonly byte DefaultHairModel = 2;
	public static readonly byte DefaultHairTex = 1;
	public static readonly byte DefaultFace = 1;
	
	// Data
	private static string _strDefaultDataPath = string.Empty;
	
	//Potion
	public static readonly int MAX_DUELPOTION_COUNT = 5; 
	public static readonly int MAX_POTION_COUNT = 7; 
	/// <summary>
	/// POTION_CHARGE_TIME is 10*60 = 600 and DUALPOTION_CHARGE_TIME is 30*60 = 1800, the same as
	/// SCROLL_CHARGE_TIME.
	/// </summary>
	public static readonly int POTION_CHARGE_TIME = 10*60; 
	public static readonly int DUALPOTION_CHARGE_TIME = 30*60;
	
	//StagePotion
	public static readonly int MAX_SCROLL_COUNT = 5; 
	public static readonly int SCROLL_CHARGE_TIME = 30*60;

	//#region QuickSetting
	public static float _QS_AudioBGM_Volume = 1.0f;
	/// <summary>
	/// These are the backing fields for the QS properties. Only the setters write them, and no
	/// getter below reads them.
	/// </summary>
	public static float _QS_AudioOrder_Volume = 1.0f;
	public static bool _QS_AudioBGM = false;
	public static bool _QS_AudioOrder = false;
	
	//#endregion
	
	//#region GlobalSetting
	/// < GS_SLEEP >
	/// 슬리핑유무 true/false
	/// < GS_DIRECT >
	/// 다이렉트 스킵 true/false
	//#endregion 

	private static bool _GS_PROLOG = false;
	
	//GOOGLEANALYTICS
	public static readonly string trackingCode = "UA-XXXXXXXX-X";
	
	
	/// <summary>
	/// bundleVersion repeats VersionA, VersionB and VersionC (1, 7, 7) as one dotted string.
	/// </summary>
	public static readonly string productName = "9Crown";
	public static readonly string bundleIdentifier = "com.renbevia.ninecrown";
	public static readonly string bundleVersion = "1.7.7";
	
	
	// ACHIEVEMENT AND LEADERBOARD
	
	public static readonly string LB_TOP_LEVEL 			= "LEADERBOARD_ID_TOP_LEVEL";
	/// <summary>
	/// Each leaderboard and achievement field holds its own key name as its value.
	/// </summary>
	public static readonly string LB_INFINITY_TOWER 	= "LEADERBOARD_ID_INFINITY_TOWER";
	public static readonly string LB_DUAL_POINT			= "LEADERBOARD_ID_DUAL_POINT";
	
	//##S0
	public static readonly string AC_THE_MIGHTY_ONE 	= "ACHIEVEMENT_ID_THE_MIGHTY_ONE";
	public static readonly string AC_THE_EXTRAORDINARY 	= "ACHIEVEMENT_ID_THE_EXTRAORDINARY";
	public static readonly string AC_PERFECTIONIST 		= "ACHIEVEMENT_ID_PERFECTIONIST";
	public static readonly string AC_TEAM_EFFORT 		= "ACHIEVEMENT_ID_TEAM_EFFORT";
	public static readonly string AC_EPIC_BUDDIES 		= "ACHIEVEMENT_ID_EPIC_BUDDIES";
	//##S1
	public static readonly string AC_I_WANT_YOU 		= "ACHIEVEMENT_ID_I_WANT_YOU";
	public static readonly string AC_COMPLETE_SET 		= "ACHIEVEMENT_ID_COMPLETE_SET";
	public static readonly string AC_AUCTIONEER 		= "ACHIEVEMENT_ID_AUCTIONEER";
	//##S2
	public static readonly string AC_COLLECTOR_OF_TIME 	= "ACHIEVEMENT_ID_COLLECTOR_OF_TIME";
	public static readonly string AC_GREEDY_GOBLIN 		= "ACHIEVEMENT_ID_GREEDY_GOBLIN";
	public static readonly string AC_TREASURE_HUNTER 	= "ACHIEVEMENT_ID_TREASURE_HUNTER";
	//##S3
	public static readonly string AC_THE_FIRST_STEP 	= "ACHIEVEMENT_ID_THE_FIRST_STEP";
	public static readonly string AC_THIRSTY_FOR_CROWN 	= "ACHIEVEMENT_ID_THIRSTY_FOR_CROWN";
	public static readonly string AC_DEADLY_BLAZE 		= "ACHIEVEMENT_ID_DEADLY_BLAZE";
	public static readonly string AC_WINTER_IS_COMING 	= "ACHIEVEMENT_ID_WINTER_IS_COMING";
	public static readonly string AC_I_AM_LEGENDARY 	= "ACHIEVEMENT_ID_I_AM_LEGENDARY";

	/// <summary>
	/// The first read fills the cache. Later reads skip the build because the field is no longer
	/// empty.
	/// </summary>
	public static string DefaultDataPath
	{
		get
		{
			if( _strDefaultDataPath == string.Empty )
			{
				StringBuilder strData = new StringBuilder();
				// In the editor the path is a folder named Androidcache beside the project's
				// Assets folder (dataPath plus /../). On a device it is persistentDataPath.
				if( UnityEngine.Application.isEditor )
				{
					strData.Append(UnityEngine.Application.dataPath);
					strData.Append("/../Androidcache");
				}
				else
				{
					strData.Append(UnityEngine.Application.persistentDataPath);
				}
				_strDefaultDataPath = strData.ToString();
			}
			
			return _strDefaultDataPath;
		}
	}
	
	//#region QuickSetting
	public static float QS_AudioBGM_Volume
	{
		// Returns the stored PlayerPrefs value, or 1.0 when key QS_VolumeBGM has never been saved.
		// The setter writes only _QS_AudioBGM_Volume, not this key.
		get
		{
			if( PlayerPrefs.HasKey("QS_VolumeBGM") )
			{
				return PlayerPrefs.GetFloat("QS_VolumeBGM" );
			}
			else
			{
				return 1.0f;
			}
		}
		set
		{
			_QS_AudioBGM_Volume = value;
		}
	}
	public static float QS_AudioOrder_Volume
	{
		// This follows the same pattern as QS_AudioBGM_Volume, using key QS_VolumeOrder.
		get
		{
			if( PlayerPrefs.HasKey("QS_VolumeOrder") )
			{
				return PlayerPrefs.GetFloat("QS_VolumeOrder" );
			}
			else
			{
				return 1.0f;
			}
		}
		set
		{
			_QS_AudioOrder_Volume = value;
		}
	}
	public static bool QS_AudioBGM
	{
		get
		{
			// The value is stored as an int: only 1 reads as true, so 0, any other number, or a
			// missing key reads as false.
			if( PlayerPrefs.HasKey("QS_isBGM") )
			{
				return PlayerPrefs.GetInt("QS_isBGM") == 1 ? true : false;
			}
			else
			{
				return false;
			}
		}
		set
		{
			_QS_AudioBGM = value;
		}
	}
	public static bool QS_AudioOrder
	{
		get
		{
			if( PlayerPrefs.HasKey("QS_isOrder") )
			{
				return PlayerPrefs.GetInt("QS_isOrder") == 1? true : false;
			}
			else
			{
				return false;
			}
		}
		set
		{
			_QS_AudioOrder = value;
		}
	}
	//#endregion
	
	//#region GlobalSetting
	public static bool GS_VIBERATE
	{
		// The GS properties persist through PlayerPrefs in both directions, writing 1 for true and
		// 0 for false.
		get
		{
			if( PlayerPrefs.HasKey("GS_VIBERATE") )
			{
				return PlayerPrefs.GetInt("GS_VIBERATE") == 1? true : false;
			}
			else
			{
				return false;
			}
		}
		set
		{
			PlayerPrefs.SetInt ("GS_VIBERATE", value ? 1 : 0 );
		}
	}
	public static bool GS_SLEEP 
	{
		get
		{
			if( PlayerPrefs.HasKey("GS_SLEEP") )
			{
				return PlayerPrefs.GetInt("GS_SLEEP") == 1? true : false;
			}
			else
			{
				return false;
			}
		}
		set
		{
			PlayerPrefs.SetInt ("GS_SLEEP", value ? 1 : 0 );
			// Applies the choice at once, and FirstSetting.Init applies the stored value again at
			// startup. NeverSleep keeps the screen on, and SystemSetting returns to the device
			// default.
			UnityEngine.Screen.sleepTimeout = value ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
		}
	}
	
	public static bool GS_DIRECT
	{
		get
		{
			if( PlayerPrefs.HasKey("GS_DIRECT") )
			{
				return PlayerPrefs.GetInt("GS_DIRECT") == 1? true : false;
			}
			else
			{
				return false;
			}
		}
		set
		{
			PlayerPrefs.SetInt ("GS_DIRECT", value ? 1 : 0 );
		}
	}
	
	/// <summary>
	/// This is kept only in the static field _GS_PROLOG, not in PlayerPrefs, so it starts false on
	/// every launch.
	/// </summary>
	public static bool GS_PROLOG
	{
		get
		{
			return _GS_PROLOG;
		}
		set
		{
			_GS_PROLOG = value;
		}
	}

	public static void FirstCall()
	{
	}
}
