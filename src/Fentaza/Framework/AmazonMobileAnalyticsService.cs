/*
 * Sends game analytics to Amazon Mobile Analytics through the AWS SDK's MobileAnalyticsManager,
 * using Cognito identity-pool credentials in the US East 1 region. Init must run first, because it
 * builds the manager that the purchase, custom-event, pause and resume methods use. It also tags
 * that manager's client context with the game app id and the device id. Timed sessions live in an
 * in-memory list between StartSessionEvent and EndSessionEvent, and ending one records it through
 * SendCustomEvent.
 */
using System;
using UnityEngine;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Amazon.Runtime;
using UnityEngine.Analytics;
using LitJson;
using System.Collections.Generic;
using System.Linq;

namespace Fentaza.Framework
{
    public class AmazonMobileAnalyticsService:IAnalyticsService
    {
        /// <summary>
        /// Stays null until Init runs, which is why PauseGameSession and ResumeGameSession check it
        /// before use.
        /// </summary>
        MobileAnalyticsManager analyticsManager;
        private string IdentityPoolId { get{ return FentazaAmazonSettings.IDENTITY_POOL_ID;}}
        private string appId { get{ return FentazaAmazonSettings.APP_ID;}}
        private CognitoAWSCredentials _credentials;
        /// <summary>
        /// Holds the open timed sessions. Ids are kept unique ignoring case, so the Single call in
        /// EndSessionEvent finds exactly one match.
        /// </summary>
        private List<AnalyticsSessionEvent> sessionList = new List<AnalyticsSessionEvent>();

        RegionEndpoint regionEndPoint =RegionEndpoint.USEast1;

        public AmazonMobileAnalyticsService(){
            
        }

        public void Init()
        {

            // A UnityInitializer is added only when the scene has none, so calling Init a second
            // time doesn't create another one.
            if (UnityEngine.Object.FindObjectOfType<UnityInitializer>() == null)
            {
                var go = new GameObject("Unity Initializer");
                go.AddComponent<UnityInitializer>();
            }

            _credentials = new CognitoAWSCredentials(IdentityPoolId, regionEndPoint);

            analyticsManager = MobileAnalyticsManager.GetOrCreateInstance(_credentials, regionEndPoint, appId);
            analyticsManager.AddClientContextCustomAttribute("app", FentazaPlatformSettings.GAME_APP_ID);
            analyticsManager.AddClientContextCustomAttribute("deviceId", DeviceInfo.GetUniqueID());
        }

        public void SendIAPTransactionEvent(string productId, decimal price, string currency, string receipt = null, string signature = null)
        {
            var eventClient = new MonetizationEvent();
            eventClient.Quantity = 1;
            eventClient.ItemPrice = (double)price;
            eventClient.ProductId = productId;
            eventClient.Currency = currency;
            eventClient.Store = "Android";

            // TransactionId is set only when the receipt JSON has an "orders" entry that contains
            // an "orderId", e.g. {"orders":{"orderId":"X"}}. Otherwise the event is recorded
            // without it.
            if (receipt != null) {
                JsonData results = JsonMapper.ToObject (receipt);
                if (results.Keys.Contains ("orders")) {
                    var orders = results["orders"];
                    if (orders.Keys.Contains("orderId")) {
                        eventClient.TransactionId = (string)orders["orderId"];
                    }
                }
            }
              
            analyticsManager.RecordEvent(eventClient);
        }

        public void SendCustomEvent(string customEventName, Dictionary<string, object> eventData)
        {
            CustomEvent eventClient = new CustomEvent(customEventName);
            // String values become attributes and int values become metrics. Any other value,
            // including null, long or double, is dropped without notice.
            foreach (KeyValuePair<string, object> item in eventData)
            {
                if (item.Value is string)
                {
                    eventClient.AddAttribute(item.Key, (string)item.Value);
                }
                else if (item.Value is int)
                {
                    eventClient.AddMetric(item.Key, (int)item.Value);
                }
            }
            analyticsManager.RecordEvent(eventClient);
        }

        public void StartSessionEvent(string sessionEventName)
        {
            // Matching ignores case, so starting "Level" while "level" is still open only logs a
            // warning.
            if (sessionList.Any(item => sessionEventName.Equals(item.id,StringComparison.OrdinalIgnoreCase)))
            {
                Debug.LogWarning("Session Already Started, Please End First!");
                return;

            }
            Debug.Log("[Unity Analytics] Start Session Event");
            // The start time is local time, formatted under the current culture, and is later sent
            // as a string attribute.
            AnalyticsSessionEvent sessionEvent = new AnalyticsSessionEvent(sessionEventName, DateTime.Now.ToString());
            sessionList.Add(sessionEvent);
        }

        public void EndSessionEvent(string sessionEventName)
        {
            if (!sessionList.Any(item => sessionEventName.Equals(item.id,StringComparison.OrdinalIgnoreCase)))
            {
                Debug.LogWarning("Session Not Started, Please Start Session with this ID!");
                return;
            }
            Debug.Log("[Unity Analytics] End Session Event");
            AnalyticsSessionEvent sessionEvent = sessionList.Single(item => sessionEventName.Equals(item.id,StringComparison.OrdinalIgnoreCase));
            sessionEvent.endTime = DateTime.Now.ToString();
            // Ending "Level1" records "Level1-sessionEvent" with startTime and endTime attributes.
            // Removing the entry afterwards lets the same name be started again.
            SendCustomEvent(sessionEventName + "-sessionEvent", new Dictionary<string, object>()
                {
                    { "startTime", sessionEvent.startTime },
                    { "endTime", sessionEvent.endTime },
                });
            sessionList.Remove(sessionEvent);
        }

        public void ClearAllSessionEvent()
        {
            // Iterates over a copy because EndSessionEvent removes entries, and removing them
            // during direct enumeration would throw. Each open session is therefore sent before
            // the list is cleared.
            foreach(var item in sessionList.ToList()){
                EndSessionEvent(item.id);
            }
            sessionList.Clear();
        }

        public void SendUserGender(GenderEnum gender)
        {
        }

        public void SendUserBirthYear(int birthYear)
        {
        }

        public void ResumeGameSession()
        {
            if (analyticsManager != null) {
                analyticsManager.ResumeSession ();
            }
            
        }

        public void PauseGameSession()
        {
            if (analyticsManager != null) {
                analyticsManager.PauseSession ();
            }

        }
    }

}
