/*
 * Runs scripted, forced tutorials on top of the game's UI panels and records which ones the player
 * has finished. IsPlayForceTutorial checks the player's tutorial bit field and a per-tutorial
 * condition, and stores the resulting progress code in _nStep. OpenForceTutorial then opens the
 * forced-tutorial panel, remembers the id, and starts that tutorial's first step. Each step passes
 * the panel a numeric entry, a flag, the transform to point at and, optionally, the next step to
 * run as a callback. Steps with a null callback stop the chain until the following step is entered
 * separately. Later steps branch on _nStep and reuse panel components cached in fields by earlier
 * steps, so the steps of one tutorial must run in order.
 */
using System.Collections;
using System.Collections.Generic;
using MysticTower;
using UnityEngine;

/// <summary>
/// Scene-wide singleton that holds the state of one tutorial run at a time. The progress code,
/// current id and cached panel components are all plain fields, so starting another tutorial
/// overwrites what a previous one left behind.
/// </summary>
public class TutorialManager : MonoSingleton<TutorialManager>
{
    /// <summary>
    /// Progress code from CheckTutorialCondition, set each time IsPlayForceTutorial finds the bit
    /// clear. The ITEM_SKILL, MERCENARY, OPEN_MAP and SHOP steps branch on it. Step_5_ItemSkill
    /// removes its tens digit, and the shop steps overwrite it with 2 or 3 as the player moves
    /// through the purchase path.
    /// </summary>
    private int _nStep;

    /// <summary>
    /// Component of the open forced-tutorial panel that every step drives. It is replaced whenever
    /// a step reopens the panel through OpenPanel, as Step_9_Adventure, Step_1_ItemUp,
    /// Step_1_MercUp and Step_4_Summon do.
    /// </summary>
    public UITutorial_Force scTutorial;

    /// <summary>
    /// Plain pass-through to _currID. OpenForceTutorial also writes _currID directly, and
    /// IsTutorialOpen compares against it.
    /// </summary>
    public TUTORIAL_ID CurrID
    {
        get { return _currID; }
        set { _currID = value; }
    }

    /// <summary>
    /// Stores an id for other code to read back. Within this class, only this property reads or
    /// writes _reserveID.
    /// </summary>
    public TUTORIAL_ID ReserveID
    {
        get { return _reserveID; }
        set { _reserveID = value; }
    }

    private TUTORIAL_ID _currID;

    private TUTORIAL_ID _reserveID;

    /// <summary>
    /// The _sc fields from here on cache panel components looked up with
    /// GetPanel(...).GetComponent. Each is filled by one step and read by later steps of the same
    /// tutorial, so a step that reads one depends on an earlier step having run in this session.
    /// </summary>
    private UILobby_Friend _scFriend;

    private UILobby_BattleMap _scLobbyMap;

    private UILobby_BattleRoom_Info _scRoomInfo;

    private UIBattle_Main _scBattleMain;

    private UILobby_BattleRoom_MonsterInfo _scMonsterInfo;

    /// <summary>
    /// Public flag that is true from Play_Adventure, set again by Step_9_Adventure, and cleared by
    /// Step_14_Adventure once the in-battle explanation closes.
    /// </summary>
    public bool IsAdventure;

    private UIBattle_Result_System _scBattleResultSystem;

    private UILobby_BattleEnter _scBattleEnter;

    private UILobby_PVP _scPvP;

    private UILobby_PVP_RewardtList _scPvPReward;

    private UIIntro_CharacterEdit _scEdit;

    private UILobby _scLobby;

    private UILobby_Character_Info _scCharInfo;

    private UILobby_Character_Build _scItemBuild;

    private UILobby_Character_Build_MsgBox _scItemBuildMsgBox;

    private UILobby_Mercenary_Enchant _scMercUp;

    private UILobby_Mercenary_Enchant_Msgbox _scMercUpMsgBox;

    private UILobby_Mercenary_Info _scMercInfo;

    private UILobby_Mercenary_Detail_Info _scMercDetailInfo;

    private UILobby_AchieveEvent_Complete _scMissionComplete;

    private UILobby_AchieveEvent _scMission;

    private UIKey_Help _scKeyHelp;

    private UIKey_Help_Send _ScKeyHelpSend;

    private UICashShop _scShop;

    private UIShopMessageBox _scShoMsgBox;

    private UIShop_PickItem_System _scPickItem;

    private UILobby_BattleRoom_Friend _scRoomFriend;

    private UILobby_Infinite_Tower _scTower;

    /// <summary>
    /// Re-parents this object under the GameManager's ManagerBase when that base exists. Otherwise
    /// the transform stays where it was created.
    /// </summary>
    void Awake()
    {
        if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
        {
            transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
        }
    }

    /// <summary>
    /// Returns false only when the tutorial's bit is clear and its condition code is neither -1 nor
    /// 99. That code is left in _nStep for the steps to branch on. For example, MERCENARY at level
    /// 12 yields 99: the bit is set, the server is told, and the call returns true. With no
    /// mercenaries it yields -1 and also returns true, but the bit stays clear, so the check runs
    /// again next time.
    /// </summary>
    public bool IsPlayForceTutorial(TUTORIAL_ID key)
    {
        // The enum value itself is the bit index within UserInfo.TutorialBit.
        if (Utility.CheckBit((int)key, ref MonoSingleton<UserInfo>.Instance.TutorialBit) == false)
        {
            _nStep = CheckTutorialCondition(key);

            // -1 means the player does not qualify yet, so nothing is recorded.
            if (_nStep == -1)
                return true;

            // 99 means the player has already done what the tutorial teaches, so it is marked as
            // finished without being shown.
            if (_nStep == 99)
            {
                SetForceTutorial(key);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// The default id 0 acts as a wildcard, so IsTutorialOpen() reports whether any forced tutorial
    /// panel is active. A specific id must also match _currID.
    /// </summary>
    public bool IsTutorialOpen(TUTORIAL_ID id = (TUTORIAL_ID)0)
    {
        if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.TUTORIAL_FORCE))
        {
            // _currID is only meaningful while the panel is active. The panel-active check above
            // guards this comparison.
            if (_currID == id || id == (TUTORIAL_ID)0)
                return true;
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// Marks a tutorial as finished locally and then sends the RequestTutorialBit request. The bit
    /// is already set before the send, so a failed send does not undo it on this client.
    /// </summary>
    void SetForceTutorial(TUTORIAL_ID key)
    {
        // Passing true sets the bit. IsPlayForceTutorial later reads this same bit and
        // short-circuits to true.
        Utility.SetBit((int)key, ref MonoSingleton<UserInfo>.Instance.TutorialBit, true);
        NetBase_Request.Send(R_ID.RequestTutorialBit);
    }

    /// <summary>
    /// Starts the tutorial for key by opening the panel, caching its UITutorial_Force, recording
    /// the id and dispatching to the matching Play_ method. It does not read _nStep itself, so
    /// IsPlayForceTutorial should run first for the branching steps to see a current code.
    /// </summary>
    public void OpenForceTutorial(TUTORIAL_ID key)
    {
        // If a forced tutorial is already showing, the call is ignored rather than replacing the
        // running one.
        if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.TUTORIAL_FORCE))
            return;

        scTutorial = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>();
        // The id is recorded before the first step runs, so IsTutorialOpen(key) is already true
        // while that step is showing.
        _currID = key;

        // An id with no case here leaves the panel open with no step started.
        switch (key)
        {
            case TUTORIAL_ID.CHARACTER_EDIT:
                Play_CharacterEdit();
                break;

            case TUTORIAL_ID.ITEM_SKILL:
                Play_ItemSkill();
                break;

            case TUTORIAL_ID.MERCENARY:
                Play_Mercenary();
                break;

            case TUTORIAL_ID.ADVENTURE:
                Play_Adventure();
                break;

            case TUTORIAL_ID.MISSION:
                Play_Mission();
                break;

            case TUTORIAL_ID.BATTLE:
                Play_Battle();
                break;

            case TUTORIAL_ID.TOWER:
                Play_Tower();
                break;

            case TUTORIAL_ID.DECK:
                Play_Deck();
                break;

            case TUTORIAL_ID.SUMMON:
                Play_Summon();
                break;

            case TUTORIAL_ID.ITEM_UP:
                Play_ItemUp();
                break;

            case TUTORIAL_ID.MERC_UP:
                Play_MercUp();
                break;

            case TUTORIAL_ID.MODE:
                Play_Mode();
                break;

            case TUTORIAL_ID.SHOP:
                Play_Shop();
                break;

            case TUTORIAL_ID.ADD_FRIEND:
                Play_AddFriend();
                break;

            case TUTORIAL_ID.OPEN_MAP:
                Play_OpenMap();
                break;

            case TUTORIAL_ID.FAIL_ADVENTURE:
                Play_FailAdventure();
                break;

            case TUTORIAL_ID.SECRET_ROOM:
                Play_Secret();
                break;

            case TUTORIAL_ID.TEAMSKILL:
                Play_TeamSkill();
                break;
        }
    }

    /// <summary>
    /// Records the bit for id and ends the panel in that order. ADVENTURE, ITEM_SKILL, MERCENARY
    /// and SHOP finish through here; other tutorials call the same pair directly.
    /// </summary>
    void CloseForceTutorial(TUTORIAL_ID id)
    {
        SetForceTutorial(id);
        scTutorial.EndTutorial();
    }

    #region Condition

    /// <summary>
    /// Computes a progress code for a tutorial. 99 means the tutorial is no longer needed, -1 means
    /// it does not apply yet, and any other value is a starting point for its steps. Ids without
    /// their own branch, and branches that fall through, return 0.
    /// </summary>
    int CheckTutorialCondition(TUTORIAL_ID id)
    {
        // The code is built as item part plus skill part. The item part is 10 when equipment slot
        // 5 is filled with an iPosx other than 255. The skill part is 1 when the level-1 class
        // skill has been learned, or 2 when both UseSkillIdx entries are nonzero. For example, an
        // equipped item plus a learned skill with one empty slot gives 11.
        if (id == TUTORIAL_ID.ITEM_SKILL)
        {
            int rank = 0;
            int skill = 0;

            // A null entry in slot 5 keeps rank at 0, the same as an iPosx of 255.
            player_item item = MonoSingleton<UserInfo>.Instance.CharUseItem[5];
            if (item != null)
            {
                if (item.iPosx != 255)
                    rank = 10;
            }

            // Looks up the skill learned at level 1 for the character's class and checks whether
            // it is among the learned skills.
            PlayerConditionInfo skillInfo = PlayerConditionTable.GetPlayerCondition_ByLearnLv(1, MonoSingleton<UserInfo>.Instance.CharInfo.iClass);
            if (MonoSingleton<UserInfo>.Instance.CharSkills.ContainsKey(skillInfo.nSkillIndex))
            {
                skill = 1;
            }

            // This check overrides the learned-skill result, so two filled skill slots count as 2
            // even if the level-1 skill lookup failed.
            if (MonoSingleton<UserInfo>.Instance.UseSkillIdx[0] != 0 && MonoSingleton<UserInfo>.Instance.UseSkillIdx[1] != 0)
            {
                skill = 2;
            }

            // Only the full combination, 10 plus 2, is treated as done. A code of 12 would
            // otherwise reach Step_5_ItemSkill, which ends early on a remainder of 2.
            if (rank == 10 && skill == 2)
                return 99;

            // Possible results here are 0, 1, 2, 10 and 11. Step_2_ItemSkill uses the tens digit
            // and Step_7_ItemSkill uses the ones digit.
            return rank + skill;
        }
        else if (id == TUTORIAL_ID.MERCENARY)
        {
            // Level 10 or higher skips the tutorial outright, whatever mercenaries are owned.
            if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 10)
                return 99;

            // With no mercenaries at all the tutorial waits, and IsPlayForceTutorial returns true
            // without setting the bit.
            if (MonoSingleton<UserInfo>.Instance.HaveMercenary.Count == 0)
                return -1;

            // Returns 1 as soon as any of the MAX_USE_MERC_COUNT slots of deck 1 holds a key other
            // than 255. If none does, the branch falls through to 0, and Step_2_Mercenary then
            // shows the full explanation instead of jumping to the formation tab.
            byte[] listMerc = MonoSingleton<UserInfo>.Instance.GetUseMercenaryKey(1);
            for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; i++)
            {
                if (listMerc[i] != 255)
                    return 1;
            }
        }
        else if (id == TUTORIAL_ID.ADVENTURE)
        {
            // Any cleared stage marks the adventure tutorial as done. Otherwise the result is 0,
            // so it plays.
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage > 0)
                return 99;
        }
        else if (id == TUTORIAL_ID.MERC_UP)
        {
            // Done once the character reaches level 10, or once achievement 405 in category 4 is
            // past step 2. TryGetValue leaves the result at 0 when that achievement is absent.
            if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= 10)
                return 99;


            CAchieveEvent achieve;
            // Same achievement lookup as ITEM_UP below, but ITEM_UP requires a step greater than 3
            // instead of greater than 2.
            if (MonoSingleton<MissionManager>.Instance.GetCategory(4).TryGetValue(405, out achieve))
            {
                if (achieve.info.byCurrent_Step > 2)
                    return 99;
            }
        }
        else if (id == TUTORIAL_ID.ITEM_UP)
        {
            // An item in slot 5 with at least one upgrade counts as having done the item-upgrade
            // tutorial.
            if (MonoSingleton<UserInfo>.Instance.CharUseItem[5] != null && MonoSingleton<UserInfo>.Instance.CharUseItem[5].iUpCount > 0)
                return 99;


            CAchieveEvent achieve;
            if (MonoSingleton<MissionManager>.Instance.GetCategory(4).TryGetValue(405, out achieve))
            {
                if (achieve.info.byCurrent_Step > 3)
                    return 99;
            }
        }
        else if (id == TUTORIAL_ID.SHOP)
        {
            // Compares the player's cash with two shop entries from table group 1. Cash of at
            // least their sum falls through to 0, so Step_2_Shop goes down the mercenary purchase
            // path first. Otherwise the code says which single purchase is still affordable,
            // checking the dearer entry first. For example, with prices 100 and 300 and cash of
            // 350, the result is 2. With cash of 50, the result is 99.
            ShopInfo zeroCash = tb_shop.GetShopInfo(1, 1);
            ShopInfo cash = tb_shop.GetShopInfo(1, 101);

            // When the two prices are equal, the first branch below applies and 1 is preferred
            // over 2.
            if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash < zeroCash.nMoney_amount + cash.nMoney_amount)
            {
                // 1 means only the first entry, at index 1, can be bought, 2 means only the entry
                // at index 101 can, and 99 means neither can, so the shop tutorial is skipped.
                if (zeroCash.nMoney_amount >= cash.nMoney_amount)
                {
                    if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash >= zeroCash.nMoney_amount)
                        return 1;
                    else if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash >= cash.nMoney_amount)
                        return 2;
                    else
                        return 99;
                }
                else
                {
                    if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash >= cash.nMoney_amount)
                        return 2;
                    else if (MonoSingleton<UserInfo>.Instance.CashInfo.iCash >= zeroCash.nMoney_amount)
                        return 1;
                    else
                        return 99;
                }
            }
        }
        else if (id == TUTORIAL_ID.ADD_FRIEND)
        {
            // Any friend of type 1 marks the add-friend tutorial as done.
            foreach (SFRIEND item in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
            {
                if (item.iFriendType == 1)
                    return 99;
            }
        }
        else if (id == TUTORIAL_ID.MODE)
        {
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage > 20)
                return 99;
        }
        else if (id == TUTORIAL_ID.OPEN_MAP)
        {
            // Clearing more than 20 stages in either the normal or the hard progression skips this
            // tutorial.
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage > 20)
                return 99;
            if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardClearStage > 20)
                return 99;

            // 0 selects the path in Step_4_OpenMap that walks through the key-help panel; that
            // path is taken when a type-1 friend has an empty sKeyTime. An empty friend list, or
            // no such friend, gives 1, which goes straight to the closing text.
            foreach (SFRIEND item in MonoSingleton<UserInfo>.Instance.FriendAll.Values)
            {
                if (item.iFriendType == 1 && string.IsNullOrEmpty(item.sKeyTime) == true)
                    return 0;
            }

            // Unlike the other branches, OPEN_MAP never falls through to the shared return 0.
            return 1;
        }
        else if (id == TUTORIAL_ID.TEAMSKILL)
        {
            // Below level 10 the team-skill tutorial waits. From level 10 on, it gets code 0 and
            // plays.
            if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10)
                return -1;
        }

        // Reached by every id without its own branch and by branches whose checks all failed.
        // IsPlayForceTutorial treats 0 like any other code other than -1 or 99, so the tutorial
        // plays.
        return 0;
    }

    #endregion

    #region Tutorial

    #region AddFriend

    /// <summary>
    /// Caches the lobby panel because the first step points at its friend button.
    /// </summary>
    void Play_AddFriend()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();

        Step_1_AddFriend();
    }

    void Step_1_AddFriend()
    {
        scTutorial.SetForceTutorial(14011, true, _scLobby.tfFriend, null);
    }

    /// <summary>
    /// Clears the highlight and text, then caches the friend panel and switches it to page 3.
    /// Step_3_AddFriend later needs _scFriend.tfBackBtn, so this step must run before it.
    /// </summary>
    void Step_1_1_AddFriend()
    {
        scTutorial.ReturnUI();
        scTutorial.CloseTextBox();
        _scFriend = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_FRIEND).GetComponent<UILobby_Friend>();
        // Switching the page here must happen before Step_2_AddFriend highlights a transform on
        // that page.
        _scFriend.SetPage(3);
    }

    /// <summary>
    /// Points at a transform supplied by the caller instead of a cached panel field.
    /// </summary>
    void Step_2_AddFriend(Transform tf)
    {
        scTutorial.SetForceTutorial(14021, true, tf, null);
    }

    void Step_2_1_AddFriend()
    {
        scTutorial.SetForceTutorial(14022, false, null, Step_3_AddFriend);
    }

    void Step_3_AddFriend()
    {
        scTutorial.SetForceTutorial(14031, true, _scFriend.tfBackBtn, null);
    }

    void End_AddFriend()
    {
        SetForceTutorial(TUTORIAL_ID.ADD_FRIEND);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Adventure

    /// <summary>
    /// Sets IsAdventure before anything is shown and caches the lobby for the adventure button.
    /// </summary>
    void Play_Adventure()
    {
        IsAdventure = true;
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();

        Step_1_Adventure();
    }

    void Step_1_Adventure()
    {
        scTutorial.SetForceTutorial(4011, true, _scLobby.tfGoAdventure, null);
    }

    /// <summary>
    /// The map panel must already be open, because the scroll coroutine started here reads
    /// _scLobbyMap.mapScroll.
    /// </summary>
    void Step_2_Adventure()
    {
        _scLobbyMap = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>();

        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
        StartCoroutine(Step_2_Adventure_Coroutine());
    }

    /// <summary>
    /// Scrolls the map down and back as a demonstration before the stage explanation. The downward
    /// pass moves 0.003 per frame and takes about 83 frames from 1.0 to 0.751. The return pass
    /// moves 0.006 per frame and takes about 42 frames. Both are per-frame steps, so the real
    /// duration depends on the frame rate.
    /// </summary>
    IEnumerator Step_2_Adventure_Coroutine()
    {
        scTutorial.HideBlackBG();

        // If the scroll already starts at or below 0.751, this loop is skipped and only the pause
        // and the upward pass run.
        while (_scLobbyMap.mapScroll.value > 0.751f)
        {
            _scLobbyMap.mapScroll.value -= 0.003f;
            yield return null;
        }

        // The pauses use scaled game time, so a time scale of zero would stall the sequence here.
        yield return new WaitForSeconds(1);


        // The loop ends at the first value at or past 1.0, which can leave the value slightly
        // above 1.0 due to the fixed increments.
        while (_scLobbyMap.mapScroll.value < 1.0f)
        {
            _scLobbyMap.mapScroll.value += 0.006f;
            yield return null;
        }

        // Step_3_Adventure only starts after the map has returned, so its text box does not
        // overlap the scrolling.
        yield return new WaitForSeconds(0.2f);
        Step_3_Adventure();
    }

    void Step_3_Adventure()
    {
        scTutorial.SetForceTutorial(4031, false, null, Step_4_Adventure);
    }

    void Step_4_Adventure()
    {
        scTutorial.SetForceTutorial(4041, true, _scLobbyMap.tf1Stage, null);
    }

    /// <summary>
    /// Two text-only entries chain to Step_4_3_Adventure. Step_4_2_Adventure caches the
    /// monster-info panel so the enter button can be highlighted.
    /// </summary>
    void Step_4_1_Adventure()
    {
        scTutorial.SetForceTutorial(4042, false, null, Step_4_2_Adventure);
    }

    void Step_4_2_Adventure()
    {
        // The monster-info panel has to be open by this point, or GetPanel would not give a
        // component whose tfEnter is used next.
        _scMonsterInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_MONSTER_INFO).GetComponent<UILobby_BattleRoom_MonsterInfo>();
        scTutorial.SetForceTutorial(4043, false, null, Step_4_3_Adventure);
    }

    void Step_4_3_Adventure()
    {
        scTutorial.SetForceTutorial(4044, true, _scMonsterInfo.tfEnter, null);

    }

    void Step_5_Adventure()
    {
        _scRoomInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
        scTutorial.SetForceTutorial(4051, false, _scRoomInfo.tfLeftUI, Step_6_Adventure);
    }

    void Step_6_Adventure()
    {
        scTutorial.SetForceTutorial(4061, false, _scRoomInfo.tfRightUI, Step_7_Adventure);
    }

    /// <summary>
    /// Switches the room-info tab first. The formation highlight is then scheduled 0.1 s later,
    /// after the tab change.
    /// </summary>
    void Step_7_Adventure()
    {
        _scRoomInfo.ChangeTab(true);
        // Invoke resolves the method by its name string, so renaming Step_7_Adventure_Wait would
        // break this call without a compile error.
        Invoke("Step_7_Adventure_Wait", 0.1f);
    }

    void Step_7_Adventure_Wait()
    {
        scTutorial.SetForceTutorial(4071, false, _scRoomInfo.tfFormation, Step_8_Adventure);
    }

    void Step_8_Adventure()
    {
        scTutorial.SetForceTutorial(4081, true, _scRoomInfo.tfJoin, null);
    }
    void Step_8_1_Adventure()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    /// <summary>
    /// Runs once the battle screen is up. It reopens the tutorial panel and refreshes scTutorial
    /// from the new OpenPanel result, then walks through the battle-UI entries in a chain up to
    /// Step_14_Adventure.
    /// </summary>
    void Step_9_Adventure()
    {
        IsAdventure = true;
        scTutorial = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>();
        _scBattleMain = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_MAIN).GetComponent<UIBattle_Main>();
        scTutorial.SetForceTutorial(4091, false, _scBattleMain.tfPhase, Step_10_Adventure);
    }

    void Step_10_Adventure()
    {
        scTutorial.SetForceTutorial(4101, false, _scBattleMain.tfLB, Step_11_Adventure);
    }

    void Step_11_Adventure()
    {
        scTutorial.SetForceTutorial(4111, false, _scBattleMain.tfSkill, Step_12_Adventure);
    }

    void Step_12_Adventure()
    {
        scTutorial.SetForceTutorial(4121, false, _scBattleMain.tfStop, Step_13_Adventure);
    }

    void Step_13_Adventure()
    {
        scTutorial.SetForceTutorial(4131, false, null, Step_14_Adventure);
    }

    /// <summary>
    /// Closes the panel mid-tutorial and clears IsAdventure. The bit is not set yet; that waits
    /// until End_Adventure after the result screen.
    /// </summary>
    void Step_14_Adventure()
    {
        scTutorial.ReturnUI();
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE, false);
        IsAdventure = false;
    }

    /// <summary>
    /// Reopens the panel for the result screen but keeps the existing scTutorial reference. Its
    /// visuals are cleared, and the home-button step follows 1 s later.
    /// </summary>
    void Step_15_Adventure()
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE);

        scTutorial.ReturnUI();
        scTutorial.CloseTextBox();
        scTutorial.HideBlackBG();
        // Like Step_7, this uses Invoke by name, so the method name string must match
        // Step_End_Adventure exactly.
        Invoke("Step_End_Adventure", 1.0f);
    }

    void Step_End_Adventure()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();
        scTutorial.SetForceTutorial(4151, true, _scBattleResultSystem.tfHome, null);

    }

    /// <summary>
    /// The only path that records ADVENTURE as finished.
    /// </summary>
    void End_Adventure()
    {
        CloseForceTutorial(TUTORIAL_ID.ADVENTURE);
    }
    #endregion

    #region Battle

    void Play_Battle()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();

        Step_1_Battle();
    }

    void Step_1_Battle()
    {
        scTutorial.SetForceTutorial(6011, true, _scBattleResultSystem.tfHome, null);
    }

    void Step_1_1_Battle()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    void Step_2_Battle()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();
        scTutorial.SetForceTutorial(6021, true, _scLobby.tfGoBattle, null);
    }

    void Step_3_Battle()
    {
        _scBattleEnter = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_ENTER).GetComponent<UILobby_BattleEnter>();
        scTutorial.SetForceTutorial(6031, true, _scBattleEnter.tfBattleBtn, null);
    }

    void Step_4_Battle()
    {
        scTutorial.SetForceTutorial(6041, false, null, Step_5_Battle);
    }

    void Step_5_Battle()
    {
        _scPvP = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_PVP).GetComponent<UILobby_PVP>();
        scTutorial.SetForceTutorial(6051, false, _scPvP.tfBestRank, Step_6_Battle);
    }

    void Step_6_Battle()
    {
        _scPvP.ChangeFriendTap();
        scTutorial.SetForceTutorial(6061, false, _scPvP.tfFriendRank, Step_7_Battle);
    }

    void Step_7_Battle()
    {
        scTutorial.SetForceTutorial(6071, false, _scPvP.tfRightUI, Step_8_Battle);
    }

    void Step_8_Battle()
    {
        scTutorial.SetForceTutorial(6081, true, _scPvP.tfRewardListBtn, null);
    }

    void Step_9_Battle()
    {
        scTutorial.SetForceTutorial(6091, false, null, Step_10_Battle);
    }

    void Step_10_Battle()
    {
        _scPvPReward = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_PVP_REWARDLIST).GetComponent<UILobby_PVP_RewardtList>();
        _scPvPReward.ChangeGradeTab();
        scTutorial.SetForceTutorial(6101, false, null, Step_11_Battle);
    }

    void Step_11_Battle()
    {
        scTutorial.SetForceTutorial(6111, true, _scPvPReward.tfCloseBox, null);
    }

    void Step_12_Battle()
    {
        scTutorial.SetForceTutorial(6121, false, _scPvP.tfSword, Step_13_Battle);
    }

    void Step_13_Battle()
    {
        scTutorial.SetForceTutorial(6131, true, _scPvP.tfReadyBtn, null);
    }

    void End_Battle()
    {
        SetForceTutorial(TUTORIAL_ID.BATTLE);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Character Edit

    /// <summary>
    /// Walks through the six character-edit controls in a single callback chain that needs no
    /// outside trigger.
    /// </summary>
    void Play_CharacterEdit()
    {
        _scEdit = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.INTRO_CHARACTER_EDIT).GetComponent<UIIntro_CharacterEdit>();

        Step_1_CharacterEdit();
    }

    void Step_1_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1011, false, _scEdit.tfName, Step_2_CharacterEdit);
    }

    void Step_2_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1021, false, _scEdit.tfJob, Step_3_CharacterEdit);
    }

    void Step_3_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1031, false, _scEdit.tfSex, Step_4_CharacterEdit);
    }

    void Step_4_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1041, false, _scEdit.tfCustom, Step_5_CharacterEdit);
    }

    void Step_5_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1051, false, _scEdit.tfPreview, Step_6_CharacterEdit);
    }

    void Step_6_CharacterEdit()
    {
        scTutorial.SetForceTutorial(1061, false, _scEdit.tfCreate, End_CharacterEdit);
    }

    /// <summary>
    /// Only ends the panel. This path does not call SetForceTutorial, so no tutorial bit is
    /// recorded for CHARACTER_EDIT here.
    /// </summary>
    void End_CharacterEdit()
    {
        scTutorial.EndTutorial();
    }
    #endregion

    #region Deck

    /// <summary>
    /// When TempStorage.DeckIndex is 2, the tutorial is recorded and ended at once without showing
    /// any step.
    /// </summary>
    void Play_Deck()
    {
        // The early return also skips caching _scBattleResultSystem, which only the later steps
        // need.
        if (MonoSingleton<TempStorage>.Instance.DeckIndex == 2)
        {
            End_Deck();
            return;
        }

        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();

        Step_1_Deck();
    }

    void Step_1_Deck()
    {
        scTutorial.SetForceTutorial(8011, true, _scBattleResultSystem.tfMerc, null);
    }

    void Step_1_1_Deck()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    /// <summary>
    /// Points at the second-deck control on the mercenary panel. Step_3_Deck then shows one entry
    /// and finishes through End_Deck.
    /// </summary>
    void Step_2_Deck()
    {
        _scMercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
        scTutorial.SetForceTutorial(8021, true, _scMercInfo.tfDeck2, null);
    }

    void Step_3_Deck()
    {
        scTutorial.SetForceTutorial(8031, false, null, End_Deck);
    }

    void End_Deck()
    {
        SetForceTutorial(TUTORIAL_ID.DECK);
        scTutorial.EndTutorial();
    }
    #endregion

    #region FailAdventure

    /// <summary>
    /// A single text entry whose callback records FAIL_ADVENTURE and ends the panel.
    /// </summary>
    void Play_FailAdventure()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();

        Step_1_FailAdventure();
    }

    void Step_1_FailAdventure()
    {
        scTutorial.SetForceTutorial(16011, false, null, End_FailAdventure);
    }

    void End_FailAdventure()
    {
        SetForceTutorial(TUTORIAL_ID.FAIL_ADVENTURE);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Item & Skill

    /// <summary>
    /// Caches the lobby for the character button. The branching happens later, once the
    /// character-info panel is open.
    /// </summary>
    void Play_ItemSkill()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();

        Step_1_ItemSkill();
    }

    void Step_1_ItemSkill()
    {
        scTutorial.SetForceTutorial(2011, true, _scLobby.tfCharacter, null);
    }

    /// <summary>
    /// A code below 10 means no usable item is equipped yet, so the equip walkthrough is shown. At
    /// 10 or more it jumps straight to the skill part.
    /// </summary>
    void Step_2_ItemSkill()
    {
        _scCharInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();

        // _scCharInfo is cached before the branch because both the item path and Step_5_ItemSkill
        // read it.
        if (_nStep < 10)
            scTutorial.SetForceTutorial(2021, true, _scCharInfo.tfBaseItem, null);
        else
            Step_5_ItemSkill();
    }

    void Step_3_ItemSkill()
    {
        scTutorial.SetForceTutorial(2031, true, _scCharInfo.tfDetailViewBtn, null);
    }

    void Step_4_ItemSkill()
    {
        scTutorial.SetForceTutorial(2041, false, _scCharInfo.tfDetailUI, Step_4_1_ItemSkill);
    }

    void Step_4_1_ItemSkill()
    {
        scTutorial.SetForceTutorial(2042, true, _scCharInfo.tfEquipBtn, null);
    }

    /// <summary>
    /// Reduces _nStep to its skill part. 2 means both skill slots are already filled, so it goes
    /// straight to the back button; otherwise it opens the skill tab walkthrough.
    /// </summary>
    void Step_5_ItemSkill()
    {
        // For example, 11 becomes 1, and Step_7_ItemSkill then skips the learn button. This
        // subtraction only happens here, so calling Step_5 twice would not subtract again.
        if (_nStep >= 10) _nStep -= 10;

        if (_nStep == 2)
            Step_End_ItemSkill();
        else
            scTutorial.SetForceTutorial(2051, true, _scCharInfo.tfSkillTab, null);
    }

    void Step_6_ItemSkill()
    {
        scTutorial.SetForceTutorial(2061, false, null, Step_6_1_ItemSkill);
    }

    void Step_6_1_ItemSkill()
    {
        scTutorial.SetForceTutorial(2071, true, _scCharInfo.tfBaseSkill, null);
    }

    /// <summary>
    /// With 0 the skill still has to be learned, so the learn button is shown. With 1 it is already
    /// learned, so the apply button comes next. Any other value shows nothing.
    /// </summary>
    void Step_7_ItemSkill()
    {
        if (_nStep == 0)
            scTutorial.SetForceTutorial(2081, true, _scCharInfo.tfLearnBtn, null);
        else if (_nStep == 1)
            Step_8_ItemSkill();
    }

    void Step_8_ItemSkill()
    {
        scTutorial.SetForceTutorial(2091, true, _scCharInfo.tfApplyBtn, null);
    }

    void Step_9_ItemSkill()
    {
        scTutorial.SetForceTutorial(2101, true, _scCharInfo.tfApplyMark, null);
    }

    void Step_End_ItemSkill()
    {
        scTutorial.SetForceTutorial(2111, true, _scCharInfo.tfBackBtn, null);
    }

    void End_ItemSkill()
    {
        CloseForceTutorial(TUTORIAL_ID.ITEM_SKILL);
    }
    #endregion

    #region Item Up

    /// <summary>
    /// Records ITEM_UP as finished before anything is shown, so leaving partway through still
    /// counts it as done.
    /// </summary>
    void Play_ItemUp()
    {
        // Recording first also means IsPlayForceTutorial returns true for this id on every later
        // call.
        SetForceTutorial(TUTORIAL_ID.ITEM_UP);
        StartCoroutine(Step_1_ItemUp_Coroutine());
    }

    /// <summary>
    /// Waits one frame, closes the tutorial panel opened by OpenForceTutorial, and waits until the
    /// pick-item panel is gone. Only then does it start the real first step.
    /// </summary>
    IEnumerator Step_1_ItemUp_Coroutine()
    {
        // The one-frame wait lets OpenForceTutorial's OpenPanel call take effect before the panel
        // is closed again.
        yield return null;
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE, false);

        // Polls once per frame, so the walkthrough starts on the first frame after LOBBY_PICK_ITEM
        // becomes inactive.
        while (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_PICK_ITEM))
        {
            yield return null;
        }

        Step_1_ItemUp();
    }

    /// <summary>
    /// Reopens the panel and takes the new component, because the coroutine closed the previous
    /// one.
    /// </summary>
    void Step_1_ItemUp()
    {
        scTutorial = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>();
        _scMission = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).GetComponent<UILobby_AchieveEvent>();
        scTutorial.SetForceTutorial(10011, true, _scMission.tfBackBtn, null);
    }

    void Step_1_1_1_ItemUp()
    {
        scTutorial.ReturnUI();
        scTutorial.CloseTextBox();
        scTutorial.HideBlackBG();
    }

    void Step_1_1_ItemUp()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();
        scTutorial.SetForceTutorial(10012, true, _scLobby.tfCharacter, null);
    }

    void Step_2_ItemUp()
    {
        _scCharInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Info>();
        scTutorial.SetForceTutorial(10021, true, _scCharInfo.tfEquipWeapon, null);
    }

    void Step_3_ItemUp()
    {
        scTutorial.SetForceTutorial(10031, true, _scCharInfo.tfUpBtn, null);
    }

    void Step_4_ItemUp()
    {
        scTutorial.SetForceTutorial(10041, false, null, Step_5_ItemUp);
    }

    void Step_5_ItemUp()
    {
        scTutorial.SetForceTutorial(10051, false, null, Step_6_ItemUp);
    }

    void Step_6_ItemUp()
    {
        scTutorial.SetForceTutorial(10061, false, null, Step_6_1_ItemUp);
    }

    void Step_6_1_ItemUp()
    {
        _scItemBuild = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_BUILD).GetComponent<UILobby_Character_Build>();
        scTutorial.SetForceTutorial(10062, true, _scItemBuild.tfMaterialItem, null);
    }

    void Step_7_ItemUp()
    {
        scTutorial.SetForceTutorial(10071, true, _scItemBuild.tfStartBtn, null);
    }

    void Step_8_ItemUp()
    {
        _scItemBuildMsgBox = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_CHARACTER_BUILD_MSGBOX).GetComponent<UILobby_Character_Build_MsgBox>();
        scTutorial.SetForceTutorial(10081, true, _scItemBuildMsgBox.tfWin, null);
    }

    /// <summary>
    /// Closes the panel before the upgrade result shows. The end coroutine then ends the tutorial
    /// after LOBBY_CHARACTER_BUILD_RESULT has closed.
    /// </summary>
    void Step_9_ItemUp()
    {
        scTutorial.ReturnUI();
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE, false);
        Step_End_ItemUp();
    }

    void Step_End_ItemUp()
    {
        StartCoroutine(Step_End_ItemUp_Coroutine());
    }

    /// <summary>
    /// Polls every frame, so if the result panel is not active at all, End_ItemUp runs on the first
    /// iteration.
    /// </summary>
    IEnumerator Step_End_ItemUp_Coroutine()
    {
        while (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_CHARACTER_BUILD_RESULT))
        {
            yield return null;
        }

        End_ItemUp();
    }

    void End_ItemUp()
    {
        scTutorial.EndTutorial();
    }

    #endregion

    #region MercUp

    /// <summary>
    /// Mirrors the item-upgrade flow: it records MERC_UP first, then waits for the pick-item panel
    /// before reopening the tutorial panel.
    /// </summary>
    void Play_MercUp()
    {
        SetForceTutorial(TUTORIAL_ID.MERC_UP);
        StartCoroutine(Step_1_MercUp_Coroutine());
    }

    IEnumerator Step_1_MercUp_Coroutine()
    {
        yield return null;
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE, false);

        while (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_PICK_ITEM))
        {
            yield return null;
        }

        Step_1_MercUp();
    }

    void Step_1_MercUp()
    {
        scTutorial = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>();
        _scMission = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).GetComponent<UILobby_AchieveEvent>();
        scTutorial.SetForceTutorial(11011, true, _scMission.tfBackBtn, null);
    }

    void Step_1_1_1_MercUp()
    {
        scTutorial.ReturnUI();
        scTutorial.CloseTextBox();
        scTutorial.HideBlackBG();
    }

    void Step_1_1_MercUp()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();
        scTutorial.SetForceTutorial(11012, true, _scLobby.tfMerc, null);
    }

    void Step_2_MercUp()
    {
        _scMercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
        scTutorial.SetForceTutorial(11021, true, _scMercInfo.tfList, null);
    }

    /// <summary>
    /// If the detail panel has no visible upgrade button, the walkthrough jumps to the ending
    /// coroutine without highlighting anything.
    /// </summary>
    void Step_3_MercUp()
    {
        _scMercDetailInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();

        // Checks activeSelf, meaning only the button's own active flag, not whether a parent is
        // hidden.
        if (_scMercDetailInfo.tfUpBtn.gameObject.activeSelf == false)
        {
            Step_End_MercUp();
        }
        else
        {
            scTutorial.SetForceTutorial(11031, true, _scMercDetailInfo.tfUpBtn, null);
        }
    }

    void Step_4_MercUp()
    {
        scTutorial.SetForceTutorial(11041, false, null, Step_5_MercUp);
    }

    void Step_5_MercUp()
    {
        scTutorial.SetForceTutorial(11051, false, null, Step_6_MercUp);
    }

    void Step_6_MercUp()
    {
        scTutorial.SetForceTutorial(11061, false, null, Step_6_1_MercUp);
    }

    void Step_6_1_MercUp()
    {
        _scMercUp = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_ENCHANT).GetComponent<UILobby_Mercenary_Enchant>();
        scTutorial.SetForceTutorial(11062, true, _scMercUp.tfMaterialMerc, null);
    }

    void Step_7_MercUp()
    {
        scTutorial.SetForceTutorial(11071, true, _scMercUp.tfStartBtn, null);
    }

    void Step_8_MercUp()
    {
        _scMercUpMsgBox = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_ENCHANT_MSGBOX).GetComponent<UILobby_Mercenary_Enchant_Msgbox>();
        scTutorial.SetForceTutorial(11081, true, _scMercUpMsgBox.tfWin, null);
    }

    void Step_9_MercUp()
    {
        scTutorial.ReturnUI();
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE, false);
        Step_End_MercUp();
    }

    void Step_End_MercUp()
    {
        StartCoroutine(Step_End_MercUp_Coroutine());
    }

    /// <summary>
    /// After the enchant result closes, it reopens the panel and points at whichever exit is on
    /// screen: the enchant panel's back button first, then the detail panel's close button. If
    /// neither panel is active, no step is shown.
    /// </summary>
    IEnumerator Step_End_MercUp_Coroutine()
    {
        while (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MERCENARY_ENCHANT_RESULT))
        {
            yield return null;
        }

        // The return value is not kept; the later highlights go through the existing scTutorial
        // reference.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE);

        // The enchant panel is checked first, so if both panels are active the back button on the
        // enchant panel is highlighted.
        if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MERCENARY_ENCHANT))
        {
            scTutorial.SetForceTutorial(11101, true, _scMercUp.tfBackBtn, null);
        }
        else if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY_MERCENARY_DETAIL_INFO))
        {
            scTutorial.SetForceTutorial(11102, true, _scMercDetailInfo.tfCloseBtn, null);
        }
    }

    void End_MercUp()
    {
        scTutorial.EndTutorial();
    }
    #endregion


    #region Mercenary

    void Play_Mercenary()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();

        Step_1_Mercenary();
    }

    void Step_1_Mercenary()
    {
        scTutorial.SetForceTutorial(3011, true, _scLobby.tfMerc, null);
    }

    /// <summary>
    /// Caches the mercenary panel for both paths. Code 0, meaning no mercenary is assigned in deck
    /// 1, gives the full explanation from Step_3. Any other code skips to the formation tab at
    /// Step_7.
    /// </summary>
    void Step_2_Mercenary()
    {
        _scMercInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();

        // Only 0 and 1 can reach this point, because -1 and 99 never open the tutorial.
        if (_nStep == 0)
            scTutorial.SetForceTutorial(3021, false, null, Step_3_Mercenary);
        else
            Step_7_Mercenary();
    }

    void Step_3_Mercenary()
    {
        scTutorial.SetForceTutorial(3031, true, _scMercInfo.tfBaseMerc, null);
    }

    void Step_4_Mercenary()
    {
        _scMercDetailInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();
        scTutorial.SetForceTutorial(3041, false, null, Step_5_Mercenary);
    }

    void Step_5_Mercenary()
    {
        scTutorial.SetForceTutorial(3051, true, _scMercDetailInfo.tfApplyBtn, null);
    }

    void Step_6_Mercenary()
    {
        scTutorial.SetForceTutorial(3061, true, _scMercInfo.tfSelect, null);
    }

    void Step_7_Mercenary()
    {
        scTutorial.SetForceTutorial(3071, true, _scMercInfo.tfFormationTab, null);
    }

    void Step_8_Mercenary()
    {
        scTutorial.SetForceTutorial(3081, false, _scMercInfo.tfFormationWin, Step_End_Mercenary);
    }

    void Step_End_Mercenary()
    {
        scTutorial.SetForceTutorial(3091, true, _scMercInfo.tfBackBtn, null);
    }

    void End_Mercenary()
    {
        CloseForceTutorial(TUTORIAL_ID.MERCENARY);
    }
    #endregion

    #region Mission

    /// <summary>
    /// Starts from the achievement-complete popup, which must already be open because its mission
    /// button is highlighted in Step_2_Mission.
    /// </summary>
    void Play_Mission()
    {
        _scMissionComplete = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM).GetComponent<UILobby_AchieveEvent_Complete>();
        Step_1_Mission();
    }

    void Step_1_Mission()
    {
        scTutorial.SetForceTutorial(5011, false, null, Step_2_Mission);
    }

    void Step_2_Mission()
    {
        scTutorial.SetForceTutorial(5021, true, _scMissionComplete.tfMissionBtn, null);
    }

    void Step_3_Mission()
    {
        scTutorial.SetForceTutorial(5031, false, null, Step_4_Mission);
    }

    void Step_4_Mission()
    {
        _scMission = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_ACHIEVEMENT).GetComponent<UILobby_AchieveEvent>();
        scTutorial.SetForceTutorial(5041, true, _scMission.tfGetReward, null);
    }

    void End_Mission()
    {
        SetForceTutorial(TUTORIAL_ID.MISSION);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Mode

    void Play_Mode()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();

        Step_1_Mode();
    }

    void Step_1_Mode()
    {
        scTutorial.SetForceTutorial(12011, true, _scBattleResultSystem.tfMap, null);
    }

    void Step_1_1_Mode()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    void Step_2_Mode()
    {
        scTutorial.SetForceTutorial(12021, false, null, Step_2_1_Mode);
    }

    void Step_2_1_Mode()
    {
        _scLobbyMap = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>();
        scTutorial.SetForceTutorial(12022, true, _scLobbyMap.tfMode, null);
    }

    void End_Mode()
    {
        SetForceTutorial(TUTORIAL_ID.MODE);
        scTutorial.EndTutorial();
    }
    #endregion

    #region OpenMap

    void Play_OpenMap()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();
        Step_1_OpenMap();
    }

    void Step_1_OpenMap()
    {
        scTutorial.SetForceTutorial(15011, true, _scBattleResultSystem.tfMap, null);
    }

    void Step_1_1_OpenMap()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    void Step_2_OpenMap()
    {
        scTutorial.SetForceTutorial(15021, false, null, Step_2_1_OpenMap);
    }

    void Step_2_1_OpenMap()
    {
        _scLobbyMap = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>();
        scTutorial.SetForceTutorial(15022, true, _scLobbyMap.tfMode, null);
    }

    /// <summary>
    /// Scrolls the map by calling UpdateScrollBar with 1450 before pointing at the locked stage-20
    /// marker. The marker is shown twice: first with a text callback, then as a control to press.
    /// </summary>
    void Step_3_OpenMap()
    {
        // The scroll has to happen before SetForceTutorial targets tf20Lock.
        _scLobbyMap.UpdateScrollBar(1450.0f, 0, false);
        scTutorial.SetForceTutorial(15031, false, _scLobbyMap.tf20Lock, Step_3_1_OpenMap);
    }

    void Step_3_1_OpenMap()
    {
        scTutorial.SetForceTutorial(15032, true, _scLobbyMap.tf20Lock, null);
    }

    /// <summary>
    /// Code 0 walks through the key-help and send panels. Code 1 goes straight to the closing entry
    /// and then End_OpenMap.
    /// </summary>
    void Step_4_OpenMap()
    {
        if (_nStep == 0)
            scTutorial.SetForceTutorial(15041, false, null, Step_4_1_OpenMap);
        else
            Step_End_OpenMap();
    }

    void Step_4_1_OpenMap()
    {
        scTutorial.SetForceTutorial(15042, false, null, Step_4_2_OpenMap);
    }

    void Step_4_2_OpenMap()
    {
        _scKeyHelp = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_KEY_HELP).GetComponent<UIKey_Help>();
        scTutorial.SetForceTutorial(15043, true, _scKeyHelp.tfHelpBtn, null);
    }

    void Step_4_3_OpenMap()
    {
        _ScKeyHelpSend = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_KEY_HELP_SEND).GetComponent<UIKey_Help_Send>();
        scTutorial.SetForceTutorial(15044, true, _ScKeyHelpSend.tfFriend, null);
    }

    void Step_End_OpenMap()
    {
        scTutorial.SetForceTutorial(15051, false, null, End_OpenMap);
    }

    void End_OpenMap()
    {
        SetForceTutorial(TUTORIAL_ID.OPEN_MAP);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Secret

    /// <summary>
    /// Caches the map panel because both the first step and the second step point at its
    /// secret-room marker, first with text and then as a button.
    /// </summary>
    void Play_Secret()
    {
        _scLobbyMap = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MAP).GetComponent<UILobby_BattleMap>();

        Step_1_Secret();
    }

    /// <summary>
    /// The callback form shows the explanation first. Step_2_Secret then repeats the highlight with
    /// the interactive flag set.
    /// </summary>
    void Step_1_Secret()
    {
        scTutorial.SetForceTutorial(17011, false, _scLobbyMap.tfSecret, Step_2_Secret);
    }

    void Step_2_Secret()
    {
        scTutorial.SetForceTutorial(17021, true, _scLobbyMap.tfSecret, null);
    }

    void Step_3_Secret()
    {
        scTutorial.SetForceTutorial(17031, false, null, Step_4_Secret);
    }

    void Step_4_Secret()
    {
        _scRoomInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
        scTutorial.SetForceTutorial(17041, true, _scRoomInfo.tfJoin, null);
    }

    void End_Secret()
    {
        SetForceTutorial(TUTORIAL_ID.SECRET_ROOM);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Shop

    void Play_Shop()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();

        Step_1_Shop();
    }

    void Step_1_Shop()
    {
        scTutorial.SetForceTutorial(13011, true, _scLobby.tfShop, null);
    }

    /// <summary>
    /// Codes 0 and 1 go through the mercenary purchase, which is Step_3 to Step_6, before the item
    /// purchase. Code 2 starts at the item purchase in Step_7.
    /// </summary>
    void Step_2_Shop()
    {
        if (_nStep < 2)
            scTutorial.SetForceTutorial(13021, false, null, Step_3_Shop);
        else
            Step_7_Shop();
    }

    void Step_3_Shop()
    {
        _scShop = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();
        scTutorial.SetForceTutorial(13031, false, null, Step_3_1_Shop);
    }

    void Step_3_1_Shop()
    {
        scTutorial.SetForceTutorial(13032, true, _scShop.tfBuyMerc, null);
    }

    void Step_4_Shop()
    {
        _scShoMsgBox = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.SHOPMESSAGEBOX).GetComponent<UIShopMessageBox>();
        scTutorial.SetForceTutorial(13041, true, _scShoMsgBox.tfWin, null);
    }

    void Step_5_Shop()
    {
        _scPickItem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_PICK_ITEM_SYSTEM).GetComponent<UIShop_PickItem_System>();
        scTutorial.ReturnUI();
        scTutorial.CloseTextBox();
        scTutorial.HideBlackBG();
    }

    void Step_5_1_Shop()
    {
        scTutorial.SetForceTutorial(13051, false, _scPickItem.tfContinueBuy, Step_6_Shop);
    }

    void Step_6_Shop()
    {
        scTutorial.SetForceTutorial(13061, true, _scPickItem.tfOK, null);
    }

    /// <summary>
    /// Shared entry to the item-purchase part. 3 means the item path has already been shown, so
    /// only the back button remains. Any other value forces the code to 2 and starts the
    /// item-purchase entries.
    /// </summary>
    void Step_7_Shop()
    {
        _scShop = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_SHOP).GetComponent<UICashShop>();

        // _nStep reaches 3 only through Step_9_Shop, so this branch is taken when Step_7 is
        // entered again after the item purchase.
        if (_nStep == 3)
            Step_End_Shop();
        else
        {
            // Setting 2 here lets a re-entry before Step_9 repeat the item path instead of ending.
            _nStep = 2;
            scTutorial.SetForceTutorial(13071, false, null, Step_7_1_Shop);
        }
    }

    void Step_7_1_Shop()
    {
        scTutorial.SetForceTutorial(13072, true, _scShop.tfBuyItem, null);
    }

    void Step_8_Shop()
    {
        scTutorial.SetForceTutorial(13081, false, _scPickItem.tfContinueBuy, Step_9_Shop);

    }

    /// <summary>
    /// Setting 3 before the OK highlight means the next call to Step_7_Shop goes to the back
    /// button.
    /// </summary>
    void Step_9_Shop()
    {
        _nStep = 3;
        scTutorial.SetForceTutorial(13091, true, _scPickItem.tfOK, null);
    }

    void Step_End_Shop()
    {
        scTutorial.SetForceTutorial(13101, true, _scShop.tfBackBtn, null);
    }

    void End_Shop()
    {
        CloseForceTutorial(TUTORIAL_ID.SHOP);
    }
    #endregion

    #region Summon

    /// <summary>
    /// Caches nothing itself. The battle-room friend panel is looked up in Step_1_1_Summon, just
    /// before its OK button is needed.
    /// </summary>
    void Play_Summon()
    {
        Step_1_Summon();
    }

    void Step_1_Summon()
    {
        scTutorial.SetForceTutorial(9011, false, null, Step_1_1_Summon);
    }

    /// <summary>
    /// The callback jumps straight to Step_3_Summon; the second text entry chains directly to the
    /// OK-button highlight.
    /// </summary>
    void Step_1_1_Summon()
    {
        _scRoomFriend = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_FRIEND).GetComponent<UILobby_BattleRoom_Friend>();
        scTutorial.SetForceTutorial(9012, false, null, Step_3_Summon);
    }

    void Step_3_Summon()
    {
        scTutorial.SetForceTutorial(9031, true, _scRoomFriend.tfOKBtn, null);
    }

    void Step_3_1_Summon()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    /// <summary>
    /// Reopens the panel on the battle screen and refreshes scTutorial. This is the only step that
    /// passes both the interactive flag and a callback, pointing twice at the same friend control.
    /// </summary>
    void Step_4_Summon()
    {
        scTutorial = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>();
        _scBattleMain = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_MAIN).GetComponent<UIBattle_Main>();
        scTutorial.SetForceTutorial(9041, true, _scBattleMain.tfFriend, Step_4_1_Summon);
    }

    void Step_4_1_Summon()
    {
        scTutorial.SetForceTutorial(9042, true, _scBattleMain.tfFriend, null);
    }

    void End_Summon()
    {
        SetForceTutorial(TUTORIAL_ID.SUMMON);
        scTutorial.EndTutorial();
    }
    #endregion

    #region TeamSkill

    /// <summary>
    /// Two text entries around a highlight of the lobby's team-skill button. The ending records
    /// TEAMSKILL and closes the panel.
    /// </summary>
    void Play_TeamSkill()
    {
        Step_1_TeamSkill();
    }

    void Step_1_TeamSkill()
    {
        scTutorial.SetForceTutorial(18011, false, null, Step_2_TeamSkill);
    }

    void Step_2_TeamSkill()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();
        scTutorial.SetForceTutorial(18021, true, _scLobby.tfTeamSkill, null);
    }

    void Step_3_TeamSkill()
    {
        scTutorial.SetForceTutorial(18031, false, null, Step_4_TeamSkill);
    }

    void Step_4_TeamSkill()
    {
        scTutorial.SetForceTutorial(18032, false, null, End_TeamSkill);
    }

    void End_TeamSkill()
    {
        SetForceTutorial(TUTORIAL_ID.TEAMSKILL);
        scTutorial.EndTutorial();
    }
    #endregion

    #region Tower

    /// <summary>
    /// Starts from the battle result screen's home button. It then follows the lobby battle button
    /// and the tower entry button to the tower panel's start button.
    /// </summary>
    void Play_Tower()
    {
        _scBattleResultSystem = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_RESULT_SYSTEM).GetComponent<UIBattle_Result_System>();

        Step_1_Tower();
    }

    void Step_1_Tower()
    {
        scTutorial.SetForceTutorial(7011, true, _scBattleResultSystem.tfHome, null);
    }

    void Step_1_1_Tower()
    {
        scTutorial.HideBlackBG();
        scTutorial.CloseTextBox();
        scTutorial.ReturnUI();
    }

    void Step_2_Tower()
    {
        _scLobby = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY).GetComponent<UILobby>();
        scTutorial.SetForceTutorial(7021, true, _scLobby.tfGoBattle, null);
    }

    void Step_3_Tower()
    {
        _scBattleEnter = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_ENTER).GetComponent<UILobby_BattleEnter>();
        scTutorial.SetForceTutorial(7031, true, _scBattleEnter.tfTowerBtn, null);
    }

    void Step_4_Tower()
    {
        scTutorial.SetForceTutorial(7041, false, null, Step_5_Tower);
    }

    void Step_5_Tower()
    {
        scTutorial.SetForceTutorial(7051, false, null, Step_6_Tower);
    }

    void Step_6_Tower()
    {
        scTutorial.SetForceTutorial(7061, false, null, Step_7_Tower);
    }

    void Step_7_Tower()
    {
        _scTower = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER).GetComponent<UILobby_Infinite_Tower>();
        scTutorial.SetForceTutorial(7071, true, _scTower.tfStartBtn, null);
    }

    void End_Tower()
    {
        SetForceTutorial(TUTORIAL_ID.TOWER);
        scTutorial.EndTutorial();
    }
    #endregion

    #endregion
}
