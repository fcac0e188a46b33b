/*
 * Fills one shop entry's button from a ShopInfo. SetIcon is the only entry point. It sets the name
 * and its type color, loads the product texture, shows grade ranges for mercenary and item
 * products, places the price and currency icon, and turns on the bonus badge. Each step writes
 * only its own widgets.
 */
using UnityEngine;

public class UICashShop_Icon : MonoBehaviour 
{
    /// <summary>
    /// Widgets for the parts every product shows.
    /// </summary>
    [SerializeField] private UILabel _uiLabelName = null;
    [SerializeField] private UILabel _uiLabelPrice = null;
    [SerializeField] private UISprite _uiSpritePriceIcon = null;
    
    [SerializeField] private UITexture _uiTextureIcon = null;
    [SerializeField] private GameObject _goBonus = null;
    [SerializeField] private UILabel _uiLabelBonus = null;

    // For Merc
    [SerializeField] private GameObject _goMerc = null;
    [SerializeField] private UILabel _uiLabelMin = null;
    [SerializeField] private UILabel _uiLabelMax = null;    

    // For Item
    [SerializeField] private GameObject _goItem = null;
    [SerializeField] private UILabel _uiLabelMin_Item = null;
    [SerializeField] private UILabel _uiLabelMax_Item = null;

    public void SetIcon(ShopInfo info)
    {   
        SetLabelName(info);
        SetItemIcon(info);
        SetDetail(info);
        SetPriceIcon(info);
        SetBonus(info);
    }

    void SetLabelName(ShopInfo info)
    {
        _uiLabelName.text = TextTranslation.GetText(info.nProduct_name_id);

        ProductType type = (ProductType)info.byProduct_type;

        // The name color depends only on the product type. Any type not listed gets
        // DefaultOrangeColor.
        if (type == ProductType.Gem) _uiLabelName.color = UtilityColor.BlueColor;
        else if (type == ProductType.Gold) _uiLabelName.color = UtilityColor.YellowColor;
        else if (type == ProductType.Potion || type == ProductType.Heart)
            _uiLabelName.color = UtilityColor.OrangeColor;
        else _uiLabelName.color = UtilityColor.DefaultOrangeColor;
    }

    void SetItemIcon(ShopInfo info)
    {
        MonoSingleton<ResourceManager>.Instance.Load_Texture("texture/", info.szProduct_img_id, _uiTextureIcon, true);
        // For Dia, Gold and Potion products, the texture is pinned at its bottom edge and lowered
        // by 80, 125 or 105 units. The offset is chosen from szMoney_img_id, not from the product
        // image. Other types keep the prefab's pivot and position.
        if (info.byProduct_type == (byte)ProductType.Dia)
        {
            _uiTextureIcon.pivot = UIWidget.Pivot.Bottom;
            if (info.szMoney_img_id == "img_shop_topaz" || info.szMoney_img_id == "img_shop_topaz_01")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 80f; 
            }
            else if (info.szMoney_img_id == "img_shop_topaz_05")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 125f; 
            }
            else
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 105f; 
            }
        }
        else if (info.byProduct_type == (byte)ProductType.Gold)
        {
            _uiTextureIcon.pivot = UIWidget.Pivot.Bottom;
            if (info.szMoney_img_id == "img_shop_gold" || info.szMoney_img_id == "img_shop_gold_01")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 80f; 
            }
            else if (info.szMoney_img_id == "img_shop_gold_05")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 125f; 
            }
            else
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 105f; 
            }
        }
        else if(info.byProduct_type == (byte)ProductType.Potion)
        {
            _uiTextureIcon.pivot = UIWidget.Pivot.Bottom;
            if (info.szMoney_img_id == "img_shop_potion" || info.szMoney_img_id == "img_shop_potion_01")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 80f; 
            }
            else if (info.szMoney_img_id == "img_shop_potion_04")
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 125f; 
            }
            else
            {
                _uiTextureIcon.transform.localPosition = Vector3.down * 105f; 
            }
        }
    }

    void SetDetail(ShopInfo info)
    {
        // Writes byGrade_Min and byGrade_Max into the mercenary or item group and turns that group
        // on. Other types show neither group.
        if (info.byProduct_type == (byte)ProductType.Merc)
        {
            _uiLabelMin.text = info.byGrade_Min.ToString();
            _uiLabelMax.text = info.byGrade_Max.ToString();
            _goMerc.SetActive(true);
        }
        else if(info.byProduct_type == (byte)ProductType.Item)
        {
            _uiLabelMin_Item.text = info.byGrade_Min.ToString();
            _uiLabelMax_Item.text = info.byGrade_Max.ToString();
            _goItem.SetActive(true);
        }
    }

    void SetPriceIcon(ShopInfo info)
    {
        _uiLabelPrice.text = Utility.InsertComma_ShowPoint(info.nMoney_amount);
        // The currency icon uses szMoney_img_id as its sprite name and is resized to pixel size.
        _uiSpritePriceIcon.spriteName = info.szMoney_img_id;
        _uiSpritePriceIcon.MakePixelPerfect();
        Vector2 v2 =_uiLabelPrice.localSize;
        // Moves the icon left of the label's center by half the label width plus 30. A label 100
        // wide puts the icon at x = -80.
        _uiSpritePriceIcon.transform.localPosition = Vector3.left * ((v2.x / 2) + 30);

    }

    void SetBonus(ShopInfo info)
    {
        // The badge is only ever turned on, never off, so an icon with no bonus keeps the prefab's
        // state.
        if (info.nBonus_amount > 0)
        {
            _goBonus.SetActive(true);
            _uiLabelBonus.text = Utility.InsertComma(info.nBonus_amount);
        }
    }

}
