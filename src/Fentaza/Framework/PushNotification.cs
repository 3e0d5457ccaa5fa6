/*
 * Exposes push-notification registering and unregistering as static calls that dispatch the
 * matching injected signals on the SDK instance.
 */
using UnityEngine;

namespace Fentaza.Framework {
    public partial class FentazaSDK {
        public static class PushNotification {
            public static void RegisterPushNotification () {
                _instance.registerPushNotificationSignal.Dispatch ();
            }

            public static void UnregisterPushNotification () {
                _instance.unregisterPushNotificationSignal.Dispatch ();
            }
        }

    }

}
