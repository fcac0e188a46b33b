/*
 * Sets up and tears down the battle scene and exposes its scene objects to other code through a
 * static instance. Awake registers the scene with SceneManager, PreLoad loads any extra textures
 * and initializes BattleManager, BeginScene sets the camera, frame rate, time scales, music and
 * analytics, and EndScene undoes those settings and frees battle resources. The stage type in
 * TempStorage picks the branch in each phase. EndScene also writes DifficultyType back into
 * StageType after a PvP or friend battle, so later code sees a normal stage type again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleScene : SceneBase
{
	[SerializeField] private Transform _tfBattleField = null;
	[SerializeField] private Transform _tfUnitParent = null;
	[SerializeField] private Transform _tfUnitHide = null;
	[SerializeField] private GameObject _goBattleRoom = null;
	[SerializeField] private GameObject _goLightMorning = null;
	[SerializeField] private GameObject _goLightNight = null;
	[SerializeField] private GameObject _goLandscapes = null;
	[SerializeField] private Texture2D _txBlack = null;
	[SerializeField] private float _fTimeScale = 1.0f;
	[SerializeField] private float _fTimeScaleDouble = 1.7f;
	[SerializeField] private float _fRoomSize = 20.0f;

	// public
	private static BattleScene _instance = null;
	public static BattleScene Instance { get { return _instance; } }
	public float RoomSize { get { return _fRoomSize; } }
	public Transform BattleField { get { return _tfBattleField; } }
	public Transform UnitParent { get { return _tfUnitParent; } }
	public Transform UnitHide { get { return _tfUnitHide; } }
	public GameObject BattleRoom { get { return _goBattleRoom; } }
	public GameObject BattleLightMorning { get { return _goLightMorning; } }
	public GameObject BattleLightNight { get { return _goLightNight; } }

	void Awake()
	{
		_instance = this;
		persType = PersistenceType.Instance;
		// The scene object starts inactive. Failing to register with SceneManager is only logged,
		// and the object stays inactive.
		gameObject.SetActive( false );

		if( !MonoSingleton<SceneManager>.Instance.AddScene( "BattleScene", this ) )
		{
			LogManager.LogError( "BattleScene Add Error" );
		}
	}

	public override IEnumerator PreLoad()
	{
		// текст загрузки данных
		MonoSingleton<UIManager>.Instance.SetLoadingText( TextTranslation.GetText( T_ID.MSG_LOADING_DATA ) );

		// pvp
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP ||
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		{
			// PvP and friend battles need these five textures loaded before the battle starts.
			// EndScene later removes only img_win and img_lose by name.
			List<STexturePathInfo> texList = new List<STexturePathInfo>();
			texList.Add( new STexturePathInfo( "texture/", "img_win" ) );
			texList.Add( new STexturePathInfo( "texture/", "img_lose" ) );
			texList.Add( new STexturePathInfo( "texture/", "gauge_vs" ) );
			texList.Add( new STexturePathInfo( "texture/", "gaugebar_vs" ) );
			texList.Add( new STexturePathInfo( "texture/", "frame_win" ) );
			
			// Each load is waited on through StartCoroutine, so BattleManager.Initialize only
			// starts once the textures have finished loading.
			yield return StartCoroutine( MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_TextureList( texList ) );
		}

		// battle manager 초기화
		yield return StartCoroutine( MonoSingleton<BattleManager>.Instance.Initialize() );

		// 내 레벨이랑 동일하면...
		if( MonoSingleton<TempStorage>.Instance.UserLevel == MonoSingleton<UserInfo>.Instance.CharInfo.iLevel )
		{
			MonoSingleton<TempStorage>.Instance.UserLevel = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel;
		}
	}

	public override void BeginScene()
	{
		base.BeginScene();

		// The field of view grows in step with the UI manual height, with 35 degrees at a height
		// of 720. For example, a height of 1440 gives 70.
		Camera.main.fieldOfView = ( MonoSingleton<UIManager>.Instance.nManualHeight * 35 ) / 720;

		// 대기모드
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// fps
		if( PlayerPrefs.HasKey( "QS_Speed" ) )
		{
			// QS_Speed 0 gives 20 fps and 1 gives 30 fps. Any other stored value, or a missing
			// key, gives 60 fps.
			int nValue = PlayerPrefs.GetInt( "QS_Speed" );

			if( nValue == 0 ) Application.targetFrameRate = 20;
			else if( nValue == 1 ) Application.targetFrameRate = 30;
			else Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 60;
		}

		// time scale
		MonoSingleton<GameManager>.Instance.TimeScale = _fTimeScale;
		// Only the configured values are handed to GameManager here. Time.timeScale itself is
		// reset to 1 in EndScene.
		MonoSingleton<GameManager>.Instance.TimeScaleDouble = _fTimeScaleDouble;

		// Analytics
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
		{
			// PvP and friend battles share the PvP music. Secret and infinite tower stages share
			// the secret music. Every other stage type counts as an adventure. Each branch logs a
			// screen name and one STAGE event labelled "UserID(iUserIndex)".
			MonoSingleton<AudioManager>.Instance.Play( "BGM_Battle_pvp", true );

			MonoSingleton<GameManager>.Instance.GA_LogScreen( "PVP" );
			MonoSingleton<GameManager>.Instance.GA_LogEvent( "STAGE", "PVP", string.Format( "{0}({1})", 
			                                                 MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex ), 1 );
		}
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		{
			MonoSingleton<AudioManager>.Instance.Play( "BGM_Battle_pvp", true );
			
			MonoSingleton<GameManager>.Instance.GA_LogScreen( "FRIEND_BATTLE" );
			MonoSingleton<GameManager>.Instance.GA_LogEvent( "STAGE", "FRIEND_BATTLE", string.Format( "{0}({1})",
			                                                 MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex ), 1 );
		}
		else
		{
			if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret )
			{
				MonoSingleton<AudioManager>.Instance.Play( "BGM_Battle_Secret", true );

				MonoSingleton<GameManager>.Instance.GA_LogScreen( "SECRET_ROOM" );
				MonoSingleton<GameManager>.Instance.GA_LogEvent( "STAGE", "SECRET_ROOM", string.Format( "{0}({1})", 
				                                                 MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex ), 1 );
			}
			else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower )
			{
				MonoSingleton<AudioManager>.Instance.Play( "BGM_Battle_Secret", true );

				MonoSingleton<GameManager>.Instance.GA_LogScreen( "INFINITE_TOWER" );
				MonoSingleton<GameManager>.Instance.GA_LogEvent( "STAGE", "INFINITE_TOWER", string.Format( "{0}({1})", 
				                                                 MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex ), 1 );
			}
			else
			{
				MonoSingleton<AudioManager>.Instance.Play( "BGM_Battle", true );

				MonoSingleton<GameManager>.Instance.GA_LogScreen( "ADVENTURE" );
				MonoSingleton<GameManager>.Instance.GA_LogEvent( "STAGE", "ADVENTURE", string.Format( "{0}({1})", 
			                                                 MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex ), 1 );
			}
		}
	}

	public override void EndScene()
	{
		// Undoes the battle-only settings: normal game speed, a 60 fps cap, and the sleep timeout
		// chosen by GameSetting.GS_SLEEP instead of the never-sleep setting from BeginScene.
		Time.timeScale = 1.0f;
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = ( GameSetting.GS_SLEEP ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep );
		
		_goLightNight.SetActive( false );

		MonoSingleton<BattleManager>.Instance.Destory();
		MonoSingleton<DirectScene>.Instance.Destory();

		// Each battle panel is closed through UIManager with the flag set to true, including the
		// PvP main panel below when that stage type applies.
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_BOSS_EFFECT, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_START_EFFECT, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_END_EFFECT, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_NEXT_PHASE_EFFECT, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_SKILLNAME, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_MAIN, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_NAME, true );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

		// pvp...
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP || 
			MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		{
			// These steps run only for PvP or friend battles, the same stage types that made
			// PreLoad load the extra textures.
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_PVP_MAIN, true );
			
			List<string> texList = new List<string>();
			texList.Add( "img_win" );
			texList.Add( "img_lose" );
			
			MonoSingleton<ResourceManager>.Instance.RemoveAssetBundle_Textures( texList );

			// pvp 잔여물...
			MonoSingleton<TempStorage>.Instance.StageType = MonoSingleton<TempStorage>.Instance.DifficultyType;
		}

		UITooltip.ShowText( null );

		base.EndScene();

		// Runs last, after the managers, panels and textures above have been released.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// A null texture falls back to the black texture, so the landscape is never left showing an
	/// old image.
	/// </summary>
	public void SetLandscapes( Texture2D texLandscape )
	{
		if( texLandscape == null )
		{
			_goLandscapes.renderer.material.mainTexture = _txBlack;
		}
		else
		{
			_goLandscapes.renderer.material.mainTexture = texLandscape;
		}
	}
}
