/*
 * IMGUI demo page for in-app purchases. While the page is open it listens for purchase and restore
 * results and logs them. It also has buttons to buy "extra_chance", restore purchases, and log the
 * item's localized price.
 */
using UnityEngine;
using Fentaza.Framework;

public class IAPDemoView : BaseDemoView
{
	const string itemId = "extra_chance";

	public IAPDemoView()
	{
		type = DemoViewType.IAP;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		// Each += here is undone by a matching -= in OnExit. Without that, entering the page again
		// would log every result twice.
		FentazaSDK.InAppPurchase.onPurchaseComplete += OnPurchaseComplete;
		FentazaSDK.InAppPurchase.onPurchaseFailed += OnPurchaseFailed;
		FentazaSDK.InAppPurchase.onRestoreComplete += OnRestoreComplete;
	}

	public override void OnExit()
	{
		FentazaSDK.InAppPurchase.onPurchaseComplete -= OnPurchaseComplete;
		FentazaSDK.InAppPurchase.onPurchaseFailed -= OnPurchaseFailed;
		FentazaSDK.InAppPurchase.onRestoreComplete -= OnRestoreComplete;
	}

	void OnPurchaseComplete(string item)
	{
		Debug.Log("Purchase Complete : " + item);
	}

	void OnPurchaseFailed(string item)
	{
		Debug.Log("Purchase Failed : " + item);
	}

	void OnRestoreComplete(bool isSuccess)
	{
		Debug.Log("Restore Complete : " + isSuccess);
	}

	public override void Render()
	{
		if (GUILayout.Button("Purchase " + itemId, TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.InAppPurchase.Purchase(itemId);
		}
		if (GUILayout.Button("Restore", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.InAppPurchase.Restore();
		}
		if (GUILayout.Button("Get Localized Price " + itemId, TTUIUtility.buttonLayoutOption))
		{
			// The price is returned by the call itself, not through a callback, so it is logged in
			// the same frame as the click.
			Debug.Log("Price : " + FentazaSDK.InAppPurchase.GetLocalizedPrice(itemId));
		}
		RenderBack();
	}
}
