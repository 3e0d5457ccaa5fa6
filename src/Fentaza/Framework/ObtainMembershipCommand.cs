/*
 * Requests a membership token from the platform API using the social access token, then reports
 * the outcome through signals. Execute retains the command, builds a GET through an ITTRestService
 * taken from the injection binder and sends it; the request ends in OnRequestComplete or OnError,
 * and each of their paths calls Release once. On success the token is stored in the injected
 * IAuthenticationToken and in PlayerPrefs, loading is hidden, and MembershipAvailableSignal fires.
 * Every failure goes through the overridden Fail, which clears the token, hides loading and fires
 * MembershipNotFoundSignal.
 */
using System;
using System.Linq;

using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using System.Net;
using LitJson;

namespace Fentaza.Framework
{
    public class ObtainMembershipCommand : Command 
    {
        #region Constants

        const string URIstring = "https://api.platform.example/api/player/auth/obtainMembership/fb";

        #endregion

        #region Injection

        [Inject] public ISocialModel    socialModel     {get;set;}
        [Inject] public IAuthenticationToken    token   {get;set;}
        [Inject] public HideLoadingSignal       hideLoadingSignal {get;set;}
        [Inject] public MembershipAvailableSignal       membershipAvailableSignal {get;set;}
        [Inject] public MembershipNotFoundSignal       membershipNotFoundSignal {get;set;}

        #endregion

        public ObtainMembershipCommand(){

        }

        /// <summary>
        /// Authorization header value in the Membership scheme: the game app secret and the social
        /// access token, joined by a colon.
        /// </summary>
        string AppAuthorization{
            get{
                return string.Format("Membership {0}:{1}", FentazaPlatformSettings.GAME_APP_SECRET, socialModel.AccessToken);
            }
        }

        public override void Execute()
        {
            Retain ();
            
            if (Debug.isDebugBuild) {
                Debug.Log ("[Login] Obtaining Membership Token...");
            }

            ITTRestService service  = injectionBinder.GetInstance<ITTRestService>();
                    service.SetRequest (new Uri(URIstring), 
                                                          TThttpMethod.Get,
                                                          OnRequestComplete,
                                                          OnError
                                                         );
            service.SetHeader ("Authorization", AppAuthorization);
            service.SetHeader ("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader ("Language", TTLocale.Language);
            service.SetHeader ("Country", TTLocale.Country);            
            service.Send ();
        }  

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK) {
                if(Debug.isDebugBuild) Debug.Log("[Login] Request Complete");
                
                JsonData json = JsonMapper.ToObject(responseText);
                
                // A 200 reply without a membership_token key counts as a failure, the same as a
                // non-200 status.
                if(json.Keys.Contains("membership_token")){
                    token.membershipToken = (string)json["membership_token"];
                    
                    if(Debug.isDebugBuild) Debug.Log("[Login] Membership Token received");
					
					SaveMembershipTokenToDevice(token.membershipToken);

                    //Fire Event Membership Available
					hideLoadingSignal.Dispatch();

                    membershipAvailableSignal.Dispatch();
                }else{
                    string failInformation  = "membership token not available";
                    if(Debug.isDebugBuild) Debug.LogWarning("[Login] Cannot get Membership Token! : " + failInformation );
                    Fail ();
                }

            }else{
                string failInformation  = statusCode  + "-" + responseText;
                if(Debug.isDebugBuild) Debug.LogWarning("[Login] Cannot get Membership Token! : " + failInformation );
                Fail ();
            }            
            // Reached on every branch, including after Fail, so the retained command is released
            // once per response.
            Release();
        }

        void OnError(string errorMessage)
        {
            Fail();
            Release   ();
        }
        /// <summary>
        /// Overridden so that every call to Fail also clears the token, hides loading and signals
        /// that no membership is available. base.Fail runs first, so the command is already marked
        /// failed before those listeners react.
        /// </summary>
        public override void Fail ()
        {
            base.Fail ();
            token.membershipToken = string.Empty;
            hideLoadingSignal.Dispatch();
            membershipNotFoundSignal.Dispatch();
        }
		void SaveMembershipTokenToDevice(string token){
			PlayerPrefs.SetString ("membershipToken", token);
			Debug.Log("Saving Membership Token");
		}
    }
}
