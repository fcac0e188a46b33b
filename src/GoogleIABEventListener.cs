/*
 * Connects the billing plugin's events to the game: calling Initialize subscribes the handlers to
 * the manager's static events, and OnDisable removes them. Every event is logged. Each successful
 * purchase, and each owned purchase returned by an inventory query, is copied into a market
 * purchase record and sent to the server for verification. The inventory path passes true as the
 * third Send argument and the purchase path passes false. A successful consume is forwarded to the
 * billing manager. The object survives scene loads and is parented under the game manager's
 * persistent root when that root exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABEventListener : MonoSingleton<GoogleIABEventListener>
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// The parenting is skipped when the persistent root is null; the object still survives
		// scene loads through DontDestroyOnLoad.
		if (MonoSingleton<GameManager>.Instance.DontDestroyBase != null)
		{
			gameObject.transform.parent = MonoSingleton<GameManager>.Instance.DontDestroyBase.transform;
		}
	}

	/// <summary>
	/// Nothing subscribes in Awake or OnEnable, so no billing event reaches this object until this
	/// is called. Calling it twice registers each handler twice.
	/// </summary>
	public void Initialize()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Removes every handler added in Initialize, so after the object is re-enabled, Initialize
	/// must be called again.
	/// </summary>
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Billing
	/// </summary>
	private void billingSupportedEvent()
	{
		LogManager.Log("[Prime31 - Event] 구매 가능 버전.");
	}

	private void billingNotSupportedEvent(string error)
	{
		LogManager.Log("[Prime31 - Event] 구매 불가능 버전.");
	}

	// 인벤토리에 리스트 업
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		LogManager.Log("[Prime31 - Event] 인벤토리 아이템 요청 성공 : {0}, Total skus : {1}", purchases.Count, skus.Count);
		// An empty purchases list sends nothing. Each query sends every returned purchase again,
		// even ones sent by an earlier query.
		foreach (var item in purchases)
        {
			purchaseConsume(item);
		}
	}

	private void queryInventoryFailedEvent(string error)
	{
		LogManager.Log("[Prime31 - Event] 인벤토리 요청 실패 - {0}", error);
	}

	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		LogManager.Log("[Prime31 - Event] 구입 성공 후 인증 대기 purchaseData : {0} , signature : {1}", purchaseData, signature);
	}

	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
        LogManager.Log("[Prime31 - Event] 구입 성공 - {0}", purchase);
        var targetMarket = new MysticTower.SPURCHASE_MARKET();
		targetMarket.PackageName = purchase.packageName;
		targetMarket.OrderID = purchase.orderId;
		targetMarket.ProductID = purchase.productId;
		targetMarket.DeveloperPayload = purchase.developerPayload;
		// The plugin's purchase state is cast to a byte to fit the record's field.
		targetMarket.PurchaseState = (byte)purchase.purchaseState;
		targetMarket.PurchaseToken = purchase.purchaseToken;
		targetMarket.Signature = purchase.signature;
		NetBase_Request.Send(R_ID.RequestVerifyMarketInApp, targetMarket, false);
	}

    private void purchaseConsume(GooglePurchase purchase)
    {
        LogManager.Log("[Prime31 - Event] 구입 성공 - {0}", purchase);
        var targetMarket = new MysticTower.SPURCHASE_MARKET();
        targetMarket.PackageName = purchase.packageName;
        targetMarket.OrderID = purchase.orderId;
        targetMarket.ProductID = purchase.productId;
        targetMarket.DeveloperPayload = purchase.developerPayload;
        targetMarket.PurchaseState = (byte)purchase.purchaseState;
        targetMarket.PurchaseToken = purchase.purchaseToken;
        targetMarket.Signature = purchase.signature;
        NetBase_Request.Send(R_ID.RequestVerifyMarketInApp, targetMarket, true);
		LogManager.Log("purchaseConsume: {0}", purchase.productId);
    }

    private void purchaseFailedEvent(string error, int response)
    {
        LogManager.Log("[Prime31 - Event] 구입 실패 - Result : {0}, response : {1}", error, response);
    }

    private void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        LogManager.Log("[Prime31 - Event] 소모 성공 - {0}", purchase);
        // Only a successful consume reaches the billing manager; the failure handler below just
        // logs.
        MonoSingleton<BillingManager>.Instance.Recv_ConsumeSucceeded(purchase);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        LogManager.Log("[Prime31 - Event] 소모 실패 - {0}", error);
    }
}
