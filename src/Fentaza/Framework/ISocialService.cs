using System;

namespace Fentaza.Framework
{
    /// <summary>
    /// Social sign-in. Login answers through SocialLoginSuccessSignal or SocialLoginFailSignal.
    /// </summary>
    public interface ISocialService
    {
        void Init(Action onInitCompleted);
        void Login();
        void Logout();
        /// <summary>Sends an app request (invite or item request) to the given ids, or lets the player pick friends when null; onComplete gets the recipients, or null on failure.</summary>
        void AppRequest(string message, string[] to, string data, Action<string[]> onComplete);
        /// <summary>Posts a story with the message (and picture URL, may be empty) to the player's feed.</summary>
        void Feed(string message, string picture, Action<bool> onComplete);
        /// <summary>Posts the photo at imageURL with the message.</summary>
        void PostPhoto(string message, string imageURL, Action<bool> onComplete);
        /// <summary>Posts the photo (PNG image data) with the message.</summary>
        void PostPhoto(string message, byte[] image, Action<bool> onComplete);
    }
}
