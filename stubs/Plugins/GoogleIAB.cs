// Stand-in for the Prime31 Google billing plugin: the store answers every purchase as not paid and holds nothing, unless a test's own call sets Paid.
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
	// Purchase states in the store's purchase data.
	const int PURCHASED = 0, CANCELED = 1;

	/// <summary>Whether the store charges the purchases asked for from now on; only a test sets it.</summary>
	public static bool Paid;
	/// <summary>The purchases the store holds: paid and not yet consumed.</summary>
	public static readonly List<GooglePurchase> Owned = new List<GooglePurchase>();
	static int _orders;

	public static void init(string publicKey)
	{
		Raise(GoogleIABManager.billingSupportedEvent);
	}

	public static void enableLogging(bool shouldEnable) { Debug.Log("[GoogleIAB] logging " + shouldEnable); }

	public static void setAutoVerifySignatures(bool shouldVerify) { Debug.Log("[GoogleIAB] auto verify signatures " + shouldVerify); }

	public static void queryInventory(string[] skus)
	{
		Raise(GoogleIABManager.queryInventorySucceededEvent, Owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0), new List<GoogleSkuInfo>());
	}

	// The answer is the store's purchase data: not paid (cancelled, no order) unless Paid is set.
	public static void purchaseProduct(string sku, string developerPayload)
	{
		GooglePurchase purchase = new GooglePurchase { productId = sku, developerPayload = developerPayload, purchaseState = CANCELED };
		if (Paid)
		{
			purchase.purchaseState = PURCHASED;
			purchase.orderId = "GPA.stand-in." + ++_orders;
			purchase.purchaseToken = Guid.NewGuid().ToString("N");
			Owned.Add(purchase);
		}
		Raise(GoogleIABManager.purchaseSucceededEvent, purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = Owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			Raise(GoogleIABManager.consumePurchaseFailedEvent, "not owned: " + sku);
			return;
		}
		Owned.Remove(purchase);
		Raise(GoogleIABManager.consumePurchaseSucceededEvent, purchase);
	}

	// A listener the engine has destroyed had unsubscribed in its OnDisable, so it hears nothing.
	static void Raise(Delegate handlers, params object[] args)
	{
		if (handlers == null)
			return;
		foreach (Delegate d in handlers.GetInvocationList())
			if (!(d.Target is UnityEngine.Object o) || o)
				d.Method.Invoke(d.Target, args);
	}
}
