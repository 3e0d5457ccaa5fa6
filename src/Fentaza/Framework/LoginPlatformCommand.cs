using System;
using System.Collections.Generic;
using System.Net;
using LitJson;
using strange.extensions.command.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
    /// <summary>
    /// Logs in with the email and password of the login model, linking the current social
    /// account, and stores the membership token on the device as ObtainMembershipCommand does.
    /// Any failure dispatches LoginFailSignal with the reply's status and stops the sequence.
    /// </summary>
    public class LoginPlatformCommand : Command
    {
        private const string URIstring = "https://api.game-platform.example/api/player/auth/login/fb";

        [Inject]
        public TTUserLoginModel user { get; set; }

        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public ISocialModel socialModel { get; set; }

        [Inject]
        public LoginFailSignal loginFail { get; set; }

        /// <summary>
        /// The membership scheme pairs the app secret with the social access token.
        /// </summary>
        private string AppAuthorization
        {
            get { return string.Format("Membership {0}:{1}", FentazaPlatformSettings.GAME_APP_SECRET, socialModel.AccessToken); }
        }

        public override void Execute()
        {
            // Retained until one of the callbacks calls Release.
            Retain();

            if (Debug.isDebugBuild) Debug.Log("[Login] Logging in with password");

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("password", user.Password);
            data.Add("email", user.Username);
            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));

            var pack = injectionBinder.GetInstance<ITTRestService>();
            pack.SetRequest(new Uri(URIstring), TThttpMethod.Post, OnRequestComplete, OnError);
            pack.SetHeader("Authorization", AppAuthorization);
            pack.SetHeader("Content-Type", "application/json");
            pack.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            pack.SetHeader("Language", TTLocale.Language);
            pack.SetHeader("Country", TTLocale.Country);
            pack.RawData = bodyRaw;
            pack.Send();
        }

        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            JsonData jsonData = statusCode == HttpStatusCode.Created ? JsonMapper.ToObject(responseText) : null;
            if (jsonData != null && jsonData.Keys.Contains("membership_token"))
            {
                if (Debug.isDebugBuild) Debug.Log("[Login] Login Complete");
                token.membershipToken = (string)jsonData["membership_token"];
                PlayerPrefs.SetString("membershipToken", token.membershipToken);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogWarning("[Login] Login failed : " + statusCode + "-" + responseText);
                Fail(statusCode);
            }
            Release();
        }

        void OnError(string errorMessage)
        {
            Fail(HttpStatusCode.RequestTimeout);
            Release();
        }

        void Fail(HttpStatusCode statusCode)
        {
            Fail();
            token.membershipToken = string.Empty;
            loginFail.Dispatch(statusCode);
        }
    }
}
