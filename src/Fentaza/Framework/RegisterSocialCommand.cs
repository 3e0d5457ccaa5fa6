/*
 * Exchanges the social access token plus the user's email and password for a platform membership
 * token. Execute retains the command and POSTs a JSON body built from TTUserLoginModel, authorised
 * by a Membership header that combines the app secret with the social model's access token.
 * OnRequestComplete accepts only HTTP 201 with a membership_token field and stores it in the
 * shared IAuthenticationToken. Any other status, a missing field or a transport error ends in
 * Fail, which blanks the token and dispatches SignUpFailSignal; both callbacks release the
 * command.
 */
using System;
using System.Collections.Generic;
using System.Net;
using LitJson;
using strange.extensions.command.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
    public class RegisterSocialCommand : Command
    {
        private const string URIstring = "https://api.game-platform.example/api/player/auth/login/fb";
        
        public RegisterSocialCommand()
        {
        }
        
        [Inject]
        public TTUserLoginModel user { get; set; }
        
        [Inject]
        public IAuthenticationToken token { get; set; }
        
        [Inject]
        public ISocialModel socialModel { get; set; }
        
        [Inject]
        public SignUpFailSignal signUpFail { get; set; }
        
        /// <summary>
        /// Builds "Membership &lt;secret&gt;:&lt;access token&gt;" each time it is read, so it uses
        /// the access token the social model holds when Execute runs.
        /// </summary>
        private string AppAuthorization
        {
            get { return string.Format("Membership {0}:{1}",FentazaPlatformSettings.GAME_APP_SECRET,
                                                            socialModel.AccessToken);}
        }
        
        public override void Execute()
        {
            Retain();
            
            if (Debug.isDebugBuild)  Debug.Log("[Sign Up] Registering Social Access Token");
            
            Dictionary<string, object> data = new Dictionary<string, object>();
            
            // User.Username is sent under the "email" key, so the login model's username is
            // expected to hold the email address.
            data.Add("password", user.Password);
            data.Add("email", user.Username);

            // LitJson serialises the dictionary to an object with "password" and "email" keys, and
            // it is UTF-8 encoded because the REST service takes the body as raw bytes.
            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
            
            var pack = injectionBinder.GetInstance<ITTRestService>();
            pack.SetRequest(new Uri(URIstring), TThttpMethod.Post, OnRequestComplete, OnError);
            pack.SetHeader("Authorization", AppAuthorization );
            pack.SetHeader("Content-Type", "application/json" );
            pack.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            pack.SetHeader("Language", TTLocale.Language);
            pack.SetHeader("Country", TTLocale.Country);
            pack.RawData = bodyRaw;
            pack.Send();
        }
        
        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Only 201 Created counts as success here, unlike the 200 checks in the other
            // commands.
            if (statusCode == HttpStatusCode.Created)
            {
                if (Debug.isDebugBuild) Debug.Log("[Sign Up] Register Complete");
                JsonData jsonData = JsonMapper.ToObject(responseText);
                // A 201 whose body lacks membership_token still takes the failure path.
                if(jsonData.Keys.Contains("membership_token"))
                {
                    token.membershipToken = (string)jsonData["membership_token"];
                }
                else
                {
                    string errorMessage = "membership token not available";
                    if (Debug.isDebugBuild) Debug.LogWarning("[Sign Up] Cannot get Membership Token! : " + errorMessage);
                    Fail();
                }
            }
            else
            {
                string errorMessage = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) Debug.LogWarning("[Sign Up] Cannot get Membership Token! : " + errorMessage);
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
        /// The token is cleared before the signal is dispatched, so listeners of SignUpFailSignal
        /// see an empty membership token.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            
            token.membershipToken = string.Empty;
            signUpFail.Dispatch();
        }

    }

}
