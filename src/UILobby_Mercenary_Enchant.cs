/*
 * Runs the mercenary enchant panel: the player picks a material mercenary to spend on the main
 * one, and the panel shows the success rate and gold cost before handing off to a confirmation
 * popup. Opening the panel restores the saved sort settings and starts a coroutine that waits
 * until SetMainMercenary has chosen the main mercenary. It then builds the material list from
 * owned mercenaries that are neither on a deck nor the main one. Tapping a list portrait
 * (BtnTouchSelect) copies it into the material slot and looks up the rate and cost;
 * BtnTouchEnchant then opens the confirmation popup with the main position, the material position
 * and the cost. After the server replies, ReceiveDeleteMercenary removes the consumed material,
 * and closing the panel passes the main mercenary back to the detail panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MysticTower;
using System;

public class UILobby_Mercenary_Enchant : MonoBehaviour
{
    [SerializeField]
    private UIGrid _uiGrid = null;

    [SerializeField]
    private UIScrollView _uiScrollView = null;

    /// <summary>
    /// Prefab cloned for every portrait: list entries, the main slot and the material slot.
    /// </summary>
    [SerializeField]
    private GameObject _goPortraitMercenary_big = null;


    [SerializeField]
    private UILabel _uiLabelSortUpDown = null;

    [SerializeField]
    private UILabel _uiLabelSortType = null;

    [SerializeField]
    private UILabel _uiLabelMercenaryCount = null;

    [SerializeField]
    private UILabel _uiLabelEnchantSuccessPercent = null;

    [SerializeField]
    private UILabel _uiLabelFailBonus = null;

    [SerializeField]
    private UILabel _uiLabelEnchantGold = null;

    [SerializeField]
    private UILabel _uiLabelEncahntNextValue = null;

    [SerializeField]
    private UILabel _uiLabelEnchantUpCount = null;

    /// <summary>
    /// Parent of the display-only clone of the main mercenary.
    /// </summary>
    [SerializeField]
    private GameObject _goMain = null;

    /// <summary>
    /// Parent of the display-only clone of the selected material mercenary.
    /// </summary>
    [SerializeField]
    private GameObject _goSub = null;

    /// <summary>
    /// During the MERC_UP tutorial, set to the list portrait of the mercenary whose iMercIndex is
    /// 1.
    /// </summary>
    public Transform tfMaterialMerc;
    public Transform tfStartBtn;
    public Transform tfBackBtn;

    /// <summary>
    /// List portraits keyed by iPosx; entries are reused across enables and are only removed in
    /// ReceiveDeleteMercenary.
    /// </summary>
    private Dictionary<byte, UIPortrait_MercenaryInfo> _havePortraitMercenary = new Dictionary<byte, UIPortrait_MercenaryInfo>();

    private bool _bSortUp;

    private eSortType_Merc _eSortType;

    /// <summary>
    /// Gold cost of the current material choice, set in BtnTouchSelect and passed on in
    /// EnchantCallBack.
    /// </summary>
    private int _rqGold;

    /// <summary>
    /// Main mercenary, filled by TryGetValue in SetMainMercenary; ShowNextState and BtnTouchSelect
    /// read its index, level and up count.
    /// </summary>
    private SMERCENARY _Merc;



    private GameObject _goMainMercenary;

    private GameObject _goSubMercenary;

    /// <summary>
    /// The highlighted portrait in the list, not the clone shown in _goSub.
    /// </summary>
    private GameObject _goTargetMercenary;

    /// <summary>
    /// 0xFF means no mercenary is selected; the same holds for _SubMercenaryByte.
    /// </summary>
    private byte _MainMercenaryByte = 0xFF;

    private byte _SubMercenaryByte = 0xFF;



    /// <summary>
    /// Stays true until SetMainMercenary runs and holds back the list build; OnDisable sets it back
    /// so the next open waits for a new main mercenary.
    /// </summary>
    private bool _bStart = true;

    void OnEnable()
    {
        // 기본 정렬 내림차순 설정
        if (PlayerPrefs.HasKey("Sort_Mercenary"))
        {
            // The stored value 1 means ascending; any other stored value means descending.
            _bSortUp = PlayerPrefs.GetInt("Sort_Mercenary") == 1;
        }
        else
        {
            _bSortUp = true;
            PlayerPrefs.SetInt("Sort_Mercenary", 1);
        }

        if (PlayerPrefs.HasKey("SortType_Mercenary"))
        {
            // The stored int is cast straight back to the enum.
            _eSortType = (eSortType_Merc)PlayerPrefs.GetInt("SortType_Mercenary");
        }
        else
        {
            _eSortType = eSortType_Merc.eNone;
            PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
        }

        StartCoroutine(UpdateList_Coroutine());
    }

    void OnDisable()
    {
        _bStart = true;

        //// UILobby_Mercenary_Detail_Info의 선택용병 갱신
        UILobby_Mercenary_Detail_Info compDetail = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();
        if (compDetail != null)
        {
            compDetail.UpdateMercenary(_MainMercenaryByte);
            compDetail.ResetViewPort();            
        }
    }

    /// <summary>
    /// Waits one frame at a time because UpdateHaveMercenaryList leaves out _MainMercenaryByte, so
    /// the main mercenary has to be known first.
    /// </summary>
    IEnumerator UpdateList_Coroutine()
    {
        while (_bStart)
            yield return null;

        UpdateHaveMercenaryList();

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_MercUp", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Replaces any earlier main-slot clone. ShowNextState and the release of the coroutine run
    /// whether or not the position is found.
    /// </summary>
    public void SetMainMercenary(byte _iPosX)
    {
        // 하나 선택되어있었다면 이전 용병선택정보 delete
        if (_goMainMercenary != null)
        {
            Destroy(_goMainMercenary);
        }

        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_iPosX, out _Merc))
        {
            GameObject goPortrait = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
            UIPortrait_MercenaryInfo goPortraitInfo = goPortrait.GetComponent<UIPortrait_MercenaryInfo>();
            if (goPortraitInfo != null)
            {
                goPortraitInfo.SetMercenary(_iPosX);
                // A second copy of this portrait can stay in the list grid when it was created
                // before this mercenary became the main one.
                goPortraitInfo.HideMedal();

                _MainMercenaryByte = _iPosX;
                _goMainMercenary = goPortrait;

                _uiLabelEnchantSuccessPercent.text = "0%";
                // iBonusRate is shown as it is, with a percent sign added.
                _uiLabelFailBonus.text = string.Format("{0}%", _Merc.iBonusRate.ToString());
            }
            // Removing the button, collider and message components leaves the clone display-only,
            // so tapping it does not call BtnTouchSelect the way list portraits do.
            Destroy(goPortrait.GetComponent<UIButton>());
            Destroy(goPortrait.GetComponent<BoxCollider>());
            Destroy(goPortrait.GetComponent<UIButtonMessage>());
        }

        ShowNextState();

        // Lets UpdateList_Coroutine leave its wait loop.
        _bStart = false;
    }

    /// <summary>
    /// Creates or refreshes a portrait for each eligible mercenary, writes its sort key into the
    /// GameObject name, then reorders the grid and scrolls it back to the top.
    /// </summary>
    public void UpdateHaveMercenaryList()
    {
        foreach (var item in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values)
        {
            // 덱에 올려있다면 Pass
            if (item.iDeckBit > 0)
                continue;

            if (_MainMercenaryByte == item.iPosx)
                continue;

            GameObject goPortraitInfo = null;

            // New portraits are created only once per position; portraits that already exist are
            // refreshed in place.
            if (!_havePortraitMercenary.ContainsKey(item.iPosx))
            {
                goPortraitInfo = Instantiate(_goPortraitMercenary_big) as GameObject;

                UIPortrait_MercenaryInfo compPortraitInfo = goPortraitInfo.GetComponent<UIPortrait_MercenaryInfo>();
                if (compPortraitInfo != null)
                {
                    compPortraitInfo.SetMercenary(item.iPosx);
                    _havePortraitMercenary.Add(item.iPosx, compPortraitInfo);
                    if (item.iDeckBit > 0)
                        compPortraitInfo.SetSelect(true);

                    compPortraitInfo.ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(item.iPosx));
                }

                // Setting transform.parent keeps world scale, so localScale is reset to one under
                // the grid.
                goPortraitInfo.transform.parent = _uiGrid.transform;
                goPortraitInfo.transform.localScale = Vector3.one;
            }
            else
            {
                _havePortraitMercenary[item.iPosx].SetMercenary(item.iPosx);
                _havePortraitMercenary[item.iPosx].ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(item.iPosx));
                goPortraitInfo = _havePortraitMercenary[item.iPosx].gameObject;
            }

            // 용병강화 튜토리얼
            if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
            {
                // In the tutorial this mercenary gets a fixed name, "0" when ascending and "9"
                // when descending, instead of its sort key.
                if(item.iMercIndex == 1)
                {
                    goPortraitInfo.name = _bSortUp ? "0" : "9";
                    tfMaterialMerc = goPortraitInfo.transform;
                }
                else
                {
                    goPortraitInfo.name = Utility.GetName_forSorting(item, _bSortUp, _eSortType);
                }
            }
            else
            {
                goPortraitInfo.name = Utility.GetName_forSorting(item, _bSortUp, _eSortType);
            }

            
        }

        // Reposition puts the grid children in order by the names set above, in the direction of
        // _bSortUp.
        _uiGrid.Ascending = _bSortUp;
        _uiGrid.Reposition();
        _uiScrollView.verticalScrollBar.value = 1f;
        _uiScrollView.ResetPosition();

        UpdateSortUI();
        UpdateMercenaryCount();
    }


    /// <summary>
    /// Used after a sort change: it only renames and reorders existing portraits and does not add
    /// or remove any. Every portrait's MercPosX must still be in HaveMercenary, or the indexer
    /// throws.
    /// </summary>
    private void UpdateList()
    {
        foreach (var item in _havePortraitMercenary.Values)
        {
            GameObject goPortrait = item.gameObject;

            SMERCENARY sMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[item.MercPosX];
            goPortrait.name = Utility.GetName_forSorting(sMerc, _bSortUp, _eSortType);
        }

        _uiGrid.Ascending = _bSortUp;
        _uiGrid.Reposition();
        _uiScrollView.verticalScrollBar.value = 1f;
        _uiScrollView.ResetPosition();
        UpdateSortUI();
    }

    private void UpdateSortUI()
    {
        Utility.UpdateSortUI(_uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType);
    }

    /// <summary>
    /// 보유하고있는 용병 수 update
    /// </summary>
    public void UpdateMercenaryCount()
    {
        StringBuilder sb = new StringBuilder();
        // The count includes mercenaries on decks, which the list itself leaves out; "/ 100" is
        // fixed text.
        sb.AppendFormat("{0} {1} / 100", TextTranslation.GetText(T_ID.WORD_HAVE_MERCENARY), MonoSingleton<UserInfo>.Instance.HaveMercenary.Count);

        _uiLabelMercenaryCount.text = sb.ToString();
    }

    /// <summary>
    /// Called after an enchant reply with the consumed material's position.
    /// </summary>
    public void ReceiveDeleteMercenary(byte DeleteMercPosx)
    {
        if (_havePortraitMercenary.ContainsKey(DeleteMercPosx))
        {
            // DestroyImmediate takes the portrait out of the grid now; a deferred Destroy would
            // leave it as a child during the Reposition call that follows.
            DestroyImmediate(_havePortraitMercenary[DeleteMercPosx].gameObject);
            _havePortraitMercenary.Remove(DeleteMercPosx);

            _uiGrid.Reposition();
        }

        if (_goSubMercenary != null)
        {
            Destroy(_goSubMercenary);
        }
        _SubMercenaryByte = 0xFF;
    }


    /// <summary>
    /// Compares the main mercenary's stats at its current up count with the next one. For example,
    /// iUpCount 3 computes stats at 3 and 4 and shows "+4".
    /// </summary>
    public void ShowNextState()
    {
        // 강화 결과시 +수치를 보여주고자 함.
        byte iNextUpCount = (byte)(_Merc.iUpCount + 1);


        SCharStatus sCharStatus           = Utility.GetMercenaryStatus(_Merc.iMercIndex, _Merc.iLevel, _Merc.iUpCount);
        SCharStatus sCharStatus_afterEnch = Utility.GetMercenaryStatus(_Merc.iMercIndex, _Merc.iLevel, iNextUpCount);


        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus_afterEnch.iAtk), UtilityColor.Green, Utility.InsertComma(sCharStatus_afterEnch.iAtk - sCharStatus.iAtk));
        sb.AppendLine();
        sb.AppendFormat("{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus_afterEnch.iHp) , UtilityColor.Green, Utility.InsertComma(sCharStatus_afterEnch.iHp  - sCharStatus.iHp));
        sb.AppendLine();
        sb.AppendFormat("{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus_afterEnch.iAP), UtilityColor.Green, Utility.InsertComma(sCharStatus_afterEnch.iAP - sCharStatus.iAP));
        sb.AppendLine();
        // Crit values are scaled by 0.01 and rounded by the format, so an iCrt of 1500 shows as
        // "15%", and a rise of 200 shows as "(+2)".
        sb.AppendFormat("{0}{1:0}% {2}(+{3:0})", UtilityColor.DefaultBeige, sCharStatus_afterEnch.iCrt * 0.01, UtilityColor.Green, (sCharStatus_afterEnch.iCrt - sCharStatus.iCrt) * 0.01);
        sb.AppendLine();
        sb.AppendFormat("{0}{1:0}% {2}(+{3:0})", UtilityColor.DefaultBeige, sCharStatus_afterEnch.iCrtFactor * 0.01, UtilityColor.Green, (sCharStatus_afterEnch.iCrtFactor - sCharStatus.iCrtFactor) * 0.01);

        _uiLabelEncahntNextValue.text = sb.ToString();
        _uiLabelEnchantUpCount.text = "+" + iNextUpCount;
    }

    /// <summary>
    /// In the tutorial this closes the enchant, detail and info panels and returns to the lobby.
    /// Otherwise it sends ReturnBack to this GameObject's components and closes only this panel.
    /// </summary>
    public void BtnTouchClose()
    {
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_MercUp", SendMessageOptions.DontRequireReceiver);

            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_ENCHANT, true);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, true);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_INFO, true);
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY, null);
        }
        else
        {
            SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);

            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_ENCHANT, true);
        }
    }

    public void BtnClick_SortUpDown()
    {
        _bSortUp = !_bSortUp;
        // The new direction is saved so the next OnEnable restores it.
        PlayerPrefs.SetInt("Sort_Mercenary", (_bSortUp) ? 1 : 0);

        UpdateList();
    }

    public void BtnClick_SortType()
    {
        // Moves to the next sort type and wraps from eEnd back to eNone; eEnd is never stored.
        _eSortType++;
        if (_eSortType == eSortType_Merc.eEnd)
        {
            _eSortType = eSortType_Merc.eNone;
        }
        PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
        UpdateList();
    }

    /// <summary>
    /// Clears the material slot and the highlight and resets the rate and gold labels.
    /// </summary>
    public void ReleaseSubMerc()
    {
        if (_goSubMercenary != null)
        {
            Destroy(_goSubMercenary);
        }
        if (_goTargetMercenary != null)
        {
            _goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
        }
        _SubMercenaryByte = 0xFF;
        _uiLabelEnchantSuccessPercent.text = "0%";
        _uiLabelEnchantGold.text = "0";
    }

    /// <summary>
    /// 용병선택인데 아래에 표시하는 용병
    /// </summary>
    /// <param name="obj"></param>
    public void BtnTouchSelect(GameObject obj)
    {
        if (_goSubMercenary != null)
        {
            Destroy(_goSubMercenary);
        }

        UIPortrait_MercenaryInfo compPortraitInfo = obj.GetComponent<UIPortrait_MercenaryInfo>();
        if (compPortraitInfo != null)
        {
            if (_goTargetMercenary != null)
            {
                _goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
            }

            // 제거하는거면
            if (compPortraitInfo.MercPosX == _SubMercenaryByte)
            {
                _SubMercenaryByte = 0xFF;
                _uiLabelEnchantSuccessPercent.text = "0%";
                _uiLabelEnchantGold.text = "0";
                return;
            }

            compPortraitInfo.SetSelect(true);
            _goTargetMercenary = compPortraitInfo.gameObject;

            SMERCENARY sMerc = new SMERCENARY();
            if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(compPortraitInfo.MercPosX, out sMerc))
            {
                GameObject goPortrait = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
                UIPortrait_MercenaryInfo compInfo = goPortrait.GetComponent<UIPortrait_MercenaryInfo>();
                if (compInfo != null)
                {
                    compInfo.SetMercenary(compPortraitInfo.MercPosX);
                    compInfo.HideMedal();

                    _SubMercenaryByte = compPortraitInfo.MercPosX;
                    Destroy(goPortrait.GetComponent<UIButton>());
                    Destroy(goPortrait.GetComponent<BoxCollider>());
                    Destroy(goPortrait.GetComponent<UIButtonMessage>());

                    _goSubMercenary = goPortrait;

                    // Grades stay 0 when a table entry is missing, and the enchant table is then
                    // looked up with 0.
                    byte grade_current_base = 0;
                    byte grade_current_sub = 0;

                    MercenaryInfo mercInfoBase = tb_merc.GetMercenaryInfo(_Merc.iMercIndex);
                    if (mercInfoBase != null)
                    {
                        grade_current_base = mercInfoBase.grade_current;
                    }

                    MercenaryInfo mercInfoSub = tb_merc.GetMercenaryInfo(sMerc.iMercIndex);
                    if (mercInfoSub != null)
                    {
                        grade_current_sub = mercInfoSub.grade_current;
                    }

                    MercUpgradeInfo mercEnch = tb_strengthen_merc.GetMercEnchantInfo(grade_current_base, grade_current_sub);

                    // The bonus depends on the material's rarity and up count.
                    int bonusRate = tb_strengthen_bonus.GetUpgradeBonus(2, (byte)mercInfoSub.rarity, sMerc.iUpCount);
                    // Rates are in thousandths of a percent, so 100000 is 100%. For example, 70000
                    // plus a bonus of 5000 gives 75000, which shows as "75%".
                    int totalRate = mercEnch.successRate + bonusRate;
                    if (totalRate > 100000)
                        totalRate = 100000;

                    _uiLabelEnchantSuccessPercent.text = string.Format("{0:0}%", totalRate * 0.001);

                    // Cost is indexed by the main mercenary's current up count, so rqGold must
                    // have an entry for that index.
                    _rqGold = mercEnch.rqGold[_Merc.iUpCount];
                    _uiLabelEnchantGold.text = Utility.InsertComma(_rqGold);
                }
            }
        }

        // Reached after a new selection, or when obj has no portrait component; the deselect case
        // returns before this.
        if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_7_MercUp", SendMessageOptions.DontRequireReceiver);
        }
        
    }


    /// <summary>
    /// Does nothing when no list portrait is highlighted. It asks for a material when the slot is
    /// empty. A promotion-type material first shows a warning whose confirm runs EnchantCallBack;
    /// any other material goes on without a prompt.
    /// </summary>
    public void BtnTouchEnchant()
    {
        if (_goTargetMercenary == null)
        {
            return;
        }

        if (_goSubMercenary == null)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_SELECT_MATERIAL_MERC), null);
            return;
        }

     

        SMERCENARY sMerc;
        if(MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_SubMercenaryByte, out sMerc))
        {
            MercenaryInfo sMercInfo = tb_merc.GetMercenaryInfo(sMerc.iMercIndex);
            if(sMercInfo != null)
            {
                if(sMercInfo.type == (byte)eMERC_TYPE.PROMOTION)
                {
                    MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.WARNING_PROMOTE_MERC_ENCHANT), UtilityColor.RedColor, EnchantCallBack);
                    return;
                }
            }
        }

        EnchantCallBack(null);
    }

    /// <summary>
    /// Opens the confirmation popup with the main position, the material position and the stored
    /// gold cost.
    /// </summary>
    void EnchantCallBack(GameObject go)
    {
        UILobby_Mercenary_Enchant_Msgbox compMsgBox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_ENCHANT_MSGBOX).GetComponent<UILobby_Mercenary_Enchant_Msgbox>();
        if (compMsgBox != null)
        {
            compMsgBox.SetMercenary(_MainMercenaryByte, _SubMercenaryByte, _rqGold);
        }

    }
}
