/*
 * Drives a lobby character panel with six equipment slots and a paged grid of fifteen inventory
 * cells. The player selects an item there, then sends equip, release, sell or build actions, and
 * the results are applied through ReceiveItemEquip, RecvItemRelease and ReceiveItemSell.
 * UpdateInventory redraws the grid: it builds a string key for each item that encodes the chosen
 * order, sorts the keys in a SortedDictionary and shows one page of the result. The selection
 * lives in _scSelectIcon and _savePos, and _savePos lets a redraw find and reselect the same item
 * on whatever page it now falls. Sort direction, sort type and cap visibility persist in
 * PlayerPrefs. Equip changes write shared UserInfo data, then refresh the equipment icons, the
 * status window and the player's visible parts through ChangeOneParts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UILobby_Character_Info_Inven : MonoBehaviour
{
    /// <summary>
    /// Slot numbers 1 to 6 map to array index slot minus one. ReceiveItemEquip and RecvItemRelease
    /// treat slot 6 as the weapon.
    /// </summary>
    const int MAX_EQUIPMENT_ITEMS = 6;
    /// <summary>
    /// Cells per page; every page calculation in UpdateInventory divides or multiplies by this.
    /// </summary>
    const int MAX_INVANTORY_ITEMS = 15;

    [SerializeField] Transform _tfInvenParent;
    /// <summary>
    /// One parent per equipment slot, indexed by slot number minus one; Awake creates a hidden icon
    /// under each.
    /// </summary>
    [SerializeField] GameObject[] _goEquipParent = new GameObject[MAX_EQUIPMENT_ITEMS];
    [SerializeField] GameObject _prefEquip;
    /// <summary>
    /// Selection highlight; Click_EquipIcon reparents it under the chosen icon, and UnSelectUI
    /// hides it.
    /// </summary>
    [SerializeField] Transform _tfSelectUI;
    [SerializeField] UILabel _labelPage;
    [SerializeField] UIButton _btnEquip;
    [SerializeField] UIButton _btnSell;
    [SerializeField] UIButton _btnEnchant;
    [SerializeField] GameObject _goRelease;
    [SerializeField] GameObject _goDetailInfo;
    [SerializeField] GameObject _goItemInven;
    [SerializeField] UIButton _btnDeatil;
    [SerializeField] UILabel _labelMiniName;
    [SerializeField] UILabel _labelMiniRarity;
    [SerializeField] UILabel _labelMiniType;
    [SerializeField] UITexture _texDetail_ItemIcon;
    [SerializeField] UISprite _spriteDetail_ItemGrade;
    [SerializeField] UISprite _spriteDetail_Star;
    [SerializeField] UILabel _labelDetail_ItemName;
    [SerializeField] UILabel _labelDetail_ItemRarity;
    [SerializeField] UILabel _labelDetail_ItemType;
    [SerializeField] UILabel _labelDetail_ItemNote;
    [SerializeField] UILabel _labelDetail_ItemSell;
    [SerializeField] UILobby_Character_Info_LeftWindow _scStatusWindow;
    [SerializeField] UILabel _labelSortUpDown;
    [SerializeField] UILabel _labelSortType;
    [SerializeField] GameObject _goSellMsgBox;
    [SerializeField] UILabel _labelSellPrice;
    [SerializeField] UIToggle _toggleShowCap;
    /// <summary>
    /// The selected icon, or null when nothing is selected; most button handlers return at once
    /// while it is null.
    /// </summary>
    UIItemIcon _scSelectIcon;
    /// <summary>
    /// Equipment icons by slot index; BtnClick_DetailInfo reads their Info and Item as the baseline
    /// for armor comparisons.
    /// </summary>
    UIItemIcon[] _scEquipIcons = new UIItemIcon[MAX_EQUIPMENT_ITEMS];
    /// <summary>
    /// Icons for the fifteen visible cells of the current page, rebuilt by UpdateInventory.
    /// </summary>
    UIItemIcon[] _scInvenIcons = new UIItemIcon[MAX_INVANTORY_ITEMS];
    Animator _anim;
    EquipSetting _scEquipSetting;
    /// <summary>
    /// Current page, counted from 1.
    /// </summary>
    int _nCurrPage = 1;
    int _nMaxPage = 1;
    /// <summary>
    /// Inventory position (iPosx) of the selected item, or 255 when nothing is selected. While it
    /// is set, UpdateInventory moves to the page that holds that item and reselects it.
    /// </summary>
    byte _savePos = 255;
    /// <summary>
    /// True for ascending order; GetName_forSorting and GetValueBySort invert every key part when
    /// false.
    /// </summary>
    bool _bSortUp;
    bool _isShowCap = true;
    /// <summary>
    /// While true, new items get their own first key digit. Either sort button clears it, and
    /// nothing in this class sets it back, so it stays off for the rest of the component's life.
    /// </summary>
    bool _isNewSort = true;
    /// <summary>
    /// Primary sort criterion, cycled by BtnClick_SortType and stored under the "SortType_Item"
    /// key.
    /// </summary>
    eSortType_Item _eSortType;

    public bool IsOpenSellMsgBox
    {
        get
        {
            return _goSellMsgBox.activeSelf;
        }
    }

    public void CloseSellMsgBox()
    {
        _goSellMsgBox.SetActive(false);
    }

    /// <summary>
    /// Creates the icons once. Inventory cells are found by name as the children "0" to "14" of
    /// _tfInvenParent. The Animator and EquipSetting come from UnitManager's player, so that player
    /// must exist before this panel wakes.
    /// </summary>
    void Awake()
    {
        _scEquipSetting = MonoSingleton<UnitManager>.Instance.Player.GetComponent<EquipSetting>();
        _anim = MonoSingleton<UnitManager>.Instance.Player.GetComponent<Animator>();

        for (int i = 0; i < MAX_EQUIPMENT_ITEMS; ++i)
        {
            GameObject obj = NGUITools.AddChild(_goEquipParent[i], _prefEquip);
            obj.SetActive(false);

            _scEquipIcons[i] = obj.GetComponent<UIItemIcon>();
        }

        for (int i = 0; i < MAX_INVANTORY_ITEMS; ++i)
        {
            // The cell lookup depends on each child being named exactly by its index.
            Transform tfInven = _tfInvenParent.FindChild(i.ToString());

            GameObject obj = NGUITools.AddChild(tfInven.gameObject, _prefEquip);
            obj.SetActive(false);

            _scInvenIcons[i] = obj.GetComponent<UIItemIcon>();
        }

        _nCurrPage = 1;
        // Starts with no selection, so _savePos is 255 and the first redraw does not jump pages.
        UnSelectUI();
    }

    /// <summary>
    /// Runs on every opening of the panel. It restores the stored sort direction, sort type and cap
    /// choice, then refreshes equipment, inventory and stats.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("Sort_Item"))
        {
            // 1 means ascending and any other stored value means descending.
            _bSortUp = PlayerPrefs.GetInt("Sort_Item") == 1 ? true : false;
        }
        else
        {
            // A missing key defaults to ascending and is written back, so the next opening finds
            // it.
            _bSortUp = true;
            PlayerPrefs.SetInt("Sort_Item", 1);
        }

        if (PlayerPrefs.HasKey("SortType_Item"))
        {
            _eSortType = (eSortType_Item)PlayerPrefs.GetInt("SortType_Item");
        }
        else
        {
            _eSortType = eSortType_Item.eNone;
            PlayerPrefs.SetInt("SortType_Item", (int)_eSortType);
        }

        // A missing "ShowCap" key reads as shown; unlike the sort keys, the default is not written
        // back.
        int showCap = PlayerPrefs.GetInt("ShowCap", 1);
        _isShowCap = (showCap == 1) ? true : false;
        _toggleShowCap.value = _isShowCap;

        UpdateEquip();
        UpdateInventory();
        _scStatusWindow.UpdateStatus();

        // The tutorial step waits for the icon textures, so it is started after the inventory has
        // been filled.
        StartCoroutine(WaitTutorial());
    }

    /// <summary>
    /// Polls once per frame until the first inventory cell reports its texture loaded. It then
    /// advances whichever item tutorial is open, checking the item-skill tutorial first.
    /// </summary>
    System.Collections.IEnumerator WaitTutorial()
    {
        while (!_scInvenIcons[0].IsTexLoad)
        {
            yield return null;
        }

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_ItemSkill", SendMessageOptions.DontRequireReceiver);
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_ItemUp", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Clears the new-item marks on close, so those items lose both the "New" badge and the
    /// new-first key digit the next time the panel opens.
    /// </summary>
    void OnDisable()
    {
        MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Clear();
    }

    /// <summary>
    /// Activates an icon for each occupied slot. Entries with iPosx 255 are skipped: that is how
    /// the default weapon that RecvItemRelease puts in slot 6 stays out of the equipment icons.
    /// Icons for null slots are not hidden here.
    /// </summary>
    void UpdateEquip()
    {
        for (int i = 0; i < MAX_EQUIPMENT_ITEMS; ++i)
        {
            MysticTower.SITEM item = MonoSingleton<UserInfo>.Instance.CharUseItem[i];

            if (item != null)
            {
                if (item.iPosx == byte.MaxValue)
                    continue;

                UpdateInstallItem_OneParts(item);
            }
        }
    }

    void UpdateInstallItem_OneParts(MysticTower.SITEM sItem)
    {
        if (sItem != null)
        {
            // iEquipPosx holds the slot number from 1 to 6. For example, a weapon with iEquipPosx
            // 6 lands in _scEquipIcons[5].
            int nIdx = sItem.iEquipPosx - 1;

            _scEquipIcons[nIdx].gameObject.SetActive(true);
            _scEquipIcons[nIdx].SetItem(sItem, gameObject);
        }
    }

    /// <summary>
    /// Clears all cells, then keys every inventory item with GetName_forSorting so that
    /// SortedDictionary iteration gives the display order. It works out the page count, moves to
    /// the saved item's page, clamps the page, and fills up to fifteen cells starting from that
    /// page's first item.
    /// </summary>
    public void UpdateInventory()
    {
        for (int i = 0; i < MAX_INVANTORY_ITEMS; ++i)
        {
            NGUITools.SetActive(_scInvenIcons[i].gameObject, false);
            _scInvenIcons[i].ClearItem();
        }

        SortedDictionary<string, MysticTower.SITEM> dict = new SortedDictionary<string, MysticTower.SITEM>();

        foreach (MysticTower.SITEM item in MonoSingleton<UserInfo>.Instance.InventoryItems.Values)
        {
            ItemInfo info = ItemTable.GetItemInfo(item.iItemIndex);
            string strName = GetName_forSorting(item, info);
            // Add throws on a duplicate key. Keys stay distinct because each one ends with the
            // item's iPosx, as long as no two items share a position.
            dict.Add(strName, item);
        }

        // Integer division truncates toward zero. So 0 items give (0-1)/15+1 = 1 page, 15 items
        // give 1 page and 16 items give 2.
        _nMaxPage = (dict.Count - 1) / MAX_INVANTORY_ITEMS + 1;

        if (_nCurrPage == 0)
            _nCurrPage = 1;

        int nCount = 0;
        SortedDictionary<string, MysticTower.SITEM>.ValueCollection.Enumerator iter = dict.Values.GetEnumerator();

        // Walks the whole sorted order to find the saved item's zero-based rank. Rank 17 gives
        // page 17/15+1 = 2. If the saved item is gone, the page stays unchanged.
        if (_savePos != byte.MaxValue)
        {
            while (iter.MoveNext())
            {
                if (_savePos == iter.Current.iPosx)
                    _nCurrPage = nCount / MAX_INVANTORY_ITEMS + 1;

                ++nCount;
            }
        }

        // Pulls the page back when it now lies past the end, for example after the only item on
        // the last page was sold.
        if (_nCurrPage > _nMaxPage)
            _nCurrPage = _nMaxPage;

        _labelPage.text = string.Format("{0} / {1}", _nCurrPage, _nMaxPage);
        // Number of sorted items to skip before filling cells; page 3 skips 30.
        int nSearchCount = (_nCurrPage - 1) * MAX_INVANTORY_ITEMS;
        nCount = 0;

        int nIdx = 0;
        iter = dict.Values.GetEnumerator();

        while (iter.MoveNext())
        {
            if (nCount < nSearchCount)
            {
                nCount++;
                continue;
            }
            else
            {
                NGUITools.SetActive(_scInvenIcons[nIdx].gameObject, true);
                _scInvenIcons[nIdx].SetItem(iter.Current, gameObject);
                // Marks items that are worn, meaning they have a nonzero equipment slot.
                _scInvenIcons[nIdx].Use = iter.Current.iEquipPosx > 0 ? true : false;
                _scInvenIcons[nIdx].New = MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Contains(iter.Current.iPosx);

                // Reselects the saved item so the highlight and button states survive the redraw.
                // Click_EquipIcon sets _savePos to the same value again.
                if (_savePos == iter.Current.iPosx)
                    Click_EquipIcon(_scInvenIcons[nIdx]);

                nIdx++;

                // Stops once the page's fifteen cells are filled.
                if (nIdx == MAX_INVANTORY_ITEMS)
                    break;
            }
        }

        UpdateSortUI();
    }

    void UpdateSortUI()
    {
        if (_bSortUp)
            _labelSortUpDown.text = TextTranslation.GetText(T_ID.WORD_ASCENDING);
        else
            _labelSortUpDown.text = TextTranslation.GetText(T_ID.WORD_DESCENDING);

        // Stays NONE if the sort type is none of the listed cases.
        T_ID eTextID = T_ID.NONE;

        switch (_eSortType)
        {
            case eSortType_Item.eNone:
                eTextID = T_ID.WORD_NORMAL;
                break;
            case eSortType_Item.eType:
                eTextID = T_ID.WORD_TYPE;
                break;
            case eSortType_Item.eJob:
                eTextID = T_ID.WORD_JOB;
                break;
            case eSortType_Item.eLevel:
                eTextID = T_ID.WORD_GRADE;
                break;
            case eSortType_Item.eRarity:
                eTextID = T_ID.WORD_RARITY;
                break;
            case eSortType_Item.eEnchant:
                eTextID = T_ID.WORD_ENCHANT;
                break;
        }

        _labelSortType.text = TextTranslation.GetText(eTextID);
    }

    /// <summary>
    /// Builds a key whose string order matches the display order. It has a new-item digit, an
    /// equipped digit, three-digit fields for the primary criterion and then the other criteria in
    /// enum order up to eEnd, and finally the item index and position. For example, in ascending
    /// order under eNone, a new equipped item starts with "11" and sorts before an old unequipped
    /// one starting with "22". In descending order every part is inverted, because SortedDictionary
    /// always iterates ascending.
    /// </summary>
    string GetName_forSorting(MysticTower.SITEM item, ItemInfo itemInfo)
    {
        StringBuilder sb = new StringBuilder();

        // New-item digit: 1 versus 2 when ascending, 9 versus 8 when descending.
        if (_isNewSort && MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Contains(item.iPosx))
            sb.AppendFormat("{0}", _bSortUp ? 1 : 9);        // 1 = New
        else
            sb.AppendFormat("{0}", _bSortUp ? 2 : 8);        // 2 = Old

        // The equipped digit differs only under eNone. With other sort types every item gets 2 or
        // 8, so worn items are not grouped first.
        if (_eSortType == eSortType_Item.eNone && item.iEquipPosx > 0)
            sb.AppendFormat("{0}", _bSortUp ? 1 : 9);        // 1 = Equip
        else
            sb.AppendFormat("{0}", _bSortUp ? 2 : 8);        // 2 = UnEquip
                                                             
        eSortType_Item eSortType = _eSortType;

        // Type is the primary field for both eNone and eType, so the loop starts at eJob. Any
        // other type goes first, and the loop starts at eType and skips the chosen type through
        // the continue.
        if (eSortType == eSortType_Item.eNone || eSortType == eSortType_Item.eType)     // 기본이나 타입이면
        {
            sb.AppendFormat("_{0:000}", GetValueBySort(eSortType_Item.eType, item, itemInfo));
            eSortType = eSortType_Item.eJob;
        }
        else
        {
            sb.AppendFormat("_{0:000}", GetValueBySort(eSortType, item, itemInfo));
            eSortType = eSortType_Item.eType;
        }

        for (; eSortType < eSortType_Item.eEnd; ++eSortType)
        {
            if (eSortType == _eSortType)
                continue;

            sb.AppendFormat("_{0:000}", GetValueBySort(eSortType, item, itemInfo));
        }

        // Item index and position break ties, so equal stats still give a fixed order and a
        // distinct key.
        sb.AppendFormat("_{0:000000}_{1:000}", item.iItemIndex, item.iPosx);        // 기본 정보값

        return sb.ToString();
    }

    /// <summary>
    /// Ascending returns the raw value; descending returns 999 minus it, so larger values sort
    /// first. For example, rarity 3 becomes 996 and rarity 5 becomes 994. Unlisted types, including
    /// eNone, give 0.
    /// </summary>
    int GetValueBySort(eSortType_Item type, MysticTower.SITEM item, ItemInfo info)
    {
        switch (type)
        {
            case eSortType_Item.eType:
                return _bSortUp ? (int)info.property1 : 999 - (int)info.property1;
            case eSortType_Item.eJob:
                return _bSortUp ? info.property2 : 999 - info.property2;
            case eSortType_Item.eLevel:
                return _bSortUp ? info.minLev : 999 - info.minLev;
            case eSortType_Item.eRarity:
                return _bSortUp ? (int)info.rarity : 999 - (int)info.rarity;
            case eSortType_Item.eEnchant:
                return _bSortUp ? item.iUpCount : 999 - item.iUpCount;
        }

        return 0;
    }

    /// <summary>
    /// Clears the selection and shows the grid with the "select item" prompt. Resetting _savePos to
    /// 255 means the next UpdateInventory keeps the current page instead of following the old
    /// selection.
    /// </summary>
    public void UnSelectUI()
    {
        _tfSelectUI.gameObject.SetActive(false);
        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);

        _labelMiniName.transform.localPosition = Vector3.left * 211;
        _labelMiniName.text = string.Format("{0}{1}", UtilityColor.Grey, TextTranslation.GetText(T_ID.WORD_SELECT_ITEM));
        _labelMiniRarity.text = string.Empty;
        _labelMiniType.text = string.Empty;

        _scSelectIcon = null;
        _savePos = byte.MaxValue;

        _btnEnchant.isEnabled = false;
        _btnEquip.isEnabled = false;
        _btnSell.isEnabled = false;
        _btnEquip.gameObject.SetActive(true);
        _goRelease.SetActive(false);
        _btnDeatil.isEnabled = false;
    }

    /// <summary>
    /// Returns to page 1, turns off new-first ordering and stores the flipped direction. UnSelectUI
    /// runs before UpdateInventory so the redraw stays on page 1 rather than jumping to the
    /// selected item's page.
    /// </summary>
    public void BtnClick_SortUpDown()
    {
        _nCurrPage = 1;
        _isNewSort = false;
        _bSortUp = !_bSortUp;

        PlayerPrefs.SetInt("Sort_Item", (_bSortUp ? 1 : 0));
        _labelPage.text = string.Format("{0} / {1}", _nCurrPage, _nMaxPage);

        UnSelectUI();
        UpdateInventory();
    }

    public void BtnClick_SortType()
    {
        _nCurrPage = 1;
        _isNewSort = false;
        // Steps to the next sort type and wraps from eEnd back to eNone.
        _eSortType += 1;

        if (_eSortType == eSortType_Item.eEnd)
            _eSortType = eSortType_Item.eNone;

        PlayerPrefs.SetInt("SortType_Item", (int)_eSortType);
        _labelPage.text = string.Format("{0} / {1}", _nCurrPage, _nMaxPage);

        UnSelectUI();
        UpdateInventory();
    }

    /// <summary>
    /// Flips and stores the cap choice, then redraws only slot 0, and only when a real item index
    /// is worn there. ChangeOneParts decides whether to show that item or index 0.
    /// </summary>
    public void Click_ShowCap()
    {
        _isShowCap = !_isShowCap;
        PlayerPrefs.SetInt("ShowCap", _isShowCap ? 1 : 0);

        if (MonoSingleton<UserInfo>.Instance.CharUseItem[0] == null)
            return;

        if (MonoSingleton<UserInfo>.Instance.CharUseItem[0].iItemIndex == 0)
            return;

        StartCoroutine(ChangeOneParts(0, MonoSingleton<UserInfo>.Instance.CharUseItem[0].iItemIndex));
    }

    /// <summary>
    /// Selects an icon: it moves the highlight under it, records its position and sets the buttons.
    /// A worn item (iEquipPosx above 0) hides Equip and shows Release; only unworn items can be
    /// sold; Enchant needs an upgrade count below MAX_ENCHANT_LEVEL. UpdateInventory also calls
    /// this while redrawing, so the tutorial step-3 messages can be sent then too.
    /// </summary>
    public void Click_EquipIcon(UIItemIcon icon)
    {
        _tfSelectUI.parent = icon.transform;
        _tfSelectUI.localPosition = Vector3.zero;
        _tfSelectUI.gameObject.SetActive(true);
        _scSelectIcon = icon;
        
        _savePos = icon.Item.iPosx;

        bool bEquip = false;
        if (_scSelectIcon.Item.iEquipPosx > 0)
            bEquip = true;

        _btnEquip.isEnabled = !bEquip;
        _btnEquip.gameObject.SetActive(!bEquip);
        _goRelease.SetActive(bEquip);
        _btnSell.isEnabled = _scSelectIcon.Item.iEquipPosx == 0 ? true : false;
        _btnEnchant.isEnabled = _scSelectIcon.Item.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL ? false : true;
        _btnDeatil.isEnabled = true;

        _labelMiniName.transform.localPosition = new Vector3(-210, 18, 0);

        if (_scSelectIcon.Item.iUpCount > 0)
        {
            _labelMiniName.color = UtilityColor.WhiteColor;
            // Upgraded items show the name in grade color followed by a green "+count".
            _labelMiniName.text = string.Format("{0}{1} {2}+{3}",
                UtilityColor.GetGradeColorString(_scSelectIcon.Info.strengthenId), 
                _scSelectIcon.ItemName, 
                UtilityColor.Green, 
                _scSelectIcon.Item.iUpCount);
        }
        else
        {
            _labelMiniName.color = UtilityColor.GetGradeColor(_scSelectIcon.Info.strengthenId);
            _labelMiniName.text = _scSelectIcon.ItemName;
        }

        // The rarity text ID counts on WORD_RARITY_1 and the IDs after it being consecutive.
        // Rarity 1 uses WORD_RARITY_1 and rarity 3 uses the ID two places later.
        _labelMiniRarity.text = string.Format("{0}{1}   {2}{3}",
            UtilityColor.DefaultOrange,
            TextTranslation.GetText(T_ID.WORD_RARITY),
            UtilityColor.GetRarityColorString(_scSelectIcon.Info.rarity),
            TextTranslation.GetText(T_ID.WORD_RARITY_1 + ((int)_scSelectIcon.Info.rarity - 1)));

        // The upgrade bonus is added to value1 for both attack and defense. For items that are
        // neither weapon nor armor, the type label keeps its previous text.
        int nUpgradeValue = tb_strengthen_item.GetUpgradeValue(_scSelectIcon.Info, _scSelectIcon.Item.iUpCount);

        if (_scSelectIcon.Info.property1 == PropertyType.Weapon)
        {
            _labelMiniType.text = string.Format("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_ATTACK),
                UtilityColor.DefaultBeige,
                _scSelectIcon.Info.value1 + nUpgradeValue);
        }
        else if (_scSelectIcon.Info.property1 == PropertyType.Armor)
        {
            _labelMiniType.text = string.Format("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_DEFENCE),
                UtilityColor.DefaultBeige,
                _scSelectIcon.Info.value1 + nUpgradeValue);
        }

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_ItemSkill", SendMessageOptions.DontRequireReceiver);
        else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_ItemUp", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns a colored suffix showing how value differs from compareValue. It is red with an up
    /// arrow when larger, blue with a down arrow when smaller and empty when equal, and NGUI's [-]
    /// closes the color. In percent mode the test uses values rounded to tenths: 12.30 versus 12.26
    /// gives 123 and 123, so nothing is shown. The printed number is the raw difference with no
    /// decimals.
    /// </summary>
    string GetItem_Check(double value, double compareValue, bool isPercent = false)
    {
        string strSign = string.Empty;
        double sub = value - compareValue;

        if (isPercent)
        {
            int nCurr = (int)((value + 0.05) * 10);
            int nOther = (int)((compareValue + 0.05) * 10);
            int nTemp = nCurr - nOther;

            if (nTemp > 0)
            {
                strSign = string.Format("     {0}{1:0}%▲[-]", UtilityColor.Red, sub);
            }
            else if (nTemp < 0)
            {
                strSign = string.Format("     {0}{1:0}%▼[-]", UtilityColor.Blue, -sub);
            }
        }
        else
        {
            if (sub > 0)
            {
                strSign = string.Format("     {0}{1:0}▲[-]", UtilityColor.Red, sub);
            }
            else if (sub < 0)
            {
                strSign = string.Format("     {0}{1:0}▼[-]", UtilityColor.Blue, -sub);
            }
        }

        return strSign;
    }

    /// <summary>
    /// Swaps the grid for the detail view and fills in the icon, name, star, rarity, stat text and
    /// sell price. Each stat is compared with the item already worn in the same slot through
    /// GetItem_Check. Weapons compare with CharUseItem[5] and armor compares with the equipment
    /// icon for its slot.
    /// </summary>
    public void BtnClick_DetailInfo()
    {
        if (_scSelectIcon == null)
            return;

        _goDetailInfo.SetActive(true);
        _goItemInven.SetActive(false);

        MonoSingleton<ResourceManager>.Instance.Load_Texture(Utility.GetItemIconAddress(_scSelectIcon.Info),
         Utility.GetItemIconName(_scSelectIcon.Info, MonoSingleton<UserInfo>.Instance.CharInfo.iGender),
         _texDetail_ItemIcon);

        _spriteDetail_ItemGrade.color = UtilityColor.GetRarityBorderColor(_scSelectIcon.Info.rarity);

        if (_scSelectIcon.Item.iUpCount > 0)
        {
            _labelDetail_ItemName.color = UtilityColor.WhiteColor;
            _labelDetail_ItemName.text = string.Format("{0}{1} {2}+{3}",
                UtilityColor.GetGradeColorString(_scSelectIcon.Info.strengthenId),
                _scSelectIcon.ItemName,
                UtilityColor.Green,
                _scSelectIcon.Item.iUpCount);
        }
        else
        {
            _labelDetail_ItemName.color = UtilityColor.GetGradeColor(_scSelectIcon.Info.strengthenId);
            _labelDetail_ItemName.text = _scSelectIcon.ItemName;
        }
         
        // The star sprite comes from the two-digit strengthen ID; for example, 3 gives
        // "img_star_r_03".
        _spriteDetail_Star.spriteName = string.Format("img_star_r_{0:00}", _scSelectIcon.Info.strengthenId);
        _spriteDetail_Star.MakePixelPerfect();

        _labelDetail_ItemRarity.text = string.Format("{0}{1}   {2}{3}",
            UtilityColor.DefaultOrange,
            TextTranslation.GetText(T_ID.WORD_RARITY),
            UtilityColor.GetRarityColorString(_scSelectIcon.Info.rarity),
            TextTranslation.GetText(T_ID.WORD_RARITY_1 + ((int)_scSelectIcon.Info.rarity - 1)));

        StringBuilder sb = new StringBuilder();

        int nUpgradeValue = tb_strengthen_item.GetUpgradeValue(_scSelectIcon.Info, _scSelectIcon.Item.iUpCount);

        if (_scSelectIcon.Info.property1 == PropertyType.Weapon)
        {
            _labelDetail_ItemType.text = string.Format("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_TYPE),
                UtilityColor.DefaultBeige,
                TextTranslation.GetText(T_ID.PROPERTY2_1 + (_scSelectIcon.Info.property2 - 1)));

            // The comparison baseline stays 0 when no weapon is worn. Otherwise it is the worn
            // weapon's attack plus its upgrade bonus, with util1 and util2 scaled by 0.01 as
            // critical rate and critical damage.
            int nAttack = _scSelectIcon.Info.value1 + nUpgradeValue;
            int nBeforeAttack = 0;
            double nBeforeCriticalRate = 0.0f;
            double nBeforeCriticalDamage = 0.0f;

            if (MonoSingleton<UserInfo>.Instance.CharUseItem[5] != null)
            {
                var PrevWeapon = ItemTable.GetItemInfo(MonoSingleton<UserInfo>.Instance.CharUseItem[5].iItemIndex);
                byte PrevUpgrade = MonoSingleton<UserInfo>.Instance.CharUseItem[5].iUpCount;
                int nPreUpgradeValue = tb_strengthen_item.GetUpgradeValue(PrevWeapon, PrevUpgrade);
                nBeforeAttack = nPreUpgradeValue + PrevWeapon.value1;
                nBeforeCriticalRate = PrevWeapon.util1 * 0.01;
                nBeforeCriticalDamage = PrevWeapon.util2 * 0.01;
            }

            sb.AppendFormat("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_ATTACK),
                UtilityColor.DefaultBeige,
                nAttack);
            
            if (nUpgradeValue > 0)
            {
                sb.AppendFormat("{0}(+{1})", UtilityColor.Green, nUpgradeValue);
            }

            sb.AppendLine(GetItem_Check(nAttack, nBeforeAttack));

            // Weapons with property2 1 also show defense from the item info that property3 refers
            // to, using the selected item's upgrade count. The worn weapon's defense is compared
            // only when it also has property2 1; otherwise the baseline is 0.
            if (_scSelectIcon.Info.property2 == 1)      // 원거리는 방어력도 있다.
            {
                var refEquip = ItemTable.GetItemInfo(_scSelectIcon.Info.property3);
                int nArmorUpgrade = tb_strengthen_item.GetUpgradeValue(refEquip, _scSelectIcon.Item.iUpCount);
                int nBeforeArmor = 0;

                // nAttack is reused here to hold the defense value.
                nAttack = nArmorUpgrade + refEquip.value1;

                if (MonoSingleton<UserInfo>.Instance.CharUseItem[5] != null)
                {
                    var PrevWeapon = ItemTable.GetItemInfo(MonoSingleton<UserInfo>.Instance.CharUseItem[5].iItemIndex);

                    if (PrevWeapon.property2 == 1)
                    {
                        var prevRefEquip = ItemTable.GetItemInfo(PrevWeapon.property3);
                        nBeforeArmor = tb_strengthen_item.GetUpgradeValue(prevRefEquip, MonoSingleton<UserInfo>.Instance.CharUseItem[5].iUpCount) + prevRefEquip.value1;
                    }
                }
                
                sb.AppendFormat("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_DEFENCE),
                UtilityColor.DefaultBeige,
                nAttack);

                if (nArmorUpgrade > 0)
                {
                    sb.AppendFormat("{0}(+{1})", UtilityColor.Green, nArmorUpgrade);
                }

                sb.AppendLine(GetItem_Check(nAttack, nBeforeArmor));
            }

            sb.AppendLine();
            sb.AppendFormat("{0}[{1}]", UtilityColor.DefaultOrange, TextTranslation.GetText(T_ID.WORD_BASE_OPTION));
            sb.AppendLine();

            // Scales util1 by 0.01 for display; for example, util1 1500 shows as 15%.
            double nRate = _scSelectIcon.Info.util1 * 0.01;
            sb.AppendFormat("{0}{1}   {2}{3:0}% {4}", 
                UtilityColor.DefaultOrange, 
                TextTranslation.GetText(T_ID.WORD_CRITICAL_RATE), 
                UtilityColor.DefaultBeige, 
                nRate,
                GetItem_Check(nRate, nBeforeCriticalRate, true));
            sb.AppendLine();
            nRate = _scSelectIcon.Info.util2 * 0.01;
            sb.AppendFormat("{0}{1}   {2}{3:0}% {4}", 
                UtilityColor.DefaultOrange, 
                TextTranslation.GetText(T_ID.WORD_CRITICAL_DAMAGE), 
                UtilityColor.DefaultBeige, 
                nRate,
                GetItem_Check(nRate, nBeforeCriticalDamage, true));
        }
        else if (_scSelectIcon.Info.property1 == PropertyType.Armor)
        {
            _labelDetail_ItemType.text = string.Format("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_TYPE),
                UtilityColor.DefaultBeige,
                TextTranslation.GetText(T_ID.PROPERTY2_30_1 + (_scSelectIcon.Info.property2 - 1)));

            int nDefence = _scSelectIcon.Info.value1 + nUpgradeValue;
            int nBeforeDefence = 0;
            double nBeforeValue = 0.0f;

            // The armor slot index is property2 minus one, so property2 3 compares with
            // _scEquipIcons[2]. When that icon has no Info, both baselines stay 0.
            int nType = _scSelectIcon.Info.property2 - 1;
            if (_scEquipIcons[nType].Info != null)
            {
                byte prevUpgrade = _scEquipIcons[nType].Item.iUpCount;
                nBeforeDefence = tb_strengthen_item.GetUpgradeValue(_scEquipIcons[nType].Info, prevUpgrade) + _scEquipIcons[nType].Info.value1;
                nBeforeValue = _scEquipIcons[nType].Info.util2;
            }

            sb.AppendFormat("{0}{1}   {2}{3}",
                UtilityColor.DefaultOrange,
                TextTranslation.GetText(T_ID.WORD_DEFENCE),
                UtilityColor.DefaultBeige,
                nDefence);

            if (nUpgradeValue > 0)
            {
                sb.AppendFormat("{0}(+{1})", UtilityColor.Green, nUpgradeValue);
            }

            sb.AppendLine(GetItem_Check(nDefence, nBeforeDefence));

            sb.AppendLine();
            sb.AppendFormat("{0}[{1}]", UtilityColor.DefaultOrange, TextTranslation.GetText(T_ID.WORD_BASE_OPTION));
            sb.AppendLine();

            double nValue = _scSelectIcon.Info.util2;
            double nPercent = 0.0;

            // util1 is an effect ID: its text ID is 10000 plus util1. For percent effects the
            // helper returns a multiplier, which scales util2 and the worn armor's util2 alike;
            // other effects show util2 unscaled.
            if (Utility.IsEffectPercentType((short)_scSelectIcon.Info.util1, out nPercent))
            {
                sb.AppendFormat("{0}{1}   {2}{3:0}% {4}",
                    UtilityColor.DefaultOrange,
                    TextTranslation.GetText(10000 + _scSelectIcon.Info.util1),
                    UtilityColor.DefaultBeige,
                    nValue * nPercent,
                    GetItem_Check(nValue * nPercent, nBeforeValue * nPercent, true));
            }
            else
            {
                sb.AppendFormat("{0}{1}   {2}{3} {4}",
                    UtilityColor.DefaultOrange,
                    TextTranslation.GetText(10000 + _scSelectIcon.Info.util1),
                    UtilityColor.DefaultBeige,
                    nValue,
                    GetItem_Check(nValue, nBeforeValue));
            }
        }
        else
        {
            _labelDetail_ItemType.text = string.Empty;
        }

        _labelDetail_ItemNote.text = sb.ToString();
        _labelDetail_ItemSell.text = Utility.InsertComma(_scSelectIcon.Info.sellPrice);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_ItemSkill", SendMessageOptions.DontRequireReceiver);
    }

    public void Click_ItemDetailClose()
    {
        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);
    }

    /// <summary>
    /// Moves one page back; at page 1 it clamps and redraws nothing. UnSelectUI runs first so the
    /// cleared _savePos does not pull UpdateInventory back to the selected item's page.
    /// </summary>
    public void BtnClick_PageLeft()
    {
        _nCurrPage--;
        if (_nCurrPage < 1)
        {
            _nCurrPage = 1;
        }
        else
        {
            UnSelectUI();
            UpdateInventory();
            _labelPage.text = string.Format("{0} / {1}", _nCurrPage, _nMaxPage);
        }
    }

    /// <summary>
    /// Moves one page forward, clamping at _nMaxPage, with the same unselect-then-redraw order as
    /// BtnClick_PageLeft.
    /// </summary>
    public void BtnClick_PageRight()
    {
        _nCurrPage++;
        if (_nCurrPage > _nMaxPage)
        {
            _nCurrPage = _nMaxPage;
        }
        else
        {
            UnSelectUI();
            UpdateInventory();
            _labelPage.text = string.Format("{0} / {1}", _nCurrPage, _nMaxPage);
        }
    }

    /// <summary>
    /// Equips the selected item after a job check. Armor goes to the slot numbered by property2 and
    /// weapons go to slot 6. If that slot holds a real item (iPosx not 255), a confirmation box
    /// sends the request through ReleaseEquipCallBack; otherwise the request is sent at once. The
    /// default weapon has iPosx 255, so replacing it needs no confirmation.
    /// </summary>
    public void BtnClick_EquipItem()
    {
        if (_scSelectIcon == null)
            return;

        _equipPos = 0;

        if (_scSelectIcon.Info.job != MonoSingleton<UserInfo>.Instance.CharInfo.iClass)
        {
            MonoSingleton<UIManager>.Instance.OpenMsgBox(null, TextTranslation.GetText(T_ID.ERR_DIFFERENT_ATTACH_JOB));
            return;
        }

        if (_scSelectIcon.Info.property1 == PropertyType.Armor)
            _equipPos = (byte)_scSelectIcon.Info.property2;
        else if (_scSelectIcon.Info.property1 == PropertyType.Weapon)
            _equipPos = 6;

        if (MonoSingleton<UserInfo>.Instance.CharUseItem[_equipPos - 1] != null && MonoSingleton<UserInfo>.Instance.CharUseItem[_equipPos - 1].iPosx != byte.MaxValue)
        {
            UIItemMessageBox scMsgBox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.ITEMMESSAGEBOX).GetComponent<UIItemMessageBox>();

            if (scMsgBox != null)
            {
                string strItemName = tb_text_item.GetItemName(_scSelectIcon.Item.iItemIndex);
     
                if (_scSelectIcon.Item.iUpCount > 0)
                    strItemName = strItemName + " +" + _scSelectIcon.Item.iUpCount;

                Color color = UtilityColor.GetGradeColor(_scSelectIcon.Info.strengthenId);
                scMsgBox.Set(1, strItemName, color, 0, ReleaseEquipCallBack);
            }
        }
        else
        {
            NetBase_Request.Send(R_ID.RequestItemEquip, _scSelectIcon.Item.iItemIndex, _scSelectIcon.Item.iPosx, _equipPos);
        }

        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);
    }

    /// <summary>
    /// Reads _scSelectIcon and _equipPos when the box is confirmed, so both must still describe the
    /// item chosen in BtnClick_EquipItem.
    /// </summary>
    void ReleaseEquipCallBack(GameObject go)
    {
        NetBase_Request.Send(R_ID.RequestItemEquip, _scSelectIcon.Item.iItemIndex, _scSelectIcon.Item.iPosx, _equipPos);
    }

    /// <summary>
    /// Slot number from 1 to 6 chosen by BtnClick_EquipItem and carried over to its confirmation
    /// callback.
    /// </summary>
    byte _equipPos = byte.MaxValue;
    /// <summary>
    /// Applies an equip result. It marks the new item as worn in EquipSlot, removes the
    /// DeleteItemPosx entry unless it is 255, and stores the item in CharUseItem. The weapon slot
    /// also swaps the animator controller and the job display. The button states assume the
    /// equipped item is still the selected one.
    /// </summary>
    public void ReceiveItemEquip(byte EquipSlot, byte EquipItemPosx, byte DeleteItemPosx)
    {
        MysticTower.SITEM EquItem = MonoSingleton<UserInfo>.Instance.InventoryItems[EquipItemPosx];
        // The item that held the slot is no longer worn.
        if (MonoSingleton<UserInfo>.Instance.CharUseItem[EquipSlot - 1] != null)
            MonoSingleton<UserInfo>.Instance.CharUseItem[EquipSlot - 1].iEquipPosx = 0;
        EquItem.iEquipPosx = EquipSlot; 

        if (DeleteItemPosx != byte.MaxValue)
            MonoSingleton<UserInfo>.Instance.InventoryItems.Remove(DeleteItemPosx);

        MonoSingleton<UserInfo>.Instance.CharUseItem[EquipSlot - 1] = EquItem;

        // For the weapon slot, the weapon type in property2 chooses the animator controller and
        // the job shown in the status window.
        if (EquipSlot == 6)
        {
            var currWeapons = ItemTable.GetItemInfo(EquItem.iItemIndex);

            if (currWeapons != null)
            {
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(_anim, (WeaponType)(byte)currWeapons.property2, MonoSingleton<UserInfo>.Instance.CharInfo.iGender);
                _scStatusWindow.UpdateUserJob((WeaponType)(byte)currWeapons.property2);
            }
        }
        
        _btnSell.isEnabled = false;
        _btnEnchant.isEnabled = _scSelectIcon.Item.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL ? false : true;
        _btnEquip.gameObject.SetActive(false);
        _goRelease.SetActive(true);
        UpdateInstallItem_OneParts(EquItem);
        _scStatusWindow.UpdateStatus();
        
        // UpdateInventory runs last while _savePos is still set, so it finds the equipped item's
        // page and reselects it with its worn mark.
        StartCoroutine(ChangeOneParts(EquipSlot - 1, EquItem.iItemIndex));
        UpdateInventory();
    }
    
    /// <summary>
    /// Works only on a worn item. A confirmation box shows ITEM_RELEASE_COST, and ReleaseCallBack
    /// sends the request.
    /// </summary>
    public void BtnClick_ReleaseItem()
    {
        if (_scSelectIcon == null)
            return;

        if (_scSelectIcon.Item.iEquipPosx == 0)
            return;

        UIItemMessageBox scMsgBox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.ITEMMESSAGEBOX).GetComponent<UIItemMessageBox>();

        if (scMsgBox != null)
        {
            int itemIndex = _scSelectIcon.Item.iItemIndex;
            ItemInfo itemInfo = ItemTable.GetItemInfo(itemIndex);

            if (itemInfo != null)
            {
                string strItemName = tb_text_item.GetItemName(itemIndex);

                if (_scSelectIcon.Item.iUpCount > 0)
                    strItemName = strItemName + " +" + _scSelectIcon.Item.iUpCount;

                Color color = UtilityColor.GetGradeColor(itemInfo.strengthenId);
                scMsgBox.Set(0, strItemName, color, GameSetting.ITEM_RELEASE_COST, ReleaseCallBack);
            }
        }

        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);
    }

    void ReleaseCallBack(GameObject go)
    {
        NetBase_Request.Send(R_ID.RequestItemRelease, _scSelectIcon.Item.iItemIndex, _scSelectIcon.Item.iPosx, _scSelectIcon.Item.iEquipPosx);
    }

    /// <summary>
    /// Applies a release result: it stores the new cash total, marks the item as not worn and
    /// empties its slot. For the weapon slot it puts in the class's default weapon with iPosx 255,
    /// which UpdateEquip and BtnClick_EquipItem treat as no real item. The visible part goes back
    /// to the slot's default, and only the released item's cell on the current page is refreshed,
    /// with no full redraw.
    /// </summary>
    public void RecvItemRelease(byte ReleaseSlot, int ReleaseItemIndex, byte ReleaseItemPosx, int TotalCash)
    {
        MonoSingleton<UserInfo>.Instance.CashInfo.iCash = TotalCash;

        MysticTower.SITEM ReleaseItem = MonoSingleton<UserInfo>.Instance.InventoryItems[ReleaseItemPosx];
        ReleaseItem.iEquipPosx = 0;

        MonoSingleton<UserInfo>.Instance.CharUseItem[ReleaseSlot - 1] = null;

        // The slot default is replaced by the class default weapon when the weapon slot is
        // released; for example, class 2 uses DefaultWeapon[1].
        int defaultRes = GameSetting.DefaultParts[ReleaseSlot - 1];

        if (ReleaseSlot == 6)
        {
            defaultRes = GameSetting.DefaultWeapon[MonoSingleton<UserInfo>.Instance.CharInfo.iClass - 1];
            MysticTower.SITEM defaultWeapon = new MysticTower.SITEM();
            defaultWeapon.iItemIndex = defaultRes;
            defaultWeapon.iPosx = byte.MaxValue;
            defaultWeapon.iEquipPosx = 6;

            MonoSingleton<UserInfo>.Instance.CharUseItem[5] = defaultWeapon;
        }

        StartCoroutine(ChangeOneParts(ReleaseSlot - 1, defaultRes));
        
        // Updates the item's cell only when it is on the current page.
        for (int i = 0; i < MAX_INVANTORY_ITEMS; ++i)
        {
            if (_scInvenIcons[i].Item != null && _scInvenIcons[i].Item.iPosx == ReleaseItemPosx)
            {
                _scInvenIcons[i].SetItem(ReleaseItem, gameObject);
                _scInvenIcons[i].Use = false;
                break;
            }
        }
        
        if (ReleaseSlot == 6)
        {
            var currWeapons = ItemTable.GetItemInfo(defaultRes);

            if (currWeapons != null)
            {
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(_anim, (WeaponType)(byte)currWeapons.property2, MonoSingleton<UserInfo>.Instance.CharInfo.iGender);
                _scStatusWindow.UpdateUserJob((WeaponType)(byte)currWeapons.property2);
            }
        }

        _btnEquip.isEnabled = true;
        _btnEquip.gameObject.SetActive(true);
        _goRelease.SetActive(false);
        _btnSell.isEnabled = true;
        _btnEnchant.isEnabled = _scSelectIcon.Item.iUpCount >= GameSetting.MAX_ENCHANT_LEVEL ? false : true;
        _scEquipIcons[ReleaseSlot - 1].gameObject.SetActive(false);
        _scEquipIcons[ReleaseSlot - 1].ClearItem();

        _scStatusWindow.UpdateStatus();
    }

    /// <summary>
    /// Shows the loading panel, waits for EquipManager to change one part, closes the panel and
    /// then advances the item-skill tutorial. slotType is the zero-based slot index cast to
    /// SlotType. For the cap slot, item index 0 is passed when the cap is hidden.
    /// </summary>
    IEnumerator ChangeOneParts(int slotType, int itemIndex)
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);

        if (slotType == 0) // 모자는 유저가 보기를 선택한 경우 적용한다. 선택하지 않았으면 기본모자를 쓴것처럼 보인다.
        {
            if (_isShowCap)
                yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeOneParts_Coroutine(_scEquipSetting, (SlotType)slotType, itemIndex, MonoSingleton<UserInfo>.Instance.CharInfo.iGender));
            else
                yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeOneParts_Coroutine(_scEquipSetting, (SlotType)slotType, 0, MonoSingleton<UserInfo>.Instance.CharInfo.iGender));
        }
        else
        {
            yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeOneParts_Coroutine(_scEquipSetting, (SlotType)slotType, itemIndex, MonoSingleton<UserInfo>.Instance.CharInfo.iGender));
        }

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_5_ItemSkill", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Opens the sell confirmation with the item's price. The sell button is enabled only for
    /// unworn items, and SellItemCallBack sends the request.
    /// </summary>
    public void BtnClick_Item_Sell()
    {
        if (_scSelectIcon == null)
            return;

        _labelSellPrice.text = Utility.InsertComma(_scSelectIcon.Info.sellPrice);
        _goSellMsgBox.SetActive(true);
        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);
    }

    public void SellItemCallBack()
    {
        NetBase_Request.Send(R_ID.RequestItemSell, _scSelectIcon.Item.iItemIndex, _scSelectIcon.Item.iPosx);
        _goSellMsgBox.SetActive(false);
    }

    public void SellItemCancle()
    {
        _goSellMsgBox.SetActive(false);
    }

    /// <summary>
    /// Removes the sold item if it is still present. UnSelectUI runs before the redraw, so the page
    /// stays where it was, clamped if it now lies past the end.
    /// </summary>
    public void ReceiveItemSell(byte SellItemPosx)
    {
        if (MonoSingleton<UserInfo>.Instance.InventoryItems.ContainsKey(SellItemPosx))
            MonoSingleton<UserInfo>.Instance.InventoryItems.Remove(SellItemPosx);

        UnSelectUI();
        UpdateInventory();
        _btnEnchant.isEnabled = false;
        _btnEquip.isEnabled = false;
        _btnSell.isEnabled = false;
    }

    /// <summary>
    /// Opens the build panel with the selected item and info, then closes the character info panel
    /// and resets this panel to the grid view.
    /// </summary>
    public void BtnClick_Build()
    {
        if (_scSelectIcon == null)
            return;

        UILobby_Character_Build scUI = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_BUILD, G_ID.LOBBY_CHARACTER_INFO).GetComponent<UILobby_Character_Build>();

        if (scUI != null)
            scUI.SetItem(_scSelectIcon.Item, _scSelectIcon.Info);

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_INFO, false);
        _goDetailInfo.SetActive(false);
        _goItemInven.SetActive(true);
    }
}
