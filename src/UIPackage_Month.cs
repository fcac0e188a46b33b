/*
 * Shows the monthly package offer: the sale period, remaining purchases, special texts and image,
 * and up to four package slots filled from tb_package_monthly. A slot click starts a billing
 * purchase and remembers the package in _cSelectPackage. BuyPackage_Callback then reads that
 * package to show a message, refresh the remaining count, log analytics and close the panel once
 * the buy limit is reached.
 */
using UnityEngine;

/// <summary>
/// Serializable so its widget references are set as an array in the inspector.
/// </summary>
[System.Serializable]
public class UIPackage_Month_Item
{
    public GameObject goItem = null;
    public UILabel lbTitle = null;
    public UILabel lbQty = null;
    public UILabel lbPrice = null;
    public UISprite spBonusImage = null;
    public UILabel lbBonusName = null;
}

public class UIPackage_Month : MonoBehaviour
{
    [SerializeField] private UILabel _lbSalePeriod = null;
    [SerializeField] private UILabel _lbRemainCount = null;
    [SerializeField] private UILabel _lbSpecialText1 = null;
    [SerializeField] private UILabel _lbSpecialText2 = null;
    [SerializeField] private UISprite _spSpecialImage = null;
    /// <summary>
    /// Needs at least four rows, because UI_Init indexes slots 0 to 3.
    /// </summary>
    [SerializeField] private UIPackage_Month_Item[] _cItems = null;

    /// <summary>
    /// Package picked by the last click, read by BuyPackage_Callback.
    /// </summary>
    private Package_Monthly_Info _cSelectPackage = null;

    private void Awake()
    {
        UI_Init();
    }

    private void UI_Init()
    {
        _lbSalePeriod.text = string.Format(TextTranslation.GetText(T_ID.PACKAGE_MONTH_SALE_PERIOD)
                                           , tb_package_monthly.GetHeader.start_month, tb_package_monthly.GetHeader.start_day
                                           , tb_package_monthly.GetHeader.end_month, tb_package_monthly.GetHeader.end_day);
        // Remaining count is the header's max_buy minus the user's purchases, so 3 allowed and 1
        // bought shows 2.
        _lbRemainCount.text = string.Format(TextTranslation.GetText(T_ID.PACKAGE_MONTH_REMAIN_BUY_COUNT)
                                            , tb_package_monthly.GetHeader.max_buy - MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iMonthlyPack);
        _lbSpecialText1.text = TextTranslation.GetText(tb_package_monthly.GetHeader.special_tid_01);
        _lbSpecialText2.text = TextTranslation.GetText(tb_package_monthly.GetHeader.special_tid_02);
        SetSpecialImage(tb_package_monthly.GetHeader.special_image_type);
        // Slot i shows package id i + 1. A slot is hidden first and turned back on only if that
        // package exists.
        for(int i = 0; i < 4; ++i)
        {
            _cItems[i].goItem.SetActive(false);
            Package_Monthly_Info info = tb_package_monthly.GetPackageMonthlyInfo((i + 1));
            if(info != null)
            {
                _cItems[i].lbTitle.text = TextTranslation.GetText(info.name_tid);
                _cItems[i].lbQty.text = Utility.InsertComma(info.main_amount);
                _cItems[i].lbPrice.text = Utility.InsertComma_ShowPoint(info.money_amount);
               
                // The sprite name and its fixed size both come from bonus_image_type. An unlisted
                // type gets a 0 by 0 size.
                Vector2 vSize = GetImageSize(info.bonus_image_type);
                _cItems[i].spBonusImage.spriteName = GetImageName(info.bonus_image_type);
                _cItems[i].spBonusImage.width = (int)vSize.x;
                _cItems[i].spBonusImage.height = (int)vSize.y;
                _cItems[i].lbBonusName.text = string.Format(TextTranslation.GetText(info.bonus_tid)
                                                            , Utility.InsertComma(info.bonus_amount));
                _cItems[i].goItem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets a fixed sprite and size for five special image types. Any other type leaves the special
    /// image as it was.
    /// </summary>
    private void SetSpecialImage(byte bonusType)
    {
        if(bonusType == (byte)PackageImageType.Dia_3)
        {
            _spSpecialImage.spriteName = "img_shop_topaz_03";
            _spSpecialImage.width = 93;
            _spSpecialImage.height = 80;
        }
        else if(bonusType == (byte)PackageImageType.Money_3)
        {
            _spSpecialImage.spriteName = "img_shop_gold_03";
            _spSpecialImage.width = 88;
            _spSpecialImage.height = 80;
        }
        else if(bonusType == (byte)PackageImageType.Potion_2)
        {
            _spSpecialImage.spriteName = "img_shop_potion_02";
            _spSpecialImage.width = 88;
            _spSpecialImage.height = 80;
        }
        else if(bonusType == (byte)PackageImageType.Merce_2)
        {
            _spSpecialImage.spriteName = "img_shop_soldier_03";
            _spSpecialImage.width = 60;
            _spSpecialImage.height = 80;
        }        
        else if(bonusType == (byte)PackageImageType.Item_2)
        {
            _spSpecialImage.spriteName = "img_shop_box_02";
            _spSpecialImage.width = 103;
            _spSpecialImage.height = 80;
        }
    }
    
    /// <summary>
    /// Groups image types that share a display size. The default case returns Vector2.zero.
    /// </summary>
    private Vector2 GetImageSize(byte imageType)
    {
        Vector2 v2Result = Vector2.zero;

        switch (imageType)
        {
        case (byte)PackageImageType.Dia_0:
        case (byte)PackageImageType.Dia_1:
        case (byte)PackageImageType.Dia_2:
        case (byte)PackageImageType.Item_2:
            v2Result = new Vector2(55, 42);
            break;
        case (byte)PackageImageType.Dia_3:
            v2Result = new Vector2(49, 42);
            break;
        case (byte)PackageImageType.Dia_4:
            v2Result = new Vector2(49, 47);
            break;
        case (byte)PackageImageType.Dia_5:
            v2Result = new Vector2(49, 53);
            break;

        case (byte)PackageImageType.Money_0:
        case (byte)PackageImageType.Money_1:
            v2Result = new Vector2(55, 37);
            break;
        case (byte)PackageImageType.Money_2:
        case (byte)PackageImageType.Money_3:
        case (byte)PackageImageType.Potion_2:
            v2Result = new Vector2(55, 50);
            break;
        case (byte)PackageImageType.Money_4:
        case (byte)PackageImageType.Money_5:
        case (byte)PackageImageType.Potion_4:
            v2Result = new Vector2(55, 58);
            break;

        case (byte)PackageImageType.Potion_0:
            v2Result = new Vector2(38, 49);
            break;
        case (byte)PackageImageType.Potion_1:
        case (byte)PackageImageType.Item_0:
        case (byte)PackageImageType.Item_1:
            v2Result = new Vector2(55, 46);
            break;
        case (byte)PackageImageType.Potion_3:
            v2Result = new Vector2(55, 55);
            break;

        case (byte)PackageImageType.Merce_0:
        case (byte)PackageImageType.Merce_2:
            v2Result = new Vector2(40, 53);
            break;
        case (byte)PackageImageType.Merce_1:
        case (byte)PackageImageType.Merce_3:
            v2Result = new Vector2(49, 53);
            break;
        default:
            break;
        }

        return v2Result;
    }

    /// <summary>
    /// Builds the sprite name from the type value. (type - 1) / 10 picks the family and (type - 1)
    /// % 10 picks the variant. A value of 13 gives family 1 and variant 2, so "img_shop_gold_02". A
    /// value of 1 gives plain "img_shop_topaz". Families above 4 leave the base name empty.
    /// </summary>
    private string GetImageName(byte imageType)
    {
        string strResult = string.Empty;
        int imageColumn = (imageType - 1) / 10;
        int imageRow = (imageType - 1) % 10;

        //이미지 종류
        if(imageColumn == 0)
        {
            strResult = "img_shop_topaz";
        }
        else if(imageColumn == 1)
        {
            strResult = "img_shop_gold";
        }
        else if(imageColumn == 2)
        {
            strResult = "img_shop_potion";
        }
        else if(imageColumn == 3)
        {
            strResult = "img_shop_soldier";
        }
        else if(imageColumn == 4)
        {
            strResult = "img_shop_box";
        }

        // The soldier family is shifted up one variant, so a value of 31 gives
        // "img_shop_soldier_01" instead of no suffix.
        if(imageColumn == 3)
            imageRow += 1;

        //이미지 넘버
        if(imageRow > 0) strResult = strResult + "_" + imageRow.ToString("00");

        return strResult;
    }

    #region 버튼 입력 함수
    public void BtnClick_BuyPackage(GameObject go)
    {
        // The slot's GameObject name must be its package id.
        int iSelectID = int.Parse(go.name);
        _cSelectPackage = tb_package_monthly.GetPackageMonthlyInfo(iSelectID);
        MonoSingleton<BillingManager>.Instance.Purchase(_cSelectPackage.productID, BuyPackage_Callback);
    }
    #endregion
    
    public void BuyPackage_Callback(string orderID)
    {
        MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty,
            string.Format(TextTranslation.GetText(T_ID.PACKAGE_MONTH_RECV_BUY), 
            TextTranslation.GetText(_cSelectPackage.name_tid)));
        
        // Asks the lobby to check packages again only if the lobby panel is active.
        if(MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.LOBBY))
		{
			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY, null).SendMessage("PackageCheck", SendMessageOptions.DontRequireReceiver);
		}
        
        // Rebuilds the remaining count from the current iMonthlyPack value.
        _lbRemainCount.text = string.Format(TextTranslation.GetText(T_ID.PACKAGE_MONTH_REMAIN_BUY_COUNT)
            , tb_package_monthly.GetHeader.max_buy - MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iMonthlyPack);
        
        MonoSingleton<GameManager>.Instance.GA_LogItem(
            orderID, _cSelectPackage.productID, _cSelectPackage.productID, "PACKAGE", _cSelectPackage.money_amount, 1, "USD");
                
        MonoSingleton<GameManager>.Instance.GA_LogTransaction(orderID, _cSelectPackage.productID, 
                                                      _cSelectPackage.money_amount, 0, 0, "USD");
        
        MonoSingleton<GameManager>.Instance.Adbrix_buy(_cSelectPackage.productID);
        
        // Totals the currency granted for analytics. main_amount always counts as cash. The bonus
        // counts as cash for image family 0, as gold for family 1, and is ignored otherwise. For
        // example, main 300 with a family-1 bonus of 5000 logs cash 300 and gold 5000.
        int iCash = 0;
        int iGold = 0;
        
        iCash += _cSelectPackage.main_amount;
        
        byte imgColumn = (byte)((_cSelectPackage.bonus_image_type - 1) / 10);
        
        if(imgColumn == 0)      iCash += _cSelectPackage.bonus_amount;
        else if(imgColumn == 1) iGold += _cSelectPackage.bonus_amount;
        
        if(iCash > 0)
            MonoSingleton<GameManager>.Instance.GA_LogEvent(
                "CASH", "PACKAGE(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID
                                                    , MonoSingleton<UserInfo>.Instance.iUserIndex), iCash);
        if(iGold > 0)
            MonoSingleton<GameManager>.Instance.GA_LogEvent(
                "GOLD", "PACKAGE(+)", string.Format("{0}({1})", MonoSingleton<UserInfo>.Instance.UserID
                                                    , MonoSingleton<UserInfo>.Instance.iUserIndex), iGold);

        // Closes the panel only when the purchase count exactly equals max_buy.
        if (tb_package_monthly.GetHeader.max_buy == MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iMonthlyPack)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.PACKAGE, true);
        }
    }
}
