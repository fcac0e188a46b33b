/*
 * Drives the battle result screen after a fight ends. On enable it hides every page and reward
 * object, copies the battle clock text and closes the main battle panel. A win takes two steps:
 * ShowResultSuccess fills the level, exp, gold and time page and reveals one reward object, then
 * BtnClickNext animates that reward, opens the result system panel and fills it by reward type,
 * and for mercenaries also spawns a posed model. A loss opens the system panel in fail mode. The
 * BtnTouch handlers all leave through BtnClickNextPage, which closes panels and loads MainScene,
 * and then set where the lobby opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBattle_Result : MonoBehaviour
{
    #region INSPECTOR
        /// <summary>
        /// _goSuccess is the final page shown after the rewards are filled, _goSuccessInfo is the
        /// stats page before it, and _goSuccessNextPage is the prompt revealed one second after the
        /// stats appear.
        /// </summary>
        [SerializeField] GameObject _goSuccess;
        [SerializeField] GameObject _goSuccessInfo;
        [SerializeField] GameObject _goSuccessNextPage;

        [SerializeField] UILabel _uiLabelLevel;
        [SerializeField] UILabel _uiLabelName;
        [SerializeField] UILabel _uiLabelExp;
        [SerializeField] UILabel _uiLabelGold;
        [SerializeField] UILabel _uiLabelPlayTime;
        [SerializeField] UISlider _uiSliderExp;
        /// <summary>
        /// Overlay whose fillAmount marks BattleManager.fUserOldExp, drawn against the slider's
        /// current rate.
        /// </summary>
        [SerializeField] UITexture _uiTextureExpOld;

        /// <summary>
        /// Reward display roots; _goCard, _goItem and _goGold each have an animated child at index
        /// 0 that receives StartCard, StartItem or StartGold, and _goMerc is shown next to the card
        /// for mercenary rewards.
        /// </summary>
        [SerializeField] GameObject _goCard;
        [SerializeField] GameObject _goItem;
        [SerializeField] GameObject _goGold;
        [SerializeField] GameObject _goMerc;

        /// <summary>
        /// Markers whose transforms become the corners of the view camera's UIViewport when a
        /// mercenary model is shown.
        /// </summary>
        [SerializeField] GameObject _goViewTopLeft;
        [SerializeField] GameObject _goViewBottomRight;

        /// <summary>
        /// Hidden whenever the screen is enabled and shown again once the reward panel has been
        /// filled.
        /// </summary>
        [SerializeField]
    UITexture _uiTextureRarity;//2016.04.29 글씨 보일수도
    #endregion
        
    /// <summary>
    /// Mercenary model spawned by HaveMercenary; it stays null for other rewards, and
    /// BtnClickNextPage checks that before hiding it.
    /// </summary>
    private GameObject _goCurrCharacter;
    /// <summary>
    /// Result system panel opened in NextSecondGetItem; HaveMercenary fills it through this field,
    /// so it must be set first.
    /// </summary>
    private UIBattle_Result_System _uiResultSystem;
    /// <summary>
    /// Battle clock text captured in OnEnable and shown on the stats page.
    /// </summary>
    private string _strPlayTime = string.Empty;

    #region MONOBEHAVIOUR
    private void Awake()
    {
    }

    /// <summary>
    /// Resets every page and reward object so a reused screen starts blank before the win or loss
    /// flow picks what to show.
    /// </summary>
    private void OnEnable()
    {
        //2016.04.29 글씨 보일수도 끌수도
        NGUITools.SetActive(_uiTextureRarity.gameObject, false);
        _goSuccess.SetActive(false);
        _goSuccessInfo.SetActive(false);
        _goSuccessNextPage.SetActive(false);
        _goCard.SetActive(false);
        _goItem.SetActive(false);
        _goGold.SetActive(false);
        _goMerc.SetActive(false);

        // 배틀 시간 기록.
        _strPlayTime = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.BATTLE_MAIN).GetComponent<UIBattle_Main>().UILabelTime.text;

        // Closed only after the time label has been read, so the text is taken while the battle
        // panel is still open.
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_MAIN, false);
    }

    #endregion

    #region CALLBACK
    /// <summary>
    /// First step of the win flow; BtnClickNext continues it once the prompt appears.
    /// </summary>
    public void ShowResultSuccess()
    {
        MonoSingleton<AudioManager>.Instance.Play("battle_win", true);

        ShowResultSuccessFirst();
    }

    private void ShowResultSuccessFirst()
    {
        _goSuccessInfo.SetActive(true);
        _uiLabelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), MonoSingleton<UserInfo>.Instance.CharInfo.iLevel.ToString());
        _uiLabelName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
        // Exp shown is the per-phase exp times the phase count; e.g. 120 exp and 3 phases displays
        // 360, with commas added by InsertComma.
        _uiLabelExp.text = Utility.InsertComma(MonoSingleton<BattleManager>.Instance.GetExpPoint * MonoSingleton<BattleManager>.Instance.maxPhase);

        // At or above the level cap both bars are emptied and no exp table entry is read.
        if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel >= GameSetting.MAX_CHARACTER_LEVEL)
        {
            _uiSliderExp.value = 0;
            _uiTextureExpOld.fillAmount = 0;
        }
        else
        {
            ExpInfo expInfo = MonoSingleton<TableManager>.Instance.GetExpInfo(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel, UnitType.Player);
            if (expInfo != null)
            {
                // Rate is the exp earned into the current level over the exp needed for the next
                // one; e.g. iExp 1500, totalExp 1000 and nextExp 2000 give 0.25. With no table
                // entry both bars keep their previous values.
                float fExp = MonoSingleton<UserInfo>.Instance.CharInfo.iExp - expInfo.totalExp;
                float fRate = fExp / expInfo.nextExp;

                _uiSliderExp.value = fRate;
                // The old-exp overlay is cleared when the new rate is below the stored old rate,
                // so it never reaches past the slider; e.g. old 0.8 and new 0.25 gives 0, while
                // old 0.1 and new 0.25 gives 0.1.
                if (fRate < MonoSingleton<BattleManager>.Instance.fUserOldExp)
                {
                    _uiTextureExpOld.fillAmount = 0;
                }
                else
                {
                    _uiTextureExpOld.fillAmount = MonoSingleton<BattleManager>.Instance.fUserOldExp;
                }
            }
        }
        
        _uiLabelGold.text = Utility.InsertComma(MonoSingleton<BattleManager>.Instance.GetGoldPoint);
        _uiLabelPlayTime.text = _strPlayTime;


        // Tower rewards pick a display object by E_TM_REWARD_TYPE: gem, item, potion and heart all
        // share _goItem, gold uses _goGold and mercenary uses _goCard; an unmatched type shows no
        // reward object.
        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
        {
            // 보스 스테이지 보상 결정.
            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GEM)        // 젬 보상.
            {
               _goItem.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GOLD)  // 황금 보상.
            {
               _goGold.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.MERCENARY)  // 신규 용병 보상.
            {
               _goCard.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.ITEM)  // 아이템 보상(장비, 촉진제).
            {
               _goItem.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.POTION)  // 체력 포션.
            {
               _goItem.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.HEART)  // 체력 하트.
            {
               _goItem.SetActive(true);
            }
        }
        else
        {
            // 일반 스테이지 보상 결정.
            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.INDIVIDUAL)  //용병
            {
                _goCard.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.ITEM)   //아이템
            {
                _goItem.SetActive(true);
            }
            else                                                                                    //골드
            {
                // Any normal reward type other than INDIVIDUAL or ITEM lands here, so an unknown
                // value still shows gold.
                _goGold.SetActive(true);
            }
        }

        // Reveals the continue prompt after one second of scaled time.
        StartCoroutine(ShowResultSuccessFirst_Next());
    }

    private IEnumerator ShowResultSuccessFirst_Next()
    {
        yield return new WaitForSeconds(1.0f);
        _goSuccessNextPage.SetActive(true);
    }

    /// <summary>
    /// Second step of a win, started by BtnClickNext: hides the prompt, starts the reward object's
    /// animation by message, waits one second, opens the result system panel and fills it by the
    /// same reward type, then swaps the stats page for the final page. RequireReceiver makes Unity
    /// log an error when the child has no matching method.
    /// </summary>
    private IEnumerator NextSecondGetItem()
    {
        _goSuccessNextPage.SetActive(false);

        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
        {
            // 아이템 애니메이션.
            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GEM)        // 젬 보상.
            {
                _goItem.transform.GetChild(0).SendMessage("StartItem", SendMessageOptions.RequireReceiver);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GOLD)  // 황금 보상.
            {
                _goGold.transform.GetChild(0).SendMessage("StartGold", SendMessageOptions.RequireReceiver);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.MERCENARY)  // 신규 용병 보상.
            {
                _goCard.transform.GetChild(0).SendMessage("StartCard", SendMessageOptions.RequireReceiver);

                _goMerc.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.ITEM)  // 아이템 보상(장비, 촉진제).
            {
                _goItem.transform.GetChild(0).SendMessage("StartItem", SendMessageOptions.RequireReceiver);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.POTION)  // 체력 포션.
            {
                _goItem.transform.GetChild(0).SendMessage("StartItem", SendMessageOptions.RequireReceiver);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.HEART)  // 체력 하트.
            {
                _goItem.transform.GetChild(0).SendMessage("StartItem", SendMessageOptions.RequireReceiver);
            }

            yield return new WaitForSeconds(1.0f);
            // Assigned before the reward branch below because HaveMercenary fills this panel
            // through the field.
            _uiResultSystem = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_RESULT_SYSTEM).gameObject.GetComponent<UIBattle_Result_System>();

            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GEM)        // 젬 보상.
            {
                _uiResultSystem.SetEtc((int)E_TM_REWARD_TYPE.GEM, MonoSingleton<BattleManager>.Instance.RewardInfo);
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.GOLD)  // 황금 보상.
            {
                _uiResultSystem.SetEtc((int)E_TM_REWARD_TYPE.GOLD, MonoSingleton<BattleManager>.Instance.RewardInfo);
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.MERCENARY)  // 신규 용병 보상.
            {
                // The rarity texture is not turned on here; LoadCharacter shows it after the model
                // finishes loading, and it stays hidden if the mercenary, look or face entry is
                // missing.
                HaveMercenary();
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.ITEM)  // 아이템 보상(장비, 촉진제).
            {
                // The rarity texture is turned on even when the item lookup fails and the panel
                // receives no item content.
                ItemInfo info = ItemTable.GetItemInfo(MonoSingleton<BattleManager>.Instance.RewardInfo);
                if (info != null)
                {
                    _uiResultSystem.SetItem(info);
                }
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.POTION)  // 체력 포션.
            {
                _uiResultSystem.SetEtc((int)E_TM_REWARD_TYPE.POTION, MonoSingleton<BattleManager>.Instance.RewardInfo);
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_TM_REWARD_TYPE.HEART)  // 체력 하트.
            {
                _uiResultSystem.SetEtc((int)E_TM_REWARD_TYPE.HEART, MonoSingleton<BattleManager>.Instance.RewardInfo);
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
        }
        else
        {
            // 아이템 애니메이션.
            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.INDIVIDUAL)    //용병
            {
                _goCard.transform.GetChild(0).SendMessage("StartCard", SendMessageOptions.RequireReceiver);

                _goMerc.SetActive(true);
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.ITEM)   //아이템
            {
                _goItem.transform.GetChild(0).SendMessage("StartItem", SendMessageOptions.RequireReceiver);
            }
            else                                                                                    //골드
            {
                _goGold.transform.GetChild(0).SendMessage("StartGold", SendMessageOptions.RequireReceiver);
            }

            yield return new WaitForSeconds(1.0f);
            _uiResultSystem = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_RESULT_SYSTEM).gameObject.GetComponent<UIBattle_Result_System>();

            if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.INDIVIDUAL)  //용병
            {
                HaveMercenary();
            }
            else if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.ITEM)   //아이템
            {
                ItemInfo info = ItemTable.GetItemInfo(MonoSingleton<BattleManager>.Instance.RewardInfo);
                if (info != null)
                {
                    _uiResultSystem.SetItem(info);
                }
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
            else
            {
                // Normal gold rewards pass the tower GOLD code so SetEtc picks the gold icon,
                // title and colours.
                _uiResultSystem.SetEtc((int)E_TM_REWARD_TYPE.GOLD, MonoSingleton<BattleManager>.Instance.RewardInfo);
                //2016.04.29 글씨 보일수도 켜줌
                NGUITools.SetActive(_uiTextureRarity.gameObject, true);
            }
        }

        // The final page replaces the stats page only after all waits, so the stats stay visible
        // while the reward animates.
        _goSuccessInfo.SetActive(false);
        _goSuccess.SetActive(true);

        yield return true;
    }

    /// <summary>
    /// Shows a mercenary reward: aims the view camera's viewport at the two marker transforms,
    /// opens the result view panel and, when the mercenary, look and face entries all exist, spawns
    /// a male model for sex 1 and a female one otherwise, then picks its animator controller and
    /// loads its parts in LoadCharacter. The system panel is filled as soon as the mercenary entry
    /// is found, even if the model is skipped.
    /// </summary>
    private void HaveMercenary()
    {
        UIViewport viewport = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
        viewport.topLeft = _goViewTopLeft.transform;
        viewport.bottomRight = _goViewBottomRight.transform;

        UICamera_ViewSetting scCameraViewSetting = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_RESULT_VIEW).GetComponent<UICamera_ViewSetting>();
        MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(MonoSingleton<BattleManager>.Instance.RewardInfo);
        if (mercenaryInfo != null)
        {
            _uiResultSystem.SetMercenary(mercenaryInfo);

            LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
            FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);

            if (lookInfo != null && faceInfo != null)
            {
                if (mercenaryInfo.sex == 1)
                    _goCurrCharacter = GameObject.Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject;
                else
                    _goCurrCharacter = GameObject.Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject;

                // Parented first, then local position, scale and rotation are reset so the model
                // sits exactly on the parent whatever the prefab's own transform was.
                _goCurrCharacter.transform.parent = scCameraViewSetting.tfCharParent;
                _goCurrCharacter.transform.localPosition = Vector3.zero;
                _goCurrCharacter.transform.localScale = Vector3.one;
                _goCurrCharacter.transform.localRotation = Quaternion.identity;
                _goCurrCharacter.SetActive(true);

                EquipSetting scEquipSetting = _goCurrCharacter.GetComponent<EquipSetting>();

                // Animator Controller Checking (SWORD/BOW/SPEAR)
                Animator anim = _goCurrCharacter.GetComponent<Animator>();

                // Weapon type defaults to spear and is replaced by the weapon part's property2
                // when that item exists; it selects the controller loaded next.
                WeaponType type = WeaponType.spear;
                ItemInfo itemInfo = ItemTable.GetItemInfo(lookInfo.parts[(int)EquipPositionType.equip_weapon]);
                if (itemInfo != null) type = (WeaponType)itemInfo.property2;

                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, type, mercenaryInfo.sex);

                // Parts load in a coroutine, so this method returns before the model is fully
                // dressed.
                StartCoroutine(LoadCharacter(mercenaryInfo, scEquipSetting, lookInfo, faceInfo));
            }
        }
    }

    /// <summary>
    /// Shows the loading wait panel while all parts, hair and face are applied, then sets the lobby
    /// idle pose, moves the weapon to the back, plays a random emotion, closes the wait panel and
    /// shows the rarity texture.
    /// </summary>
    private IEnumerator LoadCharacter(MercenaryInfo mercenaryInfo, EquipSetting scEquipSetting, LookInfo lookInfo, FaceInfo faceInfo)
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);

        yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(scEquipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, mercenaryInfo.sex));

        // Animator Controller Checking (SWORD/BOW/SPEAR)
        Animator anim = _goCurrCharacter.GetComponent<Animator>();

        anim.SetBool("Battle", false);
        anim.SetBool("LobbyIdle", true);
        MonoSingleton<EquipManager>.Instance.SetWeaponToBack(_goCurrCharacter.gameObject);
        // Integer Range(1, 7) returns 1 to 6; 6 is remapped to 7, so the emotion is one of 1, 2,
        // 3, 4, 5 or 7.
        int rand = UnityEngine.Random.Range(1, 7);
        if (rand == 6)
            rand = 7;

        anim.SetInteger("EmotionNum", rand);
        // EmotionNum and CurrEmotionNum are set one frame apart.
        yield return null;
        anim.SetInteger("CurrEmotionNum", rand);

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);

        //2016.04.29 글씨 보일수도 켜줌
        NGUITools.SetActive(_uiTextureRarity.gameObject, true);
    }

    /// <summary>
    /// Entry point for a loss; the fail panel follows after one second.
    /// </summary>
    public void ShowResultFailed()
    {
        MonoSingleton<AudioManager>.Instance.Play("battle_lose", true);

        StartCoroutine(ShowResultFailedMsg());
    }

    private IEnumerator ShowResultFailedMsg()
    {
        // Time scale is reset first because WaitForSeconds counts scaled time and would not finish
        // if the scale were zero.
        Time.timeScale = 1.0f;

        yield return new WaitForSeconds(1.0f);

        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_RESULT_SYSTEM).gameObject.GetComponent<UIBattle_Result_System>().SetFail();
    }

    /// <summary>
    /// Only restores the time scale saved in BattleManager; no panel is closed and the scene stays.
    /// </summary>
    public void BtnClick_Failed_ReStart()
    {
        Time.timeScale = MonoSingleton<BattleManager>.Instance.SaveTimeScale;
    }

    /// <summary>
    /// Leaves a lost battle: the loading panel opens before the result panels close and MainScene
    /// loads.
    /// </summary>
    public void BtnClick_Failed_OK()
    {
        Time.timeScale = 1.0f;
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT, true);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT_VIEW, true);
        MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
    }

    public void BtnClickNext()
    {
        // Reset for the same reason as on the failure path, since NextSecondGetItem waits on
        // scaled time.
        Time.timeScale = 1.0f;
        StartCoroutine(NextSecondGetItem());
    }

    /// <summary>
    /// Shared exit that every BtnTouch handler calls with null: hides a spawned mercenary model,
    /// closes the result panels, clears the loading text, loads MainScene and forwards to the mode
    /// or open-map tutorial when one is open. Callers set FirstOpenType only after this returns.
    /// </summary>
    public void BtnClickNextPage(GameObject obj)
    {
        // The null check keeps results without a spawned model from touching _goCurrCharacter.
        if (MonoSingleton<BattleManager>.Instance.RewardType == (int)E_REWARD_TYPE.INDIVIDUAL && _goCurrCharacter != null)
        { 
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT_VIEW, true);
            _goCurrCharacter.SetActive(false);
        }

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT_SYSTEM, true);
        Time.timeScale = 1.0f;

        MonoSingleton<UIManager>.Instance.SetLoadingText(string.Empty);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT, true);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_RESULT_VIEW, true);

        MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");

        //20160121 다음스테이지 아니고 완료시 로비 이동
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MODE))
        {
            // MODE is checked before OPEN_MAP, so at most one of the two messages is sent.
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_Mode", SendMessageOptions.RequireReceiver);
        }
        //20160411 모드 직후 튜토리얼 중간에 바로 나열
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.OPEN_MAP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_OpenMap", SendMessageOptions.RequireReceiver);
        }
    }//BtnClickNextPage

    /// <summary>
    /// Restart sets eRestart, but on a secret stage (SecretStageNum above 0) the lobby map opens
    /// instead.
    /// </summary>
    public void BtnTouch_ReStart(GameObject obj)
    {//이농으로
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eRestart;
        if (MonoSingleton<TempStorage>.Instance.SecretStageNum > 0)
        {
            MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap; //비밀 스테이지에선 로비이동
        }
    }//BtnTouch_ReStart

    /// <summary>
    /// Same secret-stage override as restart, replacing eNextStage.
    /// </summary>
    public void BtnTouch_Next(GameObject obj)
    {//로비 진입

        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eNextStage;
        if (MonoSingleton<TempStorage>.Instance.SecretStageNum > 0)
        {
            MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap; //비밀 스테이지에선 로비이동
        }
    }//BtnTouch_Next

    /// <summary>
    /// Tutorials are checked in the order ADVENTURE, BATTLE, TOWER; the secret-stage override runs
    /// only when none of them is open, so an open tutorial keeps eLobby.
    /// </summary>
    public void BtnTouch_Home(GameObject obj)
    {//로비 진입
       
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobby;
        //20151208 튜토리얼 관련  모험튜토리얼에서 성공했을시 로비보내기
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_Adventure", SendMessageOptions.RequireReceiver);
        }
        //20160121 다음스테이지 아니고 완료시 로비 이동
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_Battle", SendMessageOptions.RequireReceiver);
        }
        //20151211 튜토리얼 완료 후 진화 부분
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TOWER))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_Tower", SendMessageOptions.RequireReceiver);
        }
        else if (MonoSingleton<TempStorage>.Instance.SecretStageNum > 0)
        {
            MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap; //비밀 스테이지에선 로비이동
        }
    }//BtnTouch_Home

    /// <summary>
    /// Always eLobbyMap, with no secret-stage or tutorial checks.
    /// </summary>
    public void BtnTouch_Adventure(GameObject obj)
    {//로비 진입
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap;
    }//BtnTouch_Adventure

    /// <summary>
    /// eChar is replaced by eLobbyMap on any secret stage.
    /// </summary>
    public void BtnTouch_Char(GameObject obj)
    {//로비 진입
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eChar;
        if (MonoSingleton<TempStorage>.Instance.SecretStageNum > 0)
        {
            MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap; //비밀 스테이지에선 로비이동
        }
    }//BtnTouch_Char

    /// <summary>
    /// An open DECK tutorial takes precedence over the secret-stage override and leaves eMerc.
    /// </summary>
    public void BtnTouch_Merc(GameObject obj)
    {//로비 진입
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eMerc;
        //20151208 튜토리얼 관련  덱까지 들어갔을때 튜토리얼 중단
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.DECK))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_1_1_Deck", SendMessageOptions.RequireReceiver);
        }
        else if (MonoSingleton<TempStorage>.Instance.SecretStageNum > 0)
        {
            MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap; //비밀 스테이지에선 로비이동
        }
    }//BtnTouch_Merc

    /// <summary>
    /// eTower is kept even on a secret stage.
    /// </summary>
    public void BtnTouch_Tower(GameObject obj)
    {//로비 진입
        BtnClickNextPage(null);
        MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eTower;
    }//BtnTouch_Tower

    #endregion
}
