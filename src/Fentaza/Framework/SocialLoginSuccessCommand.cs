/*
 * After a successful social login, asks the login modal to show its CHECK_USER state; it runs
 * synchronously and needs no Retain.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class SocialLoginSuccessCommand : Command
    {
        
        [Inject]
        public ShowLoginModalSignal showLogin { get; set; }
        
        public override void Execute()
        {
            showLogin.Dispatch(TTLoginModal.CHECK_USER);
        }
    }
}
