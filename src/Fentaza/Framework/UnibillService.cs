/*
 * Adapts the Unibill purchasing plugin to the app's IAP service interface. Init subscribes to
 * Unibiller's events and then starts initialisation, and Destroy removes the same handlers.
 * Purchase and Restore are allowed only after the biller reports ready and while no other
 * transaction is running. Each of them sets the in-process flag, and the completion, failure,
 * cancel or restore callback clears it. Completed purchases are sent to analytics before the
 * public purchase event fires.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
namespace Fentaza.Framework{
	public class UnibillService : IIAPService{

		public bool isIAPready{get;private set;}
		public bool isIAPinProcess{get;private set;}

		public event FentazaSDKDelegate.IAPPurchaseCompleteHandler onPurchaseComplete;
		public event FentazaSDKDelegate.IAPPurchaseFailedHandler onPurchaseFailed;
		public event FentazaSDKDelegate.IAPinitCompleteHandler onInitComplete;
		public event FentazaSDKDelegate.IAPRestoreCompleteHandler onRestoreComplete;
		public event FentazaSDKDelegate.IAPFakePurchaseHandler onFakePurchase;

		public UnibillService(){}

		public void Init(){
			Debug.Log("Init Unibill");

			// Handlers are attached before Initialise so the ready callback and later transaction
			// events reach this service.
			Unibiller.onBillerReady += OnBillerReady;
			Unibiller.onPurchaseCompleteEvent += OnUnibillPurchaseComplete;
			Unibiller.onPurchaseFailed += OnUnibillPurchaseFailed;
			Unibiller.onPurchaseCancelled += OnUnibillPurchaseCancelled;
			Unibiller.onTransactionsRestored += OnUnibillTransactionRestored;

			// Readiness is reset here; only OnBillerReady sets it to true.
			isIAPready = false;

			Unibiller.Initialise();
		}

		public void Destroy(){
			Unibiller.onBillerReady -= OnBillerReady;
			Unibiller.onPurchaseCompleteEvent -= OnUnibillPurchaseComplete;
			Unibiller.onPurchaseFailed -= OnUnibillPurchaseFailed;
			Unibiller.onPurchaseCancelled -= OnUnibillPurchaseCancelled;
			Unibiller.onTransactionsRestored -= OnUnibillTransactionRestored;
		}

		public void Purchase(string itemID){

			// Calls made before readiness, or during another transaction, are dropped with a
			// warning and raise no event.
			if(!isIAPready){
				Debug.LogWarning("[UNIBILL] : Biller is not ready");
				return;
			}

			if(isIAPinProcess){
				Debug.LogWarning("[UNIBILL] : Biller in Process, Cannot do Transaction");
				return;
			}

			Debug.Log("Processing Transaction");
			// The flag blocks further Purchase and Restore calls until a Unibill callback clears
			// it.
			isIAPinProcess = true;
			PurchasableItem purchaseableItem = GetPurchasableItem(itemID);
			Unibiller.initiatePurchase(purchaseableItem);

		}

		private PurchasableItem GetPurchasableItem(string itemID){
			List<PurchasableItem> items = Unibiller.AllPurchasableItems.ToList();
			// Single throws InvalidOperationException when no item, or more than one item, has the
			// given id.
			PurchasableItem purchaseableItem = items.Single((PurchasableItem item) => item.Id.Equals(itemID));

			return purchaseableItem;
		}

		/// <summary>
		/// Uses the same readiness and in-process guards as Purchase, and
		/// OnUnibillTransactionRestored clears the flag.
		/// </summary>
		public void Restore(){
			if(!isIAPready){
				Debug.LogWarning("[UNIBILL] : Biller is not ready");
				return;
			}

			if(isIAPinProcess){
				Debug.LogWarning("[UNIBILL] : Biller in Process, Cannot do Transaction");
				return;
			}

			Debug.Log("Restoring Transaction");
			isIAPinProcess = true;
			Unibiller.restoreTransactions();
		}

		public string GetLocalizedPrice(string itemID){

			// Unlike Purchase, this does not check readiness before looking the item up.
			PurchasableItem purchaseableItem = GetPurchasableItem(itemID);

			return purchaseableItem.localizedPriceString;

		}

		private string GetItemID(PurchasableItem item){
			
			return item.Id;
		}

		#region BILLER
		private void OnBillerReady(UnibillState state){			
			Debug.Log("Unibill Init Completed");
			// SUCCESS_WITH_ERRORS still counts as ready. Other states leave isIAPready unchanged,
			// which is false after Init. The init event fires in every case with the resulting
			// value.
			switch(state){
			case UnibillState.SUCCESS:
			case UnibillState.SUCCESS_WITH_ERRORS:
				isIAPready = true;
				break;
			case UnibillState.CRITICAL_ERROR:
				isIAPready = false;
				break;
			}

			if(onInitComplete != null){
				onInitComplete(isIAPready);
			}
		}

		private void OnUnibillTransactionRestored(bool isSuccess){
			isIAPinProcess = false;
			if(onRestoreComplete != null){
				onRestoreComplete(isSuccess);
			}
		}

		/// <summary>
		/// A cancelled purchase frees the biller but raises no public event.
		/// </summary>
		private void OnUnibillPurchaseCancelled(PurchasableItem item){
			isIAPinProcess = false;
		}

		private void OnUnibillPurchaseComplete(PurchaseEvent purchaseEvent){
			isIAPinProcess = false;

			// The analytics event receives the item id, local price, currency symbol and receipt
			// before subscribers are notified.
			FentazaSDK.Analytics.SendIAPTransactionEvent(purchaseEvent.PurchasedItem.Id,
				purchaseEvent.PurchasedItem.priceInLocalCurrency,
				purchaseEvent.PurchasedItem.isoCurrencySymbol,
				purchaseEvent.Receipt);

			if(onPurchaseComplete != null){
				onPurchaseComplete(GetItemID(purchaseEvent.PurchasedItem));
			}
		}

		/// <summary>
		/// The failed item's id is passed on so subscribers know which purchase did not go through.
		/// </summary>
		private void OnUnibillPurchaseFailed(PurchasableItem item){
			isIAPinProcess = false;
			if(onPurchaseFailed != null){
				onPurchaseFailed(GetItemID(item));
			}
		}
		#endregion
	}
}
