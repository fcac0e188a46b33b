/*
 * Owns the scene's ProudNet client and turns server-to-client RMIs into updates of shared
 * singletons (UserInfo, TempStorage, BattleManager, MissionManager, GameManager) and of UI panels.
 * Start binds the client callbacks and every stub delegate, then attaches proxy and stub. Update
 * pumps the client each frame, so all handlers run on Unity's main thread. ConnectToServer retries
 * connections as a coroutine: IssueConnect sets Connecting, and the join or leave callbacks set
 * Connected or Failed. Most handlers treat result 1 as success and show translated error text
 * otherwise. List replies arrive as repeated _Add calls closed by one _End call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nettention.Proud;
using ICSharpCode.SharpZipLib.GZip;
using MysticTower;
using PROTOCOL;

namespace PROTOCOL
{
/// <summary>
/// A MonoSingleton, so other code reaches it through MonoSingleton&lt;NetBase&gt;.Instance;
/// OnNotifyFirstLogon uses that same path to set bQuit on this object.
/// </summary>
public class NetBase : MonoSingleton<NetBase>
{
	//서버와의 연결 상태를 저장
	[HideInInspector]
	public NetState		_netState;

	/// <summary>
	/// Client-to-server proxy. It can send only after Start attaches it to _netClient. Being
	/// internal, it is reachable from any code in the same assembly.
	/// </summary>
	internal	EntryC2S.Proxy	_C2SProxy = new EntryC2S.Proxy();

	/// <summary>
	/// Delay in seconds before a reconnect or re-login retry. Callers multiply it by Time.timeScale
	/// because WaitForSeconds counts scaled time, so the real wait stays near eight seconds: at
	/// timeScale 2 it waits 16 scaled seconds, and at 0.5 it waits 4.
	/// </summary>
	private readonly float RECONNECT_TIME = 8f;

	/// <summary>
	/// The one ProudNet client; its callbacks and the stub handlers fire only from FrameMove in
	/// Update.
	/// </summary>
	private NetClient		_netClient = new NetClient();
	/// <summary>
	/// Receives server RMIs. Every delegate on it is set in one of the three AddReceiveDelegate
	/// methods before Start calls AttachStub.
	/// </summary>
	private EntryS2C.Stub	_S2CStub = new EntryS2C.Stub();

	/// <summary>
	/// Server address, port and protocol version. Start fills them from GameSetting at
	/// SelectServerIndex, and IssueConnect refills them only when the IP is empty or the port is 0,
	/// so changing SelectServerIndex later does not by itself change the target.
	/// </summary>
	private NetConnectionParam _connectParam = new NetConnectionParam();

	/// <summary>
	/// Failed attempts in the current ConnectToServer chain. Reaching 3 resets it and shows the
	/// failure UI. OnLeaveServer zeroes it, so each disconnect starts with three fresh tries.
	/// </summary>
	private int _nReConnectCount = 0;

	/// <summary>
	/// While true, OnLeaveServer starts no reconnect, and a successful reconnect-mode
	/// ConnectToServer skips the re-login step. OnNotifyFirstLogon sets it for login result 4.
	/// </summary>
	public bool bQuit = false;

	/// <summary>
	/// True while a duel ranking is arriving. The first OnDuelRankList_Add of a batch clears
	/// DuelRankInfo and sets this; OnDuelRankList_End clears it so the next batch starts clean.
	/// </summary>
	private bool _isRecvRankList = false;
	/// <summary>
	/// Failed NextLogon replies in a row. OnNotifyNextLogon retries until it reaches 3, and
	/// OnLeaveServer resets it.
	/// </summary>
	private int _nReLoginCount = 0;

	/// <summary>
	/// Starts true, so the first OnNotifyPostBoxList_Add of a list clears MailList. It stays false
	/// from that first Add until OnNotifyPostBoxList_End.
	/// </summary>
	private bool _isPostRecvEnd = true;

	#region 기본 함수들
	/// <summary>
	/// Runs once before the first Update. All stub delegates are bound before AttachStub, and no
	/// RMI can be delivered before Update first calls FrameMove.
	/// </summary>
	void Start ()
	{
		//Proud에 콜백함수를 java의 Interface 패러다임을 이용해 등록해준다.
		_netClient.JoinServerCompleteHandler = OnJoinServerComplete;
		_netClient.LeaveServerHandler = OnLeaveServer;
		// OnError, OnWarning and OnInformation have empty bodies, so those reports go nowhere; of
		// the client callbacks, only OnException logs.
		_netClient.ErrorHandler = OnError;
		_netClient.WarningHandler = OnWarning;
		_netClient.InformationHandler = OnInformation;
		_netClient.ExceptionHandler = OnException;
		// Non-RMI user messages reach OnMessageHandler, which does nothing with them.
		_netClient.ReceivedUserMessageHandler = OnMessageHandler;

		// The three groups only assign delegates to distinct stub members, so their relative order
		// has no effect.
		AddReceiveDelegate_Login();
		AddReceiveDelegate_Game();
		AddReceiveDelegate_Battle();
		
		//Proud에 RMI용 Proxy와 Stub를 붙여줌으로서 RMI함수의 호출과 호출받기가 잘 동작하도록 해준다.
		_netClient.AttachProxy(_C2SProxy);
		// The stub routes each incoming RMI to the delegate bound under the same name in the
		// AddReceiveDelegate methods.
		_netClient.AttachStub(_S2CStub);

		// The three GameSetting arrays are indexed in parallel by SelectServerIndex; an index past
		// the end of any of them throws.
		_connectParam.serverIP = GameSetting.ServerIPs[GameSetting.SelectServerIndex];
		_connectParam.serverPort = GameSetting.ServerPort[GameSetting.SelectServerIndex];
		_connectParam.protocolVersion = GameSetting.ServerGuid[GameSetting.SelectServerIndex];

		//서버와의 연결 상태를 저장
		_netState = NetState.Standby;
	}

	void Update ()
	{
		// FrameMove delivers the client's queued events and received RMIs. Every callback and stub
		// handler in this class runs inside this call, on the main thread; without it none of them
		// would fire.
		_netClient.FrameMove();
	}

	/// <summary>
	/// Disconnects first and disposes the client afterwards.
	/// </summary>
	void OnDestory ()
	{
		//프로그램 종료시 연결을 끊어줌
		_netClient.Disconnect();
		_netClient.Dispose();
	}
	#endregion

	#region 네트워크 연결 처리 함수들
	/// <summary>
	/// Coroutine for one chain of connection attempts. With bLogin true it is the login path, where
	/// success does nothing more here. With bLogin false it is the reconnect path used after a
	/// disconnect, where success also re-logs in or closes the wait panel. A failure starts a fresh
	/// coroutine rather than looping, and the shared counter limits the chain to three tries.
	/// </summary>
	public IEnumerator ConnectToServer(bool bLogin = true)
	{
		// Sets _netState to Connecting and starts the connect. The outcome arrives through
		// OnJoinServerComplete during a later FrameMove.
		IssueConnect();

		// Yields one frame at a time until OnJoinServerComplete or OnLeaveServer moves the state
		// off Connecting. There is no timeout; the loop ends only when the client reports.
		while ( _netState == NetState.Connecting )
		{
			yield return null;
		}

		// Any state other than Failed, normally Connected, falls to the else-if branch below.
		if ( _netState == NetState.Failed )
		{
			_nReConnectCount++;
			// Example: the first and second failures schedule retries; the third makes the count
			// 3, resets it and shows the failure UI instead of retrying.
			if ( _nReConnectCount >= 3 )
			{
				_nReConnectCount = 0;

				// On the login path ReConnectServer is the message box callback. Off it, the
				// loading wait shows the failure text and the RECONNECT panel opens.
				if ( bLogin )
				{
					MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK), ReConnectServer);
				}
				else
				{
					MonoSingleton<UIManager>.Instance.OpenLoadingWait( TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK));
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.RECONNECT );
				}
			}
			else
			{
				// Waits about eight real seconds, then starts a new coroutine and lets this one
				// end; the new one carries on with the same counter.
				yield return new WaitForSeconds(RECONNECT_TIME * Time.timeScale);

				StartCoroutine( ConnectToServer(bLogin) );
			}
		}
		else if ( bLogin == false && bQuit == false )
		{
			// Reconnect path, connected, and not quitting: the counter is cleared for the next
			// disconnect.
			_nReConnectCount = 0;

			// With GameSetting.ReLogin set, RequestNextLogin is sent and the wait panel stays
			// open; OnNotifyNextLogon closes it on success. Otherwise the panel is closed here.
			if ( GameSetting.ReLogin )
			{
				NetBase_Request.Send(R_ID.RequestNextLogin);
			}
			else
			{
				MonoSingleton<UIManager>.Instance.CloseLoadingWiat();
			}
		}
	}

	/// <summary>
	/// Message box callback on the login path; restarts the whole three-try chain with bLogin true.
	/// </summary>
	public void ReConnectServer(GameObject obj)
	{
		StartCoroutine( ConnectToServer() );
	}

	/// <summary>
	/// Hides the RECONNECT panel and shows a loading wait, then restarts the chain in reconnect
	/// mode with bLogin false.
	/// </summary>
	public void ReconnectToServer(GameObject obj)
	{
		MonoSingleton<UIManager>.Instance.OpenLoadingWait( string.Empty );
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.RECONNECT, false);
		StartCoroutine( ConnectToServer(false) );			
	}

	/// <summary>
	/// Forwards to GameManager.EndApplication; the GameObject parameter gives it the same shape as
	/// the other UI callbacks here.
	/// </summary>
	public void EndApplication(GameObject obj)
	{
		MonoSingleton<GameManager>.Instance.EndApplication();
	}

	/// <summary>
	/// Falls back to GameSetting when the stored IP is empty or the port is 0. It sets Connecting
	/// before calling Connect, so ConnectToServer's wait loop sees the new state even if the client
	/// reports within the same frame.
	/// </summary>
	void IssueConnect()
	{
		if(string.IsNullOrEmpty(_connectParam.serverIP) || _connectParam.serverPort == 0 )
		{
			_connectParam.serverIP = GameSetting.ServerIPs[GameSetting.SelectServerIndex];
			_connectParam.serverPort = GameSetting.ServerPort[GameSetting.SelectServerIndex];
			_connectParam.protocolVersion = GameSetting.ServerGuid[GameSetting.SelectServerIndex];
		}
		_netState = NetState.Connecting;
		_netClient.Connect(_connectParam);
	}
	#endregion

	#region 콜백 함수들
	/// <summary>
	/// Called from FrameMove after Connect. It ends ConnectToServer's wait loop by setting
	/// Connected for ErrorType.Ok and Failed for every other error.
	/// </summary>
	void OnJoinServerComplete(ErrorInfo info, ByteArray replyFromServer)
	{
		//성공시 연결이 성공되었음을 저장
		if ( info.errorType == ErrorType.Ok )
		{
			_netState = NetState.Connected;
		}
		else
		{
			_netState = NetState.Failed;
		}
	}

	/// <summary>
	/// Runs when an established connection drops. It marks the state Failed and resets both retry
	/// counters, so the reconnect gets three fresh tries. Unless bQuit is set, it flags
	/// GameManager.IsReconnecting, shows the loading wait and starts ConnectToServer(false).
	/// IsReconnecting is cleared again in OnNotifyNextLogon on success.
	/// </summary>
	void OnLeaveServer(ErrorInfo info)
	{
		//연결이 끊겼음을 저장
		_netState = NetState.Failed;

		_nReConnectCount = 0;
		_nReLoginCount = 0;

		if (bQuit == false )
		{	
			MonoSingleton<GameManager>.Instance.IsReconnecting = true;
			MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOADING_WAIT);
			StartCoroutine( ConnectToServer(false) );
		}
	}

	void OnError(ErrorInfo errorInfo)
	{
	}

	void OnWarning(ErrorInfo errorInfo )
	{
	}

	void OnInformation(ErrorInfo errorInfo)
	{
	}

	/// <summary>
	/// Logs the exception's message and stack trace; the remote host id is ignored.
	/// </summary>
	void OnException(HostID remoteID, Exception e)
	{
		LogManager.LogError("[CallBackServerException] {0}\n{1}", e.Message, e.StackTrace);
	}

	void OnMessageHandler(HostID sender, RmiContext context, ByteArray message)
	{
	}
	#endregion

	#region 배틀
	/// <summary>
	/// Binds battle, secret stage, buff shop, friend summon, duel, tower and friend battle replies.
	/// The Start handlers fill BattleManager.roomInfo or RivalInfo and move into battle. The End
	/// handlers settle rewards and open a result panel.
	/// </summary>
	void AddReceiveDelegate_Battle()
	{
		_S2CStub.NotifyBattleStageStart			= OnNotifyBattleStageStart;
		_S2CStub.NotifyBattleStageEnd			= OnNotifyBattleStageEnd;
		_S2CStub.NotifyBattlePhaseStart			= OnNotifyBattlePhaseStart;
		_S2CStub.NotifyBattlePhaseEnd			= OnNotifyBattlePhaseEnd;

		_S2CStub.NotifySecretStageStart			= OnNotifySecretStageStart;
		_S2CStub.NotifySecretStageEnd			= OnNotifySecretStageEnd;
		_S2CStub.NotifyBuyNomalBuff				= OnNotifyBuyNomalBuff;
		_S2CStub.NotifyBuyRandomBuff			= OnNotifyBuyRandomBuff;
		_S2CStub.NotifyFriendSummon				= OnNotifyFriendSummon;

		_S2CStub.DuelRankList_Add				= OnDuelRankList_Add;
		_S2CStub.DuelRankList_End				= OnDuelRankList_End;
		_S2CStub.NotifyDuelStageStart			= OnNotifyDuelStageStart;
		_S2CStub.NotifyDuelStageEnd				= OnNotifyDuelStageEnd;
		_S2CStub.NotifyDuelRewardGet			= OnNotifyDuelRewardGet;

		_S2CStub.NotifyTowerStageStart			= OnNotifyTowerStageStart;
		_S2CStub.NotifyTowerStageEnd			= OnNotifyTowerStageEnd;

		_S2CStub.NotifyFriendBattleStart		= OnNotifyFriendBattleStart;
		_S2CStub.NotifyFriendBattleEnd			= OnNotifyFriendBattleEnd;	
	}

	/// <summary>
	/// Reply to starting a normal or hard stage. On success it marks the battle started, calls
	/// UsePotion, replaces roomInfo.BatchInfo with the server's list, records the helping friend
	/// and phase count, and loads BattleScene. On failure it resets the room panel's start flag,
	/// re-requests potion info and shows the error. LOADING_WAIT closes on both paths.
	/// </summary>
	bool OnNotifyBattleStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo, bool MercHelp, int FriendIndex)
	{
		if ( result == 1 )
		{
			// IsBattleStart gates the error box in OnNotifyBattlePhaseStart, and the stage end
			// handlers clear it.
			MonoSingleton<TempStorage>.Instance.IsBattleStart = true;
			// Kept so OnNotifyBattleStageEnd can reset the help flags after a clear that used the
			// helper.
			MonoSingleton<TempStorage>.Instance.IsHelpMerc = MercHelp;

			MonoSingleton<GameManager>.Instance.UsePotion();

			// Cleared first so no batch id from an earlier battle remains; the server's ids are
			// then copied in order.
			MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Clear();

			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_BATTLEROOM_FRIEND, true );

			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_INFO, true );

			for ( int i = 0; i < BatchInfo.Count; i++ )
			{
				MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Add(BatchInfo[i]);
			}

			SFRIEND friendInfo;
			// FriendAll is keyed by user index, as filled in OnFriendList_Add. When FriendIndex is
			// not found, selectFriend keeps whatever it held before.
			if ( MonoSingleton<UserInfo>.Instance.FriendAll.TryGetValue(FriendIndex, out friendInfo) == true )
			{
				MonoSingleton<UnitManager>.Instance.selectFriend = friendInfo;
			}

			MonoSingleton<BattleManager>.Instance.roomInfo.TotalPhase = TotalPhase;

			// The scene change is requested before the tutorial step is sent. With
			// RequireReceiver, Unity logs an error if no component on TutorialManager has
			// Step_8_1_Adventure.
			MonoSingleton<SceneManager>.Instance.ChangeScene("BattleScene");

			if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE) )
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("Step_8_1_Adventure", SendMessageOptions.RequireReceiver);
			}
		}
		else
		{
			// GetComponent returns null when the panel lacks the component, and IsSendStart is
			// reset only when it is found.
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.IsSendStart = false;
			}

			// Every failed stage start re-requests potion info; the secret, tower and duel start
			// handlers do the same.
			NetBase_Request.Send(R_ID.RequestPotionInfo);

			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_NO_BATTLE_STATE, T_ID.ERR_CAN_NOT_PLAY_STAGE,
															T_ID.ERR_NO_HAVE_POTION, T_ID.ERR_FRIEND_INFO, T_ID.ERR_FRIEND_HELP_TIME_WARNING);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );		
		}

		// Closed on both branches, after the scene change was requested on success.
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}
	
	/// <summary>
	/// Settles a normal or hard stage. On every result it closes the wait panel, zeroes
	/// SecretStageNum and re-requests potion info. On success a surrender returns to MainScene and
	/// a loss opens the failure result. A clear credits the gold gathered in phases, updates
	/// missions and stage progress, applies the single reward, and opens the success result.
	/// </summary>
	bool OnNotifyBattleStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, SITEM Item, SMERCENARY Mercenary, int SecretStage)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		// Zeroed before the branch; only a clear sets it again from SecretStage, so every other
		// outcome leaves 0.
		MonoSingleton<TempStorage>.Instance.SecretStageNum = 0;

		NetBase_Request.Send(R_ID.RequestPotionInfo);

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = false;

			if ( MonoSingleton<BattleManager>.Instance.IsSurrender == true )
			{			
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

				MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
			}
			else
			{			
				if ( Clear == true )
				{
					// GetGoldPoint is the sum OnNotifyBattlePhaseEnd built with += per phase, and
					// it reaches the wallet only on a clear. Example: phases paying 30, 40 and 50
					// add 120 gold here.
					MonoSingleton<UserInfo>.Instance.CashInfo.iGold += MonoSingleton<BattleManager>.Instance.GetGoldPoint;

					MonoSingleton<TempStorage>.Instance.SecretStageNum = SecretStage;

					// Both flags must hold: IsHelpMerc from the stage start and IsUseHelpMerc set
					// during battle. Only then are the help flags cleared and SelectHelpFriend set
					// to -1.
					if ( MonoSingleton<TempStorage>.Instance.IsHelpMerc == true
						&& MonoSingleton<TempStorage>.Instance.IsUseHelpMerc == true )
					{
						MonoSingleton<TempStorage>.Instance.IsHelpMerc = false;
						MonoSingleton<UserInfo>.Instance.IsMercHelp	= false;

						MonoSingleton<TempStorage>.Instance.SelectHelpFriend = -1;
					}

					// Counts every monster in the stage by looking up each batch id in
					// tb_mob_leveled; ids with no batch info add nothing.
					int killMonsterCount = 0;
					for ( int i = 0; i < MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Count; i++ )
					{
						BatchInfo batchInfo = tb_mob_leveled.GetMonsterBatchInfo(MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo[i]);
						if ( batchInfo != null )
						{
							killMonsterCount += batchInfo.listMonster.Count;
						}
					}

					// When NormalStageNum is a multiple of 5, one kill goes to the B counters and
					// the rest to the N counters; otherwise all go to N. Example: 12 kills on
					// stage 10 give B +1 and N +11; on stage 11 they give N +12.
					if ( MonoSingleton<TempStorage>.Instance.NormalStageNum % 5 == 0 )
					{
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MONSTER_B, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MONSTER_N, killMonsterCount - 1);

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MONSTER_B, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MONSTER_N, killMonsterCount - 1);
					}
					else
					{
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MONSTER_N, killMonsterCount);

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MONSTER_N, killMonsterCount);
					}

					// Progress moves only forward. When the cleared stage is behind iLastStage, it
					// is raised to iLastStage, IsUnlockStage is set and the stage mission takes
					// the new value. Replaying an older stage changes none of these.
					if ( MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal )
					{
						if ( MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage < MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage )
						{
							MonoSingleton<GameManager>.Instance.IsUnlockStage = true;
							MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage = MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage;

							// The achievement check runs only when iClearStage has just become
							// exactly 5.
							if ( MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage == 5 )
							{
								MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_THE_FIRST_STEP);
							}

							MonoSingleton<MissionManager>.Instance.SetMission(eMissionType.MISSION_TYPE_STAGE_N, (int)MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage);
						}
					}
					else
					{
						// Same forward-only rule for the hard counters, with no achievement check.
						if ( MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage < MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage )
						{
							MonoSingleton<GameManager>.Instance.IsUnlockStage = true;
							MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage = MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage;

							MonoSingleton<MissionManager>.Instance.SetMission(eMissionType.MISSION_TYPE_STAGE_H, (int)MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage);
						}					
					}

					// Counted once for every clear, whatever the difficulty.
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_STAGE, 1);

					// RewardType and RewardInfo are kept for the result panel. RewardInfo holds
					// the mercenary index, the item index or the gold amount, depending on the
					// type.
					MonoSingleton<BattleManager>.Instance.RewardType = RewardType;
					// 1 : merc
					if ( RewardType == 1)
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Mercenary.iMercIndex;
						// The mercenary is stored under its inventory slot iPosx and listed as
						// new.
						MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary.iPosx, Mercenary);
						MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(Mercenary.iPosx);
						
						// Each Book_MercGain element covers 64 mercenary indexes: iMercIndex / 64
						// picks the element and iMercIndex % 64 the bit. Example: index 130 gives
						// element 2, bit 2. An unset bit means a first-time gain, so the index is
						// listed as new in the book and the bit is set.
						int arrayIndex = 0;
						int bitIndex = 0;
						arrayIndex = Mercenary.iMercIndex/64; 
						bitIndex = Mercenary.iMercIndex%64;

						if ( Utility.CheckBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex] ) == false )
						{
							MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(Mercenary.iMercIndex);
							Utility.SetBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex], true );
						}

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MERC_GET, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_GET, 1);
					}
					// 2 : item
					else if ( RewardType == 2 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Item.iItemIndex;

						// The item is added only when no inventory entry uses its slot iPosx.
						// Otherwise the existing entry stays, and only the reward display and
						// missions are updated.
						if ( MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(Item.iPosx) == false )
						{
							MonoSingleton<UserInfo>.Instance.InventoryItems.Add(Item.iPosx, Item);
							MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(Item.iPosx);
						}		

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_ITEM_GET, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_ITEM_GET, 1);
					}
					// 0 : gold
					else
					{
						// Any RewardType other than 1 or 2 counts as gold. ExGold is shown, added
						// to iGold on top of the phase gold credited above, and counted in the
						// gold missions.
						MonoSingleton<BattleManager>.Instance.RewardInfo = ExGold;
						MonoSingleton<UserInfo>.Instance.CashInfo.iGold += ExGold;

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, ExGold);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, ExGold);

						// GA - Gold
						MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "ADVENTURE(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), MonoSingleton<BattleManager>.Instance.GetGoldPoint);
					}

					// With RequireReceiver, Unity logs an error if the result panel has no
					// ShowResultSuccess method.
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultSuccess", SendMessageOptions.RequireReceiver);
				}
				else
				{
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultFailed", SendMessageOptions.RequireReceiver);
				}
			}
		}
		else
		{
			// A failed end reply shows the error with BtnClick_Error as the box callback, which
			// loads MainScene.
			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_NO_BATTLE_STATE);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, BtnClick_Error);				
		}

		return true;
	}

	/// <summary>
	/// Success hands RewardType to BattleManager.RecvBattlePhaseStart. A failure shows a raw
	/// message with the result code only while IsBattleStart is true, so a reply arriving after the
	/// battle ended shows nothing.
	/// </summary>
	bool OnNotifyBattlePhaseStart(HostID remote, RmiContext rmiContext, byte result, int RewardType)
	{
		if ( result == 1 )
		{
			MonoSingleton<BattleManager>.Instance.RecvBattlePhaseStart(RewardType);
		}
		else
		{
			if (MonoSingleton<TempStorage>.Instance.IsBattleStart)
				MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyBattlePhaseStart - " + result, BtnClick_Error);
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Per-phase payout. Exp replaces the earlier value, while Gold is added to GetGoldPoint, which
	/// the stage end handlers credit on a clear. IsWaitPhaseEndPacket is cleared only on success.
	/// </summary>
	bool OnNotifyBattlePhaseEnd(HostID remote, RmiContext rmiContext, byte result, int Gold, int Exp)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<BattleManager>.Instance.GetExpPoint = Exp;
			MonoSingleton<BattleManager>.Instance.GetGoldPoint += Gold;

			Transform battleMainObj = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_MAIN).transform;
			UIBattle_Main battleMainUI = battleMainObj.GetComponent<UIBattle_Main>();
			battleMainUI.SetGold(Gold);	

			MonoSingleton<BattleManager>.Instance.IsWaitPhaseEndPacket = false;

			// Phase gold counts toward the gold missions at once, before it is known whether the
			// stage will be cleared.
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, Gold);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, Gold);
		}
		else
		{
			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_BATTLE_INFO_WARNING, T_ID.ERR_MERCENARY_INFO_WARNING);
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, textMessage, BtnClick_Error);		
		}

		return true;
	}

	/// <summary>
	/// Same flow as OnNotifyBattleStageStart, without the friend panel, helper lookup or tutorial
	/// step.
	/// </summary>
	bool OnNotifySecretStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo)
	{
		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = true;

			MonoSingleton<GameManager>.Instance.UsePotion();

			MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Clear();

			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_BATTLEROOM_INFO, true );

			for ( int i = 0; i < BatchInfo.Count; i++ )
			{
				MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Add(BatchInfo[i]);
			}

			MonoSingleton<BattleManager>.Instance.roomInfo.TotalPhase = TotalPhase;

			MonoSingleton<SceneManager>.Instance.ChangeScene("BattleScene");
		}
		else
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.IsSendStart = false;
			}

			NetBase_Request.Send(R_ID.RequestPotionInfo);

			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_NO_BATTLE_STATE, T_ID.ERR_SECRETROOM_INFOA_WARNING,
															T_ID.ERR_NO_HAVE_POTION );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );			
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Settles a secret stage like OnNotifyBattleStageEnd, but with no stage progress, kill
	/// missions or reward missions. Its analytics event logs phase gold plus ExGold.
	/// </summary>
	bool OnNotifySecretStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, int RewardType, int ExGold, SITEM Item, SMERCENARY Mercenary)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<TempStorage>.Instance.SecretStageNum = 0;

		NetBase_Request.Send(R_ID.RequestPotionInfo);

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = false;

			if ( MonoSingleton<BattleManager>.Instance.IsSurrender == true )
			{			
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

				MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
			}
			else
			{
				if ( Clear == true )
				{
					MonoSingleton<UserInfo>.Instance.CashInfo.iGold += MonoSingleton<BattleManager>.Instance.GetGoldPoint;

					// GA - Gold
					MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "SECRET ROOM(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), MonoSingleton<BattleManager>.Instance.GetGoldPoint + ExGold);

					// Reward types 1 and 2 are handled as in the normal stage end; any other type
					// is gold.
					MonoSingleton<BattleManager>.Instance.RewardType = RewardType;
					// 1 : merc
					if ( RewardType == 1)
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Mercenary.iMercIndex;
						MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary.iPosx, Mercenary);
						MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(Mercenary.iPosx);

						int arrayIndex = 0;
						int bitIndex = 0;
						arrayIndex = Mercenary.iMercIndex/64; 
						bitIndex = Mercenary.iMercIndex%64;

						if ( Utility.CheckBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex] ) == false )
						{
							MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(Mercenary.iMercIndex);
							Utility.SetBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex], true );
						}
					}
					// 2 : item
					else if ( RewardType == 2 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Item.iItemIndex;

						if ( MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(Item.iPosx) == false )
						{
							MonoSingleton<UserInfo>.Instance.InventoryItems.Add(Item.iPosx, Item);
							MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(Item.iPosx);
						}			
					}
					// 0 : gold
					else
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = ExGold;
						MonoSingleton<UserInfo>.Instance.CashInfo.iGold += ExGold;
					}

					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultSuccess", SendMessageOptions.RequireReceiver);
				}
				else
				{
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultFailed", SendMessageOptions.RequireReceiver);
				}
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_NO_BATTLE_STATE, T_ID.ERR_SECRETROOM_INFOA_WARNING, 
															T_ID.ERR_BATTLE_END, T_ID.ERR_BATTLE_END );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, BtnClick_Error);				
		}
		return true;
	}

	/// <summary>
	/// On success the battle room panel receives the bought buffs and the new gold total. On
	/// failure the panel is told of the failure and its start flag is reset; a running SUMMON
	/// tutorial is then ended before the error is shown.
	/// </summary>
	bool OnNotifyBuyNomalBuff(HostID remote, RmiContext rmiContext, byte result, FastArray<SBUFFINFO> BuffInfo, int TotalGold)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.ReceiveBuyNormalBuff(BuffInfo, TotalGold);
			}
		}
		else
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.RecvBuyNormalBuffFail();
				infoUI.IsSendStart = false;
			}

			if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SUMMON) )
			{
				MonoSingleton<TutorialManager>.Instance.scTutorial.EndTutorial();
			}

			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_SHORT_OF_GOLD, T_ID.ERR_BUY_BATTLE_ITEM_LEVEL_LIMIT );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// On success the room panel receives the random buff and the gold total; on failure only the
	/// error box appears. LOADING_WAIT closes on both paths.
	/// </summary>
	bool OnNotifyBuyRandomBuff(HostID remote, RmiContext rmiContext, byte result, SBUFFINFO RandomBuff, int TotalGold)
	{
		if ( result == 1 )
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.ReceiveBuyRandomItem(RandomBuff, TotalGold);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr( result, T_ID.ERR_BUFF_TYPE, T_ID.ERR_SHORT_OF_GOLD, T_ID.ERR_BUFF_INFO, T_ID.ERR_BUY_BATTLE_ITEM_LEVEL_LIMIT );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Stores the raw result in BattleManager and clears IsSummonWait on both paths, so
	/// BattleManager can see that the reply arrived and what it was. Only a success counts the
	/// summon missions.
	/// </summary>
	bool OnNotifyFriendSummon(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_FRIEND_SUMMON, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_FRIEND_SUMMON, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_NO_BATTLE_STATE, T_ID.ERR_FRIEND_INFO, T_ID.ERR_TIME_NO_OVER );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );			
		}

		MonoSingleton<BattleManager>.Instance.SummonFriendPaketResult = result;
		MonoSingleton<BattleManager>.Instance.IsSummonWait = false;

		return true;
	}

	/// <summary>
	/// One chunk of the duel ranking. The first chunk after an End clears DuelRankInfo; later
	/// chunks append, skipping entries that DuelRankInfo.Contains reports as present. The loop uses
	/// DuelRankList.Count, not the count argument.
	/// </summary>
	bool OnDuelRankList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SDUELRANKINFO> DuelRankList)
	{
		if ( _isRecvRankList == false )
		{
			MonoSingleton<UserInfo>.Instance.DuelRankInfo.Clear();
		}

		_isRecvRankList = true;

		for( int i = 0; i < DuelRankList.Count; i++ )
		{
			if ( MonoSingleton<UserInfo>.Instance.DuelRankInfo.Contains(DuelRankList[i]) == false )
			{
				MonoSingleton<UserInfo>.Instance.DuelRankInfo.Add(DuelRankList[i]);
			}
		}

		return true;
	}

	/// <summary>
	/// Ends a ranking batch. It re-arms the clear for the next batch, refreshes the PVP panel and
	/// restarts LastDeulRankRecvCheck, which measures time since the last full ranking.
	/// </summary>
	bool OnDuelRankList_End(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		_isRecvRankList = false;

		UILobby_PVP pvpUI = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLE_PVP ).GetComponent<UILobby_PVP>();
		pvpUI.UpdateRankList();

		MonoSingleton<UserInfo>.Instance.LastDeulRankRecvCheck.Reset();
		MonoSingleton<UserInfo>.Instance.LastDeulRankRecvCheck.Start();

		return true;
	}

	/// <summary>
	/// Duel start reply. On success a changed cash total means the entry was paid in cash, so the
	/// difference is logged and TotalCash stored. An unchanged total leads to UseDualPotion
	/// instead. Example: cash 100 and TotalCash 90 logs -10 and stores 90.
	/// </summary>
	bool OnNotifyDuelStageStart(HostID remote, RmiContext rmiContext, byte result, SDUELRIVAL RivalInfo, int TotalCash)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = true;

			if ( MonoSingleton<UserInfo>.Instance.CashInfo.iCash != TotalCash )
			{
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "DUEL(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalCash - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
				MonoSingleton<UserInfo>.Instance.CashInfo.iCash = TotalCash;
			}
			else
			{
				MonoSingleton<GameManager>.Instance.UseDualPotion();
			}

			MonoSingleton<BattleManager>.Instance.RivalInfo = RivalInfo;

			// Puts the rival's six equipment entries into fixed slots: helmet, armor, boots,
			// gloves, right hand, left hand. Example: boots at sEquip[0] land in SortItems[2]. An
			// entry with any other position is dropped, leaving its slot null. The loop reads
			// sEquip[0] to sEquip[5], so fewer than six entries throw.
			SITEM[] SortItems = new SITEM[6];
			for ( int i = 0; i < 6;++i )
			{
				if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_HELMET)
					SortItems[0] = RivalInfo.sEquip[i];
				else if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_ARMOR)
					SortItems[1] = RivalInfo.sEquip[i];
				else if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_BOOTS)
					SortItems[2] = RivalInfo.sEquip[i];
				else if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_GLOVES)
					SortItems[3] = RivalInfo.sEquip[i];
				else if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_RIGHT_HAND)
					SortItems[4] = RivalInfo.sEquip[i];
				else if(RivalInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_LEFT_HAND)
					SortItems[5] = RivalInfo.sEquip[i];
			}
			// Replaces the equipment array on the stored RivalInfo with the sorted copy.
			MonoSingleton<BattleManager>.Instance.RivalInfo.sEquip= SortItems;

			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
			if ( infoUI != null )
			{
				// StartPvP runs as a coroutine owned by this object, not by the panel.
				StartCoroutine( infoUI.StartPvP() );
			}

			// Mission
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_DUEL, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_DUEL, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_DUEL, 1);
		}
		else
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.IsSendStart = false;
			}

			NetBase_Request.Send(R_ID.RequestPotionInfo);

			string textMessage;
			// 255 gets its own text; every other failure goes through GetPacketErr with the duel
			// ids.
			if ( result == 255 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_STAGE_05);
			}
			else
			{
				textMessage = Utility.GetPacketErr(result, T_ID.ERR_DUEL_STAGE_00, T_ID.ERR_DUEL_STAGE_01, 
						T_ID.ERR_DUEL_STAGE_02, T_ID.ERR_DUEL_STAGE_03, T_ID.ERR_DUEL_STAGE_04, T_ID.ERR_DUEL_STAGE_06 );
			}

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Duel end. On success it counts the win or loss, replaces the point total with TotalDuelPoint
	/// and sends that total to the leaderboard. A surrender then returns to MainScene; otherwise
	/// the PvP result panel opens with WinFlag and the DuelPoint change.
	/// </summary>
	bool OnNotifyDuelStageEnd(HostID remote, RmiContext rmiContext, byte result, bool WinFlag, int DuelPoint, int TotalDuelPoint)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<TempStorage>.Instance.SecretStageNum = 0;

		NetBase_Request.Send(R_ID.RequestPotionInfo);

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = false;

			if ( WinFlag == true )
			{
				MonoSingleton<UserInfo>.Instance.CharDuelInfo.iWin++;
			}
			else
			{
				MonoSingleton<UserInfo>.Instance.CharDuelInfo.iLose++;
			}

			MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint = TotalDuelPoint;

			// LeaderBoard
			MonoSingleton<GameManager>.Instance.Leaderboard_SetScore(GameSetting.LB_DUAL_POINT, MonoSingleton<UserInfo>.Instance.CharDuelInfo.iPoint);

			if ( MonoSingleton<BattleManager>.Instance.IsSurrender == true )
			{			
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

				MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
			}
			else
			{
				// Records ePvP in TempStorage.FirstOpenType before the battle panels close.
				MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.ePvP;

				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_MAIN, false );
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_PVP_MAIN, false );

				UIPanel popupPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_PVP_RESULT_SYSTEM);
				if ( popupPanel != null )
				{
					popupPanel.SendMessage("SetWin", WinFlag, SendMessageOptions.RequireReceiver);
					popupPanel.SendMessage("Set", DuelPoint, SendMessageOptions.RequireReceiver);
				}
			}
		}
		else
		{
			// Generic text first; results 2 and 3 then replace it with the duel-end texts.
			string textMessage = Utility.GetPacketErr(result);
			if ( result == 2 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_STAGE_END_00);
			}
			if ( result == 3 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_STAGE_END_01);
			}

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, BtnClick_Error);
		}

		return true;
	}

	/// <summary>
	/// On success it shows the reward amount, re-requests the post box list and unlocks an
	/// achievement for a rank from 1 to 10 inclusive. Failures 2 to 5 each get their own text;
	/// others keep the generic one.
	/// </summary>
	bool OnNotifyDuelRewardGet(HostID remote, RmiContext rmiContext, byte result, int RewardValue, int DuelRank)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format( TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_00), RewardValue.ToString() ), null );

			NetBase_Request.Send(R_ID.RequestPostBoxList);

			if ( 1 <= DuelRank && DuelRank <= 10)
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_I_AM_LEGENDARY);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result);

			if ( result == 2 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_01);
			}
			if( result == 3 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_02);
			}
			if ( result == 4 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_03);
			}
			if ( result == 5 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_DUEL_REWARD_04);
			}

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Like the normal stage start, but it calls UseScroll and counts the tower missions as soon as
	/// the start succeeds.
	/// </summary>
	bool OnNotifyTowerStageStart(HostID remote, RmiContext rmiContext, byte result, int Stage, byte TotalPhase, FastArray<int> BatchInfo)
	{
		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = true;

			MonoSingleton<GameManager>.Instance.UseScroll();

			MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Clear();

			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_BATTLEROOM_INFO, true );

			for ( int i = 0; i < BatchInfo.Count; i++ )
			{
				MonoSingleton<BattleManager>.Instance.roomInfo.BatchInfo.Add(BatchInfo[i]);
			}

			MonoSingleton<BattleManager>.Instance.roomInfo.TotalPhase = TotalPhase;

			MonoSingleton<SceneManager>.Instance.ChangeScene("BattleScene");

			// Mission
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TOWER, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_TOWER, 1);
		}
		else
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.IsSendStart = false;
			}

			NetBase_Request.Send(R_ID.RequestPotionInfo);

			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_NO_BATTLE_STATE, T_ID.ERR_CAN_NOT_PLAY_STAGE, T_ID.ERR_TOWER_NO_HAVE_SCROLL, 
																	T_ID.ERR_REWARD_INFO, T_ID.ERR_TOWER_POTION_MAX, T_ID.ERR_TOWER_HEART_MAX, 
																	T_ID.ERR_TOWER_MERC_MAX, T_ID.ERR_TOWER_ITEM_MAX);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );		
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Tower end. A clear raises iTowerClearStage by one, posts it to the leaderboard and applies
	/// one reward by RewardType. A type outside 2 to 7 still sets RewardType but leaves RewardInfo
	/// and the wallet unchanged.
	/// </summary>
	bool OnNotifyTowerStageEnd(HostID remote, RmiContext rmiContext, byte result, bool Clear, byte RewardType, int RewardValue, SITEM Item, SMERCENARY Mercenary)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<TempStorage>.Instance.SecretStageNum = 0;

		NetBase_Request.Send(R_ID.RequestPotionInfo);

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = false;

			if ( MonoSingleton<BattleManager>.Instance.IsSurrender == true )
			{			
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

				MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
			}
			else
			{
				if ( Clear == true )
				{
					MonoSingleton<UserInfo>.Instance.CharStageInfo.iTowerClearStage++;

					MonoSingleton<GameManager>.Instance.Leaderboard_SetScore(GameSetting.LB_INFINITY_TOWER, MonoSingleton<UserInfo>.Instance.CharStageInfo.iTowerClearStage);

					MonoSingleton<BattleManager>.Instance.RewardType = RewardType;
					// 2 : cash
					if( RewardType == 2 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = RewardValue;
						MonoSingleton<UserInfo>.Instance.CashInfo.iCash += RewardValue;

						// GA - Cash
						MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "INFINITE TOWER(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), RewardValue);
					}
					// 3 : gold
					else if( RewardType == 3 ) 
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = RewardValue;
						MonoSingleton<UserInfo>.Instance.CashInfo.iGold += RewardValue;

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, RewardValue);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, RewardValue);

						// GA - Gold
						MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "INFINITE TOWER(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), RewardValue);
					}
					// 4 : merc
					else if ( RewardType == 4)
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Mercenary.iMercIndex;
						MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary.iPosx, Mercenary);
						MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(Mercenary.iPosx);

						int arrayIndex = 0;
						int bitIndex = 0;
						arrayIndex = Mercenary.iMercIndex/64; 
						bitIndex = Mercenary.iMercIndex%64;

						if ( Utility.CheckBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex] ) == false )
						{
							MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(Mercenary.iMercIndex);
							Utility.SetBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex], true );
						}

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MERC_GET, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_GET, 1);
					}
					// 5 : item
					else if ( RewardType == 5 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = Item.iItemIndex;

						if ( MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(Item.iPosx) == false )
						{
							MonoSingleton<UserInfo>.Instance.InventoryItems.Add(Item.iPosx, Item);
							MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(Item.iPosx);
						}

						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_ITEM_GET, 1);
						MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_ITEM_GET, 1);
					}
					// 6 : potion
					else if( RewardType == 6 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = RewardValue;
						// Potion and heart amounts are cast to short, so a RewardValue above 32767
						// wraps to a negative number.
						MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion += (short)RewardValue;
					}
					// 7 : heart
					else if( RewardType == 7 )
					{
						MonoSingleton<BattleManager>.Instance.RewardInfo = RewardValue;
						MonoSingleton<UserInfo>.Instance.CashInfo.iHeart += (short)RewardValue;
					}

					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultSuccess", SendMessageOptions.RequireReceiver);
				}
				else
				{
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_RESULT ).SendMessage("ShowResultFailed", SendMessageOptions.RequireReceiver);
				}
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_NO_BATTLE_STATE);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, BtnClick_Error);		
		}

		return true;
	}

	/// <summary>
	/// Friend battles reuse the duel path: the friend's info becomes RivalInfo with sorted
	/// equipment, and StartPvP runs. No cash, potion or mission changes happen here.
	/// </summary>
	bool OnNotifyFriendBattleStart(HostID remote, RmiContext rmiContext, byte result, SDUELRIVAL FriendInfo)
	{
		LogManager.Log("[Recv] OnNotifyFriendBattleStart | {0}", result);

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = true;

			MonoSingleton<BattleManager>.Instance.RivalInfo = FriendInfo;

			SITEM [] SortItems = new SITEM[6];
			for(int i = 0; i < 6; i++)
			{
				if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_HELMET)
					SortItems[0] = FriendInfo.sEquip[i];
				else if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_ARMOR)
					SortItems[1] = FriendInfo.sEquip[i];
				else if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_BOOTS)
					SortItems[2] = FriendInfo.sEquip[i];
				else if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_GLOVES)
					SortItems[3] = FriendInfo.sEquip[i];
				else if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_RIGHT_HAND)
					SortItems[4] = FriendInfo.sEquip[i];
				else if(FriendInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_LEFT_HAND)
					SortItems[5] = FriendInfo.sEquip[i];
			}
			MonoSingleton<BattleManager>.Instance.RivalInfo.sEquip = SortItems;

			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
			if ( infoUI != null )
			{
				StartCoroutine( infoUI.StartPvP() );
			}
		}
		else
		{
			UILobby_BattleRoom_Info infoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();

			if ( infoUI != null )
			{
				infoUI.IsSendStart = false;
			}

			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_FRIEND_BATTLE_00, T_ID.ERR_DUEL_STAGE_06, T_ID.ERR_FRIEND_INFO );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Like the duel end, but with no win or loss counters and no points; the result panel gets
	/// DisablePoint instead of a point change.
	/// </summary>
	bool OnNotifyFriendBattleEnd(HostID remote, RmiContext rmiContext, byte result, bool WinFlag)
	{
		LogManager.Log("[Recv] OnNotifyFriendBattleEnd | {0}", result);

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<TempStorage>.Instance.SecretStageNum = 0;

		NetBase_Request.Send(R_ID.RequestPotionInfo);

		if ( result == 1 )
		{
			MonoSingleton<TempStorage>.Instance.IsBattleStart = false;

			if ( MonoSingleton<BattleManager>.Instance.IsSurrender == true )
			{			
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_STOP, true );

				MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
			}
			else
			{
				MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eFriend;

				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_MAIN, false );
				MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.BATTLE_PVP_MAIN, false );

				UIPanel popupPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_PVP_RESULT_SYSTEM);
				if ( popupPanel != null )
				{
					popupPanel.SendMessage("SetWin", WinFlag, SendMessageOptions.RequireReceiver);
					popupPanel.SendMessage("DisablePoint", SendMessageOptions.RequireReceiver);
				}
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, BtnClick_Error);
		}

		return true;
	}

	/// <summary>
	/// Callback for the battle-end error boxes; leaves the battle by loading MainScene.
	/// </summary>
	void BtnClick_Error(GameObject obj)
	{
		MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
	}
	#endregion

	#region 게임 로직 처리
	/// <summary>
	/// Binds lobby replies: chat, mercenaries and decks, items, skills, shop and billing, friends,
	/// mail, areas, other-user views, missions, attendance, potions and the midnight reset.
	/// </summary>
	void AddReceiveDelegate_Game()
	{
		_S2CStub.NotifyUserChat					= OnNotifyUserChat;
		_S2CStub.NotifyAlarmMessage				= OnNotifyAlarmMessage;
		_S2CStub.NotifyMercenaryRegist 			= OnNotifyMercenaryRegist;
		_S2CStub.NotifyMercenaryRelease			= OnNotifyMercenaryRelease;
		_S2CStub.NotifyMercenarySell			= OnNotifyMercenarySell;
		_S2CStub.NotifyMercenaryLevelUP			= OnNotifyMercenaryLevelUP;
		_S2CStub.NotifyMercenaryEnchant			= OnNotifyMercenaryEnchant;
		_S2CStub.NotifyMercenaryCombine			= OnNotifyMercenaryCombine;
		_S2CStub.NotifyMercenaryPosition		= OnNotifyMercenaryPosition;
		_S2CStub.NotifyMercenaryUpgrade			= OnNotifyMercenaryUpgrade;
		_S2CStub.NotifyMercenaryMove			= OnNotifyMercenaryMove;
		_S2CStub.NotifyDeckFormationChange		= OnNotifyDeckFormationChange;
		_S2CStub.MercDeckList_Add				= OnMercDeckList_Add;
		_S2CStub.MercDeckList_End				= OnMercDeckList_End;

		_S2CStub.NotifyItemEquip 				= OnNotifyItemEquip;
		_S2CStub.NotifyItemRelease				= OnNotifyItemRelease;
		_S2CStub.NotifyItemSell					= OnNotifyItemSell;
		_S2CStub.NotifyItemEnchant				= OnNotifyItemEnchant;
		_S2CStub.NotifySkillLearn 				= OnNotifySkillLearn;
		_S2CStub.NotifySkillSetting 			= OnNotifySkillSetting;
		_S2CStub.NotifySkillRelease				= OnNotifySkillRelease;
		_S2CStub.NotifyTeamSkillLearn 			= OnNotifyTeamSkillLearn;
		_S2CStub.NotifyBuyMercenary 			= OnNotifyBuyMercenary;
		_S2CStub.NotifyBuyItem					= OnNotifyBuyItem;
		_S2CStub.NotifyBuyGamePotion 			= OnNotifyBuyGamePotion;
		_S2CStub.NotifyBuyGameGold				= OnNotifyBuyGameGold;

		_S2CStub.NotifyPublishPayload 			= OnNotifyPublishPayload;

		_S2CStub.NotifyVerifyMarketInApp 		= OnNotifyVerifyMarketInApp;
		_S2CStub.NotifyVerifyStoreInApp			= OnNotifyVerifyStoreInApp;

		_S2CStub.NotifyFriendRecommand 			= OnNotifyFriendRecommand;
		_S2CStub.NotifyFriendAdd				= OnNotifyFriendAdd;
		_S2CStub.NotifyFriendAddResult			= OnNotifyFriendAddResult;
		_S2CStub.NotifyFriendDelete				= OnNotifyFriendDelete;
		_S2CStub.NotifyFriendSendHeart			= OnNotifyFriendSendHeart;


		_S2CStub.PostBoxList_Add				= OnNotifyPostBoxList_Add;
		_S2CStub.PostBoxList_End				= OnNotifyPostBoxList_End;
		_S2CStub.NotifyPostBoxGetPost			= OnNotifyPostBoxGetPost;
		_S2CStub.NotifyPostBoxGetItem			= OnNotifyPostBoxGetItem;
		_S2CStub.NotifyPostBoxGetMercenary		= OnNotifyPostBoxGetMercenary;

		_S2CStub.NotifyKeyPostResult			= OnNotifyKeyPostResult;

		_S2CStub.NotifyAreaOpen					= OnNotifyAreaOpen;

		_S2CStub.NotifyKeyPostSend				= OnNotifyKeyPostSend;

		_S2CStub.NotifyMercenaryLimitOff		= OnNotifyMercenaryLimitOff;

		_S2CStub.NotifyOtherUserInfo			= OnNotifyOtherUserInfo;
		_S2CStub.NotifyOtherUserMercenary		= OnNotifyOtherUserMercenary;
		_S2CStub.NotifyOtherUserInfo_End		= OnNotifyOtherUserInfo_End;
		_S2CStub.NotifyOtherUserSkill			= OnNotifyOtherUserSkill;

		_S2CStub.MissionList_Add				= OnMissionList_Add;
		_S2CStub.MissionList_End				= OnMissionList_End;
		_S2CStub.NotifyMissionComplete			= OnNotifyMissionComplete;
		_S2CStub.NotifyMissionReward			= OnNotifyMissionReward;
		_S2CStub.NotifyMissionRewardItem		= OnNotifyMissionRewardItem;
		_S2CStub.NotifyMissionRewardMercenary	= OnNotifyMissionRewardMercenary;

		_S2CStub.NotifyAttendanceReward			= OnNotifyAttendanceReward;

		_S2CStub.NotifyCharPosition				= OnNotifyCharPosition;

		_S2CStub.NotifyPotionInfo				= OnNotifyPotionInfo;

		_S2CStub.NotifyMidnight					= OnNotifyMidnight;
	}

	/// <summary>
	/// Echoes of this user's own chat are ignored. Other chat goes to the chat panel, and a notify
	/// popup also appears when the lobby or map is showing but the chat panel is not.
	/// </summary>
	bool OnNotifyUserChat(HostID remote, RmiContext rmiContext, int UserIndex, byte DBIndex, string Name, string Chat)
	{
		if ( UserIndex != MonoSingleton<UserInfo>.Instance.iUserIndex )
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.CHATTING).GetComponent<UIChatting>().SetChat( DBIndex, UserIndex, Name, Chat );

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY) ||
				MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MAP) )
			{
				if ( !MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.CHATTING) )
				{
					MonoSingleton<UIManager>.Instance.OpenNotify(Name, Chat);
				}
			}

		}
		return true;
	}

	/// <summary>
	/// Every alarm is added to the chat panel, but the popup is shown only for alarms about other
	/// users.
	/// </summary>
	bool OnNotifyAlarmMessage(HostID remote, RmiContext rmiContext, SALARMMESSAGE sAlarmMessage)
	{
		if ( sAlarmMessage.UserIndex != MonoSingleton<UserInfo>.Instance.iUserIndex)
		{
			MonoSingleton<UIManager>.Instance.OpenNotifyAlarmMessage(sAlarmMessage);
		}

		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.CHATTING).GetComponent<UIChatting>().SetAlarm(sAlarmMessage);
		return true;
	}

	/// <summary>
	/// The mercenary panel leaves selection mode before the result is checked, so it does so on
	/// failures too.
	/// </summary>
	bool OnNotifyMercenaryRegist(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte ReleaseMercPosx)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		if ( mercInfo != null )
		{
			mercInfo.UnSelectMode();
		}

		if ( result == 1 )
		{
			if ( mercInfo != null )
			{
				mercInfo.ReceiveSetInMercenary(TargetSlot, TargetMercPosx, ReleaseMercPosx);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_SLOT_INFO_WARNING,
														T_ID.ERR_NO_HAVE_MERCENARY, T_ID.ERR_DIFFERENT_MERCENARY, T_ID.ERR_SAME_MERCENARY_IS_NO_USE );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );		
		}

		return true;
	}

	/// <summary>
	/// On success the panel takes the released slot and mercenary; otherwise the error shows.
	/// LOADING_WAIT closes after either branch.
	/// </summary>
	bool OnNotifyMercenaryRelease(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte ReleaseSlot, byte ReleaseMercPosx)
	{
		if ( result == 1 )
		{
			UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
			if ( mercInfo != null )
			{
				mercInfo.ReceiveSetOutMercenary(ReleaseSlot, ReleaseMercPosx);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_SLOT_INFO_WARNING,
														T_ID.ERR_NO_HAVE_MERCENARY, T_ID.ERR_DIFFERENT_MERCENARY, T_ID.ERR_SAME_MERCENARY_IS_NO_USE );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );		
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Gold gained is TotalGold minus the current iGold, and all three uses read iGold before the
	/// panel hears of the sale. Example: 500 gold and TotalGold 650 count 150 for both gold
	/// missions and the analytics event.
	/// </summary>
	bool OnNotifyMercenarySell(HostID remote, RmiContext rmiContext, byte result, byte SellMercPosx, int TotalGold)
	{
		if ( result == 1 )
		{
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "MERC SELL(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
			mercInfo.ReceiveSellMercenary(SellMercPosx, TotalGold, false);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_NO_HAVE_MERCENARY,
														T_ID.ERR_DIFFERENT_MERCENARY, T_ID.ERR_USED_MERCENARY, T_ID.ERR_SELL_PRICE_WARNING );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Logs TotalCash minus the current cash, a negative number for a spend, before the level-up
	/// panel receives the new mercenary and total.
	/// </summary>
	bool OnNotifyMercenaryLevelUP(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary, int TotalCash)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "RANDOM LEVEL UP(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalCash - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);

			UILobby_Mercenary_Enchant_RandomLevelUP enchantUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP).GetComponent<UILobby_Mercenary_Enchant_RandomLevelUP>();
			if ( enchantUI != null )
			{
				enchantUI.RecvRandomLevelUP(Mercenary, TotalCash);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_SHORT_OF_CASH, 
													T_ID.ERR_NO_HAVE_MERCENARY, T_ID.ERR_DIFFERENT_MERCENARY, T_ID.ERR_NO_30_LEVEL );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );		
		}

		return true;
	}

	/// <summary>
	/// IsNow is set false on both outcomes. Within a valid reply, bSuccess tells whether the
	/// enchant itself succeeded; missions count either way.
	/// </summary>
	bool OnNotifyMercenaryEnchant(HostID remote, RmiContext rmiContext, byte result, bool bSuccess, SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_Enchant_Msgbox enchantUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_ENCHANT_MSGBOX).GetComponent<UILobby_Mercenary_Enchant_Msgbox>();
		if ( enchantUI != null )
		{
			enchantUI.IsNow = false;
		}

		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "MERC ENCHANT(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			if ( enchantUI != null )
			{
				enchantUI.RecvMercenaryEnchant(bSuccess, Mercenary, DeleteMercPosx, TotalGold);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_ENCHANT, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MERC_ENCHANT, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_NO_HAVE_MAIN_MERCENARY,
													T_ID.ERR_NO_USE_MORE_ENCHANT, T_ID.ERR_NO_HAVE_ADD_MERCENARY, T_ID.ERR_USED_MERCENARY_NO_TARGET,
													T_ID.ERR_SHORT_OF_GOLD );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Same pattern as the enchant handler: IsNow is cleared first, and success forwards the new
	/// mercenary and the two consumed slots.
	/// </summary>
	bool OnNotifyMercenaryCombine(HostID remote, RmiContext rmiContext, byte result, SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_Compose_Msgbox composeUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_COMPOSE_MSGBOX).GetComponent<UILobby_Mercenary_Compose_Msgbox>();
		if ( composeUI != null )
		{
			composeUI.IsNow = false;
		}

		if ( result == 1 )
		{
			if ( composeUI != null )
			{
				composeUI.RecvMercenaryCombine(NewMercenary, DeleteMainPosx, DeleteSubPosx);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_COMBINE, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_MERC_COMBINE, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING, T_ID.ERR_MAIN_MERCENARY_INFO_ERROR,
					T_ID.ERR_SUB_MERCENARY_INFO_ERROR, T_ID.ERR_30_LEVEL_NO_5UP, T_ID.ERR_USE_MERCENARY, 
					T_ID.ERR_ONLY_USE_SAME, T_ID.ERR_GOLD_NO_HAVE, T_ID.ERR_MERCENARY_COMPOSE_ERROR );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// IsNow is cleared on both outcomes; on success the gold change is logged before the panel
	/// receives the result.
	/// </summary>
	bool OnNotifyMercenaryLimitOff(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_LimitOff_Msgbox limitoffUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_MSGBOX).GetComponent<UILobby_Mercenary_LimitOff_Msgbox>();
		if ( limitoffUI != null )
		{
			limitoffUI.IsNow = false;
		}

		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "MERC LIMITOFF(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			if ( limitoffUI != null )
			{
				limitoffUI.RecvMercenaryLimitOff(Mercenary, DeleteMercPosx, TotalGold);
			}

			// Mission
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_LIMIT, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_MONTHLY_MERC_LIMIT, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MAIN_MERCENARY_INFO_ERROR, T_ID.ERR_NO_30_LEVEL,
					T_ID.ERR_NO_MORE_LIMIT_OFF, T_ID.ERR_SUB_MERCENARY_INFO_ERROR, T_ID.ERR_NO_LIMIT_OFF_USED, 
					T_ID.ERR_LIMITOFF_ONLY_SAME_MERCENARY, T_ID.ERR_GOLD_NO_HAVE );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Passes the updated mercenary to the mercenary system panel by SendMessage.
	/// </summary>
	bool OnNotifyMercenaryPosition(HostID remote, RmiContext rmiContext, byte result, SMERCENARY Mercenary)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_SYSTEM).SendMessage("RecvChangePosition", Mercenary, SendMessageOptions.RequireReceiver);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_INFO_WARNING);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// IsNow is cleared before the result is checked. Failures show the raw result code, not
	/// translated text.
	/// </summary>
	bool OnNotifyMercenaryUpgrade(HostID remote, RmiContext rmiContext, byte result, SMERCENARY NewMercenary, byte DeleteMainPosx, byte DeleteSubPosx, int TotalGold)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_Promote_Msgbox promoteUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_PROMOTE_MSGBOX).GetComponent<UILobby_Mercenary_Promote_Msgbox>();
		promoteUI.IsNow = false;

		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "MERC UPGRADE(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			promoteUI.RecvMercenaryPromote(NewMercenary, DeleteMainPosx, DeleteSubPosx, TotalGold);

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_MERC_UPGRADE, 1);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format("NotifyMercenaryUpgrade Error is {0}", result), null );
		}

		return true;
	}

	/// <summary>
	/// Leaves selection mode first, then passes both slots and positions to the panel on success;
	/// failures show the raw code.
	/// </summary>
	bool OnNotifyMercenaryMove(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte TargetSlot, byte TargetMercPosx, byte MoveSlot, byte MoveMercPosx)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Mercenary_Info mercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		if ( mercInfo != null )
		{
			mercInfo.UnSelectMode();
		}

		if ( result == 1 )
		{
			mercInfo.ReceiveSetMoveMercenary(TargetSlot, TargetMercPosx, MoveSlot, MoveMercPosx);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format("OnNotifyMercenaryMove Error is {0}", result), null );	
		}

		return true;
	}

	/// <summary>
	/// Writes the new formation into the deck that GameManager.GetMercDeck returns for DeckIndex.
	/// </summary>
	bool OnNotifyDeckFormationChange(HostID remote, RmiContext rmiContext, byte result, byte DeckIndex, byte Formation)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<GameManager>.Instance.GetMercDeck(DeckIndex).iFormation = Formation;
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format("OnNotifyDeckFormationChange Error is {0}", result), null );	
		}

		return true;
	}

	/// <summary>
	/// Appends each deck to GameManager.MercDeck; nothing here clears it first.
	/// </summary>
	bool OnMercDeckList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCDECK> MercDeck)
	{
		for ( int i = 0; i < MercDeck.Count; i++ )
		{
			MonoSingleton<GameManager>.Instance.MercDeck.Add(MercDeck[i]);
		}

		return true;
	}

	/// <summary>
	/// Builds per-deck lineups. For each deck and each slot below MAX_USE_MERC_COUNT, a used entry
	/// (iUsePosx above 0) writes its inventory position at iUsePosx - 1 in that deck's key array.
	/// Example: iUsePosx 3 and iPosx 17 store 17 at index 2. Entries with 0 are skipped, leaving
	/// old values.
	/// </summary>
	bool OnMercDeckList_End(HostID remote, RmiContext rmiContext)
	{
		foreach ( SMERCDECK item in MonoSingleton<GameManager>.Instance.MercDeck )
		{
			for ( int i = 0; i < GameSetting.MAX_USE_MERC_COUNT;i++)
			{
				SUSEMERC sUseMerc = item.sUseMerc[i];

				if ( sUseMerc.iUsePosx > 0 )
				{
					MonoSingleton<UserInfo>.Instance.GetUseMercenaryKey(item.iDeckIndex)[sUseMerc.iUsePosx - 1] = sUseMerc.iPosx;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// On success the character panel's inventory applies the equip and the replaced item;
	/// LOADING_WAIT closes after either branch.
	/// </summary>
	bool OnNotifyItemEquip(HostID remote, RmiContext rmiContext, byte result, byte EquipSlot, byte EquipItemPosx, byte DeleteItemPosx)
	{
		if ( result == 1 )
		{
			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.Inven.ReceiveItemEquip(EquipSlot, EquipItemPosx, DeleteItemPosx);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ITEM_INFO_WARNING, T_ID.ERR_SLOT_INFO_WARNING, 
													T_ID.ERR_NO_ITEM, T_ID.ERR_ALREADY_ATTACH_ITEM, T_ID.ERR_NO_USE_ATTACH_ITEM, 
													T_ID.ERR_SHORT_OF_ATTACH_LEVEL, T_ID.ERR_DIFFERENT_ATTACH_JOB);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Passes TotalCash along with the released item, so the inventory can show the new cash total.
	/// </summary>
	bool OnNotifyItemRelease(HostID remote, RmiContext rmiContext, byte result, byte ReleaseSlot, int ReleaseItemIndex, byte ReleaseItemPosx, int TotalCash)
	{
		if ( result == 1 )
		{
			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.Inven.RecvItemRelease(ReleaseSlot, ReleaseItemIndex, ReleaseItemPosx, TotalCash);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ITEM_INFO_WARNING, T_ID.ERR_SLOT_INFO_WARNING, T_ID.ERR_NO_ITEM, T_ID.ERR_NOT_WEAR_ITEM, T_ID.ERR_SHORT_OF_CASH);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Gold gained is TotalGold minus the current iGold, read for missions and analytics before
	/// UpdateGold and the inventory update run.
	/// </summary>
	bool OnNotifyItemSell(HostID remote, RmiContext rmiContext, byte result, byte SellItemPosx, int TotalGold)
	{
		if ( result == 1 )
		{
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "ITEM SELL(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).SendMessage("UpdateGold", TotalGold, SendMessageOptions.RequireReceiver);

			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.Inven.ReceiveItemSell(SellItemPosx);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ITEM_INFO_WARNING, T_ID.ERR_NO_ITEM, T_ID.ERR_DIFFERENT_ITEM, T_ID.ERR_USE_ATTACH_ITEM, T_ID.ERR_SELL_PRICE_WARNING);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Logs the gold change first, because it reads the old iGold, then stores TotalGold as the new
	/// iGold before the build box gets the result.
	/// </summary>
	bool OnNotifyItemEnchant(HostID remote, RmiContext rmiContext, byte result, bool bSuccess, SITEM Item, byte DeleteItemPosx, int TotalGold)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "ITEM ENCHANT(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);
			
			MonoSingleton<UserInfo>.Instance.CashInfo.iGold = TotalGold;

			UILobby_Character_Build_MsgBox enchantUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_BUILD_MSGBOX).GetComponent<UILobby_Character_Build_MsgBox>();
			if ( enchantUI != null )
			{
				enchantUI.RecvItemEnchant(bSuccess, Item, DeleteItemPosx);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_ITEM_ENCHANT, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ITEM_INFO_WARNING, T_ID.ERR_NO_HAVE_MAIN_ITEM,
													T_ID.ERR_NO_USE_MORE_ENCHANT, T_ID.ERR_NO_HAVE_TARGET_ITEM, T_ID.ERR_USED_ITEM_NO_TARGET,
													T_ID.ERR_SHORT_OF_GOLD );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		return true;
	}

	/// <summary>
	/// Cash is logged only when it changed and gold always, each as total minus current value. The
	/// panel then gets both totals and the learned skill.
	/// </summary>
	bool OnNotifySkillLearn(HostID remote, RmiContext rmiContext, byte result, short SkillIndex, byte SkillLevel, int TotalGold, int TotalCash)
	{
		if ( result == 1 )
		{
			if ( MonoSingleton<UserInfo>.Instance.CashInfo.iCash != TotalCash)
			{
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "SKILL(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalCash - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
			}

			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "SKILL(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.SendMessage("UpdateGold", TotalGold, SendMessageOptions.RequireReceiver);
			charInfoUI.SendMessage("UpdateUserCash", TotalCash, SendMessageOptions.RequireReceiver);

			charInfoUI.Skill.ReceiveSkillLearn(SkillIndex, SkillLevel);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.MSG_CANT_MORE_LEARN, T_ID.ERR_SKILL_INFO_WARNING, 
				T_ID.ERR_DIFFERENT_ATTACH_JOB, T_ID.ERR_NO_LEARN_LEVEL, T_ID.ERR_SHORT_OF_GOLD,
				T_ID.ERR_SHORT_OF_CASH, T_ID.ERR_SKILL_LEVEL );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// On success the skill page applies the new slot; LOADING_WAIT closes after either branch.
	/// </summary>
	bool OnNotifySkillSetting(HostID remote, RmiContext rmiContext, byte result, short SkillIndex, byte SkillSlot)
	{
		if ( result == 1 )
		{
			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.Skill.ReceiveSkillSetting(SkillIndex, SkillSlot);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_SKILL_INFO_TABLE_WARNING, T_ID.ERR_CANT_SETTING_SLOT, 
					T_ID.ERR_SKILL_INFO_WARNING, T_ID.ERR_ALREADY_ATTACH_SKILL, T_ID.ERR_DIFFERENT_SKILL );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// On success the panel gets the new gold and the released skill. A failure uses OpenMsgBox,
	/// not the system box used elsewhere.
	/// </summary>
	bool OnNotifySkillRelease(HostID remote, RmiContext rmiContext, byte result, short ReleaseSkill, byte SkillSlot, int TotalGold)
	{
		if ( result == 1 )
		{			
			UILobby_Character_Info charInfoUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
			charInfoUI.SendMessage("UpdateGold", TotalGold, SendMessageOptions.RequireReceiver);
			charInfoUI.Skill.RecevieSkillRelease(ReleaseSkill, SkillSlot);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_SHORT_OF_GOLD, T_ID.ERR_SKILL_INFO_WARNING, T_ID.ERR_DIFFERENT_SKILL);
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Logs UseCash as sent, stores TotalCash, updates the team skill panel and counts the mission
	/// for skill index 1 to 9. Any other index counts none.
	/// </summary>
	bool OnNotifyTeamSkillLearn(HostID remote, RmiContext rmiContext, byte result, STEAMSKILL TeamSkill, int UseCash, int TotalCash, STEAMSKILL BonusSkill)
	{
		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "TEAM SKILL(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), UseCash);

			MonoSingleton<UserInfo>.Instance.CashInfo.iCash = TotalCash;


			UILobby_TeamSkill teamSkillUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_TEAMSKILL).GetComponent<UILobby_TeamSkill>();
			teamSkillUI.RecvTeamSkillLearn(TeamSkill, BonusSkill);

			// Mission
			switch ( TeamSkill.iSkillIndex )
			{
				case 1:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL1, 1);
					break;
				case 2:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL2, 1);
					break;
				case 3:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL3, 1);
					break;
				case 4:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL4, 1);
					break;
				case 5:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL5, 1);
					break;
				case 6:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL6, 1);
					break;
				case 7:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL7, 1);
					break;
				case 8:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL8, 1);
					break;
				case 9:
					MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_TEAMSKILL9, 1);
					break;
			}

		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ALREADY_ATTACH_SKILL, T_ID.ERR_TEAMSKILL_INDEX, T_ID.ERR_TEAMSKILL_LEVEL, T_ID.ERR_SHORT_OF_CASH);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Only BuyType 2 is logged as a cash spend. The shop panel receives the type, mercenary and
	/// TotalValue either way, and both mercenary missions count.
	/// </summary>
	bool OnNotifyBuyMercenary(HostID remote, RmiContext rmiContext, byte result, byte BuyType, SMERCENARY Mercenary, int TotalValue)
	{
		if ( result == 1 )
		{
			if ( BuyType == 2 )
			{
				// GA
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "SHOP[MERC BUY](-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalValue - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
			}

			UICashShop shopUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();

			if ( shopUI != null )
			{
				shopUI.ReceiveBuyMercenary(BuyType, Mercenary, TotalValue);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_MERC_GET, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_MERC_GET, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MERCENARY_IS_MAX, T_ID.ERR_BUY_TYPE, T_ID.ERR_SHORT_OF_CASH_HEART);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Same shape as the mercenary purchase: only BuyType 2 is logged, and the item missions count
	/// on every success.
	/// </summary>
	bool OnNotifyBuyItem(HostID remote, RmiContext rmiContext, byte result, byte BuyType, SITEM Item, int TotalValue)
	{
		if ( result == 1 )
		{
			if ( BuyType == 2 )
			{
				// GA
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "SHOP[ITEM BUY](-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalValue - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
			}

			UICashShop shopUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();

			if ( shopUI != null )
			{
				shopUI.ReceiveBuyItem(BuyType, Item, TotalValue);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_ITEM_GET, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_ITEM_GET, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_ITEM_IS_MAX, T_ID.ERR_BUY_TYPE, T_ID.ERR_SHORT_OF_CASH_HEART);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Only BuyType 2 is logged; the shop gets TotalPotion and TotalValue, and no mission counts.
	/// </summary>
	bool OnNotifyBuyGamePotion(HostID remote, RmiContext rmiContext, byte result, byte BuyType, int BuyPotion, short TotalPotion, int TotalValue)
	{
		if ( result == 1 )
		{
			if ( BuyType == 2 )
			{
				// GA
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "SHOP[POTION BUY](-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalValue - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
			}

			UICashShop shopUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();

			if ( shopUI != null )
			{
				shopUI.ReceiveBuyGamePotion(BuyType, TotalPotion, TotalValue);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_BUY_TYPE, T_ID.ERR_SHORT_OF_CASH_HEART);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Gold gained is TotalGold minus iGold and cash spent is TotalCash minus iCash, both read
	/// before the shop gets the totals. The gold analytics event logs BuyGold as sent.
	/// </summary>
	bool OnNotifyBuyGameGold(HostID remote, RmiContext rmiContext, byte result, byte BuyType, int BuyGold, int TotalGold, int TotalCash)
	{
		if ( result == 1 )
		{
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_GOLD_GET, TotalGold - MonoSingleton<UserInfo>.Instance.CashInfo.iGold);

			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "SHOP[GOLD BUY](-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalCash - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);
			MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "SHOP[GOLD BUY](+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), BuyGold);

			UICashShop shopUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();

			if ( shopUI != null )
			{
				shopUI.ReceiveBuyGameGold(BuyType, TotalGold, TotalCash);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_BUY_TYPE, T_ID.ERR_SHORT_OF_CASH);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Hands the server's payload string to BillingManager on success; failures show the raw code.
	/// </summary>
	bool OnNotifyPublishPayload(HostID remote, RmiContext rmiContext, byte result, string Payload)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<BillingManager>.Instance.Recv_Payload(Payload);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format("OnNotifyPublishPayload - {0}", result), null );
		}

		return true;
	}

	/// <summary>
	/// Market purchase check. On success BuyPackage is stored in UserInfo before BillingManager
	/// applies the totals. Failure codes 0 and 2 to 6 each pick a billing text; any other code
	/// shows an empty message.
	/// </summary>
	bool OnNotifyVerifyMarketInApp(HostID remote, RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, SBUYPACKAGE BuyPackage)
	{
		LogManager.Log("[Recv] OnNotifyVerifyMarketInApp - {0} | {1}, {2}, {3}, {4}", result, ProductID, TotalPotion, TotalGold, TotalCash);

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UserInfo>.Instance.BuyPackageInfo = BuyPackage;

			MonoSingleton<BillingManager>.Instance.Recv_VerifyMarketInApp(ProductID, TotalPotion, TotalGold, TotalCash, BuyPackage);
		}
		else
		{
			string textMessage = string.Empty;

			if ( result == 0 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_BUY_FAILED);
			}
			else if ( result == 2 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_PURCHASE);
			}
			else if ( result == 3 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_CANCEL);
			}
			else if ( result == 4 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_USED);
			}
			else if ( result == 5 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_NOT_APPLY_PRODUCT);
			}
			else if ( result == 6 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_EXCESS_BUY_COUNT);
			}

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Store variant of the check. BuyPackageInfo is not stored here, and codes 2 to 5 pick
	/// different texts from the market handler.
	/// </summary>
	bool OnNotifyVerifyStoreInApp(HostID remote, RmiContext rmiContext, byte result, string ProductID, int TotalPotion, int TotalGold, int TotalCash, SBUYPACKAGE BuyPackage)
	{
		LogManager.Log("[Recv] OnNotifyVerifyStoreInApp - {0} | {1}, {2}, {3}, {4}", result, ProductID, TotalPotion, TotalGold, TotalCash);

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<BillingManager>.Instance.Recv_VerifySotretInApp(ProductID, TotalPotion, TotalGold, TotalCash, BuyPackage);
		}
		else
		{
			string textMessage = string.Empty;

			if ( result == 0 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_BUY_FAILED);
			}
			else if ( result == 2 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_BUY_INFO);
			}
			else if( result == 3 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_NOT_APPLY_PRODUCT);
			}
			else if ( result == 4 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_PRODUCT_INFO);
			}
			else if ( result == 5 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_PURCHASE);
			}
			else if ( result == 6 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERROR_BILLING_EXCESS_BUY_COUNT);
			}

			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Success forwards the recommended users to the friend panel; failure shows the raw code.
	/// LOADING_WAIT closes after either branch.
	/// </summary>
	bool OnNotifyFriendRecommand(HostID remote, RmiContext rmiContext, byte result, int count, FastArray<SFRIEND_S> userList )
	{
		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).SendMessage("ReceiveRecommendFirend", userList, SendMessageOptions.RequireReceiver);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyFriendRecommand - " + result, null );
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// The friend panel, when it exists, receives every reply, failures included. Only success
	/// notifies the other-user panel, and only failure shows an error.
	/// </summary>
	bool OnNotifyFriendAdd(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if( MonoSingleton<UIManager>.Instance.IsExistPanel(G_ID.LOBBY_FRIEND))
		{
			UILobby_Friend friend = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();

			if ( friend != null )
			{
				friend.ReceiveAddFriend(FriendIndex, result);
			}
		}

		if ( result == 1 )
		{
			if( MonoSingleton<UIManager>.Instance.IsExistPanel(G_ID.LOBBY_OTHER_USERINFO_SYSTEM) )
			{
				UILobby_Other_Userinfo_System userSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_OTHER_USERINFO_SYSTEM).GetComponent<UILobby_Other_Userinfo_System>();
				if ( userSystem != null )
				{
					userSystem.OnNotifyFriendAdd();
				}
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_MAX_FRIEND, T_ID.ERR_NOT_FOUND_FRIEND);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		return true;
	}

	/// <summary>
	/// The friend panel gets every reply; an error box follows only when result is not 1.
	/// </summary>
	bool OnNotifyFriendAddResult(HostID remote, RmiContext rmiContext, byte result, bool Accept, int FriendIndex)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		UILobby_Friend friendScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();
		friendScript.ReceiveAddResult(result, Accept, FriendIndex);

		if ( result != 1 )
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_TARGET_FRIEND_IS_MAX, 
													T_ID.ERR_TARGET_INFO_REFRESH, T_ID.ERR_FRIEND_INVITATION_DELETE, T_ID.ERR_MAX_FRIEND);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		return true;
	}

	/// <summary>
	/// Result 2 has its own limit text; every other failure shows the raw code.
	/// </summary>
	bool OnNotifyFriendDelete(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).SendMessage("ReceiveDeleteFriend", FriendIndex, SendMessageOptions.RequireReceiver);
		}
		else if ( result == 2 )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, TextTranslation.GetText(T_ID.ERR_DELETE_FRIEND_LIMIT), null );
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyFriendDelete - " + result, null );
		}

		return true;
	}

	/// <summary>
	/// Stores the server's heart total, then notifies the map friend panel if it is active,
	/// otherwise the friend panel with the friend index.
	/// </summary>
	bool OnNotifyFriendSendHeart(HostID remote, RmiContext rmiContext, byte result, int FriendIndex, short TotalHeart)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UserInfo>.Instance.CashInfo.iHeart = TotalHeart;

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MAP_FRIEND_SYSTEM) )
			{
				MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP_FRIEND_SYSTEM).SendMessage("ReceiveSendHeart", SendMessageOptions.RequireReceiver);
			}		
			else
			{
				MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).SendMessage("ReceiveSendHeart", FriendIndex, SendMessageOptions.RequireReceiver);
			}

			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_TYPE_FRIEND_HEART, 1);
			MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_DAILY_FRIEND_HEART, 1);
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_FRIEND_INFO, T_ID.ERR_TIME_NO_OVER, T_ID.ERR_TIME_REFRESH_FAILED, T_ID.ERR_POST_DELETE_FAILED);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		return true;
	}

	/// <summary>
	/// One chunk of mail. The first chunk after an End clears MailList; each post is then stored
	/// under its iPostIndex.
	/// </summary>
	bool OnNotifyPostBoxList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SPOST> Post)
	{
		if ( _isPostRecvEnd )
		{
			MonoSingleton<UserInfo>.Instance.MailList.Clear();
			_isPostRecvEnd = false;
		}
		for( int i = 0; i < Post.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.MailList.Add(Post[i].iPostIndex, Post[i]);
		}

		return true;
	}

	/// <summary>
	/// Runs the refresh only when an Add began this list. If End arrives with no Add before it,
	/// MailList is neither cleared nor refreshed in the UI. The receive timer restarts and the wait
	/// panel closes either way.
	/// </summary>
	bool OnNotifyPostBoxList_End(HostID remote, RmiContext rmiContext)
	{
		if ( !_isPostRecvEnd )
		{
			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MAIL) )
			{
				UILobby_Mail mailScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAIL).GetComponent<UILobby_Mail>();
				mailScript.UpdatePostBox();
			}

			if ( MonoSingleton<UserInfo>.Instance.MailList.Count > 0 )
			{
				MonoSingleton<UIManager>.Instance.SendByOpenUI("UpdateNewMail", true);
			}
		}

		_isPostRecvEnd = true;

		MonoSingleton<UserInfo>.Instance.LastMailRecvCheck.Reset();
		MonoSingleton<UserInfo>.Instance.LastMailRecvCheck.Start();
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Mail claim. Result codes below 10 go through GetPacketErr, 10 and 11 get their own texts,
	/// and 12 or more show an empty box.
	/// </summary>
	bool OnNotifyPostBoxGetPost(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, int AddValue, int TotalValue)
	{
		UILobby_Mail mailScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAIL).GetComponent<UILobby_Mail>();

		if ( result == 1 )
		{
			mailScript.ReceiveGetPost(Type, PostIndex, AddValue, TotalValue);
		}
		else
		{
			mailScript.IsAllReceive = false;

			string textMessage = string.Empty;
			if ( result < 10 )
			{
				textMessage = Utility.GetPacketErr(result, T_ID.ERR_POST_KIND, T_ID.ERR_MERCENARY_CREATE, T_ID.ERR_ITEM_CREATE, T_ID.ERR_NO_HAVE_SLOT );	
			}
			else if ( result == 10 )
			{
				textMessage = TextTranslation.GetText(T_ID.ERR_MAIL_SELECT_KIT_INFO);
			}
			else if ( result == 11 )
			{
				textMessage = TextTranslation.GetText(T_ID.MSG_WARNING_MAX_HEART);
			}
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		// While IsAllReceive is true a successful claim leaves the wait panel open. A failure
		// clears the flag first, so the panel closes here.
		if ( !mailScript.IsAllReceive )
		{
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}

		return true;
	}

	/// <summary>
	/// A claimed item is shown in the pick panel and added to inventory under its slot, and listed
	/// as new.
	/// </summary>
	bool OnNotifyPostBoxGetItem(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, SITEM AddItem)
	{
		UILobby_Mail mailScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAIL).GetComponent<UILobby_Mail>();

		if ( result == 1 )
		{
			mailScript.ReceiveGetPost(Type, PostIndex, 0, 0);

			// Add Item
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().ShowItem(AddItem, false);

			MonoSingleton<UserInfo>.Instance.InventoryItems.Add(AddItem.iPosx, AddItem);
			MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(AddItem.iPosx);
		}
		else
		{
			mailScript.IsAllReceive = false;

			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_TYPE, T_ID.ERR_ITEM_POS, T_ID.ERR_ITEM_ADD, T_ID.ERR_POST_DELETE);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		if ( !mailScript.IsAllReceive )
		{
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}				

		return true;
	}

	/// <summary>
	/// A claimed mercenary is shown, stored under its slot and listed as new. Its book bit is then
	/// checked and set as in the battle reward path.
	/// </summary>
	bool OnNotifyPostBoxGetMercenary(HostID remote, RmiContext rmiContext, byte result, byte Type, int PostIndex, SMERCENARY AddMercenary)
	{
		UILobby_Mail mailScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAIL).GetComponent<UILobby_Mail>();

		if ( result == 1 )
		{
			mailScript.ReceiveGetPost(Type, PostIndex, 0, 0);

			// Add Mercenary
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().ShowMercenary(AddMercenary, false);

			MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(AddMercenary.iPosx, AddMercenary);
			MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(AddMercenary.iPosx);

			int arrayIndex = 0;
			int bitIndex = 0;
			arrayIndex = AddMercenary.iMercIndex/64; 
			bitIndex = AddMercenary.iMercIndex%64;

			if ( Utility.CheckBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex] ) == false )
			{
				MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(AddMercenary.iMercIndex);
				Utility.SetBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex], true );
			}
		}
		else
		{
			mailScript.IsAllReceive = false;

			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_TYPE, T_ID.ERR_MERCENARY_POS, T_ID.ERR_MERCENARY_ADD, T_ID.ERR_POST_DELETE);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}


		if ( !mailScript.IsAllReceive )
		{
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}

		return true;
	}

	/// <summary>
	/// A key post is reported to the mail panel as post type 5 with zero values; the wait panel
	/// follows the same IsAllReceive rule.
	/// </summary>
	bool OnNotifyKeyPostResult(HostID remote, RmiContext rmiContext, byte result, int PostIndex)
	{
		UILobby_Mail mailScript = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAIL).GetComponent<UILobby_Mail>();

		if ( result == 1 )
		{
			mailScript.ReceiveGetPost(5, PostIndex, 0, 0);
		}
		else
		{
			mailScript.IsAllReceive = false;
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyKeyPostResult - " + result, null );					
		}


		if ( !mailScript.IsAllReceive )
		{
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}

		return true;
	}

	/// <summary>
	/// Logs the cash difference, updates the map's cash and area state, and unlocks an achievement
	/// for area 2, 3 or 4 when iOpenType is not 0.
	/// </summary>
	bool OnNotifyAreaOpen(HostID remote, RmiContext rmiContext, byte result, int TotalCash, SAREAOPEN AreaInfo)
	{
		if ( result == 1 )
		{
			// GA
			MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "TEMA OPEN(-)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), TotalCash - MonoSingleton<UserInfo>.Instance.CashInfo.iCash);

			UICashItemInfo cashBase = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UICashItemInfo>();
			cashBase.UpdateUserCash(TotalCash);
			
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).SendMessage("ReceiveAreaOpen", AreaInfo, SendMessageOptions.RequireReceiver);

			if ( AreaInfo.iArea == 2 && AreaInfo.iOpenType != 0 )
			{
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_THIRSTY_FOR_CROWN);
			}
			else if ( AreaInfo.iArea == 3 && AreaInfo.iOpenType != 0 )
			{
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_DEADLY_BLAZE);
			}
			else if ( AreaInfo.iArea == 4 && AreaInfo.iOpenType != 0 )
			{
				MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_WINTER_IS_COMING);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_OPEN_TYPE, T_ID.ERR_THEMA_INFO, T_ID.ERR_ALREADY_OPEN_THEMA, T_ID.ERR_SHORT_OF_KEY, T_ID.ERR_SHORT_OF_CASH );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );	
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Success passes the friend index to the key help panel; failure shows the raw code.
	/// </summary>
	bool OnNotifyKeyPostSend(HostID remote, RmiContext rmiContext, byte result, int FriendIndex)
	{
		if( result == 1)
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_KEY_HELP_SEND).SendMessage("RecevieSend", FriendIndex, SendMessageOptions.RequireReceiver);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyKeyPostSend - " + result, null );
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Stores the chosen position in CharInfo.iTactics on success.
	/// </summary>
	bool OnNotifyCharPosition(HostID remote, RmiContext rmiContext, byte result, byte Position)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			MonoSingleton<UserInfo>.Instance.CharInfo.iTactics = Position;
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyCharPosition - " + result, null );
		}

		return true;
	}

	/// <summary>
	/// Clears the last viewed user's info, mercenaries and skills before the reply is checked. On
	/// success it sorts equipment as the duel handlers do, closes chat and every other UI but the
	/// other-user system panel, and hands that panel the info. Mercenaries and skills follow
	/// through their own handlers, and OnNotifyOtherUserInfo_End closes the wait panel.
	/// </summary>
	bool OnNotifyOtherUserInfo(HostID remote, RmiContext rmiContext, byte result, int UserIndex, SOTHERUSERINFO OtherUserInfo)
	{
		MonoSingleton<GameManager>.Instance.OtherUserInfo = null;
		MonoSingleton<GameManager>.Instance.OtherMercenarys.Clear();
		MonoSingleton<GameManager>.Instance.OtherUserSkill.Clear();

		if ( result == 1 )
		{
			SITEM [] SortItems = new SITEM[6];
			for(int i = 0; i < 6; i++)
			{
				if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_HELMET)
					SortItems[0] = OtherUserInfo.sEquip[i];
				else if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_ARMOR)
					SortItems[1] = OtherUserInfo.sEquip[i];
				else if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_BOOTS)
					SortItems[2] = OtherUserInfo.sEquip[i];
				else if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_GLOVES)
					SortItems[3] = OtherUserInfo.sEquip[i];
				else if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_RIGHT_HAND)
					SortItems[4] = OtherUserInfo.sEquip[i];
				else if(OtherUserInfo.sEquip[i].iEquipPosx == (byte)eEquipPos.EQUIPPOS_LEFT_HAND)
					SortItems[5] = OtherUserInfo.sEquip[i];
			}
			OtherUserInfo.sEquip = SortItems;
			
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.CHATTING, false );

			MonoSingleton<UIManager>.Instance.CloseAllUI( G_ID.LOBBY_OTHER_USERINFO_SYSTEM );			

			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USERINFO_SYSTEM).GetComponent<UILobby_Other_Userinfo_System>().SetOtherUserInfo( OtherUserInfo );
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyOtherUserInfo - " + result, null );
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}

		return true;
	}

	/// <summary>
	/// Every mercenary goes into OtherMercenarys. Those whose iDeckBit has the bit numbered
	/// OtherUserInfo.iLastDeck set are also shown, numbered 0, 1, 2… in arrival order. The loop
	/// runs to count, not Mercenary.Count.
	/// </summary>
	bool OnNotifyOtherUserMercenary(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCENARY> Mercenary)
	{
		UILobby_Other_Userinfo userInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_OTHER_USERINFO).GetComponent<UILobby_Other_Userinfo>();

		if ( userInfo != null )
		{
			byte idx = 0;
			for( int i = 0; i < count; i++ )
			{
				MonoSingleton<GameManager>.Instance.OtherMercenarys.Add(Mercenary[i]);

				if ( Utility.CheckBit(MonoSingleton<GameManager>.Instance.OtherUserInfo.iLastDeck, ref Mercenary[i].iDeckBit) )
				{
					userInfo.SetOtherMercenary(Mercenary[i], idx++);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Starts the other-user panel's end-of-loading step only if that panel is active.
	/// </summary>
	bool OnNotifyOtherUserInfo_End(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_OTHER_USERINFO) )
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_OTHER_USERINFO).GetComponent<UILobby_Other_Userinfo>().StartLoadingEnd();

		return true;
	}

	/// <summary>
	/// Appends to OtherUserSkill, which OnNotifyOtherUserInfo cleared.
	/// </summary>
	bool OnNotifyOtherUserSkill(HostID remote, RmiContext rmiContext, int count, FastArray<SCHARSKILL> Skill)
	{
		for ( int i = 0; i < Skill.Count; i++ )
		{
			MonoSingleton<GameManager>.Instance.OtherUserSkill.Add(Skill[i]);
		}

		return true;
	}

	/// <summary>
	/// Replaces the whole potion struct; the stage, duel and tower handlers re-request it after
	/// their replies.
	/// </summary>
	bool OnNotifyPotionInfo(HostID remote, RmiContext rmiContext, byte result, SPOTIONINFO sPotionInfo)
	{
		if ( result == 1 )
		{
			MonoSingleton<UserInfo>.Instance.CashInfo.sPotion = sPotionInfo;
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, "[Failed] OnNotifyCharPosition - " + result, null );
		}

		return true;
	}

	/// <summary>
	/// Loop bound is count, not CharMission.Count; each entry goes through MissionManager.Set.
	/// </summary>
	bool OnMissionList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SMISSIONINFO> CharMission)
	{
		for ( int i = 0; i < count; i++ )
		{
			MonoSingleton<MissionManager>.Instance.Set(CharMission[i]);
		}

		return true;
	}

	bool OnMissionList_End(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Only completions for this user are applied; the wait panel closes either way.
	/// </summary>
	bool OnNotifyMissionComplete(HostID remote, RmiContext rmiContext, int UserIndex, SMISSIONINFO CompleteMission)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if( UserIndex == MonoSingleton<UserInfo>.Instance.iUserIndex)
		{
			MonoSingleton<MissionManager>.Instance.Set(CompleteMission);

			MonoSingleton<MissionManager>.Instance.Add_CompleteMission(CompleteMission);

			if ( CompleteMission.iType == 601 ) // 누적 업적 달성 포인트
			{
				// Sums nMission_Amount over steps 1 to iStep - 1 from tb_mission and unlocks the
				// one achievement for the highest band reached. Example: iStep 4 with amounts 20,
				// 30 and 100 sums 150, which reaches only the 50 band.
				int iAchiveMentPoint = 0;
				for ( int i = 1; i < CompleteMission.iStep; i++ )
				{
					iAchiveMentPoint += tb_mission.GetMissionInfo_MissionType( CompleteMission.iType, i ).nMission_Amount;
				}

				if ( iAchiveMentPoint >= 1000 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_COMPLETE_SET);
				}
				else if ( iAchiveMentPoint >= 500 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_I_WANT_YOU);
				}
				else if ( iAchiveMentPoint >= 200 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_EPIC_BUDDIES);
				}
				else if ( iAchiveMentPoint >= 50 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_TEAM_EFFORT);
				}
			}
			else if ( CompleteMission.iType == 701 ) // 누적 재화 획득
			{
				// Same sum and bands for type 701, with a different set of achievements.
				int iAchiveMentPoint = 0;
				for ( int i = 1; i < CompleteMission.iStep; i++ )
				{
					iAchiveMentPoint += tb_mission.GetMissionInfo_MissionType( CompleteMission.iType, i ).nMission_Amount;
				}

				if ( iAchiveMentPoint >= 1000 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_TREASURE_HUNTER);
				}
				else if ( iAchiveMentPoint >= 500 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_GREEDY_GOBLIN);
				}
				else if ( iAchiveMentPoint >= 200 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_COLLECTOR_OF_TIME);
				}
				else if ( iAchiveMentPoint >= 50 )
				{
					MonoSingleton<GameManager>.Instance.Achievement_Unlock(GameSetting.AC_AUCTIONEER);
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Mission reward reply. cashBase is the achievement panel's UICashItemInfo if that panel is
	/// active, else the day quest panel's, else null. After showing the reward, NewMission replaces
	/// the finished one, and a finished daily or weekly mission counts toward the weekly or monthly
	/// mission.
	/// </summary>
	bool OnNotifyMissionReward(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, int AddValue, int TotalValue, SMISSIONINFO NewMission)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			UICashItemInfo cashBase = null;

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_ACHIEVEMENT) )
			{
				cashBase = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).GetComponent<UICashItemInfo>();
			}
			else if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_DAYQUEST) )
			{
				cashBase = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).GetComponent<UICashItemInfo>();
			}

			if ( RewardType == 2 )
			{
				// GA
				MonoSingleton<GameManager>.Instance.GA_LogEvent("CASH", "MISSION(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format( TextTranslation.GetText(T_ID.NOTE_GET_CASH), AddValue ), null );
				cashBase.UpdateUserCash(TotalValue);
			}
			else if ( RewardType == 3 )
			{
				// GA
				MonoSingleton<GameManager>.Instance.GA_LogEvent("GOLD", "MISSION", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), AddValue);
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format( TextTranslation.GetText(T_ID.NOTE_GET_GOLD), AddValue ), null );
				cashBase.UpdateGold(TotalValue);
			}
			else if ( RewardType == 6 )
			{
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format( TextTranslation.GetText(T_ID.NOTE_GET_POTION), AddValue ), null );
				MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion = (short)TotalValue;
				cashBase.UpdateUserGamePotion();
			}
			else if ( RewardType == 7 )
			{
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, string.Format( TextTranslation.GetText(T_ID.NOTE_GET_HEART), AddValue ), null );
				cashBase.UpdateUserHeart((short)TotalValue);
			}

			if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION) )
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("End_Mission", SendMessageOptions.RequireReceiver);
			}

			MonoSingleton<MissionManager>.Instance.Set(NewMission);

			// The hundreds digit of iType gives the period. Example: 105 / 100 is 1 and 230 / 100
			// is 2, since integer division drops the remainder.
			int iMissionType = NewMission.iType / 100;
			if ( iMissionType == 1 ) // 일간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_COMPLETE_DAILY, 1);
			}
			else if ( iMissionType == 2 ) // 주간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_MONTHLY_COMPLETE_WEEKLY, 1);
			}

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_DAYQUEST) )
			{
				MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("UpdateComplite", SendMessageOptions.RequireReceiver);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(result, T_ID.ERR_NO_COMPLETE_ACHIEVEMENT, T_ID.ERR_ACHIEVEMENT_INFO, T_ID.ERR_REWARD_INFO, T_ID.ERR_MERCENARY_CREATE, T_ID.ERR_MERCENARY_IS_MAX, T_ID.ERR_ITEM_CREATE, T_ID.ERR_ITEM_IS_MAX );
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );					
		}

		return true;
	}

	bool OnNotifyMissionRewardItem(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, SITEM AddItem, SMISSIONINFO NewMission)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION) )
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("End_Mission", SendMessageOptions.RequireReceiver);
			}

			MonoSingleton<MissionManager>.Instance.Set(NewMission);

			int iMissionType = NewMission.iType / 100;
			if ( iMissionType == 1 ) // 일간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_COMPLETE_DAILY, 1);
			}
			else if ( iMissionType == 2 ) // 주간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_MONTHLY_COMPLETE_WEEKLY, 1);
			}

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_DAYQUEST) )
			{
				MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("UpdateComplite", SendMessageOptions.RequireReceiver);
			}

			// Add Item
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().ShowItem(AddItem, false);

			MonoSingleton<UserInfo>.Instance.InventoryItems.Add(AddItem.iPosx, AddItem);
			MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Add(AddItem.iPosx);

			// Mission 405 step 2 opens the ITEM_UP forced tutorial unless it has already been
			// played.
			if ( MissionType == 405 && Step == 2 )
			{
				if ( !MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.ITEM_UP) )
				{
					MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.ITEM_UP);
				}
			}
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, "OnNotifyMissionRewardItem - " + result, null );					
		}

		return true;
	}

	bool OnNotifyMissionRewardMercenary(HostID remote, RmiContext rmiContext, byte result, int MissionType, byte Step, byte RewardType, SMERCENARY AddMercenary, SMISSIONINFO NewMission)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			if ( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION) )
			{
				MonoSingleton<TutorialManager>.Instance.SendMessage("End_Mission", SendMessageOptions.RequireReceiver);
			}

			MonoSingleton<MissionManager>.Instance.Set(NewMission);

			int iMissionType = NewMission.iType / 100;
			if ( iMissionType == 1 ) // 일간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_WEEKLY_COMPLETE_DAILY, 1);
			}
			else if ( iMissionType == 2 ) // 주간
			{
				MonoSingleton<MissionManager>.Instance.AddMission(eMissionType.MISSION_MONTHLY_COMPLETE_WEEKLY, 1);
			}

			if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_DAYQUEST) )
			{
				MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_DAYQUEST).SendMessage("UpdateComplite", SendMessageOptions.RequireReceiver);
			}

			// Add Mercenary
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM).GetComponent<UIShop_PickItem>().ShowMercenary(AddMercenary, false);

			MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(AddMercenary.iPosx, AddMercenary);
			MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(AddMercenary.iPosx);

			int arrayIndex = 0;
			int bitIndex = 0;
			arrayIndex = AddMercenary.iMercIndex/64; 
			bitIndex = AddMercenary.iMercIndex%64;

			if ( Utility.CheckBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex] ) == false )
			{
				MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(AddMercenary.iMercIndex);
				Utility.SetBit( bitIndex, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[arrayIndex], true );
			}	

			// Mission 405 step 1 opens the MERC_UP forced tutorial unless it has already been
			// played.
			if ( MissionType == 405 && Step == 1 )
			{
				if ( !MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.MERC_UP) )
				{
					MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.MERC_UP);
				}
			}
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, "OnNotifyMissionRewardMercenary - " + result, null );					
		}

		return true;
	}

	/// <summary>
	/// Daily missions reset on every call. Weekly ones also reset on a Monday and monthly ones on
	/// day 1, judged by the device's UTC clock when the message arrives. Mission data is then
	/// rebuilt.
	/// </summary>
	bool OnNotifyMidnight(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<MissionManager>.Instance.UpdateInit_Day();
		if ( System.DateTime.UtcNow.DayOfWeek == System.DayOfWeek.Monday )
		{
			MonoSingleton<MissionManager>.Instance.UpdateInit_Week();
		}							
		if ( System.DateTime.UtcNow.Day == 1 )
		{
			MonoSingleton<MissionManager>.Instance.UpdateInit_Month();
		}				

		MonoSingleton<MissionManager>.Instance.SetMissionData();

		return true;
	}

	/// <summary>
	/// Stores the attendance state, opens the reward box with TempStorage.cAttendInfo and the
	/// attendance panel, re-requests the post box list and refreshes the lobby's new-icon markers.
	/// </summary>
	bool OnNotifyAttendanceReward(HostID remote, RmiContext rmiContext, byte result, SATTENDANCE sAttendanceInfo, byte RewardType, byte RewardValue, byte PremiumFlag)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( result == 1 )
		{
			// MyData Update
			MonoSingleton<GameManager>.Instance.Attendance = sAttendanceInfo;

			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.ATTENDMESSAGEBOX).GetComponent<UIAttendMessageBox>().SetInfo(MonoSingleton<TempStorage>.Instance.cAttendInfo, RewardType, RewardValue, PremiumFlag, true);
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.ATTEND).GetComponent<UIAttend>().OnNotifyAttendanceReward();

			// SendPostBoxList
			NetBase_Request.Send(R_ID.RequestPostBoxList);
			MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY ).SendMessage("UpdateNewIcon", SendMessageOptions.RequireReceiver);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, "OnNotifyAttendanceReward - " + result, null );					
		}

		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.ATTEND).GetComponent<UIAttend>();
		return true;
	}
	#endregion

	#region 로그인 / 첫접속 처리
	/// <summary>
	/// Binds the login replies: first logon, character creation and info, cash, merc help, next
	/// logon, account deletion, and the lists loaded after login.
	/// </summary>
	void AddReceiveDelegate_Login()
	{
		_S2CStub.NotifyFirstLogon				= OnNotifyFirstLogon;
		_S2CStub.NotifyCreateChar				= OnNotifyCreateChar;
		_S2CStub.NotifyCharInfo					= OnNotifyCharInfo;
		_S2CStub.NotifyCharCash					= OnNotifyCharCash;
		_S2CStub.NotifyMercHelpInfo				= OnNotifyMercHelpInfo;
		_S2CStub.NotifyNextLogon 				= OnNotifyNextLogon;
		_S2CStub.NotifyUserInfoDelete 			= OnNotifyUserInfoDelete;
		_S2CStub.NotifyUserInfoDeleteCancel		= OnNotifyUserInfoDeleteCancel;
		_S2CStub.SkillList_Add					= OnSkillListAdd;
		_S2CStub.SkillList_End					= OnSkillListEnd;
		_S2CStub.ItemList_Add					= OnItemListAdd;
		_S2CStub.ItemList_End					= OnItemListEnd;
		_S2CStub.MercenaryList_Add				= OnMercenaryListAdd;
		_S2CStub.MercenaryList_End				= OnMercenaryListEnd;
		_S2CStub.FriendList_Add					= OnFriendList_Add;
		_S2CStub.FriendList_End					= OnFriendList_End;
		_S2CStub.FriendRequestList_Add			= OnFriendRequestList_Add;
		_S2CStub.FriendRequestList_End			= OnFriendRequestList_End;
		_S2CStub.NotifyMercenaryBookInfo		= OnNotifyMercenaryBookInfo;
		_S2CStub.AreaOpenList_Add				= OnAreaOpenList_Add;
		_S2CStub.AreaOpenList_End				= OnAreaOpenList_End;
		_S2CStub.NotifyTeamSkillInfo			= OnNotifyTeamSkillInfo;
		_S2CStub.NotifyCharDuelInfo				= OnNotifyCharDuelInfo;
		_S2CStub.FriendDuelRank_Add				= OnFriendDuelRank_Add;
		_S2CStub.FriendDuelRank_End				= OnFriendDuelRank_End;
		_S2CStub.NotifyChangeUserType			= OnChangeUserType;
		_S2CStub.NotifyAttendanceInfo			= OnNotifyAttendanceInfo;
		_S2CStub.NotifyBuffEventList			= OnNotifyBuffEventList;
	}

	/// <summary>
	/// Login reply. Success stores the user index and credential, registers for push with the index
	/// as registration id, and continues in LoginManager.RecvFirstLogon. Result 4 sets bQuit so no
	/// reconnect follows, 6 offers to cancel account deletion, and other failures call
	/// RecvFailed_Login from the box.
	/// </summary>
	bool OnNotifyFirstLogon(HostID remote, RmiContext rmiContext, byte Result, int UserIndex, byte bCharacter, Guid credential)
	{
		if (Result == 1)
		{
				MonoSingleton<UserInfo>.Instance.iUserIndex = UserIndex;
				MonoSingleton<UserInfo>.Instance.Credential = credential;

				// The user index doubles as the push registration id, and both settings are sent
				// as ON.
				AndroidManager.GetInstance().registrationID = MonoSingleton<UserInfo>.Instance.iUserIndex.ToString();

				String pushSet = "ON";
				String piopSet = "ON";
				AndroidManager.GetInstance().setGCMinfo(pushSet, piopSet, AndroidManager.GetInstance().registrationID);
				AndroidManager.GetInstance().renbeviaServerCall();

				// Login continues in LoginManager.RecvFirstLogon, run as a coroutine on this
				// object with bCharacter passed through.
				StartCoroutine( MonoSingleton<LoginManager>.Instance.RecvFirstLogon(bCharacter) );
		}
		else 
		{
			string textMessage = Utility.GetPacketErr(Result, T_ID.ERR_ID_WARNING, T_ID.ERR_PW_WARNING, 
					T_ID.ERR_SAME_LOGIN, T_ID.ERR_BLOCK_USER, T_ID.NONE, T_ID.ERR_OAUTH_FACEBOOK, T_ID.ERR_FACEBOOK_ID, T_ID.ERR_USER_TYPE);
			if ( Result == 4 ) // ERR_BLOCK_USER
			{
				MonoSingleton<NetBase>.Instance.bQuit = true;

				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, MonoSingleton<GameManager>.Instance.Btn_CloseGame);
			}
			else if ( Result == 6 )
			{
				MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_ACCOUNT_OUT_CANCEL),
					MonoSingleton<LoginManager>.Instance.UserInfoDeleteCancel_OK, MonoSingleton<GameManager>.Instance.Btn_CloseGame );
			}
			else
			{
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, RecvFailed_Login);
			}
		}

		return true;
	}

	/// <summary>
	/// On success the deletion notice restarts the game from its button, and the saved login keys
	/// are removed from PlayerPrefs, so a restart finds no stored login.
	/// </summary>
	bool OnNotifyUserInfoDelete(HostID remote, RmiContext rmiContext, byte result, string deleteDate)
	{
		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, TextTranslation.GetText(T_ID.MSG_ACCOUNT_OUT), MonoSingleton<GameManager>.Instance.Btn_Restart);

			PlayerPrefs.DeleteKey("ID2");
			PlayerPrefs.DeleteKey("Password");
			PlayerPrefs.DeleteKey("Password2");
			PlayerPrefs.DeleteKey("AutoLogin");
			PlayerPrefs.DeleteKey("LoginType");
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, TextTranslation.GetText(T_ID.ERR_DB), null);				
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Success offers to log in again or close the game; failure shows the DB error. LOADING_WAIT
	/// closes either way.
	/// </summary>
	bool OnNotifyUserInfoDeleteCancel(HostID remote, RmiContext rmiContext, byte result)
	{
		if ( result == 1 )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, TextTranslation.GetText(T_ID.MSG_ACCOUNT_COUT_CANCEL_TO_INGAME), 
				MonoSingleton<LoginManager>.Instance.UserInfoDeleteCancel_Relogin, MonoSingleton<GameManager>.Instance.Btn_CloseGame);
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, TextTranslation.GetText(T_ID.ERR_DB), null);				
		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Success asks for character info with the user index stored by OnNotifyFirstLogon. Result 5
	/// shows the name length rule with MIN_NAME_LEN and MAX_NAME_LEN.
	/// </summary>
	bool OnNotifyCreateChar(HostID remote, RmiContext rmiContext, byte Result, int UserIndex)
	{
		if (Result == 1) 
		{
			NetBase_Request.Send(R_ID.RequestCharInfo, MonoSingleton<UserInfo>.Instance.iUserIndex);
		}
		else
		{
			string textMessage = string.Empty;
			if ( Result == 5 )
			{
				textMessage = string.Format(TextTranslation.GetText(T_ID.ERR_OVER_LENGTH_CHARACTERNAME), GameSetting.MIN_NAME_LEN, GameSetting.MAX_NAME_LEN);
			}
			else
			{
				textMessage = Utility.GetPacketErr(Result, T_ID.ERR_HAVE_CHARACTER, T_ID.ERR_DUPLICATE_NAME, T_ID.ERR_NOT_AVAILABLE_CHARACTER_NAME);
			}
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );

		}

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		return true;
	}

	/// <summary>
	/// Stores character, stage and tutorial data, copies level and last deck into TempStorage and
	/// picks a default difficulty before LoginManager.RecvCharInfo continues.
	/// </summary>
	bool OnNotifyCharInfo(HostID remote, RmiContext rmiContext, byte result, SCHARINFO CharInfo, SSTAGEINFO sStageInfo, long TutorialBit)
	{
		if ( result == 1 )
		{
			MonoSingleton<UserInfo>.Instance.CharInfo = CharInfo;
			MonoSingleton<UserInfo>.Instance.CharStageInfo = sStageInfo;
			MonoSingleton<UserInfo>.Instance.TutorialBit = TutorialBit;

			MonoSingleton<TempStorage>.Instance.UserLevel = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel;
			MonoSingleton<TempStorage>.Instance.DeckIndex = MonoSingleton<UserInfo>.Instance.CharInfo.iLastDeck;

			MonoSingleton<TempStorage>.Instance.DifficultyType = eStageType.eNormal;

			// Hard is picked only when the normal clear is a positive multiple of 20 and the hard
			// clear is 0 or not a multiple of 20. Example: normal 40 with hard 0 or 25 picks hard;
			// normal 40 with hard 20, or normal 35, stays normal.
			if ( sStageInfo.iClearStage > 0 && ( sStageInfo.iClearStage % 20) == 0 )
			{
				if ( sStageInfo.iHardClearStage == 0 || ( sStageInfo.iHardClearStage % 20) != 0 )
				{
					MonoSingleton<TempStorage>.Instance.DifficultyType = eStageType.eHard;
				}
			}

			MonoSingleton<LoginManager>.Instance.RecvCharInfo();
		}

		else 
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, "[Failed] OnNotifyCharInfo - " + result, null );
		}

		return true;
	}

	/// <summary>
	/// Stores cash and package info before BillingManager.Initialize, so billing starts with the
	/// current values.
	/// </summary>
	bool OnNotifyCharCash(HostID remote, RmiContext rmiContext, SCASHINFO _CashInfo, SBUYPACKAGE BuyPackage)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		MonoSingleton<UserInfo>.Instance.CashInfo = _CashInfo;
		MonoSingleton<UserInfo>.Instance.BuyPackageInfo = BuyPackage;

		// 3. Billing Char 정보 분석 완료 처리
		MonoSingleton<BillingManager>.Instance.Initialize();

		return true;
	}

	/// <summary>
	/// Stores the merc help flag and index that OnNotifyBattleStageEnd and the battle room read.
	/// </summary>
	bool OnNotifyMercHelpInfo(HostID remote, RmiContext rmiContext, bool MercHelpFlag, int MercIndex)
	{
		MonoSingleton<UserInfo>.Instance.IsMercHelp = MercHelpFlag;
		MonoSingleton<UserInfo>.Instance.HelpMercIndex = MercIndex;

		return true;
	}

	/// <summary>
	/// Re-login reply. Success resets the retry count, ends the reconnecting state set by
	/// OnLeaveServer and closes the wait panel. Failure retries after the reconnect delay, and the
	/// third failure in a row resets the count and shows a box whose callback resends
	/// RequestNextLogin.
	/// </summary>
	bool OnNotifyNextLogon(HostID remote, RmiContext rmiContext, byte Result)
	{
		if (Result == 1) 
		{
			_nReLoginCount = 0;

			MonoSingleton<GameManager>.Instance.IsReconnecting = false;
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );
		}
		else 
		{
			_nReLoginCount++;

			if ( _nReLoginCount >= 3 )
			{
				_nReLoginCount = 0;
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, "[Failed] OnNotifyNextLogon - " + Result, RecvFailed_NextLogin);
			}
			else
			{
				StartCoroutine( RecvFailed_NextLogin_Coroutine() );
			}
		}

		return true;
	}

	/// <summary>
	/// iUsePosx is a 1-based slot, with 0 meaning not equipped. Example: slot 2 stores the skill
	/// index at UseSkillIdx[1].
	/// </summary>
	bool OnSkillListAdd(HostID remote, RmiContext rmiContext, int count, FastArray<SCHARSKILL> CharSkill)
	{
		for ( int i = 0; i < CharSkill.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.CharSkills.Add(CharSkill[i].iSkillIndex, CharSkill[i]);

			byte useSlot = CharSkill[i].iUsePosx;
			if ( useSlot > 0 )
			{
				MonoSingleton<UserInfo>.Instance.UseSkillIdx[useSlot-1] = CharSkill[i].iSkillIndex;
			}
		}

		return true;
	}

	bool OnSkillListEnd(HostID remote, RmiContext rmiContext)
	{
		// This End and those of the item, mercenary, friend and friend duel lists, plus CharCash,
		// CharDuelInfo, AttendanceInfo and book info with MercIndex 0, each call
		// GameManager.RecvCharInfoPackets.
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		return true;
	}

	/// <summary>
	/// iEquipPosx is a 1-based equipment slot, 0 meaning unequipped. Example: 6 stores the item at
	/// CharUseItem[5].
	/// </summary>
	bool OnItemListAdd(HostID remote, RmiContext rmiContext, int count, FastArray<SITEM> CharItem)
	{
		for ( int i = 0; i < CharItem.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.InventoryItems.Add(CharItem[i].iPosx, CharItem[i]);

			byte useSlot = CharItem[i].iEquipPosx;
			if ( useSlot > 0 )
			{
				MonoSingleton<UserInfo>.Instance.CharUseItem[useSlot-1] = CharItem[i];
			}			
		}

		return true;
	}

	bool OnItemListEnd(HostID remote, RmiContext rmiContext)
	{
		// With nothing in slot index 5 (equipment position 6) after the list, a default weapon is
		// filled in with inventory slot 255.
		if ( MonoSingleton<UserInfo>.Instance.CharUseItem[5] == null )
		{
			SITEM item = new SITEM();
			// iClass is 1-based, so class 1 takes DefaultWeapon[0]. This reads CharInfo, so
			// OnNotifyCharInfo must have stored it before the item list ends.
			item.iItemIndex = GameSetting.DefaultWeapon[MonoSingleton<UserInfo>.Instance.CharInfo.iClass - 1];
			item.iPosx = 255;
			item.iEquipPosx = 6;

			MonoSingleton<UserInfo>.Instance.CharUseItem[5] = item;
		}

		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		return true;
	}

	/// <summary>
	/// Stores each mercenary under its inventory slot iPosx.
	/// </summary>
	bool OnMercenaryListAdd(HostID remote, RmiContext rmiContext, int count, FastArray<SMERCENARY> Mercenary)
	{
		for ( int i = 0; i < Mercenary.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary[i].iPosx, Mercenary[i]);
		}

		return true;
	}

	bool OnMercenaryListEnd(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		return true;
	}

	/// <summary>
	/// Any friend of type 3 sets IsNewGameFriend and type 4 sets IsNewSNSFriend. Every friend is
	/// stored under its user index, the key OnNotifyBattleStageStart looks up.
	/// </summary>
	bool OnFriendList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SFRIEND> Friend)
	{
		for ( int i = 0; i < Friend.Count; i++ )
		{
			if ( Friend[i].iFriendType == 3 )
			{
				MonoSingleton<UserInfo>.Instance.IsNewGameFriend = true;
			}
			else if( Friend[i].iFriendType == 4)
			{
				MonoSingleton<UserInfo>.Instance.IsNewSNSFriend = true;
			}

			MonoSingleton<UserInfo>.Instance.FriendAll.Add(Friend[i].iUserIndex, Friend[i]);
		}

		return true;
	}

	bool OnFriendList_End(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		return true;
	}

	/// <summary>
	/// Adds each requester id only once.
	/// </summary>
	bool OnFriendRequestList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<string> FriendID)
	{
		for ( int i = 0; i < FriendID.Count; i++ )
		{
			if ( MonoSingleton<UserInfo>.Instance.AddFriendList.Contains(FriendID[i]) == false )
			{
				MonoSingleton<UserInfo>.Instance.AddFriendList.Add(FriendID[i]);
			}
		}

		return true;
	}

	bool OnFriendRequestList_End(HostID remote, RmiContext rmiContext)
	{
		return true;
	}

	/// <summary>
	/// Book info. MercIndex 0 is the login-time form and counts as a login packet. Both book arrays
	/// are replaced on every call, which the reward handlers' bit checks then read.
	/// </summary>
	bool OnNotifyMercenaryBookInfo(HostID remote, RmiContext rmiContext, SBOOKINFO sBookInfo, int MercIndex, byte Type, int Count)
	{
		if ( MercIndex == 0 )
		{
			MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();
		}

		MonoSingleton<UserInfo>.Instance.Book_MercGain = sBookInfo.pMercGain;
		MonoSingleton<UserInfo>.Instance.Book_Complete = sBookInfo.pComplete;

		// With a tutorial open and a real MercIndex, the first index is kept and counts
		// accumulate. Outside BattleScene they are shown and reset; inside it they wait for a
		// later call outside battle. The post box list is re-requested either way.
		if ( !MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.NONE) && MercIndex > 0 )
		{
			if ( MonoSingleton<GameManager>.Instance.Merc30Index == 0 )
			{
				MonoSingleton<GameManager>.Instance.Merc30Index = MercIndex;
			}
			MonoSingleton<GameManager>.Instance.Merc30Count += Count;

			SceneBase currScene = MonoSingleton<SceneManager>.Instance.GetCurrentScene();
			if ( currScene != null && currScene.name != "BattleScene" )
			{
				MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LVUP).GetComponent<UILobby_Mercenary_Lvup>().SetTextMerc(MonoSingleton<GameManager>.Instance.Merc30Index, MonoSingleton<GameManager>.Instance.Merc30Count);
				MonoSingleton<GameManager>.Instance.Merc30Index = 0;
				MonoSingleton<GameManager>.Instance.Merc30Count = 0;
			}


			NetBase_Request.Send(R_ID.RequestPostBoxList);
		}

		return true;
	}

	/// <summary>
	/// Updates an area already known and adds a new one, so repeated lists overwrite instead of
	/// duplicating.
	/// </summary>
	bool OnAreaOpenList_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SAREAOPEN> AreaInfo)
	{
		for( int i = 0; i < AreaInfo.Count; i++ )
		{
			if ( MonoSingleton<UserInfo>.Instance.SareaOpen.ContainsKey(AreaInfo[i].iArea) == true )
			{
				MonoSingleton<UserInfo>.Instance.SareaOpen[AreaInfo[i].iArea] = AreaInfo[i];
			}
			else
			{
				MonoSingleton<UserInfo>.Instance.SareaOpen.Add(AreaInfo[i].iArea, AreaInfo[i]);
			}
		}

		return true;
	}

	bool OnAreaOpenList_End(HostID remote, RmiContext rmiContext)
	{
		return true;
	}

	bool OnNotifyTeamSkillInfo(HostID remote, RmiContext rmiContext, int count, FastArray<STEAMSKILL> TeamSkill)
	{
		// Cleared first, so the list always matches the server's latest set.
		MonoSingleton<UserInfo>.Instance.TeamSkills.Clear();
		for( int i = 0; i < TeamSkill.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.TeamSkills.Add(TeamSkill[i].iSkillIndex, TeamSkill[i]);
		}

		return true;
	}

	/// <summary>
	/// Also stamps TimePvpClose with the current UTC time.
	/// </summary>
	bool OnNotifyCharDuelInfo(HostID remote, RmiContext rmiContext, SCHARDUEL sDuelInfo)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		MonoSingleton<UserInfo>.Instance.CharDuelInfo = sDuelInfo;

		MonoSingleton<GameManager>.Instance.TimePvpClose = System.DateTime.UtcNow;		

		return true;
	}

	/// <summary>
	/// Appends each friend duel entry; nothing here clears FriendDuels.
	/// </summary>
	bool OnFriendDuelRank_Add(HostID remote, RmiContext rmiContext, int count, FastArray<SFRIENDDUEL> FriendDuel)
	{
		for( int i = 0; i < FriendDuel.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.FriendDuels.Add(FriendDuel[i]);
		}

		return true;
	}

	bool OnFriendDuelRank_End(HostID remote, RmiContext rmiContext)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();

		return true;
	}

	/// <summary>
	/// Success forwards the new user type and id to the system option panel if it has the
	/// component; failure shows the error.
	/// </summary>
	bool OnChangeUserType(HostID remote, RmiContext rmiContext, byte Result, byte UserType, string UserID)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		if ( Result == 1 )
		{
			UISystemOption sysOpt = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.SYSTEM_OPTION).GetComponent<UISystemOption>();

			if ( sysOpt != null )
			{
				sysOpt.RecvChangeUserType(UserType, UserID);
			}
		}
		else
		{
			string textMessage = Utility.GetPacketErr(Result, T_ID.ERR_ONLY_GUEST_TYPE, T_ID.ERR_OAUTH_FACEBOOK, T_ID.ERR_USER_ID, T_ID.ERR_OAUTH_GOOGLE, T_ID.ERR_ALREADY_JOIN_USER);
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox( string.Empty, textMessage, null );
		}

		return true;
	}

	/// <summary>
	/// Counts as a login packet, closes the wait panel and stores the attendance state.
	/// </summary>
	bool OnNotifyAttendanceInfo(HostID remote, RmiContext rmiContext, SATTENDANCE sAttendanceInfo)
	{
		MonoSingleton<GameManager>.Instance.RecvCharInfoPackets();
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT );

		MonoSingleton<GameManager>.Instance.Attendance = sAttendanceInfo;

		return true;
	}

	/// <summary>
	/// Replaces the buff event list, then refreshes the map's happy time check and the happy time
	/// panel, each only if active.
	/// </summary>
	bool OnNotifyBuffEventList(HostID remote, RmiContext rmiContext, int count, FastArray<SEVENT_BUFF> BuffEventList)
	{
		MonoSingleton<UserInfo>.Instance.BuffEventList.Clear();
		for ( int i = 0; i < BuffEventList.Count; i++ )
		{
			MonoSingleton<UserInfo>.Instance.BuffEventList.Add(BuffEventList[i]);
		}

		if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MAP))
		{
			UILobby_BattleMap buffUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>();
			if ( buffUI != null )
			{
				buffUI.CheckHappyTime();
			}
		}

		if ( MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_HAPPYTIME))
		{
			UILobby_HappyTime happyUI = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_HAPPYTIME).GetComponent<UILobby_HappyTime>();
			if ( happyUI != null )
			{
				happyUI.UpdateEvent();
			}
		}

		return true;
	}

	/// <summary>
	/// Login failure callback: closes the loading panel and sends LoginError to the intro login
	/// panel.
	/// </summary>
	public void RecvFailed_Login(GameObject obj)
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING, false );
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.INTRO_LOGIN).SendMessage("LoginError", SendMessageOptions.RequireReceiver);
	}

	/// <summary>
	/// Callback for the third NextLogon failure box; sends RequestNextLogin again.
	/// </summary>
	public void RecvFailed_NextLogin(GameObject obj)
	{
		NetBase_Request.Send(R_ID.RequestNextLogin);		
	}

	/// <summary>
	/// Waits the reconnect delay in real time, as ConnectToServer does, then retries the re-login.
	/// </summary>
	IEnumerator RecvFailed_NextLogin_Coroutine()
	{
		yield return new WaitForSeconds(RECONNECT_TIME * Time.timeScale);

		NetBase_Request.Send(R_ID.RequestNextLogin);		
	}
	#endregion

}
}
