/*
 * Builds and drives a two-mode (normal and hard) stage map in the lobby, where stages come in
 * themes of 20 and each theme after the first opens through an area unlock. Awake loads the
 * background textures and measures the map height. Start reveals the stages, keys and lock clouds
 * that the player's clear counts allow. OnEnable then moves the scroll bar, the current-stage
 * marker and the tutorial steps to match. The clear counts, the opened-area table and the chosen
 * difficulty live in shared singletons, so every method reads them fresh. Switching mode,
 * unlocking a stage and opening an area each refresh that same view state in a fixed order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILobby_BattleMap : MonoBehaviour 
{
	/// <summary>
	/// Index 0 of every per-mode array below is the normal map and index 1 is the hard map.
	/// </summary>
	private const int MAX_MAP_TYPE			= 2;
	/// <summary>
	/// Number of stages in one theme; stage n belongs to theme (n-1)/20+1.
	/// </summary>
	private const int THEMA_CHECK_COUNT		= 20;

	[SerializeField] private GameObject[] _prefStageIcon;
	[SerializeField] private GameObject _prefLockCloud;
	[SerializeField] private GameObject _prefMapFriend;

	[SerializeField] private Transform[] _tfStageParents;
	[SerializeField] private Transform[] _tfKeyParents;
	[SerializeField] private Transform[] _tfMapParent;
	[SerializeField] private UIScrollBar[] _uiScrollBar;
	[SerializeField] private UISprite _uiSpriteMode;
	[SerializeField] private GameObject _goSecretRoom;
	[SerializeField] private Animation[] _AnimCloudChangeMap;
	[SerializeField] private GameObject[] _goMode;
	[SerializeField] private GameObject _goNowPosition;
	[SerializeField] private GameObject _goHappyTime;

	public Transform tf1Stage;
	public Transform tfMode;

	/// <summary>
	/// Set by CreateLockCloud to the lock cloud over normal area 1.
	/// </summary>
	public Transform tf20Lock;
	public Transform tfSecret;

	/// <summary>
	/// The one friend window currently shown extended, so opening another or clicking elsewhere can
	/// shrink it first.
	/// </summary>
	private UIWindow_MapFriend _scOpenExtendWindow;
	/// <summary>
	/// Normal theme count times 20; with 5 themes this is 100.
	/// </summary>
	private int _nMaxStageCount;
	/// <summary>
	/// Total map height used to turn a y position into a scroll value; 5 themes give 5*1636+5*446 =
	/// 10410.
	/// </summary>
	private float _fBGHeigth;
	private bool _isMapChange = false;

	private List<UITexture>[] _uiTextureMap 	= new List<UITexture>[MAX_MAP_TYPE];
	private List<UITexture>[] _uiTextureCenter 	= new List<UITexture>[MAX_MAP_TYPE];
	/// <summary>
	/// Records per mode whether friend markers were placed, so they are added only once even after
	/// mode switches.
	/// </summary>
	private bool[] _isSetFriendPos				= new bool[MAX_MAP_TYPE];

	#region Property

	public UIScrollBar mapScroll
	{
		// Returns the normal-mode scroll bar only.
		get { return _uiScrollBar[0]; }
	}

	#endregion

	#region Private Function

	/// <summary>
	/// Awake hides the event banner, which only CheckHappyTime turns back on, and creates the
	/// texture lists before SettingThema fills them.
	/// </summary>
	private void Awake()
	{
		_goHappyTime.SetActive( false );
		for( int i = 0; i < MAX_MAP_TYPE; i++ )
		{
			_uiTextureMap[i] 	= new List<UITexture>();
			_uiTextureCenter[i] = new List<UITexture>();
		}

		_isSetFriendPos[0] = false;
		_isSetFriendPos[1] = false;

		SettingThema();
	}

	/// <summary>
	/// Start runs after Awake has set _nMaxStageCount, which CreateStage needs for its full-clear
	/// test.
	/// </summary>
	private void Start()
	{
		CreateStage();
		CreateLockCloud();

		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard )
		{
			_goMode[0].SetActive( false );
			_goMode[1].SetActive( true );
		}
		else
		{
			_goMode[0].SetActive( true );
			_goMode[1].SetActive( false );
		}

		// Any difficulty other than normal maps to index 1 here.
		int nType = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal ? 0 : 1;
		if( ( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard 	&& !_isSetFriendPos[1] ) ||
			( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal 	&& !_isSetFriendPos[0] ) )
		{
			_isSetFriendPos[nType] = true;
			ShowFriendPosition();
		}
	}

	/// <summary>
	/// OnEnable runs each time the panel is shown, so the map state is refreshed on every reopen
	/// and not only on creation.
	/// </summary>
	private void OnEnable()
	{
		MonoSingleton<TempStorage>.Instance.IsLobby = false;

		if( MonoSingleton<TempStorage>.Instance.SecretStageNum > 0 )
		{
			_goSecretRoom.SetActive( true );

			if( !MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.SECRET_ROOM) )
			{
				MonoSingleton<TutorialManager>.Instance.OpenForceTutorial( TUTORIAL_ID.SECRET_ROOM );
			}
		}
		else
		{
			_goSecretRoom.SetActive( false );
		}


		CheckHappyTime();

		// UnLockStage must run before SetScrollBar, which also reads IsUnlockStage to move one
		// stage further; the flag is cleared only after both have used it.
		if( MonoSingleton<GameManager>.Instance.IsUnlockStage )
		{
			UnLockStage();
		}

		SetScrollBar();

		MonoSingleton<GameManager>.Instance.IsUnlockStage = false;

		// Only one tutorial step is sent; the current-stage marker and package check run only when
		// none of these tutorials is open.
		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE) )
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage( "Step_2_Adventure", SendMessageOptions.DontRequireReceiver );
		}
		else if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MODE) )
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage( "Step_2_Mode", SendMessageOptions.DontRequireReceiver );
		}
		else if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.OPEN_MAP) )
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage( "Step_2_OpenMap", SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			SetNowStage();

			if( MonoSingleton<TempStorage>.Instance.IsCheckForceOpen )
			{
				MonoSingleton<UIManager>.Instance.CehckPackage();
			}
		}
	}

	private void OnDisable()
	{
		_scOpenExtendWindow = null;
	}

	/// <summary>
	/// Map background pieces are children named "0", "1", …; piece j gets texture number j+1 padded
	/// to three digits, so piece 0 loads "lobby_map_001" or "lobby_map_hard_001".
	/// </summary>
	private void SettingThema()
	{
		string[] strPath	 	= new string[]{ "lobby_map_", "lobby_map_hard_" };
		string[] strPathCenter 	= new string[]{ "lobby_map_center", "lobby_map_hard_center" };

		for( int i = 0; i < MAX_MAP_TYPE; i++ )
		{
			for( int j = 0; j < _tfMapParent[i].childCount; j++ )
			{
				Transform tfArrChild = _tfMapParent[i].FindChild(j.ToString() );
				if( tfArrChild )
				{
					_uiTextureMap[i].Add( tfArrChild.GetComponent<UITexture>() );
					_uiTextureMap[i][j].mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D( "texture/", strPath[i] + (j + 1).ToString("000") );


					Transform tfCenter = tfArrChild.FindChild( "center" );
					if( tfCenter )
					{
						_uiTextureCenter[i].Add(  tfCenter.GetComponent<UITexture>() );
						_uiTextureCenter[i][j].mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D( "texture/", strPathCenter[i] );
					}
				}
			}
		}

		// Stage capacity and height both come from the normal map's child count.
		int nThemaCount = _tfMapParent[0].childCount;
		_nMaxStageCount = nThemaCount * THEMA_CHECK_COUNT;
		_fBGHeigth = ( nThemaCount * 1636 ) + (nThemaCount * 446 );


		_uiSpriteMode.spriteName = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? "light_2" : "light_1";
	}

	/// <summary>
	/// For each mode, shows every stage up to the one after the last clear, and shows the keys of
	/// completed themes. With clear 37 the loop shows stages 1–38. With clear 40 it shows 41 stages
	/// only if area 2 (normal) or area 3 (hard) is open with a nonzero iOpenType, otherwise 40.
	/// With clear 0 it shows stage 1.
	/// </summary>
	private void CreateStage()
	{
		int[] nArr = new int[]{ MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage, MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage };

		for( int i = 0; i < MAX_MAP_TYPE; i++ )
		{
			int nStageNum = nArr[i];
			int nStageMaxCount = nStageNum;

			// Number of completed themes; this also bounds the key loop below.
			int nArea = nStageNum / THEMA_CHECK_COUNT;
			bool isMod = (nStageNum % THEMA_CHECK_COUNT == 0);


			// At or past full capacity no extra stage is added.
			if( nStageNum >= _nMaxStageCount )
			{
				// 클리어
			}
			else if( nStageNum == 0 )
			{
				nStageMaxCount = 1;
			}
			else if( isMod )
			{
				short nAreaType = (short)nArea;
				// The hard map looks up the area one above the theme number in the same
				// opened-area table.
				if( i == 1 ) nAreaType++;

				if( MonoSingleton<UserInfo>.Instance.SareaOpen.ContainsKey(nAreaType) &&
					MonoSingleton<UserInfo>.Instance.SareaOpen[ nAreaType ].iOpenType != 0 )
				{
					nStageMaxCount++;
				}
			}
			else
			{
				nStageMaxCount++;
			}

			// 스테이지 생성
			for( int j = 1; j <= nStageMaxCount; j++ )
			{
				Transform tfStageParant = _tfStageParents[i].FindChild( j.ToString() );
				if( tfStageParant ==  null )
				{
					continue;
				}

				for( int k = 0; k < tfStageParant.childCount; k++ )
				{
					Transform tfStage = tfStageParant.GetChild(k);
					if( tfStage )
					{
						tfStage.gameObject.SetActive( true );
					}
				}

				// Every fifth stage uses the second icon prefab.
				int nIcon = j % 5 == 0 ? 1 : 0;
				GameObject go = NGUITools.AddChild(tfStageParant.gameObject, _prefStageIcon[nIcon] );
				if( go == null )
				{
					continue;
				}

				// The "icon_" + stage name naming lets CheckDeleteHardCloud see that a stage icon
				// already exists.
				go.name = "icon_" + tfStageParant.name;
				UILabel labelStageNum = go.GetComponentInChildren<UILabel>();
				if( labelStageNum != null )
				{
					// Label is theme-subtheme; stage 25 gives (24/20+1)-(24%20+1) = "2-5".
					int nThema 		= (j-1) / THEMA_CHECK_COUNT + 1;
					int nSubThema 	= (j-1) % THEMA_CHECK_COUNT + 1;
					labelStageNum.text = string.Format( "{0}-{1}", nThema,  nSubThema );
				}
			}

			// 키 생성
			for( int j = 1; j <= nArea; j++ )
			{
				Transform tfKeyParent = _tfKeyParents[i].FindChild( j.ToString() );
				if( tfKeyParent == null )
				{
					continue;
				}

				for( int k = 0; k < tfKeyParent.childCount; k++ )
				{
					Transform tfChild = tfKeyParent.GetChild( k );
					if( tfChild )
					{
						if( tfChild.name == "Open_Key" )
						{
							TweenPosition tp = tfChild.GetComponent<TweenPosition>();
							if( tp != null )
							{
								tp.enabled = true;
							}
						}
						else if( tfChild.name == "Lock_Key" )
						{
							continue;
						}
						else
						{
							tfChild.gameObject.SetActive( true );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Places the current-position marker on the stage after the last clear, and hides it when the
	/// player sits at a theme boundary whose next area is still closed. Normal clear 20 with area 1
	/// closed hides it; with area 1 open the marker goes to stage 21. Hard mode checks area 2 for
	/// the same case.
	/// </summary>
	private void SetNowStage()
	{
		_goNowPosition.SetActive( false );

		int nStageNum = 0;
		int nArr = 0;

		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard )
		{
			nStageNum = MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage;
			nArr = 1;
		}
		else
		{
			nStageNum = MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage;
			nArr = 0;
		}

		int nArea = nStageNum / THEMA_CHECK_COUNT;
		bool isMod = (nStageNum % THEMA_CHECK_COUNT == 0);
		if( isMod )
		{
			if( nArr == 1 ) nArea++; 
			if( MonoSingleton<UserInfo>.Instance.SareaOpen.ContainsKey((short)nArea) &&
				MonoSingleton<UserInfo>.Instance.SareaOpen[ (short)nArea ].iOpenType != 0 )
			{
				isMod = false;
			}
		}

		// A clear count of 0 always shows the marker, on stage 1.
		if( nStageNum == 0 )
		{
			isMod = false;
		}

		nStageNum++;

		Transform tfStage = _tfStageParents[nArr].FindChild( nStageNum.ToString() );
		if( tfStage != null && !isMod )
		{
			_goNowPosition.transform.parent = tfStage;
			_goNowPosition.transform.localPosition = Vector3.zero;
			_goNowPosition.SetActive( true );
		}
	}

	/// <summary>
	/// Normal areas from 1 up get a cloud unless they have an opened-area record with a nonzero
	/// iOpenType. Hard areas get a cloud from the index given by the normal clear count divided by
	/// 20, which is at least 1.
	/// </summary>
	private void CreateLockCloud()
	{
		// 노말
		for( int i = 1; i < _tfMapParent[0].childCount; i++ )
		{
			MysticTower.SAREAOPEN sArea;
			if( MonoSingleton<UserInfo>.Instance.SareaOpen.TryGetValue((short)i, out sArea) &&
				sArea.iOpenType != 0 )
			{
				continue;
			}

			Transform tfParent = _tfMapParent[0].FindChild(i.ToString() );
			GameObject go = NGUITools.AddChild(tfParent.gameObject, _prefLockCloud );
			go.name = "_LockCloud";

			UICloud cloudInfo = go.GetComponent<UICloud>();
			if( cloudInfo )
			{
				// The last argument is true when the area has no record at all.
				cloudInfo.SetCloud( eStageType.eNormal, (short)i, sArea == null );
			}

			if( i == 1 )
			{
				tf20Lock = go.transform;
			}
		}

		// 하드
		int nHardClear = MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage;
		// Normal clear count 45 gives a start of 2. With a hard clear of 30, area 2 is marked
		// locked, since 30 < 40.
		if( nHardClear <= 0 ) nHardClear = 1;
		int nHardCount = nHardClear / THEMA_CHECK_COUNT;
		if( nHardCount == 0 ) nHardCount = 1;
		for( int i = nHardCount; i < _tfMapParent[1].childCount; i++ )
		{
			Transform tfParent = _tfMapParent[1].FindChild(i.ToString() );
			GameObject go = NGUITools.AddChild(tfParent.gameObject, _prefLockCloud );
			go.name = "_LockCloud";

			UICloud cloudInfo = go.GetComponent<UICloud>();
			if( cloudInfo )
			{
				bool isLock = MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage < (i * THEMA_CHECK_COUNT); 
				cloudInfo.SetCloud( eStageType.eHard, (short)i, isLock );
			}
		}
	}

	/// <summary>
	/// Picks the stage to scroll to. On the first map open it uses the clear count, otherwise the
	/// last stage. It then steps one stage ahead when the next area is open, or when this is a
	/// first open or an unlock. It scrolls to the key row instead when the player stops at a theme
	/// boundary that stays closed. Last stage 40 on normal with area 2 closed scrolls to key row 2,
	/// while with area 2 open it scrolls to stage 41.
	/// </summary>
	private void SetScrollBar()
	{
		int[] nArrLastStage  = new int[]{ MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage, MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage };
		int[] nArrClearStage = new int[]{ MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage, MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage };

		int nArr = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? 1 : 0;
		int nLastStage = nArrLastStage[nArr];
		int nClearStage = nArrClearStage[nArr];

		int nStageNum = MonoSingleton<TempStorage>.Instance.IsFirstMapOpen ? nClearStage : nLastStage;
		int nArea = nStageNum / THEMA_CHECK_COUNT;
		// The nStageNum > 0 term keeps stage 0 from counting as a boundary.
		bool isMod = nStageNum > 0 && nStageNum % THEMA_CHECK_COUNT == 0;
		int nOpenAreaNum = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? nArea + 1 : nArea;
		if( nStageNum == 0 )
		{
			nStageNum = 1;
		}
		else if( MonoSingleton<TempStorage>.Instance.FirstOpenType == eFirstOpenType.eRestart )
		{
			isMod = false;
		}
		else if( isMod && MonoSingleton<UserInfo>.Instance.SareaOpen.ContainsKey((short)nOpenAreaNum) )
		{
			if( MonoSingleton<UserInfo>.Instance.SareaOpen[(short)nOpenAreaNum].iOpenType != 0 )
			{
				nStageNum++;
				isMod = false;
			}
		}
		else if( MonoSingleton<TempStorage>.Instance.IsFirstMapOpen || MonoSingleton<GameManager>.Instance.IsUnlockStage )
		{
			nStageNum++;
		}

		if( isMod )
		{
			Transform tfKeyParent = _tfKeyParents[nArr].FindChild( nArea.ToString() );
           
			if( tfKeyParent )
			{
				UpdateScrollBar(tfKeyParent.localPosition.y, nArr);
			}
		}
		else
		{
			Transform tfStageParent = _tfStageParents[nArr].FindChild( nStageNum.ToString() );
			if( tfStageParent )
			{
				UpdateScrollBar(tfStageParent.localPosition.y, nArr);
			}
		}

		// Cleared here so later opens use the last played stage.
		MonoSingleton<TempStorage>.Instance.IsFirstMapOpen = false;
	}

	/// <summary>
	/// Groups friends of type 1 or 2 under the stage each friend last cleared in the current mode,
	/// with one marker object per stage that collects every such friend. Friends with no clears are
	/// skipped.
	/// </summary>
	private void ShowFriendPosition()
	{
		Dictionary<int, MysticTower.SFRIEND>.ValueCollection.Enumerator enu = MonoSingleton<UserInfo>.Instance.FriendAll.Values.GetEnumerator();
		while( enu.MoveNext() )
		{
			MysticTower.SFRIEND sFriendInfo = enu.Current;

			if( sFriendInfo.iFriendType == 1 || sFriendInfo.iFriendType == 2 )
			{
				int nClearStage = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? sFriendInfo.iHardClearStage : sFriendInfo.iClearStage;
				if( nClearStage == 0 )
				{
					continue;
				}

				int nArr = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? 1 : 0;
				Transform tfStageParent = _tfStageParents[nArr].FindChild( nClearStage.ToString() );

				UIWindow_MapFriend scMapFriend = tfStageParent.GetComponentInChildren<UIWindow_MapFriend>();
				if( scMapFriend == null )
				{
					GameObject go = NGUITools.AddChild( tfStageParent.gameObject, _prefMapFriend  );
					// Fifth-stage icons differ, so their markers sit centered while others shift
					// 15 units left.
					go.transform.localPosition = nClearStage % 5 == 0 ? new Vector3( 0F, -84F, 0F ) : new Vector3( -15F, -84F, 0F );
					scMapFriend = go.GetComponent<UIWindow_MapFriend>();
				}

				scMapFriend.AddFriend( sFriendInfo );
			}
		}
	}
	#endregion

	#region InGame Function

	public void OpenKey()
	{
		StartCoroutine( OpenKey_Coroutine() );
	}
	
	/// <summary>
	/// After half a second, opens the key help for the area numbered by how many areas are in the
	/// opened-area table.
	/// </summary>
	private IEnumerator OpenKey_Coroutine()
	{
		yield return new WaitForSeconds( 0.5F );

		short nArea = (short)(MonoSingleton<UserInfo>.Instance.SareaOpen.Count);
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_KEY_HELP, null ).SendMessage( "OpenUI", nArea, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Runs the unlock only while the clear count of the current mode is within map capacity.
	/// </summary>
	public void UnLockStage()
	{
		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal 	&& MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage 		 <= _nMaxStageCount ||
			MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard		&& MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage<= _nMaxStageCount )
		{
			StartCoroutine( UnLockStage_Coroutine() );
		}
	}
	
	/// <summary>
	/// If the last played stage is the last cleared one and not a theme end, it reveals the next
	/// stage and gives it an icon; last 37 reveals 38. At a theme end it shows that theme's key row
	/// and sends UnLock to the lock cloud over that theme; last 40 uses key row 2 and map piece 2.
	/// </summary>
	private IEnumerator UnLockStage_Coroutine()
	{
		int arr  			= MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? 1 : 0;
		int nLastStage  	= MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage : MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage;
		int nClearStage 	= MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage : MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage;

		bool isModeZero 	= nLastStage % THEMA_CHECK_COUNT == 0;
		int nNextStageNum = 0;

		if( nLastStage == nClearStage && !isModeZero )
		{
			nNextStageNum = nLastStage + 1;
			Transform tfNext = _tfStageParents[arr].FindChild( nNextStageNum.ToString() );
			if( tfNext != null )
			{
				int nChildCount = tfNext.childCount;
				for( int i = 1; i <= nChildCount; i++ )
				{
					Transform tfChild = tfNext.FindChild( i.ToString() );
					if( tfChild != null )
					{
						tfChild.gameObject.SetActive( true ) ;
					}
				}

				int nIconArr = nNextStageNum % 5 == 0 ? 1 : 0;
				GameObject go = NGUITools.AddChild(tfNext.gameObject, _prefStageIcon[nIconArr] );
				if( go != null )
				{
					go.name = "icon_" + tfNext.name;
					UILabel labelStageNum = go.GetComponentInChildren<UILabel>();
					if( labelStageNum != null )
					{
						int nThema 		= (nNextStageNum-1) / THEMA_CHECK_COUNT + 1;
						int nSubThema 	= (nNextStageNum-1) % THEMA_CHECK_COUNT + 1;
						labelStageNum.text = string.Format( "{0}-{1}", nThema,  nSubThema );
					}
				}
			}
		}
		else if( isModeZero )
		{
			int nThemaNum = nLastStage / THEMA_CHECK_COUNT;
			Transform tfParent = _tfKeyParents[arr].FindChild( nThemaNum.ToString() );
			if( tfParent != null )
			{
				int nChildCount = tfParent.childCount;
				for( int i = 0; i < nChildCount; i++ )
				{
					Transform tfChild = tfParent.GetChild(i);
					if( tfChild != null )
					{
						tfChild.gameObject.SetActive (true);
					}
				}

				Transform tfMap = _tfMapParent[arr].FindChild( nThemaNum.ToString() );
				if( tfMap != null )
				{
					Transform tfLockCloud = tfMap.FindChild( "_LockCloud" );
					if( tfLockCloud != null )
					{
						tfLockCloud.gameObject.SendMessage( "UnLock", SendMessageOptions.DontRequireReceiver );
					}
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Runs after an area opens. It waits 3 s and reveals the first stage of the new theme one
	/// child every 0.3 s (prevArea 2 gives stage 41). It then scrolls there with animation, waits 1
	/// s, starts the normal key tween and finally moves the marker.
	/// </summary>
	private IEnumerator UnLockStage_NextThema( short prevArea )
	{
		yield return new WaitForSeconds( 3.0F  );

		int arr = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? 1 : 0;
		int nNextStageNum = prevArea * THEMA_CHECK_COUNT + 1;
		Transform tfNext = _tfStageParents[arr].FindChild( nNextStageNum.ToString() );
		if( tfNext != null )
		{
			int nChildCount = tfNext.childCount;
			for( int i = 0; i < nChildCount; i++ )
			{
				Transform tfChild = tfNext.GetChild(i);
				if( tfChild != null )
				{
					tfChild.gameObject.SetActive( true );
					yield return new WaitForSeconds( 0.3F );
				}
			}

			int nIconArr = nNextStageNum % 5 == 0 ? 1 : 0;
			GameObject go = NGUITools.AddChild(tfNext.gameObject, _prefStageIcon[nIconArr] );
			if( go != null )
			{
				go.name = "icon_" + tfNext.name;
				UILabel labelStageNum = go.GetComponentInChildren<UILabel>();
				if( labelStageNum != null )
				{
					int nThema 		= (nNextStageNum-1) / THEMA_CHECK_COUNT + 1;
					int nSubThema 	= (nNextStageNum-1) % THEMA_CHECK_COUNT + 1;
					labelStageNum.text = string.Format( "{0}-{1}", nThema,  nSubThema );
				}
			}

			UpdateScrollBar( tfNext.localPosition.y, arr, true );
		}

		yield return new WaitForSeconds( 1.0F );


		// 키 애니
		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal )
		{
			Transform tfParent = _tfKeyParents[0].FindChild( prevArea.ToString() );
			if( tfParent != null )
			{
				Transform tfChild = tfParent.FindChild( "Open_Key" );
				if( tfChild != null )
				{
					TweenPosition tp = tfChild.GetComponent<TweenPosition>();
					if( tp != null )
					{
						tp.enabled = true;
					}
				}
			}
		}

		SetNowStage();
	}

	/// <summary>
	/// Converts a y position to a scroll value, where 1 is the bottom and 0 is the top. It clamps
	/// below 0 and at or above height minus 720. Otherwise it uses 1 - y/(height-720): height 10410
	/// and y 4845 give 1 - 4845/9690 = 0.5. With isEvent it animates through UIEvent_ScrollMove
	/// instead of setting the value directly.
	/// </summary>
	public void UpdateScrollBar( float posY, int arrNum, bool isEvent = false )
	{
		if( posY < 0 )
		{
			_uiScrollBar[arrNum].value = 1F;
		}
		else if( posY >= (_fBGHeigth - 720F) )
		{
			_uiScrollBar[arrNum].value = 0F;
		}
		else
		{
			float fY = posY / (_fBGHeigth - 720F);

			if( isEvent )
			{
				_uiScrollBar[arrNum].GetComponent<UIEvent_ScrollMove>().Begin( 1F - fY, 0F );
			}
			else
			{
				_uiScrollBar[arrNum].value = 1F - fY;
			}
		}
	}


	/// <summary>
	/// The clicked icon's parent is named by its stage number, so the parent name is the stage to
	/// show.
	/// </summary>
	private void StageButtonClick(GameObject obj)
	{
		int nStageNum = int.Parse( obj.transform.parent.name	);
		UILobby_BattleRoom_MonsterInfo sc = MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_BATTLEROOM_MONSTER_INFO, null ).GetComponent<UILobby_BattleRoom_MonsterInfo>();
		if( sc != null )
		{
			sc.SetInfo( nStageNum );
		}

		if( _scOpenExtendWindow != null )
		{
			_scOpenExtendWindow.ShortenWindow();
		}
		_scOpenExtendWindow = null;
	}

	/// <summary>
	/// Ignored while the mode-switch animation runs, so the panel cannot close midway.
	/// </summary>
	public void CloseButton()
	{
		if( _isMapChange ) 
			return;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY, null );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MAP, false );
	}

	public void BtnClick_SecretRoom()
	{
		UILobby_BattleRoom_Info sc = MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_BATTLEROOM_INFO, this.gameObject ).GetComponent<UILobby_BattleRoom_Info>();
		if( sc != null )
		{
			sc.SetSecretRoomInfo();
		}

		if( _scOpenExtendWindow != null )
		{
			_scOpenExtendWindow.ShortenWindow();
		}
		_scOpenExtendWindow = null;
	}

	/// <summary>
	/// Shrinks the previously extended friend window before storing the new one, so at most one
	/// stays extended.
	/// </summary>
	public void SaveExtendWindow( UIWindow_MapFriend sc )
	{
		if( _scOpenExtendWindow != null )
		{
			_scOpenExtendWindow.ShortenWindow();
		}
		_scOpenExtendWindow = sc;
	}

	public void ShortenWindow()
	{
		if( _scOpenExtendWindow != null )
		{
			_scOpenExtendWindow.ShortenWindow();
		}

		_scOpenExtendWindow = null;
	}

	/// <summary>
	/// The key button's name is its area number. The area equal to the theme count (5 with 100
	/// stages) is the cloud after the last theme, so it opens the update message instead; hard mode
	/// shows no key help.
	/// </summary>
	public void BtnTouch_OpenKeyHelp( GameObject go )
	{
		short nOpenNum = short.Parse( go.name );

		// 다음 줄 잠금구름일 경우 보틀넥 처리
		if( nOpenNum == _nMaxStageCount / THEMA_CHECK_COUNT )
		{
			MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_UPDATE_MESSAGEBOX, null );
			return;
		}

		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard )
			return;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_KEY_HELP, null ).SendMessage( "OpenUI", nOpenNum, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Adds or replaces the area record, closes key help, removes the normal cloud over that area,
	/// then starts the staged reveal of the next theme.
	/// </summary>
	public void ReceiveAreaOpen( MysticTower.SAREAOPEN AreaInfo )
	{
		if( !MonoSingleton<UserInfo>.Instance.SareaOpen.ContainsKey(AreaInfo.iArea) )
		{
			MonoSingleton<UserInfo>.Instance.SareaOpen.Add( AreaInfo.iArea, AreaInfo );
		}
		else
		{
			MonoSingleton<UserInfo>.Instance.SareaOpen[ AreaInfo.iArea ] = AreaInfo;
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_KEY_HELP, true );

		Transform tfMap = _tfMapParent[0].FindChild(AreaInfo.iArea.ToString() );
		Transform tfLockCloud = tfMap.FindChild("_LockCloud");
		// Unlike the other calls here, this SendMessage uses Unity's default option, which
		// requires a receiver.
		tfLockCloud.SendMessage( "UnLock_OpenMap_Wrapper" );

		StartCoroutine( UnLockStage_NextThema(AreaInfo.iArea ) );
	}

	/// <summary>
	/// Normal mode with fewer than 20 clears cannot switch; it only ends the mode tutorial and
	/// shows a notice. Otherwise the difficulty flips first, so nPlayAnimArr is the index of the
	/// mode being entered.
	/// </summary>
	public void BtnTouch_ChangeMap()
	{
		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal &&
			MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage < THEMA_CHECK_COUNT )
		{
			if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen( TUTORIAL_ID.MODE ) )
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage( "End_Mode", SendMessageOptions.DontRequireReceiver );
			}
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, TextTranslation.GetText(T_ID.NOTE_BATTLE_MAP_HEADMODE), null );
			return;
		}

		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal )
		{
			MonoSingleton<TempStorage>.Instance.DifficultyType = eStageType.eHard;
		}
		else if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard )
		{
			MonoSingleton<TempStorage>.Instance.DifficultyType = eStageType.eNormal;
		}

		int nPlayAnimArr = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? 1 : 0;
		_AnimCloudChangeMap[nPlayAnimArr].gameObject.SetActive( true );
		StartCoroutine( ChangeMap( nPlayAnimArr ) );


	}

	/// <summary>
	/// Holds _isMapChange for the whole switch. The map contents change only after the cover-in
	/// animation ends and before the cover-out plays, so the swap stays hidden.
	/// </summary>
	private IEnumerator ChangeMap( int mode )
	{
		_isMapChange = true;

		_AnimCloudChangeMap[mode].Play( "Map_ChangeIn" );
		while( _AnimCloudChangeMap[mode].IsPlaying("Map_ChangeIn") ) yield return null;


		// Mode 0 shows the normal map object, and any other value shows the hard one.
		bool isActive = mode == 0;
		_goMode[0].SetActive( isActive);
		_goMode[1].SetActive( !isActive );

		if( ( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard 	&& !_isSetFriendPos[1] ) ||
			( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal 	&& !_isSetFriendPos[0] ) )
		{
			_isSetFriendPos[mode] = true;
			ShowFriendPosition();
		}

		
		// Hard clouds are cleared before the scroll and marker are placed for the new mode.
		CheckDeleteHardCloud();
		SetScrollBar();
		SetNowStage();
		yield return new WaitForSeconds( 1.0F );



		// Next Aniamtion
		_uiSpriteMode.spriteName = MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? "light_2" : "light_1";
		_AnimCloudChangeMap[mode].Play( "Map_ChangeOut" );
		while( _AnimCloudChangeMap[mode].IsPlaying("Map_ChangeOut") ) yield return null;
		_AnimCloudChangeMap[mode].gameObject.SetActive( false );

		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen( TUTORIAL_ID.MODE ) )
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage( "End_Mode", SendMessageOptions.DontRequireReceiver );
		}
		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen( TUTORIAL_ID.OPEN_MAP ) )
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage( "Step_3_OpenMap", SendMessageOptions.DontRequireReceiver );
		}

		_isMapChange = false;
	}

	/// <summary>
	/// Uses the normal clear count to remove hard clouds and start key tweens for areas 1 to
	/// clears/20 - 1; 60 normal clears handle areas 1 and 2. In hard mode, when the hard clears
	/// trail the normal ones by at least 20, the next hard stage is revealed unless its icon
	/// already exists.
	/// </summary>
	private void CheckDeleteHardCloud()
	{
		int nHardClearStage  = MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage;
		int nEndCount = nHardClearStage / THEMA_CHECK_COUNT;
		for( int i = 1; i < nEndCount; i++ )
		{
			Transform tfMap = _tfMapParent[1].FindChild( i.ToString() );
			Transform tfCloud = tfMap.FindChild( "_LockCloud" );
			if( tfCloud )
			{
				// DestroyImmediate removes the cloud at once, so a later FindChild in the same
				// frame no longer finds it.
				DestroyImmediate( tfCloud.gameObject );
			}

			Transform tfKeyParent = _tfKeyParents[1].FindChild( i.ToString() );
			if( tfKeyParent != null )
			{
				Transform tfKey = tfKeyParent.FindChild("Open_Key");
				if( tfKey != null )
				{
					TweenPosition tp = tfKey.GetComponent<TweenPosition>();
					if( tp != null )
					{
						tp.enabled = true;
					}
				}
			}
		}

		// 못깬 스테이지
		if( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard && 
			(MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage + THEMA_CHECK_COUNT) <= nHardClearStage )
		{
			int nStageNum = MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage + 1;

			Transform tfParent = _tfStageParents[1].FindChild( nStageNum.ToString() );
			if( tfParent != null )
			{
				Transform tfCheck = tfParent.FindChild( "icon_" + tfParent.name );
				if( tfCheck ) return;

				int nCount 	= tfParent.childCount;
				for( int i = 0; i < nCount; i++ )
				{
					Transform tf = tfParent.GetChild( i );
					if( tf != null )
					{
						tf.gameObject.SetActive( true );
					}
				}

				int nIconArr = nStageNum % 5 == 0 ? 1 : 0;
				GameObject go = NGUITools.AddChild( tfParent.gameObject, _prefStageIcon[nIconArr] );
				if( go != null )
				{
					go.name = "icon_" + tfParent.name ;
					UILabel labelStageNum = go.GetComponentInChildren<UILabel>();
					if( labelStageNum != null )
					{
						int nThema 		= (nStageNum-1) / THEMA_CHECK_COUNT + 1;
						int nSubThema 	= (nStageNum-1) % THEMA_CHECK_COUNT + 1;
						labelStageNum.text = string.Format( "{0}-{1}", nThema,  nSubThema );

					}
				}
			}
		}
	}

	/// <summary>
	/// Uses UTC except on the DEV server, where local time is used. An event matches on its weekday
	/// or on day value 7 for every day, within hours [start, end). The first match shows the
	/// banner; nothing here hides it again.
	/// </summary>
	public void CheckHappyTime()
	{
		System.DateTime dateTime = System.DateTime.UtcNow;
		if( GameSetting.SelectServerIndex == (int)eLoginBtn.DEV )
		{
			dateTime = System.DateTime.Now;
		}
		
		for( int i = 0; i < MonoSingleton<UserInfo>.Instance.BuffEventList.Count; i++ )
		{
			MysticTower.SEVENT_BUFF sEvevntContents = MonoSingleton<UserInfo>.Instance.BuffEventList[i];
			if( sEvevntContents.iDayOfWeek == (byte)dateTime.DayOfWeek || sEvevntContents.iDayOfWeek == 7 )
			{
				if( dateTime.Hour >= sEvevntContents.iStartHour && dateTime.Hour < sEvevntContents.iEndHour )
				{
					_goHappyTime.SetActive( true );
					return;
				}
			}
		}
	}

	/// <summary>
	/// Opens the event info panel.
	/// </summary>
	public void Click_HappyTime()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_HAPPYTIME, null );
	}
	#endregion
}
