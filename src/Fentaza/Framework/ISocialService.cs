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
    }
}
