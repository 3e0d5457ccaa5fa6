/*
 * Thin layer over the Facebook SDK for init, login and logout, app requests, feed posts and Graph
 * API photo uploads. Login reports through the injected signals; every other call reports through
 * an optional callback. A result counts as success when it exists and its Error text is empty.
 * Both PostPhoto overloads only build a form and share one private upload method.
 */
using System;
using LitJson;
using UnityEngine;
using Facebook;

namespace Fentaza.Framework
{
    /// <summary>
    /// Facebook sign-in through the Facebook SDK. The login result is dispatched as
    /// SocialLoginSuccessSignal or SocialLoginFailSignal, which SocialLoginCommand waits for.
    /// </summary>
    public class FacebookSocialService : ISocialService
    {
        /// <summary>
        /// Read permissions asked for at login, as one comma-separated string.
        /// </summary>
        private const string readPermissions = "public_profile,email,user_friends";

        [Inject]
        public SocialLoginSuccessSignal loginSuccessSignal { get; set; }

        [Inject]
        public SocialLoginFailSignal loginFailSignal { get; set; }

        public void Init(Action onInitCompleted)
        {
            // Already initialised: the callback runs at once and FB.Init is not called again.
            if (FB.IsInitialized) {
                if (onInitCompleted != null) onInitCompleted();
                return;
            }

            FB.Init(() => {
                if (onInitCompleted != null) onInitCompleted();
            });
        }

        public void Login()
        {
            FB.Login(readPermissions, OnLoginComplete);
        }

        public void Logout()
        {
            FB.Logout();
        }

        public void AppRequest(string message, string[] to, string data, Action<string[]> onComplete)
        {
            FB.AppRequest(message, to, null, null, null, data, "", result => {
                string[] recipients = null;
                // Recipient ids come from the "to" array of the result JSON; on an error, a
                // missing result or no "to" key, the callback receives null.
                if (result != null && string.IsNullOrEmpty(result.Error)) {
                    JsonData json = JsonMapper.ToObject(result.Text);
                    if (json.Keys.Contains("to")) {
                        recipients = new string[json["to"].Count];
                        for (int i = 0; i < recipients.Length; i++) recipients[i] = (string)json["to"][i];
                    }
                }
                if (onComplete != null) onComplete(recipients);
            });
        }

        public void Feed(string message, string picture, Action<bool> onComplete)
        {
            // A null picture is sent as an empty string.
            FB.Feed(linkDescription: message, picture: picture ?? "", callback: result => {
                if (onComplete != null) onComplete(result != null && string.IsNullOrEmpty(result.Error));
            });
        }

        public void PostPhoto(string message, string imageURL, Action<bool> onComplete)
        {
            WWWForm form = new WWWForm();
            form.AddField("message", message ?? "");
            if (!string.IsNullOrEmpty(imageURL)) form.AddField("url", imageURL);
            PostPhoto(form, onComplete);
        }

        public void PostPhoto(string message, byte[] image, Action<bool> onComplete)
        {
            WWWForm form = new WWWForm();
            // The bytes are attached as a PNG file named image.png in the "image" field, alongside
            // the message.
            form.AddBinaryData("image", image, "image.png");
            form.AddField("message", message ?? "");
            PostPhoto(form, onComplete);
        }

        private void PostPhoto(WWWForm form, Action<bool> onComplete)
        {
            // Both public overloads end here: the form is posted to the current user's photos.
            FB.API("/me/photos", HttpMethod.POST, result => {
                if (onComplete != null) onComplete(result != null && string.IsNullOrEmpty(result.Error));
            }, form);
        }

        private void OnLoginComplete(FBResult result)
        {
            // Success is read from FB.IsLoggedIn after the call rather than from the result, so a
            // cancelled login takes the fail branch.
            if (FB.IsLoggedIn) {
                Debug.Log("[Social] Facebook login success: " + FB.UserId);
                loginSuccessSignal.Dispatch();
            } else {
                Debug.Log("[Social] Facebook login failed: " + (result != null ? result.Error : "no result"));
                loginFailSignal.Dispatch();
            }
        }
    }
}
