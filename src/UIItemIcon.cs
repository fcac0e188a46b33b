/*
 * Draws one item slot. SetItem looks up the item's table info and name, colours the grade border
 * by rarity, shows the upgrade count and starts loading the icon texture. ClearItem empties the
 * slot. IsTexLoad lets callers wait for the texture. The Select, New and Use setters only switch
 * their marker objects, and taps go to the object passed to SetItem.
 */
using System.Collections;
using MysticTower;
using UnityEngine;

public class UIItemIcon : MonoBehaviour
{
	[SerializeField] UITexture _uiTextureIcon;
	[SerializeField] UISprite _uiSpriteGrade;
	[SerializeField] UILabel _uiLabelUpCount;
	[SerializeField] GameObject _goSelect;
	[SerializeField] GameObject _goNew;
	[SerializeField] GameObject _goUse;

	/// <summary>
	/// Receiver of Click_EquipIcon, or null for an icon that ignores taps.
	/// </summary>
	GameObject _goCall;

	public SITEM Item { get; private set; }
	public ItemInfo Info { get; private set; }
	public string ItemName { get; private set; }
	public bool IsTexLoad { get; private set; }

	public bool Select { set { _goSelect.SetActive(value); } }
	public bool New { set { _goNew.SetActive(value); } }
	public bool Use { set { _goUse.SetActive(value); } }

	// Taps are passed to call as Click_EquipIcon(this); a null call makes a display-only icon.
	public void SetItem(SITEM item, GameObject call)
	{
		_goCall = call;
		Item = item;
		Info = ItemTable.GetItemInfo(item.iItemIndex);
		ItemName = tb_text_item.GetItemName(item.iItemIndex);

		_uiSpriteGrade.color = UtilityColor.GetRarityBorderColor(Info.rarity);
		// An upgrade count of 3 shows "+3"; a count of 0 shows nothing.
		_uiLabelUpCount.text = item.iUpCount > 0 ? string.Format("+{0}", item.iUpCount) : string.Empty;

		// Run on the resource manager: the icon may still sit in an inactive panel.
		MonoSingleton<ResourceManager>.Instance.StartCoroutine(LoadIcon());
	}

	IEnumerator LoadIcon()
	{
		// IsTexLoad stays false from the start of the load until the texture request has finished.
		IsTexLoad = false;
		ResourceManager rm = MonoSingleton<ResourceManager>.Instance;
		// The icon name also takes the player's own gender, so gendered items show this
		// character's version.
		yield return rm.StartCoroutine(rm.Load_AssetBundle_Texture(Utility.GetItemIconAddress(Info), Utility.GetItemIconName(Info, MonoSingleton<UserInfo>.Instance.CharInfo.iGender), _uiTextureIcon));
		IsTexLoad = true;
	}

	public void ClearItem()
	{
		// A cleared icon keeps its receiver, so a tap still sends Click_EquipIcon with Item null.
		Item = null;
		Info = null;
		ItemName = string.Empty;
		_uiTextureIcon.mainTexture = null;
		_uiLabelUpCount.text = string.Empty;
		Select = false;
		New = false;
		Use = false;
	}

	public void Click_Icon()
	{
		if (_goCall != null)
			_goCall.SendMessage("Click_EquipIcon", this, SendMessageOptions.DontRequireReceiver);
	}
}
