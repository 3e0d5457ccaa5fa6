/*
 * Asks the game platform's REST API to archive one match, then reports the outcome through the
 * injected Action<bool>. Execute retains the command, builds a POST to the match's archive path
 * and sends it through an ITTRestService resolved from the injection binder. The service later
 * calls OnRequestComplete or OnError, and each of them ends with Release, so the command stays
 * alive until the request finishes. Success means HTTP 200 only; every other status and any
 * transport error goes through the overridden Fail, which reports false.
 */
using System;
using System.Net;
using strange.extensions.command.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
    public class ArchiveMatchCommand : Command
    {
        
        public ArchiveMatchCommand() {}
        
        [Inject]
        public TTMatchModel archivedMatch { get; set; }
        
        [Inject]
        public IAuthenticationToken token { get; set; }
        
        [Inject]
        public Action<bool> callback { get; set; }
        
        public override void Execute()
        {
            // Keeps the command alive after Execute returns, because the result arrives
            // asynchronously; the matching Release is in both response callbacks.
            Retain();
            
            if (Debug.isDebugBuild) Debug.Log("[Match] Archiving Match");
            
            // The match's ObjectID is inserted into the path as-is, between the matches segment
            // and the archive segment.
            string uriString = "https://api.game-platform.example/api/player/matches/"+archivedMatch.ObjectID+"/archive";

            var pack = injectionBinder.GetInstance<ITTRestService>();
            pack.SetRequest(new Uri(uriString), TThttpMethod.Post, OnRequestComplete, OnError);
            // Authenticates as the player with the membership token held in the shared
            // IAuthenticationToken.
            pack.SetHeader("Authorization", "Bearer "+token.membershipToken);
            pack.SetHeader("Content-Type", "application/json");
            pack.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            pack.SetHeader("Language", TTLocale.Language);
            pack.SetHeader("Country", TTLocale.Country);
            pack.Send();
        }
        
        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Only 200 counts as success; any other status, including other 2xx codes, takes the
            // failure branch.
            if (statusCode == HttpStatusCode.OK)
            {
                if (Debug.isDebugBuild) Debug.Log("[Match] Match Archived");
                if(callback!=null) callback(true);
            }
            else
            {
                string errorMessage = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) Debug.LogWarning("[Match] Cannot Archive Match! : " + errorMessage);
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
        /// Overriding Fail means both failure routes, non-200 responses and transport errors,
        /// report false to the callback when one was injected.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            if(callback!=null) callback(false);
        }
    }

}
