/*
 * Reads the backend clock with an authenticated GET and passes the result to an injected callback
 * as a UTC DateTime, or null. Execute retains the command and sends the request through an
 * injected rest service. Both reply handlers call the callback before Release, so the command
 * stays alive while the request is in flight.
 */
using System;
using System.Globalization;
using System.Net;
using LitJson;
using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
    /// <summary>
    /// Asks the backend for its clock and hands the UTC time to the injected callback, or null
    /// when the request or the reply fails.
    /// </summary>
    public class GetServerTimeCommand : Command
    {
        const string URIstring = "https://api4.game-services.example/api/time";

        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public Action<DateTime?> callback { get; set; }

        public override void Execute()
        {
            // Retained until the reply arrives.
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Time] Requesting Server Time");

            ITTRestService service = injectionBinder.GetInstance<ITTRestService>();
            service.SetRequest(new Uri(URIstring), TThttpMethod.Get, OnRequestComplete, OnError);
            service.SetHeader("Authorization", "Bearer " + token.membershipToken);
            service.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader("Language", TTLocale.Language);
            service.SetHeader("Country", TTLocale.Country);
            service.Send();
        }

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Stays null unless the status is 200 and the reply holds a string serverTime that
            // parses; every other case reaches the callback as null.
            DateTime? serverTime = null;
            if (statusCode == HttpStatusCode.OK)
            {
                JsonData data = JsonMapper.ToObject(responseText);
                DateTime parsed;
                // AssumeUniversal reads a time without an offset as UTC and AdjustToUniversal
                // converts to UTC, so a value stamped +07:00 arrives seven hours earlier, with
                // Kind Utc.
                if (data.Keys.Contains("serverTime") && data["serverTime"] != null && data["serverTime"].IsString
                    && DateTime.TryParse((string)data["serverTime"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out parsed))
                {
                    serverTime = parsed;
                }
            }
            if (serverTime == null && Debug.isDebugBuild) Debug.LogWarning("[Time] Fail Get Server Time : " + statusCode + "-" + responseText);
            if (callback != null) callback(serverTime);
            Release();
        }

        void OnError(string errorMessage)
        {
            // Transport errors skip the warning log but still report null.
            if (callback != null) callback(null);
            Release();
        }
    }
}
