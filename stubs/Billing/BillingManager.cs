// Stand-in for ObveZa.Android.Billing (Google Play in-app billing): purchases answer unpaid unless a test pays one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObveZa.Android.Billing
{
	public class GooglePurchase
	{
		public string productId;
		public string orderId;
	}

	/// <summary>The answers come at once (the callbacks run inside the call).</summary>
	public static class BillingManager
	{
		static readonly List<string> paidProducts = new List<string>();
		static int orders;

		/// <summary>The billing service connects: success.</summary>
		public static void Initialize(string publicKey, Action success, Action failure)
		{
			Debug.Log("Billing: connected");
			success();
		}

		/// <summary>Unpaid (failure) unless a test called SetPaid for this product; that pays this one purchase.</summary>
		public static void PurchaseProduct(string productId, Action<GooglePurchase> success, Action failure)
		{
			if (paidProducts.Remove(productId))
			{
				GooglePurchase purchase = new GooglePurchase { productId = productId, orderId = "GPA.test-" + ++orders };
				Debug.Log("Billing: " + productId + " paid, order " + purchase.orderId);
				success(purchase);
				return;
			}
			Debug.Log("Billing: " + productId + " unpaid");
			failure();
		}

		/// <summary>For tests: the next purchase of productId is paid.</summary>
		public static void SetPaid(string productId)
		{
			paidProducts.Add(productId);
		}
	}
}
