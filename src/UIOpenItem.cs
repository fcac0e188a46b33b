/*
 * Makes a label clickable to open the item menu for a stored item index. SetIndex also writes the
 * item's name and grade color, unless the item table has no entry, in which case only the index is
 * kept.
 */
using UnityEngine;

public class UIOpenItem : MonoBehaviour
{
    public int index = 0;

    public void SetIndex(int _index)
    {
        index = _index;

        ItemInfo itemInfo = ItemTable.GetItemInfo(index);
        if(itemInfo == null)
        {
            return;
        }

        GetComponent<UILabel>().text = tb_text_item.GetItemName(index);
        GetComponent<UILabel>().color = UtilityColor.GetGradeColor(itemInfo.strengthenId);
    }

    void OnClick()
    {
        UIMenu_Item uiItem = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.MENU_ITEM, null).GetComponent<UIMenu_Item>();
        if(uiItem != null)
        {
            uiItem.SetItemIndex(index);
        }
    }
}
