/*
 * Persistent controller that sets up shared scene roots, follows app focus and pause, and refills
 * three consumables over time. StartApplication runs Initialize once; Initialize hooks error
 * logging, finds or creates ManagerBase and DontDestroyBase, and starts UIManager. The Use methods
 * spend one unit and start a refill timer, and the three Check coroutines tick those timers each
 * second from focus gain until focus loss. It also rate-limits chat, counts character info
 * packets, and routes social sign-in to the leaderboard or achievement screens through AuthType.
 * The remaining methods forward analytics and tracking calls unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using MysticTower;

public class GameManager : MonoSingleton<GameManager>
{
    // 변수
    bool _bInit = false;
    
    [HideInInspector]
    public float TimeScale = 1;
    
    [HideInInspector]
    public float TimeScaleDouble = 1;
    
    [HideInInspector]
    public bool IsRecvCharInfo = false;
    
    [HideInInspector]
    public GameObject ManagerBase;
    
    [HideInInspector]
    public GameObject DontDestroyBase;
    
    [HideInInspector]
    public string szLobbyAudioKey = string.Empty;
    
    [HideInInspector]
    public string Version = string.Empty;

    [HideInInspector]
    public bool IsReconnecting = false;

    [HideInInspector]
    public bool IsUnlockStage = false;
    
    [HideInInspector]
    public SOTHERUSERINFO OtherUserInfo;
    
    [HideInInspector]
    public List<SMERCENARY> OtherMercenarys = new List<SMERCENARY>();
    
    [HideInInspector]
    public List<SCHARSKILL> OtherUserSkill = new List<SCHARSKILL>();
    
    [HideInInspector]
    public SATTENDANCE Attendance = new SATTENDANCE();
    
    [HideInInspector]
    public List<SMERCDECK> MercDeck = new List<SMERCDECK>();
    
    [HideInInspector]
    public DateTime TimePvpClose;
    
    /// <summary>
    /// Chat limiter state for UseChatting: start of the current 5-second window, sends counted in
    /// it (-1 while locked), and when the 30-second lock began.
    /// </summary>
    float _fChattingSendTime = 0;
    int _nChattingCount = 0;
    float _fChattingWaitTime = 0;
    
    int _nRecvCharInfoCount = 0;
    
    [HideInInspector]
    public int Merc30Index = 0;
    
    [HideInInspector]
    public int Merc30Count = 0;

    /// <summary>
    /// Read by SocialAuthCallback: 1 advances the intro login page, 2 shows the leaderboard, 3 the
    /// achievements; reset to 0 after every callback.
    /// </summary>
    public byte AuthType = 0;

    // 현재 선택된 덱
    public SMERCDECK GetMercDeck()
    {
        // Linear search for the deck matching TempStorage.DeckIndex; the first match wins, null
        // when MercDeck is empty or has no match.
        foreach (SMERCDECK deck in MercDeck)
        {
            if (MonoSingleton<TempStorage>.Instance.DeckIndex == deck.iDeckIndex)
            {
                return deck;
            }
        }

        return null;
    }

    // 덱 인덱스로 찾기
    public SMERCDECK GetMercDeck(byte deckIndex)
    {
        // Same search with an explicit index; first match wins, null when none.
        foreach (SMERCDECK deck in MercDeck)
        {
            if (deckIndex == deck.iDeckIndex)
            {
                return deck;
            }
        }

        return null;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // Refreshes potion data from the server on return to MainScene, because the local
            // timers were stopped while focus was lost.
            if (MonoSingleton<SceneManager>.IsCreate && MonoSingleton<SceneManager>.Instance.GetCurrentScene().name == "MainScene")
            {
                NetBase_Request.Send(R_ID.RequestPotionInfo);
            }

            // 자동회전 잠금
            if (PlayerPrefs.GetInt("GS_Rotate") == 0)
            {
                // GS_Rotate holds the autorotate setting saved before the achievement or
                // leaderboard UI turned it on; a saved 0, or a missing key, turns autorotate back
                // off.
                AndroidRotationLockUtil.SetAutorotateOff();
            }
            
            // Stopping by name before starting leaves one chain of each timer; they must be
            // started by string name for StopCoroutine(string) to find them.
            StopCoroutine("CheckPotionChargeTime");
            StopCoroutine("CheckDualPotionChargeTime");
            StopCoroutine("CheckScrollChargeTime");
            StartCoroutine("CheckPotionChargeTime");
            StartCoroutine("CheckDualPotionChargeTime");
            StartCoroutine("CheckScrollChargeTime");

            if (MonoSingleton<SceneManager>.IsCreate && MonoSingleton<SceneManager>.Instance.GetCurrentScene().name != "IntroScene")
            {
                // Logs an activation event tagged "id(index)" everywhere except IntroScene.
                GA_LogEvent("LOGIN", "ACTIVE", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), 1);
            }
        }
        else
        {
            StopCoroutine("CheckPotionChargeTime");
            StopCoroutine("CheckDualPotionChargeTime");
            StopCoroutine("CheckScrollChargeTime");

            if (MonoSingleton<SceneManager>.IsCreate && MonoSingleton<SceneManager>.Instance.GetCurrentScene().name != "IntroScene")
            {
                GA_LogEvent("LOGIN", "DISABLE", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), 1);
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Ends the tracking session on pause and starts a new one on resume.
            IgaworksUnityPluginAOS.Common.endSession();
        }
        else
        {
            IgaworksUnityPluginAOS.Common.startSession();
        }
    }
	
	// 어플리케이션 시작
	public void StartApplication()
	{
		// Keeps repeated calls from registering the log callback or creating roots twice.
		if (_bInit)
        {
            return;
        }
		
		Initialize();
		
		_bInit = true;
	}
    
    // 초기화
    void Initialize()
	{
        // HandleLog
        Application.RegisterLogCallback(new Application.LogCallback(HandleLogCallback));
        
        // Reuses a ManagerBase already in the scene, otherwise creates one at the origin with unit
        // scale.
        ManagerBase = GameObject.Find("ManagerBase");
		if (ManagerBase == null)
		{
			ManagerBase = new GameObject("ManagerBase");
			ManagerBase.transform.localPosition = Vector3.zero;
			ManagerBase.transform.localScale = Vector3.one;
			ManagerBase.transform.localRotation = Quaternion.identity;
		}
		
		DontDestroyBase = GameObject.Find("DontDestroyBase");
		if (DontDestroyBase == null)
		{
			DontDestroyBase = new GameObject("DontDestroyBase");
			DontDestroyBase.transform.localPosition = Vector3.zero;
			DontDestroyBase.transform.localScale = Vector3.one;
			DontDestroyBase.transform.localRotation = Quaternion.identity;

            // Only a DontDestroyBase created here is marked to survive scene loads; one found in
            // the scene is used as it is.
            DontDestroyOnLoad(DontDestroyBase);
		}
		
		transform.parent = ManagerBase.transform;
		
		// 초기 설정
		FirstSetting.Init();

        // UIManger 생성
        MonoSingleton<UIManager>.Instance.Initialize();

        // 최대 프레임 설정
        Application.targetFrameRate = 60;
	}
	
    // 어플리케이션 종료
    public void EndApplication()
    {
        // Signs out, ends the session and logs the OUT event before StartQuit closes the app.
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();

        IgaworksUnityPluginAOS.Common.endSession();

        GA_LogEvent("LOGIN", "OUT", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID, MonoSingleton<UserInfo>.Instance.iUserIndex), 1);

        StartCoroutine("StartQuit");
    }

    IEnumerator StartQuit()
    {
        // Waits one frame, stops the analytics session, then allows 0.2 s before Application.Quit.
        yield return null;

		MonoSingleton<GoogleAnalyticsV3>.Instance.StopSession();
		
        yield return new WaitForSeconds(0.2f);

        Application.Quit();
    }
	
	void Update()
    {
        // On Android the back button arrives as KeyCode.Escape, so both go to the back handling.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            MonoSingleton<UIManager>.Instance.BackSpaceItemProcess();
        }
    }
	
	void FixedUpdate()
    {
		CheckPotionChargeTime();
        CheckDualPotionChargeTime();
    }
	
    // Close game
    public void Btn_CloseGame(GameObject obj)
    {
        EndApplication();
    }
    
    // Restart
    public void Btn_Restart(GameObject obj)
    {
        RestartManager.ReStart();
    }
    
    // 포션 사용
    public void UsePotion()
    {
        // Spends one potion; if the count is now below MAX_POTION_COUNT and no timer runs
        // (iNextGamePotion <= 0), a timer starts at POTION_CHARGE_TIME. A running timer is left
        // alone, so a second use doesn't reset it.
        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion -= 1;

        if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion < GameSetting.MAX_POTION_COUNT && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion <= 0)
        {
            MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion = GameSetting.POTION_CHARGE_TIME;
        }
    }

    // 혈투 포션 사용
    public void UseDualPotion()
    {
        // Same rule for duel potions with MAX_DUELPOTION_COUNT and DUALPOTION_CHARGE_TIME.
        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion -= 1;

        if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion < GameSetting.MAX_DUELPOTION_COUNT && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion <= 0)
        {
            MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion = GameSetting.DUALPOTION_CHARGE_TIME;
        }
    }

    // 소환서 사용
    public void UseScroll()
    {
        // Same rule for scrolls, kept in iTowerPotion, with MAX_SCROLL_COUNT and
        // SCROLL_CHARGE_TIME.
        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion -= 1;

        if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion < GameSetting.MAX_SCROLL_COUNT && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion <= 0)
        {
            MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion = GameSetting.SCROLL_CHARGE_TIME;
        }
    }

    /// <summary>
    /// Each second, while the count is below the maximum, iNextGamePotion drops by one; at zero a
    /// potion is added and the timer restarts. Example: charge time 3, one below max: ticks read 2,
    /// 1, then 0 adds the potion, and the timer stays at 3 while later ticks skip. Does nothing
    /// while CashInfo is null.
    /// </summary>
    IEnumerator CheckPotionChargeTime()
    {
        yield return new WaitForSeconds(1.0f);

        if (MonoSingleton<UserInfo>.Instance.CashInfo == null) 
        { }
        else
        {
            if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion >= GameSetting.MAX_POTION_COUNT)
            { }
            else
            {
                MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion -= 1;

                if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion <= 0)
                {
                    if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion >= GameSetting.MAX_POTION_COUNT)
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion = 0;
                    }
                    else
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion += 1;
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion = (short)GameSetting.POTION_CHARGE_TIME;
                    }
                }
            }
        }

        // Starts a fresh instance before this one ends, so the loop runs until stopped by name.
        StartCoroutine("CheckPotionChargeTime");
    }

    /// <summary>
    /// Same ticking for duel potions.
    /// </summary>
    IEnumerator CheckDualPotionChargeTime()
    {
        yield return new WaitForSeconds(1.0f);

        if (MonoSingleton<UserInfo>.Instance.CashInfo == null)
        { }
        else
        {
            if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion >= GameSetting.MAX_DUELPOTION_COUNT)
            { }
            else
            {
                MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion -= 1;

                if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion <= 0)
                {
                    if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion >= GameSetting.MAX_DUELPOTION_COUNT)
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion = 0;
                    }
                    else
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion += 1;
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion = (short)GameSetting.DUALPOTION_CHARGE_TIME;
                    }
                }
            }
        }

        StartCoroutine("CheckDualPotionChargeTime");
    }

    /// <summary>
    /// Same ticking for scrolls.
    /// </summary>
    IEnumerator CheckScrollChargeTime()
    {
        yield return new WaitForSeconds(1.0f);

        if (MonoSingleton<UserInfo>.Instance.CashInfo == null)
        { }
        else
        {
            if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion >= GameSetting.MAX_SCROLL_COUNT)
            { }
            else
            {
                MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion -= 1;

                if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion <= 0)
                {
                    if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion >= GameSetting.MAX_SCROLL_COUNT)
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion = 0;
                    }
                    else
                    {
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion += 1;
                        MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion = (short)GameSetting.SCROLL_CHARGE_TIME;
                    }
                }
            }
        }

        StartCoroutine("CheckScrollChargeTime");
    }
	
	// 네트워크 방어항목
	public bool UseChatting()
	{
		// Returns true when the message must be blocked. While locked (-1), the count resets after
		// 30 s of RealTime; until then the remaining seconds are shown.
		if (_nChattingCount == -1)
		{
			if (RealTime.time - _fChattingWaitTime >= 30.0f)
            {
				_nChattingCount = 0;
            }
			else
			{
				MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.MSG_DEFANCE_CHATTING), 30 - (int)(RealTime.time - _fChattingWaitTime)));
				return true;
			}
		}
		
		if (_nChattingCount == 0)
        {
			_fChattingSendTime = RealTime.time;
        }
		
		// A window older than 5 s starts over with a zero count.
		if (RealTime.time - _fChattingSendTime > 5.0f)
		{
			_fChattingSendTime = RealTime.time;
			_nChattingCount = 0;
		}
		
		// Two sends pass per 5-second window, and the third locks chat for 30 s. Example: sends at
		// 0 s and 1 s pass, one at 2 s locks, an attempt at 12 s shows 20 s left, and at 32 s
		// sending resumes.
		if (_nChattingCount >= 2)
		{
			_nChattingCount = -1;
			_fChattingWaitTime = RealTime.time;
			
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.MSG_DEFANCE_CHATTING), 30));
			
			return true;
		}
		
		_nChattingCount++;
		
		return false;
	}
    
    public void RecvCharInfoPackets()
    {
        // Counts calls until the ninth, then requests the post box list once and sets
        // IsRecvCharInfo, which stops further counting; the counter is never reset here.
        if (IsRecvCharInfo == false)
        {
            _nRecvCharInfoCount += 1;

            if (_nRecvCharInfoCount == 9)
            {
                NetBase_Request.Send(R_ID.RequestPostBoxList);

                IsRecvCharInfo = true;
            }
        }
    }

    void HandleLogCallback(string logString, string stackTrace, LogType logType)
    {
        // Registered in Initialize; only errors and exceptions reach the log file, and warnings
        // and plain logs are dropped.
        if (logType == LogType.Exception || logType == LogType.Error)
        {
            LogManager.LogWriteFile(logString, stackTrace, logType);
        }
    }

    //----------------------------------------------------------
    // Achievement
    //----------------------------------------------------------
    // Achievement_Unlock
    public void Achievement_Unlock(string achievementID)
    {
        // 로그인 했을 때만
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Reporting 100 percent unlocks the achievement; skipped when not signed in, and the
            // result is ignored.
            UnityEngine.Social.ReportProgress(achievementID, 100.0f, (bool success) =>
            {
            });
        }
    }
    // Achievement_Show
    public void Achievement_Show()
    {
        // Saves the current autorotate setting to GS_Rotate and turns autorotate on;
        // OnApplicationFocus later restores the lock when the saved value is 0.
        PlayerPrefs.SetInt("GS_Rotate", AndroidRotationLockUtil.GetAutorotateSetting());
        AndroidRotationLockUtil.SetAutorotateOn();

        if (!UnityEngine.Social.localUser.authenticated)
        {
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);

            // Not signed in: shows the wait panel and signs in, and SocialAuthCallback opens
            // achievements on success.
            AuthType = 3;
            UnityEngine.Social.localUser.Authenticate(SocialAuthCallback);
        }
        else
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
    }

    //----------------------------------------------------------
    // Leaderboard
    //----------------------------------------------------------
    // Leaderboard_SetScore
    public void Leaderboard_SetScore(string board, int score)
    {
        // 로그인 했을 때만
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Submits only when signed in; the result is ignored.
            UnityEngine.Social.ReportScore(score, board, (bool success) =>
            {
            });
        }
    }
    // Leaderboard_Show
    public void Leaderboard_Show()
    {
        PlayerPrefs.SetInt("GS_Rotate", AndroidRotationLockUtil.GetAutorotateSetting());
        AndroidRotationLockUtil.SetAutorotateOn();

        if (!UnityEngine.Social.localUser.authenticated)
        {
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);

            // As in Achievement_Show, but SocialAuthCallback opens the leaderboard on success.
            AuthType = 2;
            UnityEngine.Social.localUser.Authenticate(SocialAuthCallback);
        }
        else
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }
    }

    //----------------------------------------------------------
    // 최초 로그인 시도 Callback
    //----------------------------------------------------------
    public void SocialAuthCallback(bool success)
    {
        // Type 1 advances the intro page whatever the sign-in result.
        if (AuthType == 1)
        {
            UIIntro_Login _Login = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.INTRO_LOGIN).GetComponent<UIIntro_Login>();
            if (_Login != null)
                _Login.NextPage();
        }

        if (success)
        {
            if (AuthType == 2)
                UnityEngine.Social.ShowLeaderboardUI();
            else if (AuthType == 3)
                UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_FAIL_GPGC_LOGIN));

            LogManager.LogError("Social Auth Error: {0}", AuthType);
        }

        // Every outcome resets the type and closes both loading panels.
        AuthType = 0;

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
    }

	public void GA_LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		// The GA_ wrappers pass their arguments unchanged to the GoogleAnalyticsV3 singleton.
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogEvent(eventCategory, eventAction, eventLabel, value);
	}
	
	public void GA_LogItem(string transID, string name, string sku, string category, double price, long quantity)
	{
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogItem(transID, name, sku, category, price, quantity);
	}

	public void GA_LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode)
	{
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogItem(transID, name, sku, category, price, quantity, currencyCode);
	}

	public void GA_LogScreen(string title)
	{
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogScreen(title);
	}
	
	public void GA_LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
	{
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogTiming(timingCategory, timingInterval, timingName, timingLabel);
	}
	
	public void GA_LogException(string exceptionDescription, bool isFatal)
	{
		MonoSingleton<GoogleAnalyticsV3>.Instance.LogException(exceptionDescription, isFatal);
	}
	
    public void GA_LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping)
	{
        MonoSingleton<GoogleAnalyticsV3>.Instance.LogTransaction(transID, affiliation, revenue, tax, shipping);
	}

   public void GA_LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
	{
        MonoSingleton<GoogleAnalyticsV3>.Instance.LogTransaction(transID, affiliation, revenue, tax, shipping, currencyCode);
    }
	
	public void Adbrix_firstTimeExperience(string activityName)
    {
        // These wrappers pass their arguments unchanged to the tracking plugin.
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName);
    }

    public void Adbrix_firstTimeExperience(string activityName, string param)
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName, param);
    }
	
	public void Adbrix_retention(string activityName)
    {
        IgaworksUnityPluginAOS.Adbrix.retention(activityName);
    }

    public void Adbrix_retention(string activityName, string param)
    {
        IgaworksUnityPluginAOS.Adbrix.retention(activityName, param);
    }
	
	public void Adbrix_buy(string activityName)
    {
        IgaworksUnityPluginAOS.Adbrix.buy(activityName);
    }

    public void Adbrix_buy(string activityName, string param)
    {
        IgaworksUnityPluginAOS.Adbrix.buy(activityName, param);
    }
}
