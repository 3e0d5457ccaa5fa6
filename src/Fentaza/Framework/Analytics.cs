/*
 * Sends each analytics call to two injected services, Amazon first and Unity second, reached
 * through the SDK's shared _instance. Every method wraps both calls in one try block and logs any
 * exception instead of rethrowing, so callers never see a failure. Because both calls share the
 * try, an exception from the Amazon service means the Unity call for that event is skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Fentaza.Framework {
    public partial class FentazaSDK {
        public static class Analytics {
            /// <summary>
            /// receipt and signature default to null and are passed unchanged to both services.
            /// </summary>
            public static void SendIAPTransactionEvent (string productID, decimal price, string currency, string receipt = null, string signature = null) {
                try {
                    _instance.amazonAnalytics.SendIAPTransactionEvent (productID, price, currency, receipt, signature);
                    _instance.unityAnalytics.SendIAPTransactionEvent (productID, price, currency, receipt, signature);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            /// <summary>
            /// The same dictionary instance goes to both services, so any change one service makes
            /// to it is visible to the next.
            /// </summary>
            public static void SendCustomEvent (string customEventName, Dictionary<string, object> eventData) {
                try {
                    _instance.amazonAnalytics.SendCustomEvent (customEventName, eventData);
                    _instance.unityAnalytics.SendCustomEvent (customEventName, eventData);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            public static void StartSessionEvent (string sessionEventName) {
                try {
                    _instance.amazonAnalytics.StartSessionEvent (sessionEventName);
                    _instance.unityAnalytics.StartSessionEvent (sessionEventName);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            public static void EndSessionEvent (string sessionEventName) {
                try {
                    _instance.amazonAnalytics.EndSessionEvent (sessionEventName);
                    _instance.unityAnalytics.EndSessionEvent (sessionEventName);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            /// <summary>
            /// Clears session events in both services, in the order Amazon then Unity.
            /// </summary>
            public static void ClearAllSessionEvent () {
                try {
                    _instance.amazonAnalytics.ClearAllSessionEvent ();
                    _instance.unityAnalytics.ClearAllSessionEvent ();
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            public static void SendUserGender (GenderEnum gender) {
                try {
                    _instance.amazonAnalytics.SendUserGender (gender);
                    _instance.unityAnalytics.SendUserGender (gender);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }

            /// <summary>
            /// The year is forwarded as given; no range check happens here.
            /// </summary>
            public static void SendUserBirthYear (int birthYear) {
                try {
                    _instance.amazonAnalytics.SendUserBirthYear (birthYear);
                    _instance.unityAnalytics.SendUserBirthYear (birthYear);
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
                catch (Exception e) {
                    Debug.LogException (e);
                }
            }
        }
    }

}
