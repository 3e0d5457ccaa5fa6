/*
 * Relays the injected purchase service's init, purchase, failure, restore and fake-purchase events
 * through static events, and forwards purchase, restore and price requests to that service. The
 * SDK calls AddListener from Init and RemoveListener from OnDestroy, so _instance must already be
 * set. A fake purchase is also reported to analytics before it is relayed.
 */
using System.Collections.Generic;

namespace Fentaza.Framework {
    public partial class FentazaSDK {
        public static class InAppPurchase {

            public static event FentazaSDKDelegate.IAPinitCompleteHandler onInitComplete;
            public static event FentazaSDKDelegate.IAPPurchaseCompleteHandler onPurchaseComplete;
            public static event FentazaSDKDelegate.IAPPurchaseFailedHandler onPurchaseFailed;
            public static event FentazaSDKDelegate.IAPRestoreCompleteHandler onRestoreComplete;
            public static event FentazaSDKDelegate.IAPFakePurchaseHandler onFakePurchase;

            /// <summary>
            /// Adds one subscription per handler on each call, so a second call without
            /// RemoveListener relays every event twice.
            /// </summary>
            public static void AddListener () {
                _instance.iapService.onInitComplete += OnInitComplete;
                _instance.iapService.onPurchaseComplete += OnPurchaseComplete;
                _instance.iapService.onPurchaseFailed += OnPurchaseFailed;
                _instance.iapService.onRestoreComplete += OnRestoreComplete;
                _instance.iapService.onFakePurchase += OnFakePurchase;
            }

            public static void RemoveListener () {
                _instance.iapService.onInitComplete -= OnInitComplete;
                _instance.iapService.onPurchaseComplete -= OnPurchaseComplete;
                _instance.iapService.onPurchaseFailed -= OnPurchaseFailed;
                _instance.iapService.onRestoreComplete -= OnRestoreComplete;
                _instance.iapService.onFakePurchase -= OnFakePurchase;
            }

            static void OnInitComplete (bool isSuccess) {
                if (onInitComplete != null) {
                    onInitComplete (isSuccess);
                }
            }

            static void OnRestoreComplete (bool isSuccess) {
                if(onRestoreComplete != null) {
                    onRestoreComplete(isSuccess);
                }
            }

            static void OnPurchaseFailed (string itemID) {
                if(onPurchaseFailed != null) {
                    onPurchaseFailed(itemID);
                }
            }

            static void OnPurchaseComplete (string itemID) {
                if(onPurchaseComplete != null) {
                    onPurchaseComplete(itemID);
                }
            }

            /// <summary>
            /// Sends a "Fake Purchase" custom event, keyed "IAP item Name", to both analytics
            /// services before raising onFakePurchase. Analytics.SendCustomEvent catches its own
            /// exceptions, so a failing analytics call does not stop the relay.
            /// </summary>
            static void OnFakePurchase (string IAPitemId) {
                string eventName = "Fake Purchase";
                Dictionary<string, object> customEvent = new Dictionary<string, object>();
                customEvent.Add("IAP item Name", IAPitemId);

                Analytics.SendCustomEvent(eventName, customEvent);

                if(onFakePurchase != null) {
                    onFakePurchase(IAPitemId);
                }
            }

            /// <summary>
            /// No login or init check happens here; the request goes straight to the service.
            /// </summary>
            public static void Purchase(string itemID) {
                _instance.iapService.Purchase(itemID);
            }

            public static void Restore() {
                _instance.iapService.Restore();
            }

            /// <summary>
            /// Returns whatever the service gives for the id, and nothing is cached here.
            /// </summary>
            public static string GetLocalizedPrice(string itemID) {
                return _instance.iapService.GetLocalizedPrice(itemID);
            }      
        }
    }

}
