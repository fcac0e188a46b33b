/*
 * Drives the item upgrade panel, which holds one main item to upgrade and a paged, sorted
 * inventory grid from which a material item is picked. It also shows labels for the next-level
 * stat, the success rate and the gold cost. SetItem fixes the main item and rebuilds the grid,
 * Click_EquipIcon picks the material and recomputes rate and price, and Click_EnchantBtn hands
 * both icons and the price to the confirmation panel. Sort direction and type are kept in
 * PlayerPrefs and turned into string keys, so the grid order is simply the key order of a
 * SortedDictionary. The chosen material is tracked by its inventory position in _byPos, which lets
 * its highlight survive paging and re-sorting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILobby_Character_Build : MonoBehaviour
{
	/// <summary>
	/// Page size of the inventory grid; _scInvenIcons and the loops and page maths below use the
	/// literal 20, so they must all agree with it.
	/// </summary>
	private const int MAX_INVANTORY_ITEMS = 20;

	[SerializeField]
	private GameObject _goMain;

	[SerializeField]
	private GameObject _goSub;

	[SerializeField]
	private UILabel _uiLabelBuildSuccessPoint;

	[SerializeField]
	private UILabel _uiLabelFailBonus;

	[SerializeField]
	private UILabel _uiLabelMainName;

	[SerializeField]
	private UILabel _uiLabelSubName;

	[SerializeField]
	private UILabel _uiLabelMoney;

	[SerializeField]
	private UILabel _uiLabelUpCount;

	[SerializeField]
	private GameObject _goAtkIcon;

	[SerializeField]
	private GameObject _goDefIcon;

	[SerializeField]
	private GameObject _goAtkDefIcon;

	[SerializeField]
	private UILabel _uiLabelNextOption;

	[SerializeField]
	private Transform _tfInven;

	[SerializeField]
	private GameObject _goItemIconsPrefab;

	[SerializeField]
	private UILabel _uiLabelPage;

	[SerializeField]
	private Transform _tfSelectUI;

	[SerializeField]
	private UILabel _uiLabelInvenCount;

	[SerializeField]
	private UILabel _labelSortUpDown;

	[SerializeField]
	private UILabel _labelSortType;

	/// <summary>
	/// Public; UpdateInventory reassigns it to the grid icon that holds the tutorial material item.
	/// </summary>
	public Transform tfMaterialItem;

	public Transform tfStartBtn;

	/// <summary>
	/// One reused icon per grid slot, created once in Awake and later only shown, hidden and
	/// refilled.
	/// </summary>
	private UIItemIcon[] _scInvenIcons = new UIItemIcon[20];

	private UIItemIcon _scMainIcon;

	private UIItemIcon _scSubIcon;

	/// <summary>
	/// Grid icon currently highlighted as the material, or null when none is chosen.
	/// </summary>
	private UIItemIcon _scSelectSub;

	private int _nCurrPage = 1;

	private int _nMaxPage = 1;

	/// <summary>
	/// Gold cost of the pending upgrade, filled by Update_Build_Rate_Price and passed on in
	/// Click_EnchantBtn.
	/// </summary>
	private int _nEnchantGold;

	/// <summary>
	/// Inventory position of the chosen material; byte.MaxValue means nothing is chosen, as
	/// UnSelectSubItem sets it.
	/// </summary>
	private byte _byPos = byte.MaxValue;

	private bool _bSortUp;

	private eSortType_Item _eSortType;

	/// <summary>
	/// Creates every icon instance hidden; FindChild expects children of _tfInven named 1 to 20.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < 20; i++)
		{
			Transform slot = this._tfInven.FindChild((i + 1).ToString());
			GameObject slotIconObject = NGUITools.AddChild(slot.gameObject, this._goItemIconsPrefab);
			slotIconObject.SetActive(false);
			this._scInvenIcons[i] = slotIconObject.GetComponent<UIItemIcon>();
		}
		GameObject mainIconObject = NGUITools.AddChild(this._goMain, this._goItemIconsPrefab);
		mainIconObject.SetActive(false);
		this._scMainIcon = mainIconObject.GetComponent<UIItemIcon>();
		GameObject subIconObject = NGUITools.AddChild(this._goSub, this._goItemIconsPrefab);
		subIconObject.SetActive(false);
		this._scSubIcon = subIconObject.GetComponent<UIItemIcon>();
	}

	private void OnEnable()
	{
		// Direction is stored as 1 for ascending and 0 for descending; a missing key defaults to
		// ascending and is written back so later reads find it.
		if (PlayerPrefs.HasKey("Sort_Item"))
		{
			this._bSortUp = (PlayerPrefs.GetInt("Sort_Item") == 1);
		}
		else
		{
			this._bSortUp = true;
			PlayerPrefs.SetInt("Sort_Item", 1);
		}
		if (PlayerPrefs.HasKey("SortType_Item"))
		{
			this._eSortType = (eSortType_Item)PlayerPrefs.GetInt("SortType_Item");
		}
		else
		{
			this._eSortType = eSortType_Item.eNone;
			PlayerPrefs.SetInt("SortType_Item", (int)this._eSortType);
		}
		// While the upgrade tutorial is open, showing this panel advances it to its next step.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_4_ItemUp", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BtnTouchExit()
	{
		// During the upgrade tutorial, exit leaves both character panels and opens the lobby
		// instead of taking the usual ReturnBack path.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("End_ItemUp", SendMessageOptions.DontRequireReceiver);
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD, true);
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_INFO, true);
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY, null);
			return;
		}
		base.SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD, true);
	}

	/// <summary>
	/// info may be passed in to skip the table lookup. The call ends by clearing any material
	/// choice and rebuilding the grid, which then leaves out the new main item.
	/// </summary>
	public void SetItem(MysticTower.SITEM item, ItemInfo info = null)
	{
		if (info == null)
		{
			info = ItemTable.GetItemInfo((int)item.iItemIndex);
		}
		this._scMainIcon.gameObject.SetActive(true);
		this._scMainIcon.SetItem(item, null);
		if (item.iUpCount > 0)
		{
			this._uiLabelMainName.text = string.Format("{0}{1} +{2}", UtilityColor.GetGradeColorString(info.strengthenId), tb_text_item.GetItemName((int)item.iItemIndex), item.iUpCount);
		}
		else
		{
			this._uiLabelMainName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(info.strengthenId), tb_text_item.GetItemName((int)item.iItemIndex));
		}
		// b is the next upgrade level; the stat line shows the value at that level and the gain
		// over the current one. Example: value1 100, upgrade value 10 now and 15 next gives 115
		// (+5).
		byte b = (byte)(item.iUpCount + 1);
		this._uiLabelUpCount.text = "+" + b;
		this._goAtkIcon.SetActive(false);
		this._goDefIcon.SetActive(false);
		this._goAtkDefIcon.SetActive(false);
		int upgradeValue = tb_strengthen_item.GetUpgradeValue(info, (int)item.iUpCount);
		int upgradeValue2 = tb_strengthen_item.GetUpgradeValue(info, (int)b);
		if (info.property1 == PropertyType.Armor)
		{
			this._goDefIcon.SetActive(true);
			this._uiLabelNextOption.text = string.Format("{0}{1} {2}(+{3})", new object[]
			{
				UtilityColor.DefaultOrange,
				info.value1 + upgradeValue2,
				UtilityColor.Green,
				upgradeValue2 - upgradeValue
			});
		}
		else if (info.property1 == PropertyType.Weapon)
		{
			// property2 of 1 marks a weapon with a second stat, whose item data is found through
			// property3; both lines are worked out the same way and shown with the combined icon.
			if (info.property2 == 1)
			{
				ItemInfo itemInfo = ItemTable.GetItemInfo(info.property3);
				int upgradeValue3 = tb_strengthen_item.GetUpgradeValue(itemInfo, (int)item.iUpCount);
				int upgradeValue4 = tb_strengthen_item.GetUpgradeValue(itemInfo, (int)b);
				string attackLine = string.Format("{0}{1} {2}(+{3})", new object[]
				{
					UtilityColor.DefaultOrange,
					info.value1 + upgradeValue2,
					UtilityColor.Green,
					upgradeValue2 - upgradeValue
				});
				string defenceLine = string.Format("{0}{1} {2}(+{3})", new object[]
				{
					UtilityColor.DefaultOrange,
					itemInfo.value1 + upgradeValue4,
					UtilityColor.Green,
					upgradeValue4 - upgradeValue3
				});
				this._goAtkDefIcon.SetActive(true);
				this._uiLabelNextOption.text = attackLine + "\n" + defenceLine;
			}
			else
			{
				this._goAtkIcon.SetActive(true);
				this._uiLabelNextOption.text = string.Format("{0}{1} {2}(+{3})", new object[]
				{
					UtilityColor.DefaultOrange,
					info.value1 + upgradeValue2,
					UtilityColor.Green,
					upgradeValue2 - upgradeValue
				});
			}
		}
		// Rate and price stay at zero until a material is chosen in Click_EquipIcon.
		this._uiLabelFailBonus.text = string.Format("{0}%", item.iBonusRate);
		this._uiLabelBuildSuccessPoint.text = "0%";
		this._uiLabelMoney.text = "0";
		this.UnSelectSubItem();
		this.UpdateInventory();
	}

	/// <summary>
	/// The rate comes from the table row for the main and material pair, indexed by the main item's
	/// current upgrade count, plus a bonus from the material's rarity and upgrade count. Units are
	/// thousandths of a percent: 45000 shows as 45%, and the cap of 100000 shows as 100%. With no
	/// row, base rate and gold are zero but the bonus still counts.
	/// </summary>
	private void Update_Build_Rate_Price()
	{
		int num = 0;
		int iUpCount = (int)this._scMainIcon.Item.iUpCount;
		ItemUpgradeInfo itemUpgradeInfo = tb_strengthen_item.GetItemUpgradeInfo(this._scMainIcon.Info, this._scSubIcon.Info);
		if (itemUpgradeInfo == null)
		{
			num = 0;
			this._nEnchantGold = 0;
		}
		else
		{
			num = (int)itemUpgradeInfo.rate[iUpCount];
			this._nEnchantGold = itemUpgradeInfo.rqGold[iUpCount];
		}
		int upgradeBonus = tb_strengthen_bonus.GetUpgradeBonus(1, (byte)this._scSubIcon.Info.rarity, this._scSubIcon.Item.iUpCount);
		num += upgradeBonus;
		if (num > 100000)
		{
			num = 100000;
		}
		this._uiLabelBuildSuccessPoint.text = string.Format("{0:0}%", num * 0.001);
		this._uiLabelMoney.text = Utility.InsertComma(this._nEnchantGold);
	}

	/// <summary>
	/// Lists unequipped items other than the main item, keys each with GetName_forSorting, and
	/// fills up to 20 slots from the sorted order starting at the current page's first index.
	/// </summary>
	private void UpdateInventory()
	{
		for (int i = 0; i < 20; i++)
		{
			NGUITools.SetActive(this._scInvenIcons[i].gameObject, false);
			this._scInvenIcons[i].ClearItem();
		}
		SortedDictionary<string, MysticTower.SITEM> sortedDictionary = new SortedDictionary<string, MysticTower.SITEM>();
		MysticTower.SITEM sitem = null;
		foreach (MysticTower.SITEM value in MonoSingleton<UserInfo>.Instance.InventoryItems.Values)
		{
			if (value.iEquipPosx <= 0)
			{
				if (this._scMainIcon.Item.iPosx != value.iPosx)
				{
					ItemInfo itemInfo = ItemTable.GetItemInfo((int)value.iItemIndex);
					string text = string.Empty;
					// In the upgrade tutorial, the first never-upgraded item matching the
					// character class gets key 0. It sorts before every normal key, since those
					// start with 1, so it shows first and its slot is stored in tfMaterialItem.
					if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP) && value.iUpCount == 0)
					{
						if ((MonoSingleton<UserInfo>.Instance.CharInfo.iClass == 1 && value.iItemIndex == 1736u) || (MonoSingleton<UserInfo>.Instance.CharInfo.iClass == 2 && value.iItemIndex == 1740u) || (MonoSingleton<UserInfo>.Instance.CharInfo.iClass == 3 && value.iItemIndex == 1743u))
						{
							if (!sortedDictionary.ContainsKey("0"))
							{
								text = "0";
								sitem = value;
							}
						}
					}
					if (text == string.Empty)
					{
						text = this.GetName_forSorting(value, itemInfo);
					}
					sortedDictionary.Add(text, value);
				}
			}
		}
		// Integer division: 0 or 20 items give 1 page and 21 give 2, so an empty list still has
		// one page. The current page is pulled back when items have gone.
		this._nMaxPage = (sortedDictionary.Count - 1) / 20 + 1;
		if (this._nCurrPage > this._nMaxPage)
		{
			this._nCurrPage = this._nMaxPage;
		}
		this._uiLabelPage.text = string.Format("{0} / {1}", this._nCurrPage, this._nMaxPage);
		int firstIndex = (this._nCurrPage - 1) * 20;
		int skipped = 0;
		int slotIndex = 0;
		foreach (MysticTower.SITEM current in sortedDictionary.Values)
		{
			// Items before the page start are skipped; page 2 starts at the 21st item.
			if (skipped < firstIndex)
			{
				skipped++;
			}
			else
			{
				NGUITools.SetActive(this._scInvenIcons[slotIndex].gameObject, true);
				this._scInvenIcons[slotIndex].SetItem(current, base.gameObject);
				this._scInvenIcons[slotIndex].New = MonoSingleton<UserInfo>.Instance.InventoryItemsNew.Contains(current.iPosx);
				// Re-attaches the marker when the chosen material lands on this page; the icon's
				// Select flag is not set here.
				if (this._byPos == current.iPosx)
				{
					this._scSelectSub = this._scInvenIcons[slotIndex];
					this._tfSelectUI.parent = this._scSelectSub.transform;
					this._tfSelectUI.localPosition = Vector3.zero;
					this._tfSelectUI.gameObject.SetActive(true);
				}
				if (sitem == current)
				{
					this.tfMaterialItem = this._scInvenIcons[slotIndex].transform;
				}
				slotIndex++;
				if (slotIndex == 20)
				{
					break;
				}
			}
		}
		this.UpdateSortUI();
		// The count covers every listed item, not just the current page.
		this._uiLabelInvenCount.text = string.Format("{0} {1} / {2}", TextTranslation.GetText(T_ID.WORD_HAVE_ITEM), sortedDictionary.Count, GameSetting.MAX_ITEM_COUNT);
	}

	private void UpdateSortUI()
	{
		if (this._bSortUp)
		{
			this._labelSortUpDown.text = TextTranslation.GetText(T_ID.WORD_ASCENDING);
		}
		else
		{
			this._labelSortUpDown.text = TextTranslation.GetText(T_ID.WORD_DESCENDING);
		}
		T_ID id = T_ID.NONE;
		if (this._eSortType == eSortType_Item.eNone)
		{
			id = T_ID.WORD_NORMAL;
		}
		else if (this._eSortType == eSortType_Item.eType)
		{
			id = T_ID.WORD_TYPE;
		}
		else if (this._eSortType == eSortType_Item.eJob)
		{
			id = T_ID.WORD_JOB;
		}
		else if (this._eSortType == eSortType_Item.eLevel)
		{
			id = T_ID.WORD_GRADE;
		}
		else if (this._eSortType == eSortType_Item.eRarity)
		{
			id = T_ID.WORD_RARITY;
		}
		else if (this._eSortType == eSortType_Item.eEnchant)
		{
			id = T_ID.WORD_ENCHANT;
		}
		this._labelSortType.text = TextTranslation.GetText(id);
	}

	/// <summary>
	/// Builds a key whose sorted order is the display order. It is made of 1, then the chosen sort
	/// field, then each other field in enum order, then item index and position as tie-breakers.
	/// Each part is zero padded so that string order follows numeric order. For eNone the type
	/// comes first, as for eType; level sort with minLev 12 ascending gives a key starting 1_012_.
	/// </summary>
	private string GetName_forSorting(MysticTower.SITEM item, ItemInfo itemInfo)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("1");
		eSortType_Item eSortType_Item = this._eSortType;
		if (eSortType_Item == eSortType_Item.eNone || eSortType_Item == eSortType_Item.eType)
		{
			stringBuilder.AppendFormat("_{0:000}", this.GetValueBySort(eSortType_Item.eType, item, itemInfo));
			eSortType_Item = eSortType_Item.eJob;
		}
		else
		{
			stringBuilder.AppendFormat("_{0:000}", this.GetValueBySort(eSortType_Item, item, itemInfo));
			eSortType_Item = eSortType_Item.eType;
		}
		// Walks the remaining enum values up to eEnd, skipping the field already placed first; a
		// value with no case in GetValueBySort adds 000.
		while (eSortType_Item != eSortType_Item.eEnd)
		{
			if (eSortType_Item != this._eSortType)
			{
				stringBuilder.AppendFormat("_{0:000}", this.GetValueBySort(eSortType_Item, item, itemInfo));
			}
			eSortType_Item = (eSortType_Item)(eSortType_Item + 1);
		}
		stringBuilder.AppendFormat("_{0:000000}_{1:000}", item.iItemIndex, item.iPosx);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Descending order stores 999 minus the value, so higher values sort first under the same
	/// ascending comparison. For example, minLev 5 gives 005 ascending and 994 descending.
	/// </summary>
	private int GetValueBySort(eSortType_Item type, MysticTower.SITEM item, ItemInfo info)
	{
		if (type == eSortType_Item.eType)
		{
			return (int)((!this._bSortUp) ? ((PropertyType)(999 - (int)info.property1)) : info.property1);
		}
		if (type == eSortType_Item.eJob)
		{
			return (!this._bSortUp) ? (999 - info.property2) : info.property2;
		}
		if (type == eSortType_Item.eLevel)
		{
			return (!this._bSortUp) ? (999 - info.minLev) : info.minLev;
		}
		if (type == eSortType_Item.eRarity)
		{
			return (int)((!this._bSortUp) ? ((RarityType)(999 - (int)info.rarity)) : info.rarity);
		}
		if (type == eSortType_Item.eEnchant)
		{
			return (int)((!this._bSortUp) ? (999L - (long)((ulong)item.iUpCount)) : ((long)((ulong)item.iUpCount)));
		}
		return 0;
	}

	/// <summary>
	/// Empties the material side, including _byPos, the marker and the rate and price labels; the
	/// main item is kept.
	/// </summary>
	private void UnSelectSubItem()
	{
		this._scSubIcon.gameObject.SetActive(false);
		this._scSubIcon.ClearItem();
		this._uiLabelSubName.text = string.Empty;
		if (this._scSelectSub != null)
		{
			this._scSelectSub.Select = false;
		}
		this._scSelectSub = null;
		this._byPos = byte.MaxValue;
		this._tfSelectUI.gameObject.SetActive(false);
		this._uiLabelBuildSuccessPoint.text = "0%";
		this._uiLabelMoney.text = "0";
	}

	/// <summary>
	/// Starts again at page 1 and saves the new direction; UpdateInventory rebuilds every key
	/// because GetValueBySort reads _bSortUp.
	/// </summary>
	public void BtnClick_SortUpDown()
	{
		this._nCurrPage = 1;
		this._bSortUp = !this._bSortUp;
		PlayerPrefs.SetInt("Sort_Item", (!this._bSortUp) ? 0 : 1);
		this._uiLabelPage.text = string.Format("{0} / {1}", this._nCurrPage, this._nMaxPage);
		this.UpdateInventory();
	}

	/// <summary>
	/// Cycles through the sort types and wraps to eNone when eEnd is reached.
	/// </summary>
	public void BtnClick_SortType()
	{
		this._nCurrPage = 1;
		this._eSortType++;
		if (this._eSortType == eSortType_Item.eEnd)
		{
			this._eSortType = eSortType_Item.eNone;
		}
		PlayerPrefs.SetInt("SortType_Item", (int)this._eSortType);
		this._uiLabelPage.text = string.Format("{0} / {1}", this._nCurrPage, this._nMaxPage);
		this.UpdateInventory();
	}

	/// <summary>
	/// At page 1 nothing else happens. Otherwise the grid is refilled, and if the remembered icon
	/// still holds the chosen position, its marker and Select flag are restored.
	/// </summary>
	public void BtnClick_PageLeft()
	{
		this._nCurrPage--;
		if (this._nCurrPage < 1)
		{
			this._nCurrPage = 1;
			return;
		}
		this._tfSelectUI.gameObject.SetActive(false);
		this.UpdateInventory();
		this._uiLabelPage.text = string.Format("{0} / {1}", this._nCurrPage, this._nMaxPage);
		if (this._scSelectSub != null && this._scSelectSub.Item.iPosx == this._byPos)
		{
			this._tfSelectUI.parent = this._scSelectSub.transform;
			this._tfSelectUI.localPosition = Vector3.zero;
			this._tfSelectUI.gameObject.SetActive(true);
			this._scSelectSub.Select = true;
		}
	}

	/// <summary>
	/// Same steps as BtnClick_PageLeft, stopping at _nMaxPage.
	/// </summary>
	public void BtnClick_PageRight()
	{
		this._nCurrPage++;
		if (this._nCurrPage > this._nMaxPage)
		{
			this._nCurrPage = this._nMaxPage;
			return;
		}
		this._tfSelectUI.gameObject.SetActive(false);
		this.UpdateInventory();
		this._uiLabelPage.text = string.Format("{0} / {1}", this._nCurrPage, this._nMaxPage);
		if (this._scSelectSub != null && this._scSelectSub.Item.iPosx == this._byPos)
		{
			this._tfSelectUI.parent = this._scSelectSub.transform;
			this._tfSelectUI.localPosition = Vector3.zero;
			this._tfSelectUI.gameObject.SetActive(true);
			this._scSelectSub.Select = true;
		}
	}

	/// <summary>
	/// Clicks on the main icon are ignored, and clicking the already chosen item clears the choice.
	/// Any other item becomes the material: the highlight moves, the sub slot copies the item, and
	/// rate and price are recomputed.
	/// </summary>
	public void Click_EquipIcon(UIItemIcon icon)
	{
		if (this._scMainIcon == icon)
		{
			return;
		}
		if (icon.Item.iPosx == this._byPos)
		{
			this.UnSelectSubItem();
			return;
		}
		if (this._scSelectSub != null)
		{
			this._scSelectSub.Select = false;
		}
		this._scSelectSub = icon;
		this._scSelectSub.Select = true;
		this._byPos = this._scSelectSub.Item.iPosx;
		this._scSubIcon.gameObject.SetActive(true);
		this._scSubIcon.SetItem(icon.Item, base.gameObject);
		this._tfSelectUI.parent = this._scSelectSub.transform;
		this._tfSelectUI.localPosition = Vector3.zero;
		this._tfSelectUI.gameObject.SetActive(true);
		if (icon.Item.iUpCount > 0)
		{
			this._uiLabelSubName.text = string.Format("{0}{1} +{2}", UtilityColor.GetGradeColorString(icon.Info.strengthenId), icon.ItemName, icon.Item.iUpCount);
		}
		else
		{
			this._uiLabelSubName.text = string.Format("{0}{1}", UtilityColor.GetGradeColorString(icon.Info.strengthenId), icon.ItemName);
		}
		this.Update_Build_Rate_Price();
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_7_ItemUp", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Needs a main item; with no material a message asks for one. Otherwise the confirmation panel
	/// is opened with this object and given both icons and the cost, and this panel closes.
	/// </summary>
	public void Click_EnchantBtn()
	{
		if (this._scMainIcon.Info == null)
		{
			return;
		}
		if (this._scSubIcon.Info == null)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.WORD_ITEM_TARGET_SELECT), null);
			return;
		}
		UILobby_Character_Build_MsgBox component = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_BUILD_MSGBOX, base.gameObject).GetComponent<UILobby_Character_Build_MsgBox>();
		if (component != null)
		{
			component.SetItem(this._scMainIcon, this._scSubIcon, this._nEnchantGold);
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_BUILD, false);
	}
}
