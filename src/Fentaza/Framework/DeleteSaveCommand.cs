/*
 * Deletes a named cloud save through the injected REST service. Execute builds a DELETE request
 * with the bearer membership token plus device and locale headers, and retains the command until a
 * callback arrives. A 204 response reports true to the callback; any other status or a transport
 * error goes through Fail, which reports false. Every path ends with Release.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class DeleteSaveCommand : Command
    {
        [Inject]
        public IAuthenticationToken token {get;set;}

        [Inject]
        public string fileName {get;set;}

        [Inject]
        public Action<bool> callback {get;set;}

    public override void Execute()
        {
            Retain();

            if (Debug.isDebugBuild) UnityEngine.Debug.Log("[Cloud Save] Delete Save File");

            // Example: fileName "slot1" yields ...saves?fileName=slot1; the name is appended as
            // given.
            string baseURL = "https://api.savegame-backend.example/api/player/saves?fileName=" + fileName;

            ITTRestService service = injectionBinder.GetInstance<ITTRestService>();
            service.SetRequest(new System.Uri(baseURL), TThttpMethod.Delete, OnRequestComplete, OnError);
            service.SetHeader("Authorization","Bearer "+token.membershipToken);
            service.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader("Language", TTLocale.Language);
            service.SetHeader("Country", TTLocale.Country);
            service.Send();
        }

        void OnRequestComplete (System.Net.HttpStatusCode statusCode, string responseText)
        {
            // Only 204 NoContent counts as success, so even a 200 OK is treated as a failure.
            if(statusCode == System.Net.HttpStatusCode.NoContent) {
                if (Debug.isDebugBuild) UnityEngine.Debug.Log("[Cloud Save] Delete Success");
                if(callback != null) callback(true);
            } else {
                string error = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) UnityEngine.Debug.LogWarning("[Cloud Save] Delete Fail! : " + error);
                Fail();
            }

            Release();
        }

        void OnError (string errorMessage)
        {
            // The error text is not passed on; the caller only receives false.
            this.Fail();
            this.Release();
        }

        public override void Fail ()
        {
            base.Fail ();
            if(callback != null) callback(false);
        }
    }
}
