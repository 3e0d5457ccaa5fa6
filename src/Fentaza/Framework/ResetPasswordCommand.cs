/*
 * Submits a password reset to the platform and, on success, stores the membership token it
 * returns. Execute retains the command, puts the email and reset code into the query string, sends
 * the new password as a JSON body and authenticates with an App header built from the game's id
 * and secret. A 200 with membership_token stores it. A 200 without one copies the email and new
 * password into TTUserLoginModel and dispatches ResetPasswordRegisterSignal. Any other status or a
 * transport error dispatches ResetPasswordFailSignal. Both failure routes blank the token and mark
 * the command failed, and every callback releases it.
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
    public class ResetPasswordCommand : Command
    {
        public ResetPasswordCommand()
        {
        }
        
        [Inject]
        public IAuthenticationToken token { get; set; }
        
        [Inject]
        public TTResetPasswordCodeModel resetPasswordModel { get; set; }
        
        [Inject]
        public TTUserLoginModel userLoginModel { get; set; }

        [Inject]
        public ResetPasswordFailSignal resetPasswordFail { get; set; }
        
        [Inject]
        public ResetPasswordRegisterSignal registerSignal { get; set; }
        
        public override void Execute()
        {
            Retain();
            
            if (Debug.isDebugBuild) Debug.Log("[Reset] Resetting Password . . .");
            
            var uriString = "https://api.game-platform.example" +
                                String.Format("/api/player/auth/resetPassword?email={0}&token={1}",
                                    Uri.EscapeDataString(resetPasswordModel.email ?? string.Empty),
                                    Uri.EscapeDataString(resetPasswordModel.resetCode ?? string.Empty));
            
            // No player bearer token is sent; the request is authorised by the app id and secret
            // alone.
            string basicAuthorization = String.Format("App {0}:{1}",
                                            FentazaPlatformSettings.GAME_APP_ID,
                                            FentazaPlatformSettings.GAME_APP_SECRET);
            
            Dictionary<string, object> newData = new Dictionary<string, object>();
            // Only the new password goes in the body; email and code travel in the query.
            newData.Add("newPassword", resetPasswordModel.newPassword);
            byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(newData));
            
            var pack = injectionBinder.GetInstance<ITTRestService>();
            pack.SetRequest(new Uri(uriString), TThttpMethod.Post, OnRequestComplete, OnError);
            pack.SetHeader("Content-Type", "application/json");
            pack.SetHeader("Authorization", basicAuthorization);
            pack.RawData = bodyRaw;
            pack.Send();
        }
        
        void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK)
            {
                if (Debug.isDebugBuild) Debug.Log("[Reset] Reset Complete");
                JsonData jsonData = JsonMapper.ToObject(responseText);
                if (jsonData.Keys.Contains("membership_token"))
                {
                    token.membershipToken = (string) jsonData["membership_token"];
                }
                else
                {
                    string errorMessage = "obtaining after reset ...";
                    
                    if (Debug.isDebugBuild) Debug.LogWarning("[Reset] Cannot get Membership Token! : " + errorMessage);

                    // The credentials are copied into the shared login model before the signal is
                    // dispatched, so whatever handles ResetPasswordRegisterSignal finds them
                    // already in place.
                    userLoginModel.Username = resetPasswordModel.email;
                    userLoginModel.Password = resetPasswordModel.newPassword;
                    
                    FailEmptyMembership();
                }
            }
            else
            {
                string errorMessage = statusCode + "-" + responseText;
                if (Debug.isDebugBuild) Debug.LogWarning("[Reset] Cannot get Membership Token! : " + errorMessage);
                FailResetPassword();
            }
            Release();
        }

        void OnError(string errorMessage)
        {
            FailResetPassword();
            Release();
        }
        
        /// <summary>
        /// Fail runs before the token is cleared and the signal dispatched, so the command is
        /// already marked failed when listeners run.
        /// </summary>
        void FailResetPassword()
        {
            Fail();
            token.membershipToken = string.Empty;
            resetPasswordFail.Dispatch();
        }
        
        /// <summary>
        /// Same sequence as FailResetPassword but dispatches ResetPasswordRegisterSignal, for the
        /// case where the reset returned 200 without a token.
        /// </summary>
        void FailEmptyMembership()
        {
            Fail();
            token.membershipToken = string.Empty;
            registerSignal.Dispatch();
        }

    }

}
