/*
 * Declares an in-app purchase service: Init, Purchase and Restore, a localized price lookup by
 * item id, and events for init, purchase success or failure, restore and fake purchase.
 */
namespace Fentaza.Framework
{
	public interface IIAPService
	{
		event FentazaSDKDelegate.IAPPurchaseCompleteHandler onPurchaseComplete;
		event FentazaSDKDelegate.IAPPurchaseFailedHandler onPurchaseFailed;
		event FentazaSDKDelegate.IAPinitCompleteHandler onInitComplete;
		event FentazaSDKDelegate.IAPRestoreCompleteHandler onRestoreComplete;
		event FentazaSDKDelegate.IAPFakePurchaseHandler onFakePurchase;
		void Init();
		void Purchase(string itemID);
		void Restore();
		string GetLocalizedPrice(string itemID);
	}
}
