/*
 * Drives the mercenary limit-off selection screen. The main mercenary is set from outside, and the
 * scrolling grid lists owned mercenaries that can serve as material: those not in a deck, not the
 * main one, and in the main one's limit-off group. OnEnable restores the saved sort settings and
 * starts a coroutine that builds the list only after SetMainMercenary has run, because the group
 * filter comes from the main mercenary. Tapping a grid portrait picks or drops the material, which
 * is shown as a copy in the sub slot. Once both are set, the start button opens a confirmation box
 * with both positions and the fee.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UILobby_Mercenary_LimitOff : MonoBehaviour {
    [SerializeField]
    private UIGrid _uiGrid;
    [SerializeField]
    private UIScrollView _uiScrollView;

    [SerializeField]
    private GameObject _goPortraitMercenary_big;

    [SerializeField]
    private UILabel _uiLabelSortUpDown;
    [SerializeField]
    private UILabel _uiLabelSortType;

    [SerializeField]
    private UILabel _uiLabelMercenaryCount;

    [SerializeField]
    private UIButton _uiButtonStart;

    [SerializeField]
    private GameObject _goMain;
    [SerializeField]
    private GameObject _goSub;

    [SerializeField]
    private UILabel _uiLabelGold;

    // Sorting
    private bool _bSortUp;
    private eSortType_Merc _eSortType;

    /// <summary>
    /// Limit-off group of the main mercenary; only grid entries in the same group stay listed.
    /// </summary>
    private short _commonType = 0;

    private GameObject _goMainMercenary = null;
    private GameObject _goSubMercenary = null;
    private GameObject _goTargetMercenary = null;

    /// <summary>
    /// Grid portraits keyed by mercenary position, kept across refreshes so existing ones are
    /// updated in place rather than made again.
    /// </summary>
    private Dictionary<byte, UIPortrait_MercenaryInfo> _havePortraitMercenary = new Dictionary<byte, UIPortrait_MercenaryInfo>();
    /// <summary>
    /// 255 marks that no main or no material mercenary is chosen.
    /// </summary>
    private byte _MainMercenaryByte = 255;
    private byte _SubMercenaryByte = 255;

    // MonoBehaviour Event --------------------------------------------------------
    void Awake() {
        // The start button stays disabled until a material is picked.
        _uiButtonStart.isEnabled = false;
    }

    void OnEnable() {
        // 정렬
        if (PlayerPrefs.HasKey("Sort_Mercenary") == true) {
            // Saved sort direction, with 1 meaning ascending; when no value is saved, ascending
            // order and eNone are used and written back.
            _bSortUp = PlayerPrefs.GetInt("Sort_Mercenary") == 1;
        }
        else {
            _bSortUp = true;
            PlayerPrefs.SetInt("Sort_Mercenary", 1);
        }

        if (PlayerPrefs.HasKey("SortType_Mercenary") == true) {
            _eSortType = (eSortType_Merc)PlayerPrefs.GetInt("SortType_Mercenary");
        }
        else {
            _eSortType = eSortType_Merc.eNone;
            PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
        }

        StartCoroutine(UpdateList_Coroutine());
    }

    void OnDisable() {
        // Re-arms the wait in UpdateList_Coroutine so the next enable waits for a new
        // SetMainMercenary; the detail-info panel is then refreshed with the main mercenary.
        _bStart = true;

        UILobby_Mercenary_Detail_Info ui_Mercenary_Info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();
        if (ui_Mercenary_Info != null) {
            ui_Mercenary_Info.UpdateMercenary(_MainMercenaryByte);
            ui_Mercenary_Info.ResetViewPort();
        }
    }

    /// <summary>
    /// True until SetMainMercenary runs; the coroutine checks it once per frame.
    /// </summary>
    private bool _bStart = true;
    System.Collections.IEnumerator UpdateList_Coroutine() {

        while(_bStart) {
            yield return null;
        }

        UpdateHaveMercenaryList();
    }

    /// <summary>
    /// Replaces the main portrait with a new big portrait under _goMain, records its position, and
    /// sets the group filter and the gold fee from the table by current grade and level. _bStart is
    /// cleared even when the position is not owned, so the list still builds, using the previous
    /// group filter.
    /// </summary>
    public void SetMainMercenary( byte _iPosX ) {
        if (_goMainMercenary != null) {
            Destroy(_goMainMercenary);
        }

        MysticTower.SMERCENARY _merc;
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_iPosX, out _merc)) {
            GameObject go = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
            UIPortrait_MercenaryInfo portrait = go.GetComponent<UIPortrait_MercenaryInfo>();
            if (portrait != null) {
                portrait.SetMercenary(_iPosX, false);
                portrait.HideMedal();
                _MainMercenaryByte = _iPosX;
                _goMainMercenary = go;

                MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(_merc.iMercIndex);
                if (mercInfo != null) {
                    _commonType = mercInfo.groupLimitOff;

                    int digit = MonoSingleton<TableManager>.Instance.GetMercLimitOffFee(mercInfo.grade_current, _merc.iLevel);
                    _uiLabelGold.text = Utility.InsertComma(digit);
                }

            }

            Destroy(go.GetComponent<UIButton>());
            Destroy(go.GetComponent<BoxCollider>());
            Destroy(go.GetComponent<UIButtonMessage>());
        }
        _bStart = false;
    }


    public void UpdateHaveMercenaryList() {
        // Each owned mercenary is either dropped from the grid, with its cached portrait
        // destroyed, or kept; a mercenary with no table entry skips the group check and stays.
        foreach (MysticTower.SMERCENARY sMerc in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values) {
            if (sMerc.iDeckBit > 0) 
                { RemoveCachedPortrait(sMerc.iPosx); continue; }

            if (_MainMercenaryByte == sMerc.iPosx)
                { RemoveCachedPortrait(sMerc.iPosx); continue; }

            MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(sMerc.iMercIndex);
            if (mercInfo != null && mercInfo.groupLimitOff != _commonType) 
                { RemoveCachedPortrait(sMerc.iPosx); continue; }

            GameObject go = null;

            // A new entry gets a portrait parented to the grid at unit scale, while an existing
            // one is refreshed along with its new-mark flag.
            if (_havePortraitMercenary.ContainsKey(sMerc.iPosx) == false) {
                go = Instantiate(_goPortraitMercenary_big) as GameObject;
                UIPortrait_MercenaryInfo portrait = go.GetComponent<UIPortrait_MercenaryInfo>();
                if (portrait != null) {
                    portrait.SetMercenary(sMerc.iPosx, false);
                    _havePortraitMercenary.Add(sMerc.iPosx, portrait);

                    portrait.ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(sMerc.iPosx));
                }
                go.transform.parent = _uiGrid.transform;
                go.transform.localScale = Vector3.one;
            }
            else {
                _havePortraitMercenary[sMerc.iPosx].SetMercenary(sMerc.iPosx, false);
                _havePortraitMercenary[sMerc.iPosx].ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(sMerc.iPosx));
                go = _havePortraitMercenary[sMerc.iPosx].gameObject;
            }

            // The object's name is built again from the mercenary and the current sort settings
            // before the grid is repositioned.
            go.name = Utility.GetName_forSorting(sMerc, _bSortUp, _eSortType);
        }

        _uiGrid.Ascending = _bSortUp;
        _uiGrid.Reposition();
        // The scroll view returns to its start after each rebuild.
        _uiScrollView.verticalScrollBar.value = 1;
        _uiScrollView.ResetPosition();
        UpdateSortUI();
        // The count covers all owned mercenaries, not just the listed ones.
        UpdateMercenaryCount();


    }

    /// <summary>
    /// If the removed portrait is the chosen material, the selection is released first so the sub
    /// slot and start button are reset. DestroyImmediate removes it at once, because Destroy waits
    /// until the end of the frame and the Reposition that follows would still place it.
    /// </summary>
    private void RemoveCachedPortrait(byte posX) {
        UIPortrait_MercenaryInfo portrait;
        if (_havePortraitMercenary.TryGetValue(posX, out portrait)) {
            if (posX == _SubMercenaryByte) {
                ReleaseSubMerc();
            }
            DestroyImmediate(portrait.gameObject);
            _havePortraitMercenary.Remove(posX);
        }
    }

    /// <summary>
    /// Only re-sorts the portraits already present, for sort changes; it expects each cached
    /// position to still be in the owned list.
    /// </summary>
    private void UpdateList() {
        foreach (UIPortrait_MercenaryInfo portrait in _havePortraitMercenary.Values) {
            GameObject go = portrait.gameObject;
            MysticTower.SMERCENARY sMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[portrait.MercPosX];
            go.name = Utility.GetName_forSorting(sMerc, _bSortUp, _eSortType);
        }
        _uiGrid.Ascending = _bSortUp;
        _uiGrid.Reposition();
        _uiScrollView.verticalScrollBar.value = 1;
        _uiScrollView.ResetPosition();
        UpdateSortUI();
    }

    private void UpdateSortUI() {
        Utility.UpdateSortUI(_uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType);
    }

    // 용병 갯수
    public void UpdateMercenaryCount() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // For example, 37 owned mercenaries give the translated word followed by "37 / 100"; the
        // 100 is fixed text.
        builder.AppendFormat("{0} {1} / 100", TextTranslation.GetText(T_ID.WORD_HAVE_MERCENARY), MonoSingleton<UserInfo>.Instance.HaveMercenary.Count);

        _uiLabelMercenaryCount.text = builder.ToString();
    }

    /// <summary>
    /// ReceiveDeleteMercenary
    /// 용병을 제거한다.
    /// </summary>
    public void ReceiveDeleteMercenary(byte DeleteMercPosx) {

        // Drops the deleted mercenary's portrait if it is listed, then clears the material choice
        // and disables start either way.
        if (_havePortraitMercenary.ContainsKey(DeleteMercPosx)) {
            DestroyImmediate(_havePortraitMercenary[DeleteMercPosx].gameObject);
            _havePortraitMercenary.Remove(DeleteMercPosx);
            _uiGrid.Reposition();
            _uiScrollView.verticalScrollBar.value = 1;
            _uiScrollView.ResetPosition();
        }

        if (_goSubMercenary != null) {
            Destroy(_goSubMercenary);
        }
        _SubMercenaryByte = 255;
        _uiButtonStart.isEnabled = false;
    }

    public void BtnTouchClose() {
        // ReturnBack is sent to the components on this object, with no error if none handles it,
        // before the panel closes.
        SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_LIMITOFF, true);
    }

    public void BtnClick_SortUpDown() {
        _bSortUp = !_bSortUp;
        PlayerPrefs.SetInt("Sort_Mercenary", _bSortUp ? 1 : 0);

        UpdateList();
    }

    public void BtnClick_SortType() {
        // Steps to the next sort type and wraps from eEnd back to eNone; the choice is saved, and
        // the grid is renamed and sorted again.
        _eSortType = (eSortType_Merc)(_eSortType + 1);

        if (_eSortType == eSortType_Merc.eEnd) {
            _eSortType = eSortType_Merc.eNone;
        }
        PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
        UpdateList();
    }

    /// <summary>
    /// Clears the material: destroys the sub-slot copy, unmarks the last tapped portrait and
    /// disables start.
    /// </summary>
    public void ReleaseSubMerc() {
        if (_goSubMercenary != null) {
            Destroy(_goSubMercenary);
        }
        if (_goTargetMercenary != null) {
            _goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
        }
        _SubMercenaryByte = 255;
        _uiButtonStart.isEnabled = false;
    }

    /// <summary>
    /// Tapping the portrait already chosen as material turns the choice off. Tapping another
    /// portrait marks it and puts a copy of it in the sub slot, stripped of its button, collider
    /// and message components so it can't be tapped, which enables start. Any earlier sub copy and
    /// mark are removed first in both cases.
    /// </summary>
    public void BtnTouchSelect(GameObject obj) {
        if (_goSubMercenary != null) {
            Destroy(_goSubMercenary);
        }

        UIPortrait_MercenaryInfo portrait = obj.GetComponent<UIPortrait_MercenaryInfo>();
        if (portrait != null) {
            if (_goTargetMercenary != null) {
                _goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
            }

            if (portrait.MercPosX == _SubMercenaryByte) {
                _SubMercenaryByte = 255;

                _uiButtonStart.isEnabled = false;
                return;
            }

            portrait.SetSelect(true);
            _goTargetMercenary = portrait.gameObject;

            if (MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(portrait.MercPosX)) {
                GameObject go = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
                UIPortrait_MercenaryInfo subPortrait = go.GetComponent<UIPortrait_MercenaryInfo>();
                if (subPortrait != null) {
                    subPortrait.SetMercenary(portrait.MercPosX, false);
                    subPortrait.HideMedal();
                    _SubMercenaryByte = portrait.MercPosX;

                    Destroy(go.GetComponent<UIButton>());
                    Destroy(go.GetComponent<BoxCollider>());
                    Destroy(go.GetComponent<UIButtonMessage>());
                    _goSubMercenary = go;

                    _uiButtonStart.isEnabled = true;
                }
            }

        }
    }

    public void BtnTouch_Start() {
        // Needs both a tapped portrait and a sub-slot copy; the fee is passed on as the label's
        // formatted text.
        if (_goTargetMercenary == null)
            return;
        if (_goSubMercenary == null)
            return;

        UILobby_Mercenary_LimitOff_Msgbox ui = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_MSGBOX, null).GetComponent<UILobby_Mercenary_LimitOff_Msgbox>();
        if (ui != null) {
            ui.SetMercenary(_MainMercenaryByte, _SubMercenaryByte, _uiLabelGold.text);
        }
    }
}
