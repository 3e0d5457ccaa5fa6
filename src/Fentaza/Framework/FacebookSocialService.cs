using System;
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
        private const string readPermissions = "public_profile,email,user_friends";

        [Inject]
        public SocialLoginSuccessSignal loginSuccessSignal { get; set; }

        [Inject]
        public SocialLoginFailSignal loginFailSignal { get; set; }

        public void Init(Action onInitCompleted)
        {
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

        private void OnLoginComplete(FBResult result)
        {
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
