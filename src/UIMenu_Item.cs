/*
 * Shows one item's name, icon, rarity border, strengthen stars and main stat, all looked up from
 * the item tables by index. The exit button closes the panel.
 */
using UnityEngine;
using System.Collections;

public class UIMenu_Item : MonoBehaviour
{
    #region Variables
    [SerializeField] private UILabel _uiLabelName;
    [SerializeField] private UILabel _uiLabelParam1;
    [SerializeField] private UILabel _uiLabelParam2;
    [SerializeField] private UITexture _uiTextureIcon = null;
    [SerializeField] private UISprite _uiSpriteStar = null;
    [SerializeField] private UISprite _uiSpriteGrade = null;

    public int ItemIndex;
    private ItemInfo _info;
    #endregion

    /// <summary>
    /// If the table has no entry, the index is still stored but every label and sprite keeps its
    /// previous content.
    /// </summary>
    public void SetItemIndex(int index)
    {
        ItemIndex = index;
        _info = ItemTable.GetItemInfo(ItemIndex);
        if (_info == null)
        {
            return;
        }

        _uiLabelName.text = tb_text_item.GetItemName(ItemIndex);
        // Started by name. The icon load runs as a coroutine while the remaining fields are
        // filled.
        StartCoroutine("Load_AssetBundle");
        _uiSpriteGrade.color = UtilityColor.GetRarityBorderColor(_info.rarity);
        // The sprite name uses two digits: strengthenId 3 gives img_star_item_03.
        _uiSpriteStar.spriteName = string.Format("img_star_item_{0:00}", _info.strengthenId);
        _uiSpriteStar.MakePixelPerfect();

        // Only weapons and armor set the first stat line; other properties leave it as it was. The
        // second line is always cleared.
        if (_info.property1 == PropertyType.Weapon)
        {
            _uiLabelParam1.text = string.Format("{0}      {1}", TextTranslation.GetText(T_ID.WORD_ATTACK), _info.value1);
        }
        else if (_info.property1 == PropertyType.Armor)
        {
            _uiLabelParam1.text = string.Format("{0}      {1}", TextTranslation.GetText(T_ID.WORD_DEFENCE), _info.value1);
        }
        _uiLabelParam2.text = string.Empty;
    }

	private IEnumerator Load_AssetBundle()
    {
        string path = Utility.GetItemIconAddress(_info);
        string fileName = Utility.GetItemIconName(_info, MonoSingleton<UserInfo>.Instance.CharInfo.iGender);
        // Waits one frame at a time while ResourceManager lists this file name as in progress,
        // then loads the texture into the icon.
        while (MonoSingleton<ResourceManager>.Instance._ResourceCheck_Name.Contains(fileName))
        {
            yield return null;
        }
        MonoSingleton<ResourceManager>.Instance.Load_Texture(path, fileName, _uiTextureIcon, false);
    }

    #region Touch Buton

    /// <summary>
    /// 아이템 화면 끄기
    /// </summary>
    public void BtnTouch_Exit()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.MENU_ITEM, true);
    }

    #endregion
}
