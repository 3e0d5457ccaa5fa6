/*
 * Loads the logged-in player's profile from the platform API and copies it into the injected
 * ITTPlayerProfile. Execute retains the command and sends a GET that carries the membership token
 * as a Bearer value. OnRequestComplete or OnError then calls Fail when needed and always calls
 * Release. A 200 or 304 response is parsed, and GetPlayerCreditSuccesSignal fires once every
 * expected key has been read. Other statuses, transport errors, missing keys and malformed JSON
 * all fail the command.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using System.Net;
using LitJson;

namespace Fentaza.Framework
{
    public class RequestPlayerProfileCommand : Command 
    {
        #region Injection
        [Inject] public IAuthenticationToken        token               { get; set; }
        [Inject] public ITTPlayerProfile            playerProfile       { get; set; }
        [Inject] public GetPlayerCreditSuccesSignal getPlayerCreditSuccessSignal { get; set; }
        #endregion

        public RequestPlayerProfileCommand(){
        }

        public override void Execute()
        {
            Retain ();

            if(Debug.isDebugBuild) Debug.Log("[Player Profile] Requesting Player Profile");

            string uriString =  "https://api.platform.example/api/player/profile";

            ITTRestService service  = injectionBinder.GetInstance<ITTRestService>();
                                    
            service.SetRequest (new Uri(uriString), 
                                                          TThttpMethod.Get,
                                                          OnRequestComplete,
                                                          OnError
                                                         );

            // Uses the membership token obtained earlier; with an empty token the header is just
            // "Bearer " with nothing after it.
            service.SetHeader ("Authorization", "Bearer " + token.membershipToken);
            service.SetHeader ("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader ("Language", TTLocale.Language);
            service.SetHeader ("Country", TTLocale.Country);              
            service.Send ();

        }

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // 304 Not Modified is treated like 200, so its response text is parsed the same way.
            if (statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified) {
                if(Debug.isDebugBuild) Debug.Log("[Player Profile] Request Complete");
                
                try{
                    JsonData json = JsonMapper.ToObject(responseText);
                                                
                    // Fields are assigned one at a time. If a later key is missing, the fields
                    // already set keep their new values and the success signal is not dispatched.
                    playerProfile.ObjectID = (string)json["_id"];
                    playerProfile.Name = (string)json["name"];
                    playerProfile.Email = (string)json["email"];
                    playerProfile.Credits = (int)json["credits"];
                    playerProfile.PhotoURL = (string)json["photoURL"];
                    getPlayerCreditSuccessSignal.Dispatch();
                    
                    if(Debug.isDebugBuild) Debug.Log(playerProfile);
                }catch(KeyNotFoundException){
                    Fail();
                }catch(JsonException){
                    Fail();
                }
            }else{
                string failInformation  = statusCode  + "-" + responseText;
                if(Debug.isDebugBuild) Debug.LogWarning("[Player Profile] Cannot get player profile! : " + failInformation );
                Fail ();
            }
            
            Release();
        }
        
        void OnError(string errorMessage)
        {
            Fail();
            Release();
        }    
    }
}
