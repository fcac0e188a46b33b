using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BillingManager 결재시스템에 대한 처리
/// </summary>
public class BillingManager : MonoSingleton <BillingManager>
{
    private bool _isInit = false;
    private string _szProductID;
    private Action<string> _callBack;
    private int _TotalPotion;
    private int _TotalGold;
    private int _TotalCash;
    private MysticTower.SBUYPACKAGE _BuyPackage;
    private string key = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

    void Awake()
    {
        DontDestroyOnLoad( gameObject );

		// Parenting under the shared base keeps this object alive with the other persistent
		// managers.
		if (MonoSingleton <GameManager>.Instance.DontDestroyBase != null) {
			transform.parent = MonoSingleton <GameManager>.Instance.DontDestroyBase.transform;
		}
    }
	
    /// <summary>
    /// GetProductList 결제품목에 대한 리스트 뽑기
    /// </summary>
    /// <returns>결제 품목 string[]로 리턴</returns>
    public string[] GetProductList()
    {
        List<string> List =  new List<string>();

        foreach ( ShopInfo Table in tb_shop.GetShopTable.Values )
        {
            // Only type 2 rows are sold through the market.
            if( Table.byProduct_type == 2 ) // 게임 내 결제
            {
                List.Add( Table.szProductId );
            }
        }

        // The starter package is always listed, whatever the shop table holds.
        List.Add( tb_package_starter.GetInfo.productID );

        foreach ( Package_Monthly_Info Table in tb_package_monthly.GetDictionary.Values )
        {
            List.Add( Table.productID );
        }

        return List.ToArray( );
    }

    /// <summary>
    /// Initialize 빌링매니저가 마켓의 상품에 대한 리스트 받는 처리
    /// </summary>
    public void Initialize() 
    {
        // Guards against a second init and inventory query; the flag is set before the calls, so a
        // failed init is not retried.
        if ( _isInit == true )
            return;
        
        _isInit = true;

        MonoSingleton <GoogleIABEventListener>.Instance.Initialize();

        GoogleIAB.init(key);
        GoogleIAB.enableLogging(true);
        GoogleIAB.setAutoVerifySignatures(true);
        // Queries only the IDs from GetProductList, so a product missing from those tables cannot
        // be bought.
        GoogleIAB.queryInventory( GetProductList() );
    }

    /// <summary>
    /// Purchase 구매에 대한 패킷을 보낸다.
    /// </summary>
    /// <param name="productID">상품 아이디</param>
    /// <param name="cb">콜백</param>
    public void Purchase( string productID, Action<string> cb )
    {
        _szProductID = productID;
        _callBack = cb;

        // The store purchase starts only after the server issues a payload, which then reaches
        // Recv_Payload.
        NetBase_Request.Send( R_ID.RequestPublishPayload );
    }

    /// <summary>
    /// Recv_Payload 서버에서 Payload를 받는 처리
    /// </summary>
    /// <param name="Payload">페이로드</param>
    public void Recv_Payload( string Payload )
    {
        // Uses the product ID stored by the latest Purchase call; a second Purchase before the
        // payload arrives replaces it.
        PurchaseProduct( _szProductID, Payload );
    }

    /// <summary>
    /// PurchaseProduct 구매요청 처리
    /// </summary>
    /// <param name="sku"></param>
    /// <param name="Payload"></param>
    public void PurchaseProduct( string sku, string Payload )
    {
        LogManager.Log( "[구입 요청] " + sku + ", " + Payload );
        GoogleIAB.purchaseProduct(sku, Payload );
    }

    /// <summary>
    /// Recv_VerifyMarketInApp 서버에서 구매한 상품에 대한 정보를 보내줌
    /// </summary>
    /// <param name="ProductID">상품 id</param>
    /// <param name="TotalPotion">포션 갯수</param>
    /// <param name="TotalGold">보유골드</param>
    /// <param name="TotalCash">보유캐쉬</param>
    /// <param name="BuyPackage">패키지 구매 정보를 가진 구조체</param>
    public void Recv_VerifyMarketInApp( string ProductID, int TotalPotion, int TotalGold, int TotalCash, MysticTower.SBUYPACKAGE BuyPackage )
    {
        // The server totals are cached here because the wallet is only updated once Google Play
        // confirms the consume, in Recv_ConsumeSucceeded.
        _TotalPotion = TotalPotion;
        _TotalGold = TotalGold;
        _TotalCash = TotalCash;
        _BuyPackage = BuyPackage;

        MonoSingleton <UIManager>.Instance.OpenPanel( G_ID.LOADING_WAIT );
        ConsumeProduct( ProductID );
    }

    /// <summary>
    /// ConsumeProduct 구매 완료했다는 처리
    /// </summary>
    /// <param name="sku">상품 아이디</param>
    public void ConsumeProduct( string sku )
    {
        LogManager.Log( "[소모 요청] " + sku );
        GoogleIAB.consumeProduct( sku );
    }
    
    /// <summary>
    /// Recv_ConsumeSucceeded 성공적으로 구매완료했을시 완료했을때 구조체값 받기
    /// </summary>
    /// <param name="purchase">구매한 구조체</param>
    public void Recv_ConsumeSucceeded ( GooglePurchase purchase )
    {
        // Closes the wait panel opened in Recv_VerifyMarketInApp before the cached totals
        // overwrite the player's wallet.
        MonoSingleton <UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT, false );
        MonoSingleton <UserInfo>.Instance.CashInfo.iGold = _TotalGold;
        MonoSingleton <UserInfo>.Instance.CashInfo.iCash = _TotalCash;
        // The potion total is narrowed to short, so values above 32767 wrap.
        MonoSingleton <UserInfo>.Instance.CashInfo.sPotion.iGamePotion = ( short )_TotalPotion;
        MonoSingleton <UserInfo>.Instance.BuyPackageInfo = _BuyPackage;

        // 우편에 아이템 있다는 처리
        NetBase_Request.Send( R_ID.RequestPostBoxList );

        // The callback is only set by Purchase, so a consume arriving without a prior Purchase
        // call in this session would find it null.
        _callBack( purchase.orderId );
    }

    /// <summary>
    /// Applies server totals at once with no consume step or callback.
    /// </summary>
    public void Recv_VerifySotretInApp ( string ProductID, int TotalPotion, int TotalGold, int TotalCash, MysticTower.SBUYPACKAGE BuyPackage )
    {
        MonoSingleton <UserInfo>.Instance.CashInfo.iGold = TotalGold;
        MonoSingleton <UserInfo>.Instance.CashInfo.iCash = TotalCash;
        MonoSingleton <UserInfo>.Instance.CashInfo.sPotion.iGamePotion = ( short )TotalPotion;
        MonoSingleton <UserInfo>.Instance.BuyPackageInfo = BuyPackage;

        NetBase_Request.Send( R_ID.RequestPostBoxList );
    }
}
