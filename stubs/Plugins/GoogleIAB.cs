// Stand-in for the Prime31 Google billing plugin: billing works but nothing is paid, so every purchase fails.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string packageName;
	public string orderId;
	public string productId;
	public string developerPayload;
	public int purchaseState;
	public string purchaseToken;
	public string signature;
}

public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	const int RESULT_USER_CANCELED = 1;

	public static void init(string publicKey)
	{
		if (GoogleIABManager.billingSupportedEvent != null)
			GoogleIABManager.billingSupportedEvent();
	}

	public static void enableLogging(bool shouldEnable) { Debug.Log("[GoogleIAB] logging " + shouldEnable); }

	public static void setAutoVerifySignatures(bool shouldVerify) { Debug.Log("[GoogleIAB] auto verify signatures " + shouldVerify); }

	public static void queryInventory(string[] skus)
	{
		if (GoogleIABManager.queryInventorySucceededEvent != null)
			GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (GoogleIABManager.purchaseFailedEvent != null)
			GoogleIABManager.purchaseFailedEvent("stand-in billing: not paid", RESULT_USER_CANCELED);
	}

	// Nothing is ever bought, so there is nothing to consume.
	public static void consumeProduct(string sku)
	{
		if (GoogleIABManager.consumePurchaseFailedEvent != null)
			GoogleIABManager.consumePurchaseFailedEvent("not owned: " + sku);
	}
}
