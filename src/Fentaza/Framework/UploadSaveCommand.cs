/*
 * Uploads a named cloud save through the injected REST service. Execute posts contentBytes as an
 * octet-stream body with the bearer membership token plus device and locale headers, and retains
 * the command until the request completes. A 201 or 304 reports true to the callback; any other
 * status or a transport error goes through Fail, which reports false. Each path ends with Release.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class UploadSaveCommand : Command
    {
        [Inject]
        public IAuthenticationToken token {get;set;}

        [Inject]
        public string fileName {get;set;}

        [Inject]
        public byte[] contentBytes {get;set;}

        [Inject]
        public Action<bool> callback {get;set;}

        public override void Execute()
        {
            Retain();

            if (Debug.isDebugBuild) Debug.Log("[Cloud Save] Upload Save File");

            // Example: fileName "slot1" posts to ...saves?fileName=slot1, so the name selects
            // which save is written.
            string baseURL = "https://api.savegame-backend.example/api/player/saves?fileName=" + fileName;

            ITTRestService service = injectionBinder.GetInstance<ITTRestService>();
            service.SetRequest(new System.Uri(baseURL), TThttpMethod.Post, OnRequestComplete, OnError);
            service.SetHeader("Authorization","Bearer "+token.membershipToken);
            service.SetHeader("Content-Type", "application/octet-stream");
            service.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader("Language", TTLocale.Language);
            service
            .SetHeader("Country", TTLocale.Country);

            Debug.Log(contentBytes);

            service.RawData = contentBytes;
            service.Send();
        }

        void OnRequestComplete (System.Net.HttpStatusCode statusCode, string responseText)
        {
            // Success is 201 Created or 304 Not Modified; a 200 OK falls to the failure branch.
            if(statusCode == System.Net.HttpStatusCode.Created || statusCode == System.Net.HttpStatusCode.NotModified) {
                if (Debug.isDebugBuild) Debug.Log("[Cloud Save] Upload Success");
                if(callback != null) callback(true);
            } else {
                string error = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) Debug.LogWarning("[Cloud Save] Upload Fail! : " + error);
                Fail();
            }

            Release();
        }

        void OnError (string errorMessage)
        {
            // The command failure and the false callback both happen before Release.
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
