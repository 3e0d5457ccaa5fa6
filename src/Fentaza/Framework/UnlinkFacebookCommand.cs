/*
 * Asks the platform to unlink the player's social account from the game with an authenticated GET,
 * then reports the result through signals. Execute retains the command and sends the request with
 * the player's bearer token and the device and locale headers. OnRequestComplete dispatches
 * UnlinkSuccessSignal only on HTTP 200. Any other status or a transport error goes through Fail,
 * which dispatches UnlinkFailSignal, and each callback releases the command afterwards.
 */
using System;
using System.Net;
using strange.extensions.command.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
    public class UnlinkFacebookCommand : Command
    {
        private const string URIstring = "https://api.game-platform.example/api/player/auth/unlink/fb";
            
        public UnlinkFacebookCommand()
        {
        }
        
        [Inject]
        public IAuthenticationToken token { get; set; }
        
        [Inject]
        public UnlinkFailSignal unlinkFailSignal { get; set; }
        
        [Inject]
        public UnlinkSuccessSignal unlinkSuccessSignal { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }
            
        public override void Execute()
        {
            Retain();
            
            if (Debug.isDebugBuild) Debug.Log("[Unlink FB] Unlink Facebook from Game...");
            
            var pack = injectionBinder.GetInstance<ITTRestService>();
            // This is a GET with no body, so no Content-Type header is set.
            pack.SetRequest(new Uri(URIstring), TThttpMethod.Get, OnRequestComplete, OnError);
            pack.SetHeader("Authorization", "Bearer "+token.membershipToken);
            pack.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            pack.SetHeader("Language", TTLocale.Language);
            pack.SetHeader("Country", TTLocale.Country);
            pack.Send();
        }

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK)
            {
                if (Debug.isDebugBuild) Debug.Log("[Unlink FB] Unlink Successful");
                unlinkSuccessSignal.Dispatch();
            }
            else
            {
                string errorMessage = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) Debug.LogWarning("[Unlink FB] Error Unlink : " + errorMessage);
                Fail();
            }
            Release();
        }

        void OnError(string errorMessage)
        {
            Fail();
            Release();
        }

        /// <summary>
        /// Because failure goes through the overridden Fail, both the status branch and OnError
        /// dispatch the same signal.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            
            unlinkFailSignal.Dispatch();
        }
    }
}
