// Stand-in for the Unibill in-app purchase plugin (global Unibiller, PurchasableItem, PurchaseEvent,
// UnibillState): a plain stand-in that answers unpaid. Every purchase fails (onPurchaseFailed on a later frame)
// unless a test sets Unibiller.TestAnswerPaid. The products are those in Unibiller.Inventory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public PurchasableItem(string id, string localizedPriceString, decimal priceInLocalCurrency, string isoCurrencySymbol)
	{
		Id = id;
		this.localizedPriceString = localizedPriceString;
		this.priceInLocalCurrency = priceInLocalCurrency;
		this.isoCurrencySymbol = isoCurrencySymbol;
	}

	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }
	public decimal priceInLocalCurrency { get; private set; }
	public string isoCurrencySymbol { get; private set; }
}

public class PurchaseEvent
{
	public PurchaseEvent(PurchasableItem item, string receipt)
	{
		PurchasedItem = item;
		Receipt = receipt;
	}

	public PurchasableItem PurchasedItem { get; private set; }
	public string Receipt { get; private set; }
}

public static class Unibiller
{
	/// <summary>Test switch: false (the default) = every purchase fails; only a test's own code may set it true.</summary>
	public static bool TestAnswerPaid;
	/// <summary>The products the store offers (empty unless a test or a run adds some).</summary>
	public static readonly List<PurchasableItem> Inventory = new List<PurchasableItem>();

	static int nextOrder;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<bool> onTransactionsRestored;

	public static IEnumerable<PurchasableItem> AllPurchasableItems { get { return Inventory.ToArray(); } }

	public static void Initialise()
	{
		Debug.Log("[Unibill stand-in] Initialise");
		UnityHost.Post(() =>
		{
			if (onBillerReady != null)
				onBillerReady(UnibillState.SUCCESS);
		});
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		bool paid = TestAnswerPaid;
		Debug.Log("[Unibill stand-in] purchase " + item.Id + (paid ? ": paid (test switch)" : ": not paid, fails"));
		UnityHost.Post(() =>
		{
			if (paid)
			{
				string receipt = "{\"orders\":{\"orderId\":\"test-order-" + (++nextOrder) + "\"}}";
				if (onPurchaseCompleteEvent != null)
					onPurchaseCompleteEvent(new PurchaseEvent(item, receipt));
			}
			else if (onPurchaseFailed != null)
			{
				onPurchaseFailed(item);
			}
		});
	}

	/// <summary>Nothing was ever bought, so nothing is restored; the restore itself succeeds.</summary>
	public static void restoreTransactions()
	{
		Debug.Log("[Unibill stand-in] restoreTransactions");
		UnityHost.Post(() =>
		{
			if (onTransactionsRestored != null)
				onTransactionsRestored(true);
		});
	}
}
