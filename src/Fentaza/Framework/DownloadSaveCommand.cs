/*
 * Fetches a named cloud save through the injected REST service. Execute sends a GET with the
 * bearer membership token plus device and locale headers, and retains the command while the
 * request is pending. On 200 or 304 the response text goes to the callback; any other status or a
 * transport error calls Fail, which hands the callback null. Every path ends with Release.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class DownloadSaveCommand : Command
    {
        [Inject]
        public IAuthenticationToken token {get;set;}

        [Inject]
        public string fileName {get;set;}

        [Inject]
        public Action<string> callback {get;set;}

        public override void Execute()
        {
            Retain();

            if (Debug.isDebugBuild) UnityEngine.Debug.Log("[Cloud Save] Download Save File");

            string baseURL = "https://api.savegame-backend.example/api/player/saves?fileName=" + fileName;

            ITTRestService service = injectionBinder.GetInstance<ITTRestService>();
            service.SetRequest(new System.Uri(baseURL), TThttpMethod.Get, OnRequestComplete, OnError);
            service.SetHeader("Authorization","Bearer "+token.membershipToken);
            service.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader("Language", TTLocale.Language);
            service.SetHeader("Country", TTLocale.Country);
            service.Send();
        }

        void OnRequestComplete (System.Net.HttpStatusCode statusCode, string responseText)
        {
            // A 404, for example, lands in the else branch and yields null, the same result as a
            // network error.
            if(statusCode == System.Net.HttpStatusCode.OK || statusCode == System.Net.HttpStatusCode.NotModified) {
                if (Debug.isDebugBuild) UnityEngine.Debug.Log("[Cloud Save] Download Success");
                if(callback != null) callback(responseText);
            } else {
                string error = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) UnityEngine.Debug.LogWarning("[Cloud Save] Download Fail! : " + error);
                Fail();
            }

            Release();
        }

        void OnError (string errorMessage)
        {
            this.Fail();
            this.Release();
        }

        public override void Fail ()
        {
            base.Fail ();
            // Null is the failure value, so callers must check for null before reading the save.
            if(callback != null) callback(null);
        }
    }
}
