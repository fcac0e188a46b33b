// Stand-in for the Prime31 Google billing plugin: billing works but nothing is paid; only a test's ApproveNextPurchaseForTest() lets a purchase succeed.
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

	public override string ToString() { return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, payload: {2}", productId, orderId, developerPayload); }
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

	static bool _approveNext;
	static int _orders;
	// Bought and not yet consumed.
	static readonly List<GooglePurchase> _owned = new List<GooglePurchase>();

	// Test hook: the next purchaseProduct succeeds. The game never calls it.
	public static void ApproveNextPurchaseForTest() { _approveNext = true; }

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
			GoogleIABManager.queryInventorySucceededEvent(_owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!_approveNext)
		{
			if (GoogleIABManager.purchaseFailedEvent != null)
				GoogleIABManager.purchaseFailedEvent("stand-in billing: not paid", RESULT_USER_CANCELED);
			return;
		}
		_approveNext = false;
		GooglePurchase p = new GooglePurchase { packageName = "standin.package", orderId = "STANDIN." + (++_orders), productId = sku, developerPayload = developerPayload, purchaseToken = Guid.NewGuid().ToString("N"), signature = string.Empty };
		_owned.Add(p);
		if (GoogleIABManager.purchaseSucceededEvent != null)
			GoogleIABManager.purchaseSucceededEvent(p);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase p = _owned.Find(o => o.productId == sku);
		if (p == null)
		{
			if (GoogleIABManager.consumePurchaseFailedEvent != null)
				GoogleIABManager.consumePurchaseFailedEvent("not owned: " + sku);
			return;
		}
		_owned.Remove(p);
		if (GoogleIABManager.consumePurchaseSucceededEvent != null)
			GoogleIABManager.consumePurchaseSucceededEvent(p);
	}
}
