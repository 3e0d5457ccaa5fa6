using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

namespace Fentaza.Framework
{
    /// <summary>
    /// Open timed session held by UnityAnalyticsService; both times are DateTime.Now.ToString()
    /// strings, so their format follows the current culture.
    /// </summary>
    public class AnalyticsSessionEvent
    {
        public AnalyticsSessionEvent(string id, string startTime){
            this.id = id;
            this.startTime = startTime;
        }

        public string id { get; private set; }
        public string startTime { get; private set; }
        public string endTime { get; set; }
    }

    public class FentazaAnalyticsSettings : ScriptableObject {
        private const string fentazaAnalyticsSettingsAssetName = "FentazaAnalyticsSettings";

        private const string fentazaAnalyticsSettingsPath = "Fentaza Configuration/Resources";

        private const string fentazaAnalyticsSettingsAssetExtension = ".asset";

        private static FentazaAnalyticsSettings _instance;

        /// <summary>
        /// Lazy singleton: if no asset named FentazaAnalyticsSettings is found in a Resources
        /// folder, an empty in-memory instance is created, so the getters return empty strings and
        /// the default provider rather than null.
        /// </summary>
        private static FentazaAnalyticsSettings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load(fentazaAnalyticsSettingsAssetName) as FentazaAnalyticsSettings;

                    if (_instance == null)
                    {
                        _instance = ScriptableObject.CreateInstance<FentazaAnalyticsSettings>();
                    }
                }

                return _instance;
            }
        }

        [SerializeField]
        private AnalyticsProvider _activeAnalytics = default(AnalyticsProvider);

        [SerializeField]
        private string _unityAnalyticsProjectIDAndroid = string.Empty;

        [SerializeField]
        private string _unityAnalyticsProjectIDiOS = string.Empty;

        [SerializeField]
        private string _appsFlyerDevKey = string.Empty;

        public static string UnityAnalyticsID
        {
#if UNITY_IOS
            get { return Instance._unityAnalyticsProjectIDiOS; }
#else
            get { return Instance._unityAnalyticsProjectIDAndroid; }
#endif
        }

        public static AnalyticsProvider ActiveAnalytics
        {
            get { return Instance._activeAnalytics; }
        }

        public static string AppsFlyerDevKey
        {
            get { return Instance._appsFlyerDevKey; }
        }

        public String UnityAnalyticsProjectIDAndroid
        {
            get { return Instance._unityAnalyticsProjectIDAndroid; }
        }

        public String UnityAnalyticsProjectIDiOS
        {
            get { return Instance._unityAnalyticsProjectIDiOS; }
        }

        public AnalyticsProvider activeAnalyticsPlugin
        {
            get
            {
                return _activeAnalytics;
            }
            set
            {
                // The setters mark the asset dirty only when the value actually changes.
                if (_activeAnalytics != value) {
                    _activeAnalytics = value;
                    DirtyEditor();
                }
            }
        }

        public void SetUnityAnalyticsProjectIDAndroid(string value) {
            if (_unityAnalyticsProjectIDAndroid != value) {
                _unityAnalyticsProjectIDAndroid = value;
                DirtyEditor();
            }
        }

        public void SetUnityAnalyticsProjectIDiOS(string value) {
            if (_unityAnalyticsProjectIDiOS != value) {
                _unityAnalyticsProjectIDiOS = value;
                DirtyEditor();
            }
        }

        public String AppsFlyerKey
        {
            get
            {
                return _appsFlyerDevKey;
            }
            set
            {
                if (_appsFlyerDevKey != value) {
                    _appsFlyerDevKey = value;
                    DirtyEditor();
                }
            }
        }

        private static void DirtyEditor() {

        }
    }

    /// <summary>
    /// Unity Analytics backend. Timed sessions live only in memory, keyed by name compared
    /// case-insensitively in the current culture, so they are lost on restart.
    /// </summary>
    public class UnityAnalyticsService : IAnalyticsService {

        List<AnalyticsSessionEvent> sessionList = new List<AnalyticsSessionEvent>();

        public UnityAnalyticsService() {
        }

        public void Init() {
            Debug.Log("[Unity Analytics] Init Analytics");
            UnityAnalytics.StartSDK(FentazaAnalyticsSettings.UnityAnalyticsID);
            // Any sessions still open are discarded here without being sent.
            sessionList.Clear();
        }

        public void SendIAPTransactionEvent(string productId, decimal price, string currency, string receipt = null, string signature = null) {
            Debug.Log("[Unity Analytics] Send IAP Event");
            UnityAnalytics.Transaction(productId, price, currency, receipt, signature);
        }

        public void SendCustomEvent(string customEventName, Dictionary<string, object> eventData) {
            Debug.Log("[Unity Analytics] Send Custom Event " + customEventName);
            UnityAnalytics.CustomEvent(customEventName, eventData);
        }

        public void StartSessionEvent(string sessionEventName) {
            
            // A second start with the same name, ignoring case, is rejected, so there is at most
            // one entry per name. A null name throws here.
            if (sessionList.Any(item => sessionEventName.Equals(item.id, StringComparison.CurrentCultureIgnoreCase))){
                Debug.LogWarning("Session Already Started, Please End First!");
                return;
            }

            Debug.Log("[Unity Analytics] Start Session Event");
            var event_session = new AnalyticsSessionEvent(sessionEventName, System.DateTime.Now.ToString());
            sessionList.Add((event_session));
        }

        public void EndSessionEvent(string sessionEventName) {
            if (!sessionList.Any(item => sessionEventName.Equals(item.id, StringComparison.CurrentCultureIgnoreCase))){
                Debug.LogWarning("Session Not Started, Please Start Session with this ID!");
                return;
            }

            Debug.Log("[Unity Analytics] End Session Event");
            // Single depends on StartSessionEvent never adding a duplicate name; two matches would
            // throw.
            var event_session = sessionList.Single(item => sessionEventName.Equals(item.id, StringComparison.CurrentCultureIgnoreCase));
            event_session.endTime = System.DateTime.Now.ToString();
            // Example: ending "Battle" sends the custom event "Battle-sessionEvent" with startTime
            // and endTime. The name uses the caller's casing, not the stored one.
            this.SendCustomEvent(sessionEventName+"-sessionEvent", new Dictionary<string, object>(){
                {"startTime", event_session.startTime} ,
                {"endTime", event_session.endTime}
            });
            sessionList.Remove(event_session);
        }

        public void ClearAllSessionEvent() {
            // Iterates over a copy because EndSessionEvent removes entries from sessionList; every
            // open session is sent before the clear.
            foreach(var session in sessionList.ToList()) {
                this.EndSessionEvent(session.id);
            }
            sessionList.Clear();
        }

        public void SendUserGender(GenderEnum gender) {
            Debug.Log("[Unity Analytics] Send User Gender");
            // Converts through int, so GenderEnum and SexEnum must keep matching numeric values.
            var unityGender = (int)gender;
            UnityAnalytics.SetUserGender((SexEnum)unityGender);
        }

        public void SendUserBirthYear(int birthYear) {
            Debug.Log("[Unity Analytics] Send User Birth year");
            UnityAnalytics.SetUserBirthYear(birthYear);
        }

        public void ResumeGameSession() {

        }

        public void PauseGameSession() {

        }
    }
}
