/*
 * Asks the platform API to email a password reset code to the injected address. Execute retains
 * the command and sends a GET with the escaped email in the query string and an App-scheme
 * Authorization header built from the game app ID and secret. A 200 reply only logs success. Any
 * other status, or a transport error, goes through the overridden Fail, which also dispatches
 * RequestResetCodeFailSignal, and each callback path releases the command.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using System.Net;
using BestHTTP;
using LitJson;

namespace Fentaza.Framework
{    
    public class RequestResetCodeCommand : Command 
    {
        #region injection
        [Inject] public RequestResetCodeFailSignal  requestFail         { get; set; }

        [Inject] public string                      email               { get; set; }
        #endregion

        public RequestResetCodeCommand(){
        }

        public override void Execute()
        {
            // Retained so the command stays alive until the asynchronous callback runs; every path
            // that ends the request calls Release.
            Retain();
            
            if(Debug.isDebugBuild) Debug.Log("[Reset Code] Requesting Reset Code");
            
            // The email is escaped for use in a query string, and null becomes an empty value; for
            // example, a+b@x becomes a%2Bb%40x.
            string uriString = "https://api.platform.example" + string.Format("/api/player/auth/forgotPassword?email={0}", Uri.EscapeDataString(email ?? string.Empty));
            
            // Set App Authorization Header to do any request to the API
            string AppAuthorization = string.Format("App {0}:{1}",FentazaPlatformSettings.GAME_APP_ID,FentazaPlatformSettings.GAME_APP_SECRET);
            
            ITTRestService service  = injectionBinder.GetInstance<ITTRestService>();
                                      service.SetRequest (new Uri(uriString), 
                                                          TThttpMethod.Get,
                                                          OnRequestComplete,
                                                          OnError
                                                         );
                                      service.SetHeader ("Language", TTLocale.Language);
                                      service.SetHeader ("Country", TTLocale.Country);  
                                      service.SetHeader ("Authorization", AppAuthorization); 
                                      service.SetHeader ("Device-ID", DeviceInfo.GetUniqueID()); 
                                      service.Send ();
        }

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            
            if (statusCode == HttpStatusCode.OK) {
                if(Debug.isDebugBuild) Debug.Log("[Reset Code] Code Sent");
            }else{
                string failInformation  = statusCode  + "-" + responseText;
                if(Debug.isDebugBuild) Debug.LogWarning("[Reset Code] Fail Creating Reset Code! : " + failInformation );
                Fail ();
            }
            
            Release();
        }
        
        void OnError(string errorMessage)
        {
            Fail();
            Release();
        }
        
        /// <summary>
        /// Every failure path goes through this override, so RequestResetCodeFailSignal fires once
        /// per failed request, after base.Fail has marked the command failed.
        /// </summary>
        public override void Fail ()
        {
            base.Fail ();
            requestFail.Dispatch ();
        }
       
    }
}
