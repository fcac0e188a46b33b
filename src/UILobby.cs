/*
 * Runs the lobby screen. Awake fills the user's name, level and icon once and caches the package
 * banner transforms. Each OnEnable marks the lobby state, plays the main BGM and opens the
 * LOBBY_CHARACTER panel, which OnDisable closes and OnDestroy destroys. It also asks for the post
 * box list when the mail timer has run long enough and schedules UpdateNewIcon to refresh the
 * badges. Finally it runs TutorialCheck, which stores one reserved tutorial in
 * TutorialManager.ReserveID for PlayTutorial to start and clear, and PackageCheck, which lays out
 * the banners. The public Open* handlers route through UIManager; most open a target panel and
 * then close G_ID.LOBBY.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILobby : MonoBehaviour
{
    /// <summary>
    /// Header widgets are filled only in Awake, so they show the character data from when this
    /// object first woke.
    /// </summary>
    [SerializeField]
    private UILabel _labelUserName;
    [SerializeField]
    private UILabel _labelUserLevel;
    [SerializeField]
    private UITexture _uiTexUserIcon;

    /// <summary>
    /// Badge objects; UpdateNewIcon sets each one's active state from a UserInfo, MissionManager or
    /// GameManager flag.
    /// </summary>
    [SerializeField]
    private GameObject _goNewFriend;
    [SerializeField]
    private GameObject _goNewMercenary;
    [SerializeField]
    private GameObject _goNewCharacter;
    [SerializeField]
    private GameObject _goNewBook;
    [SerializeField]
    private GameObject _goNewMission;
    [SerializeField]
    private GameObject _goNewAttend;
    [SerializeField]
    private GameObject _goNewDayQuest;

    /// <summary>
    /// ChangeHideBtn toggles this pair, so after any call exactly one of them is active.
    /// </summary>
    [SerializeField]
    private GameObject _goHideLeft;
    [SerializeField]
    private GameObject _goHideRight;
    /// <summary>
    /// Hidden in OnEnable once the level reaches 10; nothing in this class reactivates it.
    /// </summary>
    [SerializeField]
    private GameObject _goTeamSkill_NotUse;

    /// <summary>
    /// Package banners; PackageCheck decides which are shown and may move the monthly one into the
    /// starter slot.
    /// </summary>
    [SerializeField]
    private GameObject _goStarter;
    [SerializeField]
    private GameObject _goMonthly;

    private Transform _tfStarter;
    private Transform _tfMonthly;

    public Transform tfCharacter;
    public Transform tfMerc;
    public Transform tfGoAdventure;
    public Transform tfGoBattle;
    public Transform tfShop;
    public Transform tfFriend;
    public Transform tfTeamSkill;

    void Awake()
    {
        _labelUserName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
        // The translated format string receives iLevel as its {0} argument.
        _labelUserLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), MonoSingleton<UserInfo>.Instance.CharInfo.iLevel);
        // The icon file name is built from the character's class and gender, then loaded from the
        // user portrait folder into _uiTexUserIcon.
        MonoSingleton<ResourceManager>.Instance.Load_Texture(
            "portraiticons/user/",
            Utility.GetUserIconName(MonoSingleton<UserInfo>.Instance.CharInfo.iClass, MonoSingleton<UserInfo>.Instance.CharInfo.iGender),
            _uiTexUserIcon,
            false);

        // Cached here because Unity runs Awake before the first OnEnable, so PackageCheck can rely
        // on these transforms being set.
        _tfStarter = _goStarter.transform;
        _tfMonthly = _goMonthly.transform;
    }

    private void OnDestroy()
    {
        // The panel is destroyed only while DestroyManager.UIManager is true; otherwise no call is
        // made into the UIManager singleton.
        if (DestroyManager.UIManager)
        {
            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_CHARACTER);
        }
    }

    private void OnEnable()
    {
        // Set on every enable; this class never sets it back to false.
        MonoSingleton<TempStorage>.Instance.IsLobby = true;

        // Level 9 leaves the team skill overlay as it is; level 10 and above hides it.
        if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 10)
        {
            _goTeamSkill_NotUse.SetActive(false);
        }

        MonoSingleton<AudioManager>.Instance.Play("BGM_Main", true);
        // The same key that was just played is stored on GameManager.
        MonoSingleton<GameManager>.Instance.szLobbyAudioKey = "BGM_Main";

        // Paired with ClosePanel in OnDisable, so the character panel opens and closes with the
        // lobby.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER);

        // The mail list is requested only when LastMailRecvCheck shows at least
        // GameSetting.MAIL_REQUEST_TIME milliseconds; this method does not reset that timer.
        if (MonoSingleton<UserInfo>.Instance.LastMailRecvCheck.ElapsedMilliseconds >= GameSetting.MAIL_REQUEST_TIME)
        {
            NetBase_Request.Send(R_ID.RequestPostBoxList);
        }

        // MERC_UP takes precedence over ITEM_UP, so at most one step message is sent.
        // DontRequireReceiver means no error if TutorialManager has no method by that name.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_1_MercUp", SendMessageOptions.DontRequireReceiver);
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_1_ItemUp", SendMessageOptions.DontRequireReceiver);
        }
        // Invoke looks the method up by name, so renaming UpdateNewIcon silently stops the delayed
        // badge refresh.
        Invoke("UpdateNewIcon", 0.01f);

        // TutorialCheck schedules its own delayed PlayTutorial, so both of these calls return at
        // once.
        TutorialCheck();
        PackageCheck();
    }

    private void OnDisable()
    {
        if (DestroyManager.UIManager)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER);
        }
        UITooltip.ShowText(null);
    }

    /// <summary>
    /// Each badge is recomputed from the current data on every call, so a cleared flag hides its
    /// badge again. Being public, it can be called from elsewhere at any time.
    /// </summary>
    public void UpdateNewIcon()
    {
        // Either a new game friend or a new SNS friend turns on the one friend badge.
        if (MonoSingleton<UserInfo>.Instance.IsNewGameFriend || MonoSingleton<UserInfo>.Instance.IsNewSNSFriend)
        {
            _goNewFriend.SetActive(true);
        }
        else
        {
            _goNewFriend.SetActive(false);
        }

        // The character badge follows InventoryItemsNew, not a character list.
        if (MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Count > 0)
        {
            _goNewCharacter.SetActive(true);
        }
        else
        {
            _goNewCharacter.SetActive(false);
        }

        if (MonoSingleton<UserInfo>.Instance.MercenaryNew.Count > 0)
        {
            _goNewMercenary.SetActive(true);
        }
        else
        {
            _goNewMercenary.SetActive(false);
        }

        if (MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Count > 0)
        {
            _goNewBook.SetActive(true);
        }
        else
        {
            _goNewBook.SetActive(false);
        }

        // The Update* call must come before reading IsMissionFinish so the flag reflects current
        // mission state; the day quest pair below follows the same order.
        MonoSingleton<MissionManager>.Instance.UpdateCheckMissionFinish();
        _goNewMission.SetActive(MonoSingleton<UserInfo>.Instance.IsMissionFinish);

        MonoSingleton<MissionManager>.Instance.UpdateCheckDayQuestFinish();
        _goNewDayQuest.SetActive(MonoSingleton<UserInfo>.Instance.IsDayQuestFinish);

        // The attendance badge shows while Attendance.bCheck is false.
        _goNewAttend.SetActive(!MonoSingleton<GameManager>.Instance.Attendance.bCheck);
    }

    /// <summary>
    /// Walks a fixed priority chain, and the first branch that matches decides ReserveID. For
    /// example, if ITEM_SKILL has been force-played but MERCENARY has not, MERCENARY is reserved
    /// and none of the later checks run.
    /// </summary>
    void TutorialCheck()
    {
        // Cleared first so that a value left from an earlier enable cannot be replayed when
        // nothing matches.
        MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.NONE;

        // 기본튜토리얼
        if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.ITEM_SKILL) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.ITEM_SKILL;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.MERCENARY) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.MERCENARY;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.SHOP) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.SHOP;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.ADVENTURE) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.ADVENTURE;
        }
        // 조건형 튜토리얼 ( 기본튜토리얼이 완료되어야 보여짐 )
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.MERC_UP;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.MERC_UP) && MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.ADD_FRIEND) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.ADD_FRIEND;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.ITEM_UP;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.BATTLE;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TOWER))
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.TOWER;
        }
        else if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.TEAMSKILL) == false)
        {
            MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.TEAMSKILL;
        }

        // 호출
        if (MonoSingleton<TutorialManager>.Instance.ReserveID != TUTORIAL_ID.NONE)
        {
            Invoke("PlayTutorial", 0.49f);
        }
    }

    /// <summary>
    /// Maps the reserved id either to OpenForceTutorial or to a named step message for
    /// TutorialManager, then resets ReserveID so that one reservation starts at most once.
    /// </summary>
    void PlayTutorial()
    {
        if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.ITEM_SKILL)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.ITEM_SKILL);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.MERCENARY)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.MERCENARY);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.SHOP)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.SHOP);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.ADVENTURE)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.ADVENTURE);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.MERC_UP)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_MercUp", SendMessageOptions.DontRequireReceiver);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.ADD_FRIEND)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.ADD_FRIEND);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.ITEM_UP)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_ItemUp", SendMessageOptions.DontRequireReceiver);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.BATTLE)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_Battle", SendMessageOptions.DontRequireReceiver);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.TOWER)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_Tower", SendMessageOptions.DontRequireReceiver);
        }
        else if (MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.TEAMSKILL)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.TEAMSKILL);
        }
        MonoSingleton<TutorialManager>.Instance.ReserveID = TUTORIAL_ID.NONE;
    }

    /// <summary>
    /// The starter banner shows when at least 10 stages are cleared and iBeginnerPack is 0. The
    /// monthly banner is hidden first and shown again only while iMonthlyPack is below the table's
    /// max_buy. For example, with 5 stages cleared and iMonthlyPack 0, the starter is hidden and
    /// the monthly banner moves into its position.
    /// </summary>
    void PackageCheck()
    {
        bool bStarter = false;

        if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage >= 10 && MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iBeginnerPack == 0)
        {
            bStarter = true;
        }

        _goStarter.SetActive(bStarter);
        _goMonthly.SetActive(false);

        if (MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iMonthlyPack < tb_package_monthly.GetHeader.max_buy)
        {
            // 스타터 패키지가 안보이면 자리를 스타터 패키지 위치로 옮긴다
            if (!bStarter)
            {
                // The move is not undone in this class, so on a later enable that shows the
                // starter, the monthly banner keeps the starter's position.
                _tfMonthly.localPosition = _tfStarter.localPosition;
            }

            _goMonthly.SetActive(true);
        }
    }

    public void OpenCharacter()
    {
        // The character info panel receives this lobby object; both the lobby and the notify panel
        // are then closed.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_INFO, gameObject);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.NOTIFY);
    }

    public void OpenMercenary()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_INFO, gameObject);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
    }

    public void OpenFriend()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_FRIEND, gameObject);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
    }

    public void OpenBook()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_BOOK, gameObject);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
    }

    public void OpenMission()
    {
        // The new panel is told to select tab 0 before CloseAllUI is called with its own id.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetMissionTab", 0, SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.CloseAllUI(G_ID.LOBBY_ACHIEVEMENT);
    }

    public void OpenAttend()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.ATTEND);
    }

    public void OpenTeamSkill()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_TEAMSKILL);
    }

    public void OpenStarterPackage()
    {
        UIPackage pkg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.PACKAGE).GetComponent<UIPackage>();
        pkg.OpenStarter();
    }
    public void OpenMonthlyPackage()
    {
        UIPackage pkg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.PACKAGE).GetComponent<UIPackage>();
        pkg.OpenMonth();
    }
    /// <summary>
    /// If the map panel already exists, it opens and the lobby closes in the same frame; otherwise
    /// the coroutine puts one frame between the two steps.
    /// </summary>
    public void OpenMap()
    {
        if (MonoSingleton<UIManager>.Instance.IsExistPanel(G_ID.LOBBY_MAP))
        {
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MAP);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
        }
        else
        {
            StartCoroutine(StartOpenMap());
        }
    }

    private IEnumerator StartOpenMap()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MAP);
        yield return null;
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
    }

    public void OpenPVP()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_ENTER, gameObject);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY);
    }

    public void OpenLeaderboard()
    {
        MonoSingleton<GameManager>.Instance.Leaderboard_Show();
    }

    public void OpenAchievement()
    {
        MonoSingleton<GameManager>.Instance.Achievement_Show();
    }

    public void OpenDayQuest()
    {
        // Unlike OpenMission, this calls SetMissionTab(0) directly through GetComponent instead of
        // SendMessage.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_DAYQUEST).GetComponent<UILobby_DayQuest>().SetMissionTab(0);
        MonoSingleton<UIManager>.Instance.CloseAllUI(G_ID.LOBBY_DAYQUEST);
    }

    public void Exit()
    {
        // GameManager.Btn_CloseGame is handed to the message box as the callback for the exit
        // confirmation.
        MonoSingleton<UIManager>.Instance.OpenSystemMsgBox("SYSTEM", TextTranslation.GetText(T_ID.MSG_EXIT_GAME), MonoSingleton<GameManager>.Instance.Btn_CloseGame);
    }

    public void ChangeHideBtn()
    {
        if (_goHideLeft.activeSelf)
        {
            _goHideLeft.SetActive(false);
            _goHideRight.SetActive(true);
        }
        else
        {
            _goHideLeft.SetActive(true);
            _goHideRight.SetActive(false);
        }
    }
}
